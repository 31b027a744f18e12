/*
 * Supplies the lightbox stylesheet for an image gallery control. When the ~/css/iGalleryLightbox/
 * folder is missing, it writes the embedded zip resource to disk, unpacks it there and deletes the
 * zip. It then links the stylesheet in the page header once and appends an inline style block
 * scoped to the gallery's client id. ComprobarCSS is reached through the base class's
 * ComprobarCSSenPagina, which runs it under one lock shared by all Estilo subclasses, so two
 * requests taking that path do not unpack at the same time.
 */
using System;
using System.Web.UI;
using System.IO;
using System.Resources;
using System.Web.UI.HtmlControls;



namespace jQuery.WebControls.ImageGallery
{
    internal class EstiloImageGallery : Estilo
    {
        private const string resourceZip = "iGalleryLightbox";
        /// <summary>
        /// Client id of the gallery element; every selector in the inline style block is built from
        /// it.
        /// </summary>
        private string idControl;

        public EstiloImageGallery(Page page,string idControlClient)
            : base(page)
        {
            idControl = idControlClient;
        }

        private string IdControl
        {
            get
            {
                return idControl;
            }
        }

        protected override string NombreCss
        {
            get
            {
                return "jquery.lightbox-0.5.css";
            }
        }

        protected override string RecursoUrlCss
        {
            get
            {
                return "~/css/iGalleryLightbox/";
            }
        }

        /// <summary>
        /// Se encarga de comprobar si existen en el servidor el archivo css que debe aplicarse para que 
        /// funcione el control.
        /// </summary>
        protected override void ComprobarCSS()
        {
            string ruta = Pagina.Server.MapPath(this.RecursoUrlCss);
            // Only the folder's existence is tested, so a folder that exists but lacks some
            // extracted files is left as it is.
            if (!Directory.Exists(ruta))
            {
                //Creamos el directorio y extraemos los estilos css y las imágenes del archivo zip anterior
                string rutaCompleta = ruta + "iGalleryLightbox.zip";
                CrearCssDir(ruta);
                ResourceManager rm = new ResourceManager(typeof(EstiloImageGallery));
                // Reads the resource named by resourceZip from this type's resources as a byte
                // array; the cast throws if the resource holds anything else.
                Byte[] estilotxt = (Byte[])rm.GetObject(resourceZip);
                FileStream stream = new FileStream(rutaCompleta, FileMode.Create);
                BinaryWriter bw = new BinaryWriter(stream);
                bw.Write(estilotxt);
                bw.Close();
                stream.Close();

                ICSharpCode.SharpZipLib.Zip.FastZip f = new ICSharpCode.SharpZipLib.Zip.FastZip();
                f.ExtractZip(rutaCompleta, ruta, "");
                f = null;
                File.Delete(rutaCompleta);
            }
            // The resolved URL is compared with the href of link elements already in the header,
            // so a second gallery on the same page adds no second link.
            if(!CheckCssHeader(Pagina.ResolveClientUrl(this.UrlArchivoCss)))            
            {
                Pagina.Header.Controls.Add(getCssHeader(Pagina.ResolveClientUrl(this.UrlArchivoCss)));
            }

            AddStyleControlHeader();
        }

        private void AddStyleControlHeader()
        {
            //Creamos el estilo de a página inline 
            string style = @"#{0}{ background-color: #444; padding: 10px; width: 520px;}"+
                           @"#{0} ul { list-style: none; }"+
                           @"#{0} ul li { display: inline; }"+
                           @"#{0} ul img { border: 5px solid #3e3e3e;border-width: 5px 5px 20px;}"+
                           @"#{0} ul a:hover img { border: 5px solid #fff; border-width: 5px 5px 20px;color: #fff;}"+
                           @"#{0} ul a:hover { color: #fff; }";

            // Replace is used instead of String.Format because the template's CSS braces would be
            // read as format items; for an id of gal a rule becomes #gal ul li { display: inline;
            // }.
            style = style.Replace("{0}", IdControl);

            HtmlGenericControl e = new HtmlGenericControl("style");
            e.Attributes.Add("type", "text/css");
            e.InnerText = style;

            // This block is added on every call without a duplicate check, so each gallery on the
            // page gets its own rules.
            Pagina.Header.Controls.Add(e);

        }

    }
}
