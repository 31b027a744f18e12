/*
 * Generates inline script elements that run a jQuery UI effect on one page element. An Efecto
 * instance carries the settings. Both generator methods turn them into a JavaScript function named
 * by JavaScriptFunction. That function builds an options object for the scale, transfer or size
 * effects and calls $('#ClientID').show, .hide or .effect with the effect name, options and speed.
 * EjecutarEfecto can call the function straight away, while EjecutarEfectoOnWindowLoad hooks it
 * onto window.onload. Enum values reach the script through ToString().ToLower(), so their names
 * must match the client-side names.
 */
using System;
using System.Web.UI.HtmlControls;

namespace jQuery.WebControls.UI
{
    /// <summary>
    /// Lowercased, the chosen value is the jQuery method called on the target element: show, hide
    /// or effect.
    /// </summary>
    public enum TipoEfecto
    {
        Show,
        Hide,
        Effect
    }

    /// <summary>
    /// The lowercased name is sent as the effect name, and only scale, transfer and size also get a
    /// filled options object.
    /// </summary>
    public enum Efectos
    {
        Ninguno,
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

    /// <summary>
    /// Lowercased into the speed argument 'slow', 'normal' or 'fast'.
    /// </summary>
    public enum VelocidadEfectos
    {
        Slow,
        Normal,
        Fast
    }

    public class Efecto
    {
        string idControl;
        string idControlToTranfer;
        TipoEfecto tipo;
        Efectos efecto;
        VelocidadEfectos velocidad;
        int sizeToWidth;
        int sizeToHeight;
        int scaleTo;
        string callBackJavascriptFunction;

        /// <summary>
        /// Defaults: the 200 by 60 size is used only by the size effect, and ScaleTo only by scale,
        /// as a percent.
        /// </summary>
        public Efecto()
        {
            IdControl = string.Empty;
            IdControlToTransfer = string.Empty;
            EfectoFx = Efectos.Ninguno;
            VelocidadFx = VelocidadEfectos.Normal;
            TipoFx = TipoEfecto.Effect;
            SizeToHeight = 60;
            SizeToWidth = 200;
            ScaleTo = 0;
            callBackJavascriptFunction = string.Empty;
        }

        public string IdControl {
            get { return idControl; }
            set { idControl = value; }
        }

        public string IdControlToTransfer {
            get { return idControlToTranfer; }
            set { idControlToTranfer = value; }
        }

        public TipoEfecto TipoFx {
            get { return tipo; }
            set { tipo = value; }
        }

        public Efectos EfectoFx {
            get { return efecto; }
            set { efecto = value; }
        }

        public VelocidadEfectos VelocidadFx {
            get { return velocidad; }
            set { velocidad = value; }
        }

        public int SizeToWidth {
            get { return sizeToWidth; }
            set { sizeToWidth = value; }
        }

        public int SizeToHeight {
            get { return sizeToHeight; }
            set { sizeToHeight = value; }
        }

        public int ScaleTo {
            get { return scaleTo; }
            set { scaleTo = value; }
        }

        public string CallBackJavaScriptFunction {
            get { return callBackJavascriptFunction; }
            set { callBackJavascriptFunction = value; }
        }

        /// <summary>
        /// For IdControl "panel" this yields runEffectpanel, so instances sharing an IdControl emit
        /// functions with the same name.
        /// </summary>
        public string JavaScriptFunction {
            get { return "runEffect" + IdControl; }
        }

        /// <summary>
        /// The callback is written verbatim as a fourth argument after the speed and is left out
        /// when empty. ClientIdToTransfer is used only in the transfer effect's target selector.
        /// </summary>
        public HtmlGenericControl EjecutarEfecto(string ClientID, string ClientIdToTransfer, bool autoEjecutar)
        {
            HtmlGenericControl script = new HtmlGenericControl("script");
            script.Attributes.Add("type", "text/javascript");
            script.InnerHtml = "function " + JavaScriptFunction + "(){ var selectedEffect = '" + EfectoFx.ToString().ToLower() +
                            "'; var options = {}; if(selectedEffect == 'scale'){ options = {percent: " + ScaleTo.ToString() +
                            "}; } else if(selectedEffect == 'transfer'){ options = { to: '#" + ClientIdToTransfer +
                            "', className: 'ui-effects-transfer' }; } else if(selectedEffect == 'size'){ options = { to: {width: " + SizeToWidth.ToString() +
                            ",height: " + SizeToHeight.ToString() +
                            "} }; } $('#" + ClientID + "')." + TipoFx.ToString().ToLower() + "(selectedEffect,options,'" + velocidad.ToString().ToLower() + "'" +
                            (CallBackJavaScriptFunction != string.Empty ? ", " + CallBackJavaScriptFunction : "") + ");}";

            // Appending the call runs the effect as soon as the browser parses the script.
            if (autoEjecutar)
            {
                script.InnerHtml += JavaScriptFunction + "();";
            }

            return script;
        }

        /// <summary>
        /// Builds the same function, then checks window.onload. If it already holds a handler, that
        /// handler is kept in a variable named prevOnLoad plus the function name, and a wrapper is
        /// installed that calls the earlier handler first, then the effect. Otherwise the function
        /// becomes the handler directly.
        /// </summary>
        public HtmlGenericControl EjecutarEfectoOnWindowLoad(string ClientID, string ClientIdToTransfer)
        {
            HtmlGenericControl script = new HtmlGenericControl("script");
            script.Attributes.Add("type", "text/javascript");
            script.InnerHtml = "function " + JavaScriptFunction + "(){ var selectedEffect = '" + EfectoFx.ToString().ToLower() +
                            "'; var options = {}; if(selectedEffect == 'scale'){ options = {percent: " + ScaleTo.ToString() +
                            "}; } else if(selectedEffect == 'transfer'){ options = { to: '#" + ClientIdToTransfer +
                            "', className: 'ui-effects-transfer' }; } else if(selectedEffect == 'size'){ options = { to: {width: " + SizeToWidth.ToString() +
                            ",height: " + SizeToHeight.ToString() +
                            "} }; } $('#" + ClientID + "')." + TipoFx.ToString().ToLower() + "(selectedEffect,options,'" + velocidad.ToString().ToLower() + "'" +
                            (CallBackJavaScriptFunction != string.Empty ? ", " + CallBackJavaScriptFunction : "") + ");}" +
                            "if(window.onload == null){window.onload=" + JavaScriptFunction + ";} else {var prevOnLoad" + JavaScriptFunction +
                            "=window.onload; window.onload=function(){prevOnLoad" + JavaScriptFunction + "();" + JavaScriptFunction + "();};}";

            return script;
        }
    }
}
