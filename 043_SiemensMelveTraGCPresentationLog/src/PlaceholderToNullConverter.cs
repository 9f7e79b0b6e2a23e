using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Converts null to <c>GcDigitalOutput.Placeholder</c> value when binding
    /// from the View VM and reverts this conversion when binding from VM to
    /// View. 
    /// The convertion is done by the VM.
    /// </summary>
    public class PlaceholderToNullConverter : MarkupExtension, IValueConverter
    {
        public PlaceholderToNullConverter()
            : base()
        { }

        /// <summary>
        /// ProvideValue always returns this one instance, so every XAML use shares it; the
        /// converter keeps no state.
        /// </summary>
        public static PlaceholderToNullConverter _converter = new PlaceholderToNullConverter();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _converter;
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The VM already puts the placeholder in the list, so values pass through unchanged
            // toward the view.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var valve = value as Model.GcDigitalOutput;
            // Any output with Id 0 is written back as null, so choosing it clears the valve
            // assignment.
            if ((valve != null) && (valve.Id == 0))
            {
                return null;
            }

            return value;
        }
        #endregion
    }
}
