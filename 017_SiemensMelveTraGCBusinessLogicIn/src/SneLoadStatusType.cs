/*
 * Sne load status codes 0 to 9. Complete is 2, the loading and flash steps are 3 to 7, Error is 8
 * and VerifyFileExists is 9.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SneLoadStatusType 
    {
        NULL = 0,
        Unknown = 1,
        Complete = 2,
        OsLoading = 3,
        AppLoading = 4,
        DataLoading = 5,
        ErasingFlash = 6,
        ProgrammingFlash = 7,
        Error = 8,
        VerifyFileExists = 9,
    }
}
