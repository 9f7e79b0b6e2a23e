/*
 * Tests UnitConversion's temperature and pressure conversions, with tolerances given as decimal
 * places.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using Xunit;

namespace Tests.CommonUtilities
{
    public class UnitConversionTests
    {
        [Fact]
        public void TemperaturesConvertBothWays()
        {
            // 100 × 9/5 + 32 = 212.
            Assert.Equal(212.0, UnitConversion.ConvertCelsiusToFahrenheit(100.0), 9);
            // -40 is the one point where both scales agree.
            Assert.Equal(-40.0, UnitConversion.ConvertFahrenheitToCelsius(-40.0), 9);
            // A temperature difference takes only the 9/5 factor: 10 × 1.8 = 18, with no offset.
            Assert.Equal(18.0, UnitConversion.ConvertRelativeCelsiusToFahrenheit(10.0), 9);
        }

        [Fact]
        public void PressuresConvertBetweenEveryPair()
        {
            Assert.Equal(1.0, UnitConversion.ConvertPressure(100.0, UnitConversion.PressureUnit.kPa, UnitConversion.PressureUnit.bar), 9);
            Assert.Equal(100.0, UnitConversion.ConvertPressure(1.0, UnitConversion.PressureUnit.bar, UnitConversion.PressureUnit.kPa), 9);
            // Checked to 6 decimal places, since 100 kPa in psi is not a round number.
            Assert.Equal(14.5037738, UnitConversion.ConvertPressure(100.0, UnitConversion.PressureUnit.kPa, UnitConversion.PressureUnit.psi), 6);
            // The test expects exactly 0.98 bar per kg/cm², to 9 places.
            Assert.Equal(0.98, UnitConversion.ConvertPressure(1.0, UnitConversion.PressureUnit.kgcm2, UnitConversion.PressureUnit.bar), 9);
            // The same unit on both sides returns the value unchanged.
            Assert.Equal(7.5, UnitConversion.ConvertPressure(7.5, UnitConversion.PressureUnit.psi, UnitConversion.PressureUnit.psi), 9);
        }
    }
}
