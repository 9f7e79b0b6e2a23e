namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Globalization;
    using System.Windows.Controls;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// Accepts a whole number from Min to Max (both included).
    /// </summary>
    public class Int32ValidationRule : ValidationRule
    {
        /// <summary>
        /// Min and Max default to the whole int range, so until they are set only the parse step
        /// can reject a value.
        /// </summary>
        public int Min { get; set; } = int.MinValue;

        public int Max { get; set; } = int.MaxValue;

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int number;
            // The value is turned into text with the binding's culture before parsing.
            // NumberStyles.Integer allows a sign and surrounding white space but no group
            // separators or decimals, so "1,000" and "2.5" both fail.
            if (!int.TryParse(System.Convert.ToString(value, cultureInfo), NumberStyles.Integer, cultureInfo, out number))
            {
                return new ValidationResult(false, MessageBuilder.BuildMessage("steMessage_Validation_NotAnInteger", "Please enter a whole number."));
            }

            // If Min is greater than Max, every number fails.
            if (number < Min || number > Max)
            {
                return new ValidationResult(false, MessageBuilder.BuildMessage("steMessage_Validation_OutOfRange", "Please enter a number from {0} to {1}.", Min, Max));
            }

            return ValidationResult.ValidResult;
        }
    }
}
