/*
 * Result origin kinds: Adh 2, RemoteMaxum 3 and LocalMaxum 4, after NULL and Unknown.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ResultType
    {
        NULL = 0,
        Unknown = 1,
        Adh = 2,
        RemoteMaxum = 3,
        LocalMaxum = 4,
    }
}
