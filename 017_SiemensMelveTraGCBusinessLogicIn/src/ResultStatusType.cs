/*
 * Result status codes: NULL 0, Unknown 1, Ok 2, NotInitialized 3 and Error 4.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ResultStatusType
    {
        NULL = 0,
        Unknown = 1,
        Ok = 2,
        NotInitialized = 3,
        Error = 4,
    }
}
