using System;
using System.Windows.Data;
using System.Globalization;
using Common;

namespace UiCommon.Converters
{
    /// <summary>
    /// Convert Time to DisplayTime
    /// </summary>
    public class DisplayTimeComverter : IValueConverter
    {
        /// <summary>
        /// Convert Time to DisplayTime, while Time has to be in seconds.
        /// </summary>
        /// <param name="value">Time value. It's supposed to be float/double in seconds.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;

            if (value != null)
            {
                Type t = value.GetType();

                // Results are matched to the input type. A float comes back as float and a double
                // as double, and any other type gives null.
                if (t.Equals(typeof(float)))
                {
                    result = (float)DisplayValueConversion.SecondsToDisplayTime((float)value);
                }
                else if (t.Equals(typeof(double)))
                {
                    result = DisplayValueConversion.SecondsToDisplayTime((double)value);
                }
            }
            return result;
        }

        /// <summary>
        /// Convert DisplayTime to Time, while Time has to be in seconds.
        /// </summary>
        /// <param name="value">DisplayTime value. It is supposed to be float/double/String.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;

            if (value != null)
            {
                Type t = value.GetType();

                if (t.Equals(typeof(float)))
                {
                    result = (float)DisplayValueConversion.DisplayTimeToSeconds((float)value);
                }
                else if (t.Equals(typeof(double)))
                {
                    result = DisplayValueConversion.DisplayTimeToSeconds((double)value);
                }
                else if (t.Equals(typeof(string)))
                {
                    double val = 0;
                    // Text that fails to parse gives null. Parsed text is returned only when the
                    // target is float or double, and any other target also gives null.
                    if (double.TryParse(value.ToString(), out val))
                    {
                        val = DisplayValueConversion.DisplayTimeToSeconds(val);

                        if (targetType.Equals(typeof(float)))
                        {
                            result = (float)val;
                        }
                        else if (targetType.Equals(typeof(double)))
                        {
                            result = val;
                        }
                    }
                }
            }
            return result;
        }
    }
}
