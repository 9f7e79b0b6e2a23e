/*
 * Declares an external result's configuration as get-only properties, mostly nullable ids grouped
 * as application, stream and reference sets.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcExternalResult
    {
        /// <summary>
        /// ApplicationId, StreamId and ResultId are nullable, while AnalyzerId, RemoteApplication,
        /// RemoteStream and Id are plain ints that always hold a value.
        /// </summary>
        int? ApplicationId { get; }
        int? StreamId { get; }
        int? ResultId { get; }
        int AnalyzerId { get; }
        int RemoteApplication { get; }
        int RemoteStream { get; }
        int Id { get; }
        string Name { get; }
        ResultType Type { get; }
        int? LimitApplication { get; }
        int? LimitReference { get; }
        int? AdhReference { get; }
        int? ScanRate { get; }
        int? LinkedApplication { get; }
        int? LinkedStream { get; }
        int? LinkedReference { get; }
        int? ResultApplication { get; }
        int? ResultStream { get; }
        int? ResultReference { get; }
    }
}
