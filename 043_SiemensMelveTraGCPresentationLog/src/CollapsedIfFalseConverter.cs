/*
 * Maps a bool binding value to a visibility: true shows the element, false collapses it so it
 * takes no layout space; binding back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class CollapsedIfFalseConverter : IValueConverter
    {

        #region IValueConverter Members


        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value fails this cast and throws.
            var val = (bool)value;

            if (!val)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
