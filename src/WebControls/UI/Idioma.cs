/*
 * Lists the five languages that can be selected for the controls.
 */
namespace jQuery.WebControls.UI
{
    public enum Idioma
    {
        Spanish,
        English,
        French,
        Italian,
        German
    }
}
