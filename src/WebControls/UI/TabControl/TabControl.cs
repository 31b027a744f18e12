/*
 * Renders a list of Tab panels as jQuery UI tabs or as an accordion and keeps the selected panel
 * across postbacks. OnLoad requests the jQuery plugins and the theme stylesheet. Render gathers
 * the Tab children into Tabs, writes a hidden field holding the selected index, and writes the
 * markup for visible tabs followed by the script that starts the widget. Clicking a header writes
 * the tab's position in Tabs into the hidden field, and on the next request SelectedIndex reads it
 * back from the posted form. SelectedIndexCliente converts that position into the count of visible
 * tabs the client uses.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.ComponentModel;
using System.Resources;
using System.ComponentModel.Design;

using System.Security.Permissions;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Drawing;

namespace jQuery.WebControls.UI.TabControl
{
    /// <summary>
    /// Modelo de tabulación que se va a mostrar por defecto
    /// </summary>
    public enum tipoTabulacion
    {
        /// <summary>
        /// Render uses this value to choose between RenderPestanias and RenderAcordeon.
        /// </summary>
        Pestanias,
        Acordeon
    }

    /// <summary>
    /// Animación de la visualización del account cuando es pestañas
    /// </summary>
    public enum AnimacionPestanias
    {
        /// <summary>
        /// Any value except Ninguna is lowercased and passed as the tabs fx duration, for example
        /// Slow gives 'slow'.
        /// </summary>
        Ninguna,
        Slow,
        Normal,
        Fast
    }

    /// <summary>
    /// Animación de la visualización del account cuando es acordeon
    /// </summary>
    public enum AnimacionAcordeon
    {
        /// <summary>
        /// Any value except Ninguna is lowercased and passed as the accordion animated option, for
        /// example Easeslide gives 'easeslide'.
        /// </summary>
        Ninguna,
        Bounceslide,
        Easeslide,
        Linear,
        Swing
    }

    /// <summary>
    /// control servidor de jquery para la creacion de pestaña y acordeon dinamico
    /// </summary>
    [DefaultProperty("Tabs")]
    [ToolboxData("<{0}:TabControl runat=server></{0}:TabControl>")]
    [Designer(typeof(TabControlDesigner))]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class TabControl : Panel, INamingContainer 
    {
        #region Campos privados

        /// <summary>
        /// coleccion de pestañas del control
        /// </summary>
        private List<Tab> tabs;
        
        #endregion

        #region Eventos heredades

        /// <summary>
        /// evento que se lanza anter de recibir los datos del cliente
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.Visible)
            {
                // Both the tabs and accordion scripts need jQuery and jQuery UI, so the two plugin
                // entries are switched on and checked against the page before anything renders.
                PluginsJQuery jq = new PluginsJQuery();
                jq[PluginsJQuery.plugins.jquery_1_3_2_min] = true;
                jq[PluginsJQuery.plugins.jquery_ui_1_7_2_custom_min] = true;
                jq.CheckPlugins(this.Page);

                // Clears the control's Style collection. The outer div gets its inline style from
                // ControlTabStyle instead.
                this.Style.Clear();
                EstiloUI estilo = new EstiloUI(this.Page, CssPredefinido);
                estilo.ComprobarCSSenPagina();
            }
        }

        #endregion

        #region propiedades

        /// <summary>
        /// efecto de animacion del acordeon
        /// </summary>
        [System.ComponentModel.Description("Solo válido para el tipo de tabulacion acordeon"),
                System.ComponentModel.Category("Appearance"),
                System.ComponentModel.DefaultValue(AnimacionAcordeon.Ninguna)]
        public AnimacionAcordeon EfectoAnimacionAccordeon
        {
            get
            {
                // The default is stored on first read, like the other view-state properties in
                // this class.
                if (ViewState["eaa"] == null)
                    ViewState.Add("eaa", AnimacionAcordeon.Ninguna);

                return (AnimacionAcordeon)ViewState["eaa"];
            }
            set
            {
                ViewState["eaa"] = value;
            }
        }
        /// <summary>
        /// efecto de animacion de las pestañas
        /// </summary>
        [System.ComponentModel.Description("Solo válido para el tipo de tabulacion acordeon"),
                System.ComponentModel.Category("Appearance"),
                System.ComponentModel.DefaultValue(AnimacionPestanias.Ninguna)]
        public AnimacionPestanias EfectoAnimacionPestanias
        {
            get
            {
                if (ViewState["eap"] == null)
                    ViewState.Add("eap", AnimacionPestanias.Ninguna);

                return (AnimacionPestanias)ViewState["eap"];
            }
            set
            {
                ViewState["eap"] = value;
            }
        }
        /// <summary>
        /// tipo de modelo que se va a mostrar
        /// </summary>
        [System.ComponentModel.Description(ConstantesJQuery.TabControlTipoTabulacion_Description),
                System.ComponentModel.Category("Appearance"),
                System.ComponentModel.DefaultValue(tipoTabulacion.Pestanias)]
        public tipoTabulacion TipoTabulacion
        {
            get
            {
                if (ViewState["tb"] == null)
                    ViewState.Add("tb", tipoTabulacion.Pestanias);

                return (tipoTabulacion)ViewState["tb"];
            }
            set
            {
                // Only a real change is stored, and it calls CreateChildControls.
                if (TipoTabulacion != value)
                {
                    ViewState["tb"] = value;
                    CreateChildControls();
                }
            }
        }
        /// <summary>
        /// estilo predefinido del control
        /// </summary>
        [System.ComponentModel.Category("Appearance"),
                System.ComponentModel.Description("Estilos predefinidos del pop-up. Para editar el estilo, seleccionar un CssPredefinido, ejecutar la aplicacion. Se abra creado una carpeta css en el raiz y dentro otra carpeta con el nombre del estilo. Editar archivo css que esta dentro de la carpeta"),
                System.ComponentModel.DefaultValue(EstilosPredefinidos.Lightness)]
        public EstilosPredefinidos CssPredefinido
        {
            get
            {
                if (ViewState["css"] == null)
                    ViewState.Add("css", EstilosPredefinidos.Lightness);

                return (EstilosPredefinidos)ViewState["css"];
            }
            set
            {
                // The old stylesheet is removed while view state still returns the previous value.
                // After the update the getter returns the new value, which is handed to the
                // EstiloUI before the page is checked again.
                if (CssPredefinido != value)
                {
                    if (Page != null)
                    {
                        EstiloUI estilo = new EstiloUI(this.Page, CssPredefinido);
                        estilo.QuitarCSSenPagina(CssPredefinido);
                        ViewState["css"] = value;
                        estilo.EstiloPredefinido = CssPredefinido;
                        estilo.ComprobarCSSenPagina();
                    }
                    else
                    {
                        ViewState["css"] = value;
                    }
                }
            }
        }
        /// <summary>
        /// listado de pestañas
        /// </summary>
        [ PersistenceMode(PersistenceMode.InnerProperty)  ,
                  DesignerSerializationVisibility(DesignerSerializationVisibility.Content)  ,
                  Category("Data"),
                  Description("Listado de pestañas que se van a mostrar"),
                  Editor(typeof(CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public List<Tab> Tabs
        {
            get
            {
                // Created lazily and kept only in this field, not in view state.
                if (tabs == null)
                {
                    tabs = new List<Tab>();
                }
                return tabs;
            }
           
        }
        /// <summary>
        /// pestaña que esta seleccionada en el control
        /// </summary>
        [
           DefaultValue("1"),
           Bindable(true),
           Localizable(true),
           Category("Data")]
        public short SelectedIndex
        {
            get
            {
                // Defaults to 0. When the request's form contains the hidden field, the posted
                // string replaces the stored value, so a value posted by the client wins over one
                // set earlier.
                if (ViewState["sIndex"] == null)
                    ViewState.Add("sIndex", 0);

                if (this.Page.Request.Form[idSelectedIndexHidden] != null)
                    ViewState["sIndex"] =  this.Page.Request.Form[idSelectedIndexHidden].ToString();
                
                // Everything is parsed as a short, so a posted value that is not a number or is
                // outside the short range throws here.
                return short.Parse(ViewState["sIndex"].ToString());
            }
            set
            {
                ViewState["sIndex"] = value;
            }
        }
        
        #endregion

        #region propiedad privada
        
        /// <summary>
        /// Id del control en cliente
        /// </summary>
        private string IdTabControlClient
        {
            get
            {
                // The ClientID prefixed with "m"; it is the id of the outer div that the scripts
                // select.
                return "m" + this.ClientID;
            }
        }
        /// <summary>
        /// indice de la pestaña seleccionada entre las visibles, que son las que cuenta el cliente
        /// </summary>
        private short SelectedIndexCliente
        {
            get
            {
                // Subtracts one for each hidden tab before the selected one. With four tabs where
                // tab 1 is hidden, SelectedIndex 3 becomes 2. Positions past Tabs.Count are not
                // checked.
                short seleccionado = SelectedIndex, indice = seleccionado;
                for (int i = 0; i < seleccionado && i < Tabs.Count; i++)
                    if (!Tabs[i].Visible)
                        indice--;
                return indice;
            }
        }
        /// <summary>
        /// id del campo que contiene el indice de la pestaña o acordeon seleccionado en cliente
        /// </summary>
        private string idSelectedIndexHidden
        {
            get
            {
                // The same string is used as id and name of the hidden input, so the form posts it
                // under this key.
                return IdTabControlClient + "SelectedIndex";
            }
        }

       
        #endregion

        #region constructor
        #endregion

        #region metodos

       /// <summary>
        /// metodo que crea los control en servidor
       /// </summary>
        protected override void CreateChildControls()
        {
            // Only the Panel behavior runs here; the markup is produced in Render.
            base.CreateChildControls();
        }
        /// <summary>
        /// metodo que devuelve un control de tipo script para el acordeon
        /// </summary>
        /// <returns>control script para acordeon</returns>
        private HtmlGenericControl ScriptAcordeon()
        {
            HtmlGenericControl hgc = new HtmlGenericControl("script");
            // With SelectedIndexCliente 2 and Easeslide this produces "$('#mTab1').accordion({
            // header: 'h3', active: 2, animated: 'easeslide'  });"; with Ninguna the animated
            // option is omitted.
            string s = "$('#" + IdTabControlClient + "').accordion({ header: 'h3', active: " + SelectedIndexCliente.ToString() + ", " +
                (EfectoAnimacionAccordeon != AnimacionAcordeon.Ninguna ? "animated: '" + EfectoAnimacionAccordeon.ToString().ToLower() + "'" : "") + " " +
                " });";

            hgc.Attributes.Add("type", "text/javascript");
            hgc.InnerHtml = s;

            return hgc;
        }
        /// <summary>
        /// metodo que devuelve un control de tipo script para la pestaña
        /// </summary>
        /// <returns>control script para pestañas</returns>
        private HtmlGenericControl ScriptPestanias()
        {
            HtmlGenericControl hgc = new HtmlGenericControl("script");
            // With Fast this adds ", fx: { opacity: 'toggle', duration: 'fast' }"; with Ninguna
            // only the selected index is passed.
            string s = "$('#" + IdTabControlClient + "').tabs({selected:" + SelectedIndexCliente.ToString() +
                (EfectoAnimacionPestanias != AnimacionPestanias.Ninguna ? ", fx: { opacity: 'toggle', duration: '" + EfectoAnimacionPestanias.ToString().ToLower() + "' }" : "") +
                " });";

            hgc.Attributes.Add("type", "text/javascript");
            hgc.InnerHtml = s;

            return hgc;
        }
        /// <summary>
        /// metodo que crea los controles hijos en caso de ser modelo acordeon
        /// </summary>
        private void CreateChildsAcordeon()
        {
            // Builds the accordion as child controls for every tab, hidden ones included, and adds
            // each Tab between the literals.
            this.Controls.Add(new LiteralControl("<div id='" + IdTabControlClient +
                "' style='" + ControlTabStyle() + "'>"));

            for (int i = 0; i < Tabs.Count; i++)
            {
                // The onclick stores the tab's position i in the hidden field so the choice
                // survives a postback.
                this.Controls.Add(new LiteralControl("<div><h3><a href='#' onclick=\"$('#" + idSelectedIndexHidden + "').val(" + i.ToString() + ");\">" +
                    Tabs[i].Titulo + "</a></h3><div>"));
                this.Controls.Add(Tabs[i]);
                this.Controls.Add(new LiteralControl("</div></div>"));
            }
            
            this.Controls.Add(new LiteralControl("</div>"));
            this.Controls.Add(ScriptAcordeon());
        }
        /// <summary>
        /// metodo que crea los controles hijos en caso de ser modelos pestañas
        /// </summary>
        private void CreateChildsPestanias()
        {
            // Builds the tab list and panels as child controls; header links and panel ids both
            // use the position i, so each link points to its own panel.
            this.Controls.Add(new LiteralControl("<div id='" + IdTabControlClient +
                "' style='" + ControlTabStyle() + "'> <ul>"));
            for (int i = 0; i < Tabs.Count; i++)
            {
                this.Controls.Add(new LiteralControl("<li><a href='#" + IdTabControlClient + "-tab-" + i.ToString() +
                    "' onclick=\"$('#" + idSelectedIndexHidden + "').val(" + i.ToString() + ");\" title='" +
                    Tabs[i].Titulo + "'>" + Tabs[i].Titulo + "</a></li>"));
            }
            this.Controls.Add(new LiteralControl("</ul>"));

            for (int i = 0; i < Tabs.Count; i++ )
            {
                this.Controls.Add(new LiteralControl("<div id='" + IdTabControlClient + "-tab-" + i.ToString() + 
                    "' style='" + TabStyle(Tabs[i]) + "'>"));
                this.Controls.Add(Tabs[i]);
                this.Controls.Add(new LiteralControl("</div>"));
            }

            this.Controls.Add(new LiteralControl("</div>"));
            this.Controls.Add(ScriptPestanias());
        }

        /// <summary>
        /// metodo que renderiza el control
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Every child whose exact type is Tab is appended to Tabs before anything is written.
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i].GetType() == typeof(Tab)){
                    Tabs.Add(this.Controls[i] as Tab);
                }
            }
            // Holds the SelectedIndex position in Tabs, not the visible-only position, because the
            // click handlers also write positions in Tabs.
            writer.Write("<input type='hidden' id='" + idSelectedIndexHidden +
                "' name='" + idSelectedIndexHidden + "' value='" + 
                SelectedIndex.ToString() + "' />");
          
            // Markup comes first and the script after it, so the script's selector finds the div
            // when it runs.
            switch (TipoTabulacion)
            {
                case tipoTabulacion.Pestanias:
                    RenderPestanias(writer);
                    ScriptPestanias().RenderControl(writer);
                    break;
                case tipoTabulacion.Acordeon:
                    RenderAcordeon(writer);
                    ScriptAcordeon().RenderControl(writer);
                    break;
            }
        }
        /// <summary>
        /// metodo que renderiza el control en modo de pestañas
        /// </summary>
        /// <param name="writer"></param>
        private void RenderPestanias(HtmlTextWriter writer)
        {
            // Only visible tabs get a header and a panel. Ids keep the position in Tabs, so a
            // hidden tab leaves a gap, for example -tab-0 followed by -tab-2.
            writer.Write("<div id='" + IdTabControlClient +
                "' style='" + ControlTabStyle() 
                + "'> <ul>");
            for (int i = 0; i < Tabs.Count; i++)
            {
                if(Tabs[i].Visible)
                    writer.Write("<li><a href='#" + IdTabControlClient + "-tab-" + i.ToString() +
                    "' onclick=\"$('#" + idSelectedIndexHidden + "').val(" + i.ToString() + ");\" title='" +
                    Tabs[i].Titulo + "'>" + Tabs[i].Titulo + "</a></li>");
            }

            writer.Write("</ul>");

            // The second loop must skip the same tabs as the header loop so each remaining link
            // has a matching panel.
            for (int i = 0; i < Tabs.Count; i++)
            {
                if (Tabs[i].Visible)
                {
                    writer.Write("<div id='" + IdTabControlClient + "-tab-" + i.ToString() +
                        "' style='" + TabStyle(Tabs[i]) + "'>");
                    Tabs[i].RenderControl(writer);
                    writer.Write("</div>");
                }
            }

            writer.Write("</div>");
        }
        /// <summary>
        /// metodo que renderiza el control en modo acordeon
        /// </summary>
        /// <param name="writer"></param>
        private void RenderAcordeon(HtmlTextWriter writer)
        {
            // Each visible tab becomes an h3 header followed by a div, the structure the accordion
            // script selects with header 'h3'.
            writer.Write("<div id='" + IdTabControlClient + 
                "' style='" + ControlTabStyle() + "'>");

            for (int i = 0; i < Tabs.Count; i++)
            {
                if (Tabs[i].Visible)
                {
                    writer.Write("<div><h3><a href='#' onclick=\"$('#" + idSelectedIndexHidden + "').val(" + i.ToString()
                        + ");\">" + Tabs[i].Titulo + "</a></h3><div>");
                    Tabs[i].RenderControl(writer);
                    writer.Write("</div></div>");
                }
            }

            writer.Write("</div>");
        }
        /// <summary>
        /// metodo que devuelve los estilos del control para cliente
        /// </summary>
        /// <returns>cadena de estilos</returns>
        private string ControlTabStyle()
        {
            string s = "";
            // When a height or width is set, overflow: auto lets content larger than the fixed
            // size scroll instead of spilling out.
            if (!Height.IsEmpty || !Width.IsEmpty)
                s += "overflow: auto;";

            if (!Height.IsEmpty)
                s += string.Format("height: {0};", Height.ToString());
            if (!Width.IsEmpty)
                s += string.Format("width: {0};", Width.ToString());
            if (!Font.Size.IsEmpty)
                s += string.Format("font-size: {0};", Font.Size.ToString());
            if (Font.Bold.Equals(true))
                s += string.Format("font-weight: bold;");
            if(Font.Italic.Equals(true))
                s += string.Format("font-style: italic;");
            if (!ForeColor.IsEmpty)
                s += string.Format("color: {0};", System.Drawing.ColorTranslator.ToHtml(ForeColor));

            return s;
        }
        /// <summary>
        /// metodo que devuelve los estilos propios de cada pestaña
        /// </summary>
        /// <param name="tab">pestaña a tratar</param>
        /// <returns>estilos de la pestaña</returns>
        private string TabStyle(Tab tab)
        {
            string s = "";
            // Like the pop-up, a tab's own height and width are reduced by 10 units, so a tab of
            // 300px height gets "height: 290px;".
            if (!tab.Height.IsEmpty)
                s += string.Format("height: {0};", new Unit(tab.Height.Value - 10, tab.Height.Type));
            if (!tab.Width.IsEmpty)
                s += string.Format("width: {0};", new Unit(tab.Width.Value - 10, tab.Width.Type));
            if (!tab.Font.Size.IsEmpty)
                s += string.Format("font-size: {0};", tab.Font.Size.ToString());
            if (tab.Font.Bold.Equals(true))
                s += string.Format("font-weight: bold;");
            if (tab.Font.Italic.Equals(true))
                s += string.Format("font-style: italic;");
            if (!tab.ForeColor.IsEmpty)
                s += string.Format("color: {0};", System.Drawing.ColorTranslator.ToHtml(tab.ForeColor));

            return s;
        }

        #endregion
    }
}
