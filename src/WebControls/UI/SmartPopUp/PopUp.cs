/*
 * Server control that shows a jQuery UI dialog as an informational, confirmation, error or input
 * message box and turns the button the user presses into a server-side Click event. OnLoad
 * requests the jQuery plugins and the theme stylesheet, and CreateChildControls writes the hidden
 * dialog markup. When Show or Confirm has run, CreateChildControls also adds the script that opens
 * the dialog on page load. A button in the dialog posts back through __doPostBack with "True" or
 * "False" plus any typed text, and RaisePostBackEvent parses that into Respuesta and
 * ValorIntroducido before raising Click. Settings are kept in view state; the answer and the show
 * flag are plain fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Web.UI.Design;
using System.Security.Permissions;

namespace jQuery.WebControls.UI.SmartPopUp
{
    /// <summary>
    /// control pop-up
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:PopUp runat=server></{0}:PopUp>")]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [Designer(typeof(PopUpDesigner))]
    [Serializable]
    public class PopUp : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        #region campos privados

        /// <summary>
        /// Backing delegate for Click; OnClick and RaisePostDataChangedEvent both call it, so
        /// handlers can run from either path.
        /// </summary>
        private EventHandler clickHandler;
        /// <summary>
        /// A plain field rather than view state, so it starts false on every request and only
        /// becomes true when Show or Confirm is called in that request.
        /// </summary>
        private bool mostrar = false;
        /// <summary>
        /// Set only by RaisePostBackEvent; it stays false on any request where no dialog button
        /// caused the postback.
        /// </summary>
        private bool respuesta = false;
        /// <summary>
        /// Set only when the message type is Entrada and the user pressed OK; otherwise it stays
        /// null.
        /// </summary>
        private String valor;

        #endregion

        #region eventos

        /// <summary>
        /// evento que se lanza cuando se produce un clic en algun boton del pop-up
        /// </summary>
        public event EventHandler Click
        {
            add { clickHandler += value; }
            remove { clickHandler -= value; }
        }


        #endregion

        #region eventos heredados

        /// <summary>
        /// evento que lanza antes de recibir los datos cliente
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.Visible)
            {
                // The dialog script depends on jQuery and the jQuery UI dialog widget, so both
                // plugin entries are switched on and CheckPlugins is given the page before
                // anything renders; invisible controls skip this and the stylesheet check.
                PluginsJQuery jq = new PluginsJQuery();
                jq[PluginsJQuery.plugins.jquery_1_3_2_min] = true;
                jq[PluginsJQuery.plugins.jquery_ui_1_7_2_custom_min] = true;
                jq.CheckPlugins(this.Page);

                this.Style.Clear();
                // The EstilosPredefinidos value is cast to DefaultStyle, so the two enums must
                // keep matching underlying values.
                EstiloUI estilo = new EstiloUI(this.Page, (DefaultStyle)CssPredefinido);
                estilo.ComprobarCSSenPagina();
            }
        }

        #endregion

        #region propiedades

        /// <summary>
        /// estilo predefinido del pop-up
        /// </summary>
        [Category("Appearance"),
                Description("Estilos predefinidos del pop-up"),
                DefaultValue(EstilosPredefinidos.Lightness)]
        public EstilosPredefinidos CssPredefinido
        {
            get
            {
                // The default is written into view state on first read, so every later read finds
                // a stored value.
                if (ViewState["css"] == null)
                    ViewState.Add("css", EstilosPredefinidos.Lightness);

                return (EstilosPredefinidos)ViewState["css"];
            }
            set
            {
                // Setting the same value does nothing; a new value swaps the stylesheet only when
                // the control already belongs to a page.
                if (CssPredefinido != value)
                {
                    if (Page != null)
                    {
                        EstiloUI estilo = new EstiloUI(this.Page, (DefaultStyle)CssPredefinido);
                        estilo.QuitarCSSenPagina((DefaultStyle)CssPredefinido);
                        ViewState["css"] = value;
                        estilo.EstiloPredefinido = (DefaultStyle)CssPredefinido;
                        estilo.ComprobarCSSenPagina();
                    }
                    else
                    {
                        ViewState["css"] = value;
                    }
                }
            }
        }
        /// <summary>
        /// tipo de mensaje a mostrar
        /// </summary>
        [DefaultValue("MessageType.Informacion"),
                Localizable(true),
                Category("Appearance"),
                Description("Tipo de mensaje que se quiere mostrar")]
        public MessageType TipoMensaje
        {
            get
            {
                // When nothing has been set, the type is Informacion, which renders only an OK
                // button and a non-modal dialog.
                if (ViewState["TipoMensaje"] == null)
                    ViewState.Add("TipoMensaje", MessageType.Informacion);

                return (MessageType)ViewState["TipoMensaje"];
            }
            set
            {
                ViewState["TipoMensaje"] = value;
            }
        }
        /// <summary>
        /// texto del mensaje a mostrar en el pop-up
        /// </summary>
        [Category("Appearance"),
                DefaultValue("Texto"),
                Localizable(true),
                Description("Texto del mensaje que se quiere mostrar en el pop-up")]
        public string Text
        {
            get
            {
                // A null in view state reads as an empty string, so the HTML encoding in
                // CreateChildControls never receives null.
                string s = (string)ViewState["Text"];
                if (s != null)
                {
                    return s;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["Text"] = value;
            }
        }
        /// <summary>
        /// titulo de mensaje que se va a mostrar
        /// </summary>
        [DefaultValue("Barra de Titulo"),
                Description("Título del mensaje"),
                Category("Appearance"),
                Localizable(true)]
        public string Titulo
        {
            get
            {
                string s = (string)ViewState["Titulo"];
                if (s != null)
                {
                    return s;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["Titulo"] = value;
            }
        }
        /// <summary>
        /// imagen asociada al tipo mensaje informacion o entrada
        /// </summary>
        [DefaultValue(""),
                Category("Appearance"),
                Description("Imagen que se muestra a la izquierda para señalar que es un mensaje de tipo informativo o en el que se está pidiendo una entrada"),
                Editor("System.Web.UI.Design.UrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string ImagenInformacion
        {
            get
            {
                string s = (string)ViewState["imgInfo"];
                if (s != null)
                {
                    return s;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["imgInfo"] = value;
            }
        }
        /// <summary>
        /// imagen asociada al tipo mensaje confirmacion
        /// </summary>
        [DefaultValue(""),
                Category("Appearance"),
                Description("Imagen que se muestra a la izquierda para señalar que es un mensaje de tipo confirmacion"),
                Editor("System.Web.UI.Design.UrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string ImagenConfirmacion
        {
            get
            {
                string s = (string)ViewState["imgConf"];
                if (s != null)
                {
                    return s;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["imgConf"] = value;
            }
        }
        /// <summary>
        /// imagen asociada al tipo mensaje error
        /// </summary>
        [DefaultValue(""),
                Category("Appearance"),
                Description("Imagen que se muestra a la izquierda para señalar que es un mensaje de error"),
                Editor("System.Web.UI.Design.UrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string ImagenError
        {
            get
            {
                string s = (string)ViewState["imgErr"];
                if (s != null)
                {
                    return s;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["imgErr"] = value;
            }
        }
        /// <summary>
        /// propiedad que indica si se puede redimensionar el pop-up
        /// </summary>
        [DefaultValue(true),
                Category("Appearance"),
                Description("Propiedad que indica si se puede redimiensionar el pop-up. Por defecto es true")]
        public bool Redimensionable
        {
            get
            {
                // The value is read back through ToString and bool.Parse, so the stored object
                // only needs to print as "True" or "False".
                if (ViewState["rdable"] == null)
                    ViewState.Add("rdable", true);

                return bool.Parse(ViewState["rdable"].ToString());
            }
            set
            {
                ViewState["rdable"] = value;
            }
        }
        /// <summary>
        /// texto del boton de confirmar la accion
        /// </summary>
        [DefaultValue("Aceptar"),
                Category("Appearance"),
                Description("Texto del botón para indicar la acción de confirmar y aceptar"),
                Localizable(true)]
        public string TextoBoton_OK
        {
            get
            {
                // The fallback "Aceptar" applies only when nothing is stored; an explicitly stored
                // empty string is returned as it is.
                string s = (string)ViewState["txtOk"];
                if (s != null)
                {
                    return s;
                }
                else
                {
                    return "Aceptar";
                }
            }
            set
            {
                ViewState["txtOk"] = value;
            }
        }
        /// <summary>
        /// texto del boton cancelar la accion
        /// </summary>
        [DefaultValue("Cancelar"),
                Category("Appearance"),
                Description("Texto del botón para indicar la acción de cancelar o disconformidad con el mensaje que se muestra"),
                Localizable(true)]
        public string TextoBoton_Cancelar
        {
            get
            {
                string s = (string)ViewState["txtKO"];
                if (s != null)
                {
                    return s;
                }
                else
                {
                    return "Cancelar";
                }
            }
            set
            {
                ViewState["txtKO"] = value;
            }
        }
        /// <summary>
        /// ancho del pop-up
        /// </summary>
        [DefaultValue("500px"),
                Category("Appearance"),
                Description("Ancho del pop-up")]
        public override Unit Width
        {
            get
            {
                Unit w = base.Width;
                // A zero width, including an unset one, reads as 500px, so Width is never empty
                // and getStyle and the dialog script always get a width.
                if(base.Width.Value == 0)
                   return new Unit("500px");
                else
                    return w;
            }
            set
            {
                base.Width = value;
            }
        }
        /// <summary>
        /// indica si el cliente ha pulsado el boton aceptar(true), cancelar(false)
        /// </summary>
        public bool Respuesta
        {
            // True after OK and false after Cancel. The value comes only from the current
            // postback's event argument.
            get { return respuesta; }
        }
        /// <summary>
        /// valor introducido en el pop-up cuando la propiedad TipoMensaje es igual a MessageType.Entrada
        /// </summary>
        public String ValorIntroducido
        {
            // The text after the first ';' in the event argument, so any semicolons the user typed
            // are kept.
            get{ return valor; }
        }
        private string IdSmartPopUpClient
        {
            get
            {
                // The ClientID prefixed with "m". For ClientID "PopUp1" this gives div "mPopUp1",
                // text box "txtmPopUp1", hidden field "hddmPopUp1" and script function
                // "MostrarmPopUp1".
                return "m" + this.ClientID;
            }
        }
        private bool MostrarPopUp
        {
            get { return mostrar; }
            set { mostrar = value; }
        }

        #endregion

        #region constructor
        #endregion

        #region funciones heredadas

        protected override void CreateChildControls()
        {
            // Title, CSS class and text are HTML-encoded before they are written into attributes
            // and the paragraph; the style comes from getStyle.
            this.Controls.Add(new LiteralControl("<div id='" + IdSmartPopUpClient + "' title='" + HttpUtility.HtmlAttributeEncode(Titulo) + 
                "' class='" + HttpUtility.HtmlAttributeEncode(this.CssClass) + "' style='" + getStyle() + "'>"));
            this.Controls.Add(new LiteralControl("<p>" + HttpUtility.HtmlEncode(Text)));

            // Only the Entrada type gets a text box. Its value is read client-side and sent in the
            // postback argument, not as a posted field.
            if (TipoMensaje == MessageType.Entrada)
            {
                this.Controls.Add(new LiteralControl("<input type='text' id='txt" + IdSmartPopUpClient + "' name='txt" + IdSmartPopUpClient + 
                    "' style='width:95%' />"));
            }

            // The hidden field starts as OK or KO from Respuesta, and the dialog buttons overwrite
            // it on the client before posting back.
            this.Controls.Add(new LiteralControl("<input type='hidden' id='hdd" + IdSmartPopUpClient + 
                "' value='" + (Respuesta ? "OK" : "KO") + 
                "' /></p></div>"));
            
            // The opening script is added only in a request where Show or Confirm set the flag, so
            // the dialog does not reopen on later postbacks.
            if(MostrarPopUp)
                this.Controls.Add(Script());
        }
        protected override void RenderContents(HtmlTextWriter output)
        {
            // The returned string is not used. The call makes the page emit the __doPostBack
            // function that the dialog buttons call.
            Page.GetPostBackClientEvent(this, "Click_Popup");
            base.RenderContents(output);
        }
        /// <summary>
        /// metodo que devuelve un control de tipo script para pop-up
        /// </summary>
        /// <returns>control script para pop-up</returns>
        private HtmlGenericControl Script()
        {
            HtmlGenericControl hgc = new HtmlGenericControl("script");
            // A function name unique to this control, so several pop-ups on one page do not
            // overwrite each other's functions.
            string fName = "Mostrar" + IdSmartPopUpClient;
            // This text sits inside a single-quoted JavaScript string. It closes the quote and
            // appends ';' plus the text box value, so for input the argument becomes, for example,
            // "True;hello".
            string val = TipoMensaje == MessageType.Entrada ? ";' + $('#txt" + IdSmartPopUpClient + "').val() + '" : "";
            // Confirmacion and Entrada open as modal dialogs and the others do not. Button labels
            // are JavaScript-encoded because they become object keys inside quotes. OK sends
            // "True" as the postback argument.
            string s = "function " + fName + "(){$('#" + IdSmartPopUpClient +
               "').dialog({modal: " + (TipoMensaje == MessageType.Confirmacion || TipoMensaje == MessageType.Entrada ? "true" : "false")
               + ",width: " + Common.Instance.DialogSize(Width, "width") + ",resizable: "
               + (Redimensionable ? "true" : "false") + ",buttons: {'" + HttpUtility.JavaScriptStringEncode(TextoBoton_OK) + "': function() { \t$(this).dialog('close');    " +
               "$('#hdd" + IdSmartPopUpClient + "').val('OK');   __doPostBack('" + this.UniqueID+"','"+ true.ToString() + val + "');"+
               "}";

            // Only the Confirmacion and Entrada types get a Cancel button, which sends "False"
            // plus the same optional input suffix.
            if(TipoMensaje == MessageType.Confirmacion || TipoMensaje == MessageType.Entrada)
                s += ", '" + HttpUtility.JavaScriptStringEncode(TextoBoton_Cancelar) + "': function() { \t$(this).dialog('close');    " +
                    "$('#hdd" + IdSmartPopUpClient + "').val('KO');   __doPostBack('" + this.UniqueID + "','" + false.ToString() + val + "');} ";

            s += "}});}";
            // The function runs once the page has loaded, when the dialog markup already exists.
            s += "window.onload=" + fName + ";";
            hgc.Attributes.Add("type", "text/javascript");
            hgc.InnerHtml = s;

            return hgc;
        }
        /// <summary>
        /// evento que mira si se ha seleccionado algun boton del pop-up
        /// </summary>
        /// <param name="eventArgument">argumento recibido que nos indica que se ha pulsado en el boton ok o cancelar</param>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            // For Entrada the argument has the form "True;text" or "False;text". It is split at
            // the first ';' and the text is kept only for True, so "False;abc" leaves
            // ValorIntroducido null.
            if (TipoMensaje == MessageType.Entrada)
            {
                respuesta = bool.Parse(eventArgument.Substring(0, eventArgument.IndexOf(';')));

                if (respuesta == true)
                    valor = eventArgument.Substring(eventArgument.IndexOf(';') + 1);
            }
            else
            {
                // The other types send just "True" or "False", which bool.Parse accepts.
                respuesta = bool.Parse(eventArgument.ToString());
            }
            // Click is raised after Respuesta and ValorIntroducido are set, so handlers can read
            // them.
            OnClick(new EventArgs());
        }
        /// <summary>
        /// metodo que mira si la entrada de datos ha sido por post back o no
        /// </summary>
        /// <param name="postDataKey"></param>
        /// <param name="postCollection"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            // The posted value under postDataKey replaces Text; a missing key stores null, which
            // reads back as an empty string. The method returns true only if the text changed,
            // which lets RaisePostDataChangedEvent run.
            string boundPropertyValue = Text;
            Text = postCollection[postDataKey];
            return boundPropertyValue != Text;
        }
        /// <summary>
        /// metodo que lanza los eventos necesarios
        /// </summary>
        public void RaisePostDataChangedEvent()
        {
            // Raises the same Click handlers as OnClick, always with a new empty EventArgs.
            if (clickHandler != null)
                clickHandler(this, new EventArgs());
        }

        #endregion

        #region funciones

        /// <summary>
        /// metodo que define el tipo de accion y el mensaje en el pop-up para mostrar
        /// </summary>
        /// <param name="titulo">titulo del mensaje</param>
        /// <param name="texto">texto del mensaje</param>
        /// <param name="tipo">tipo de mensaje </param>
        public void Show(string titulo, string texto, MessageType tipo)
        {
            // The properties are stored before the flag is set, so the markup and script built
            // afterwards use the new title, text and type.
            TipoMensaje = tipo;
            Titulo = titulo;
            Text = texto;

            this.Show();
        }
        /// <summary>
        /// metodo que define el titulo, texto, boton ok y cancelar del mensaje de confirmacion
        /// </summary>
        /// <param name="titulo">titulo del mensaje</param>
        /// <param name="texto">texto del mensaje</param>
        /// <param name="textoAceptar">texto del boton Ok</param>
        /// <param name="textoCancelar">texto del boton cancelar</param>
        public void Confirm(string titulo, string texto, string textoAceptar , string textoCancelar)
        {
            // Always uses the Confirmacion type, which gives a modal dialog with both OK and
            // Cancel buttons.
            TipoMensaje = MessageType.Confirmacion;
            Titulo = titulo;
            Text = texto;
            TextoBoton_OK = textoAceptar;
            TextoBoton_Cancelar = textoCancelar;

            this.Show();
        }
        public void Show()
        {
            // Only sets the flag; the dialog is opened by the script that CreateChildControls adds
            // when the flag is true.
            MostrarPopUp = true;
        }
        /// <summary>
        /// metodo que devuelve los estilos del control para cliente
        /// </summary>
        /// <returns>cadena de estilos</returns>
        private string getStyle()
        {
            // Height and width are written 10 units smaller than the control's own size. The
            // default Width of 500px, for example, gives "width: 490px;". Font size, bold, italic
            // and ForeColor (as an HTML color) are added only when they are set.
            string s = "";
            if (!Height.IsEmpty)
                s += string.Format("height: {0};", new Unit(Height.Value-10, Height.Type));
            if (!Width.IsEmpty)
                s += string.Format("width: {0};", new Unit(Width.Value-10, Width.Type));
            if (!Font.Size.IsEmpty)
                s += string.Format("font-size: {0};", Font.Size.ToString());
            if (Font.Bold.Equals(true))
                s += string.Format("font-weight: bold;");
            if (Font.Italic.Equals(true))
                s += string.Format("font-style: italic;");
            if (!ForeColor.IsEmpty)
                s += string.Format("color: {0};", System.Drawing.ColorTranslator.ToHtml(ForeColor));
            
            return s ;
        }

        #endregion

        #region metodos

        /// <summary>
        /// metodo que lanza el evento
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnClick(EventArgs e)
        {
            // Shared by RaisePostBackEvent; derived classes can override it to act before or
            // instead of the handlers.
            if (clickHandler != null)
                clickHandler(this, e);
        }

        #endregion
    }
}
