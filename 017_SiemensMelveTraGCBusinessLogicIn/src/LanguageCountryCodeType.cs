/*
 * Language codes: NULL 0 and Unknown 1, then the languages from 2 to 6.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum LanguageCountryCodeType
    {
        NULL = 0,
        Unknown = 1,
        English = 2,
        French = 3,
        Spanish = 4,
        German = 5,
        Chinese = 6,
    }
}
