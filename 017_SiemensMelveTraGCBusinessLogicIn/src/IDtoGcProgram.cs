/*
 * Declares a program record read-only, with its code and source as byte arrays and its arguments
 * as strings.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcProgram
    {
        int ApplicationId { get; }
        int Id { get; }
        int Instance { get; }
        /// <summary>
        /// StreamId is a string here, while IDtoGcProgramParameter declares StreamId as an int.
        /// </summary>
        string StreamId { get; }
        string Name { get; }
        string IArgumentList { get; }
        string RArgumentList { get; }
        int? MaxExecutionTime { get; }
        bool? Enable { get; }
        string ProgramFunction { get; }
        ProgramDbFunctionType DbFunction { get; }
        ProgramExecutionType ExecutionType { get; }
        /// <summary>
        /// A get-only property prevents reassignment, not writes into the array it returns.
        /// </summary>
        byte[] ProgramCode { get; }
        byte[] SourceCode { get; }
        ProgramOverrunOptionType OverrunOption { get; }
        int? DebugOption { get; }
        int? ProgramDelay { get; }
        string Formula { get; }
    }
}
