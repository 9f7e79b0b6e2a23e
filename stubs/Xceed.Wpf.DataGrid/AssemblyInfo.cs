// Replacement for Xceed's WPF DataGrid (Xceed.Wpf.DataGrid): the XAML namespace that views use for
// the grid's classes.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]
