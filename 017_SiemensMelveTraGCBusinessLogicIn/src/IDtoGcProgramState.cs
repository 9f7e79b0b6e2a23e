/*
 * Gives read-only access to a program instance's status and its nullable timestamp.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcProgramState
    {
        int ApplicationId { get; }
        int Id { get; }
        int Instance { get; }
        ProgramStatusType Status { get; }
        System.DateTime? Timestamp { get; }
    }
}
