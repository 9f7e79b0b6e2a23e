/*
 * Temperature units, including per-minute rate and delta units, with implicit codes from Null 0 to
 * DeltaDegreeFahrenheit 7.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum UnitsTypeTemperature
    {
        Null,
        Unknown,
        Celsius,
        Fahrenheit,
        DegreeCelsiusPerMinute,
        DegreeFahrenheitPerMinute,
        DeltaDegreeCelsius,
        DeltaDegreeFahrenheit
    }
}
