/*
 * Keeps an on/off flag for each bundled script plugin and, for each enabled one, makes sure its
 * script file exists under ~/js and is referenced once in the page header. Controls turn plugins
 * on through the indexer of the shared instance from getInstancia, then call CheckPlugins with the
 * current page. CheckPlugins walks the enum, creates the js folder when needed and hands each
 * active plugin to ComprobarRecursoPlugin. That method writes the file from the class's embedded
 * resources if it is absent, then adds a script tag unless CheckScriptHeader finds one with the
 * same src. Since the instance is static, its flags persist across pages and requests.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Resources;
using System.Web.UI.HtmlControls;

namespace jQuery.WebControls
{
	public class PluginsJQuery
	{
        /// <summary>
        /// Each member name serves as the file name under ~/js (plus ".js") and as the resource key
        /// to read.
        /// </summary>
        public enum plugins { jquery_1_3_2_min, jquery_ui_1_7_2_custom_min, interfaz_RocketDockMenu, jquery_lightbox_0_5 }

        /// <summary>
        /// Maps every plugins value to a boxed bool, filled for all values in the constructor so
        /// indexer lookups always find a key.
        /// </summary>
        private Hashtable activePlugins;
        /// <summary>
        /// Set to true only by CrearJsDir after it creates the folder; while false, CheckPlugins
        /// calls CrearJsDir before each active plugin.
        /// </summary>
        private bool existeJsDir;
        private static PluginsJQuery instancia;

        /// <summary>
        /// The one PluginsJQuery that all controls share, made on first use.
        /// </summary>
        public static PluginsJQuery getInstancia
        {
            get
            {
                if (instancia == null)
                    instancia = new PluginsJQuery();
                return instancia;
            }
        }


        public PluginsJQuery()
        {
            activePlugins = new Hashtable();
            //LLENAR HASTABLE
            foreach (int i in Enum.GetValues(typeof(plugins)))
            {
                // Enum.ToObject boxes the int as a plugins value, so keys match the plugins values
                // used by the indexer.
                activePlugins.Add(Enum.ToObject(typeof(plugins), i), false);
            }
            existeJsDir = false;

        }

        public bool this [plugins p]
        {
            get
            {
                // The stored object is a boxed bool; its text ("True" or "False") is parsed back
                // into a bool.
                return bool.Parse(activePlugins[p].ToString());
            }
            set
            {
                activePlugins[p] = value;
            }
        }

        public void CheckPlugins(Page p)
        {
            //Comprobar en el hasTable q recursos están activos
            //comprobar q el recurso existe
            //si existe añadir elementos <link/> o <script></script> a partir de la ruta
            //si no existe crearlo
            plugins p1;
            // Goes in declaration order, so enabled scripts are added to the header in that same
            // order.
            foreach (int i in Enum.GetValues(typeof(plugins)))
            {
                p1 = (plugins)Enum.ToObject(typeof(plugins), i);
                if (bool.Parse(activePlugins[p1].ToString()))
                {
                    if (!existeJsDir) CrearJsDir(p);
                    ComprobarRecursoPlugin(p, p1);
                }
            }
        }

        private void ComprobarRecursoPlugin(Page p, plugins recurso)
        {
            //comprobar fichero
            string sRuta = "~/js/" + recurso.ToString() + ".js";
            string PhysicalPath = p.Server.MapPath(sRuta);

            // Only a missing file is written, so an existing file on disk is kept as it is.
            if (!File.Exists(PhysicalPath))
            {
                ResourceManager rm = new ResourceManager(typeof(PluginsJQuery));
                StreamWriter writer = new StreamWriter(PhysicalPath, false);

                // Reads the resource named after the plugin and writes its text as the whole file,
                // since append is false.
                writer.Write(rm.GetObject(recurso.ToString()).ToString());
                writer.Close();
            }

            //incluir en header
            if (!CheckScriptHeader(p, p.ResolveClientUrl(sRuta)))
            {
                p.Header.Controls.Add(getScriptHeader(p.ResolveClientUrl(sRuta)));
            }
        }

        private Control getScriptHeader(string src)
        {
            HtmlGenericControl control = new HtmlGenericControl("script");
            control.Attributes.Add("type", "text/javascript");
            control.Attributes.Add("src", src);

            return control;
        }

        private bool CheckScriptHeader(Page p, string src)
        {
            bool existe = false;

            for (int i = 0; i < p.Header.Controls.Count; i++)
            {
                // Needs the exact HtmlGenericControl type, tag "script" and an equal src, so
                // script tags built from other control types are not counted.
                if(p.Header.Controls[i].GetType() == typeof(HtmlGenericControl) &&
                    ((HtmlGenericControl)p.Header.Controls[i]).TagName == "script" &&
                    ((HtmlGenericControl)p.Header.Controls[i]).Attributes["src"] == src)
                {
                    existe = true;    
                }
            }

            return existe;
        }

        private void CrearJsDir(Page p)
        {
            string PhysicalPath = p.Server.MapPath("~/js");

            if (!Directory.Exists(PhysicalPath))
            {
                Directory.CreateDirectory(PhysicalPath);
                existeJsDir = true;
            }
        }
    }
}
