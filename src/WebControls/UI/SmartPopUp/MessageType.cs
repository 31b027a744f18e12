/*
 * Lists the four kinds of message a popup can show.
 */
namespace jQuery.WebControls.UI.SmartPopUp
{
    public enum MessageType
    {
        Informacion, Confirmacion, Entrada, Error
    }
}
