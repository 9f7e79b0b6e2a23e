/*
 * How a value is captured: stored at end of cycle (code 2), or scanned at 5, 10, 15, 30 or 60
 * second intervals (codes 3 to 7).
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ScanOptionType
    {
        NULL = 0,
        Unknown = 1,
        StoredAtEndOfCycle = 2,
        Scanned05AtSecondInterval = 3,
        Scanned10AtSecondInterval = 4,
        Scanned15AtSecondInterval = 5,
        Scanned30AtSecondInterval = 6,
        Scanned60AtSecondInterval = 7,
    }
}
