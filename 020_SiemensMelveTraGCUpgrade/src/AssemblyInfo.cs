using System.Windows;
using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("GC_Upgrade")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("DRAVEVIO DALTETEC")]
[assembly: AssemblyProduct("GC_Upgrade")]
[assembly: AssemblyCopyright("Copyright ® 2014")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.  If you need to access a type in this assembly from
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]


//The ThemeInfo attribute describes where any theme specific and generic resource dictionaries can be found.
//1st parameter: where theme specific resource dictionaries are located
//(used if a resource is not found in the page, 
// or application resource dictionaries)

//2nd parameter: where the generic resource dictionary is located
//(used if a resource is not found in the page, 
// app, or any theme specific resource dictionaries)
// Note: PA resource dictionaries are defined as external resources,
// so they are not foreseen in the previous two attributes.

[assembly: ThemeInfo(
	ResourceDictionaryLocation.None, //default theme specific resource dictionary
	ResourceDictionaryLocation.SourceAssembly //generic dictionary
)]
[assembly: AssemblyVersion("5.20.15.407")]
[assembly: AssemblyFileVersion("5.20.15.407")]
