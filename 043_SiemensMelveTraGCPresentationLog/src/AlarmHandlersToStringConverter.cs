/*
 * Turns a List of GcAlarmHandler into a comma-separated string of their alarm codes for display.
 * As a markup extension it hands out one shared instance, so XAML can use it inline without
 * declaring a resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Data;
using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class AlarmHandlersToStringConverter : MarkupExtension, IValueConverter
    {
        public static AlarmHandlersToStringConverter _converter = new AlarmHandlersToStringConverter();

        public AlarmHandlersToStringConverter() : base() { }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _converter;
        }
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            List<GcAlarmHandler> handlers = value as List<GcAlarmHandler>;
            // Anything that is not a List<GcAlarmHandler>, or an empty list, yields null rather
            // than an empty string.
            if (handlers == null || handlers.Count() == 0)
            {
                return null;
            }
            // Alarm codes 5 and 12 become "5, 12".
            return string.Join(", ", handlers.Select(alarmHandler => alarmHandler.AlarmCode.ToString()).ToArray());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
