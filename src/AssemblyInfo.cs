using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web.UI;

[assembly: AssemblyTitle("jQueryWebControls")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("jQueryWebControls")]
[assembly: AssemblyCopyright("Copyright ©  2019")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("1.8.0.0")]

[assembly: WebResource("jQuery.Resources.jquery_min.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jquery_ui_min.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jqueryuidatepicker_es.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jqueryuidatepicker_en_GB.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jqueryuidatepicker_fr.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jqueryuidatepicker_de.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jqueryuidatepicker_it.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jqueryuidatepicker_nl.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jqueryuidatepicker_pl.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jqueryLoader.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jquerynumberformatter_1_1_2.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jquery_lightbox_0_5.js", "text/javascript")]
[assembly: WebResource("jQuery.Resources.jquery_rocketdock.js", "text/javascript")]
