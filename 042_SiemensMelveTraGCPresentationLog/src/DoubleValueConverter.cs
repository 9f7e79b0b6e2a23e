/*
 * Turns a double or float into display text with a number of decimal places chosen by a keyword in
 * the converter parameter, and parses edited text back into a double. The decimal places for time,
 * temperature, pressure and voltage come from an application settings service resolved from the
 * Unity container when the converter is built. They are reloaded whenever that service raises
 * PropertyChanged, while the other keywords use fixed counts. Convert and ConvertBack both work in
 * the thread's current culture, so formatting and parsing use the same separators. A failure in
 * either direction is passed to the trace and reported to WPF as DependencyProperty.UnsetValue.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;

using Siemens.MelveTra.GC.CommonUtilities;
using Unity;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    // Formats a double with the configured decimal places for display, but still preserves the value by converting it back to a double when the binding is in 'Two Way' mode.
    public class DoubleValueConverter : IValueConverter
    {       
        /// <summary>
        /// Decimal places per quantity. These starting values only hold until the constructor
        /// copies the settings over them, and _commonDefault is never replaced by the settings.
        /// </summary>
        private int _timeDefault = 3;
        private int _tempDefault = 1;
        private int _presDefault = 1;
        private int _voltDefault = 3;
        private int _commonDefault = 3;  // In general configuration tab it is '3' for other parameters; So correspondingly hard coding here.

        /// <summary>
        /// Resolves the settings service from the shared container, so that service must be
        /// registered before XAML creates this converter. Subscribing to PropertyChanged lets the
        /// service's event hold a reference to this instance, which keeps it alive as long as the
        /// service lives.
        /// </summary>
        public DoubleValueConverter()
        {
            Siemens.MelveTra.GC.CommonUtilities.IBaseApplicationSettingsService s = Siemens.MelveTra.GC.CommonUtilities.UnityProvider.Container.Resolve<Siemens.MelveTra.GC.CommonUtilities.IBaseApplicationSettingsService>();
            ApplySettings(s);
            s.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(settings_PropertyChanged);
        }

        private void ApplySettings(Siemens.MelveTra.GC.CommonUtilities.IBaseApplicationSettingsService settings)
        {
            _timeDefault = settings.TimeDisplayDecimalPlace;
            _tempDefault = settings.TemperatureDisplayDecimalPlace;
            _presDefault = settings.PressureDisplayDecimalPlace;
            _voltDefault = settings.VoltageDisplayDecimalPlace;
        }

        /// <summary>
        /// Any property change, whatever its name, reloads all four decimal-place values. A sender
        /// that is not the settings service is ignored.
        /// </summary>
        private void settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is Siemens.MelveTra.GC.CommonUtilities.IBaseApplicationSettingsService)
            {
                Siemens.MelveTra.GC.CommonUtilities.IBaseApplicationSettingsService s = sender as Siemens.MelveTra.GC.CommonUtilities.IBaseApplicationSettingsService;
                ApplySettings(s);
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string returnString = "";
            // The culture passed in by the binding is replaced by the thread's current culture,
            // the same culture that double.TryParse uses in ConvertBack.
            culture = System.Threading.Thread.CurrentThread.CurrentCulture; 
            try
            {
                // A null value skips formatting and yields the empty string.
                if (value != null)
                {
                    double numberValue;
                    if (value is double)
                    {
                        numberValue = (double)value;
                    }
                    else if (value is float)
                    {
                        numberValue = System.Convert.ToDouble(value);
                    }
                    else
                    {
                        // Any other type, for example a boxed int 5, ends up in the catch block
                        // and returns UnsetValue.
                        throw new NotImplementedException();
                    }

                    // With no parameter the general format is used, so 2.5 shows as "2.5" under
                    // en-US.
                    string strformat = "G";
                    if (parameter != null)
                    {
                        // Keyword matching is case-sensitive. A parameter that is not a string
                        // gives null here, which matches no keyword, so its ToString() becomes the
                        // format string in the last branch.
                        string formatType = parameter as string;
                        if (String.Compare(formatType, "TEMPERATURE") == 0)
                        {
                            strformat = TextHelper.GetFormatString(_tempDefault);
                        }
                        else if (String.Compare(formatType, "PRESSURE") == 0)
                        {
                            strformat = TextHelper.GetFormatString(_presDefault);
                        }
                        else if (String.Compare(formatType, "VOLTAGE") == 0)
                        {
                            strformat = TextHelper.GetFormatString(_voltDefault);
                        }
                        else if (String.Compare(formatType, "CURRENT") == 0)
                        {
                            // CURRENT through PERCENT_DETECTORBALANCESIGNAL use fixed decimal
                            // counts that no setting changes.
                            strformat = TextHelper.GetFormatString(1);
                        }
                        else if (String.Compare(formatType, "WATTAGE") == 0)
                        {
                            strformat = TextHelper.GetFormatString(1);
                        }
                        else if (String.Compare(formatType, "GAINVALUE") == 0)
                        {
                            strformat = TextHelper.GetFormatString(0);
                        }
                        else if (String.Compare(formatType, "ANALOGOUTPUT") == 0)
                        {
                            strformat = TextHelper.GetFormatString(3);
                        }
                        else if (String.Compare(formatType, "ANALOGINPUT") == 0)
                        {
                            strformat = TextHelper.GetFormatString(3);
                        }
                        else if (String.Compare(formatType, "MILIVOLT") == 0)
                        {
                            strformat = TextHelper.GetFormatString(1);
                        }
                        else if (String.Compare(formatType, "STATMONSTANDARDDEVIATION") == 0)
                        {
                            strformat = TextHelper.GetFormatString(1);
                        }
                        else if (String.Compare(formatType, "STATMON") == 0)
                        {
                            strformat = TextHelper.GetFormatString(1);
                        }
                        else if (String.Compare(formatType, "PERCENT") == 0)
                        {
                            strformat = TextHelper.GetFormatString(0);
                        }
                        else if (String.Compare(formatType, "PERCENT_DETECTORBALANCESIGNAL") == 0)
                        {
                            strformat = TextHelper.GetFormatString(2);
                        }
                        else if (String.Compare(formatType, "TIME") == 0)
                        {
                            strformat = TextHelper.GetFormatString(_timeDefault);
                        }
                        else if (String.Compare(formatType, "DEFAULT_DECIMALPLACE") == 0)
                        {
                            strformat = TextHelper.GetFormatString(_commonDefault);
                        }
                        else
                        {
                            // Any other parameter is used as a .NET numeric format string as it
                            // stands. For example, ConverterParameter=F2 turns 3.14159 into
                            // "3.14".
                            strformat = parameter.ToString();
                        }
                    }
                    returnString = numberValue.ToString(strformat, culture);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the unsupported-type case above, passes the input value
                // and the exception to the trace. It then returns UnsetValue, so the binding shows
                // its fallback value instead of text.
                var trace = OBJECT.CS3Trace(this);
                trace.Warn(inputValue => value);
                trace.LogException(ex);
                return System.Windows.DependencyProperty.UnsetValue;
            }
            return returnString;
        }

        /// <summary>
        /// Parses the ToString() text of any object. The keyword parameter is ignored here, so
        /// whatever digits the text holds become the new value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double d;
            try
            {
                // Null input and blank text both give null to the source property, so that
                // property has to accept null.
                if (value == null)
                {
                    return null;
                }
                culture = System.Threading.Thread.CurrentThread.CurrentCulture; 
                string s = value.ToString();

                if (string.IsNullOrWhiteSpace(s))
                {
                    return null; // Change has be made this way, you can not set double field to "" i.e., String.Empty
                }
                else if (double.TryParse(s, out d))
                {
                    // Parsing uses the current culture's separators, so under de-DE the text "1,5"
                    // gives 1.5.
                    return d;
                }
                else
                {
                    // Text that can't be parsed, such as "abc", returns UnsetValue, so no value is
                    // written to the source.
                    return System.Windows.DependencyProperty.UnsetValue;
                }
            }
            catch (Exception ex)
            {
               var trace = OBJECT.CS3Trace(this);
               trace.Warn(inputValue => value);
               trace.LogException(ex);
               return System.Windows.DependencyProperty.UnsetValue;
            }
        }
    }
}
