/*
 * Design-time preview for RocketDockMenu: draws a centred panel sized like the menu, with one
 * ImageButton per icon at MinimumWidth.
 */
using jQuery;
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;


namespace jQuery.WebControls.RocketDock
{
    class RocketDockDesigner : ControlDesigner
    {
        protected RocketDockMenu menu;
        public override string GetDesignTimeHtml()
        {
            menu = (RocketDockMenu)this.Component;

            // An empty menu gets two blank Icono entries added to its own Icons list, so the
            // preview always shows something and those entries remain on the component.
            if (menu.Icons.Count == 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    menu.Icons.Add(new Icono());

                }
            }

            String render = generarHtml();

            return render;
        }

        private String generarHtml()
        {
            StringWriter sw = new StringWriter();
            HtmlTextWriter textWriter = new HtmlTextWriter(sw);
            ImageButton img;
            Panel html = new Panel();
            html.Height = this.menu.Height;
            html.Width = this.menu.Width;
            html.Style.Add("margin-left", "20px");
            html.HorizontalAlign = HorizontalAlign.Center;
            for (int i = 0; i < this.menu.Icons.Count; i++)
            {
                img = new ImageButton();
                // Removes the ~/ prefix, so ~/img/a.png becomes img/a.png.
                img.ImageUrl = this.menu.Icons[i].ImageUrl.Replace("~/","");
                img.Width = this.menu.MinimumWidth;
                html.Controls.Add(img);
            }

            html.RenderControl(textWriter);

            return sw.ToString();
        }
    }
}
