/*
 * Run or hold codes: Run 2 and Hold 3, after Null 0 and Unknown 1.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum RunHoldType
    {
        Null = 0,
        Unknown = 1,
        Run = 2,
        Hold = 3,
    }
}
