/*
 * Classifies a digital item as SystemError (0), SystemWarning (1) or UserAlarm (2).
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public enum DigitalTypes
    {
        SystemError = 0,
        SystemWarning = 1,
        UserAlarm = 2,
    }
}
