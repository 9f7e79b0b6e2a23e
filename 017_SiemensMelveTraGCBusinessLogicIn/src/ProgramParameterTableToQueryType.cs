/*
 * Tables a program parameter can query, with explicit codes 0 to 15. DO is 15 and sits last, not
 * beside AI 2 and DI 3. Member order therefore does not fix the codes; the explicit numbers do.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ProgramParameterTableToQueryType
    {
        NULL = 0,
        Unknown = 1,
        AI = 2,
        DI = 3,
        ResultBufferedValue = 4,
        ResultSavedValue = 5,
        ExternResultSavedValue = 6,
        StreamCurrentError = 7,
        StreamCurrentWarning = 8,
        ApplicationCurrentError = 9,
        ApplicationCurrentWarning = 10,
        FlowingStream = 11,
        ApplicationMode = 12,
        ActiveSequenceId = 13,
        NextSequenceId = 14,
        DO = 15,
    }
}
