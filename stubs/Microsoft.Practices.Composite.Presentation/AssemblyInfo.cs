// Replacement for the Prism 2 composite library (Microsoft.Practices.Composite.Presentation): the
// XAML namespace that views use for the RegionManager attached properties.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.codeplex.com/CompositeWPF", "Microsoft.Practices.Composite.Presentation.Regions")]
