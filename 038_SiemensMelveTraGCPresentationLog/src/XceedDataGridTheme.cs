/*
 * Supplies a custom Xceed DataGrid multi-surface theme whose constructor registers three default
 * surface configurations for the 3D card-flow view, one each for its Image, Title and Data
 * surfaces, plus three region configuration properties bound by presenter name. A separate one-way
 * converter adds an integer increment to a bound value for display.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.DataGrid.Views.Surfaces;
using Xceed.Wpf.DataGrid.Views;

namespace Siemens.MelveTra.GC.PresentationLogic.XceedDataGridTheme
{
    [TargetView(typeof(TableView))]
    [TargetSurfaceConfiguration(typeof(ImageAndDataSurfaceConfiguration))]
    [TargetView(typeof(CardView))]
    [TargetSurfaceConfiguration(typeof(ImageAndTitleSurfaceConfiguration))]
    [TargetView(typeof(TableflowView))]
    [TargetSurfaceConfiguration(typeof(ImageSurfaceConfiguration))]
    [TargetSurfaceConfiguration(typeof(TitleSurfaceConfiguration))]
    [TargetSurfaceConfiguration(typeof(DataSurfaceConfiguration))]
    [TargetView(typeof(CardflowView3D))]
    [TargetView(typeof(CompactCardView))]
    [TargetSurfaceConfiguration(typeof(TitleAndDataSurfaceConfiguration))]
    [TargetSurfaceConfiguration(typeof(CompleteSurfaceConfiguration))]
    public class MelveTraDataGridTheme : MultiSurfaceTheme
    {
        /// <summary>
        /// Each configuration is built and registered in its own try block with an empty catch, so
        /// a failure while creating or adding one configuration just leaves it out without stopping
        /// the other two.
        /// </summary>
        public MelveTraDataGridTheme()
        {
            try
            {
                SurfaceConfiguration onlyImageConfiguration = new ImageSurfaceConfiguration();
                // SetSurfaces tags the configuration with the card-flow surface it serves before
                // it is added to the collection.
                CardflowView3D.SetSurfaces(onlyImageConfiguration, CardflowView3DSurfaces.Image);
                this.DefaultSurfaceConfigurations.Add(onlyImageConfiguration);
            }
            catch
            {
            }

            try
            {
                SurfaceConfiguration onlyImageAndTitleConfiguration = new ImageAndTitleSurfaceConfiguration();
                // The image-and-title configuration is tagged for the Title surface, and the
                // complete configuration below is tagged for the Data surface.
                CardflowView3D.SetSurfaces(onlyImageAndTitleConfiguration, CardflowView3DSurfaces.Title);
                this.DefaultSurfaceConfigurations.Add(onlyImageAndTitleConfiguration);
            }
            catch
            {
            }

            try
            {
                SurfaceConfiguration configuration = new CompleteSurfaceConfiguration();
                CardflowView3D.SetSurfaces(configuration, CardflowView3DSurfaces.Data);
                this.DefaultSurfaceConfigurations.Add(configuration);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Defines the configuration of the Image region for every unspecified surface. 
        /// </summary>
        [TargetRegionPresenterName("REGION_Image")]
        public RegionConfiguration DefaultImageRegionConfiguration { get; set; }

        /// <summary>
        /// Defines the configuration of the Data region for every unspecified surface. 
        /// </summary>
        [TargetRegionPresenterName("REGION_Data")]
        public RegionConfiguration DefaultDataRegionConfiguration { get; set; }

        /// <summary>
        /// Defines the configuration of the Title region for every unspecified surface. 
        /// </summary>
        [TargetRegionPresenterName("REGION_Title")]
        public RegionConfiguration DefaultTitleRegionConfiguration { get; set; }

    }

    public class ValueIncrementConverter : IValueConverter
    {
        /// <summary>
        /// Returns null for a null value; otherwise adds the parameter (default 1) to the value,
        /// both converted with System.Convert.ToInt32, and turns a sum of zero into null. For
        /// example value 4 gives 5, while value 4 with parameter -4 gives 0 and so null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int? result = null;
            if (value != null)
            {
                int inc = 1;
                if (parameter != null)
                    inc = System.Convert.ToInt32(parameter);
                result = System.Convert.ToInt32(value) + inc;
                if (result == 0)
                    return null;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only forward conversion is supported, so bindings using this converter must not
            // write back.
            throw new NotSupportedException();
        }
    }


}
