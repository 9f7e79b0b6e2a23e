/*
 * Converts stored sensor values (seconds, degrees Celsius, kPa, microvolts) to the units and
 * decimal places chosen in the application settings, and converts entered display values back.
 * Each method fetches the settings service from ServiceManager on every call, and when none
 * resolves it returns its input unchanged. The to-display methods round to the configured decimal
 * places (time only when asked), while the reverse methods never round, so precision is lost only
 * on the way to the display. The text helpers map unit enums to short labels and return an empty
 * string for any unit they don't list.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Common
{
    /// <summary>
    /// This class provides helper methods for unit conversion between sensor unit and display unit.
    /// </summary>
    public static class DisplayValueConversion 
    {
        #region Time

        /// <summary>
        /// Rounds by default; same as calling the two-argument overload with true.
        /// </summary>
        public static double SecondsToDisplayTime(double seconds)
        {
            return SecondsToDisplayTime (seconds, true);
        }

        /// <summary>
        /// Example with TimeUnit Minutes and 2 decimal places: 125 s becomes 125 / 60 = 2.08333…,
        /// rounded to 2.08. With Seconds only the rounding applies.
        /// </summary>
        public static double SecondsToDisplayTime (double seconds, bool roundToTimeDisplayDecimalPlace)
        {
            double time = seconds;

            // Looked up on every call rather than cached; a null result, which
            // GetApplicationSettingsService gives when resolution throws, leaves the value neither
            // converted nor rounded.
            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService();
            if (settings != null)
            {
                // Default sensor unit value for time is in Seconds
                if (settings.TimeUnit == TimeUnits.Minutes)
                {
                    time /= 60;
                }

                // When false, the minute value keeps full precision, e.g. 2.08333… stays
                // unrounded.
                if (roundToTimeDisplayDecimalPlace)
                { 
                    // Round to Display decimal place
                    time = Math.Round(time, settings.TimeDisplayDecimalPlace);
                }
            }

            return time;
        }

        /// <summary>
        /// Undoes only the minute conversion and does not round, so 2.08 min gives 124.8 s, not the
        /// original 125 s.
        /// </summary>
        public static double DisplayTimeToSeconds (double displayTime)
        {
            double time = displayTime;

            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService();
            if ((settings != null) && (settings.TimeUnit == TimeUnits.Minutes))
            {
                time *= 60 ;
            }

            return time;
        }

        /// <summary>
        /// Round to Display decimal place for time
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static double RoundToTimeDisplayDecimalPlace(double time)
        {
            // Rounds to TimeDisplayDecimalPlace with no unit change; the input comes back
            // unchanged when no settings service resolves.
            double _time = time;
            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService();
            if (settings != null)
            {
                _time = Math.Round(time, settings.TimeDisplayDecimalPlace);
            }

            return _time;
        }

        #endregion Time

        #region Temperature

        /// <summary>
        /// Example with Fahrenheit and 1 decimal place: 100 °C gives 1.8 × 100 + 32 = 212.0. Unlike
        /// the time conversion, rounding always happens here whenever settings exist.
        /// </summary>
        public static double CelsiusToDisplayTemperature (double celsius)
        {
            double temperature = celsius;

            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService();
            if (settings != null)
            {
                // Default sensor unit value for Temperature is in Celsius
                if (settings.TemperatureUnit == TemperatureUnits.Fahrenheit)
                {
                    temperature = CelsiusToFahrenheit(temperature);
                }

                // Round to Display decimal place
                temperature = Math.Round(temperature, settings.TemperatureDisplayDecimalPlace);
            }

            return temperature;
        }

        /// <summary>
        /// No rounding on the way back; in Fahrenheit mode 212 °F gives (212 − 32) / 1.8 = 100 °C.
        /// </summary>
        public static double DisplayTemperatureToCelsius (double displayTemperature)
        {
            double temperature = displayTemperature;

            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService();
            if ((settings != null) && (settings.TemperatureUnit == TemperatureUnits.Fahrenheit))
            {
                temperature = FahrenheitToCelsius(temperature);
            }
            
            return temperature;
        }

        /// <summary>
        /// Fixed formula F = 1.8 × C + 32, independent of settings; e.g. −40 °C gives −40 °F.
        /// </summary>
        public static double CelsiusToFahrenheit(double celsius)
        {
            double fahrenheit = (1.8 * celsius) + 32;
            return fahrenheit;
        }

        /// <summary>
        /// Exact inverse of CelsiusToFahrenheit; 32 °F gives 0 °C.
        /// </summary>
        public static double FahrenheitToCelsius(double fahrenheit)
        {
            double celsius = (fahrenheit - 32) / 1.8;
            return celsius;
        }

        /// <summary>
        /// Round to Display decimal place for Temperature
        /// </summary>
        /// <param name="temperature"></param>
        /// <returns></returns>
        public static double RoundToTemperatureDisplayDecimalPlace(double temperature)
        {
            double _temp = temperature;
            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService();
            if (settings != null)
            {
                _temp = Math.Round(temperature, settings.TemperatureDisplayDecimalPlace);
            }

            return _temp;
        }

        #endregion Temperature

        #region Unit Name

        /// <summary>
        /// Convert time unit value to Text
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static string TimeUnitToText(TimeUnits unit)
        {
            // Any TimeUnits value not listed below yields an empty string.
            string text = string.Empty;
            switch (unit)
            {
                case TimeUnits.Seconds:
                    text = "sec";
                        break;

                case TimeUnits.Minutes:
                        text = "min";
                        break;
            }

            return text;
        }

        /// <summary>
        /// Convert Temperature unit value to Text
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static string TemperatureUnitToText(TemperatureUnits unit)
        {
            // Any TemperatureUnits value not listed below yields an empty string.
            string text = string.Empty;
            switch (unit)
            {
                case TemperatureUnits.Celsius:
                    text = "°C";
                    break;

                case TemperatureUnits.Fahrenheit:
                    text = "°F";
                    break;
            }

            return text;
        }

        /// <summary>
        /// Convert Pressure unit to text 
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static string PressureUnitToText(PressureUnits unit)
        {
            // Any PressureUnits value not listed below yields an empty string.
            string text = string.Empty;
            switch (unit)
            {
                case PressureUnits.eKgsPerSq_cm:
                    text = "kg/cm²";
                    break;

                case PressureUnits.ePsig:
                    text = "psig";
                    break;

                case PressureUnits.eKPa:
                    text = "kPa";
                    break;

                case PressureUnits.eBar:
                    text = "bar";
                    break;
            }

            return text;
        }

        #endregion Unit Name

        #region Pressure

        /// <summary>
        /// kPa is the stored unit, so a PressureUnits value the switch doesn't match, such as eKPa,
        /// leaves the number unscaled before rounding. Example for bar with 2 places: 250 kPa ×
        /// 0.01 = 2.5.
        /// </summary>
        public static double kPaToDisplayPressure(double kPa)
        {
            double pressure = kPa;

            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService();
            if (settings != null)
            {
                // Default sensor unit value for Pressure is in kPa
                switch (settings.PressureUnit)
                {
                    case PressureUnits.eBar:
                        pressure *= 0.01;
                        break;

                    case PressureUnits.eKgsPerSq_cm:
                        // Factor from kPa to kg/cm²: 98.0665 kPa × 0.010197162 ≈ 1.0.
                        pressure *= 0.010197162;
                        break;

                    case PressureUnits.ePsig:
                        // Factor from kPa to psi: 100 kPa × 0.1450377 ≈ 14.50.
                        pressure *= 0.1450377;
                        break;
                }

                // Round to Display decimal place
                pressure = Math.Round(pressure, settings.PressureDisplayDecimalPlace);
            }

            return pressure;
        }

        /// <summary>
        /// Divides by the same factors that kPaToDisplayPressure multiplies by, so the two stay
        /// consistent, e.g. 2.5 bar / 0.01 = 250 kPa. No rounding is applied.
        /// </summary>
        public static double DisplayPressureTokPa(double displayPressure)
        {
            double pressure = displayPressure;

            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService();
            if (settings != null)
            {
                switch (settings.PressureUnit)
                {
                    case PressureUnits.eBar:
                        pressure /= 0.01;
                        break;

                    case PressureUnits.eKgsPerSq_cm:
                        pressure /= 0.010197162;
                        break;

                    case PressureUnits.ePsig:
                        pressure /= 0.1450377;
                        break;
                }
            }

            return pressure;
        }
        #endregion Pressure

        #region Voltage

        /// <summary>
        /// Example with millivolts and 3 places: 1234567 µV × 0.001 = 1234.567 mV. A VoltageUnits
        /// value other than volts and millivolts leaves microvolts unscaled but still rounds them.
        /// </summary>
        public static double uVToDisplayVoltage(double uV)
        {
            double voltage = uV;

            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService();
            if (settings != null)
            {
                // Default sensor unit value for Voltage is in uV
                switch (settings.VoltageUnit)
                {
                    case VoltageUnits.eVolt:
                        voltage *= 0.000001;
                        break;

                    case VoltageUnits.eMilliVolt:
                        voltage *= 0.001;
                        break;
                }

                // Round to Display decimal place
                voltage = Math.Round(voltage, settings.VoltageDisplayDecimalPlace);
            }

            return voltage;
        }

        /// <summary>
        /// Multiplies by 1e6 or 1e3, the reciprocals of the display factors, so 1234.567 mV gives
        /// 1234567 µV; no rounding.
        /// </summary>
        public static double DisplayVoltageTouV(double displayVoltage)
        {
            double voltage = displayVoltage;

            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService();
            if (settings != null)
            {
                switch (settings.VoltageUnit)
                {
                    case VoltageUnits.eVolt:
                        voltage *= 1000000.0;
                        break;

                    case VoltageUnits.eMilliVolt:
                        voltage *= 1000.0;
                        break;
                }
            }

            return voltage;
        }
        #endregion Voltage

        #region Concentration

        /// <summary>
        /// Round to Display decimal place for Concentration
        /// </summary>
        /// <param name="conc"></param>
        /// <returns></returns>
        public static double RoundToConcentrationDisplayDecimalPlace (double conc)
        {
            // Only rounds; concentrations get no unit conversion here.
            double _conc = conc;
            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService();
            if (settings != null)
            {
                _conc = Math.Round(conc, settings.ConcentrationDisplayDecimalPlace);
            }

            return _conc;
        }
        #endregion Concentration
    }
}
