/*
 * Syscon hardware revisions: Syscon1 is 0 and Syscon2 is 1.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SysconHardwareRevision
    {
        Syscon1,
        Syscon2,
    }
}
