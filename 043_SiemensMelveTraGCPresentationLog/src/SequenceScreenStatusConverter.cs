/*
 * A one-way WPF converter that maps short sequence status codes to display text built by
 * MessageBuilder from a resource key and an English text. Null becomes the literal "null",
 * non-string values pass through as their ToString text, and strings that match no known code are
 * returned unchanged after a warning is logged.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class SequenceScreenStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;

            if (value != null)
            {
                // This is the result for every non-null input; the switch below replaces it only
                // for exact, case-sensitive matches, so "C,S" yields the "Curr and Step" message
                // while "c,s" stays "c,s".
                result = value.ToString();

                if (value is string)
                {
                    switch (value.ToString())
                    {
                        case "F":
                            result = MessageBuilder.BuildMessage("steCaption_SequenceScreenStatus_Flowing", "Flowing");
                            break;

                        case "Curr":
                            result = MessageBuilder.BuildMessage("steCaption_SequenceScreenStatus_Curr", "Current");
                            break;

                        case "Step":
                            result = MessageBuilder.BuildMessage("steCaption_SequenceScreenStatus_Step", "Step");
                            break;

                        case "C,S":
                            result = MessageBuilder.BuildMessage("steCaption_SequenceScreenStatus_CS", "Curr and Step");
                            break;

                        case "----":
                            result = MessageBuilder.BuildMessage("steCaption_SequenceScreenStatus_NoStatus", "No Status");
                            break;

                        case "Alwy":
                            result = MessageBuilder.BuildMessage("steCaption_SequenceScreenStatus_Always", "Always");
                            break;

                        case "Once":
                            result = MessageBuilder.BuildMessage("steCaption_SequenceScreenStatus_Once", "Once");
                            break;

                        default:
                            // Only string values reach this, so unknown codes are logged but still
                            // shown raw.
                            this.CS3Trace().Warn(message => $"Couldn't translate SequenceScreenStatus '{value.ToString()}'");
                            break;
                    }
                }
            }
            else
            {
                result = "null";
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // TwoWay bindings that call ConvertBack throw here, so the converter fits one-way
            // bindings only.
            throw new NotImplementedException();
        }
    }
}
