using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    #region TemperatureConverter

    /// <summary>
    /// This class converts temperature c to target unit
    /// </summary>
    public class TemperatureConverter : IMultiValueConverter
    {
        #region Fields

        private DoubleValueConverter doubleValueConverter = new DoubleValueConverter();

        #endregion

        #region Methods

        /// <summary>
        /// This method is used to convert temperature value to target unit
        /// </summary>
        /// <param name="values">degC value and unit </param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns> converted temperature value </returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if ((!ValidInput(values)))
            {
                return null;
            }
            // A direct cast: a non-null values[0] that is not a boxed double throws
            // InvalidCastException here; null passes and becomes an empty nullable.
            double? valueToConvert = (double?)values[0];
            if (!valueToConvert.HasValue)
            {
                return null;
            }
            // values[1] is the source unit and values[2] the target unit; each may be the enum
            // itself or any object whose ToString() is an enum member name.
            UnitsTypeTemperature sourceUnit = ExtractEnumValue(values[1]);
            UnitsTypeTemperature targetUnit = ExtractEnumValue(values[2]);

            double? convertedValue = null;

            // Identical units pass the value through unchanged, so an unpaired combination such as
            // Celsius to DegreeFahrenheitPerMinute falls through every branch below and leaves
            // convertedValue null.
            if (sourceUnit.Equals(targetUnit))
            {
                convertedValue = valueToConvert;
            }
            else
            {
                if (sourceUnit == UnitsTypeTemperature.Celsius && targetUnit == UnitsTypeTemperature.Fahrenheit && valueToConvert.HasValue)
                {
                    convertedValue = UnitConversion.ConvertCelsiusToFahrenheit(valueToConvert.Value);
                }
                if (sourceUnit == UnitsTypeTemperature.Fahrenheit && targetUnit == UnitsTypeTemperature.Celsius && valueToConvert.HasValue)
                {
                    convertedValue = UnitConversion.ConvertFahrenheitToCelsius(valueToConvert.Value);
                }
                // Per-minute and delta units are converted only within their own family; relative
                // pairs use the difference formulas, so a step of 18 relative Fahrenheit becomes
                // 10 relative Celsius, not an absolute reading.
                if ((sourceUnit == UnitsTypeTemperature.DegreeFahrenheitPerMinute && targetUnit == UnitsTypeTemperature.DegreeCelsiusPerMinute) ||
                    (sourceUnit == UnitsTypeTemperature.DeltaDegreeFahrenheit && targetUnit == UnitsTypeTemperature.DeltaDegreeCelsius))
                {
                    if (valueToConvert.HasValue)
                    {
                        convertedValue = UnitConversion.ConvertRelativeFahrenheitToCelsius(valueToConvert.Value);
                    }
                }
                if ((sourceUnit == UnitsTypeTemperature.DegreeCelsiusPerMinute && targetUnit == UnitsTypeTemperature.DegreeFahrenheitPerMinute) ||
                    (sourceUnit == UnitsTypeTemperature.DeltaDegreeCelsius && targetUnit == UnitsTypeTemperature.DeltaDegreeFahrenheit))
                {
                    if (valueToConvert.HasValue)
                    {
                        convertedValue = UnitConversion.ConvertRelativeCelsiusToFahrenheit(valueToConvert.Value);
                    }
                }
            }

            // Formatting is left to DoubleValueConverter, which receives null for unsupported
            // pairs as well as for a missing value.
            var result = doubleValueConverter.Convert(convertedValue, targetType, parameter, culture);

            return result;
        }

        /// <summary>
        /// Turns a bound unit into the enum; a string that names no member makes Enum.Parse throw,
        /// and a null value throws on GetType().
        /// </summary>
        private static UnitsTypeTemperature ExtractEnumValue(object value)
        {
            UnitsTypeTemperature unit = default(UnitsTypeTemperature);
            if (value.GetType() == typeof(UnitsTypeTemperature))
            {
                unit = (UnitsTypeTemperature)value;
            }
            else
            {
                unit = (UnitsTypeTemperature)Enum.Parse(typeof(UnitsTypeTemperature), value.ToString());
            }
            return unit;
        }

        #endregion

        #region Private

        /// <summary>
        /// This method validate input values
        /// </summary>
        /// <param name="values">input values</param>
        /// <returns>true or false</returns>
        private bool ValidInput(object[] values)
        {
            // Exactly three bindings are expected: value, source unit, target unit.
            if (values.Length != 3)
            {
                return false;
            }
            // UnsetValue appears while a binding has not resolved yet; returning null then shows
            // an empty field instead of throwing.
            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue || values[2] == DependencyProperty.UnsetValue)
            {
                return false;
            }
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }


    #endregion

    /// <summary>
    /// This class converts these units to dependend units
    /// Celsius --> DegreeCelsiusPerMinute or DeltaDegreeCelsius
    /// Fahrenheit --> DegreeFahrenheitPerMinute or DeltaDegreeFahrenheit
    /// </summary>
    public class TemperatureDependentUnitConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// This method converts these units to dependend units
        /// Celsius --> DegreeCelsiusPerMinute ("OverTime") or DeltaDegreeCelsius ("Delta")
        /// Fahrenheit --> DegreeFahrenheitPerMinute ("OverTime") or DeltaDegreeFahrenheit ("Delta")
        /// </summary>
        /// <param name="value">UnitsTypeTemperature value</param>
        /// <param name="targetType">Target Type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">CultureInfo</param>
        /// <returns>Modified UnitsTypeTemperature value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Without a matching parameter or unit, the enum default is returned rather than the
            // input unit.
            UnitsTypeTemperature modifiedUnit = default(UnitsTypeTemperature);
            // The parameter has the form "OverTime" or "Delta", optionally followed by
            // "+Localize"; a null parameter throws here.
            string param = parameter.ToString();
            string[] unitType = param.Split(new char[] { '+' });
            switch (unitType[0])
            {
                case "OverTime":
                    {
                        if (UnitsTypeTemperature.Fahrenheit.Equals(value))
                        {
                            modifiedUnit = UnitsTypeTemperature.DegreeFahrenheitPerMinute;
                        }
                        if (UnitsTypeTemperature.Celsius.Equals(value))
                        {
                            modifiedUnit = UnitsTypeTemperature.DegreeCelsiusPerMinute;
                        }
                        break;
                    }

                case "Delta":
                    {
                        if (UnitsTypeTemperature.Fahrenheit.Equals(value))
                        {
                            modifiedUnit = UnitsTypeTemperature.DeltaDegreeFahrenheit;
                        }
                        if (UnitsTypeTemperature.Celsius.Equals(value))
                        {
                            modifiedUnit = UnitsTypeTemperature.DeltaDegreeCelsius;
                        }
                        break;
                    }

            }

            // With "+Localize" the result is a translated display string, so the binding target
            // must accept a string rather than the enum.
            if (unitType.Length > 1 && (unitType[1].Equals("Localize")))
            {
                return EnumValueToStringTranslator.RetrieveTranslatedString(modifiedUnit.GetType(), modifiedUnit.ToString());
            }

            return modifiedUnit;
        }

        /// <summary>
        /// This method is not supported
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">Type</param>
        /// <param name="parameter">Parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>nothing</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

    }
}
