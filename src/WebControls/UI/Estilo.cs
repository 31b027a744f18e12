using System.Collections.Generic;

namespace jQuery.WebControls.UI
{
    /// <summary>
    /// Controla el tema que utilizará el Control.
    /// </summary>
    internal class Estilo
    {

        private const string urlCss = "~/css/ui";
        private const string nombreCss = "jquery-ui-1.7.2.custom.css";
        private EstilosPredefinidos estilo;
        private System.Web.UI.Page pagina;
        private static readonly object bloqueo = new object();
        /// <summary>
        /// Constructor del Theme
        /// </summary>
        /// <param name="page">Página de contenga el Control</param>
        /// <param name="estilo">Estilo que se le aplicará</param>
        public Estilo(System.Web.UI.Page page, EstilosPredefinidos estilo)
        {
            this.EstiloPredefinido = estilo;
            this.pagina = page;

        }

        /// <summary>
        /// Comprueba que los ficheros CSS estén en la página y sino los agrega.
        /// </summary>
        public void ComprobarCSSenPagina()
        {
            // One request at a time unpacks a theme, so another waits for the whole folder.
            lock (bloqueo)
                ComprobarCSS();
        }

        public void QuitarCSSenPagina()
        {
            string src = Pagina.ResolveClientUrl(UrlArchivoCss);
            if (CheckCssHeader(src))
            {
                for (int i = Pagina.Header.Controls.Count - 1; i >= 0; i--)
                {
                    System.Web.UI.HtmlControls.HtmlGenericControl link = Pagina.Header.Controls[i] as System.Web.UI.HtmlControls.HtmlGenericControl;
                    if (link != null && link.TagName == "link" && link.Attributes["href"] == src)
                        Pagina.Header.Controls.RemoveAt(i);
                }
            }
        }

        public void QuitarCSSenPagina(EstilosPredefinidos CssPredefinido)
        {
            // This overload replaces the stored theme, so later calls on this instance also use
            // the new theme.
            this.EstiloPredefinido = CssPredefinido;
            this.QuitarCSSenPagina();
        }

        /// <summary>
        /// Estilo predefinido que se aplica al Control.
        /// </summary>
        public EstilosPredefinidos EstiloPredefinido
        {
            get { return estilo; }
            set { estilo = value; }
        }

       

        private string RecursoUrlCss
        {
            get
            {
                // The folder name is the base path with the theme's enum name appended directly,
                // with no separator, so each theme gets its own folder under "~/css".
                return urlCss + this.EstiloPredefinido.ToString();
            }
        }

        private string UrlArchivoCss
        {
            get
            {
                return RecursoUrlCss + "\\" + nombreCss;
            }
        }

        /// <summary>
        /// Página para llamar la respuesta del Request.
        /// </summary>
        private System.Web.UI.Page Pagina { get { return pagina; }}

        /// <summary>
        /// Comprueba si las Css estan en el Directorio. 
        /// </summary>
        /// <remarks>
        /// De sino esta procede a llamar el método para que las cree.
        /// </remarks>
        private void ComprobarCSS()
        {
            // Only the folder's existence is checked. An existing folder, even an empty one, skips
            // unpacking, and the stylesheet is not verified.
            string directorioCss = Pagina.Server.MapPath(RecursoUrlCss);
            if (!System.IO.Directory.Exists(directorioCss))
            {
                string dirZip = directorioCss + ".zip";
                CrearCssDir(directorioCss);
              
                
                System.Resources.ResourceManager rmCss = new System.Resources.ResourceManager(typeof(Estilo));

                // The embedded resource is looked up by the theme's enum name and is expected to
                // hold that theme's zip archive as a byte array.
                byte[] zipCssFile = (byte[])rmCss.GetObject(estilo.ToString());

                // The archive is written beside the theme folder, and FileMode.Create overwrites
                // any zip left there earlier.
                System.IO.FileStream fsZipCss = new System.IO.FileStream(dirZip, System.IO.FileMode.Create);
                System.IO.BinaryWriter bwZipCss = new System.IO.BinaryWriter(fsZipCss);
                bwZipCss.Write(zipCssFile);
                bwZipCss.Close();
                fsZipCss.Close();

                ICSharpCode.SharpZipLib.Zip.FastZip fastZip = new ICSharpCode.SharpZipLib.Zip.FastZip();
                // Entries are extracted into the folder created above; the empty string is passed
                // as the file filter.
                fastZip.ExtractZip(dirZip, directorioCss, "");
                fastZip = null;
                // The temporary archive is deleted after extraction, so only the unpacked folder
                // stays on the site.
                System.IO.File.Delete(dirZip);
            }

            // The stylesheet link is added only when no matching link is already in the header.
            if (!CheckCssHeader(Pagina.ResolveClientUrl(UrlArchivoCss)))
            {
                Pagina.Header.Controls.Add(this.getCssHeader(Pagina.ResolveClientUrl(UrlArchivoCss)));
            }
        }
       

        private System.Web.UI.Control getCssHeader(string src) 
        {
            // A link element, which CheckCssHeader recognises.
            System.Web.UI.HtmlControls.HtmlGenericControl cssControl2 = new System.Web.UI.HtmlControls.HtmlGenericControl("link");
            cssControl2.Attributes.Add("rel", "stylesheet");
            cssControl2.Attributes.Add("rev", "stylesheet");
            cssControl2.Attributes.Add("href", src);
         
            return cssControl2;

        }

        private bool CheckCssHeader(string src)
        {
         
            for (int i = 0; i < Pagina.Header.Controls.Count; i++)
            {
                // This is an exact type comparison, so controls of derived types are not matched.
                if (Pagina.Header.Controls[i].GetType() == typeof(System.Web.UI.HtmlControls.HtmlGenericControl))
                    if (((System.Web.UI.HtmlControls.HtmlGenericControl)Pagina.Header.Controls[i]).TagName == "link")
                        if (((System.Web.UI.HtmlControls.HtmlGenericControl)Pagina.Header.Controls[i]).Attributes["href"] == src)
                            return true;

            }
            // An empty header, or one with no matching link, returns false.
            return false;




        }

        /// <summary>
        /// Crea las Carpetas y Archivos para los Css
        /// </summary>
        private void CrearCssDir(string directorio)
        {
            // Creates the directory only if it is not already present.
            if (!System.IO.Directory.Exists(directorio))
            {
                System.IO.Directory.CreateDirectory(directorio);
            }
        }
    }
}
