/*
 * Status stored in a byte. Unknown is 255, the byte maximum, and NULL is 0.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum RemoteAnalyzerStatus : byte
    {
        Unknown = 255,
        NULL = 0,
        OK = 1,
        Error = 2,
    }
}
