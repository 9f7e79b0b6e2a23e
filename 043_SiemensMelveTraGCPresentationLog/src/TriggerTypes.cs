/*
 * Names two trigger kinds, TriggerOnOn and TriggerOnOff, with the implicit values 0 and 1.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public enum TriggerTypes
    {
        TriggerOnOn,
        TriggerOnOff
    }
}
