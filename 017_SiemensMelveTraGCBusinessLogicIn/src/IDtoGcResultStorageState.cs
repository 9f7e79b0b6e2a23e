/*
 * Gives one stored result read-only; CycleRuntime is a plain DateTime that always holds a value,
 * unlike the nullable cycle times in the other result interfaces.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcResultStorageState
    {
        int ApplicationId { get; }
        System.DateTime CycleRuntime { get; }
        int Id { get; }
        int? Channel { get; }
        ResultStorageType ResultType { get; }
        int? StreamId { get; }
        int? MethodId { get; }
        int? ProgramId { get; }
        string Name { get; }
        string ValueUnits { get; }
        double? SavedValue { get; }
        double? BufferedValue { get; }
    }
}
