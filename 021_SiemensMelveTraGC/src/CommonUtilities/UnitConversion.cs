using System;


namespace Siemens.MelveTra.GC.CommonUtilities
{
    ///
    ///<summary class="public" >
    /// This map can be referenced by all units in the analyzer. It contains standard 
    /// unit conversions for temperatures, pressures, etc.
    ///</summary>
    ///
    public class UnitConversion
    {
        #region Enumerations

        ///
        ///<summary>
        /// Enum of all available pressure units in the Smartlab project.
        ///</summary>
        ///<value>kPa psi bar kgcm2 NULL</value>
        ///
        public enum PressureUnit { kPa, psi, bar, kgcm2, NULL };

        #endregion



        #region Constants

        /* SmartLab units */
        /// <summary>
        /// Constant used for the conversion from the kPa to the psi unit.
        /// </summary>
        private const double kPaPsi = 0.145037738;
        /// <summary>
        /// Constant used for the conversion from the kPa to the bar unit.
        /// </summary>
        private const double kPaBar = 0.01;
        /// Constant used for the conversion from the kPa to the kgcm2 unit.
        private const double kPaKgcm2 = 0.0102;
        /// Constant used for the conversion from the psi to the bar unit.
        private const double psiBar = 0.0689475729;
        /// Constant used for the conversion from the psi to the kgcm2 unit.
        private const double psiKgcm2 = 0.0703;
        /// Constant used for the conversion from the kgcm2 to the bar unit.
        private const double kgcm2Bar = 0.98;

        #endregion

        /// <summary>
        /// For example, 100 °C gives 212 °F, and -40 gives -40 on both scales.
        /// </summary>
        static public double ConvertCelsiusToFahrenheit(double val)
        {
            return val * 1.8 + 32.0;
        }

        static public double ConvertFahrenheitToCelsius(double val)
        {
            return (val - 32.0) * 5.0 / 9.0;
        }

        /// <summary>
        /// Use for temperature differences only: there is no 32 offset, so a 10 °C span is 18 °F.
        /// </summary>
        static public double ConvertRelativeCelsiusToFahrenheit(double val)
        {
            return val * 1.8;
        }

        static public double ConvertRelativeFahrenheitToCelsius(double val)
        {
            return val * 5.0 / 9.0;
        }

        ///
        ///<summary>
        /// Converts a pressure value from one pressure unit to another.
        ///</summary>
        ///<param name="val">A double value which represents the amount of unit sourceUnit ( source Unit)</param>
        ///<param name="sourceUnit">Unit of val</param>
        ///<param name="targetUnit">Target unit of the conversion</param>
        ///<returns> A double value which represents the amount of unit target Unit</returns>
        ///
        static public double ConvertPressure(double val, PressureUnit sourceUnit, PressureUnit targetUnit)
        {
            // d2s stays 1 when targetUnit or sourceUnit is NULL, so val is then returned
            // unchanged.
            double d2s = 1; //factor from destination to source
            double result;

            // This compares the nested PressureUnit (kPa = 0), not PressureUnits (eKPa = 4), so
            // casting between the two enums mixes up units.
            if ((int)targetUnit == (int)PressureUnit.kPa)
            {
                switch (sourceUnit)
                {
                    case PressureUnit.kPa:
                        d2s = 1.0;
                        break;
                    case PressureUnit.psi:
                        // These are reciprocals of the kPa factors: 100 psi / 0.145037738 gives
                        // about 689.5 kPa.
                        d2s = 1.0 / kPaPsi;
                        break;
                    case PressureUnit.bar:
                        d2s = 1 / kPaBar;
                        break;
                    case PressureUnit.kgcm2:
                        d2s = 1.0 / kPaKgcm2;
                        break;
                    default:
                        break;
                }
            }

            if (targetUnit == PressureUnit.psi)
            {
                switch (sourceUnit)
                {
                    case PressureUnit.kPa:
                        d2s = kPaPsi;
                        break;
                    case PressureUnit.psi:
                        d2s = 1.0;
                        break;
                    case PressureUnit.bar:
                        // 1 bar gives 1 / 0.0689475729, about 14.504 psi.
                        d2s = 1.0 / psiBar;
                        break;
                    case PressureUnit.kgcm2:
                        d2s = 1.0 / psiKgcm2;
                        break;
                    default:
                        break;
                }
            }

            if (targetUnit == PressureUnit.bar)
            {
                switch (sourceUnit)
                {
                    case PressureUnit.kPa:
                        d2s = kPaBar;
                        break;
                    case PressureUnit.psi:
                        d2s = psiBar;
                        break;
                    case PressureUnit.bar:
                        d2s = 1.0;
                        break;
                    case PressureUnit.kgcm2:
                        // 1 kgcm2 gives 0.98 bar.
                        d2s = kgcm2Bar;
                        break;
                    default:
                        break;
                }
            }

            if (targetUnit == PressureUnit.kgcm2)
            {
                switch (sourceUnit)
                {
                    case PressureUnit.kPa:
                        d2s = kPaKgcm2;
                        break;
                    case PressureUnit.psi:
                        d2s = psiKgcm2;
                        break;
                    case PressureUnit.bar:
                        d2s = 1.0 / kgcm2Bar;
                        break;
                    case PressureUnit.kgcm2:
                        d2s = 1.0;
                        break;
                    default:
                        break;
                }
            }
            // Every conversion is a single factor with no offset, so 0 stays 0 in any unit.
            result = val * d2s;
            return result;
        }
    }
}
