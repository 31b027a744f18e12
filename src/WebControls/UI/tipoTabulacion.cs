/*
 * Chooses between an accordion layout and a tabs layout for tabbed content.
 */
namespace jQuery.WebControls.UI
{
    public enum tipoTabulacion
    {
        Acordeon,
        Pestanias
    }
}
