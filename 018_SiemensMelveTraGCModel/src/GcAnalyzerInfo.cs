/*
 * Holds one networked analyzer as a Csla read-only bindable object: its name, address, serial
 * number, status, type, network state, application summary, clock offset and polling flag.
 * Instances are created either from explicit values through BuildAnalyzerInfo and
 * DataPortal_Create, or from an AnalyzerInfo record through GetGcAnalyzerInfo and
 * DataPortal_Fetch. Once created, an instance is updated in place by ApplyAnalyzerInfo.
 * Serial-number uniqueness, the data logger settings and probing all go through the parent
 * GcAnalyzerInfoList, so an instance outside such a list returns false, null or does nothing for
 * them. EvalNetworkState is driven from outside; from LastUpdate, Polling and an interval it
 * decides whether to ask the parent to probe or to mark the state Unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.ComponentModel;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.Model.Properties;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;


using Csla;

namespace Siemens.MelveTra.GC.Model
{
    #region GcAnalyzerInfo
    /// <summary>
    /// Serializable so Csla's data portal can carry instances; the private constructor leaves the
    /// static factory methods as the only way to create one.
    /// </summary>
    [Serializable()]
    public class GcAnalyzerInfo : GcBindableReadOnlyBase<GcAnalyzerInfo>
    {
        #region Business Methods

        #region Properties

        #region Name

        /// <summary>
        /// Registered with Csla so that GetProperty, SetProperty and LoadProperty can store the
        /// value in the framework's field manager instead of a plain backing field.
        /// </summary>
        private static PropertyInfo<string> nameProperty =
            RegisterProperty<string>(typeof(GcAnalyzerInfo), new PropertyInfo<string>("Name", "Name"));

        public string Name
        {
            get { return GetProperty<string>(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        #endregion

        #region IpAddress

        private static PropertyInfo<AdhAwareAddress> ipAddressProperty =
            RegisterProperty<AdhAwareAddress>(typeof(GcAnalyzerInfo), new PropertyInfo<AdhAwareAddress>("IpAddress", "IpAddress"));

        public AdhAwareAddress Address
        {
            get 
            {
                var addr = GetProperty(ipAddressProperty);
                return addr;
            }
            set { SetProperty(ipAddressProperty, value); }
        }

        /// <summary>
        /// Display text for the address, and also the key passed to every data logger call, so a
        /// loopback analyzer is identified there as "localhost" rather than by its numeric address;
        /// a missing address yields "(null)".
        /// </summary>
        public string IpAddressText
        {
            get
            {
                var addr = GetProperty(ipAddressProperty);
                if(addr != null && IPAddress.IsLoopback(addr.IPPart))
                {
                    return "localhost";
                }
                else if(addr != null)
                {
                    return addr.ToString();
                }
                else
                {
                    return "(null)";
                }
            }
        }

        /// <summary>
        /// Numeric key computed from Address by IpAddressHelper, so sorting by this value orders
        /// analyzers by address number instead of by text (which would put 10.x before 9.x).
        /// </summary>
        public UInt64 SortIndex
        {
            get { return IpAddressHelper.ConvertToUInt64(Address); }
        }

        #endregion

        #region SerialNumber

        private static PropertyInfo<string> SerialNumberProperty = RegisterProperty<string>(o => o.SerialNumber);
        public string SerialNumber
        {
            get { return GetProperty(SerialNumberProperty); }
            // Also raises SerialNumberIsUnique, because that value is computed from this one;
            // other entries in the parent list are not notified here.
            set { SetProperty(SerialNumberProperty, value); OnPropertyChanged("SerialNumberIsUnique"); }
        }

        #endregion
        #region SerialNumberIsUnique

        /// <summary>
        /// True only when the object is in a GcAnalyzerInfoList, has a non-empty serial number, and
        /// exactly one list entry carries that number. Example: two entries both with serial "A"
        /// give a count of 2, so both report false; a detached object also reports false.
        /// </summary>
        public bool SerialNumberIsUnique
        {
            get
            {
                GcAnalyzerInfoList list = this.ParentObject as GcAnalyzerInfoList;
                if(list != null && !String.IsNullOrEmpty(SerialNumber))
                {
                    int count = list.Count(p => p.SerialNumber == SerialNumber);
                    if(count == 1)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        #endregion
        #region Status

        private static PropertyInfo<NetworkAnalyzerStatus> statusProperty =
            RegisterProperty<NetworkAnalyzerStatus>(typeof(GcAnalyzerInfo), new PropertyInfo<NetworkAnalyzerStatus>("Status", "undefined"));

        public NetworkAnalyzerStatus Status
        {
            get { return GetProperty(statusProperty); }
            set { SetProperty(statusProperty, value); }
        }

        #endregion

        #region Type

        private static PropertyInfo<NetworkAnalyzerType> typeProperty =
            RegisterProperty<NetworkAnalyzerType>(typeof(GcAnalyzerInfo), new PropertyInfo<NetworkAnalyzerType>("Type", "undefined"));

        public NetworkAnalyzerType Type
        {
            get { return GetProperty(typeProperty); }
            set { SetProperty(typeProperty, value); }
        }

        #endregion

        #region LastUpdate

        private static PropertyInfo<DateTime?> lastUpdateProperty =
            RegisterProperty<DateTime?>(typeof(GcAnalyzerInfo), new PropertyInfo<DateTime?>("LastUpdate", null));

        public DateTime? LastUpdate
        {
            get { return GetProperty(lastUpdateProperty); }
            set { SetProperty(lastUpdateProperty, value); }
        }

        #endregion

        #region DbVersion

        private static PropertyInfo<string> dbVersionProperty =
            RegisterProperty<string>(typeof(GcAnalyzerInfo), new PropertyInfo<string>("DbVersion", "DbVersion"));

        public string DbVersion
        {
            get { return GetProperty(dbVersionProperty); }
            set { SetProperty(dbVersionProperty, value); }
        }

        #endregion

        #region NetworkState

        private static PropertyInfo<AnalyzerNetworkStates> networkStateProperty =
            RegisterProperty<AnalyzerNetworkStates>(typeof(GcAnalyzerInfo), new PropertyInfo<AnalyzerNetworkStates>("NetworkState", "NetworkState"));

        public AnalyzerNetworkStates NetworkState
        {
            get { return GetProperty(networkStateProperty); }
            set { SetProperty(networkStateProperty, value); }
        }

        #endregion
        #region DataLoggingState

        private static PropertyInfo<DataLoggingState> DataLoggingStateProperty =
            RegisterProperty<DataLoggingState>(new PropertyInfo<DataLoggingState>("DataLoggingState", "DataLoggingState"));

        public DataLoggingState DataLoggingState
        {
            get { return GetProperty(DataLoggingStateProperty); }
            set { SetProperty(DataLoggingStateProperty, value); }
        }

        #endregion

        #region UtcDelta

        /// <summary>
        /// Clock offset taken from AdditionalInfo; the setter also raises UtcDeltaText, which is
        /// computed from it.
        /// </summary>
        private static PropertyInfo<TimeSpan?> UtcDeltaProperty = RegisterProperty<TimeSpan?>(o => o.UtcDelta);
        public TimeSpan? UtcDelta
        {
            get { return GetProperty(UtcDeltaProperty); }
            set { SetProperty(UtcDeltaProperty, value); OnPropertyChanged("UtcDeltaText"); }
        }

        #endregion

        #region UtcDeltaText

        public string UtcDeltaText
        {
            get
            {
                if(this.UtcDelta.HasValue)
                {
                    // The "g" format drops leading zero parts, e.g. 12.5 seconds becomes
                    // "0:00:12.5" (the decimal separator follows the current culture).
                    return String.Format("{0:g}", this.UtcDelta.Value);
                }
                return String.Empty;
            }
        }

        #endregion

        #region UtcDeltaUnusual

        /// <summary>
        /// Threshold for UtcDeltaUnusual, kept as a per-instance field rather than a registered
        /// property.
        /// </summary>
        private TimeSpan _tenSeconds = new TimeSpan(0, 0, 10);

        public bool UtcDeltaUnusual
        {
            get
            {
                if(this.UtcDelta.HasValue)
                {
                    // The absolute value means a clock that is ahead and a clock that is behind
                    // are treated alike: -15 s gives true, while exactly 10 s gives false because
                    // the comparison is strict.
                    if(DateTimeHelper.Abs(this.UtcDelta.Value) > _tenSeconds)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        #endregion

        #region Polling

        private static PropertyInfo<bool> PollingProperty = RegisterProperty<bool>(o => o.Polling);
        public bool Polling
        {
            get
            {
                return GetProperty(PollingProperty);
            }
            set
            {
                // Turning polling on sets the one-shot flag, so the next EvalNetworkState probes
                // at once; turning it off clears the application data and UtcDelta through
                // AdditionalInfo.
                SetProperty(PollingProperty, value);
                if (value)
                {
                    _newlyActivated = true;
                }
                else
                {
                    this.AdditionalInfo = null;
                }
            }
        }
        /// <summary>
        /// Read and reset by EvalNetworkState; it is not a registered property, so it is not part
        /// of the Csla field state.
        /// </summary>
        bool _newlyActivated = false;
        #endregion

        #region ApplicationInfoList

        /// <summary>
        /// Both data portal methods create this list, and AdditionalInfo clears and refills it in
        /// place, so bindings keep the same BindingList instance.
        /// </summary>
        private static PropertyInfo<BindingList<ApplicationInfo>> ApplicationInfoListProperty =
                            RegisterProperty<BindingList<ApplicationInfo>>(o => o.ApplicationInfoList);
        public BindingList<ApplicationInfo> ApplicationInfoList
        {
            get { return GetProperty(ApplicationInfoListProperty); }
            set { SetProperty(ApplicationInfoListProperty, value); }
        }

        #endregion
        #region ApplicationInfoText

        private static PropertyInfo<string> ApplicationInfoTextProperty = RegisterProperty<string>(o => o.ApplicationInfoText);
        public string ApplicationInfoText
        {
            get
            {
                return GetProperty(ApplicationInfoTextProperty);
            }
            set
            {
                SetProperty(ApplicationInfoTextProperty, value);
            }
        }
        #endregion

        #region ApplicationInfoCondensed

        /// <summary>
        /// Starts as null until AdditionalInfo assigns either a summary, "---" or an empty string.
        /// </summary>
        private static PropertyInfo<string> ApplicationInfoCondensedProperty = RegisterProperty<string>(o => o.ApplicationInfoCondensed, "ApplicationInfoCondensed", null);
        public string ApplicationInfoCondensed
        {
            get
            {
                return GetProperty(ApplicationInfoCondensedProperty);
            }
            set
            {
                SetProperty(ApplicationInfoCondensedProperty, value);
            }
        }
        #endregion

        #region AdditionalInfo

        /// <summary>
        /// Write-only. A null value clears everything to empty strings and a null UtcDelta. A
        /// non-null value with an empty application list shows "---" instead. Example: a value with
        /// no applications leaves the list empty and sets both texts to "---".
        /// </summary>
        public AnalyzerInfoExtension AdditionalInfo
        {
            set
            {
                if(value == null)
                {
                    this.ApplicationInfoCondensed = String.Empty;
                    this.ApplicationInfoList.Clear();
                    this.ApplicationInfoText = String.Empty;
                    this.UtcDelta = null;
                }
                else
                {
                    this.ApplicationInfoList.Clear();
                    // Copied in ascending Id order; value.ApplicationInfoList must not be null
                    // here because OrderBy throws on a null source, even though the two text
                    // helpers accept null.
                    foreach(ApplicationInfo info in value.ApplicationInfoList.OrderBy(p => p.Id))
                    {
                        this.ApplicationInfoList.Add(info);
                    }

                    this.ApplicationInfoCondensed = GetApplicationInfoCondensed(value.ApplicationInfoList);
                    this.ApplicationInfoText = GetApplicationInfoText(value.ApplicationInfoList);
                    this.UtcDelta = value.AnalyzerUTCDelta;
                }
            }
        }


        /// <summary>
        /// Builds one line per application in Id order, as "Name (Id): translated run mode"; a null
        /// or empty list gives "---".
        /// </summary>
        private static string GetApplicationInfoText(List<ApplicationInfo> list)
        {
            if(list == null || list.Count == 0)
            {
                return "---";
            }

            StringBuilder sb = new StringBuilder();
            foreach(ApplicationInfo info in list.OrderBy(p => p.Id))
            {
                sb.AppendLine(String.Format("{0} ({1}): {2}", info.Name, info.Id, EnumValueToStringTranslator.Translate(MapIntegerToGcRunMode(info.Status))));
            }
            // AppendLine ends every entry with Environment.NewLine, and removing the last two
            // characters drops the final "\r\n". Example: two applications give "A (1):
            // Running\r\nB (2): Hold" with no trailing break.
            if(sb.Length > 2) sb.Remove(sb.Length - 2, 2);
            return sb.ToString();
        }


        /// <summary>
        /// Counts only the entries whose status maps to GcRunMode.Running. Example: statuses 1, 1
        /// and 4 give "2 / 3 Running", because 4 maps to Run and is not counted.
        /// </summary>
        private static string GetApplicationInfoCondensed(List<ApplicationInfo> list)
        {
            if(list == null || list.Count == 0)
            {
                return "---";
            }

            int count = list.Count;
            int countState1 = list.Count(p => MapIntegerToGcRunMode(p.Status) == GcRunMode.Running);
            return String.Format("{0} / {1} Running", countState1, count);
        }


        /// <summary>
        /// Maps the integer status codes 0 to 12 to run modes; null and any value outside that
        /// range fall back to Hold, the same as 0. For example, 42 gives Hold.
        /// </summary>
        private static GcRunMode MapIntegerToGcRunMode(int? val)
        {
            GcRunMode res = GcRunMode.Hold;
            if(val != null)
            {
                switch(val.Value)
                {
                    case 0: res = GcRunMode.Hold; break;
                    case 1: res = GcRunMode.Running; break;
                    case 2: res = GcRunMode.Purging; break;
                    case 3: res = GcRunMode.Waiting; break;
                    case 4: res = GcRunMode.Run; break;
                    case 5: res = GcRunMode.Halt; break;
                    case 6: res = GcRunMode.Reprocessing; break;
                    case 7: res = GcRunMode.Finished; break;
                    case 8: res = GcRunMode.ReprocessAndHold; break;
                    case 9: res = GcRunMode.Loading; break;
                    case 10: res = GcRunMode.Calibrating; break;
                    case 11: res = GcRunMode.Error; break;
                    case 12: res = GcRunMode.PgmWait; break;
                    default: break;
                } // end switch
            } // end if
            return res;
        } // end mapping


        /// <summary>
        /// LogAll and LogReduced are read live from the data logger rather than stored, so this
        /// lets the owner make bindings read them again.
        /// </summary>
        internal void RefreshDataloggerProperties()
        {
            OnPropertyChanged("LogAll");
            OnPropertyChanged("LogReduced");
        }

        /// <summary>
        /// Reached through the parent list; null when the object is not in a GcAnalyzerInfoList,
        /// which turns both logging properties into no-ops.
        /// </summary>
        private IDataLoggerAccessInstance DataloggerAccessInstance
        {
            get
            {
                GcAnalyzerInfoList list = ParentObject as GcAnalyzerInfoList;
                if(list != null)
                {
                    return list.DataLoggerAccessInstance;
                }
                return null;
            }
        }

        /// <summary>
        /// Null means unknown: no data logger, a blank serial number, or a null answer from the
        /// logger. The analyzer is identified by IpAddressText, SerialNumber and Name.
        /// </summary>
        public bool? LogAll
        {
            get
            {
                if(DataloggerAccessInstance == null)
                {
                    return null;
                }

                if(String.IsNullOrWhiteSpace(SerialNumber))
                {
                    return null;
                }

                bool? retVal = DataloggerAccessInstance.IsCycleLoggingAll(this.IpAddressText, SerialNumber, Name);
                return retVal;
            }
            // A null value skips the logger call but still raises both notifications, so bindings
            // read back the real value; unlike the getter, the setter does not check for a blank
            // serial number.
            set
            {
                if(DataloggerAccessInstance == null)
                {
                    return;
                }

                if(value != null)
                {
                    DataloggerAccessInstance.SetCycleLoggingAll(this.IpAddressText, SerialNumber, Name, value.Value);
                }

                OnPropertyChanged("LogAll");
                OnPropertyChanged("LogReduced");
            }
        }


        /// <summary>
        /// Mirrors LogAll and uses the reduced-logging calls of the same data logger.
        /// </summary>
        public bool? LogReduced
        {
            get
            {
                if(DataloggerAccessInstance == null)
                {
                    return null;
                }

                if(String.IsNullOrWhiteSpace(SerialNumber))
                {
                    return null;
                }

                bool? retVal = DataloggerAccessInstance.IsCycleLoggingReduced(this.IpAddressText, SerialNumber, Name);
                return retVal;
            }
            // Raises both LogAll and LogReduced, the same as the LogAll setter, so bindings read
            // both values from the logger again.
            set
            {
                if(DataloggerAccessInstance == null)
                {
                    return;
                }

                if(value != null)
                {
                    DataloggerAccessInstance.SetCycleLoggingReduced(this.IpAddressText, SerialNumber, Name, value.Value);
                }

                OnPropertyChanged("LogAll");
                OnPropertyChanged("LogReduced");
            }
        }

        #endregion

        #endregion

        #region ToString

        /// <summary>
        /// A null Address or Status adds nothing between the separators, because string
        /// concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            return this.Name + " (" + this.Address + "): " + this.Status;
        }

        #endregion

        #region EvalNetworkState

        /// <summary>
        /// Chooses how long after LastUpdate to act. A newly activated poll waits zero time, so it
        /// probes on its first call. Ongoing polling waits Settings.Default.MonitorInterval.
        /// Without polling it waits ten minutes and then only marks the state Unknown. Example: not
        /// polling, LastUpdate 12:00 and now 12:11 give Unknown.
        /// </summary>
        public void EvalNetworkState(IGcNetworkService service)
        {
            TimeSpan interval = TimeSpan.MaxValue;
            if(this.Polling)
            {
                if(_newlyActivated)
                {
                    interval = new TimeSpan(0, 0, 0);
                    _newlyActivated = false;
                }
                else
                {
                    interval = Settings.Default.MonitorInterval;
                }
            }
            else
            {
                interval = new TimeSpan(0, 10, 0);
            }

            // A null LastUpdate makes the sum null and the comparison false, so an analyzer that
            // was never updated is neither probed nor marked Unknown.
            DateTime? retValue = this.LastUpdate + interval;
            if(retValue <= DateTime.Now)
            {
                if(this.Polling)
                {
                    if(service != null)
                    {
                        this.ProbeAnalyzer(service);
                    }
                }
                else
                {
                    this.SetProperty(networkStateProperty, AnalyzerNetworkStates.Unknown);
                }
            }
        } // end EvalNetworkState

        /// <summary>
        /// Sets NetworkState to Probing before handing the address to the parent list's
        /// ProbeAnalyzer; a detached object returns without changing its state.
        /// </summary>
        private void ProbeAnalyzer(IGcNetworkService service)
        {
            if(this.ParentObject == null)
            {
                return;
            }

            this.SetProperty(networkStateProperty, AnalyzerNetworkStates.Probing);
            GcAnalyzerInfoList list = this.ParentObject as GcAnalyzerInfoList;
            list.ProbeAnalyzer(service, this.Address);
        } 
        #endregion

        #region BuildVirtualAnalyzerInfo

        /// <summary>
        /// Builds the loopback entry with the default virtual name, no version, serial number or
        /// LastUpdate, and polling off; BuildAnalyzerInfo turns the null version into "Unknown" and
        /// the null serial into an empty string.
        /// </summary>
        public static GcAnalyzerInfo BuildVirtualAnalyzerInfo()
        {
            string virtualName = VirtualAnalyzerNameHelper.BuildVirtualAnalyzerName(null);
            GcAnalyzerInfo info = BuildAnalyzerInfo(virtualName, AdhAwareAddress.Loopback, null, null, null, false);
            return info;
        }

        #endregion

        #region GetAnalyzerInfo

        private static string UNKNOWN_TAG = "Unknown";

        /// <summary>
        /// Normalizes the version and serial number, then passes the values in a criteria object to
        /// DataPortal.Create, which runs DataPortal_Create.
        /// </summary>
        public static GcAnalyzerInfo BuildAnalyzerInfo(string name, AdhAwareAddress ipAddress, string version, string serialNumber, DateTime? lastUpdate, bool polling)
        {
            if(String.IsNullOrEmpty(version))
            {
                version = UNKNOWN_TAG;
            }
            if(String.IsNullOrEmpty(serialNumber))
            {
                serialNumber = String.Empty;
            }

            BuildAnalyzerCriteria criteria = new BuildAnalyzerCriteria(name, ipAddress, version, serialNumber, lastUpdate, polling);
            GcAnalyzerInfo info = DataPortal.Create<GcAnalyzerInfo>(criteria);
            return info;
        }

        /// <summary>
        /// DataPortal.Fetch with an AnalyzerInfo argument runs DataPortal_Fetch below.
        /// </summary>
        internal static GcAnalyzerInfo GetGcAnalyzerInfo(AnalyzerInfo info)
        {
            GcAnalyzerInfo retValue = DataPortal.Fetch<GcAnalyzerInfo>(info);
            return retValue;
        }

        #endregion

        #endregion

        #region Constructor

        private GcAnalyzerInfo()
        {
        }

        #endregion

        #region DataAccess

        /// <summary>
        /// Immutable carrier for the factory arguments, because the data portal passes a single
        /// criteria object to DataPortal_Create.
        /// </summary>
        private class BuildAnalyzerCriteria
        {
            private string _name;
            public string Name
            {
                get { return _name; }
            }
            private AdhAwareAddress _address;
            public AdhAwareAddress IpAddress
            {
                get { return _address; }
            }
            private string _dbVersion;
            public string DbVersion
            {
                get { return _dbVersion; }
            }
            private DateTime? _lastUpdate;
            public DateTime? LastUpdate
            {
                get { return _lastUpdate; }
            }
            private string _serialNumber;
            public string SerialNumber
            {
                get { return _serialNumber; }
            }
            private bool _polling;
            public bool Polling
            {
                get { return _polling; }
            }

            public BuildAnalyzerCriteria(string name, AdhAwareAddress ipAddress, string dbVersion, string serialNumber, DateTime? lastUpdate, bool polling)
            {
                _name = name;
                _address = ipAddress;
                _dbVersion = dbVersion;
                _serialNumber = serialNumber;
                _lastUpdate = lastUpdate;
                _polling = polling;
            }
        }

        /// <summary>
        /// RunLocal makes Csla run the create in the calling process. LoadProperty stores values
        /// without change notifications. A loopback address gets status OK; any other address gets
        /// Unknown, and its type is AdhAttachedAnalyzer when the address has an ADH part. For
        /// example, a loopback address gives Status OK, Type Unknown and NetworkState Unknown.
        /// </summary>
        [RunLocal]
        private void DataPortal_Create(BuildAnalyzerCriteria criteria)
        {
            LoadProperty(nameProperty, BuildName(criteria.Name));
            LoadProperty(ipAddressProperty, criteria.IpAddress);
            LoadProperty(dbVersionProperty, criteria.DbVersion);
            LoadProperty(SerialNumberProperty, criteria.SerialNumber);
            LoadProperty(lastUpdateProperty, criteria.LastUpdate);
            LoadProperty(PollingProperty, criteria.Polling);
            if((criteria.IpAddress != null) && criteria.IpAddress.IsLoopback)
            {
                LoadProperty(statusProperty, NetworkAnalyzerStatus.OK);
                LoadProperty(typeProperty, NetworkAnalyzerType.Unknown);
                LoadProperty(networkStateProperty, AnalyzerNetworkStates.Unknown);
            }
            else
            {
                LoadProperty(statusProperty, NetworkAnalyzerStatus.Unknown);
                if(criteria.IpAddress.HasAdhPart)
                {
                    LoadProperty(typeProperty, NetworkAnalyzerType.AdhAttachedAnalyzer);
                }
                else
                {
                    LoadProperty(typeProperty, NetworkAnalyzerType.Unknown);
                }
                LoadProperty(networkStateProperty, AnalyzerNetworkStates.Unknown);
            }
            LoadProperty(ApplicationInfoListProperty, new BindingList<ApplicationInfo>());

        } // end DataPortal_Create

        /// <summary>
        /// A null, empty or whitespace-only name becomes "?", so displays and data logger keys
        /// never get a blank name.
        /// </summary>
        private string BuildName(string name)
        {
            if(String.IsNullOrWhiteSpace(name))
            {
                return "?";
            }
            return name;
        }

        /// <summary>
        /// Copies the record's fields, marks the network state Alive and polling off, and leaves
        /// SerialNumber unloaded; only ApplyAnalyzerInfo takes a serial number from an
        /// AnalyzerInfo.
        /// </summary>
        private void DataPortal_Fetch(AnalyzerInfo info)
        {
            LoadProperty(nameProperty, BuildName(info.Name));
            LoadProperty(ipAddressProperty, info.IpAddress);
            LoadProperty(statusProperty, info.Status);
            LoadProperty(typeProperty, info.Type);
            LoadProperty(lastUpdateProperty, info.LastUpdate);
            LoadProperty(dbVersionProperty, info.DBVersion);
            LoadProperty(networkStateProperty, AnalyzerNetworkStates.Alive);
            LoadProperty(PollingProperty, false);
            LoadProperty(ApplicationInfoListProperty, new BindingList<ApplicationInfo>());
        } // end DataPortal_Fetch

        /// <summary>
        /// Updates an existing instance with SetProperty, so changes raise notifications. For a
        /// loopback address the name always goes through the virtual-name helper: it gets the
        /// default name when the type is Unknown and the version is blank, otherwise it uses the
        /// reported name. In both cases the status is forced to OK.
        /// </summary>
        internal void ApplyAnalyzerInfo(AnalyzerInfo info)
        {
            string name = null;


            if(info.IpAddress.IsLoopback)
            {
                if((info.Type == NetworkAnalyzerType.Unknown) && (String.IsNullOrWhiteSpace(info.DBVersion)))
                {
                    name = VirtualAnalyzerNameHelper.BuildVirtualAnalyzerName(null);
                }
                else
                {
                    name = BuildName(info.Name);
                    name = VirtualAnalyzerNameHelper.BuildVirtualAnalyzerName(name);
                }
                SetProperty(nameProperty, name);
                SetProperty(statusProperty, NetworkAnalyzerStatus.OK);
            }
            else
            {
                SetProperty(nameProperty, BuildName(info.Name));
                SetProperty(statusProperty, info.Status);
            }

            SetProperty(ipAddressProperty, info.IpAddress);
            SetProperty(typeProperty, info.Type);
            SetProperty(lastUpdateProperty, info.LastUpdate);
            SetProperty(dbVersionProperty, info.DBVersion);
            // Keeps a known serial number when the incoming one is empty. Example: current "123"
            // and incoming "" keep "123"; current "" and incoming "" store ""; incoming "456"
            // always replaces the current value.
            if(String.IsNullOrEmpty(this.SerialNumber) || (!String.IsNullOrEmpty(info.SerialNumber)))
            {
                SetProperty(SerialNumberProperty, info.SerialNumber);
            }
            SetProperty(networkStateProperty, AnalyzerNetworkStates.Alive);

            // Application data and UtcDelta are kept only while polling; otherwise AdditionalInfo
            // clears them.
            if(this.Polling)
            {
                this.AdditionalInfo = info.AdditionalData;
            }
            else
            {
                this.AdditionalInfo = null;
            }
            // An empty property name tells listeners that every property changed, which also
            // refreshes values computed from others, such as IpAddressText, SortIndex,
            // UtcDeltaUnusual, LogAll and LogReduced.
            OnPropertyChanged(String.Empty);
        }

        /// <summary>
        /// Uniqueness depends on the other entries in the list, which this object does not watch,
        /// so a caller can use this to make it be read again.
        /// </summary>
        internal void EvaluateSerialNumber()
        {
            OnPropertyChanged("SerialNumberIsUnique");
        }

        #endregion

    }
    #endregion // end class GcAnalyzerInfo
} // end namespace
