/*
 * Maps a positive boxed int to true, for bindings that only read from their source.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    public class IntegerBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool returnBool = false;
            // Only an exact int counts. Null, zero, negative numbers and other numeric types such
            // as long or short all give false.
            if (value != null && value.GetType() == typeof(int))
            {
                int intValue = (int)value;
                if (intValue > 0)
                    returnBool = true;
            }

            return returnBool;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws for every input, so no binding may write back through this converter.
            throw new NotImplementedException();
        }

        #endregion
    }
}
