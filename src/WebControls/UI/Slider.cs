/*
 * Wraps a hidden form field as a jQuery UI slider. The hidden input carries the chosen value to
 * the server, and OnPreRender registers a document-ready script that builds the slider and copies
 * every slide back into that input. RenderControl writes the hidden input, an optional label and
 * the slider div, using the same ClientID-based ids ("lb" and "slider-" prefixes) that the script
 * selects, so the two methods must change together. Settings live in ViewState with defaults
 * applied on read. In range mode Value holds two numbers as "low,high", which MinimumValue and
 * MaximumValue split apart again.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;

namespace jQuery.WebControls.UI
{
    /// <summary>
    /// Slider Control, based on jQueryUI slider
    /// </summary>
    [ToolboxData("<{0}:Slider runat=server></{0}:Slider>")]
    [DefaultProperty("Text")]
    public class Slider : HiddenField
    {
        ClientScriptProxy scriptManager;
        jQueryScriptManager jQueryMngr;


        

        /// <summary>
        /// Resolves the page's jQuery script manager on first access and caches it in jQueryMngr
        /// for the rest of the request.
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


        /// <summary>
        /// Gets or sets the range minimum value
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue(0)]
        [Localizable(true)]
        [Description("Gets or sets the range minimum value")]
        public decimal Minimum
        {
            set
            {                
                ViewState["min"] = value;
            }
            get
            {
                if (ViewState["min"] == null)
                {
                    // With nothing stored the range starts at 0; Maximum also defaults to 0, so a
                    // slider left unconfigured has an empty 0..0 range.
                    return Convert.ToDecimal(0);
                }
                else
                {
                    return decimal.Parse(ViewState["min"].ToString());
                }
            }
        }


        /// <summary>
        /// Gets or sets the range maximum value
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue(0)]
        [Localizable(true)]
        [Description("Gets or sets the range maximum value")]
        public decimal Maximum
        {
            set
            {
                ViewState["max"] = value;
            }
            get
            {
                if (ViewState["max"] == null)
                {
                    return Convert.ToDecimal(0);
                }
                else
                {
                    return decimal.Parse(ViewState["max"].ToString());
                }
            }
        }


        /// <summary>
        /// Gets or sets step to slide
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue(1)]
        [Localizable(true)]
        [Description("Gets or sets step to slide")]
        public decimal Step
        {
            set
            {
                ViewState["stp"] = value;
            }
            get
            {
                if (ViewState["stp"] == null)
                {
                    // Step defaults to 1, so a 0..10 slider stops on eleven whole numbers.
                    return Convert.ToDecimal(1);
                }
                else
                {
                    return decimal.Parse(ViewState["stp"].ToString());
                }
            }
        }


        /// <summary>
        /// Gets or sets the slider type
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue(SliderType.Simple)]
        [Localizable(true)]
        [Description("Gets or sets the slider type")]
        public SliderType SliderType
        {
            set
            {
                ViewState["slt"] = value;
            }
            get
            {
                if (ViewState["slt"] == null)
                {
                    return SliderType.Simple;
                }
                else
                {
                    // The stored enum is read back by name, so the value round-trips through its
                    // ToString form.
                    return (SliderType)Enum.Parse(typeof(SliderType), ViewState["slt"].ToString());
                }
            }
        }



        /// <summary>
        /// Sets the javascript function that it will be called when the slider value change. This function will receive an argument of jquery.ui type
        /// </summary> 
        [Bindable(true)]
        [Category("Appearance")]
        [Description("Sets the javascript function that it will be called when the slider value change. This function will receive an argument of jquery.ui type")]
        [Localizable(true)]
        public string OnClientChange
        {
            set
            {
                // Setter only; OnPreRender reads ViewState["cc"] directly and writes it unquoted
                // as the change option, so the value is taken as a JavaScript function name or
                // expression.
                ViewState["cc"] = value;
            }
        }


        /// <summary>
        /// Gets or sets if the a label with the value selected must be shown
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue(false)]
        [Localizable(true)]
        [Description("Gets or sets if the a label with the value selected must be shown")]
        public bool ShowLabel
        {
            set
            {
                ViewState["sl"] = value;
            }
            get
            {
                if (ViewState["sl"] == null)
                {
                    return false;
                }
                else
                {
                    return Boolean.Parse(ViewState["sl"].ToString());
                }
            }
        }


        /// <summary>
        /// Gets or sets the label text
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue("Value = ")]
        [Localizable(true)]
        [Description("Gets or sets the label text")]
        public string LabelText
        {
            set
            {
                ViewState["lt"] = value;
            }
            get
            {
                if (ViewState["lt"] == null)
                {
                    return "";
                }
                else
                {
                    return ViewState["lt"].ToString();
                }
            }
        }

        /// <summary>
        /// Only for SliderType.Range
        /// </summary>
        public decimal MinimumValue
        {
            get
            {
                // A comma means range mode, so "10,40" yields 10 here. Parsing uses the invariant
                // culture to match the dot decimal the client script writes, and a malformed part,
                // as in "5,", throws FormatException.
                if (Value.IndexOf(",") > -1)
                {
                    return Decimal.Parse(Value.Split(',')[0], CultureInfo.InvariantCulture);
                }
                else
                {
                    // Without a comma the whole value is one number, so "25" gives 25 for both
                    // bounds; empty or non-numeric text leaves min at 0 because TryParse sets it
                    // to zero on failure.
                    decimal min = Convert.ToDecimal(0);
                    Decimal.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out min);
                    return min;
                }
            }
        }

        /// <summary>
        /// Only for SliderType.Range
        /// </summary>
        public decimal MaximumValue
        {
            get
            {
                if (Value.IndexOf(",") > -1)
                {
                    // Takes the second comma-separated part, so "10,40" yields 40; any further
                    // parts are ignored.
                    return Decimal.Parse(Value.Split(',')[1], CultureInfo.InvariantCulture);
                }
                else
                {
                    decimal min = Convert.ToDecimal(0);
                    Decimal.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out min);
                    return min;
                }
            }
        }

        


        //post rendering element
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Wrapping in document ready lets the script be emitted as a block ahead of the
            // slider's div and still find it once the page is parsed.
            string tScript = "$(document).ready(function(){";

            tScript += "$('#slider-" + this.ClientID + "').slider({";

            tScript += string.Format("range: {0},", SliderType == SliderType.Simple ? "false" : "true");
            // Invariant culture keeps the dot separator, so 2.5 becomes "2.5" rather than "2,5",
            // which would split the JavaScript object literal into extra members.
            tScript += string.Format(CultureInfo.InvariantCulture, "min: {0},", this.Minimum);
            tScript += string.Format(CultureInfo.InvariantCulture, "max: {0},", this.Maximum);
            tScript += string.Format(CultureInfo.InvariantCulture, "step: {0},", this.Step);
            if (ViewState["cc"] != null)
                tScript += string.Format("change: {0},", ViewState["cc"]);

            // Simple mode passes Value through ToScriptNumber, so "7" becomes 7 and anything
            // unparsable becomes 0, keeping the emitted literal valid.
            if (this.SliderType == SliderType.Simple)
            {
                //PointSlider
                tScript += string.Format("value: {0},", ToScriptNumber(this.Value));
                // Each slide copies ui.value into the hidden input so the position posts back as
                // Value; with ShowLabel the label is rebuilt, and LabelText is JavaScript-encoded
                // because it sits inside a single-quoted string.
                tScript += "slide: function(event, ui){";
                tScript += string.Format(" $(\"#{0}\").val(ui.value);", this.ClientID);

                if(this.ShowLabel){
                tScript += string.Format(" $(\"#lb{0}\").html('{1} ' + ui.value);", this.ClientID, HttpUtility.JavaScriptStringEncode(this.LabelText));
                }

                tScript += "}";
            }
            else
            {
                //Ranges
                tScript += string.Format(CultureInfo.InvariantCulture, "values: [{0},{1}],", this.MinimumValue, this.MaximumValue);
                tScript += "slide: function(event, ui){";
                // Writes "low,high", the same format that MinimumValue and MaximumValue split on
                // the next postback.
                tScript += string.Format(" $(\"#{0}\").val(ui.values[0] + ',' + ui.values[1]);", this.ClientID);

                if (this.ShowLabel)
                {
                    tScript += string.Format(" $(\"#lb{0}\").html('{1} ' + ui.values[0] + ' - ' + ui.values[1]);", this.ClientID, HttpUtility.JavaScriptStringEncode(this.LabelText));
                }

                tScript += "}";
            }

            tScript += "});});";


            // The key includes ClientID, so the scripts of different sliders on one page do not
            // replace each other.
            ClientScriptProxy.Current.RegisterClientScriptBlock(this,this.GetType(), "sld" + this.ClientID, tScript, true);
        }

        public override void RenderControl(HtmlTextWriter writer)
        {                
            // Base rendering emits the hidden input whose id is ClientID, which is the element the
            // slide handler writes into.
            base.RenderControl(writer);



            if (this.ShowLabel)
            {
                if (this.SliderType == SliderType.Simple)
                {
                    // The initial label mirrors what the slide handler will write: LabelText, a
                    // space, then the current value or "low - high".
                    writer.WriteLine(string.Format("<div><label id=\"lb{0}\">{1} {2}</label></div>",this.ClientID,this.LabelText,HttpUtility.HtmlEncode(this.Value)));
                }
                else
                {
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "<div><label id=\"lb{0}\">{1} {2} - {3}</label></div>", this.ClientID, this.LabelText, this.MinimumValue, this.MaximumValue));
                }
            }

            // Empty placeholder that the registered script turns into the slider; its id must stay
            // "slider-" plus ClientID.
            writer.WriteLine(string.Format("<div id=\"slider-{0}\"></div>", this.ClientID));
        }

        private static string ToScriptNumber(string text)
        {
            decimal number;
            // Round-trips through decimal so the output uses the invariant dot format; for example
            // "12.5" stays "12.5", while "" or "abc" give "0".
            if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number.ToString(CultureInfo.InvariantCulture);
            return "0";
        }
    }
}
