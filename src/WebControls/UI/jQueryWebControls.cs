/*
 * Declares the shared option lists for the UI controls: horizontal and vertical positions,
 * languages, effect kinds and effect names, slider modes, default styles, message kinds and effect
 * speeds. These are value lists only, with no behavior of their own.
 */
using System;
using System.Web.UI;
using System.Web.UI;

using system = System.Web;
using web_ctrls = System.Web.UI.WebControls;

namespace jQuery.WebControls.UI
{
    public enum PositionsX
    { 
        Left,
        Right,
        Center
    }
    
    public enum PositionsY
    {
        Top,
        Bottom,
        Center
    }

    public enum Language
    {
        Spanish,
        English,
        French,
        Italian,
        German,
        Polish,
        Dutch
    }
    
    public enum EffectType
    {
        Show,
        Hide,
        Effect
    }
    
    public enum SliderType
    {
        Simple,
        Range,
    }

    public enum Effect
    {
        /// <summary>
        /// None is the first member and so has value 0, the value an unset Effect field holds.
        /// </summary>
        None,
        Blind,
        Bounce,
        Clip,
        Drop,
        Explode,
        Fold,
        Highlight,
        Puff,
        Pulsate,
        Scale,
        Shake,
        Size,
        Slide,
        Transfer
    }

    public enum DefaultStyle
    {
        Lightness,
        Darkness,
        Smoothness,
        BlueStart,
        Blitzer
    }

    public enum MessageType
    {
        Information,
        Confirm,
        Prompt,
        Error
    }

    public enum SpeedEffect
    {
        Slow,
        Normal,
        Fast
    }

}
