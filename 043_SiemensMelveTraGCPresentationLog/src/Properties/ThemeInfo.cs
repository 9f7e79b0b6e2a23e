using System.Windows;

// The default styles of this assembly's controls (the home screen's buttons) are in
// Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
