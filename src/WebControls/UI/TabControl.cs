/*
 * Renders a set of Tab child controls as a jQuery UI tabs widget or an accordion, chosen by
 * RenderMode, and tracks which tab is open across postbacks. Render writes a hidden input,
 * registers a startup script that builds the widget, then writes only the visible tabs' headers
 * and content. Each header's onclick stores its position in the full Tabs list into that hidden
 * input. On postback, SelectedIndex turns the stored value into a position among visible tabs for
 * the widget's active option, and RaisePostBackEvent uses it to pick the Tab for
 * TabControlIndexChanged.
 */
using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using system = System.Web;
using web = System.Web.UI.WebControls;
using System.Collections.Generic;

/// <summary>
/// Handler type for TabControl.TabControlIndexChanged; it receives the Tab at the posted index in
/// the full Tabs list, hidden tabs included.
/// </summary>
public delegate void TabIndexChanged(jQuery.WebControls.UI.Tab selectedTab);

namespace jQuery.WebControls.UI
{

    #region Declaracion de enumerados

    /// <summary>
    /// Indica los tipos de acciones para la renderización de los datos TabRenderMode.Accordion o TabRenderMode.Tabs
    /// </summary>
    public enum TabRenderMode
    {
        /// <summary>
        /// Indica que se van a renderulizar los datos utilizando un acordeón
        /// </summary>
        Accordion ,
        
        /// <summary>
        /// Indica que se van a renderulizar los datos utilizando tabulaciones
        /// </summary>
        Tabs
    }

    /// <summary>
    /// Indica los efectos aplicados en las animaciones
    /// </summary>
    public enum AnimationTabs
    {
        /// <summary>
        ///  Indica que no hay efecto
        /// </summary>
        None =0,       
        
        /// <summary>
        /// Indica que el efecto es Toogle
        /// </summary>
        Toogle =1,     
    }
    
    /// <summary>
    /// Indica los efectos aplicados en las animaciones
    /// </summary>
    public enum AnimationAccordion
    {
        /// <summary>
        ///  Indica que no hay efecto
        /// </summary>
        None =0,
        /// <summary>
        ///  Indica que el efecto es "bounceslide"
        /// </summary>
        BounceSlide =1
        
    }

    #endregion
    
    #region Documentación del contol

