/*
 * Rule kinds used by IDtoGcStatmonRule, with explicit codes 0 to 5.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum RuleType
    {
        NULL = 0,
        Unknown = 1,
        MeanHigh = 2,
        MeanLow = 3,
        StandardDeviation = 4,
        Limit = 5,
    }
}
