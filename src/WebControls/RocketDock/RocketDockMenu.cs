/*
 * Builds a fisheye dock menu. CreateChildControls emits a style block, nested divs, the Icono
 * children tagged dock-item, an optional red warning list and a script that calls Fisheye on the
 * dock div. Layout values live in ViewState, with defaults written on first read, and are turned
 * into CSS and Fisheye options when child controls are built. As a naming container, the menu
 * prefixes the icons' client ids with its own. On a first, non-design request it asks Common to
 * check for the page's jQueryScriptManager.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Web.UI.WebControls.WebParts;
using jQuery;


namespace jQuery.WebControls.RocketDock
{
    [ToolboxData("<{0}:RocketDockMenu runat=server></{0}:RocketDockMenu>"),
    DefaultProperty("Icons"),
    Designer(typeof(RocketDockDesigner)),
    AspNetHostingPermissionAttribute(SecurityAction.Demand,
        Level = AspNetHostingPermissionLevel.Minimal),
    AspNetHostingPermissionAttribute(SecurityAction.InheritanceDemand,
        Level = AspNetHostingPermissionLevel.Minimal),
    Serializable()]
	public class RocketDockMenu : WebControl, INamingContainer
    {
        #region Variables
        ClientScriptProxy scriptManager;
        List<Icono> icons;
        jQueryScriptManager jQueryMngr = null; //nuestra clase de referencia al jQueryScriptManager

        /// <summary>
        /// Holds the warning messages, each followed by #, appended by AddWarning and rendered by
        /// getRenderAdvertencias.
        /// </summary>
        private String advertencias = "";

        #endregion

        #region Page Events
        /// <summary>
        /// The manager check runs only on the initial request and never in the designer.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (!Page.IsPostBack)
            {
                if (!DesignMode)
                    CheckQueryManager();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        #endregion

        #region Properties

        String IdDockClient
        {
            // Client id prefixed with m, so ClientID dock1 gives mdock1. It is used for the dock
            // div, inside the barraDock wrapper id and in the Fisheye selector.
            get { return "m" + ClientID; }
        }

        /// <summary>
        /// Lista de imagenes a mostrar como enlace
        /// </summary>
        [Category("Data"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Lista de controles ImagButton que se van a mostrar en el menu"),
        Editor(typeof(System.ComponentModel.Design.CollectionEditor),
               typeof(System.Drawing.Design.UITypeEditor)),
        PersistenceMode(PersistenceMode.InnerProperty)]
        public List<Icono> Icons
        {
            get
            {
                // Created on first access and never replaced, since there is no setter; markup
                // fills it through inner-property persistence.
                if (icons == null)
                {
                    icons = new List<Icono>();
                }
                return icons;
            }
        }

        [Category("Appearance"),
        DefaultValue("48px"),
        Localizable(false),
        Description("Ancho de los Icons cuando el cursor no esta encima de ellos")]
        public Unit MinimumWidth
        {
            get {
                // Reading writes the 48px default into ViewState; MaximumWidth, HeightDock and
                // Proximity follow the same pattern with 64px, 115px and 50px.
                if (this.ViewState["Wmin"] == null)
                    this.ViewState["Wmin"] = new Unit(48.0, UnitType.Pixel);
                return (Unit)this.ViewState["Wmin"]; }
            set { this.ViewState["Wmin"] = value; }
        }

        [Category("Appearance"),
        DefaultValue("64px"),
        Localizable(false),
        Description("Ancho de los Icons cuando el cursor esta encima de ellos")]
        public Unit MaximumWidth
        {
            get {
                if (this.ViewState["Wmax"] == null)
                    this.ViewState["Wmax"] = new Unit(64.0, UnitType.Pixel);
                return (Unit)this.ViewState["Wmax"]; }
            set { this.ViewState["Wmax"] = value; }
        }

        [Category("Appearance"),
        DefaultValue("115px"),
        Localizable(false),
        Description("Altura del Fondo de la Barra Dock")]
        public Unit HeightDock
        {
            get {
                if (this.ViewState["Hdock"] == null)
                    this.ViewState["Hdock"] = new Unit(115.0, UnitType.Pixel);
                return (Unit)this.ViewState["Hdock"]; }
            set { this.ViewState["Hdock"] = value; }
        }

        [Category("Appearance"),
        DefaultValue("50px"),
        Localizable(false),
        Description("Distancia del icono al cursor a partir del cual comienza a agrandarse hasta el ancho maximo")]
        public Unit Proximity
        {
            get
            {
                if (this.ViewState["prx"] == null)
                    this.ViewState["prx"] = new Unit(50.0, UnitType.Pixel);
                return (Unit)this.ViewState["prx"];
            }
            set { this.ViewState["prx"] = value; }
        }

        [Category("Appearance"),
        DefaultValue(""),
        Editor("System.Web.UI.Design.UrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        Description("Imagen de fondo donde se colocaran los Icons. La imagen solo se repite en el eje x")]
        public String BackgroundImage
        {
            get
            {
                // Unset returns an empty string, which is still passed to ResolveUrl in the style
                // block.
                string s = (String)this.ViewState["BackG"];
                return (s == null) ? "" : s;
            }

            set {this.ViewState["BackG"] = value; }
            
        }
        #endregion

        #region Methods
        /// <summary>
        /// Crea el control html y lo renderiza en la pagina
        /// </summary>
        protected override void CreateChildControls()
        {
            // Opening markup goes in one LiteralControl, the icons are added as real controls so
            // their postback events work, and the closing tags, warnings and script go in a second
            // literal; this order keeps the divs nested around the icons.
            String render = "<!--INICIO:RocketDocketMenuWeb-->" + getRenderStyles();
            render += "<div id=\"barraDock" + IdDockClient + "\" style=\"padding-top:10px\">" +
            "   <div class=\"dock\" id=\"" + IdDockClient + "\" >" +
            "       <div class=\"dock-container\">";

            Controls.Add(new LiteralControl(render));

            for (short i = 0; i < this.Icons.Count; i++)
            {
                // Each icon's CssClass is overwritten with dock-item, which the a.dock-item and
                // .dock-item rules in the style block match.
                this.Icons[i].CssClass = "dock-item";
                Controls.Add(this.Icons[i]);
            }

            render = "</div></div></div>" + getRenderAdvertencias();

            //añadimos los scripts;
            render += getRenderScripts() + "<!--FIN:RocketDocketMenuWeb-->";

            this.Controls.Add(new LiteralControl(render));
        }
        #endregion

        #region Styles & Scripts
        /// <summary>
        /// Only the #barraDock rule is tied to this instance; the .dock, .dock-container and
        /// .dock-item rules apply to every dock on the page. BackColor and ForeColor fall back to
        /// transparent and #333 when ColorTranslator.ToHtml returns an empty string, as it does for
        /// an unset colour.
        /// </summary>
        private String getRenderStyles()
        {
            String render = "<style type='text/css'>" +
"#barraDock" + IdDockClient + "{" +
"   background-image: url(" + this.Page.ResolveUrl(this.BackgroundImage) + ");" +
"   background-repeat: repeat-x;" +
"   background-color: " + (System.Drawing.ColorTranslator.ToHtml(this.BackColor) != String.Empty ? System.Drawing.ColorTranslator.ToHtml(this.BackColor) : "transparent" ) + ";" +
"   height: " + HeightDock.ToString() + ";"+
"\t}"+
".dock{" +
"   position: relative; " +
"   height: 50px; " +
"   text-align: center;"+
"}" +
".dock-container {" +
"   position: absolute;" +
"   height: 115px;"+
"   padding-left: 20px;"+
"}" +
"a.dock-item{" +
"   display: block; " +
"   width: 40px;" +
"   color: #000;"+
"   position: absolute;"+
"   top: 0px;" +
"   text-align: center;" +
"   text-decoration: none;"+
"}" +
".dock-item img {" +
"   border: none; " +
"   margin: 5px 10px 0px; " +
"   width: 100%; "+
"}" +
".dock-item span {" +
"   display: none; " +
"   padding-left: 20px;"+
"   font: "+ (this.Font.Bold?"bold":"normal")+" "+ this.Font.Size.ToString() +" "+ this.Font.Name +";" +
"   color: " + (System.Drawing.ColorTranslator.ToHtml(ForeColor) != String.Empty ? System.Drawing.ColorTranslator.ToHtml(ForeColor) : "#333") + "}</style>";
            return render;
        }

        private String getRenderScripts()
        {
            // Only each Unit's number is sent and its unit is dropped, so 64px, 48px and 50px give
            // maxWidth: 64, itemWidth: 48 and proximity: 50.
            String render = "<script type='text/javascript'>$(document).ready(function() {" +
            "$('#" + IdDockClient + "').Fisheye({" +
            "maxWidth: " + this.MaximumWidth.Value.ToString() + ",items: 'a',itemsText: 'span',container: '.dock-container'," +
            "itemWidth: " + this.MinimumWidth.Value.ToString() + ",proximity: " + this.Proximity.Value.ToString() + ",alignment: 'left',valign: 'bottom',halign: 'center'})});</script>";
            return render;
        }
        #endregion

        private String getRenderAdvertencias()
        {
            String render = "";
            if (advertencias.Length > 0)
            {
                // Splitting on # turns the stored string back into separate messages, each written
                // as a red list item; nothing is rendered until a warning has been added.
                String[] warn = advertencias.Split('#');

                render = "<div>Advertencias:<ul>";
                for (int i = 0; i < warn.Length; i++)
                {

                    render += String.Format("<li style='color:red'>{0}</li>", warn[i]);
                }
                render += "</ul></div>";
            }
            return render;
        }

        private void AddWarning(String mensaje)
        {
            advertencias += (mensaje + "#");
        }

        #region ClientScriptProxy
        ClientScriptProxy ClientScriptProxy
        {
            get
            {
                // Taken lazily from jQuery.ClientScriptProxy.Current and cached.
                if (scriptManager == null)
                {
                    scriptManager = jQuery.ClientScriptProxy.Current;
                }
                return scriptManager;
            }
        }
        #endregion 

        #region Acceso a jQueryScriptManager
        //devuelve la referencia al jQueryScriptManager
        private jQueryScriptManager jQueryManager
        {
            get
            {
                // Get_jQueryScriptManager is called again only while the cached reference is still
                // null.
                if (jQueryMngr == null)
                    jQueryMngr = jQuery.Common.Instance.Get_jQueryScriptManager(this.Page);
                return jQueryMngr;
            }
        }
        //comprueba que se crea el control jQueryScriptManager en la página
        private void CheckQueryManager()
        {
            // This goes straight to Common's check instead of reading the jQueryManager property.
            Common.Instance.CheckJQueryScriptManager(this.Page);
        }
        #endregion
        
    }
}
