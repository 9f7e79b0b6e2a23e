/*
 * Gives one program parameter read-only; Value is a string, and IdInQueriedTable is nullable
 * beside the TableToQuery enum.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcProgramParameter
    {
        int ApplicationId { get; }
        int StreamId { get; }
        int Id { get; }
        string Name { get; }
        string Value { get; }
        int? IdInQueriedTable { get; }
        ProgramParameterTableToQueryType TableToQuery { get; }
    }
}
