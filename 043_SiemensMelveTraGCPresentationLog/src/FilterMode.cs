/*
 * Chooses between a fixed period and a moving window, which take the implicit values 0 and 1.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public enum FilterMode
    {
        FixedPeriod,
        MovingWindow

    }
}
