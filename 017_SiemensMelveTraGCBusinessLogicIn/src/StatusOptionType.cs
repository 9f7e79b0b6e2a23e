/*
 * Status option codes: HciHStyle 2 or StatusOfMaxBasic 3.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum StatusOptionType
    {
        NULL = 0,
        Unknown = 1,
        HciHStyle = 2,
        StatusOfMaxBasic = 3,
    }
}
