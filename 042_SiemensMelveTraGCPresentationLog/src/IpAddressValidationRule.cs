namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Globalization;
    using System.Net;
    using System.Windows.Controls;

    /// <summary>
    /// Validation Rule for IP Addresses. Use this one in case you want to check only
    /// this IP address format.
    /// </summary>
    public class IpAddressValidationRule : ValidationRule
    {
        /// <summary>
        /// When overridden in a derived class
        ///  check if the input value is an IP Address.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <param name="cultureInfo">Culture is relevant.</param>
        /// <returns>validation result</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult result = null;
            string text = value as string;
            if (null == text) 
            {
                result = new ValidationResult(false, "No valid input.");
                return result;
            }

            // Split keeps empty sections, so "1..2.3" yields four parts with one empty, and a
            // trailing dot adds a fifth part.
            string[] sections = text.Split(new char[] { '.' });
            if (4 != sections.Length)
            {
                result = new ValidationResult(false, "An IP Address should consist of four parts seperated by a '.'.");
                return result;
            }

            // Counts the sections that parse as a byte, so any section outside 0 to 255, empty or
            // non-numeric leaves the count below four.
            int counter = 0;
            byte knownValue;
            foreach (var number in sections)
            {
                if (byte.TryParse(number, out knownValue)) counter++;
            }

            if (4 != counter)
            {
                result = new ValidationResult(false, "All four parts of an IP Address should be in the range between 0 and 255.");
                return result;
            }

            // The byte checks come first so that inputs IPAddress.TryParse would otherwise accept
            // in short or numeric forms are rejected here.
            IPAddress testAddress;
            var isAddress = IPAddress.TryParse(text, out testAddress);
            if (isAddress)
            {
                // Only reached for a well-formed dotted address; derived rules decide the final
                // result in AdditionalTest.
                result = this.AdditionalTest(result, testAddress);
            }
            else
            {
                result = new ValidationResult(false, "No valid IP Address.");
            }

            return result;
        }

        /// <summary>
        /// Called during the validation. You can override this Validation rule to define
        /// you own rules for IP addresses.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="testAdr">The test address.</param>
        /// <returns>Never null</returns>
        protected virtual ValidationResult AdditionalTest(ValidationResult result, IPAddress testAdr)
        {
            // The incoming result is always null here and is replaced, so overrides must return a
            // new, non-null result.
            result = new ValidationResult(true, null);
            return result;
        }
    }
}
