/*
 * Declares one record's configuration as get-only properties. Id is a plain int that always holds
 * a value; every other property is a string or a nullable type, so any of them may be null.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcApplication
    {
        int Id { get; }
        string Name { get; }
        bool? EnableAutoclear { get; }
        string FaultDoId { get; }
        string WarningDoId { get; }
        int? CalibrationSequenceId { get; }
        bool? EnableAutoCalibration { get; }
        int? ValidationSequenceId { get; }
        bool? EnableTransmitResult { get; }
        bool? ContinuousCycle { get; }
        int? CycleSynchronization { get; }
        bool? SimClock { get; }
        int? LocalMaster { get; }
        int? RemoteMaster { get; }
        int? RemoteAnalyzerRef { get; }
        int? MasterSlaveDelay { get; }
        int? MasterSlaveCalValWait { get; }
    }
}
