/*
 * Parity setting with lowercase members; none 0 is the default.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SerialParity
    {
        none, odd, even
    }
}
