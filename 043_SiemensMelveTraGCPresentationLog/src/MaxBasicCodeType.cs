/*
 * Names the code kinds PCode (0) and SCode (1), and is visible only inside this assembly.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    internal enum MaxBasicCodeType
    {
        PCode = 0,
        SCode = 1,
    }
}
