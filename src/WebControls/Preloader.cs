/*
 * Renders a page-load overlay as a label that writes no markup of its own. In PreRender it adds a
 * style block for the .QOverlay, .QLoader and .QAmt classes to the page header and registers a
 * startup script that calls QueryLoader.init with the JavaScript-encoded Text. Colour and font
 * defaults are filled in while the style is built. The jQuery script manager is checked during
 * Init, on the first request only.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;

namespace jQuery.WebControls
{
    [ToolboxData("<{0}:Preloader runat=server />")]
    [Description("")]
    [DefaultProperty("Title")]
    public class Preloader : System.Web.UI.WebControls.Label
    {
        private jQueryScriptManager jQueryMngr;
        private ClientScriptProxy scriptManager;

        /// <summary>
        /// BarHeight and BarColor live in plain fields rather than ViewState, so values set in code
        /// are lost on a postback unless the markup sets them again.
        /// </summary>
        private Unit pBarHeight = new Unit(1, UnitType.Pixel);
        private Color pBarColor = ColorTranslator.FromHtml("#CCCCCC");

        private ClientScriptProxy ClientScriptProxy
        {
            get
            {
                if (scriptManager == null)
                {
                    scriptManager = ClientScriptProxy.Current;
                }
                return scriptManager;
            }
        }
        
        private jQueryScriptManager jQueryManager
        {
            get
            {
                if (jQueryMngr == null) jQueryMngr = Common.Instance.Get_jQueryScriptManager(Page);
                return jQueryMngr;
            }
        }
        
        [DefaultValue("1px")]
        [Localizable(false)]
        [Category("Appearance")]
        [Description("Height of the load bar")]
        public Unit BarHeight
        {
            get
            {
                return pBarHeight;
            }
            set
            {
                pBarHeight = value;
            }
        }

        [DefaultValue("1px")]
        [Localizable(false)]
        [Category("Appearance")]
        [Description("Color of the load bar")]
        public Color BarColor
        {
            get
            {
                return pBarColor;
            }
            set
            {
                pBarColor = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // The manager check runs only on a first request outside the designer; postbacks skip
            // it.
            if (!Page.IsPostBack)
            {
                if (!this.DesignMode) CheckQueryManager();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            //Preloader script
            if (Enabled && Visible)
            {
                //Style
                if (Page.Header != null)
                {
                    // Without a header there is nowhere to put the style, so only the script is
                    // registered.
                    Page.Header.Controls.Add(GetCssClasses());
                }
                //Script
                ClientScriptProxy.RegisterStartupScript(this, GetType(), "PreloaderScript", "QueryLoader.init('" + HttpUtility.JavaScriptStringEncode(this.Text) + "');", true);
            }
        }

        private HtmlGenericControl GetCssClasses()
        {
            // Defaults are written back onto the control itself, so an empty BackColor, font size,
            // font name or ForeColor becomes black, 20 points, Verdana and white for the rest of
            // the request.
            if (BackColor.IsEmpty)
            {
                this.BackColor = ColorTranslator.FromHtml("#000000");
            }

            if (Font.Size.IsEmpty)
            {
                Font.Size = new FontUnit(20);
            }

            if (String.IsNullOrEmpty(Font.Name))
            {
                Font.Name = "Verdana";
            }

            if (ForeColor.IsEmpty)
            {
                ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            }


            HtmlGenericControl Overlay = new HtmlGenericControl("style");
            Overlay.Attributes.Add("type", "text/css");
            Overlay.InnerText = ".QOverlay { background-color: " + ColorTranslator.ToHtml(BackColor).ToString() + "; z-index: 9999;}";
            // Only BarHeight.Value is used and px is always appended, so a height of 2em is
            // written as height: 2px.
            Overlay.InnerText = Overlay.InnerText + ".QLoader { background-color: " + ColorTranslator.ToHtml(BarColor).ToString() + "; height: " + BarHeight.Value.ToString() + "px;}";
            // Font size is written with its unit, or as a named size such as "Large".
            Overlay.InnerText = Overlay.InnerText + ".QAmt { color:" + ColorTranslator.ToHtml(this.ForeColor).ToString() + "; font-family: " + Font.Name.ToString() + "; " + "font-size:" + Font.Size.ToString() + "; font-weight:" + (Font.Bold ? "bold" : "normal") + "; ";
            // Closes the .QAmt rule opened by the previous statement, which leaves that rule
            // unbraced until this point.
            Overlay.InnerText = Overlay.InnerText + "width:90%; margin:-60px 0 0 -50px;}";
            return Overlay;
        }
        

        /// <summary>
        /// Writing nothing here keeps the label's own span and text out of the page; the text
        /// reaches the browser only through the init script.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            //No quiero que tenga estilos CSS, porque si quisiera, ya estarian definidos los estilos de fuentes, colores, etc...
        }

        private void CheckQueryManager()
        {
            Common.Instance.CheckJQueryScriptManager(Page);
        }
    }
    
}
