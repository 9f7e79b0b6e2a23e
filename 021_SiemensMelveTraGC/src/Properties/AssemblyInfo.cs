using System.Reflection;

// SharedLocalFileSettingsProvider names the settings folder after this company.
[assembly: AssemblyCompany("DRAVEVIO DALTETEC")]
