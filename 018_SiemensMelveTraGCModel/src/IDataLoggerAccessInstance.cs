/*
 * Declares a change-notifying contract that reads and sets two cycle-logging flags, all and
 * reduced, on an analyzer picked by IP address text, serial number and name.
 */
using System;
using System.Collections.Generic;


using Siemens.MelveTra.GC.CommonUtilities;
using System.ComponentModel;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;

namespace Siemens.MelveTra.GC.Model
{
    public interface IDataLoggerAccessInstance : INotifyPropertyChanged
    {
        /// <summary>
        /// The nullable return lets an implementation answer with no value rather than true or
        /// false.
        /// </summary>
        bool? IsCycleLoggingAll(string IpAddressText, string SerialNumber, string Name);

        void SetCycleLoggingAll(string IpAddressText, string SerialNumber, string Name, bool p);

        bool? IsCycleLoggingReduced(string IpAddressText, string SerialNumber, string Name);

        void SetCycleLoggingReduced(string IpAddressText, string SerialNumber, string Name, bool p);

        /// <summary>
        /// Exposes the analyzer configurations known to the implementation.
        /// </summary>
        List<AnalyzerConfig> AnalyzerConfigs { get; }
    }
}
