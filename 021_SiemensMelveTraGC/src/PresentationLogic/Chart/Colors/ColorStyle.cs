/*
 * Named colour styles with fixed values: Light 0, Dark 1 and Usa 2.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.Chart.Colors
{
    public enum ColorStyle
    {
        Light = 0,
        Dark = 1,
        Usa = 2
    }
}
