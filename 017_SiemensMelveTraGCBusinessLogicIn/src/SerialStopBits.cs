/*
 * Stop bits setting. The value is 0 for One and 1 for Two, not the count.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SerialStopBits
    {
        One,
        Two
    }
}
