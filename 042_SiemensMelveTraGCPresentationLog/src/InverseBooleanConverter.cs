/*
 * Negates a bool in both directions and passes null through unchanged.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    public class InverseBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value == null)
                return null;

            // A non-null value that isn't a bool throws InvalidCastException, which is not caught
            // here.
            bool boolVal = (bool)value;

            return !boolVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            return !((bool)value);
        }

        #endregion
    }
}
