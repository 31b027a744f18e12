using System;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Resources;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace jQuery.WebControls
{
    /// <summary>
    /// Base for controls that unpack bundled CSS into the site and link it in the page head;
    /// subclasses supply the folder, file name and extraction.
    /// </summary>
    internal abstract class Estilo
    {
        private Page pagina=null;
        private static readonly object bloqueo = new object();

        /// <summary>
        /// Este constructor de la clase Estilo recibe la página en la que debe crear los estilos.
        /// </summary>
        /// <param name="p">La página en la que se debe aplicar el estilo .css al control</param>
        public Estilo(Page p)
        {
            pagina = p;
            // The page is required; every header and path operation below goes through it.
            if (pagina == null) throw new Exception(Messages.Estilo_err1);
        }

        abstract protected string NombreCss { get; }

        abstract protected string RecursoUrlCss { get; }
        
        /// <summary>
        /// Devuelve la ruta del archivo CSS a aplicar a la página
        /// </summary>
        protected string UrlArchivoCss
        {
            get
            {
                // Joined with a backslash; for EstiloImageGallery the folder already ends in "/",
                // giving ".../iGalleryLightbox/\jquery.lightbox-0.5.css".
                return this.RecursoUrlCss + @"\" + this.NombreCss;
            }
        }

        /// <summary>
        /// Con esta propiedad devuelvo la página con la que trabaja el control.
        /// </summary>
        protected Page Pagina
        {
            get
            {
                return this.pagina;
            }
        }

        /// <summary>
        /// Este método me genera el control que muestra el header de un link html junto con sus atributos necesarios.
        /// </summary>
        /// <param name="src">La URL del estilo css que debe aplicarse a la página</param>
        /// <returns>Devuelve el control que me muestra un elemento link en el header de la página</returns>
        protected Control getCssHeader(string src)
        {
            HtmlGenericControl control = new HtmlGenericControl("link");
            control.Attributes.Add("rel", "stylesheet");
            control.Attributes.Add("rev", "stylesheet");
            control.Attributes.Add("href", src);

            return control;
        }

        /// <summary>
        /// Este método me sirve para comprobar si existe ya un estilo css en el header de la página actual.
        /// </summary>
        /// <param name="src">La URL del estilo css que debe aplicarse a la página.</param>
        /// <returns>Me devuelve verdadero si el estilo ya existe y falso en caso contrario.</returns>
        protected bool CheckCssHeader(string src)
        {
            if (this.Pagina.Header != null)
            {
                for (int i = 0; i < this.Pagina.Header.Controls.Count; i++)
                {
                    if (this.Pagina.Header.Controls[i].GetType() == typeof(HtmlGenericControl))
                    {
                        // Only plain HtmlGenericControl link elements with an exactly equal href
                        // count; HtmlLink controls or differently resolved URLs are not matched.
                        if ((((HtmlGenericControl)this.Pagina.Header.Controls[i]).TagName == "link") && (((HtmlGenericControl)this.Pagina.Header.Controls[i]).Attributes["href"] == src))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                // Throws when the page has no server-side head, so callers cannot add links
                // either.
                throw new Exception(Messages.E_err1);
            }
            
        }


        protected void CrearCssDir(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
        }

        /// <summary>
        /// Este método comprueba si en la página ya están las referencias a los estilos necesarios y sino, los agrega.
        /// </summary>
        public void ComprobarCSSenPagina()
        {
            // One request at a time unpacks a theme or the lightbox css, so another waits for the whole folder.
            lock (bloqueo)
                this.ComprobarCSS();
        }

        protected abstract void ComprobarCSS();

        
        /// <summary>
        /// Este método borra de la página todas las referencias a los estilos css necesitados por el control
        /// </summary>
        public void QuitarCSSenPagina()
        {
            string src = Pagina.ResolveClientUrl(UrlArchivoCss);
            if (CheckCssHeader(src))
            {
                // Walks backwards so RemoveAt does not shift controls not yet visited; every
                // duplicate link is removed.
                for (int i = Pagina.Header.Controls.Count - 1; i >= 0; i--)
                {
                    HtmlGenericControl link = Pagina.Header.Controls[i] as HtmlGenericControl;
                    if (link != null && link.TagName == "link" && link.Attributes["href"] == src)
                    {
                        Pagina.Header.Controls.RemoveAt(i);
                    }
                }
            }
        }
        
    }
}
