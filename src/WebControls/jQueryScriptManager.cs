using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using jQuery.WebControls.UI;

namespace jQuery.WebControls
{
    [ToolboxData("<{0}:jQueryScriptManager runat=server></{0}:jQueryScriptManager>")]
    [DefaultProperty("DefaultCssUI")]
    [Description("Control to use mandatory controls jQuery.WebControls namespace")]
    public class jQueryScriptManager : WebControl
    {
        #region Campos privados
        //Se añadira una nueva fuente en los enumerados si añadimos
        //otro archivo js o un plugin todo ello necesario para los nuevos controles
        private enum Sources { lightbox, rocketDock, numberFormatter, jqueryUI, dateTextBox, preloader };
        /// <summary>
        /// One flag per Sources value, indexed by casting the enum, so a new entry in Sources gets
        /// its own slot with no other change here.
        /// </summary>
        private bool[] neededSources;
        #endregion
        #region Propiedades privadas
        /// <summary>
        /// Array de booleanos para indicar que scripts son necesarios en la pagina por meadio de sus controles
        /// </summary>
        private bool[] NeedSource
        {
            get 
            {
                // Created on first use and sized from the number of Sources names; every flag
                // starts false, so nothing optional is included unless a control asks for it.
                if (neededSources == null)
                    neededSources = new bool[Enum.GetNames(typeof(Sources)).Length];
                return neededSources;
            }
        }
        #endregion
        #region Propiedades Públicas
        /// <summary>
        /// Estilo por defecto de jQuery.UI
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the default style for all controls of the jQuery.WebControls.UI namespace")]
        [DefaultValue(jQuery.WebControls.UI.DefaultStyle.Lightness)]
        public jQuery.WebControls.UI.DefaultStyle DefaultCssUI
        {
            get { if (ViewState["css"] == null) ViewState.Add("css", jQuery.WebControls.UI.DefaultStyle.Lightness); return (jQuery.WebControls.UI.DefaultStyle)ViewState["css"]; }
            set { ViewState["css"] = value; }
        }
        /// <summary>
        /// Si el valor no es nulo o un espacio añadira a los controles con la clase indicada la css de botones de jquery.ui
        /// </summary>
        [Category("Appearance")]
        [Description("Class name to apply the button style of jquery.ui")]
        [DefaultValue("")]
        public string CssClassButtons
        {
            get { return this.CssClass; }
            set { this.CssClass = value; }
        }
        /// <summary>
        /// Razon del area de la moneda
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Format of the local area in which you want to display the number")]
        [DefaultValue(LocaleArea.Spain)]
        public LocaleArea AreaLocal
        {
            // The value is read back through its string form, so this works whether ViewState
            // holds the enum itself or its name.
            get { if (ViewState["a"] == null) ViewState.Add("a", LocaleArea.Spain); return (LocaleArea)Enum.Parse(typeof(LocaleArea), ViewState["a"].ToString()); }
            set { ViewState["a"] = value; }
        }
        /// <summary>
        /// Símbolo de la moneda de cambio
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Symbol of the currency in which you want to represent the controls NumericTextBox")]
        [DefaultValue("€")]
        public string CoinSymbol
        {
            get { if (ViewState["sy"] == null) ViewState.Add("sy", "€"); return ViewState["sy"].ToString(); }
            set { ViewState["sy"] = value; }
        }
        /// <summary>
        /// Nº de decimales de los que se van a mostrar en los controles numeros
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Number of decimal places that should contain all the controls with numeric NumberTextBox equal percentage or currency")]
        [DefaultValue("2")]
        public int NumericPrecision
        {
            get { if (ViewState["pre"] == null) ViewState.Add("pre", 2); return int.Parse(ViewState["pre"].ToString()); }
            set { ViewState["pre"] = value; }
        }
        /// <summary>
        /// Separador decimal definido en el lenguaje ·|,
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Decimal separator to be used in all controls NumberTextBox")]
        [DefaultValue(".")]
        public char DecimalSeparator
        {
            // Default '.', while the thousands separator defaults to a space. Each setter rejects
            // a value equal to the other separator, so switching to ',' decimal and '.' thousands
            // only works if DecimalSeparator is set first.
            get { if (ViewState["ds"] == null) ViewState.Add("ds", '.'); return char.Parse(ViewState["ds"].ToString()); }
            set 
            {
                // Only '.' or ',' is accepted; any other character throws.
                if (value.Equals('.') || value.Equals(','))
                {
                    if (value == this.ThousandSeparator)
                        throw new ArgumentException(Messages.QSM_err1);
                    else
                        ViewState["ds"] = value;
                }
                else
                    throw new ArgumentException(Messages.QSM_err2);
            }
        }
        /// <summary>
        /// Separador de miles definido en el lenguaje ·|,
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Thousands separator to be used in all controls NumberTextBox")]
        [DefaultValue(".")]
        public char ThousandSeparator
        {
            // The space default is never accepted by the setter below, so it only exists until a
            // value is assigned.
            get { if (ViewState["ts"] == null) ViewState.Add("ts", ' '); return char.Parse(ViewState["ts"].ToString()); }
            set 
            {
                // Only '.' or ',' is accepted, and it must differ from the current decimal
                // separator.
                if (value.Equals('.') || value.Equals(','))
                {
                    if (value == this.DecimalSeparator)
                        throw new ArgumentException(Messages.QSM_err4);
                    else
                        ViewState["ts"] = value;
                }
                else
                    throw new ArgumentException(Messages.QSM_err3);
            }
        }
        /// <summary>
        /// Mensaje a mostrar en caso de que en un campo numenrico haya introducido un valor no numerico
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Error message to be displayed on all NumberTextBox controls when the text entered is not a number")]
        [DefaultValue("is an incorrect number")]
        public string ErrorMessageIncorrectNumber
        {
            get { if (ViewState["mssgErrNum"] == null) ViewState["mssgErrNum"] = "is an incorrect number"; return ViewState["mssgErrNum"].ToString(); }
            set { ViewState["mssgErrNum"] = value; }
        }
        /// <summary>
        /// Indica el numero de meses que nos movemos al hacer click en los enlaces del visor del calendario
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [DefaultValue("1")]
        [Bindable(true)]
        public int DatePickerStepMonths
        {
            get 
            { 
                if(ViewState["dpsm"]==null)
                    ViewState["dpsm"]=1;
                return int.Parse(ViewState["dpsm"].ToString());
            }
            set 
            { 
                // Accepted range is 1 to 12 months; 0, negatives and 13 or more throw.
                if(value>0 && value < 13)
                    ViewState["dpsm"]=value;
                else 
                    throw new ArgumentException("StepMonths has to be an integer between 1 and 12");
            }
        }
        /// <summary>
        /// Nombre de la animación que esta presente en la carga del calendario
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Gets or sets the name of the animation used to show/hide the datepicker. Use 'show' (the default), 'slideDown', 'fadeIn', any of the show/hide jQuery UI effects, or '' for no animation")]
        [DefaultValue("None")]
        [Bindable(true)]
        public Effect DatePickerShowAnimation
        {
            get
            {
                if (ViewState["dpsa"] == null)
                    ViewState["dpsa"] = Effect.None;
                return (Effect)Enum.Parse(typeof(Effect), ViewState["dpsa"].ToString());
            }
            set { ViewState["dpsa"] = value; }
        }
        /// <summary>
        /// Lenguaje que gobernara las etiquetas del control calendario
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Sets the language for the DateTextBox control ")]
        [DefaultValue("Spanish")]
        [Bindable(true)]
        public jQuery.WebControls.UI.Language DatePickerLanguage
        {
            get { if (ViewState["Language"] == null) ViewState["Language"] = jQuery.WebControls.UI.Language.Spanish; return (jQuery.WebControls.UI.Language)Enum.Parse(typeof(jQuery.WebControls.UI.Language),ViewState["Language"].ToString()); }
            set { ViewState["Language"] = value; }
        }
        /// <summary>
        /// Si el lenguaje a utilizar no se encuentra entre los disponibles se puede indicar el js a partir de la instancia de un control de este namespace
        /// </summary>
        [Category("Appearance")]
        [Description("If the required language for the calendar is not among the predefined js file you can specify the language amending Calendar")]
        [DefaultValue("")]
        [Editor("System.Web.UI.Design.UrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))] //Sirve para añadir el editor url
        public string DatePickerJsLanguagePath
        {
            get { string s = (string)ViewState["dpjs"]; return s == null ? "" : s; } 
            set { ViewState["dpjs"] = value; }
        }
        /// <summary>
        /// Indica si queremos mostrar en el HTML la parte del calendario donde se aplica el listado de los años
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Allows or denies to change the calendar year field with throught a DropDownList")]
        [DefaultValue("false")]
        [Bindable(true)]
        public bool ChangeYear
        {
            get { if (ViewState["chy"] == null) ViewState.Add("chy", false); return bool.Parse(ViewState["chy"].ToString()); }
            set { ViewState["chy"] = value; }
        }
        /// <summary>
        /// Indica si queremos mostrar en el HTML la parte del calendario donde se aplica el listado de los meses
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Allows or denies to change the calendar month field with throught a DropDownList")]
        [DefaultValue("false")]
        [Bindable(true)]
        public bool ChangeMonth
        {
            get { if (ViewState["chm"] == null) ViewState.Add("chm", false); return bool.Parse(ViewState["chm"].ToString()); }
            set { ViewState["chm"] = value; }
        }
        #endregion
        #region Métodos Protegidos
        /// <summary>
        /// Añade las referencias jquery necesarias al Html de la pagina que hace uso de los controles de este namespace
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Controls are scanned here, so only controls already in the page tree when the
            // manager loads affect which scripts are added.
            base.OnLoad(e);
            //Iterar en los controles para comprobar que scripts hay que añadir a la página
            CheckControls(this.Page.Controls);

            //el script de jQuery es necesario
            ClientScriptProxy.RegisterClientScriptInclude(this.Page, this.GetType(), "jQueryMin", ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jquery_min.js"));

            //Controles dinamicos que requieran tambien estos script
            if (NeedSource[(int)Sources.preloader])
                ClientScriptProxy.RegisterClientScriptInclude(this.Page, this.GetType(), "jQueryPreloader", ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jqueryLoader.js"));
            //Controles que necesitan jquery.lightbox
            if (NeedSource[(int)Sources.lightbox])
                ClientScriptProxy.RegisterClientScriptInclude(this.Page, this.GetType(), "jQueryLightbox", ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jquery_lightbox_0_5.js"));

            //Controles que necesitan jquery.rocktdock
            if (NeedSource[(int)Sources.rocketDock])
                ClientScriptProxy.RegisterClientScriptInclude(this.Page, this.GetType(), "jQueryRocketDock", ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jquery_rocketdock.js"));

            //Controles que necesitan jquery.numberformatter
            if (NeedSource[(int)Sources.numberFormatter])
                ClientScriptProxy.RegisterClientScriptInclude(this.Page, this.GetType(), "jQueryNumberFormatter", ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jquerynumberformatter_1_1_2.js"));
            //Controles que necesitan jquery.ui
            if (NeedSource[(int)Sources.jqueryUI])
                this.SetjQueryUI();

            // DateTextBox lives in the UI namespace, so when this flag is set jQuery UI was
            // already registered above, before the datepicker setup.
            if (NeedSource[(int)Sources.dateTextBox])
            {
                this.LoadDateTextBoxLanguage();
                //Numero de meses que queremos movernos al hacer click,indicamos que seremos capaces de buscar por año o por mes y le indicamos 
                //que animacion tiene cuando aparece el calendario
                string script = "";
                string animacion="";
                
                // With Effect.None no showAnim option is written, so the datepicker keeps its own
                // default animation.
                if (this.DatePickerShowAnimation != Effect.None)
                    animacion = string.Format(", showAnim:'{0}'", this.DatePickerShowAnimation.ToString().ToLower());
                // Booleans are lowercased into JavaScript literals. With the defaults the options
                // become "stepMonths: 1, changeMonth:false, changeYear:false".
                script = "$(function() {$('.DateTextBoxPicker').datepicker({stepMonths: " + DatePickerStepMonths.ToString() + ", changeMonth:" + ChangeMonth.ToString().ToLower() + ", changeYear:" + ChangeYear.ToString().ToLower() + animacion + "});});";
                // Registered under a fixed key, so the setup is emitted once no matter how many
                // DateTextBox controls the page has.
                ClientScriptProxy.RegisterClientScriptBlock(this.Page, this.GetType(), "DateTextBoxPicker", script, true);
            }
            //Si el formatter de numeros no se ha añadido y la numberTextBox da el salto de línea igual necesitamos estos campos ya que en este control
            //tenemos el manejador de su formato
            if (NeedSource[(int)Sources.numberFormatter])
                this.ClientScriptProxy.RegisterClientScriptBlock(this.Page, this.GetType(), "LoadNumberFormat", ScriptLoadNumberFormat(), true);

            //Añadimos el script del plugin para los botones de jquery en el caso de que no valga con las clases aplicadas por el plugin
            if(!string.IsNullOrEmpty(CssClassButtons))
            {
                //si no lo tenemos cargado añadimos los estilos a la pagina
                if(!NeedSource[(int)Sources.jqueryUI])
                    this.SetjQueryUI();
                // Registered as a startup script so it runs after the elements with that class
                // exist in the page. The class name goes straight into the selector.
                this.ClientScriptProxy.RegisterStartupScript(this.Page, this.GetType(), "scButtons", "$('." + CssClassButtons + "').button();",true);
            }
        }
        #endregion
        #region Métodos privados
        /// <summary>
        /// Estable el estilo por defecto de jquery.ui a usar en las paginas
        /// </summary>
        private void SetjQueryUI()
        {
            //añadimos los scripts necesarios
            this.ClientScriptProxy.RegisterClientScriptInclude(this.Page, this.GetType(), "jQueryUImin", ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jquery_ui_min.js"));

            //Estilo de la página
            Estilo estilo = new EstiloUI(this.Page, this.DefaultCssUI);
            // The manager's DefaultCssUI decides which jQuery UI theme is added to the page.
            estilo.ComprobarCSSenPagina();
        }
        /// <summary>
        /// Carga el script del formateador de numeros
        /// </summary>
        private string ScriptLoadNumberFormat()
        {
            string allowdecimal = "{decimalSeparator: \"" + this.DecimalSeparator + "\", allowNegatives: false}";
            // These class names must match the one NumberTextBox.CssForjQuery builds, prefix plus
            // NumericFormat name, or the handlers find no inputs.
            string integer = string.Format("{0}{1}",NumberTextBox.suffixCss,NumericFormat.Integer);
            string doubles = string.Format("{0}{1}", NumberTextBox.suffixCss, NumericFormat.Double);
            string coin = string.Format("{0}{1}", NumberTextBox.suffixCss, NumericFormat.Coin);
            string percentage = string.Format("{0}{1}", NumberTextBox.suffixCss, NumericFormat.Percentage);

            // One '#' per decimal place, so NumericPrecision 2 gives ".##" and 0 gives an empty
            // string with no decimal point.
            string dicimals = "";
            for (int k = 0; k < this.NumericPrecision; k++)
                dicimals += "#";
            if (!string.IsNullOrEmpty(dicimals))
                dicimals = "." + dicimals;

            // On blur the value is shown with grouping and decimals. On focus it is parsed back to
            // a bare number and selected for editing.
            string script = "$(\"." + doubles + "\").blur(function() {\n" +
                               "$(this).format({ format: \"-#,###" + dicimals + "\", locale: \"" + GetLocalFormat() + "\" });\n" +
                            "});\n" +
                            "$(\"." + doubles + "\").focus(function() {\n" +
                                "$(this).parse({ locale: \"" + this.GetLocalFormat() + "\" });\n" +
                                "$(this).format({ format: \"-" + dicimals + "\", locale: \"" + this.GetLocalFormat() + "\" });\n" +
                                "$(this).select();\n" +
                            "});$(\"." + doubles + "\").ForceNumericOnly(" + allowdecimal + ");\n" +
                            "$(\"." + percentage + "\").blur(function() {\n" +
                               "$(this).format({ symbol: \"%\", format: \"####" + dicimals + " %\", locale: \"" + this.GetLocalFormat() + "\" });\n" +
                            "});\n" +
                            "$(\"." + percentage + "\").focus(function() {\n" +
                                "$(this).parse({ symbol: \"%\", locale: \"" + this.GetLocalFormat() + "\" });\n" +
                                "$(this).format({symbol: \"%\", format: \"" + dicimals + "\", locale: \"" + this.GetLocalFormat() + "\" });\n" +
                                "$(this).select();\n" +
                            "});\n" +
                            "$(\"" + "." + percentage + "\"" + ").ForceNumericOnly(" + allowdecimal + ");\n" +
                              "$(\"." + integer + "\").blur(function() {\n" +
                                  "$(this).format({ format: \"0\", locale: \"" + this.GetLocalFormat() + "\" });\n" +
                              "});\n" +
                              "$(\"" + "." + integer + "\"" + ").focus(function() {\n" +
                                  "$(this).parse({ locale: \"" + this.GetLocalFormat() + "\" });\n" +
                                  "$(this).format({ format: \"0\", locale: \"" + this.GetLocalFormat() + "\" });\n" +
                                  "$(this).select();\n" +
                              "});" +
                              "$(\"" + "." + integer + "\"" + ").ForceNumericOnly(" + allowdecimal + ");\n" +
                              "$(\"" + "." + coin + "\"" + ").blur(function() {\n" +
                                  "$(this).format({ symbol:\"" + this.CoinSymbol + "\", format: \"" + this.CoinSymbol + " #,###" + dicimals + "\", locale: \"" + this.GetLocalFormat() + "\" });\n" +
                              "});\n" +
                              "$(\"" + "." + coin + "\"" + ").focus(function() {\n" +
                                  "$(this).parse({ symbol:\"" + this.CoinSymbol + "\", locale: \"" + this.GetLocalFormat() + "\" });\n" +
                                  "$(this).format({ symbol:\"" + this.CoinSymbol + "\", format: \"" + dicimals + "\", locale: \"" + this.GetLocalFormat() + "\" });\n" +
                                  "$(this).select();\n" +
                              "});" +
                              "$(\"" + "." + coin + "\"" + ").ForceNumericOnly(" + allowdecimal + ");" +
                              "\n\n";
            //Inicilizamos los campos numericos con los formatos aplicandoles los datos del control
            string script2 = script + "   $(\"" + "." + doubles + "\").format({ format: \"-#,###" + dicimals + "\", locale: \"" + this.GetLocalFormat() + "\" });\n"
                                     + "   $(\"" + "." + integer + "\").format({ format: \"0\", locale: \"" + this.GetLocalFormat() + "\" });\n"
                                     + "   $(\"" + "." + coin + "\").format({ symbol:\"" + this.CoinSymbol + "\", format: \"" + this.CoinSymbol + " #,###" + dicimals + "\", locale: \"" + this.GetLocalFormat() + "\" });\n"
                                     + "   $(\"" + "." + percentage + "\").format({ symbol: \"%\", format: \"####" + dicimals + " %\", locale: \"" + this.GetLocalFormat() + "\" });"
                                     + "\n\n";
            // Inputs with the negatives class also receive a second ForceNumericOnly call that
            // allows a minus sign.
            script2 += "$(\"" + "." + NumberTextBox.allowNegatives + "\"" + ").ForceNumericOnly({decimalSeparator: \"" + this.DecimalSeparator + "\", allowNegatives: true});";

            // Everything is wrapped in document ready so the inputs exist before handlers and
            // initial formats are applied.
            return "$(document).ready(function (){" + script2 + "});";
        }
        /// <summary>
        /// devuelve el formato de guiones bajos del area
        /// </summary>
        private string GetLocalFormat()
        {
            // Only two locale codes are produced; any LocaleArea other than GreatBritain is
            // formatted as "es".
            switch (this.AreaLocal)
            {
                case LocaleArea.GreatBritain:
                    return "gb";
                case LocaleArea.Spain:
                    return "es";
                default:
                    return "es";
            }
        }
        #region Clientscript
        /// <summary>
        /// Every registration goes through the shared proxy instance rather than the page's
        /// ClientScript directly.
        /// </summary>
        public ClientScriptProxy ClientScriptProxy
        {
            get { return jQuery.ClientScriptProxy.Current; }
        }
        #endregion
        /// <summary>
        /// Comprueba si los controles en si mismo a otro ControlCollection con los tipos del namespace de jQuery.WebControls
        /// </summary>
        private void CheckControls(ControlCollection cc)
        {
            // Depth-first walk; a container's children are checked before the container itself,
            // and every control is visited once.
            for (int k = 0; k < cc.Count; k++)
            {
                if (cc[k].HasControls())
                    this.CheckControls(cc[k].Controls);
                this.CheckNeededResources(cc[k].GetType());
            }
        }
        /// <summary>
        /// Indica que recursos son necesarios en la pagina para poder aplicar el estilo que se requiera en un control de un determinado tipo
        /// </summary>
        private void CheckNeededResources(Type tipo)
        {
            // Image gallery, dock and UI controls are recognised by namespace, NumberTextBox and
            // Preloader by exact full name, so subclasses in other namespaces are not detected.
            if (tipo.Namespace == "jQuery.WebControls.ImageGallery")
                this.NeedSource[(int)Sources.lightbox] = true;
            else if (tipo.Namespace == "jQuery.WebControls.RocketDock")
                this.NeedSource[(int)Sources.rocketDock] = true;
            else if (tipo.FullName.Equals("jQuery.WebControls.NumberTextBox"))
                this.NeedSource[(int)Sources.numberFormatter] = true;
            else if (tipo.Namespace == "jQuery.WebControls.UI")
            {
                this.NeedSource[(int)Sources.jqueryUI] = true;
                // A DateTextBox sets both flags, since it needs jQuery UI as well as the
                // datepicker setup.
                if (tipo.FullName.Equals("jQuery.WebControls.UI.DateTextBox"))
                    this.NeedSource[(int)Sources.dateTextBox] = true;
            }
            else if(tipo.FullName.Equals("jQuery.WebControls.Preloader"))
                this.NeedSource[(int)Sources.preloader] = true;
        }
        /// <summary>
        /// Carga el script deseado en caso de que este sea diferente a los predefinidos
        /// </summary>
        private void LoadDateTextBoxLanguage()
        {
            //En caso de no haber especificado un lenguaje concreto cargara el lenguaje definido
            //por defecto ó por el señalado en la propiedad lenguaje
            if (string.IsNullOrEmpty(this.DatePickerJsLanguagePath))
            {
                // A language with no branch below registers no localisation file, and the
                // datepicker keeps its built-in texts.
                if (DatePickerLanguage == jQuery.WebControls.UI.Language.Spanish)
                    this.ClientScriptProxy.RegisterClientScriptInclude(this, this.GetType(), "jSpanishCalendar", this.ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jqueryuidatepicker_es.js"));
                else if (DatePickerLanguage == jQuery.WebControls.UI.Language.English)
                    this.ClientScriptProxy.RegisterClientScriptInclude(this, this.GetType(), "jBritishCalendar", this.ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jqueryuidatepicker_en_GB.js"));
                else if (DatePickerLanguage == jQuery.WebControls.UI.Language.French)
                    this.ClientScriptProxy.RegisterClientScriptInclude(this, this.GetType(), "jFrenchCalendar", this.ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jqueryuidatepicker_fr.js"));
                else if (DatePickerLanguage == jQuery.WebControls.UI.Language.German)
                    this.ClientScriptProxy.RegisterClientScriptInclude(this, this.GetType(), "jGermanCalendar", this.ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jqueryuidatepicker_de.js"));
                else if (DatePickerLanguage == jQuery.WebControls.UI.Language.Italian)
                    this.ClientScriptProxy.RegisterClientScriptInclude(this, this.GetType(), "jItalianCalendar", this.ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jqueryuidatepicker_it.js"));
                else if (DatePickerLanguage == jQuery.WebControls.UI.Language.Dutch)
                    this.ClientScriptProxy.RegisterClientScriptInclude(this, this.GetType(), "jDutchCalendar", this.ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jqueryuidatepicker_nl.js"));
                else if (DatePickerLanguage == jQuery.WebControls.UI.Language.Polish)
                    this.ClientScriptProxy.RegisterClientScriptInclude(this, this.GetType(), "jPolishCalendar", this.ClientScriptProxy.GetWebResourceUrl(this.Page, this.GetType(), "jQuery.Resources.jqueryuidatepicker_pl.js"));
            }
            else
                this.ClientScriptProxy.RegisterClientScriptInclude(this, this.GetType(), "jUserDefineCalendar", this.ResolveClientUrl(this.DatePickerJsLanguagePath));
        }
        #endregion
        #region Metodos Publicos
        /// <summary>
        /// Evitamos que el control tenga HTML
        /// </summary>
        public override void RenderControl(HtmlTextWriter writer){ }
        #endregion

    }
}
