/*
 * Data bits setting. The enum value is 0 or 1, not the bit count.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SerialDataBits
    {
        Seven,
        Eight,
    }
}
