/*
 * Converts a navigation view into a bool that tells whether it is the selected entry for a
 * navigation button. The single-value path compares the view's category with a string parameter
 * naming Home or Analyzer. The multi-value path takes a view, the current application and an
 * application info. It is true only for an Application-category view whose application equals the
 * info's application. A null or mistyped view yields false on both paths.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    public class IsSelectedViewConverter : IValueConverter, IMultiValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            var view = value as INavigationView;
            if (view == null)
            {
                return false;
            }

            // Example: parameter "Home" with a Home-category view gives true, while "Home" with an
            // Analyzer view fails both checks and ends at false.
            if (parameter.Equals("Home")
            &&  view.GetViewCategory() == KnownViewTypes.Home)
            {
                return true;
            }

            if (parameter.Equals("Analyzer") &&
                view.GetViewCategory() == KnownViewTypes.Analyzer)
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The values are read by position as view, current application, application info; a
            // null or mistyped entry returns false.
            var view = values[0] as INavigationView;
            var actualApplication = values[1] as GcApplication;
            var applicationInfo = values[2] as GcApplicationInfo;
            if (view == null || actualApplication == null || applicationInfo == null)
            {
                return false;
            }

            // Equals decides the match, so the bound application must compare equal to the one
            // inside the application info.
            if (view.GetViewCategory() == KnownViewTypes.Application &&
                actualApplication.Equals(applicationInfo.Application))
            {
                return true;
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
                                    object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
