/*
 * Turns a Panel into a jQuery UI dialog. On every load it registers a startup script, keyed by its
 * ClientID, that calls dialog() on the panel's div with options built from its properties. The
 * script then moves the dialog wrapper, and the overlay when modal, into the page's first form.
 * Most options live in ViewState with true or centred defaults, while CloseOnEscape is a plain
 * field and the title is kept in ToolTip. On a first, non-design request the panel also looks up
 * the page's jQueryScriptManager.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using jQuery;

namespace jQuery.WebControls.UI
{
    [DefaultProperty("MessageTitle")]
    [ToolboxData("<{0}:PopUpPanel runat=server></{0}:PopUpPanel>")]
    [AspNetHostingPermissionAttribute(SecurityAction.Demand, 
        Level = AspNetHostingPermissionLevel.Minimal),
    AspNetHostingPermissionAttribute(SecurityAction.InheritanceDemand,
        Level = AspNetHostingPermissionLevel.Minimal)]
    public class PopUpPanel: Panel
    {
        #region Variables
        ClientScriptProxy scriptManager;
        jQueryScriptManager jQueryMngr = null; //nuestra clase de referencia al jQueryScriptManager

        /// <summary>
        /// Kept in a field rather than ViewState, so a value set from code is not carried over to
        /// the next postback.
        /// </summary>
        private Boolean vCloseOnEscape = false;
        #endregion

        #region ClientScriptProxy
        ClientScriptProxy ClientScriptProxy
        {
            get
            {
                if (scriptManager == null)
                {
                    scriptManager = jQuery.ClientScriptProxy.Current;
                }
                return scriptManager;
            }
        }
        #endregion

        #region Page methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!Page.IsPostBack)
            {
                if (!DesignMode)
                    CheckQueryManager();
            }

            // Registered on postbacks too, so the dialog is set up again after each round trip;
            // the PP plus ClientID key keeps two panels from overwriting each other's script.
            ClientScriptProxy.RegisterStartupScript(this.Page, GetType(), string.Format("PP{0}", this.ClientID), Script(), true);
        }
        #endregion

        #region Properties

        [
        Category("Appearance"),
        DefaultValue(""),
        Localizable(true),
        Bindable(true)
        ]
        public String MessageTitle
        {
            // Stored as the ToolTip, which the panel renders as its title attribute.
            get { return ToolTip; }
            set { ToolTip = value; }
        }

        [Category("Appearance"), 
        DefaultValue(true),
        Description("Propiedad que indica si se puede redimiensionar el PopUpPanel. Por defecto es true")]
        public Boolean Resizable
        {
            get
            {
                if (ViewState["rdable"] == null) {
                    // ViewState.Add stores the true default on first read; the value is then
                    // parsed back from its string form, such as True.
                    ViewState.Add("rdable", true);
                }
                return Boolean.Parse(ViewState["rdable"].ToString());
            }
            set
            {
                ViewState["rdable"] = value;
            }
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Propiedad que indica si se muestra el botón en forma de X para cerrar el popup. Por defecto es true")]
        public Boolean ShowCloseButton
        {
            get
            {
                if (ViewState["vbc"] == null)
                {
                    ViewState.Add("vbc", true);
                }
                return Boolean.Parse(ViewState["vbc"].ToString());
            }
            set
            {
                ViewState["vbc"] = value;
            }
        }

        [Category("Appearance")]
        [DefaultValue("500px")]
        [Description("Ancho del pop-up")]
        public override Unit Width
        {
            get
            {
                Unit u = base.Width;
                // A zero or unset width reads as 500px, so this property never reports an empty
                // Unit, while a set value such as 300px is returned unchanged.
                return base.Width.Value == 0.0?new Unit(500.0, UnitType.Pixel):base.Width; //valor por defecto = 500
            }
            set
            {
                base.Width = value;
            }
        }

        [Category("Appearance"),
        DefaultValue("true"),
        Description("Muestra el pop-up como una ventana de diálogo modal")]
        public Boolean Modal
        {
            get
            {
                // Unlike Resizable, the true default is returned without being written to
                // ViewState.
                if (ViewState["modal"] == null)
                    return true;
                else
                    return Boolean.Parse(ViewState["modal"].ToString());
            }
            set
            {
                ViewState["modal"] = value;
            }
        }

        [Category("Appearance"),
        DefaultValue("true"),
        Description("Indica si se puede mover o no la ventana de diálogo")]
        public Boolean Draggable
        {
            get
            {
                if (ViewState["dg"] == null)
                    return true;
                else
                    return Boolean.Parse(ViewState["dg"].ToString());
            }
            set
            {
                ViewState["dg"] = value;
            }
        }

        [Category("Appearance"),
        DefaultValue("PositionsX.Center"),
        Description("Gets or sets the X axe position where the dialog will be displayed")]
        public PositionsX PositionX 
        {
            get
            {
                // An unset position reads as Center.
                if (ViewState["X"] != null)
                {
                    return (PositionsX) ViewState["X"];
                }
                else
                {
                    return PositionsX.Center;
                }
          }
            set
            {
                ViewState["X"] = value;
            }
        
        }

        [Category("Appearance"),
        DefaultValue("PositionsX.Center"),
        Description("Gets or sets the Y axe position where the dialog will be displayed")]
        public PositionsY PositionY
        {
            get
            {
                if (ViewState["Y"] != null)
                {
                    return (PositionsY)ViewState["Y"];
                }
                else
                {
                    return PositionsY.Center;
                }
            }
            set
            {
                ViewState["Y"] = value;
            }
        }

        [Category("Appearance"),
        DefaultValue("PositionsX.Center"),
        Description("Gets or sets if the dialog must be close when Escape is pressed")]
        public Boolean CloseOnEscape
        {
            get
            {
                return vCloseOnEscape;
            }
            set
            {
                vCloseOnEscape = value;
            }
        }
        #endregion

        #region Script & Style
        /// <summary>
        /// Options are joined into a JavaScript object literal, with booleans lowercased so that
        /// True becomes true.
        /// </summary>
        private String Script()
        {
            String formId = this.Page.Form.ClientID;
            String script = "";
            script += "$('#" + this.ClientID + "').dialog({ ";
            script += "closeOnEscape: " + CloseOnEscape.ToString().ToLower() + ",";
            script += "draggable: " + Draggable.ToString().ToLower();

            //si no se quiere mostrar el botón para cerrar el popup
            if (!ShowCloseButton)
            {
                // The selector matches every .ui-dialog-titlebar-close element on the page, not
                // only this dialog's.
                script += ", open: function(event, ui) { jQuery('.ui-dialog-titlebar-close').hide(); }";
            }

            // position is sent only when either axis differs from Center, as both lowercased enum
            // names; a centred X with any other Y still sends 'center' for X.
            if (PositionX != PositionsX.Center || PositionY != PositionsY.Center)
            {
                script += ", position: ['" + PositionX.ToString().ToLower() + "','" + PositionY.ToString().ToLower() + "']";
            }

            script += getStyleDialog();

            script += ", modal:" + Modal.ToString().ToLower();
            // A percentage is of the window; any other unit is sent as its number, which the dialog takes as pixels.
            script += ", width: " + Common.Instance.DialogSize(Width, "width");
            script += ", resizable: " + Resizable.ToString().ToLower() + "}); ";

            //si es modal aplico el overlay a los controles posteriores a mi div con los datos del popup.
            if (Modal)
                script += "$('.ui-widget-overlay.ui-front').appendTo($('form:first'));";

            // After dialog(), the panel's parent is the dialog wrapper; appending it to the first
            // form keeps the panel's inputs inside a form, so they are posted back.
            script += "$('#" + this.ClientID + "').parent().appendTo($('form:first'));";
            return script;
        }

        /// <summary>
        /// Adds height and width options only for sizes that are set; Width here is the overridden
        /// property, so with its 500px fallback it always has a value.
        /// </summary>
        private String getStyleDialog() 
        {
            String style = "";

            if (!this.Height.IsEmpty)
                style += String.Format(",height: {0}", Common.Instance.DialogSize(this.Height, "height"));
            if (!this.Width.IsEmpty)
                style += String.Format(",width: {0}", Common.Instance.DialogSize(Width, "width"));

            return !String.IsNullOrEmpty(style) ? style : String.Empty;
        }
        #endregion

        #region Acceso a jQueryScriptManager
        //devuelve la referencia al jQueryScriptManager
        private jQueryScriptManager jQueryManager
        {
            get
            {
                if (jQueryMngr == null)
                    jQueryMngr = jQuery.Common.Instance.Get_jQueryScriptManager(this.Page);
                return jQueryMngr;
            }
        }
        //comprueba que se crea el control jQueryScriptManager en la página
        private void CheckQueryManager()
        {
            // Reading the property triggers the cached lookup; the result is not used otherwise.
            jQueryScriptManager jmngr = jQueryManager;
        }
        #endregion
    }
}
