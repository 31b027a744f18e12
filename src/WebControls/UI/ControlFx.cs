/*
 * Turns a list of jQueryEffect entries into client script that runs jQuery effect methods on named
 * controls. During Load, and only on the first request unless EjecutarEffectsSiempre is set, each
 * entry's server id is resolved to a client id and the entry's generated function is registered.
 * With ConcatenarEffects the entries form a chain: each effect's completion callback is the next
 * entry's function, and only the first entry starts, after window load. Otherwise every entry is
 * registered on its own. jQueryEffect holds one effect's settings and builds its JavaScript text.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;

namespace jQuery.WebControls.UI
{
    [ToolboxData("<{0}:ControlFx runat=server></{0}:ControlFx>")]
    [DefaultProperty("Controles")]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class ControlFx : WebControl
    {
        ClientScriptProxy scriptManager;
        /// <summary>
        /// Created on first read of Controles and filled through the inner-property markup. It is
        /// not kept in ViewState, so it holds only what the current request supplied.
        /// </summary>
        List<jQueryEffect> controles;
        private jQueryScriptManager jQueryMngr;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (!this.Page.IsPostBack)
            {
                if (!this.DesignMode) CheckQueryManager();
            }

        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The condition reduces to EjecutarEffectsSiempre or a first request, and an empty
            // list registers nothing.
            if ((EjecutarEffectsSiempre || !EjecutarEffectsSiempre && !Page.IsPostBack) && Controles.Count > 0)
            {
                jQueryEffect effect;
                string client_id, client_id_transfer;
                if (ConcatenarEffects)
                {
                    // The loop stops one short of the end because each pass links entry i to entry
                    // i+1; the last entry is registered after the loop. With three entries for ids
                    // A, B and C, A calls runEffectB when it finishes and B calls runEffectC.
                    for (int i = 0; i < Controles.Count - 1; i++)
                    {
                        effect = Controles[i];
                        jQueryEffect efecto_ultimo = Controles[i + 1];
                        if (Controles[i].IdControlToTransfer != String.Empty)
                            client_id_transfer = getClientId(Controles[i].IdControlToTransfer);
                        else
                            client_id_transfer = "";

                        client_id = getClientId(Controles[i].IdControl);
                        // The callback is the next effect's function name, written unquoted into
                        // the jQuery call so the browser invokes it when this effect ends.
                        effect.CallBackJavaScriptFunction = efecto_ultimo.JavaScriptFunction;
                        // Only the first link of a chain is marked to start; later links run only
                        // as callbacks.
                        effect.AutoExecute = ((i == 0)? true : false) ;
                        // The ClientID and index in the key keep each chained effect's script distinct.
                        if (i == 0)
                        {
                            // The first effect uses the window-load variant, which defines its
                            // function and hooks it onto window.onload, so the chain starts after
                            // the page has loaded.
                            ClientScriptProxy.RegisterStartupScript(this, typeof(ControlFx), String.Format("executeEffect{0}_{1}", ClientID, i), effect.ExecuteEffectsOnWindowLoad(client_id, client_id_transfer), true);
                        }
                        else
                        {
                            // AutoExecute is false here, so later effects only define their
                            // functions; nothing calls them until the previous effect's callback
                            // fires.
                            ClientScriptProxy.RegisterStartupScript(this, typeof(ControlFx), String.Format("executeEffect{0}_{1}", ClientID, i), effect.ExecuteEffect(client_id, client_id_transfer), true);
                        }
                    }

                    // The last entry keeps whatever CallBackJavaScriptFunction it already had,
                    // because there is no later effect to link it to.
                    effect = Controles[Controles.Count - 1];
                    if (Controles[Controles.Count - 1].IdControlToTransfer != String.Empty)
                        client_id_transfer = getClientId(effect.IdControlToTransfer);
                    else
                        client_id_transfer = "";
                    client_id = getClientId(effect.IdControl);
                    // A chain of one effect has no first effect to start it, so it starts itself after window load.
                    ClientScriptProxy.RegisterClientScriptBlock(Page, GetType(), "executeEffect" + ClientID, Controles.Count == 1 ? effect.ExecuteEffectsOnWindowLoad(client_id, client_id_transfer) : effect.ExecuteEffect(client_id, client_id_transfer), true);
                }
                else
                {
                    // Without chaining each entry stands alone. ExecuteEffect defines its function
                    // and adds a document-ready call only when that entry's AutoExecute is true,
                    // so entries left false are defined but are never run by this control.
                    for (int i = 0; i < Controles.Count; i++)
                    {
                        effect = Controles[i];

                        if (Controles[i].IdControlToTransfer != String.Empty)
                            client_id_transfer = getClientId(Controles[i].IdControlToTransfer);
                        else
                            client_id_transfer = "";

                        client_id = getClientId(Controles[i].IdControl);
                        // The ClientID and index in the key keep each independent effect's block distinct.
                        ClientScriptProxy.RegisterClientScriptBlock(Page, GetType(), String.Format("executeEffect{0}_{1}", ClientID, i), effect.ExecuteEffect(client_id, client_id_transfer), true);
                    }
                }
            }
        }

        #region Properties

        /// <summary>
        /// List order is the chain order when ConcatenarEffects is set.
        /// </summary>
        [Category("Data"), PersistenceMode(PersistenceMode.InnerProperty), Description("List of object with the server control ides and client control ides to apply the effects"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<jQueryEffect> Controles
        {
            get
            {
                if (controles == null)
                {
                    controles = new List<jQueryEffect>();
                }

                return controles;
            }

        }

        [Category("Appareance"), DefaultValue("false"), Description("Gets or sets whether the effects must be executed one after another or independently"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public bool ConcatenarEffects
        {
            get
            {
                // The default false is stored on first read, and the value is read back through
                // bool.Parse of its text, so whatever is stored under ce must print as True or
                // False.
                if (ViewState["ce"] == null)
                {
                    ViewState.Add("ce", false);
                }
                return bool.Parse(ViewState["ce"].ToString());
            }
            set
            {
                ViewState["ce"] = value;
            }
        }


        [Category("Appareance"), DefaultValue(false), Description("Gets or sets if the effect must be execute always when the page is reloaded, or just when it's executed for the firsts time, it means when Page.IsPostBack is false"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public bool EjecutarEffectsSiempre
        {
            get
            {
                // Same pattern as ConcatenarEffects: false is stored under ees on first read and
                // parsed back from its text.
                if (ViewState["ees"] == null)
                {
                    ViewState.Add("ees", false);
                }
                return bool.Parse(ViewState["ees"].ToString());
            }
            set
            {
                ViewState["ees"] = value;
            }
        }

        #endregion

        #region Methods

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
        
        #endregion

        #region Discover_ID
        /// <summary>
        /// Looks in the master page first and then in the page, so an id present in both resolves
        /// to the master's control. An id found in neither is returned unchanged, which lets a
        /// plain client element id be given directly; for example, an id of header with no server
        /// control of that name comes back as header.
        /// </summary>
        private string getClientId(string id_control)
        {
            object control = null;
            if (Page.Master != null)
            {
                if (Page.Master.FindControl(id_control) != null)
                {
                    control = Page.Master.FindControl(id_control);
                }
            }

            if (control == null)
            {
                if (Page.FindControl(id_control) != null)
                {
                    control = Page.FindControl(id_control);
                }
            }

            if (control != null)
            {
                // The match is on the type name text, so a type is accepted only if its full name
                // contains "WebControl" or "HtmlControl" and it is one; anything else throws.
                if (control.GetType().ToString().IndexOf("WebControl") >= 0 && control is WebControl)
                {
                    var webcontrol = control as WebControl;
                    return webcontrol.ClientID;
                }
                else if (control.GetType().ToString().IndexOf("HtmlControl") >= 0 && control is HtmlControl)
                {
                    var htmlcontrol = control as HtmlControl;
                    return htmlcontrol.ClientID;
                }
                else
                    throw new Exception(String.Format(Messages.CFX_err1,control.GetType().ToString()));
            }
            else
                return id_control;
        }
        #endregion

        private void CheckQueryManager()
        {
            Common.Instance.CheckJQueryScriptManager(Page);
        }

    }

    /// <summary>
    /// One effect's settings plus the generators for its client function text. The function name
    /// depends only on IdControl, so two entries for the same IdControl produce functions with the
    /// same name.
    /// </summary>
    public class jQueryEffect
    {

        private string idControl, idControlToTranfer;
        private EffectType tipo;
        private Effect efecto;
        private SpeedEffect velocidad;
        private int sizeToWidth, sizeToHeight, scaleTo;
        private string callBackJavascriptFunction;
        private bool autoExe;

        /// <summary>
        /// Defaults give a size target of 200 by 60, a scale of 0, normal speed, no transfer
        /// target, no callback and no automatic start.
        /// </summary>
        public jQueryEffect()
        {
            IdControl = String.Empty;
            IdControlToTransfer = String.Empty;
            Effect = Effect.None;
            Speed = SpeedEffect.Normal;
            EffectType = EffectType.Effect;
            SizeToHeight = 60;
            SizeToWidth = 200;
            ScaleTo = 0;
            callBackJavascriptFunction = String.Empty;
            autoExe = false;
        }

        #region Propiedades

        public string IdControl
        {
            get
            {
                return idControl;
            }
            set
            {
                idControl = value;
            }
        }

        public string IdControlToTransfer
        {
            get
            {
                return idControlToTranfer;
            }
            set
            {
                idControlToTranfer = value;
            }
        }

        public EffectType EffectType
        {
            get
            {
                return tipo;
            }
            set
            {
                tipo = value;
            }
        }

        public Effect Effect
        {
            get
            {
                return efecto;
            }
            set
            {
                efecto = value;
            }
        }

        public SpeedEffect Speed
        {
            get
            {
                return velocidad;
            }
            set
            {
                velocidad = value;
            }
        }

        public int SizeToWidth
        {
            get
            {
                return sizeToWidth;
            }
            set
            {
                sizeToWidth = value;
            }
        }

        public int SizeToHeight
        {
            get
            {
                return sizeToHeight;
            }
            set
            {
                sizeToHeight = value;
            }
        }

        public int ScaleTo
        {
            get
            {
                return scaleTo;
            }
            set
            {
                scaleTo = value;
            }
        }

        public string CallBackJavaScriptFunction
        {
            get
            {
                return callBackJavascriptFunction;
            }
            set
            {
                callBackJavascriptFunction = value;
            }
        }

        public bool AutoExecute
        {
            get
            {
                return autoExe;
            }
            set
            {
                autoExe = value;
            }
        }

        /*Para calcular el nombre de la función javascript para el efecto*/
        public string JavaScriptFunction
        {
            // For IdControl pnl this is runEffectpnl; the id is used as it is, so it has to be
            // valid inside a JavaScript identifier.
            get
            {
                return "runEffect" + IdControl;
            }
        }

        #endregion

        #region Métodos

        public string ExecuteEffect(string ClientID, string ClientIdToTransfer)
        {
            string code = "";

            // Effect, EffectType and Speed are written as their enum names in lower case. The
            // options object is chosen in the browser by comparing the effect name with scale,
            // transfer and size. With the defaults and a client id of pnl, the call becomes
            // $('#pnl').effect('none',{},'normal').
            code = "function " + JavaScriptFunction + "(){ " +
                       "var selectedEffect = '" + Effect.ToString().ToLower() + "'; " +
                       "var options = {}; " +
                       "if(selectedEffect == 'scale'){ " +
                           "options = {percent: " + ScaleTo.ToString() + "}; " +
                       "} " +
                       "else if(selectedEffect == 'transfer'){ " +
                           "options = { " +
                               "to: '#" + ClientIdToTransfer + "', " +
                               "className: 'ui-effects-transfer' " +
                           "}; " +
                       "} " +
                       "else if(selectedEffect == 'size'){ " +
                           "options = { " +
                               "to: {width: " + SizeToWidth.ToString() + "," + 
                               "height: " + SizeToHeight.ToString() +
                           "} }; " +
                       "} " +
                       "$('#" + ClientID + "')." + EffectType.ToString().ToLower() + "(selectedEffect,options,'" + Speed.ToString().ToLower() + "'" + (CallBackJavaScriptFunction != String.Empty ? ", " + CallBackJavaScriptFunction : "") + ");" +
                       "}";

            // With AutoExecute the function is also called once the document is ready; otherwise
            // only a callback or other script runs it.
            if (AutoExecute) code = code + "$(document).ready(function () {" + JavaScriptFunction + "();});";

            return code;
        }

        public string ExecuteEffectsOnWindowLoad(string ClientID,string ClientIdToTransfer)
        {
            string code = "";
            // The function text matches ExecuteEffect, but AutoExecute is not read; the function
            // is attached to window.onload instead. If window.onload already holds a handler, that
            // handler is saved in prevOnLoad followed by the function name, and a new handler
            // calls it before this function, so earlier load handlers still run.
            code = "function " + JavaScriptFunction + "(){ " +
                       "var selectedEffect = '" + Effect.ToString().ToLower() + "'; " +
                       "var options = {}; " +
                       "if(selectedEffect == 'scale'){ " +
                           "options = {percent: "+ScaleTo.ToString()+"}; " +
                       "} " +
                       "else if(selectedEffect == 'transfer'){ " +
                           "options = { " +
                               "to: '#" + ClientIdToTransfer + "', " +
                               "className: 'ui-effects-transfer' " +
                           "}; " +
                       "} " +
                       "else if(selectedEffect == 'size'){ " +
                           "options = { " +
                               "to: {width: " + SizeToWidth.ToString() + "," +
                               "height: " + SizeToHeight.ToString() +
                           "} }; " +
                       "} " +
                       "$('#" + ClientID + "')." + EffectType.ToString().ToLower() + "(selectedEffect,options,'" + Speed.ToString().ToLower() + "'" + (CallBackJavaScriptFunction != String.Empty ? ", " + CallBackJavaScriptFunction : "") + ");" +
                       "}"+
                       "if(window.onload == null){window.onload=" + JavaScriptFunction + ";} else {var prevOnLoad" + JavaScriptFunction +
                       "=window.onload; window.onload=function(){prevOnLoad" + JavaScriptFunction + "();" + JavaScriptFunction + "();};}";

           

            return code;
        }
        #endregion

    }
}
