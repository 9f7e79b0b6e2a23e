/*
 * Keeps one ApplicationContext per WPF application in Application.Current.Properties. The context
 * holds the dynamic configuration and an AnalyzerListHandler, and routes analyzer-list calls
 * through it. The handler loads the analyzer list from the data logger and merges in the entries
 * stored in KnownAnalyzers.xml. When the application enables the embedded monitor, it also starts
 * a network service and adds the analyzers that service knows. After that, status updates are
 * applied on the UI thread, and changes are written back to the file. Edits made to the file
 * itself are diffed by IP address against an in-memory baseline and applied to the list.
 * InitBaseModule and InitAnalyzerInfoList must run first: until then AnalyzerInfoList is null and
 * the add and remove calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Threading;
using Unity;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.LocalDataAccess.LocalSettings;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using Siemens.MelveTra.GC.Network.AnalyzerStatusMonitor;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Common storage for various RANDOM! and possibly inter-model application data.
    /// </summary>
    public class ApplicationContext : IDisposable
    {
        /// <summary>
        /// Key under which the single instance is stored in Application.Current.Properties;
        /// Instance both tests and reads this key, so they must agree.
        /// </summary>
        public const string APPLICATION_CONTEXT = "ApplicationContext";
        /// <summary>
        /// Set from DynamicConfiguration.Instance by InitBaseModule and saved by Dispose.
        /// </summary>
        private DynamicConfiguration _dynamicConfiguration;
        /// <summary>
        /// Null until InitAnalyzerInfoList and again after Dispose; every public member checks for
        /// null, so calls made in those periods are ignored.
        /// </summary>
        private AnalyzerListHandler _analyzerListHandler;

        /// <summary>
        /// Disposes any earlier handler before creating a new one, so the old handler saves its
        /// list and detaches from the file and the service. Without this, two handlers would both
        /// react to file changes and status updates.
        /// </summary>
        internal void InitAnalyzerInfoList()
        {
            if (_analyzerListHandler != null)
            {
                _analyzerListHandler.Dispose();
            }
            _analyzerListHandler = new AnalyzerListHandler();
            _analyzerListHandler.InitAnalyzerInfoList();
        }

        /// <summary>
        /// Null before InitAnalyzerInfoList and after Dispose, so callers must check the result.
        /// </summary>
        public GcAnalyzerInfoList AnalyzerInfoList
        {
            get
            {
                if (_analyzerListHandler == null)
                {
                    return null;
                }
                return _analyzerListHandler.AnalyzerInfoList;
            }
        }

        /// <summary>
        /// Passes suppressSave false, so a newly added entry is written to the known-analyzers file
        /// at once, provided the handler has a network service.
        /// </summary>
        public void AddAnalyzerInfo(AdhAwareAddress addr)
        {
            if (_analyzerListHandler == null)
            {
                return;
            }
            _analyzerListHandler.AddAnalyzerInfo(addr, false);
        }

        /// <summary>
        /// Loopback entries are never removed. An info whose Address is null passes this check and
        /// goes on to the handler.
        /// </summary>
        public void RemoveAnalyzerInfo(GcAnalyzerInfo info)
        {
            if (_analyzerListHandler == null || (info.Address != null && info.Address.IsLoopback))
            {
                return;
            }
            _analyzerListHandler.RemoveAnalyzerInfo(info, false);
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain a context.
        /// </summary>
        private ApplicationContext() { }

        internal void InitBaseModule()
        {            
            _dynamicConfiguration = DynamicConfiguration.Instance;
            // ExternallyControlledLifetimeManager leaves disposal of the configuration to this
            // class rather than to the Unity container; Dispose saves it.
            UnityProvider.Container.RegisterInstance(_dynamicConfiguration, new Unity.Lifetime.ExternallyControlledLifetimeManager());
        }

        private Process localDatabaseProcess;

        public Process LocalDatabaseProcess
        {
            get { return localDatabaseProcess; }
            set { localDatabaseProcess = value; }
        }

        /// <summary>
        /// True as soon as LocalDatabaseProcess has been set to a non-null process.
        /// </summary>
        public bool IsHostingLocalDatabase
        {
            get 
            {
                return !(localDatabaseProcess == null);
            }
        }

        /// <summary>
        /// Disposes the handler first, which saves the analyzer list, and then saves the
        /// configuration. Afterwards AnalyzerInfoList is null again until InitAnalyzerInfoList
        /// runs.
        /// </summary>
        public void Dispose()
        {
            if (_analyzerListHandler != null)
            {
                _analyzerListHandler.Dispose();
                _analyzerListHandler = null;
            }
            if (_dynamicConfiguration != null)
            {
                _dynamicConfiguration.Save();
            }
            _dynamicConfiguration = null;

        }

        /// <summary>
        /// Created lazily on the first read while Application.Current exists; later reads return
        /// the same stored object. With no current application, it returns null.
        /// </summary>
        public static ApplicationContext Instance
        {
            get
            {
                if (Application.Current != null)
                {
                    if (!Application.Current.Properties.Contains(APPLICATION_CONTEXT))
                    {
                        Application.Current.Properties[APPLICATION_CONTEXT] = new ApplicationContext();
                    }
                    return Application.Current.Properties[APPLICATION_CONTEXT] as ApplicationContext;
                }
                return null;
            }
        }

        /// <summary>
        /// Forwards to the handler, and does nothing before initialization.
        /// </summary>
        public void EvalNetworkStates()
        {
            if (_analyzerListHandler != null)
            {
                _analyzerListHandler.EvalNetworkStates();
            }
        }
    }

    /// <summary>
    /// Synchronizes the GcAnalyzerInfoList with KnownAnalyzers.xml in both directions and feeds
    /// network status updates into it.
    /// </summary>
    public class AnalyzerListHandler
    {
        /// <summary>
        /// Baseline of the file contents. The PropertyChanged handler diffs the new data against it
        /// and then edits it to match.
        /// </summary>
        public ObservableCollection<KnownAnalyzer> KnownAnalyzers { get; set; }
        /// <summary>
        /// File wrapper for KnownAnalyzers.xml. MergeWithKnownAnalyzer replaces it, and Dispose
        /// detaches from it.
        /// </summary>
        FileContent<ObservableCollection<KnownAnalyzer>> KNOWNANALYZERS;

        #region KnownAnalyzerFile

        /// <summary>
        /// Detaches from any previous wrapper so its events no longer reach this handler, then
        /// reads the file into the baseline. Each entry not yet in the list whose IP text parses is
        /// added. _service is still null here when this is called from InitAnalyzerInfoList.
        /// </summary>
        private void MergeWithKnownAnalyzer()
        {
            var trace = this.CS3Trace();
            trace.Info();

            if (KNOWNANALYZERS != null)
            {
                KNOWNANALYZERS.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(KNOWNANALYZERS_PropertyChanged);
                KNOWNANALYZERS = null;
            }
            KNOWNANALYZERS = new FileContent<ObservableCollection<KnownAnalyzer>>(GCP.CommonDataPath("KnownAnalyzers.xml"));
            KnownAnalyzers = KNOWNANALYZERS.Read();

            foreach (KnownAnalyzer ka in KnownAnalyzers)
            {
                // A match needs both the serial number and the IP text. An entry with a known IP
                // but a different serial number is therefore handed to AddAnalyzerIfMissing, which
                // decides whether to add it.
                GcAnalyzerInfo gai = AnalyzerInfoList.FirstOrDefault(p => p.SerialNumber == ka.SNO && p.IpAddressText == ka.IPAddress);
                AdhAwareAddress addr;
                if (gai == null && AdhAwareAddress.TryParse(ka.IPAddress, out addr))
                {
                    AnalyzerInfoList.AddAnalyzerIfMissing(_service, ka.Name, addr, ka.Version, ka.SNO, ka.LastUpdate, ka.Polling);
                }
            }

            // Subscribing only after the merge means the first diff runs against the baseline just
            // read.
            KNOWNANALYZERS.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(KNOWNANALYZERS_PropertyChanged);
        }

        /// <summary>
        /// When the knownAnalyzerList has changed, the AnalyzerInfoList in ApplicationContext must
        /// be changed and the old AnalyzerInfoList has to be saved such that the next change is applied
        /// against a valid baseline.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void KNOWNANALYZERS_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var trace = this.CS3Trace();
            trace.Info(KnownAnalyzerListChanged => KNOWNANALYZERS.CurrentData.Count());
            // Worked example: baseline IPs A and B, new file data A and C. Here toDelete is B and
            // toAdd is C. A stays untouched even if its name changed, because the comparer looks
            // only at the IP.
            try
            {
                // changed contents
                ObservableCollection<KnownAnalyzer> newSet = KNOWNANALYZERS.CurrentData;
                // the old contents, without deleted or added entries
                List<KnownAnalyzer> toDelete = KnownAnalyzers.Except(newSet, KnownAnalyzerEqualityComparer.Instance).ToList();
                // those which were added
                List<KnownAnalyzer> toAdd = newSet.Except(KnownAnalyzers, KnownAnalyzerEqualityComparer.Instance).ToList();
                /* Processing the changes */
                /* (1) delete from local knowledge about the analyzers, KnownAnalyzer objects,
                 *     and also from ApplicationContext.AnalyzerInfoList
                 * (2) add what is new from the knownlist to those analyzers managed by app context.
                 *       (Add to AnalyzerInfoList, after that, and afterwards store as KnownAnalyzer)
                 */
                foreach (KnownAnalyzer ka in toDelete)
                {
                    // deletion from the client-known list of KnownLists
                    // result: KnownAnalyer list without that element
                    KnownAnalyzers.Remove(ka); // we already have got the new ones from the property changed event => newSet

                    // Lookup is by IP text alone, unlike the merge, which also compares serial
                    // numbers. Removal suppresses the save and addition calls AddAnalyzerIfMissing
                    // directly, so this handler writes nothing back to the file.
                    GcAnalyzerInfo gai = AnalyzerInfoList.FirstOrDefault(p => p.IpAddressText == ka.IPAddress);
                    if (gai != null)
                    {
                        // local deletion (updates relevant properties of the GcAnalyzerInfo affected, and saves)
                        RemoveAnalyzerInfo(gai, true); 
                    }
                }

                // An added entry whose IP is already in the list, or whose IP does not parse,
                // updates the baseline only.
                foreach (KnownAnalyzer ka in toAdd)
                {
                    // local addition of a KnownAnalyzer 
                    KnownAnalyzers.Add(ka);

                    // local addition of an AnalyzerInfo object
                    GcAnalyzerInfo gai = AnalyzerInfoList.FirstOrDefault(p => p.IpAddressText == ka.IPAddress);
                    AdhAwareAddress addr;
                    if (gai == null && AdhAwareAddress.TryParse(ka.IPAddress, out addr))
                    {
                        // updates relevant properties of the GcAnalyzerInfo affected, and saves
                        AnalyzerInfoList.AddAnalyzerIfMissing(_service, ka.Name, addr, ka.Version, ka.SNO, ka.LastUpdate, ka.Polling); // ipaddress because AdhAware address may change db address in future!
                    }
                }
            }
            catch(Exception exc)
            {
                // Any exception is printed to the console and swallowed. The baseline may then
                // hold part of the changes.
                Console.WriteLine(exc.Message);
            }
        }
        #endregion KnownAnalyzerFile

        /// <summary>
        /// Runs only once per handler: a second call returns at once. The file merge runs before
        /// the monitor starts, so file entries are added while _service is still null.
        /// </summary>
        public void InitAnalyzerInfoList()
        {
            if (_analyzerInfoList != null)
            {
                return;
            }

            _analyzerInfoList = GcAnalyzerInfoList.GetGcAnalyzerInfoList(DataloggerAccess.Instance);

            MergeWithKnownAnalyzer();
            if (IsNetworkMonitorConfigured)
            {
                StartNetworkMonitor();
            }
        }

        /// <summary>
        /// Replaces any earlier service and its handler subscription. It then collects the distinct
        /// addresses from the current list and from the service's AnalyzerList. For example, list
        /// A, B and service B, C give A, B, C. Each address goes through AddAnalyzerInfo with
        /// saving enabled.
        /// </summary>
        private void StartNetworkMonitor()
        {
            if (_service != null)
            {
                _service.StatusUpdateReceived -= new EventHandler<StatusUpdateReceivedEventArgs>(this.service_StatusUpdateReceived);
                _service.Dispose();
                _service = null;
            }
            _service = new GcNetworkService();
            _service.StatusUpdateReceived += new EventHandler<StatusUpdateReceivedEventArgs>(this.service_StatusUpdateReceived);

            IEnumerable<AdhAwareAddress> el1 = _analyzerInfoList.Select(p => p.Address);
            IEnumerable<AdhAwareAddress> el2 = _service.AnalyzerList.Select(p => p.IpAddress);
            IEnumerable<AdhAwareAddress> tocheck = el1.Concat(el2).Distinct();
            foreach (AdhAwareAddress addr in tocheck)
            {
                AddAnalyzerInfo(addr, false);
            }
        }

        private GcAnalyzerInfoList _analyzerInfoList;
        private IGcNetworkService _service;

        public GcAnalyzerInfoList AnalyzerInfoList
        {
            get { return _analyzerInfoList; }
        }
