/*
 * Off, on and pulse operations for a valve, numbered 0 to 2.
 */
namespace Siemens.MelveTra.GC.GcModel
{
    public enum ValveOperation 
    {
        Off      = 0,
        On       = 1,
        Pulse    = 2
    }
}
