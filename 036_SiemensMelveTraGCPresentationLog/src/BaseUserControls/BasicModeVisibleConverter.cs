using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Visibility follows only the authorised role in the shared window context. PublicRole gives
    /// Visible; every other role gives Collapsed.
    /// </summary>
    public class BasicModeVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            WindowContext ctx = WindowContext.Instance;
            if (ctx.AuthorizedRole == AuthorizationRoles.PublicRole)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
