/*
 * Declares two enums naming the animation options for accordions and tabs.
 */
namespace jQuery.WebControls.UI
{
    public enum AnimacionAcordeon
    {
        Ninguna,
        BounceSlide
    }

    public enum AnimacionPestanias
    {
        Ninguna,
        Toogle
    }
}