    [ToolboxData("<{0}:TabControl runat=server></{0}:TabControl>")]
    [Designer(typeof(TabControlDesigner))]
    [DefaultProperty("Tabs")]
    [AspNetHostingPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, Level = System.Web.AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level = System.Web.AspNetHostingPermissionLevel.Minimal)]
    #endregion
    public class TabControl : web.Panel, INamingContainer, IPostBackEventHandler
    {

        /// <summary>
        /// The names reach the script through ToString, so their lower-case spelling matches jQuery
        /// UI's heightStyle option values; renaming a member changes the generated script.
        /// </summary>
        public enum HeightStyles
        {
            /// <summary>
            /// Obtiene la altura del panel mas alto y pone el mismo para todos
            /// </summary>
            auto,
            /// <summary>
            /// Rellena el 100% de la propiedad padre del panel del user control
            /// </summary>
            fill,
            /// <summary>
            /// Obtenien el tamaño mas grande de cada panel y lo establece como el tamaño definido par el UserControl
            /// </summary>
            content
        }

        #region Variables
        /// <summary>
        /// Kept in a plain field, not ViewState, so it returns to auto on each request unless it is
        /// set again, for example from markup.
        /// </summary>
        private HeightStyles vHeighStyle = HeightStyles.auto;
        #endregion

        #region Eventos
        /// <summary>
        /// Whether a handler is attached when the script is built decides if the widget posts back
        /// on activation at all.
        /// </summary>
        public event TabIndexChanged TabControlIndexChanged;

        #endregion

        #region Protected

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The Common check runs only on the first, non-postback request and is skipped in the
            // designer.
            if (!Page.IsPostBack)
            {
                if (!DesignMode)
                    CheckQueryManager();
            }
        }
        #endregion

        #region Propiedades

        private ClientScriptProxy ClientScriptProxy
        {
            get { return ClientScriptProxy.Current; }
        }

        #region TabControl

        [Category("Appearance")]
        [DefaultValue(AnimationAccordion.None)]
        [Description("")]
        public HeightStyles HeightStyle
        {
            get { return vHeighStyle; }
            set 
            { 
                vHeighStyle = value;
            }
        }

        /// <summary>
        /// Obtiene o establece el efecto de animación utilizado al cambiar de secciones en el acordeon
        /// </summary>
        [Category("Appearance")]
        [Description("Solo válido para el tipo de tabulacion Accordion")]
        [DefaultValue(AnimationAccordion.None)]
        public AnimationAccordion EfectoAnimacionAccordeon
        {
            get
            {
                // With nothing stored, the getter adds None to ViewState, so the first read also
                // records the default.
                if (ViewState["eaa"] == null)
                {
                    ViewState.Add("eaa", AnimationAccordion.None);
                }
                return (AnimationAccordion)ViewState["eaa"];
            }
            set { ViewState["eaa"] = value; }
        }

        /// <summary>
        /// Read only by ScriptTabs: Toogle becomes fx: { opacity: 'toogle' }, and None leaves fx
        /// out.
        /// </summary>
        [Category("Appearance")]
        [Description("Solo válido para el tipo de tabulacion Accordion")]
        [DefaultValue(AnimationAccordion.None)]
        public AnimationTabs EfectoAnimationTabs
        {
            get
            {
                if (ViewState["eap"] == null)
                {
                    ViewState.Add("eap", AnimationTabs.None);
                }
                return (AnimationTabs)ViewState["eap"];
            }
            set { ViewState["eap"] = value; }
        }

        [Category("Appearance")]
        [DefaultValue(TabRenderMode.Tabs)]
        [Description("")]
        public TabRenderMode RenderMode
        {
            get
            {
                if (ViewState["tb"] == null)
                {
                    ViewState.Add("tb", TabRenderMode.Tabs);
                }
                return (TabRenderMode)ViewState["tb"]; 
            }
            set
            {
                // A value is stored only when it differs, and CreateChildControls is then called;
                // the getter call here seeds ViewState with Tabs on first use.
                if (RenderMode != value)
                {
                    ViewState["tb"] = value;
                    CreateChildControls();
                }
            }
        }

        private List<Tab> tabs;
        /// <summary>
        /// Obtiene la colección de pestañas
        /// </summary>
        [Category("Data")]
        [Description("Listado de pestañas que se van a mostrar")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<Tab> Tabs
        {
            get
            {
                // Built once from the direct children whose type is exactly Tab, kept in control
                // order; subclasses of Tab and children added after the first read are not in the
                // cached list.
                if (tabs == null)
                {
                    tabs = new List<Tab>();
                    for (int i = 0; i < Controls.Count; i++)
                        if (Controls[i].GetType() == typeof(Tab))
                            tabs.Add(Controls[i] as Tab);
                }
                return tabs;
            }

        }

        /// <summary>
        /// Obtiene o establece el indice de la selección
        /// </summary>
        [Category("Data"), Localizable(true), Bindable(true)]
        [DefaultValue("1")]
        public short SelectedIndex
        {
            get
            {
                // The value starts from ViewState, which is seeded with 0 when empty. A posted
                // hidden-input value overrides it, is saved back, and is lowered by one for each
                // invisible tab before it, because only visible tabs are rendered and the widget
                // counts among those. Example: four tabs, tab 1 hidden, posted 3 gives 3 - 1 = 2,
                // the third visible panel. A non-numeric post makes Int16.Parse throw.
                short _index = 0;
                if (ViewState["sIndex"] == null)
                {
                    ViewState.Add("sIndex", 0);
                }
                else
                {
                    _index = Int16.Parse(ViewState["sIndex"].ToString());
                }

                if (Page.Request.Form[idSelectedIndexHidden] != null)
                {
                    ViewState["sIndex"] = Page.Request.Form[idSelectedIndexHidden].ToString();
                    _index = Int16.Parse(ViewState["sIndex"].ToString());
                    for (int i = 0; i < Tabs.Count; i++)
                    {
                        if (!Tabs[i].Visible && i < Int16.Parse(ViewState["sIndex"].ToString()))
                        {
                            _index--;
                        }
                    }
                }                
                return _index;
            }
            // The stored value is always reparsed through ToString, so a posted string, the seeded
            // int and this short all read back the same way.
            set { ViewState["sIndex"] = value; }
        }

        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Gets or sets if the tabs have the same height getting the greater height for the rest of them if its value is true")]
        [Obsolete("Use the HeightStyle property")]
        public bool AutoHeight
        {
            get
            {
                return vAutoHeight;
            }
            // true maps to auto and false to content, but the getter returns the last value set
            // here, so a later HeightStyle change is not reflected in it.
            set
            {
                HeightStyle = value ? HeightStyles.auto : HeightStyles.content;
                vAutoHeight = value;
            }
        }

        private string IdTabControlClient
        {
            // Id of the widget's outer div, ClientID with an m prefix; for ClientID Tabs1 this is
            // mTabs1, and the hidden input's id and form name become mTabs1SelectedIndex.
            get { return "m" + ClientID; }
        }

        private string idSelectedIndexHidden
        {
            get { return IdTabControlClient + "SelectedIndex"; }
        }

        private string ScriptAccordion()
        {
            // Headers are selected as h3, matching the h3 that RenderAccordion writes per tab.
            // With defaults this yields $('#mTabs1').accordion({ heightStyle: 'auto', header:
            // 'h3', active: 0  });.
            string _script = "$('#" + IdTabControlClient + "').accordion({ heightStyle: '" + HeightStyle.ToString() + "', header: 'h3', active: " + SelectedIndex.ToString() +
                (EfectoAnimacionAccordeon != AnimationAccordion.None ? ", animated: '" + EfectoAnimacionAccordeon.ToString().ToLower() + "'" : "") +
                (TabControlIndexChanged != null ? "," + ScriptPostBackIndexChanged() : "") + "  });";
            return _script;
        }

        private bool vAutoHeight;
        private string ScriptTabs()
        {
            // With defaults this yields $('#mTabs1').tabs({ heightStyle: 'auto', active:0 });.
            string _script = "$('#" + IdTabControlClient + "').tabs({ heightStyle: '" + HeightStyle.ToString() + "', active:" + SelectedIndex.ToString() +
                (EfectoAnimationTabs != AnimationTabs.None ? ", fx: { opacity: '" + EfectoAnimationTabs.ToString().ToLower() + "' }" : "") +
                (TabControlIndexChanged != null ? "," + ScriptPostBackIndexChanged() : "") + " });";
            return _script;
        }

        private string ScriptPostBackIndexChanged()
        {
            // The event argument is not used by RaisePostBackEvent, which reads the hidden input
            // instead.
            return "activate: function(event, ui){var index = ui.index; " + Page.ClientScript.GetPostBackEventReference(this, "'+index+'") + "}";
        }

        private void CreateChildsAccordion()
        {
           
            Controls.Add(new LiteralControl(string.Concat(new object[] { "<div id='", IdTabControlClient, "' style='", this.ControlTabStyle(), "'>" })));
            for (int i = 0; i < Tabs.Count; i++)
            {
                Controls.Add(new LiteralControl(string.Concat(new object[] { "<div><h3><a href='#' onclick=\"$('#", this.idSelectedIndexHidden, "').val(", i, ");\">", Tabs[i].TabTitle, "</a></h3><div>" })));
                Controls.Add(Tabs[i]);
                Controls.Add(new LiteralControl("</div></div>"));
            }
            Controls.Add(new LiteralControl("</div>"));
        }

        private void CreateChildsTabs()
        {
            
            Controls.Add(new LiteralControl(string.Concat(new object[] { "<div id='", IdTabControlClient, "' style='", this.ControlTabStyle(), "'> <ul>" })));

            for (int i = 0; i < Tabs.Count; i++)
            {
                Controls.Add(new LiteralControl(string.Concat(new object[] { "<li><a href='#", IdTabControlClient, "-tab-", i, "' onclick=\"$('#", this.idSelectedIndexHidden, "').val(", i, ");\" title='", Tabs[i].TabTitle, "'>", Tabs[i].TabTitle, "</a></li>" })));
            }
            Controls.Add(new LiteralControl("</ul>"));

            for (int i = 0; i < Tabs.Count; i++)
            {
                Controls.Add(new LiteralControl(string.Concat(new object[] { "<div id='", IdTabControlClient, "-tab-", i, "' style='", this.TabStyle(Tabs[i]), "'>" })));
                Controls.Add(Tabs[i]);
                Controls.Add(new LiteralControl("</div>"));
            }
            Controls.Add(new LiteralControl("</div>"));
        }

        /// <summary>
        /// base.Render is not called, so the panel's own element is not written and child content
        /// appears only through the per-tab RenderControl calls.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // The raw posted value is echoed here, keeping the full-list position that
            // RaisePostBackEvent needs, while the script's active option gets the visible-only
            // SelectedIndex.
            writer.Write("<input type='hidden' id='" + idSelectedIndexHidden + "' name='" + idSelectedIndexHidden + "' value='" + (Page.Request.Form[idSelectedIndexHidden] != null ? Int16.Parse(Page.Request.Form[idSelectedIndexHidden]) : SelectedIndex).ToString() + "' />");
            switch (RenderMode)
            {
                case TabRenderMode.Tabs:
                    // The key includes the widget id, so two TabControls on one page register
                    // separate scripts.
                    ClientScriptProxy.RegisterStartupScript(Page, GetType(), string.Format("tabControl_{0}",IdTabControlClient), ScriptTabs(), true);
                    RenderTabs(writer);
                    break;
                case TabRenderMode.Accordion:
                    ClientScriptProxy.RegisterStartupScript(Page, GetType(), string.Format("tabControl_{0}", IdTabControlClient), ScriptAccordion(), true);
                    RenderAccordion(writer);
                    break;
                default:

                    break;
            }

        }
        /// <summary>
        /// Link hrefs and panel ids share the pattern mTabs1-tab-i, which is how the tabs widget
        /// pairs each header with its panel. i stays the full-list index, so a panel keeps its id
        /// when an earlier tab is hidden.
        /// </summary>
        private void RenderTabs(HtmlTextWriter writer)
        {
            writer.Write("<div id='" + IdTabControlClient + "' style='" + ControlTabStyle() + "'> <ul>");
            for (int i = 0; i < Tabs.Count; i++)
            {
                if (Tabs[i].Visible)
                {
                    writer.Write("<li><a href='#" + IdTabControlClient + "-tab-" + i.ToString() + "' onclick=\"$('#" + idSelectedIndexHidden + "').val(" + i.ToString() + ");\" title='" + Tabs[i].TabTitle + "'>" + Tabs[i].TabTitle + "</a></li>");
                }
            }
            writer.Write("</ul>");
            
            for (int i = 0; i < Tabs.Count; i++)
            {
                if (Tabs[i].Visible)
                {
                    writer.Write("<div id='" + IdTabControlClient + "-tab-" + i.ToString() + "' style='" + TabStyle(Tabs[i]) + "'>");
                    Tabs[i].RenderControl(writer);
                    writer.Write("</div>");
                }
            }
            writer.Write("</div>");
        }
        private void RenderAccordion(HtmlTextWriter writer)
        {
            writer.Write("<div id='" + IdTabControlClient + "' style='" + ControlTabStyle() + "'>");

            for (int i = 0; i < Tabs.Count; i++)
            {
                if (Tabs[i].Visible)
                {
                    writer.Write("<div><h3><a href='#' onclick=\"$('#" + idSelectedIndexHidden + "').val(" + i.ToString() + ");\">" + Tabs[i].TabTitle + "</a></h3><div>");
                    Tabs[i].RenderControl(writer);
                    writer.Write("</div></div>");
                }
            }
            writer.Write("</div>");
        }
        
        /// <summary>
        /// Builds inline CSS for the outer div; overflow: auto is added when either size is set.
        /// Example: Height 300px plus bold gives overflow: auto;height: 300px;font-weight: bold;.
        /// </summary>
        private string ControlTabStyle()
        {
            string _style = "";

            if (!Height.IsEmpty || !Width.IsEmpty)
                _style += "overflow: auto;";
            if (!Height.IsEmpty)
                _style += string.Format("height: {0};", Height.ToString());
            if (!Width.IsEmpty)
                _style += string.Format("width: {0};", Width.ToString());

            if (!Font.Size.IsEmpty)
                _style += string.Format("font-size: {0};", Font.Size.ToString());

            if(Font.Bold.Equals(true))
                _style +=string.Format("font-weight: bold;");

            if(Font.Italic.Equals(true))
                _style +=string.Format("font-style: italic;");

            if (!ForeColor.IsEmpty)
                _style += string.Format("color: {0};", System.Drawing.ColorTranslator.ToHtml(ForeColor));

            return _style;
        }

        /// <summary>
        /// Works like ControlTabStyle per tab, except that height and width shrink by 10 in the
        /// tab's own unit, so 200px becomes 190px and 50% becomes 40%.
        /// </summary>
        private string TabStyle(Tab tab)
        {
            string _style = "";

            if (!tab.Height.IsEmpty)
                _style += (string.Format("height: {0};", new object[] { new web.Unit(tab.Height.Value - 10, tab.Height.Type) }));
            if (!tab.Width.IsEmpty)
                _style += (string.Format("width: {0};", new object[] { new web.Unit(tab.Width.Value - 10.0, tab.Width.Type) }));

            if(!tab.Font.Size.IsEmpty)
                _style += string.Format("font-size: {0};", tab.Font.Size.ToString());
            
            if (tab.Font.Bold.Equals(true))
                _style += string.Format("font-weight: bold;");

            if (tab.Font.Italic.Equals(true))
                _style += string.Format("font-style: italic;");

            if (!tab.ForeColor.IsEmpty)
                _style += string.Format("color: {0};", System.Drawing.ColorTranslator.ToHtml(tab.ForeColor));

            return _style;
        }
        #endregion
        #endregion

        #region Miembros
        private jQueryScriptManager jQueryMngr;
        private jQueryScriptManager jQueryManager
        {
            get
            {
                if (jQueryMngr == null)
                    jQueryMngr = Common.Instance.Get_jQueryScriptManager(Page);
                return jQueryMngr;
            }
        }

        private void CheckQueryManager()
        {
            Common.Instance.CheckJQueryScriptManager(this.Page);
        }
        #endregion

        #region Implemantacion de interfaces
        public void RaisePostBackEvent(string eventArgument)
        {
            // eventArgument is ignored; the Tab is looked up by the posted hidden value in the
            // full list. A missing or non-numeric value makes Int16.Parse throw, and an index past
            // the end throws from the list.
            if (TabControlIndexChanged != null)
            { TabControlIndexChanged(Tabs[Int16.Parse(Page.Request.Form[idSelectedIndexHidden])]); }
        }
        #endregion

    }
}
