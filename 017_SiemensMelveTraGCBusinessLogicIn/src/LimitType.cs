/*
 * Limit kinds; AnalogLimit is the only member, so its value is 0.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum LimitType
    {
        AnalogLimit,
    }
}
