/*
 * Provides the stylesheet for one predefined jQuery UI theme. For the selected DefaultStyle, it
 * looks for the theme's CSS file under ~/css/ui followed by the style name. When that file is
 * absent, it writes the embedded zip resource named after the style beside that folder, unpacks it
 * into the folder and deletes the zip. It then links the file in the page header once.
 */
using System;
using System.Web.UI;
using System.IO;



namespace jQuery.WebControls.UI
{
    internal class EstiloUI : jQuery.WebControls.Estilo
    {
        private const string urlCss = "~/css/ui";
        private const string nombreCss = "jquery-ui-1.8.17.custom.css";

        private DefaultStyle estilo;

        public EstiloUI(Page page, DefaultStyle estilo)
            : base(page)
        {
            this.EstiloPredefinido = estilo;
        }

        /// <summary>
        /// The current style is switched before removing, so the link removed is the one for
        /// CssPredefinido, and the object keeps that style afterwards.
        /// </summary>
        public void QuitarCSSenPagina(DefaultStyle CssPredefinido)
        {
            this.EstiloPredefinido = CssPredefinido;
            this.QuitarCSSenPagina();
        }

        public DefaultStyle EstiloPredefinido
        {
            get
            {
                return estilo;
            }
            set
            {
                estilo = value;
            }
        }

        protected override string NombreCss
        {
            get
            {
                return nombreCss;
            }
        }

        protected override string RecursoUrlCss
        {
            get
            {
                // The style name is appended with no separator: a style named S gives ~/css/uiS,
                // and UrlArchivoCss then adds a backslash and the CSS file name.
                return urlCss + this.EstiloPredefinido.ToString();
            }
        }

        protected override void ComprobarCSS()
        {
            string ruta = Pagina.Server.MapPath(this.RecursoUrlCss);
            string rutaArchivo = Pagina.Server.MapPath(this.UrlArchivoCss);
            // The test is on the CSS file itself, so a folder left without it is unpacked again.
            if (!File.Exists(rutaArchivo))
            {
                //Creamos el directorio y extraemos los estilos css necesarios del archivo zip anterior
                string rutaCompleta = ruta + ".zip";
                // The zip path is the folder path plus .zip, so the zip sits next to the folder,
                // not inside it.
                base.CrearCssDir(ruta);
                System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(EstiloUI));
                // The resource is looked up by the style's name, so each DefaultStyle value used
                // here needs a byte-array resource of the same name.
                Byte[] estilotxt = (Byte[])rm.GetObject(estilo.ToString());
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
            if (!CheckCssHeader(Pagina.ResolveClientUrl(this.UrlArchivoCss)))
            {
                Pagina.Header.Controls.Add(getCssHeader(Pagina.ResolveClientUrl(this.UrlArchivoCss)));
            }
        }
    }
}
