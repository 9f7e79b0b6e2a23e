/*
 * Program database function kinds with explicit codes 0 to 18, where NULL is 0 and Unknown is 1.
 * Several come in on/off pairs, such as EnableDI 3 and DisableDI 4, and EnableProgram 16 and
 * DisableProgram 17.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ProgramDbFunctionType
    {
        NULL = 0,
        Unknown = 1,
        Normalize = 2,
        EnableDI = 3,
        DisableDI = 4,
        ApplicationInService = 5,
        ApplicationOutOffService = 6,
        ShutDown = 7,
        AOsetFromResult = 8,
        IOintoResult = 9,
        PeakOrGroupValueToResult = 10,
        FlameSense = 11,
        FlameLight = 12,
        FlameControlTS101 = 13,
        DIon = 14,
        DIoff = 15,
        EnableProgram = 16,
        DisableProgram = 17,
        TransmitResults = 18,
    }
}