#pragma warning disable 649
        /// <summary>
        /// Signature used to marshal status updates onto the dispatcher.
        /// </summary>
        private delegate void UpdateDelegate(IGcNetworkService service, AdhAwareAddress adhAddress);
        /// <summary>
        /// Dispatcher.Invoke runs UpdateImpl on the UI thread and blocks the raising thread until
        /// it finishes. Events whose sender is not an IGcNetworkService are dropped.
        /// </summary>
        private void service_StatusUpdateReceived(object sender, StatusUpdateReceivedEventArgs e)
        {
            UpdateDelegate d = new UpdateDelegate(UpdateImpl);
            IGcNetworkService sdr = sender as IGcNetworkService;
            if (sdr != null)
            {
                Application.Current.Dispatcher.Invoke(d, DispatcherPriority.Normal, sdr, e.Address);
            }

        }
#pragma warning restore 649

        /// <summary>
        /// The file is rewritten only when Update reports a change to the list.
        /// </summary>
        private void UpdateImpl(IGcNetworkService service, AdhAwareAddress adhAddress)
        {
            bool updated = AnalyzerInfoList.Update(service, adhAddress);
            if (updated)
            {
                SaveAnalyzerInfoListToFile();
            }
        }

        /// <summary>
        /// Returns the last entry whose IP part is a loopback address, or null when there is none.
        /// </summary>
        private GcAnalyzerInfo GetLocalHostInfo()
        {
            GcAnalyzerInfo gai = null;
            foreach (GcAnalyzerInfo info in AnalyzerInfoList)
            {
                if (IPAddress.IsLoopback(info.Address.IPPart))
                {
                    gai = info;
                }
            }
            return gai;
        }

        /// <summary>
        /// Adds an entry with an empty name, null version, serial number and last update, and
        /// polling off. It saves only when AddAnalyzerIfMissing reports a change and saving is not
        /// suppressed.
        /// </summary>
        public void AddAnalyzerInfo(AdhAwareAddress adhAddress, bool suppressSave)
        {
            bool changed = AnalyzerInfoList.AddAnalyzerIfMissing(_service, String.Empty, adhAddress, null, null, null, false);
            if (changed && !suppressSave)
            {
                SaveAnalyzerInfoListToFile();
            }
        }
        /// <summary>
        /// Text that does not parse as an address is ignored without any error.
        /// </summary>
        public void AddAnalyzerInfo(string ipAddress, bool suppressSave)
        {
            AdhAwareAddress adhAddress;
            if(AdhAwareAddress.TryParse(ipAddress, out adhAddress))
            {
                AddAnalyzerInfo(adhAddress, suppressSave);
            }
        }

        /// If suppressSave is true, then the SaveAnalyzerInfoListToFile method must be executed
        /// after calling this method!
        public void RemoveAnalyzerInfo(GcAnalyzerInfo info, bool suppressSave)
        {
            AnalyzerInfoList.RemoveAnalyzer(info);
            if (!suppressSave)
            {
                SaveAnalyzerInfoListToFile();
            }
        }

        /// <summary>
        /// Writes only once a network service exists, so without the embedded monitor nothing is
        /// ever saved here.
        /// </summary>
        public void SaveAnalyzerInfoListToFile()
        {
            if (_service != null)
            {

                List<KnownAnalyzer> kaList = ConvertToKnownAnalyzerList(_analyzerInfoList);
                KNOWNANALYZERS.Write(kaList.ToObservableCollection());
            }
        }

        /// <summary>
        /// Loopback entries are excluded, so the local host is never stored in the file;
        /// UsedDataloggerAddress is always written empty.
        /// </summary>
        private List<KnownAnalyzer> ConvertToKnownAnalyzerList(GcAnalyzerInfoList analyzerInfoList)
        {
            List<KnownAnalyzer> knownAnalyzers = new List<KnownAnalyzer>();
            foreach (GcAnalyzerInfo gai in analyzerInfoList)
            {
                if (!gai.Address.IsLoopback)
                {
                    KnownAnalyzer ka = new KnownAnalyzer()
                    {
                        Name = gai.Name,
                        SNO = gai.SerialNumber,
                        IPAddress = gai.IpAddressText, // historically a string, could at some point change to ADH-aware
                        Version = gai.DbVersion,
                        LastUpdate = gai.LastUpdate,
                        Polling = gai.Polling,
                        UsedDataloggerAddress = string.Empty
                    };
                    knownAnalyzers.Add(ka);
                }
            }
            return knownAnalyzers;
        }

        /// <summary>
        /// _service is disposed but not cleared, so the save below still passes its null check and
        /// writes the file before the list is disposed.
        /// </summary>
        public void Dispose()
        {
            if (_service != null)
            {
                _service.StatusUpdateReceived -= new EventHandler<StatusUpdateReceivedEventArgs>(this.service_StatusUpdateReceived);
                _service.Dispose();
            }
            if (_analyzerInfoList != null)
            {
                SaveAnalyzerInfoListToFile();
                _analyzerInfoList.Dispose();
                _analyzerInfoList = null;
            }
            if (KNOWNANALYZERS != null)
            {
                KNOWNANALYZERS.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(KNOWNANALYZERS_PropertyChanged);
                KNOWNANALYZERS = null;
            }
        }

        /// <summary>
        /// Passes _service as is, which is null when the monitor was never started.
        /// </summary>
        internal void EvalNetworkStates()
        {
            if (_analyzerInfoList != null)
            {
                foreach (var ai in _analyzerInfoList)
                {
                    ai.EvalNetworkState(_service);
                }
            }
        }

        /// <summary>
        /// True only when the current application is a PrismApplicationBase with
        /// IncludeEmbeddedAnalyzerMonitor set.
        /// </summary>
        private bool IsNetworkMonitorConfigured
        {
            get
            {
                var pab = Application.Current as PrismApplicationBase;
                if (pab != null && pab.IncludeEmbeddedAnalyzerMonitor)
                {
                    return true;
                }
                return false;
            }
        }
    }


    #region Serializable file handling

    /// <summary>
    /// One serialized entry of KnownAnalyzers.xml, mapped to and from GcAnalyzerInfo by IP text,
    /// serial number, name, version, last update and polling.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class KnownAnalyzer : INPC
    {
        [System.Runtime.Serialization.DataMember]
        public string IPAddress { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string Name { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string SNO { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string Version { get; set; }

        [System.Runtime.Serialization.DataMember]
        public DateTime? LastUpdate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool Polling { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string UsedDataloggerAddress { get; set; }
    }

    
    /// <summary>
    /// Treats two entries as equal when their IP text is equal, so the file diff ignores changes to
    /// name, version or polling.
    /// </summary>
    class KnownAnalyzerEqualityComparer : IEqualityComparer<KnownAnalyzer>
    {
        /// <summary>
        /// Shared instance used by both Except calls in the diff.
        /// </summary>
        public static KnownAnalyzerEqualityComparer Instance = new KnownAnalyzerEqualityComparer();
        #region IEqualityComparer<KnownAnalyzer> Members

        public bool Equals(KnownAnalyzer ka1, KnownAnalyzer ka2)
        {
            if (ka1.IPAddress == ka2.IPAddress) 
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hashes the IP text only, which keeps it consistent with Equals.
        /// </summary>
        public int GetHashCode(KnownAnalyzer ka)
        {
            return ka.IPAddress.GetHashCode();
        }

        #endregion     
    }

    #endregion Serializable file handling
}
