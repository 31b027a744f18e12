/*
 * Passes each script registration and web-resource lookup straight on to the ClientScriptManager
 * of the page that a control sits on. Callers reach it through the one shared Current instance,
 * which holds no state of its own.
 */
using System;
using System.Web.UI;

namespace jQuery
{
    /// <summary>
    /// Hands every script registration of the controls to the ClientScript of the page that the
    /// given control is on.
    /// </summary>
    public class ClientScriptProxy
    {
        private static readonly ClientScriptProxy current = new ClientScriptProxy();

        public static ClientScriptProxy Current
        {
            get { return current; }
        }

        public void RegisterClientScriptInclude(Control control, Type type, string key, string url)
        {
            GetClientScript(control).RegisterClientScriptInclude(type, key, url);
        }

        public string GetWebResourceUrl(Control control, Type type, string resourceName)
        {
            return GetClientScript(control).GetWebResourceUrl(type, resourceName);
        }

        public void RegisterClientScriptBlock(Control control, Type type, string key, string script, bool addScriptTags)
        {
            GetClientScript(control).RegisterClientScriptBlock(type, key, script, addScriptTags);
        }

        public void RegisterStartupScript(Control control, Type type, string key, string script, bool addScriptTags)
        {
            GetClientScript(control).RegisterStartupScript(type, key, script, addScriptTags);
        }

        private ClientScriptManager GetClientScript(Control control)
        {
            // A control that is itself a Page is used directly. Any other control must already sit
            // in a page's control tree; otherwise page is null and the next line throws a
            // NullReferenceException.
            Page page = control as Page ?? control.Page;
            return page.ClientScript;
        }
    }
}
