/*
 * Renders an image gallery as a div that holds an unordered list, with one list item per
 * ThumbImage. It also registers a startup script that applies lightBox to the anchors inside that
 * div. Images come from the Images collection, which is filled from markup or by scanning
 * ImageFolder for jpg, gif and png files the first time child controls are built. Size, font and
 * colour settings are written as inline style on the inner div, and ThumbnailHeight is pushed onto
 * every image before rendering. On a first, non-design request the control also looks up the
 * page's jQueryScriptManager.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using jQuery;
using System.Drawing.Design;

namespace jQuery.WebControls.ImageGallery
{
    [DefaultProperty("Images")]
    [ToolboxData("<{0}:iGalleryControl runat=server></{0}:iGalleryControl>")]
    [AspNetHostingPermissionAttribute(SecurityAction.Demand,
    Level = AspNetHostingPermissionLevel.Minimal),
    AspNetHostingPermissionAttribute(SecurityAction.InheritanceDemand,
    Level = AspNetHostingPermissionLevel.Minimal)]
    public class iGalleryControl : WebControl
    {
        public iGalleryControl()
        {
            // The list is created here, so Images is never null, even before markup or a folder
            // scan adds to it.
            imgs = new List<ThumbImage>();
        }

        /// <summary>
        /// Set once loadImagesFolder has found the folder, so a second CreateChildControls call on
        /// the same instance does not add the files twice.
        /// </summary>
        private Boolean folderLoaded = false;

        #region Variables

        ClientScriptProxy scriptManager;
        List<ThumbImage> imgs;
        jQueryScriptManager jQueryMngr = null; //nuestra clase de referencia al jQueryScriptManager
        #endregion

        /// <summary>
        /// The manager lookup runs only on the initial request, not on postbacks, and is skipped in
        /// the designer.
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

        /// <summary>
        /// Runs on every request, postbacks included. It has EstiloImageGallery check the page's
        /// CSS for the client-side id, then empties this control's own Style collection, because
        /// the visible styling is written on the inner div built in CreateChildControls.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            EstiloImageGallery style = new EstiloImageGallery(Page, IdGalleryControlClient);
            style.ComprobarCSSenPagina();

            this.Style.Clear();
        }

        #region PROPIEDADES

        [Localizable(true)]
        [Bindable(true),
        Category("Data"),
        DefaultValue("imageField"),        
        Description("Dirección url local donde están almacenadas las imágenes")]
        public string ImageFolder
        {
            get
            {
                // Returns an empty string when unset, which CreateChildControls treats as no
                // folder to scan.
                String s = (String)this.ViewState["storage"];
                return (s == null) ? String.Empty : s;
            }

            set
            {
                this.ViewState["storage"] = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Data"), Description("Lista de imágenes que se van a mostrar")]
        public List<ThumbImage> Images
        {
            get { return imgs; }
            set { imgs = value; }
        }

        [Category("Appearance"),
        DefaultValue("72px"),
        Localizable(false),
        Description("Altura de las imágenes en la galería")]
        public Unit ThumbnailHeight
        {
            get
            {
                // The 72px default is written into ViewState on first read, so from then on it is
                // kept with the view state like an explicit value.
                if (this.ViewState["Hmin"] == null)
                    this.ViewState["Hmin"] = new Unit(72.0, UnitType.Pixel);
                return (Unit)this.ViewState["Hmin"];
            }
            set
            {
                this.ViewState["Hmin"] = value;
            }
        }
        #endregion

        #region METODOS

        String IdGalleryControlClient
        {
            // Prefixes the ClientID with m, so ClientID gal1 gives mgal1. This value is used as
            // the div id, in the lightBox selector and in the startup script key.
            get { return "m" + ClientID; }
        }

        protected override void CreateChildControls()
        {           

            // The height is applied to the existing images before the folder scan, and scanned
            // images set their own height, so every image ends up with ThumbnailHeight.
            setThumbnailProperties();

            // Scanning needs a non-empty ImageFolder and a page, because the folder is mapped to a
            // disk path through Page.Server.
            if (!folderLoaded && !ImageFolder.Equals(String.Empty) && Page != null)
            {
                loadImagesFolder();
            }

            String path = Page.Server.MapPath(ImageFolder);

            string style = getStyle();


            HtmlGenericControl container = new HtmlGenericControl("div");
            HtmlGenericControl ul = new HtmlGenericControl("ul");
            container.Attributes.Add("id", IdGalleryControlClient);
            // An empty style or class string leaves that attribute out instead of writing it
            // empty.
            if (style != String.Empty)
                container.Attributes.Add("style", style);
            if (CssClass != String.Empty)
                container.Attributes.Add("class", CssClass);


            HtmlGenericControl li;
            // Each ThumbImage becomes the child of its own li, giving the nesting div > ul > li >
            // image.
            for (int i = 0; i < Images.Count; i++)
            {
                li = new HtmlGenericControl("li");
                li.Controls.Add(Images[i]);
                ul.Controls.Add(li);
            }

            container.Controls.Add(ul);



            Controls.Add(container);

            // The key includes the gallery's client id, so each gallery on the page registers its own script.
            ClientScriptProxy.RegisterStartupScript(Page, GetType(), "setIGallery" + IdGalleryControlClient, getScript().InnerText, true);


            

        }

        /// <summary>
        /// Builds the document-ready call that applies lightBox to every anchor under the gallery
        /// div; CreateChildControls uses only its InnerText, as the startup script body.
        /// </summary>
        private HtmlGenericControl getScript()
        {
            HtmlGenericControl script = new HtmlGenericControl("script");
            script.Attributes.Add("type", "text/javascript");

            script.InnerText =
                "$(function() { $('#" + IdGalleryControlClient + " a').lightBox(); });";



            return script;
        }

        private void setThumbnailProperties()
        {
            for (int i = 0; i < Images.Count; i++)
            {
                Images[i].Height = ThumbnailHeight;
                
            }
        }

        private void loadImagesFolder()
        {
            String directory = Page.Server.MapPath(ImageFolder);
            // A missing directory adds nothing and leaves folderLoaded false, so the scan is tried
            // again the next time child controls are built.
            if (System.IO.Directory.Exists(directory))
            {
                String[] filepaths;
                ThumbImage image;
                String extensiones = "*.jpg;*.gif;*.png";
                String[] arrayExt = extensiones.Split(';');
                // Patterns are searched one at a time, so files arrive grouped by extension: all
                // jpg files first, then gif, then png.
                for (int j = 0; j < arrayExt.Length; j++)
                {
                    filepaths = System.IO.Directory.GetFiles(directory, arrayExt[j]);
                    for (int i = 0; i < filepaths.Length; i++)
                    {
                        image = new ThumbImage();
                        // Joins ImageFolder and the bare file name; for example, folder ~/fotos
                        // and file C:\site\fotos\a.jpg give ~/fotos/a.jpg, which is also used as
                        // the alternate text.
                        image.ImageUrl = ImageFolder + "/" + filepaths[i].Substring(filepaths[i].LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);

                        image.Height = this.ThumbnailHeight;
                        image.AlternateText = image.ImageUrl;

                        Images.Add(image);
                    }
                }

                folderLoaded = true;
            }
        }
        #endregion

        #region ESTILOS
        /// <summary>
        /// Height and width are each reduced by 10 in their own unit, so Height 200px gives height:
        /// 190px; and Width 50% gives width: 40%;. Font size, bold, italic and ForeColor are added
        /// only when set.
        /// </summary>
        private string getStyle()
        {

            string style = String.Empty;

            if (!this.Height.IsEmpty)
                style += String.Format("height: {0};", new Unit(Height.Value - 10.0, Height.Type).ToString());
            if (!this.Width.IsEmpty)
                style += String.Format("width: {0};", new Unit(Width.Value - 10.0, Width.Type).ToString());

            if (!Font.Size.IsEmpty)
                style += String.Format("font-size: {0};", Font.Size.ToString());
            if (Font.Bold.Equals(true))
                style += String.Format("font-weight: bold;");
            if (Font.Italic.Equals(true))
                style += String.Format("font-style: italic;");

            if (!ForeColor.IsEmpty)
                style += String.Format("color: {0};", System.Drawing.ColorTranslator.ToHtml(this.ForeColor));

            return style;
        }
        #endregion

        #region ClientScriptProxy
        ClientScriptProxy ClientScriptProxy
        {
            get
            {
                // Taken lazily from jQuery.ClientScriptProxy.Current and cached in scriptManager
                // for the lifetime of the control.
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
            // Reading the property is what triggers the lookup; the returned manager is not used
            // here.
            jQueryScriptManager jmngr = jQueryManager;
        }
        #endregion
    }
}
