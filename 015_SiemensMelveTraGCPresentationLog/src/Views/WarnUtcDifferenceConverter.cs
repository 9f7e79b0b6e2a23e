/*
 * Turns a bool binding value into a background brush. True gives red, while false, null or any
 * non-bool value gives transparent. Both brushes are created once per converter instance and
 * reused on every call.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;


namespace Siemens.MelveTra.GC.PresentationLogic.Views
{
    public class WarnUtcDifferenceConverter : IValueConverter
    {
        private SolidColorBrush _transparent = new SolidColorBrush(Colors.Transparent);
        private SolidColorBrush _red = new SolidColorBrush(Colors.Red);

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value == null || !(value is bool))
            {
                return _transparent;
            }

            if((bool) value)
            {
                return _red;
            }

            return _transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always throws, so bindings that use this converter must be one-way.
            throw new NotSupportedException();
        }

        #endregion
    }
}
