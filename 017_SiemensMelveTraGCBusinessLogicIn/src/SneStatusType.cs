/*
 * Sne status codes 0 to 5; OK is 2, not 0.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SneStatusType
    {
        NULL = 0,
        Unknown = 1,
        OK = 2,
        NotInitializedByFirstCommunication = 3,
        Error = 4,
        LostCommunication = 5,
    }
}
