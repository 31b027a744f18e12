/*
 * A WebControl base class that hands derived controls the plugins object and a script proxy,
 * fetching the proxy on first use and keeping it for the control's lifetime.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace jQuery.WebControls
{
	public class jQueryWebControl : WebControl
    {
        #region Private Members

        private ClientScriptProxy scriptManager;

        #endregion

        #region Public Properties

        public PluginsJQuery plugins 
        {
            get 
            {
                return PluginsJQuery.getInstancia;
            }
        }

        #endregion

        #region Protected Properties

        protected ClientScriptProxy ClientScriptProxy
        {
            get {
                // Later reads reuse the cached proxy even if Current has since changed.
                if (scriptManager == null)
                {
                    scriptManager = jQuery.ClientScriptProxy.Current;
                }
                return scriptManager;
            }
        }
        #endregion
	}
}
