/*
 * An ImageButton that renders as a plain anchor wrapping its image and a span holding the ToolTip
 * text, which matches the items and itemsText options RocketDockMenu passes to Fisheye.
 */
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace jQuery.WebControls.RocketDock
{
    /// <summary>
    /// Control de icono para utilizar en RocketDockMenu
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Icono : ImageButton
    {

        /// <summary>
        /// Replaces the ImageButton output entirely. The href is a postback reference when server
        /// events are attached, otherwise the resolved PostBackUrl, otherwise #.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            string onClick = "";
            if (this.HasEvents())
            {
                PostBackOptions options1 = new PostBackOptions(this);
                onClick = "javascript:" + this.Page.ClientScript.GetPostBackEventReference(options1, true);
            }
            else if (base.PostBackUrl != string.Empty && base.PostBackUrl != "")
            {
                onClick = base.Page.ResolveClientUrl(base.PostBackUrl);
            }
            else
                onClick = "#";
            string render = "<a class=\"" + this.CssClass + "\" onmouseover=\"\" href=\"" + onClick + "\"><img src=\"" + this.Page.ResolveUrl(this.ImageUrl) + "\" alt=\"" + this.AlternateText + "\" /><span>" + this.ToolTip + "</span></a>";
            writer.Write(render);
        }
    }
}
