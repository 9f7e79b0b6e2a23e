using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

namespace UiCommon.Converters
{
    /// <summary>
    /// Increment and decrement value with the give value. 
    /// </summary>
    public class ValueIncrementConverter : IValueConverter
    {
        /// <summary>
        /// Increment the value with the given parameter.
        /// default value of parameter is 1
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;
            if (value != null)
            {
                int increment = 1;
                if (parameter != null)
                {
                    // The parameter must be a boxed int. A string parameter from XAML throws here.
                    increment = (int)parameter;
                }

                // This is the same as adding 1 by default, so a 0-based index shows as 1-based.
                // There is no overflow check, and int.MaxValue wraps around.
                result = (int)value + increment;                
            }
            return result;
        }

        /// <summary>
        /// Decremnet the value with the give value.
        /// default value of parameter is 1
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;
            if (value != null)
            {
                int decrement = 1;
                if (parameter != null)
                {
                    decrement = (int)parameter;
                }

                // This reverses Convert with the same parameter, so 1-based input goes back to
                // 0-based.
                result = (int)value - decrement;
            }
            return result;
        }
    }
}
