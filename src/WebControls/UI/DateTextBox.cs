/*
 * Adds a jQuery UI datepicker to a TextBox. Its options fall back to page-wide values held by the
 * page's jQueryScriptManager, which is found through Common.Instance. In PreRender the control
 * registers its own datepicker script when any option differs from those values; otherwise it only
 * adds the DateTextBoxPicker CSS class. Read-only, disabled or dialog-less boxes get neither and
 * lose that class. Options live in ViewState, while Value parses the current text as a date.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;

namespace jQuery.WebControls.UI
{
    [ToolboxData("<{0}:DateTextBox runat=server></{0}:DateTextBox>")]
    [DefaultProperty("Text")]
    public class DateTextBox : TextBox
    {
        #region Fields

        ClientScriptProxy scriptManager;
        /// <summary>
        /// This is a plain field, not ViewState, so a value set in code returns to true on the next
        /// postback unless the markup sets it.
        /// </summary>
        bool aEnabledDialog = true;

        private jQueryScriptManager jQueryMngr;

        #endregion

        #region Impl

        private jQueryScriptManager jQueryManager
        {
            get
            {
                if (jQueryMngr == null) jQueryMngr = Common.Instance.Get_jQueryScriptManager(Page);
                return jQueryMngr;
            }
        }
        
        #endregion

        #region Properties

        [DefaultValue(Effect.None)]
        [Category("Appearance")]
        [Bindable(true)]
        [Localizable(true)]
        public Effect ShowAnimation
        {
            get
            {
                if (this.ViewState["dpsa"] == null)
                {
                    this.ViewState["dpsa"] = Effect.None;
                }
                // The enum is stored as itself but read back by name through Enum.Parse, so the
                // stored value must print as an Effect member name.
                return (Effect)Enum.Parse(typeof(Effect), this.ViewState["dpsa"].ToString());
            }
            set
            {
                this.ViewState["dpsa"] = value;
            }
        }

        [DefaultValue("1")]
        [Category("Appearance")]
        [Bindable(true)]
        [Localizable(true)]
        public int StepMonths
        {
            get
            {
                if (this.ViewState["sm"] == null)
                {
                    // When unset, the step comes from the page's jQueryScriptManager, as ChangeYear does.
                    this.ViewState["sm"] = jQueryManager.DatePickerStepMonths;
                }
                // The first read writes the manager's value into ViewState, so later changes to
                // the manager no longer affect this control.
                return Int32.Parse(this.ViewState["sm"].ToString());
            }
            set
            {
                // Accepts 1 through 12 only; 0 or 13 throws ArgumentException and leaves the
                // stored value unchanged.
                if (value > 0 && value < 13)
                {
                    this.ViewState["sm"] = value;
                }
                else
                {
                    throw new ArgumentException("StepMonths has to be an integer between 1 and 12");
                }
            }
        }

        [DefaultValue("1")]
        [Category("Appearance")]
        [Bindable(true)]
        [Localizable(true)]
        public string NumberOfMonths
        {
            get
            {
                if (this.ViewState["nm"] == null)
                {
                    this.ViewState["nm"] = "1";
                }
                return this.ViewState["nm"].ToString();
            }
            set
            {
                // A comma after the first character selects the rows,columns form; a value that
                // starts with a comma goes to the single-number branch and fails to parse there.
                if (value.IndexOf(",") > 0)
                {
                    var x = 0;

                    //It's a multi months caledar for example, 2,2, so we have to calculate if the number of months is between 1 and 12
                    var m = value.Split(',');
                    if (m.Length > 2)
                    {
                        throw new ArgumentException(Messages.DTB_err1);
                    }

                    // Both parts must parse as integers; x is only a scratch target here and is
                    // recomputed on the next statement.
                    if (!Int32.TryParse(m[0], out x) || !Int32.TryParse(m[1], out x))
                    {
                        throw new ArgumentException(Messages.DTB_err2);
                    }

                    // The product of the two parts must be 1 to 12: 2,3 gives 6 and is stored
                    // exactly as typed, while 3,5 gives 15 and throws.
                    x = Int32.Parse(m[0]) * Int32.Parse(m[1]);
                    if (x > 0 && x < 13)
                    {
                        this.ViewState["nm"] = value;
                    }
                    else
                    {
                        throw new ArgumentException(Messages.DTB_err3);
                    }

                }
                else
                {
                    var x = 0;
                    if (!Int32.TryParse(value, out x))
                    {
                        throw new ArgumentException(Messages.DTB_err4);
                    }
                    //It's a single month calendar so is enough to just watch if it's ok or not
                    if (x > 0 && x < 13)
                    {
                        this.ViewState["nm"] = value;
                    }
                    else
                    {
                        throw new ArgumentException(Messages.DTB_err5);
                    }
                }
            }
        }

        

        [DefaultValue("")]
        [Category("Appearance")]
        [Bindable(true)]
        [Localizable(true)]
        [Description("Gets or sets if the control must allows to change the year with a drop down list")]
        public bool ChangeYear
        {
            get
            {
                if (this.ViewState["chy"] == null)
                {
                    // ViewState.Add stores the manager's current value on first read, as
                    // StepMonths does.
                    this.ViewState.Add("chy", jQueryManager.ChangeYear);
                }
                return bool.Parse(this.ViewState["chy"].ToString());
            }
            set
            {
                this.ViewState["chy"] = value;
            }
        }

        [DefaultValue("")]
        [Category("Appearance")]
        [Bindable(true)]
        [Localizable(true)]
        [Description("Gets or sets if the control must allows to change the month with a drop down list")]
        public bool ChangeMonth
        {
            get
            {
                if (this.ViewState["chm"] == null)
                {
                    this.ViewState.Add("chm", jQueryManager.ChangeMonth);
                }
                return bool.Parse(this.ViewState["chm"].ToString());
            }
            set
            {
                this.ViewState["chm"] = value;
            }
        }
        

        private bool HasSpecificOptions
        {
            get
            {
                // The ChangeYear and ChangeMonth getters store a value on first read, so this
                // becomes true once either of them has been read, not only once set in code or
                // markup.
                if (this.ViewState["chy"] == null && this.ViewState["chm"] == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public DateTime Value
        {
            get
            {
                // DateTime.TryParse uses the current culture and leaves MinValue on failure, so
                // empty or unparseable text yields DateTime.MinValue rather than an error.
                DateTime d = DateTime.MinValue;
                DateTime.TryParse(Text, out d);
                return d;
            }
        }

        /// <summary>
        /// Gets or sets if the control must display the date picker dialog
        /// </summary>
        [DefaultValue("")]
        [Category("Appearance")]
        [Bindable(true)]
        [Localizable(true)]
        [Description("Gets or sets if the control must display the date picker dialog")]
        public bool EnabledDialog
        {
            get
            {
                return aEnabledDialog;
            }
            set
            {
                aEnabledDialog = value;
            }
        }

        #endregion

        
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (!Page.IsPostBack)
            {
                if (!this.DesignMode) CheckQueryManager();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
        }
        
        protected override void OnPreRender(EventArgs e)
        {


            // A read-only, disabled or dialog-less box gets no picker script, and its marker class
            // is removed in the else branch.
            if (!ReadOnly && this.Enabled && this.EnabledDialog)
            {
                // A per-control datepicker script is emitted only when a setting differs from the
                // manager's page-wide values or NumberOfMonths is not 1; otherwise the shared CSS
                // class is relied on.
                if ((jQueryManager.ChangeMonth != ChangeMonth 
                    || jQueryManager.ChangeYear != ChangeYear 
                    || jQueryManager.DatePickerShowAnimation != ShowAnimation 
                    || jQueryManager.DatePickerStepMonths != StepMonths
                    || NumberOfMonths != "1"))
                {

                    var AnimationShow = "";
                    // The control's own animation wins, and the manager's is used only when this
                    // one is None; with both None no showAnim option is written.
                    if (ShowAnimation != Effect.None)
                    {
                        AnimationShow = String.Format(", showAnim:'{0}'", ShowAnimation.ToString().ToLower());
                    }
                    else if (jQueryManager.DatePickerShowAnimation != Effect.None)
                    {
                        AnimationShow = String.Format(", showAnim:'{0}'", jQueryManager.DatePickerShowAnimation.ToString().ToLower());
                    }

                    // The datepicker's own step is 1, so any other step is written, the manager's included.
                    if (StepMonths != 1)
                    {
                        AnimationShow = String.Format("{0}, stepMonths: {1}", AnimationShow, StepMonths);
                    }

                    // A rows,columns value is written as a JavaScript array, so 2,3 becomes
                    // numberOfMonths: [2,3]; a single number stays a plain number.
                    if (NumberOfMonths.ToString() != "1")
                    {
                        if (NumberOfMonths.IndexOf(",") > 0)
                        {
                            AnimationShow = String.Format("{0}, numberOfMonths: [{1}]", AnimationShow, NumberOfMonths.ToString());
                        }
                        else
                        {
                            AnimationShow = String.Format("{0}, numberOfMonths: {1}", AnimationShow, NumberOfMonths);
                        }
                    }
                    
                    
                    // With ChangeMonth true, ChangeYear false, StepMonths 3, NumberOfMonths 2,3,
                    // no animation and a client id of txt, this yields
                    // $('#txt').datepicker({changeMonth:true, changeYear:false, stepMonths: 3,
                    // numberOfMonths: [2,3]}) inside a document-ready wrapper.
                    var script = @"$(function() {$('#" + ClientID + "').datepicker({changeMonth:" + ChangeMonth.ToString().ToLower() + ", changeYear:" + ChangeYear.ToString().ToLower() + AnimationShow + "});" +
                                @"});";
                    // The key includes the ClientID, so each box registers its own block.
                    ClientScriptProxy.RegisterClientScriptBlock(this, GetType(), String.Format("calendar_{0}", ClientID), script, true);
                }
                else
                {
                    // The class is prepended only when absent, and Contains tests for it as a
                    // substring of the whole class string.
                    if (!CssClass.Contains(@"DateTextBoxPicker"))
                        CssClass = String.Format("DateTextBoxPicker {0}", CssClass);
                }
            }
            else
            {
                // Replace removes the marker text but not the space that followed it, so
                // DateTextBoxPicker wide becomes a class string that starts with a space.
                if (CssClass.Contains(@"DateTextBoxPicker"))
                    CssClass = CssClass.Replace("DateTextBoxPicker", "");
            }
            
            
            base.OnPreRender(e);
        }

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
        
        private void CheckQueryManager()
        {
            Common.Instance.CheckJQueryScriptManager(Page);
        }
    }
}
