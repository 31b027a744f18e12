/*
 * Panel used as one tab page, adding a TabTitle kept in ViewState.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;


namespace jQuery.WebControls.UI
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Tab : Panel
    {
        [Category("Appearance")]
        [Description("Texto informativo que aparece al posicionarte sobre la imagen con el cursor")]
        [DefaultValue("Pestaña")]
        public string TabTitle
        {
            get {

                // The first read with nothing stored saves the default "Pestaña" into ViewState,
                // so later reads and the saved state both carry it.
                if (ViewState["TabTitle"] == null) { ViewState.Add("TabTitle", "Pestaña"); }


                return ViewState["TabTitle"].ToString(); 
            }
            set { ViewState["TabTitle"] = value; }
        }


    }
}
