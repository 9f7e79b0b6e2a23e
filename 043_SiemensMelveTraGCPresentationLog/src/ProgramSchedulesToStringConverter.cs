/*
 * Turns a List of GcProgramSchedule into a comma-separated string of their ids for display. As a
 * markup extension it returns one shared static instance to every XAML use.
 */
using System.Linq;
using System;
using System.Windows.Markup;
using System.Windows.Data;
using System.Collections.Generic;
using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ProgramSchedulesToStringConverter : MarkupExtension, IValueConverter
    {
        public static ProgramSchedulesToStringConverter _converter = new ProgramSchedulesToStringConverter();

        public ProgramSchedulesToStringConverter() : base() { }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _converter;
        }
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            List<GcProgramSchedule> schedules = value as List<GcProgramSchedule>;
            // Null, a value that is not a List, or an empty list gives null instead of an empty
            // string.
            if (schedules == null || schedules.Count() == 0)
            {
                return null;
            }
            // Schedules with ids 1, 4 and 7 give "1, 4, 7".
            string[] intArray = schedules.Select(schedule => schedule.Id.ToString()).ToArray();
            return string.Join(", ", intArray);
        }

        /// <summary>
        /// Conversion works one way only; any value coming back yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
