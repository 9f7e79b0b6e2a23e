/*
 * Contract for a change-notifying SimDis peak with identity, retention time and concentration
 * values; both Synchronize overloads report what changed as EChange flags, one of them taking a
 * NamedPeak as source.
 */
using System;
using System.ComponentModel;
namespace Siemens.MelveTra.GC.GcModel.SimDisObjectBase
{
    public interface ISimDisPeak : INotifyPropertyChanged
    {
        bool    Enabled { get; set; }
        int     ID { get; set; }
        string  Name { get; set; }
        double  RetentionTime { get; set; }
        double  KnownConc { get; set; }
        double  MeasuredValue { get; set; }
        EChange Synchronize(bool storeChange);
        EChange Synchronize(NamedPeak np, bool storeChange);
    }
}
