// Stand-in for the views and themes of Xceed's WPF DataGrid (Xceed.Wpf.DataGrid.Views and
// .Views.Surfaces), written from the one caller in this code base, the grid theme of part 038.
// WPF's DataGrid has a single table layout: these classes only carry the names and settings that
// the theme declares (views and surface configurations it targets, the surfaces each shows in the
// 3D card view, its default configurations); they render nothing.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Xceed.Wpf.DataGrid.Views.Surfaces;

namespace Xceed.Wpf.DataGrid.Views
{
    public abstract class ViewBase
    {
    }

    public class TableView : ViewBase
    {
    }

    public class TableflowView : ViewBase
    {
    }

    public class CardView : ViewBase
    {
    }

    public class CompactCardView : ViewBase
    {
    }

    [Flags]
    public enum CardflowView3DSurfaces
    {
        None = 0,
        Image = 1,
        Title = 2,
        Data = 4
    }

    public class CardflowView3D : ViewBase
    {
        public static readonly DependencyProperty SurfacesProperty = DependencyProperty.RegisterAttached(
            "Surfaces", typeof(CardflowView3DSurfaces), typeof(CardflowView3D), new PropertyMetadata(CardflowView3DSurfaces.None));

        /// <summary>The surfaces a configuration shows in this view.</summary>
        public static void SetSurfaces(DependencyObject configuration, CardflowView3DSurfaces value)
        {
            configuration.SetValue(SurfacesProperty, value);
        }

        public static CardflowView3DSurfaces GetSurfaces(DependencyObject configuration)
        {
            return (CardflowView3DSurfaces)configuration.GetValue(SurfacesProperty);
        }
    }

    /// <summary>The views a theme applies to.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class TargetViewAttribute : Attribute
    {
        public TargetViewAttribute(Type viewType)
        {
            ViewType = viewType;
        }

        public Type ViewType { get; private set; }
    }

    public class MultiSurfaceTheme
    {
        public MultiSurfaceTheme()
        {
            DefaultSurfaceConfigurations = new Collection<SurfaceConfiguration>();
        }

        public Collection<SurfaceConfiguration> DefaultSurfaceConfigurations { get; private set; }
    }
}

namespace Xceed.Wpf.DataGrid.Views.Surfaces
{
    public abstract class SurfaceConfiguration : DependencyObject
    {
    }

    public class ImageSurfaceConfiguration : SurfaceConfiguration
    {
    }

    public class TitleSurfaceConfiguration : SurfaceConfiguration
    {
    }

    public class DataSurfaceConfiguration : SurfaceConfiguration
    {
    }

    public class ImageAndTitleSurfaceConfiguration : SurfaceConfiguration
    {
    }

    public class ImageAndDataSurfaceConfiguration : SurfaceConfiguration
    {
    }

    public class TitleAndDataSurfaceConfiguration : SurfaceConfiguration
    {
    }

    public class CompleteSurfaceConfiguration : SurfaceConfiguration
    {
    }

    public class RegionConfiguration
    {
    }

    /// <summary>The surface configurations a theme applies to.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class TargetSurfaceConfigurationAttribute : Attribute
    {
        public TargetSurfaceConfigurationAttribute(Type surfaceConfigurationType)
        {
            SurfaceConfigurationType = surfaceConfigurationType;
        }

        public Type SurfaceConfigurationType { get; private set; }
    }

    /// <summary>The region presenter (by name) that a theme property configures.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TargetRegionPresenterNameAttribute : Attribute
    {
        public TargetRegionPresenterNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
