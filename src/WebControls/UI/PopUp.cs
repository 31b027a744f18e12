using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Security.Permissions;
using System.Threading;


namespace jQuery.WebControls.UI
{
    /// <summary>
    /// Renders a jQuery UI dialog and posts the user's answer back through IPostBackEventHandler.
    /// Markup and script are produced only in a request where Show or Confirm runs.
    /// </summary>
    [ToolboxData("<{0}:PopUp runat=server></{0}:PopUp>")]
    [DefaultProperty("Text")]
    [Designer(typeof(PopUpDesigner))]   
    [Serializable()]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class PopUp : System.Web.UI.WebControls.WebControl, IPostBackEventHandler
    {
 
        private EventHandler _event;
        private EventHandler _evnt_cerrar;
        /// <summary>
        /// This is not kept in ViewState, so it is false again at the start of every request.
        /// </summary>
        private bool mostrar = false;
        /// <summary>
        /// Only RaisePostBackEvent sets this, so on any other request it stays false.
        /// </summary>
        private bool respuesta;
        private string valor;
        jQueryScriptManager jQueryMngr;
        private bool vCloseOnEscape;


        #region Events
        public event EventHandler Click
        {
            // Lock-free add. If another thread replaces the delegate between the read and
            // CompareExchange, the exchange returns the newer value and the loop retries with it.
            add
            {
                EventHandler eventHandler = this._event;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this._event, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            // This uses the same retry loop. Removing a handler that was never added leaves the
            // list unchanged.
            remove
            {
                EventHandler eventHandler = this._event;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this._event, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }


        }

        /// <summary>
        /// This is raised only when the dialog is closed with the Escape key and a postback
        /// follows. Both buttons raise Click instead.
        /// </summary>
        public event EventHandler CloseDialog
        {
            // Same compare-exchange retry as Click.
            add
            {
                EventHandler eventHandler = this._evnt_cerrar;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this._evnt_cerrar, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler = this._evnt_cerrar;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this._evnt_cerrar, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }
        #endregion

        #region Nido de ratas
        
        
        #region Override
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            
            // The jQuery script manager is checked only on the first request, and never in the
            // designer.
            if (!this.Page.IsPostBack)
            {
                if (!DesignMode)
                CheckQueryManager();
            }


        }

       



        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        #endregion

        #region Funciones Nuevas

      

        [DefaultValue(true)]
        [Category("Appearance")]
        [Description("Propiedad que indica si se muestra el botón en forma de X para cerrar el popup. Por defecto es true")]
        public bool ShowCloseButton
        {
            get
            {

                // Reading stores the default true in ViewState, and later reads parse it back.
                if (ViewState["vbc"] == null) { ViewState.Add("vbc", true); }



                return bool.Parse(ViewState["vbc"].ToString());
            }
            set { ViewState["vbc"] = value; }
        }


        [Category("Appearance")]
        [Description("")]
        [DefaultValue("")]
        public string CommandName
        {
            get
            {

                if (ViewState["cmdName"] == null) { ViewState.Add("cmdName", ""); }


                return ViewState["cmdName"].ToString();
            }
            set { ViewState["cmdName"] = value; }
        }

        [Category("Appearance")]
        [Description("")]
        [DefaultValue("")]
        public string CommandArgument
        {
            get
            {

                if (ViewState["cmdArgument"] == null) { ViewState.Add("cmdArgument", ""); }

               

                return ViewState["cmdArgument"].ToString();
            }
            set { ViewState["cmdArgument"] = value; }
        }


        [Category("Appearance")]
        [Localizable(true)]
        [Description("Tipo de mensaje que se quiere mostrar")]
        [DefaultValue("MessageType.Information")]
        public MessageType MessageType
        {
            get
            {
                if (ViewState["MessageType"] == null) { ViewState.Add("MessageType", MessageType.Information); }
                
                return (MessageType)ViewState["MessageType"];
            }
            set { ViewState["MessageType"] = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        [Description("Texto del mensaje que se quiere mostrar en el pop-up")]
        [DefaultValue("Texto")]
        public string Text
        {
            get { 
                    string s = (string)ViewState["Text"];
                    return (s == null) ? String.Empty : s; 
            }
            set { ViewState["Text"] = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        [Description("Título del mensaje")]
        [DefaultValue("Barra de MessageTitle")]
        public string MessageTitle
        {
            get { 
                    string s = (string)ViewState["MessageTitle"];
                    return (s == null) ? String.Empty : s; 
            }
            set { ViewState["MessageTitle"] = value; }
        }

        
        [Category("Appearance")]
        [Description("Propiedad que indica si se puede redimiensionar el pop-up. Por defecto es true")]
        [DefaultValue(true)]
        public bool Resizable
        {
            get { 

                if (ViewState["rdable"] == null) { ViewState.Add("rdable", true); }


         
                return bool.Parse(ViewState["rdable"].ToString()); 
            }
            set { ViewState["rdable"] = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        [Description("Texto del botón para indicar la acción de confirmar y aceptar")]
        [DefaultValue("Aceptar")]
        public string AcceptText
        {
            get
            {
                string s = (string)ViewState["txtOk"];
                // Only a null stored value falls back to the default. An empty string is returned
                // as is.
                return (s == null) ? "Aceptar" : s;                
            }
            set { ViewState["txtOk"] = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        [Description("Texto del botón para indicar la acción de cancelar o disconformidad con el mensaje que se muestra")]
        [DefaultValue("Cancelar")]
        public string CancelText
        {
            get
            {
                string s = (string)ViewState["txtKO"];
                return (s == null) ? "Cancelar" : s;
            }
            set { ViewState["txtKO"] = value; }
        }



        [Category("Appearance")]
        [Description("Ancho del pop-up")]
        [DefaultValue("500px")]
        public override Unit Width
        {
            get
            {
                Unit width = base.Width;
                // Any zero width, including an unset one, reports 500px. Because of this,
                // getStyleDialog always emits a width.
                return (width.Value == 0) ? new Unit("500px") : base.Width;

                
            }
            set
            {
                base.Width = value;
            }
        }


        /// <summary>
        /// Propiedad de tipo bool que indica el valor de respuesta del usuario en los casos de tipo Confirm o Prompt.
        /// Valor "true" si selecciona el botón "OK" (el de AcceptText), valor "false" en caso contrario.
        /// </summary>
        public bool CallbackPrompt
        {
            // This is true only during the postback in which the accept button was pressed.
            get { return respuesta; }
        }

        /// <summary>
        /// Retrieves the value entered in the prompt.
        /// When the MessageType is "Prompt" it returns the string that the user entered.
        /// </summary>
        public string ValuePrompt
        {
            // This is null unless the current postback came from an accepted Prompt.
            get { return valor; }
        }


        /// <summary>
        /// jQuery UI DialogPosition
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the X axe position where the dialog will be displayed")]
        [DefaultValue("PositionsX.Center")]
        public PositionsX PositionX
        {
            get
            {
                if (ViewState["X"] != null)
                {
                    return (PositionsX)ViewState["X"];
                }
                else
                {
                    return PositionsX.Center;
                }
            }
            set {
                ViewState["X"] = value;
            }
        }

        /// <summary>
        /// jQuery UI DialogPosition
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the Y axe position where the dialog will be displayed")]
        [DefaultValue("PositionsX.Center")]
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
            set { ViewState["Y"] = value; }
        }


        /// <summary>
        /// Determina si el dialog se cierra o no cuando se pulsa la tecla Escape
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets if the dialog must be close when Escape is pressed")]
        [DefaultValue("PositionsX.Center")]
        public bool CloseOnEscape
        {
            get
            {
                // This is held in a field, not ViewState, so it must be set again on each request
                // before Show.
                return vCloseOnEscape;
            }
            set { vCloseOnEscape = value; }
        }
         #endregion

        #region Funciones Privadas

        /// <summary>
        /// Identificador único del popup en cliente
        /// </summary>
        private string IdSmartPopUpClient
        {
            get
            {
                // Example: ClientID "ctl00_pop1" gives "mctl00_pop1". The prompt box and the
                // hidden answer field put "txt" and "hdd" in front of this id.
                return "m" + this.ClientID;
            }
        }

        /// <summary>
        /// Booleano que indica si el PopUp se muestra en pantalla o no.
        /// </summary>
        private bool ShowPopUp
        {
            get { return mostrar; }
            set { mostrar = value; }
        }

        // Renderiza la caja de mensaje
        protected override void Render(HtmlTextWriter writer)
        {

            // Only Show sets ShowPopUp in this request, so on any other request nothing is
            // written.
            if (ShowPopUp)
            {
                writer.Write("<div id='" + IdSmartPopUpClient + "' title='" + MessageTitle + "' class='" + CssClass + "' style='" + getStyle() + "'>");
                // This replaces the two-character sequence backslash-n, and carriage returns, with
                // line breaks. A real newline character is left untouched.
                writer.Write(string.Concat("<p>", this.Text.Replace("\\n", "<br />").Replace("\r","<br />")));

                if (this.MessageType == jQuery.WebControls.UI.MessageType.Prompt)
                {
                    writer.Write("<input type='text' id='txt" + IdSmartPopUpClient + "' name='txt" + IdSmartPopUpClient + "' style='width:95%' />");
                }
                
                // Holds OK or KO. The button scripts overwrite it on the client before posting
                // back.
                writer.Write("<input type='hidden' id='hdd" + IdSmartPopUpClient + "' value='" + ((CallbackPrompt) ? "OK" : "KO") + "' /></p></div>");

            }
        }


        // Crea el script necesario para que cree el pop-up.
        private string Script()
        {
            // Sacamos el valor del texto del prompt (en caso de este tipo)
            // para recuperarlo en la función que llamará al método. 
            string vPrompt = (this.MessageType == jQuery.WebControls.UI.MessageType.Prompt) ? "$('#txt" + IdSmartPopUpClient + "').val()" : "''";

            // La referencia de postback se genera con el texto "sustituir" como argumento,
            // que luego se reemplaza por el argumento real de cada botón.


            
            if (_event == null && (this.MessageType == jQuery.WebControls.UI.MessageType.Confirm)) 
                throw new ArgumentException( String.Format(Messages.PopUp_err1, this.ID) );

            // A Confirm with no Click handler has already thrown above. Its answer would have no
            // server handler.
            string cPostBack = "";

            // Sólo procesaremos el método de servidor si está declarado el método del evento
            if (this._event != null || this._evnt_cerrar != null)
            {
                // The argument comes back quoted, so each button replaces the quoted token
                // 'sustituir' with its own argument expression. With neither handler attached the
                // string stays empty, and the buttons only close the dialog.
                cPostBack = Page.ClientScript.GetPostBackEventReference(this, "sustituir");
            }
            else
            {
                cPostBack = "";
            } 


            // A partir de aquí componemos el script para el pop-up en cuestión
            string jShowQuestion = "$('#" + this.IdSmartPopUpClient + "').dialog({";

            // bool.ToString gives "True", and the script needs lower case.
            jShowQuestion += "closeOnEscape: " + CloseOnEscape.ToString().ToLower() + ",";
            // Only Confirm and Prompt dialogs are modal.
            jShowQuestion += "modal: " + ((this.MessageType == jQuery.WebControls.UI.MessageType.Confirm || this.MessageType == jQuery.WebControls.UI.MessageType.Prompt) ? "true," : "false,");
            jShowQuestion += "resizable: " + ((Resizable) ? "true," : "false,");
            // getStyleDialog ends each option with a comma because more options follow.
            jShowQuestion += getStyleDialog();

            if (!ShowCloseButton)
            {
                // The selector is page-wide, so it hides every element with that class when this
                // dialog opens, not only this dialog's button.
                jShowQuestion += " open: function(event, ui) { jQuery('.ui-dialog-titlebar-close').hide();},";
            }
            

            // Position is emitted only when an axis is not Center. Enum names are lower-cased, for
            // example ['left','top'].
            if (PositionX != PositionsX.Center || PositionY != PositionsY.Center)
            {
                jShowQuestion += "position: ['" + PositionX.ToString().ToLower() + "','" + PositionY.ToString().ToLower() + "'],";
            }


            if (_evnt_cerrar!=null)
            {
                // This posts back only when the close came from a key with code 27 (Escape).
                // Button clicks close without a keyCode, so they do not post a second time. The
                // argument is "esc;False;" followed by the prompt text.
                jShowQuestion += "close: function(event, ui) { if(event.keyCode != null) if(event.keyCode == 27) {$('#hdd" +IdSmartPopUpClient +"').val('KO');" + cPostBack.Replace("'sustituir'", string.Format("'esc;{0};' + {1}",false, vPrompt) ) + "}},"; 
            }


            // The argument is "btn;True;" followed by the prompt text, or followed by an empty
            // string when the type is not Prompt. Concatenating a bool yields "True", which
            // bool.Parse accepts.
            jShowQuestion += "buttons: {'" + HttpUtility.JavaScriptStringEncode(AcceptText) + "': function() { 	$(this).dialog('close');   $('#hdd" + IdSmartPopUpClient + "').val('OK');  " +  cPostBack.Replace("'sustituir'","'btn;" + true + ";' + " + vPrompt) + "}";
            if (this.MessageType == jQuery.WebControls.UI.MessageType.Confirm || this.MessageType == jQuery.WebControls.UI.MessageType.Prompt)
            {
                // Cancel sends "btn;False;...". This still raises Click, with CallbackPrompt
                // false.
                jShowQuestion += ", '" + HttpUtility.JavaScriptStringEncode(CancelText) + "': function() { 	$(this).dialog('close');   $('#hdd" + IdSmartPopUpClient + "').val('KO');  " + cPostBack.Replace("'sustituir'","'btn;" + false + ";' + " + vPrompt) + "} ";
            }
            jShowQuestion += "}});";

            // Deferred to document ready so the div written by Render exists before dialog() runs.
            jShowQuestion = "$(document).ready(function(){" + jShowQuestion + "});";    


            return jShowQuestion;
        }
        
        #endregion

        #region Public Functions
        /// <summary>
        /// Muestra el pop-up siempre y cuando haya sido cargado previamente con algún valor de la enumeración MessageType
        /// </summary>
        public void Show()
        {
            // Script() reads the properties at this point, so they must be set before Show. If
            // Script throws, ShowPopUp stays false. The script key is unique per control.
            ClientScriptProxy.RegisterStartupScript(this.Page, this.GetType(), "showPop" + this.ClientID, Script(), true);

            ShowPopUp = true;
        }


        /// <summary>
        /// Muestra el pop-up siempre y cuando haya sido cargado previamente con algún valor de la enumeración MessageType
        /// </summary>
        public void Show(string MessageTitle, string texto, MessageType tipo, string commandArgument)
        {
            // CommandArgument survives in ViewState until the postback handlers finish.
            CommandArgument = commandArgument;
            Show(MessageTitle, texto, tipo);
        }


        /// <summary>
        /// Show the dialog whit a title and a messages body and the type of dialog
        /// </summary>
        /// <param name="title">The dialog title</param>
        /// <param name="message">The dialog message</param>
        /// <param name="mssgType">The type of dialog</param>
        public void Show(string title, string message, MessageType mssgType)
        {
            // The properties are assigned first because Script reads them inside Show().
            MessageType = mssgType;
            MessageTitle = title;
            Text = message;
            Show();
        }

        /// <summary>
        /// Show the dialog whit a message and the type of dialog
        /// </summary>
        /// <param name="message">The dialog message</param>
        /// <param name="mssgType">The type of dialog</param>
        public void Show(string message, MessageType mssgType)
        {
            MessageType = mssgType;
            // The title becomes the enum name, for example "Information".
            MessageTitle = mssgType.ToString();            
            Text = message;
            Show();
        }



        /// <summary>
        /// Show the dialog in confirmation mode
        /// </summary>
        /// <param name="title">The dialog title</param>
        /// <param name="message">The dialog message</param>
        /// <param name="accept_text">The dialog action or accept text</param>
        /// <param name="cancel_text">The dialog cancel text</param>
        public void Confirm(string title, string message, string accept_text, string cancel_text)
        {
            // Script throws here when no Click handler is attached.
            MessageType = jQuery.WebControls.UI.MessageType.Confirm;
            MessageTitle = title;
            Text = message;
            AcceptText = accept_text;
            CancelText = cancel_text;
            Show();
        }

        private string getStyle()
        {
            string css_attrib = "";

            // Builds the inline style, for example "font-size: 12pt;font-weight: bold;".
            if (!Font.Size.IsEmpty)
                css_attrib += string.Format("font-size: {0};", Font.Size.ToString());

            if(Font.Bold.Equals(true))
                css_attrib += string.Format("font-weight: {0};","bold");

            if (Font.Italic.Equals(true))
                css_attrib += string.Format("font-style: {0};", "italic");

            if (!this.ForeColor.IsEmpty)
                css_attrib += string.Format("color: {0};", System.Drawing.ColorTranslator.ToHtml(this.ForeColor));
            

            

            return css_attrib;
        }

        private string getStyleDialog()
        {
            string css_attrib = "";

            // Each option ends with a comma. Height is emitted only when set; width is always
            // emitted, as the Width getter explains.
            if (!Height.IsEmpty)
               css_attrib += string.Format("height: {0},",  Common.Instance.DialogSize(this.Height, "height"));

            if (!Width.IsEmpty)
                css_attrib += string.Format("width: {0},", Common.Instance.DialogSize(this.Width, "width"));
            


            return !String.IsNullOrEmpty(css_attrib) ? css_attrib : String.Empty;
        }
        #endregion

        #endregion

        #region Events
        // evento bajo el que hacemos postback se dispara
        // cuando se produce el click en el botón del dialog
        // para seguir haciendo lógica desde la página

        protected virtual void OnClick(object sender, EventArgs e)
        {

            // llamamos al evento OnClick, lo que hace el evento
            // interno la lógica que runee el desarrollador
            // en la página
            if (this._event != null)
            {
                // solo si hay evento asociado

                this._event(sender, e);
            }

        }
        #endregion

        #region IPostBackEventHandler
        // evento que nos lanza desde javascript en el dialog
        // el método debe llamarse RaisePostBackEvent
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            // These are captured before the handlers run, so the reset below can tell whether a
            // handler assigned new values.
            string tmpCommandArg = this.CommandArgument;
            string tmpCommandName = this.CommandName;

           
            // The argument format is kind;answer;prompt text. Fewer than two parts, or an answer
            // other than True or False, makes this throw.
            string[] vArgumento = eventArgument.Split(char.Parse(";"));
            // btn is true for both buttons. Only Escape sends "esc", which is routed to
            // CloseDialog.
            bool btn = vArgumento[0].Equals("btn");
            respuesta = bool.Parse(vArgumento[1]);



            // MessageType is read back from ViewState, so it is the type that was shown before the
            // postback.
            if (this.MessageType == jQuery.WebControls.UI.MessageType.Prompt)
            {
                if (respuesta)
                {
                    // This takes everything after the second semicolon, so prompt text containing
                    // ';' stays whole. Example: "btn;True;a;b" gives valueStart 9 and valor "a;b".
                    int valueStart = eventArgument.IndexOf(';', eventArgument.IndexOf(';') + 1) + 1;
                    valor = eventArgument.Substring(valueStart);
                }
            }


            // Si es el evento "click" me revisa si me han definido algún evento referido para poder llamarlo
            // en caso de no haberlo definido no haría nada y se quedaría todo en lanzar la serie de comandos en javascript
            // simplemente.
            if (btn && this._event != null)
                OnClick(this, new EventArgs());
            else if (!btn && this._evnt_cerrar != null)
                _evnt_cerrar(this, new EventArgs());



            // Commands are one-shot. Each is cleared unless a handler changed it during this
            // postback.
            ResetCommandsAfterPostBackEvent(tmpCommandArg, tmpCommandName);
        }

        private void ResetCommandsAfterPostBackEvent(string cmdArgument, string cmdName)
        {
            if (this.CommandArgument.Equals(cmdArgument))
            {
                this.CommandArgument = String.Empty;
            }
            if (this.CommandName.Equals(cmdName))
            {
                this.CommandName = String.Empty;
            }
        }
        #endregion

        #region Copypaste
        private ClientScriptProxy ClientScriptProxy
        {
            get { return ClientScriptProxy.Current; }
        }

        /// <summary>
        /// Looked up once per instance and then cached.
        /// </summary>
        private jQueryScriptManager jQueryManager
        {
            get
            {
                if (jQueryMngr == null)
                    jQueryMngr = Common.Instance.Get_jQueryScriptManager(Page);
                return jQueryMngr;
            }
        }

        private void CheckQueryManager()
        {
            Common.Instance.CheckJQueryScriptManager(this.Page);
        }
        #endregion


    }
}
