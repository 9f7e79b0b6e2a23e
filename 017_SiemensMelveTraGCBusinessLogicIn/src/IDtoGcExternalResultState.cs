/*
 * Gives an external result's last known state; unlike IDtoGcExternalResult, RemoteApplication,
 * RemoteStream and Id are nullable here.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcExternalResultState
    {
        int AnalyzerId { get; }
        int? RemoteApplication { get; }
        int? RemoteStream { get; }
        int? Id { get; }
        string Name { get; }
        ResultStatusType Status { get; }
        System.DateTime? Timestamp { get; }
        double? SavedValue { get; }
    }
}
