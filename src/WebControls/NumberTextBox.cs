using System;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace jQuery.WebControls
{
    /// <summary>
    /// Needs a jQueryScriptManager on the page: its separators, currency symbol and scripts drive
    /// both the client formatting and CleanFormat.
    /// </summary>
    [Description("Text box with a mask which only allows to input numeric data types")]
    [ToolboxData("<{0}:NumberTextBox runat=server></{0}:NumberTextBox>")]
    [DefaultProperty("Text")]
    public class NumberTextBox : TextBox
    {
        #region Campos privados
        HorizontalAlign hoAl = HorizontalAlign.Right;
        //Campos privados
        string numberValue = string.Empty;
        #endregion
        #region Campos internos
        /// <summary>
        /// Prefix joined with the NumericFormat name, such as "nftbInteger", to form the class the
        /// manager's scripts select on.
        /// </summary>
        internal static string suffixCss = "nftb";
        /// <summary>
        /// Extra class the manager's script looks for to allow a minus sign.
        /// </summary>
        internal static string allowNegatives = "allowneg";
        #endregion
        #region Propiedades privadas
        //Propiedades privadas
        jQueryScriptManager jQueryMngr;
        
        private jQueryScriptManager jQueryManager
        {
            get 
            {
                // Looked up once per instance and then reused.
                if (jQueryMngr == null)
                    jQueryMngr = Common.Instance.Get_jQueryScriptManager(this.Page);
                return jQueryMngr; 
            }
        }
        #endregion
        #region Propiedades Publicas
        /// <summary>
        /// Tipo de numero a aplicar el formato jQuery.Numeric
        /// </summary>
        [Category("Appearance")]
        [Description("Numeric type to apply the correct mask")]
        [Localizable(true)]
        [DefaultValue("NumericFormat.Integer")]
        public NumericFormat NumericType
        {
            get { if (ViewState["nt"] == null) ViewState.Add("nt", NumericFormat.Integer); return (NumericFormat)Enum.Parse(typeof(NumericFormat), ViewState["nt"].ToString()); }
            set { ViewState["nt"] = value; }
        }
        /// <summary>
        /// Indica si se permite numeros negativos o no
        /// </summary>
        [Category("Appearance")]
        [Description("Indicates if the control allows negative numbers")]
        [Localizable(true)]
        [DefaultValue(false)]
        public bool AllowNegatives
        {
            get { if (ViewState["an"] == null) ViewState.Add("an", false); return bool.Parse(ViewState["an"].ToString()); }
            set { ViewState["an"] = value; }
        }
        /// <summary>
        /// Recibe un numero en formato cadena con un formato de numero que se pueda parsear a numero definido en el webcongif, 
        /// no asigna valores no numeros por lo que este campo recibira unicamente numeros
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Returns a string with the number in a format that can be parsed")]
        [DefaultValue("0")]
        public string Value
        {
            get
            {
                // The text with symbols and group separators removed; text that does not parse
                // becomes "0".
                numberValue = CleanFormat();
              
                if (!string.IsNullOrEmpty(numberValue))
                    return numberValue;
                return "0";
             }
        }
        /// <summary>
        /// Propiedad que informa si el texto del control esta vacío hace uso de Value para que no contenga "0" ó espacios en blanco
        /// </summary>
        public bool IsNull
        {
            get { return string.IsNullOrEmpty(CleanFormat()); }
        }
        #endregion
        #region Propiedades Internas
        internal string CssForjQuery
        {
            // Must produce the same class names the manager builds in ScriptLoadNumberFormat.
            get { return string.Format("{0}{1}", NumberTextBox.suffixCss, this.NumericType.ToString()); }
        }
        #endregion
        #region Propiedades Publicas
        /// <summary>
        /// Alineación del texto dentro del control
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Text align within the input")]
        [DefaultValue("HorizontalAlign.Right")]
        public HorizontalAlign HorizontalAlign
        {
            get { return hoAl; }
            set { hoAl = value; }
        }
        #endregion
        #region Métodos protegidos
        protected override void OnInit(EventArgs e)
        {
            //llamamos al evento paterno
            base.OnInit(e);

            //Comprobamos que hay algún jQueryScriptmanager añadido a la página
            if (!this.Page.IsPostBack && !this.DesignMode)
                this.CheckQueryManager();

        }
        /// <summary>
        /// Asigna los datos en el caso de que este databindeado el control
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //llamamos al evento paterno
            base.OnLoad(e);

            //Asignamos la clase correspondiente para que nuestro plugin sepa que tipo corresponde a este control
            if (!this.CssClass.Contains(this.CssForjQuery))
            {
                // The type class goes first, and the Contains check keeps it from being added
                // again on later loads.
                this.CssClass = string.Format("{0} {1}",this.CssForjQuery,this.CssClass);
                // The negatives class is added only together with the type class, so turning
                // AllowNegatives on after the first load adds nothing.
                if (this.AllowNegatives)
                    this.CssClass = string.Format("{0} {1}", this.CssClass, NumberTextBox.allowNegatives);
            }
            //Alineamos el texto dentro de la cajita
            if (this.Attributes.CssStyle["text-align"] == null)
                this.Attributes.CssStyle.Add("text-align", this.HorizontalAlign.ToString().ToLower());
            else
                this.Attributes.CssStyle["text-align"] = this.HorizontalAlign.ToString().ToLower();
        }
        #endregion
        #region Métodos Privados
        /// <summary>
        /// Limpia el formato que esta aplicado para poder pasar la cadena a decimal o entero al pintar el control y mostrar
        /// el numero con el formato correcto
        /// </summary>
        private string CleanFormat()
        {
            string integerString = this.Text;

            //Limpiamos los campos de separadores de miles y simbolos de moneda o porcenteje ya que hacemos los formatos en la misma caja de texto
            integerString = integerString.Replace('%', ' ');
            // The manager's currency symbol and thousands separator are removed. '%' becomes a
            // space that the final Trim drops, so "1.234 %" with '.' thousands gives "1234".
            integerString = integerString.Replace(jQueryManager.CoinSymbol, "");
            integerString = integerString.Replace(jQueryManager.ThousandSeparator.ToString(), "");

            if (NumericType == jQuery.WebControls.NumericFormat.Integer)
            {
                int numberInt = 0;
                // TryParse uses the current thread culture, not the manager's decimal separator. Empty
                // text stays empty, so that Value gives "0" and IsNull is true.
                if (integerString.Trim().Length > 0 && !int.TryParse(integerString, out numberInt))
                    integerString = "0";
            }
            else
            {
                double numberDouble = 0;
                if (integerString.Trim().Length > 0 && !double.TryParse(integerString, out numberDouble))
                    integerString = "0";
            }
             //creamos del texto del control
             return integerString.Trim();
        }
        /// <summary>
        /// Checkea en la pagina si existe el control general de este namespace y este namespace
        /// </summary>
        private void CheckQueryManager()
        {
            Common.Instance.CheckJQueryScriptManager(this.Page);
        }
        #endregion
    }
}
