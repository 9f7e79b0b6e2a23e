/*
 * Maps a bound boolean to a background brush for a one-way binding: true gives a faint gray, false
 * gives transparent, and any value that is not a bool gives light pink.
 */
using System.Windows.Data;
using System.Windows.Media;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class BackgroundFromBooleanConverter : IValueConverter
    {
        private static Brush RedBrush = new SolidColorBrush(Colors.LightPink);
        private static Brush TransparentBrush = new SolidColorBrush(Colors.Transparent);
        /// <summary>
        /// Alpha 16 of 255 over black gives a barely visible gray tint on top of whatever lies
        /// beneath.
        /// </summary>
        private static Brush GrayBrush = new SolidColorBrush(Color.FromArgb(16, 0, 0, 0));

        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, an unset value or any other non-bool type all fall here, so a missing or
            // mistyped binding shows pink instead of blending in.
            if (!(value is bool))
            {
                return RedBrush;
            }

            bool v = (bool)value;
            if (v)
            {
                return GrayBrush;
            }
            return TransparentBrush;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }     
}
