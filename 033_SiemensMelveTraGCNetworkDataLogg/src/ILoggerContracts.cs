/*
 * Defines the WCF wire contracts for a data logger service: three status and info classes
 * serialized as data contracts, a logging-state enum, and three service interfaces for reading
 * logged data, managing configuration, and starting, stopping and querying the logger. The data
 * interface demands a sessionful binding, while the configuration and status interfaces work with
 * or without one.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Net;
using System.Runtime.Serialization;

namespace Siemens.MelveTra.GC.Network.DataLogger.Contracts
{
    [DataContract]
    public class LoggerStatus
    {
        /// <summary>
        /// Nullable, so an absent time travels as nil rather than as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? Timestamp { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public bool IsRunning { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public double DiskFree { get; set; }

        [DataMember]
        public Int64 AvailableFreeSpace { get; set; }
    }

    /// <summary>
    /// Same members as LoggerStatus but a separate contract type, so each serializes under its own
    /// data contract name.
    /// </summary>
    [DataContract]
    public class DataLoggerStatus
    {
        [DataMember]
        public DateTime? Timestamp { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public bool IsRunning { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public double DiskFree { get; set; }

        [DataMember]
        public Int64 AvailableFreeSpace { get; set; }
    }

    [DataContract]
    public class DataLoggingStatusInfo
    {
        [DataMember]
        public IPAddress IpAddress { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public DataLoggingState State { get; set; }
    }

    /// <summary>
    /// Without a DataContract attribute, the enum is serialized by member name. Unknown is 0, the
    /// value an unset State takes.
    /// </summary>
    public enum DataLoggingState
    {
        Unknown,
        NotConfigured,
        Problem,
        Disabled,
        Active
    }

    /// <summary>
    /// Session is Required, so the hosting binding must support sessions. Opening it on a
    /// sessionless binding such as BasicHttpBinding fails.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IDataLoggerDataContract
    {
        
        [OperationContract]
        AlarmDataCollection GetAlarmDataCollection(LoggerDataFilter filter);

        /// <summary>
        /// The default of 100 applies only to callers compiled against this interface, such as a
        /// ChannelFactory proxy. The default value itself is not sent over the wire.
        /// </summary>
        [OperationContract]
        List<CycleData> GetCycles(string sno, int? appId, DateTime logTimeFrom, DateTime logTimeTo, int maxCnt = 100);

        [OperationContract]
        List<CycleData> GetCyclesFollowing(string serialNumber, int? appId, CycleData latest);

        [OperationContract]
        CycleData GetMbd(CycleData cyc);

        [OperationContract]
        ResultDataCollection GetResultDataCollection(LoggerDataFilter filter);

        /// <summary>
        /// As with GetCycles, the default of 1000 exists only for callers compiled against this
        /// interface.
        /// </summary>
        [OperationContract]
        List<ResultData> GetResults(string sno, int appId, int streamId, int resultIndex, DateTime utcFrom, DateTime utcTo, int maxCount = 1000);
    }

    /// <summary>
    /// Allowed lets the contract run on both sessionful and sessionless bindings.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IDataLoggerConfigContract
    {
        [OperationContract]
        List<AnalyzerConfig> GetConfigurations();

        [OperationContract]
        void SetConfigurations(List<AnalyzerConfig> configs);

        [OperationContract]
        DataLoggerConfig GetDataLoggerConfiguration();

        [OperationContract]
        void SetDataLoggerConfiguration(DataLoggerConfig config);

        [OperationContract]
        DataLoggerStatus GetDataLoggerStatus();

        [OperationContract]
        List<DataLoggingStatusInfo> GetConfiguredAnalyzer();
    }

    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IDataLoggerStatusContract
    {
        [OperationContract]
        LoggerStatus GetStatus();

        [OperationContract]
        void Start();

        [OperationContract]
        void Stop();
    }

}
