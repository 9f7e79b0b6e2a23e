/*
 * Marks a code transfer as Export (0) or Import (1), and is visible only inside this assembly.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    internal enum CodeDirectionType
    {
        Export = 0,
        Import = 1,
    }
}
