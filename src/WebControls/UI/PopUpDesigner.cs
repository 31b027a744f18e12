/*
 * Design-time preview for PopUp: a dark title bar with MessageTitle and then the Text. A text box
 * is shown only for Prompt, and next to the accept button a cancel button is shown only for
 * Confirm, all inside a div of the control's width and height.
 */
using jQuery;
using System;
using System.Web.UI.Design;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace jQuery.WebControls.UI
{
    class PopUpDesigner : ControlDesigner
    {
        protected PopUp pop;
        public override string GetDesignTimeHtml()
        {
            pop = (PopUp)this.Component;

            String render;
            String header = String.Format("<div style='font-weight:bold; background-color:#333; color: #fff'>{0}</div>", pop.MessageTitle);
            String message = String.Format("<div style='margin: 10px;'>{0}</div><div><input type='text' style='display:{1}' /></div>",pop.Text, (pop.MessageType == MessageType.Prompt) ? "inline" : "none"); 
            String buttons = String.Format("<div><input type='button' value='{0}' />&nbsp;<input type='button' value='{1}' style='display:{2}' /></div>", pop.AcceptText, pop.CancelText, (pop.MessageType == MessageType.Confirm)?"inline":"none");
            render = String.Format("<div style='width:{0};height:{1};'>{2}{3}{4}</div>", pop.Width.ToString(), pop.Height.ToString(), header, message, buttons);
            
            return render;
        }
    }
}
