/*
 * Font weights in steps of 100 from 100 to 900, with 0 as FW_DONTCARE; these are the numbers
 * Windows GDI uses.
 */
namespace Common
{
    public enum FontWeight
    {
        FW_DONTCARE = 0,
        FW_THIN = 100,
        FW_EXTRALIGHT = 200,
        FW_LIGHT = 300,
        FW_NORMAL = 400,
        FW_MEDIUM = 500,
        FW_SEMIBOLD = 600,
        FW_BOLD = 700,
        FW_EXTRABOLD = 800,
        FW_HEAVY = 900

    };
}
