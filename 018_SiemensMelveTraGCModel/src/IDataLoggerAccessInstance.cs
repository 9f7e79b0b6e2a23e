using System;


using Siemens.MelveTra.GC.CommonUtilities;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Gets and sets cycle logging per analyzer, identified by IP address, serial number and name;
    /// a null result means the state is not known.
    /// </summary>
    public interface IDataLoggerAccessInstance : INotifyPropertyChanged
    {
        bool? IsCycleLoggingAll(string IpAddressText, string SerialNumber, string Name);

        void SetCycleLoggingAll(string IpAddressText, string SerialNumber, string Name, bool p);

        bool? IsCycleLoggingReduced(string IpAddressText, string SerialNumber, string Name);

        void SetCycleLoggingReduced(string IpAddressText, string SerialNumber, string Name, bool p);
    }
}
