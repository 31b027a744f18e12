/*
 * Declares enumerations that name jQuery UI option choices: theme styles, animation speeds, effect
 * kinds and slider modes.
 */
using System;

namespace jQuery.WebControls.UI
{
    #region jQueryUI
    public enum DefaultStyles
    {
        Lightness,
        Darkness,
        Smoothness,
        BlueStart,
        Blitzer,
    }
    public enum SpeedEffects
    {
        Slow,
        Normal,
        Fast
    }
    public enum Effects
    {
        /// <summary>
        /// None comes first, so it is the zero value that an unset Effects field defaults to.
        /// </summary>
        None, Blind, Bounce, Clip, Drope, Explode, Fold, Highlight, Puff, Pulsate, Scale, Shake, Size, Slide, Transfer
    }
    public enum SliderTypes
    {
        Simple,
        Range
    }
    #endregion jQueryUI
}
