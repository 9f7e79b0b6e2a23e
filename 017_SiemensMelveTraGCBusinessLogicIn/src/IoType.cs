/*
 * Where an I/O channel lives, with explicit codes. Unknown is last at 6 rather than at 1.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum IoType
    {
        Null = 0,
        LocalSne = 1,
        LocalCan = 2,
        AdhOptichrom = 3,
        RemoteSneOrCan = 4,
        Dummy = 5,
        Unknown = 6
    }
}
