using System;
using System.Windows.Data;
using System.Globalization;

namespace UiCommon.Converters
{
    /// <summary>
    /// Convert between UTC time and local time text.
    /// </summary>
    public class UtcLocalTimeConverter : IValueConverter
    {
        /// <summary>
        /// Convert UTC time to local time text.
        /// </summary>
        /// <param name="value">Time value. It's supposed to be DateTime in UTC.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;

            if (value != null && value.GetType().Equals(typeof(DateTime)))
            {
                DateTime v = (DateTime)value;
                // The UTC value is shown as local time in a fixed sortable form, for example
                // "2000-01-02 03:04:05", whatever the culture.
                result = v.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
            }
            return result;
        }

        /// <summary>
        /// Convert local time text to UTC time text.
        /// </summary>
        /// <param name="value">Local time value. It is supposed to be String.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;

            if (value != null && value.GetType().Equals(typeof(string)))
            {
                DateTime outTime;
                if (DateTime.TryParse(value.ToString(), out outTime))
                {
                    // The result is text, not a DateTime, and it uses the current culture's
                    // default format, not the fixed format used by Convert.
                    result = outTime.ToUniversalTime().ToString();
                }
            }
            return result;
        }
    }
}
