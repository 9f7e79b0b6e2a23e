/*
 * Sne load options: TFTP, OS or application, with codes 2 to 4.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SneLoadOptionType
    {
        NULL = 0,
        Unknown = 1,
        TftpLoadOption = 2,
        OsLoad = 3,
        AppLoad = 4,
    }
}
