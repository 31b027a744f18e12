using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("jQueryWebControls")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("jQueryWebControls")]
[assembly: AssemblyCopyright("Copyright ©  2019")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("1.8.0.0")]
