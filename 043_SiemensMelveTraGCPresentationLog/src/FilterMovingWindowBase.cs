/*
 * Sets the time unit of a moving window: Minute (0), Hour (1) or Day (2).
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public enum FilterMovingWindowBase
    {
        Minute = 0,
        Hour = 1,
        Day = 2,
    }
}
