using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using jQuery.WebControls;

namespace jQuery
{
    /// <summary>
    /// Finds the jQueryScriptManager that the controls of a page read their settings and scripts from.
    /// </summary>
    internal class Common
    {
        private static readonly Common instance = new Common();

        public static Common Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Devuelve el jQueryScriptManager de la página, esté donde esté en su árbol de controles
        /// (contenido de la master page incluido), o null si no hay ninguno.
        /// </summary>
        public jQueryScriptManager Get_jQueryScriptManager(Page page)
        {
            return Find(page);
        }

        /// <summary>
        /// Detiene la petición si la página no tiene un jQueryScriptManager.
        /// </summary>
        public void CheckJQueryScriptManager(Page page)
        {
            if (Get_jQueryScriptManager(page) == null)
                throw new Exception("The page needs a jQueryScriptManager control to use the controls of jQuery.WebControls");
        }

        /// <summary>
        /// Script of a jQuery UI dialog's width or height: a percentage is of the window, any other unit its number.
        /// </summary>
        public string DialogSize(Unit size, string dimension)
        {
            return size.Type == UnitType.Percentage ? "$(window)." + dimension + "() * " + size.Value + " / 100" : size.Value.ToString();
        }

        private jQueryScriptManager Find(Control control)
        {
            foreach (Control child in control.Controls)
            {
                jQueryScriptManager manager = child as jQueryScriptManager ?? Find(child);
                if (manager != null)
                    return manager;
            }
            return null;
        }
    }
}
