/*
 * Where a result value comes from, with explicit codes 0 to 9. Undefined 9 is a separate code from
 * NULL 0 and Unknown 1.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ResultStorageType
    {
        NULL = 0,
        Unknown = 1,
        EzchromPeakOrGroup = 2,
        CalculatedFromADbFunction = 3,
        CalculatedFromAFormula = 4,
        CalculatedFromAMaxBasicProgram = 5,
        AnalogInputAverage = 6,
        FromTheExternalResultTable = 7,
        SlaveApplicationResultFromAMergeOperation = 8,
        Undefined = 9,
    }
}
