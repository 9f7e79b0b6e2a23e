/*
 * Holds a read-only list of analyzer entries that starts with one virtual analyzer and grows as
 * analyzers are reported by a network service or added directly. Every change briefly clears
 * IsReadOnly, edits the list and sets it back, so callers outside these methods cannot modify it.
 * New entries are marked Probing and handed to the service's TriggerUpdate. Each addition or
 * removal makes entries sharing the affected serial number evaluate it again. When fetched with a
 * data logger access instance, the list listens for AnalyzerConfigs changes and refreshes every
 * entry's data logger properties.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using System.Collections.Generic;
    using Siemens.MelveTra.GC.CommonUtilities;
    using System.Linq;

    using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
   

   
    [Serializable]
    public class GcAnalyzerInfoList : GcReadOnlyListBase<GcAnalyzerInfoList, GcAnalyzerInfo>, IDisposable
    {
        /// <summary>
        /// Set only by the fetch when a data logger access instance is passed; it stays null
        /// otherwise.
        /// </summary>
        private IDataLoggerAccessInstance _dataloggerAccessInstance;
        internal IDataLoggerAccessInstance DataLoggerAccessInstance => _dataloggerAccessInstance;

        /// <summary>
        /// Looks up the given address in the service's AnalyzerList. If it is found and not yet in
        /// this list, a new entry is added as Probing and a probe is triggered. If it is already
        /// present, the fetched data is copied onto the existing entry. Returns true only when a
        /// new entry was added; an address the service does not list just logs a warning and
        /// returns false.
        /// </summary>
        public bool Update(IGcNetworkService service, AdhAwareAddress ipAddress)
        {
            CS3Trace trace = this.CS3Trace();
            bool newAnalyzerFound = false;
            AnalyzerInfo fetchedAnalyzer = null;

            // The loop does not stop at a match, so if several service entries share the address,
            // the last one is used.
            foreach (AnalyzerInfo item in service.AnalyzerList)
            {
                if (item.IpAddress.Equals(ipAddress))
                {
                    fetchedAnalyzer = item;
                }
            }
            if (fetchedAnalyzer != null)
            {
                var infoById = this.Find(ipAddress);
                if (infoById == null)
                {
                    trace.Info(GetGcAnalyzerInfo => ipAddress);
                    // The list is unlocked only around the Add and locked again before returning.
                    this.IsReadOnly = false;
                    var analyzer = GcAnalyzerInfo.GetGcAnalyzerInfo(fetchedAnalyzer);
                    analyzer.NetworkState = AnalyzerNetworkStates.Probing;
                    this.Add(analyzer);
                    ProbeAnalyzer(service, analyzer.Address);
                    // Runs after Add so the new entry is part of the serial number comparison.
                    this.ValidateUniqueSerialNumber(analyzer);
                    this.IsReadOnly = true;
                    newAnalyzerFound = true;
                }
                else
                {
                    trace.Info(Found => ipAddress);
                    infoById.ApplyAnalyzerInfo(fetchedAnalyzer);
                }
            }
            else
            {
                trace.Warn(NotFound => ipAddress);
            }
            return newAnalyzerFound;
        }

        /// <summary>
        /// Scans the entries in order and returns the first one whose address equals the given one.
        /// It returns null as soon as it meets an entry whose Address is null, without looking at
        /// later entries.
        /// </summary>
        private GcAnalyzerInfo Find(AdhAwareAddress ipAddress)
        {
            foreach (GcAnalyzerInfo info in this)
            {
                if (info.Address == null)
                {
                    return null;
                }
                else if (info.Address.Equals(ipAddress))
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// The add in this liste, if there is no object with the same IP Address
        /// </summary>
        /// <param name="service"></param>
        public bool AddAnalyzerIfMissing(IGcNetworkService service, string name, AdhAwareAddress address, string dbVersion, string serialNumber, DateTime? lastUpdate, bool polling)
        {
            CS3Trace trace = this.CS3Trace();
            bool newAnalyzerFound = false;

            // A null address is logged as an error, and nothing is added or probed.
            if (address == null)
            {
                trace.Error(invalidAddress => "null");
                return newAnalyzerFound;
            }
            else
            {
                // The info is built before the lookup and is discarded if an entry with the same
                // address already exists.
                GcAnalyzerInfo newInfo = GcAnalyzerInfo.BuildAnalyzerInfo(name, address, dbVersion, serialNumber, lastUpdate, polling);

                this.IsReadOnly = false;
                GcAnalyzerInfo fetchedInfo = Find(newInfo.Address);

                // if there is no analyzer with handed by ip present ==> just take it
                if (fetchedInfo == null)
                {
                    this.Add(newInfo);
                    this.ValidateUniqueSerialNumber(newInfo);
                    newInfo.NetworkState = AnalyzerNetworkStates.Probing;
                    ProbeAnalyzer(service, newInfo.Address);
                    fetchedInfo = newInfo;
                    newAnalyzerFound = true;
                }
                else if (service != null)
                {
                    // An existing entry is marked Probing and probed again only when a service is
                    // given; without one it is left unchanged.
                    fetchedInfo.NetworkState = AnalyzerNetworkStates.Probing;
                    ProbeAnalyzer(service, address);
                }

                this.IsReadOnly = true;
            }
            return newAnalyzerFound;
        }

        /// <summary>
        /// Calls EvaluateSerialNumber on every entry whose serial number equals the given one, so
        /// entries sharing a number can re-evaluate it. A null serial number skips the check.
        /// </summary>
        private void ValidateUniqueSerialNumber(GcAnalyzerInfo info)
        {
            if (info.SerialNumber != null)
            {
                var otherAnalyzerWithSameSerialNumberInList = this.Where(p => p.SerialNumber == info.SerialNumber);

                foreach (var analyzer in otherAnalyzerWithSameSerialNumberInList)
                {
                    analyzer.EvaluateSerialNumber();
                }
            }
        }

        /// <summary>
        /// Passes the address to the service as a string; does nothing when the service is null.
        /// </summary>
        public void ProbeAnalyzer(IGcNetworkService service, AdhAwareAddress address)
        {
            if (service != null)
            {
                service.TriggerUpdate(address.ToString());
            }
        }

        /// <summary>
        /// Runs after the removal, so only the entries that remain and share the removed analyzer's
        /// serial number are evaluated again.
        /// </summary>
        public void RemoveAnalyzer(GcAnalyzerInfo info)
        {
            this.IsReadOnly = false;
            this.Remove(info);
            this.ValidateUniqueSerialNumber(info);
            this.IsReadOnly = true;
        }

        private DateTime _lastRefresh = System.DateTime.MinValue;

        private GcAnalyzerInfoList()
        { }

        #region Factory Methods
        /// <summary>
        /// The CSLA data portal calls the DataPortal_Fetch overload that matches the argument.
        /// </summary>
        public static GcAnalyzerInfoList GetGcAnalyzerInfoList(IDataLoggerAccessInstance dataloggerAccessInstance)
        {
            return Csla.DataPortal.Fetch<GcAnalyzerInfoList>(dataloggerAccessInstance);
        }
        #endregion
        #region Data Access
        /// <summary>
        /// A fetch without an argument behaves like a fetch with no data logger instance.
        /// </summary>
        private void DataPortal_Fetch()
        {
            DataPortal_Fetch(null);
        }
        private void DataPortal_Fetch(IDataLoggerAccessInstance dataloggerAccessInstance)
        {
            CS3Trace trace = this.CS3Trace();

            // generate one virtual analyzer
            GcAnalyzerInfo virtualAnalyzer = GcAnalyzerInfo.BuildVirtualAnalyzerInfo();

            // List changed events are suppressed while the initial content is loaded and turned
            // back on at the end.
            this.RaiseListChangedEvents = false;
            this.IsReadOnly = false;
            this.Add(virtualAnalyzer);
            this.IsReadOnly = true;

            if (dataloggerAccessInstance != null)
            {
                _dataloggerAccessInstance = dataloggerAccessInstance;
                // Whenever AnalyzerConfigs changes, each entry re-reads its data logger
                // properties. The handler captures this list, so the data logger instance keeps
                // the list reachable while the subscription exists.
                dataloggerAccessInstance.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(dataloggerAccessInstance.AnalyzerConfigs))
                    {
                        foreach (var info in this)
                        {
                            info.RefreshDataloggerProperties();
                        }
                    }
                };
            }
            this.IsReadOnly = true;
            this.RaiseListChangedEvents = true;

            trace.Info(msg => "End");
        }

        #endregion

        public void Dispose()
        {
        }
    }
}
