/*
 * Declares the option enums for accordion and tab animations and for the tab layout, and Tab, a
 * Panel that keeps one tab's title in view state.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;

namespace jQuery.WebControls.UI.TabControl
{
    #region ENUMS
    public enum AnimacionAcordeon
    {
        Ninguna, BounceSlide
    }

    public enum AnimacionPestanias
    {
        Ninguna, Toogle
    }

    public enum tipoTabulacion
    {
        Acordeon, Pestanias
    }
    #endregion


    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand a Tab to edit its properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Tab : System.Web.UI.WebControls.Panel
    {
        [Category("Appearance")]
        [Description("Texto informativo que aparece al posicionarte sobre la imagen con el cursor")]
        [DefaultValue("Pestaña")]
        public string Titulo
        {
            get {
                // When no title is stored yet, the default "Pestaña" is written into ViewState, so
                // the first read also saves it.
                if (this.ViewState["titulo"] == null)
                {
                    this.ViewState.Add("titulo", "Pestaña");
                }
                return this.ViewState["titulo"].ToString(); }
            set { this.ViewState["titulo"] = value; }
        }

        public Tab()
        {
        }

    }
}
