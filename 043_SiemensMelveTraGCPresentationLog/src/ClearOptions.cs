/*
 * Lists the ways a clear can be applied: None (0), All (1) or by Level (2).
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public enum ClearOptions
    {
        None = 0,
        All = 1,
        Level = 2,
    }
}
