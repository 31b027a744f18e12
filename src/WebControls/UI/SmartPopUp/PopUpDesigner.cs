/*
 * Builds a static HTML preview of a PopUp for the design surface: a dark title bar, the message,
 * an optional text box and buttons, in a box sized by Width and Height.
 */
namespace jQuery.WebControls.UI.SmartPopUp
{
    class PopUpDesigner:System.Web.UI.Design.ControlDesigner
    {
        protected PopUp pop;

        public override string GetDesignTimeHtml()
        {
            pop = (PopUp)this.Component;


            string sReturn;
            string sTitulo = string.Format("<div style='font-weight:bold; background-color:#333; color: #fff'>{0}</div>", pop.Titulo);
            // The text input is shown only for Entrada messages.
            string sMensaje = string.Format("<div style='margin: 10px;'>{0}</div><div><input type='text' style='display:{1}' /></div>", pop.Text, pop.TipoMensaje == MessageType.Entrada ? "inline" : "none" );
            // The second button, labelled with the cancel text, is shown only for Confirmacion.
            string sBotones = string.Format("<div><input type='button' value='{0}' />&nbsp;<input type='button' value='{1}' style='display:{2}' /></div>", pop.TextoBoton_OK, pop.TextoBoton_Cancelar,  pop.TipoMensaje == MessageType.Confirmacion ? "inline" : "none");

            sReturn = string.Format("<div style='width:{0};height:{1};'>{2}{3}{4}</div>", pop.Width.ToString(), pop.Height.ToString(), sTitulo, sMensaje, sBotones);
            return sReturn;
        }
    }
}
