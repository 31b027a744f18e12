/*
 * Lists the five predefined visual style names that can be selected.
 */
namespace jQuery.WebControls.UI
{
    public enum EstilosPredefinidos
    {
        Lightness,
        Darkness,
        Smoothness,
        BlueStart,
        Blitzer
    }
}
