/*
 * Orders the four limit levels from LowLow (0) up to HighHigh (3), so a larger value lies further
 * toward the high side.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public enum LimitLevel
    {
        LowLow = 0,
        Low = 1,
        High = 2,
        HighHigh = 3,
    }
}
