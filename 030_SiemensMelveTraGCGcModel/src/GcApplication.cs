/***
*
* The implementation of the GcApplication class and its helpers.
*
***/
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Data;
using Csla;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using MathEx = Siemens.MelveTra.GC.CommonUtilities.MathEx;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Models one row of the analyzer's application table as a CSLA child business object: scalar
    /// values come from the row, and the child lists (detectors, controllers, digital outputs,
    /// programs, streams, methods, sequences, trains, chromatograms) load lazily on first access.
    /// The row constructor marks the object old and then subscribes to ColumnChanged on the
    /// connection's shared application table. Each later change to this application's row is copied
    /// into the matching property, with change notices for the derived CycleClockText. Run, Hold
    /// and StreamStep send query strings to the database and leave local state alone, so Mode
    /// changes only when the table reports the new value. ToByteArray packs the hardware
    /// configuration into a tagged binary block, and AppConfig2Xml turns such a block back into
    /// grouped XML sorted by hardware id. Dispose frees only the child lists already loaded and
    /// then detaches the table handler.
    /// </summary>
    [Serializable]
    public class GcApplication : GcBusinessBase<GcApplication>
    {
        /// <summary>
        /// Backing field for DefaultMethod. It is a plain field rather than a registered CSLA
        /// property, so it carries no default value and is not managed through GetProperty or
        /// SetProperty.
        /// </summary>
        private Method _defaultMethod = null;
        /// <summary>
        /// Holds the exact DataTable whose ColumnChanged event was subscribed, so
        /// UnsubscribeActiveQueryEvent detaches from that same instance. It stays null when no
        /// analyzer connection existed at construction or after unsubscribing.
        /// </summary>
        private DataTable _application = null;

        #region ID/Properties/Methods

        /// <summary>
        /// Primary key of the application row. It is loaded from application_id, and both the lazy
        /// child-list loaders and the ColumnChanged filter compare against it.
        /// </summary>
        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(new PropertyInfo<int>("Id"));
        public int Id
        {
            get { return GetProperty<int>(IdProperty); }
            set { SetProperty<int>(IdProperty, value); }
        }

        /// <summary>
        /// Defaults to "Unnamed". The row constructor and the column-change handler fall back to
        /// the same text when the database value is empty or DBNull.
        /// </summary>
        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name", "Name", "Unnamed"));
        public string Name
        {
            get { return GetProperty(NameProperty); }
            set { SetProperty(NameProperty, value); }
        }

        /// <summary>
        /// The private setter keeps callers from changing the mode directly. Outside code uses Run
        /// or Hold, which write to the database, and the new value comes back through
        /// application_ColumnChanged.
        /// </summary>
        private static PropertyInfo<OperationMode> ModeProperty = RegisterProperty<OperationMode>(new PropertyInfo<OperationMode>("Mode", "Mode", OperationMode.Hold));
        public OperationMode Mode
        {
            get { return GetProperty(ModeProperty); }
            private set { SetProperty(ModeProperty, value); }
        }

        /// <summary>
        /// Second operation mode tracked beside Mode. It defaults to Hold and feeds IsSneRunning
        /// and the export checks in HoldForExport.
        /// </summary>
        private static PropertyInfo<OperationMode> SneModeProperty = RegisterProperty<OperationMode>(new PropertyInfo<OperationMode>("SneMode", "SneMode", OperationMode.Hold));
        public OperationMode SneMode
        {
            get { return GetProperty(SneModeProperty); }
            private set { SetProperty(SneModeProperty, value); }
        }

        /// <summary>
        /// Id of the stream currently selected by the analyzer. HoldForExport reads it to find the
        /// current stream and to compare against a stream export id.
        /// </summary>
        private static PropertyInfo<int> CurrentStreamIdProperty = RegisterProperty<int>(new PropertyInfo<int>("CurrentStreamId"));
        public int CurrentStreamId
        {
            get { return GetProperty<int>(CurrentStreamIdProperty); }
            private set { SetProperty<int>(CurrentStreamIdProperty, value); }
        }

        private static PropertyInfo<int> CurrentMethodIdProperty = RegisterProperty<int>(new PropertyInfo<int>("CurrentMethodId"));
        public int CurrentMethodId
        {
            get { return GetProperty<int>(CurrentMethodIdProperty); }
            set { SetProperty<int>(CurrentMethodIdProperty, value); }
        }

        /// <summary>
        /// Compared with the export id when a sequence is exported in HoldForExport. It is 0 when
        /// the column is null.
        /// </summary>
        private static PropertyInfo<int> ActiveSequenceIdProperty = RegisterProperty<int>(new PropertyInfo<int>("ActiveSequenceId"));
        public int ActiveSequenceId
        {
            get { return GetProperty<int>(ActiveSequenceIdProperty); }
            private set { SetProperty<int>(ActiveSequenceIdProperty, value); }
        }

        /// <summary>
        /// Read-only. It is set once from injection_lag in the row constructor; the column-change
        /// handler has no case for that column, so later database changes do not reach it.
        /// </summary>
        private static PropertyInfo<float> InjectionLagProperty = RegisterProperty<float>(new PropertyInfo<float>("InjectionLag", "Injection Lag", 0f));
        public float InjectionLag
        {
            get { return GetProperty<float>(InjectionLagProperty); }
        }

        /// <summary>
        /// Total cycle length from total_cycle. CycleClockText shows it as the target after the
        /// arrow, but only in Run mode and the default case.
        /// </summary>
        private static PropertyInfo<float> CycleTimeProperty = RegisterProperty<float>(new PropertyInfo<float>("CycleTime", "Cycle Time", 0f));
        public float CycleTime
        {
            get { return GetProperty<float>(CycleTimeProperty); }
        }

        /// <summary>
        /// Elapsed cycle time from clock_time, rounded to float. CycleClockText shows it as the
        /// current value in Run mode and the default case.
        /// </summary>
        private static PropertyInfo<float> CycleClockProperty = RegisterProperty<float>(new PropertyInfo<float>("CycleClock", "Cycle Clock", 0f));
        public float CycleClock
        {
            get { return GetProperty<float>(CycleClockProperty); }
        }

        /// <summary>
        /// Wait clock from waitclock. CycleClockText shows it alone while Mode is Wait.
        /// </summary>
        private static PropertyInfo<float> TPWaitClockProperty = RegisterProperty<float>(new PropertyInfo<float>("TPWaitClock"));
        public float TPWaitClock
        {
            get { return GetProperty<float>(TPWaitClockProperty); }
        }

        /// <summary>
        /// Purge clock from stream_purge_clock. CycleClockText shows it alone while Mode is Flow.
        /// </summary>
        private static PropertyInfo<float> PurgeWaitClockProperty = RegisterProperty<float>(new PropertyInfo<float>("PurgeWaitClock"));
        public float PurgeWaitClock
        {
            get { return GetProperty<float>(PurgeWaitClockProperty); }
        }

        /// <summary>
        /// Each child-list property below follows one lazy pattern: when the field is unset, a new
        /// application gets an empty list and a persisted one fetches its list from the database.
        /// The load happens on first read of the getter.
        /// </summary>
        private static PropertyInfo<AppDetectorList> DetectorListProperty = RegisterProperty<AppDetectorList>(new PropertyInfo<AppDetectorList>("DetectorList"));
        public AppDetectorList DetectorList
        {
            get
            {
                // FieldExistsAndIsNotNull checks without triggering a load, so the fetch runs once
                // per instance; later reads return the cached list.
                if (!FieldExistsAndIsNotNull(DetectorListProperty))
                {
                    // IsNew is true for objects made by NewGcApplication and false after the row
                    // constructor calls MarkOld, which decides between an empty list and a
                    // database fetch by Id.
                    if (IsNew)
                        LoadProperty<AppDetectorList>(DetectorListProperty, AppDetectorList.NewAppDetectorList());
                    else
                        LoadProperty<AppDetectorList>(DetectorListProperty, AppDetectorList.GetAppDetectorList(this.Id));
                }

                return GetProperty<AppDetectorList>(DetectorListProperty);
            }
        }

        private static PropertyInfo<AppTempControllerList> TemperatureControllerListProperty = RegisterProperty<AppTempControllerList>(new PropertyInfo<AppTempControllerList>("TemperatureControllerList"));
        public AppTempControllerList TemperatureControllerList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(TemperatureControllerListProperty))
                {
                    if (IsNew)
                        LoadProperty<AppTempControllerList>(TemperatureControllerListProperty, AppTempControllerList.NewApplicationTemperatureControllers());
                    else
                        LoadProperty<AppTempControllerList>(TemperatureControllerListProperty, AppTempControllerList.GetApplicationTemperatureControllers(this.Id));
                }

                return GetProperty<AppTempControllerList>(TemperatureControllerListProperty);
            }
        }

        private static PropertyInfo<AppPressControllerList> PressureControllerListProperty = RegisterProperty<AppPressControllerList>(new PropertyInfo<AppPressControllerList>("PressureControllerList"));
        public AppPressControllerList PressureControllerList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(PressureControllerListProperty))
                {
                    if (IsNew)
                        LoadProperty<AppPressControllerList>(PressureControllerListProperty, AppPressControllerList.NewApplicationPressureControllers());
                    else
                        LoadProperty<AppPressControllerList>(PressureControllerListProperty, AppPressControllerList.GetApplicationPressureControllers(this.Id));
                }

                return GetProperty<AppPressControllerList>(PressureControllerListProperty);
            }
        }

        private static PropertyInfo<AppDoList> DoListProperty = RegisterProperty<AppDoList>(new PropertyInfo<AppDoList>("DoList"));
        public AppDoList DoList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(DoListProperty))
                {
                    if (IsNew)
                        LoadProperty<AppDoList>(DoListProperty, AppDoList.NewApplicationDigitalOutputs());
                    else
                        LoadProperty<AppDoList>(DoListProperty, AppDoList.GetApplicationDigitalOutputs(this.Id));
                }

                return GetProperty<AppDoList>(DoListProperty);
            }
        }

        private static PropertyInfo<AppProgramList> ProgramListProperty = RegisterProperty<AppProgramList>(new PropertyInfo<AppProgramList>("ProgramList"));
        public AppProgramList ProgramList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(ProgramListProperty))
                {
                    if (IsNew)
                        LoadProperty<AppProgramList>(ProgramListProperty, AppProgramList.NewApplicationPrograms());
                    else
                        LoadProperty<AppProgramList>(ProgramListProperty, AppProgramList.GetApplicationPrograms(this.Id));
                }
                return GetProperty<AppProgramList>(ProgramListProperty);
            }
        }

        private static PropertyInfo<StreamList> StreamListProperty = RegisterProperty<StreamList>(new PropertyInfo<StreamList>("StreamList"));
        public StreamList StreamList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(StreamListProperty))
                {
                    // Unlike the hardware lists, the stream, method, sequence and train lists are
                    // fetched by passing this application instead of only its Id.
                    if (IsNew)
                        LoadProperty<StreamList>(StreamListProperty, StreamList.NewStreams());
                    else
                        LoadProperty<StreamList>(StreamListProperty, StreamList.GetStreams(this));
                }

                return GetProperty<StreamList>(StreamListProperty);
            }
        }

        private static PropertyInfo<MethodList> MethodListProperty = RegisterProperty<MethodList>(new PropertyInfo<MethodList>("MethodList"));
        public MethodList MethodList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(MethodListProperty))
                {
                    if (IsNew)
                        LoadProperty<MethodList>(MethodListProperty, MethodList.NewMethods());
                    else
                        LoadProperty<MethodList>(MethodListProperty, MethodList.GetMethods(this));
                }

                return GetProperty<MethodList>(MethodListProperty);
            }
        }

        private static PropertyInfo<SequenceList> SequenceListProperty = RegisterProperty<SequenceList>(new PropertyInfo<SequenceList>("SequenceList"));
        public SequenceList SequenceList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(SequenceListProperty))
                {
                    if (IsNew)
                        LoadProperty<SequenceList>(SequenceListProperty, SequenceList.NewSequences());
                    else
                        LoadProperty<SequenceList>(SequenceListProperty, SequenceList.GetSequences(this));
                }

                return GetProperty<SequenceList>(SequenceListProperty);
            }
        }

        private static PropertyInfo<TrainList> TrainListProperty = RegisterProperty<TrainList>(new PropertyInfo<TrainList>("TrainList"));
        public TrainList TrainList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(TrainListProperty))
                {
                    if (IsNew)
                        LoadProperty<TrainList>(TrainListProperty, TrainList.NewTrainList());
                    else
                        LoadProperty<TrainList>(TrainListProperty, TrainList.GetTrainList(this));
                }

                return GetProperty<TrainList>(TrainListProperty);
            }
        }

        /// <summary>
        /// This list has no IsNew branch: its getter always fetches through
        /// GetArchivedChromCycleList(this), even for a new application.
        /// </summary>
        private static PropertyInfo<ArchivedChromCycleList> ArchivedChromCycleListProperty = RegisterProperty<ArchivedChromCycleList>(new PropertyInfo<ArchivedChromCycleList>("ArchivedChromCycleList", "ArchivedChromCycleList", null));
        public ArchivedChromCycleList ArchivedChromCycleList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(ArchivedChromCycleListProperty))
                        LoadProperty<ArchivedChromCycleList>(ArchivedChromCycleListProperty, ArchivedChromCycleList.GetArchivedChromCycleList(this));

                return GetProperty<ArchivedChromCycleList>(ArchivedChromCycleListProperty);
            }
        }

        /// <summary>
        /// The chromatogram array always starts empty. It gets data only when GetChromatogramArray
        /// is asked to load it.
        /// </summary>
        private static PropertyInfo<ChromatogramArray> ChromatogramArrayProperty = RegisterProperty<ChromatogramArray>(new PropertyInfo<ChromatogramArray>("ChromatogramArray", "ChromatogramArray", null));
        public ChromatogramArray ChromatogramArray
        {
            get
            {
                if (!FieldExistsAndIsNotNull(ChromatogramArrayProperty))
                {
                    LoadProperty<ChromatogramArray>(ChromatogramArrayProperty, ChromatogramArray.NewChromatogramArray());                }

                return GetProperty<ChromatogramArray>(ChromatogramArrayProperty);
            }
        }

        /// <summary>
        /// Returns the cached ChromatogramArray, creating it on first use. When the flag is true it
        /// calls LoadLatestChromatogramsFromAnalyzer(-1) on every call, whatever the array already
        /// holds, so each call with true loads again.
        /// </summary>
        public ChromatogramArray GetChromatogramArray(bool loadLatestChromIfEmpty)
        {
            ChromatogramArray chromatogramArray = ChromatogramArray;
            if (loadLatestChromIfEmpty)
                chromatogramArray.LoadLatestChromatogramsFromAnalyzer(-1);
            return chromatogramArray;
        }

        /// <summary>
        /// Raises a DefaultMethod change notice only when a different reference is assigned.
        /// Assigning the same Method again does nothing.
        /// </summary>
        public Method DefaultMethod
        {
            get { return _defaultMethod; }
            set
            {
                if (_defaultMethod != value)
                {
                    _defaultMethod = value;
                    OnPropertyChanged("DefaultMethod");
                }
            }
        }

        /// <summary>
        /// Both running flags use the same mode test, applied to Mode and SneMode.
        /// </summary>
        public  bool IsAppRunning { get { return IsRunning(Mode); } }
        public bool IsSneRunning { get { return IsRunning(SneMode); } }
        /// <summary>
        /// Load, Cal, Run, Wait, Flow and PgmWait count as running. Hold and every other value
        /// return false.
        /// </summary>
        public static bool IsRunning(OperationMode mode)
        {
            bool flag = false;
            switch (mode)
            {
                case OperationMode.Load:
                case OperationMode.Cal:
                case OperationMode.Run:
                case OperationMode.Wait:
                case OperationMode.Flow:
                case OperationMode.PgmWait:
                    flag = true;
                    break;
            }

            return flag;
        }

        /// <summary>
        /// Writes the Run mode to the database only. The local Mode property stays unchanged until
        /// the table's ColumnChanged event delivers the new value.
        /// </summary>
        public void Run()
        {
            ChangeApplicationMode(OperationMode.Run);
        }

        public void Hold()
        {
            ChangeApplicationMode(OperationMode.Hold);
        }

        /// <summary>
        /// Builds an UPDATE on the application table from the enum's integer value and this Id. For
        /// example, Run on application 4 sets mode to the integer of OperationMode.Run where
        /// application_id = 4.
        /// </summary>
        private void ChangeApplicationMode(OperationMode mode)
        {
            StringBuilder sb = new StringBuilder("update application set mode = ");
            sb.Append((int)mode);
            sb.Append(" where application_id = ");
            sb.Append(this.Id);
            AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(sb.ToString());
        }

        /***
        * Hold then Export. The application should already
        * be disconnected from the analyzer at this stage.
        * If it's contained within an export set, the hold should
        * have occurred anyway upon the heartbeat timeout.
        ***/
        public int HoldForExport(ExportObjectType objType, int objId)
        {
            // Result codes: 0 when disconnected, objId is negative or objType is not Stream,
            // Method or Sequence; 1 when nothing is held; 2 after issuing Hold; 3 when the object
            // is already current.
            int rc = 0;

            // Connection status
            if (!AnalyzerContext.Analyzer.DbConnection.IsConnected ||
                objId < 0)
                return rc;

            // An object id of 0 means no method is selected, so there is nothing to hold.
            if (objId == 0)
                return 1;

            // Runs only when neither mode is running. Any database version other than 2.26 returns
            // 1 at once. With 2.26, the method still returns 1 when the current stream exists and
            // its PreviousCycleTime differs from its CompleteTime; otherwise it goes on to compare
            // ids.
            if (!IsAppRunning && !IsSneRunning)
            {
                // Version 2.26 exported one step behind on error
                if (MathEx.FloatCompare(AnalyzerContext.Analyzer.DbVersion, 2.26f) != 0)
                    return 1;

                // GetStream may return null, for example when CurrentStreamId is 0. In that case
                // the time check is skipped and execution continues.
                Stream stream = this.StreamList.GetStream(this.CurrentStreamId);
                if (stream != null && stream.PreviousCycleTime != stream.CompleteTime)
                    return 1;
            }

            // Chooses which current id to compare against objId by object type. A type outside the
            // three listed returns 0 before any hold.
            int currentId = 0;
            switch (objType)
            {
                case ExportObjectType.Stream:
                    currentId = CurrentStreamId;
                    break;
                case ExportObjectType.Method:
                    currentId = CurrentMethodId;
                    break;
                case ExportObjectType.Sequence:
                    currentId = ActiveSequenceId;
                    break;
                default:
                    return 0;
            }

            // Trace: exporting method 7 while CurrentMethodId is 5 and Mode is Run gives Hold()
            // and returns 2. With Mode at Hold the same call returns 1. With CurrentMethodId at 7
            // it returns 3 and does not hold.
            if (currentId != objId)
            {
                if (!IsAppRunning)
                    return 1;

                // Hold only sends the database update; Mode changes locally when the table reports
                // it.
                Hold();
                rc = 2;
            }
            else
                rc = 3; // We don't need to hold, just export!

            return rc;
        }

        /// <summary>
        /// Formats the clock for display. Flow shows PurgeWaitClock alone, Wait shows TPWaitClock
        /// alone, and every other mode shows CycleClock, followed by CycleTime when that is
        /// nonzero.
        /// </summary>
        public string CycleClockText
        {
            get
            {
                string returnValue = string.Empty;
                float time = 0f;
                // Stays 0 for Flow and Wait, which forces the single-value format below.
                float cycleTime = 0f;
                switch (Mode)
                {
                    case OperationMode.Flow:
                        time = PurgeWaitClock;
                        break;
                    case OperationMode.Wait:
                        time = TPWaitClock;
                        break;
                    case OperationMode.Run:
                    default:
                        time = CycleClock;
                        cycleTime = CycleTime;
                        break;
                }

                // The unit comes from a database parameter on every read of this property, not
                // from a cached value.
                TimeUnits timeUnit = GetCycleTimeUnit();
                string strTimeUnit = EnumValueStringConversion.EnumValueToString(timeUnit);
                // In minutes the stored seconds are divided by 60 with two decimals. For example,
                // clock 90 and cycle 300 give "1.50 -> 5.00" followed by the unit text; with cycle
                // 0 only "1.50" and the unit are shown.
                if (timeUnit == TimeUnits.Minutes)
                {
                    if (MathEx.FloatCompare(cycleTime, 0f) == 0)
                        returnValue = string.Format("{0:0.00} {1}", time / 60f, strTimeUnit);
                    else
                        returnValue = string.Format("{0:0.00} -> {1:0.00} {2}", time / 60f, cycleTime / 60f, strTimeUnit);
                }
                else
                {
                    // In seconds the values are rounded to whole numbers. For example, clock 90
                    // and cycle 300 give "90 -> 300" followed by the unit text.
                    if (MathEx.FloatCompare(cycleTime, 0f) == 0)
                        returnValue = string.Format("{0:0} {1}", time, strTimeUnit);
                    else
                        returnValue = string.Format("{0:0} -> {1:0} {2}", time, cycleTime, strTimeUnit);

                }

                return returnValue;
            }
        }

        /// <summary>
        /// Looks up the dm_parameter row whose primary key is 3. A stored value of 1 selects
        /// seconds, and any other integer selects minutes.
        /// </summary>
        private static TimeUnits GetCycleTimeUnit()
        {
            TimeUnits tu = TimeUnits.Seconds;
            DataRow dr = AnalyzerContext.Analyzer.Connection.dm_parameter.Rows.Find(3);

            if (((Int32)dr["value"]) != 1)
                tu = TimeUnits.Minutes;

            return tu;
        }

        /// <summary>
        /// Layout: the "[CConfig]" header string, a UInt32 object version of 1, an Int32 entry
        /// count, then the entries. The order is detectors, temperature controllers, pressure
        /// controllers, digital outputs, the two internal events, then programs. AppConfig2Xml
        /// reads this same layout back.
        /// </summary>
        public byte[] ToByteArray()
        {
            byte[] buffer = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    EZChromBinaryUtilities.WriteString(bw, "[CConfig]");
                    UInt32 objectVersion = 1;
                    bw.Write(objectVersion);
                    // The count must match the number of entries written, because AppConfig2Xml
                    // loops exactly that many times. For example, 2 detectors, 1 temperature
                    // controller, 0 pressure controllers, 3 outputs and 4 programs give
                    // 2+1+0+3+4+2 = 12.
                    int size =  DetectorList.Count +
                                TemperatureControllerList.Count +
                                PressureControllerList.Count +
                                DoList.Count +
                                ProgramList.Count + 
                                2; //Internal events configuration;
                    bw.Write(size);
                    foreach (AppDetector ad in DetectorList)
                        ad.WriteConfig(bw);
                    foreach (AppTempController atc in TemperatureControllerList)
                        atc.WriteConfig(bw);
                    foreach (AppPressController apc in PressureControllerList)
                        apc.WriteConfig(bw);
                    foreach (AppDo ado in DoList)
                        ado.WriteConfig(bw);
                    // The internal events go between the outputs and the programs. The XML
                    // conversion groups entries by type tag, so they still land in the event list.
                    WriteInternalEventsConfig(bw);
                    foreach (AppProgram ap in ProgramList)
                        ap.WriteConfig(bw);
                }

                // ToArray is called after the BinaryWriter's using block has ended, so all written
                // bytes are included.
                buffer = ms.ToArray();
            }

            return buffer;
        }

        /*******************************************************************
        *
        * Conversion of binary configuration to xml.
        *
        *******************************************************************/
        internal static void AppConfig2Xml(byte[] config, System.Xml.Linq.XElement parent)
        {
            // A null block adds nothing to parent. A block without the "[CConfig]" header also
            // returns with parent unchanged.
            if (config == null)
                return;

            using (MemoryStream ms = new MemoryStream(config))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    string str = EZChromBinaryUtilities.ReadString(br);
                    if (str != "[CConfig]")
                        return;

                    UInt32 objectVersion = br.ReadUInt32();
                    int size = br.ReadInt32();

                    // The ObjectVersion and Size attributes keep the values read from the header.
                    // Size here is the total entry count across all groups.
                    System.Xml.Linq.XElement cConfig = new System.Xml.Linq.XElement("CConfig",
                                                                                    new System.Xml.Linq.XAttribute("ObjectVersion", objectVersion),
                                                                                    new System.Xml.Linq.XAttribute("Size", size));
                    parent.Add(cConfig);
                    System.Xml.Linq.XElement detectorElement = new System.Xml.Linq.XElement("ConfigDetectorList");
                    cConfig.Add(detectorElement);
                    System.Xml.Linq.XElement tempControllerElement = new System.Xml.Linq.XElement("ConfigTemperatureList");
                    cConfig.Add(tempControllerElement);
                    System.Xml.Linq.XElement pressControllerElement = new System.Xml.Linq.XElement("ConfigPressureList");
                    cConfig.Add(pressControllerElement);
                    System.Xml.Linq.XElement valveElement = new System.Xml.Linq.XElement("ConfigValveList");
                    cConfig.Add(valveElement);
                    System.Xml.Linq.XElement programElement = new System.Xml.Linq.XElement("ConfigEventList");
                    cConfig.Add(programElement);

                    // Each entry starts with an Int32 MethodDataType tag, and the matching Bin2Xml
                    // reads the rest of that entry and appends it under its group element. Tags of
                    // both Program entries from WriteInternalEventsConfig go to ConfigEventList.
                    for (int i = 0; i < size; i++)
                    {
                        MethodDataType dt = (MethodDataType)br.ReadInt32();
                        switch (dt)
                        {
                            case MethodDataType.DataAcquisition:
                                AppDetector.Bin2Xml(br, detectorElement);
                                break;
                            case MethodDataType.Temperature:
                                AppTempController.Bin2Xml(br, tempControllerElement);
                                break;
                            case MethodDataType.Pressure:
                                AppPressController.Bin2Xml(br, pressControllerElement);
                                break;
                            case MethodDataType.DigitalOutputEvent:
                                AppDo.Bin2Xml(br, valveElement);
                                break;
                            case MethodDataType.Program:
                                AppProgram.Bin2Xml(br, programElement);
                                break;
                            // Any other tag value reads nothing further for that entry.
                            default:
                                break;
                        }
                    }
                    // After reading, each group's own Size is set to the number of children it
                    // got. For example, 12 total entries might become detector Size 2 and event
                    // Size 6.
                    detectorElement.SetAttributeValue("Size", detectorElement.Elements().Count());
                    tempControllerElement.SetAttributeValue("Size", tempControllerElement.Elements().Count());
                    pressControllerElement.SetAttributeValue("Size", pressControllerElement.Elements().Count());
                    valveElement.SetAttributeValue("Size", valveElement.Elements().Count());
                    programElement.SetAttributeValue("Size", programElement.Elements().Count());

                    // Children are reordered by their HardwareID attribute compared as strings,
                    // not as numbers. So "10" sorts before "2", and the internal events' "-1" and
                    // "-2" sort by their text.
                    detectorElement.ReplaceNodes(detectorElement.Elements("ConfigDetector").OrderBy(p => p.Attribute("HardwareID").Value));
                    tempControllerElement.ReplaceNodes(tempControllerElement.Elements("ConfigTemperature").OrderBy(p => p.Attribute("HardwareID").Value));
                    pressControllerElement.ReplaceNodes(pressControllerElement.Elements("ConfigPressure").OrderBy(p => p.Attribute("HardwareID").Value));
                    valveElement.ReplaceNodes(valveElement.Elements("ConfigValve").OrderBy(p => p.Attribute("HardwareID").Value));
                    programElement.ReplaceNodes(programElement.Elements("ConfigEvent").OrderBy(p => p.Attribute("HardwareID").Value));
                }
            }
        }

        /// <summary>
        /// Writes the two fixed event entries counted by the "+ 2" in ToByteArray. Each entry is a
        /// Program type tag, the "[CConfigEvent]" header, object version 1, a name string and an id
        /// string. Adding or removing an entry here requires changing that count to match.
        /// </summary>
        void WriteInternalEventsConfig(BinaryWriter bw)
        {
            //PC-48233 : Added Balance Detector event config as well.
            bw.Write((int)MethodDataType.Program);
            EZChromBinaryUtilities.WriteString(bw, "[CConfigEvent]");
            UInt32 ObjectVersion = 1;
            bw.Write(ObjectVersion);
            EZChromBinaryUtilities.WriteString(bw, "Stream Step");
            EZChromBinaryUtilities.WriteString(bw, "-1"); //Stream Step Id

            // The second entry reuses the ObjectVersion local, so both entries carry version 1.
            bw.Write((int)MethodDataType.Program);
            EZChromBinaryUtilities.WriteString(bw, "[CConfigEvent]");
            bw.Write(ObjectVersion);
            EZChromBinaryUtilities.WriteString(bw, "Balance Detector");
            EZChromBinaryUtilities.WriteString(bw, "-2"); //Balance Detector Id
        }

        /// <summary>
        /// Gets unique list of detector Ids.
        /// </summary>
        public List<int> GetDetectorIdList()
        {
            // Keeps detector ids in order of first appearance, skips negative ids and drops
            // repeats. For example, ids 3, -1, 3, 5 give [3, 5].
            List<int> result = new List<int>();

            foreach (AppDetector det in DetectorList)
            {
                if (det.Id >= 0 && !result.Contains(det.Id))
                {
                    result.Add(det.Id);
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the first detector whose Id matches. When no detector matches, the result is false.
        /// </summary>
        public bool IsFpd(int detId)
        {
            bool isFpd = false;

            AppDetector det = DetectorList.FirstOrDefault(p => p.Id == detId);
            if (det != null)
                isFpd = det.IsFpd;

            return isFpd;
        }

        public void StreamStep()
        {
            // Sends a 'next_stream' command for this application through DbConnection. Local
            // CurrentStreamId changes only when the table reports a new curr_stream_id.
            string query = string.Format("send 'next_stream' to application where application_id = {0}", Id); 
            AnalyzerContext.Analyzer.DbConnection.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Reading MethodList and ProgramList here loads them if they were not loaded yet. Each
        /// method and program then gets its own DisableUndo call.
        /// </summary>
        public void DisableUndo()
        {
            DisableIEditableObject = true;

            foreach (var method in MethodList)
            {
                method.DisableUndo();
            }

            foreach(var program in ProgramList)
            {
                program.DisableUndo();
            }
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// The new object stays IsNew, so each lazy child list it is asked for starts empty. It
        /// does not subscribe to table changes, so its properties do not follow the database.
        /// </summary>
        public static GcApplication NewGcApplication()
        {
            return new GcApplication();
        }

        /// <summary>
        /// Both constructors mark the object as a child and turn off IEditableObject handling
        /// before any property is loaded.
        /// </summary>
        private GcApplication()
        {
            MarkAsChild();
            DisableIEditableObject = true;
        }

        public static GcApplication GetApplication(DataRow dr)
        {
            return new GcApplication(dr);
        }

        /// <summary>
        /// Fills properties from one application row. Nullable columns that hold DBNull leave their
        /// registered defaults: Hold for the modes, 0 for the ids and clocks.
        /// </summary>
        private GcApplication(DataRow dr)
        {
            MarkAsChild();
            DisableIEditableObject = true;

            LoadProperty<int>(IdProperty, (int)dr["application_id"]);
            // DBNull and empty names both end up as "Unnamed", because DBNull.ToString() returns
            // an empty string.
            string name = "Unnamed";
            object obj = dr["application_name"];
            if (obj != null && !String.IsNullOrEmpty(obj.ToString()))
                name = obj.ToString();
            LoadProperty<string>(NameProperty, name);
            if (!dr.IsNull("mode"))
                LoadProperty(ModeProperty, (OperationMode)dr["mode"]);
            if (!dr.IsNull("sne_mode"))
                LoadProperty(SneModeProperty, (OperationMode)dr["sne_mode"]);
            if (!dr.IsNull("curr_stream_id"))
                LoadProperty(CurrentStreamIdProperty, (int)dr["curr_stream_id"]);
            if (!dr.IsNull("curr_method_id"))
                LoadProperty(CurrentMethodIdProperty, (int)dr["curr_method_id"]);
            if (!dr.IsNull("active_sequence"))
                LoadProperty(ActiveSequenceIdProperty, (int)dr["active_sequence"]);
            if (!dr.IsNull("total_cycle"))
                LoadProperty(CycleTimeProperty, MathEx.RoundToFloat(dr["total_cycle"]));
            if (!dr.IsNull("injection_lag"))
                LoadProperty(InjectionLagProperty, MathEx.RoundToFloat(dr["injection_lag"]));
            if (!dr.IsNull("clock_time"))
                LoadProperty(CycleClockProperty, MathEx.RoundToFloat(dr["clock_time"]));
            if (!dr.IsNull("waitclock"))
                LoadProperty(TPWaitClockProperty, MathEx.RoundToFloat(dr["waitclock"]));
            if (!dr.IsNull("stream_purge_clock"))
                LoadProperty(PurgeWaitClockProperty, MathEx.RoundToFloat(dr["stream_purge_clock"]));

            // MarkOld must come before any child-list access, so lazy loads fetch from the
            // database instead of creating empty lists. The table subscription comes last, once
            // all properties hold the row's values.
            MarkOld();
            SubscribeActiveQueryEvent();
        }

        #endregion

        #region IDispose Members

        /// <summary>
        /// Each check uses FieldExistsAndIsNotNull rather than the getter, so lists never loaded
        /// are not fetched just to be disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (FieldExistsAndIsNotNull(DetectorListProperty))
            {
                this.DetectorList.Dispose();
            }

            if (FieldExistsAndIsNotNull(TemperatureControllerListProperty))
            {
                this.TemperatureControllerList.Dispose();
            }

            if (FieldExistsAndIsNotNull(PressureControllerListProperty))
            {
                this.PressureControllerList.Dispose();
            }

            if (FieldExistsAndIsNotNull(DoListProperty))
            {
                this.DoList.Dispose();
            }

            if (FieldExistsAndIsNotNull(ProgramListProperty))
            {
                this.ProgramList.Dispose();
            }

            if (FieldExistsAndIsNotNull(TrainListProperty))
            {
                this.TrainList.Dispose();
            }

            if (FieldExistsAndIsNotNull(SequenceListProperty))
            {
                this.SequenceList.Dispose();
            }

            if (FieldExistsAndIsNotNull(StreamListProperty))
            {
                this.StreamList.Dispose();
            }

            if (FieldExistsAndIsNotNull(MethodListProperty))
            {
                this.MethodList.Dispose();
            }

            if (FieldExistsAndIsNotNull(ChromatogramArrayProperty))
            {
                this.ChromatogramArray.Dispose();
            }

            if (FieldExistsAndIsNotNull(ArchivedChromCycleListProperty))
            {
                this.ArchivedChromCycleList.Dispose();
            }

            // Detaching the handler drops the shared table's reference to this object, so a
            // disposed application no longer receives column changes.
            UnsubscribeActiveQueryEvent();

            base.Dispose(disposing);
        }



        #endregion

        #region Cycle clock value binding

        /// <summary>
        /// When cycle clock values change in db, application wont raise notify proerty changed from child class
        /// Therfore subscribing datatable column changed event of application table to notify property changed
        /// </summary>
        private void SubscribeActiveQueryEvent()
        {
            // The subscription is skipped when there is no analyzer or connection, which leaves
            // _application null so unsubscribing later does nothing.
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _application = AnalyzerContext.Analyzer.Connection.application;
                _application.ColumnChanged += new DataColumnChangeEventHandler(application_ColumnChanged);
            }
        }

        /// <summary>
        /// Make sure we unsubscribe to the application table events during shutdown to cleanup reference
        /// </summary>
        private void UnsubscribeActiveQueryEvent()
        {
            if (_application != null)
            {
                // Removing a new delegate works because delegates compare equal when they share
                // the same target and method. Clearing _application makes a second call do
                // nothing.
                _application.ColumnChanged -= new DataColumnChangeEventHandler(application_ColumnChanged);
                _application = null;
            }
        }

        /// <summary>
        /// The shared table raises this event for every row. The id check limits the updates to
        /// this application's row.
        /// </summary>
        private void application_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if ((int)e.Row["application_id"] == this.Id)
            {
                // ProposedValue is the incoming value, checked here before the row commits it.
                // DBNull maps to "Unnamed", Hold, 0 or 0f according to the column.
                bool isNull = e.ProposedValue.GetType() == typeof(DBNull);
                switch (e.Column.ColumnName)
                {
                    case "application_name":
                        Name = isNull ? "Unnamed" : (string)e.ProposedValue;
                        break;
                    // Mode changes also refresh CycleClockText, because the mode selects which
                    // clock is shown.
                    case "mode":
                        SetProperty(ModeProperty, isNull ? OperationMode.Hold : (OperationMode)e.ProposedValue);
                        OnPropertyChanged("CycleClockText");
                        break;
                    case "sne_mode":
                        SetProperty(SneModeProperty, isNull ? OperationMode.Hold : (OperationMode)e.ProposedValue);
                        break;
                    case "curr_stream_id":
                        CurrentStreamId = isNull ? 0 : (int)e.ProposedValue;
                        break;
                    case "curr_method_id":
                        CurrentMethodId = isNull ? 0 : (int)e.ProposedValue;
                        break; 
                    case "active_sequence":
                        ActiveSequenceId = isNull ? 0 : (int)e.ProposedValue;
                        break;
                    // Each clock column is rounded to float, and then CycleClockText is notified,
                    // because the text is computed from these properties rather than stored.
                    case "total_cycle":
                        SetProperty(CycleTimeProperty, MathEx.RoundToFloat(isNull ? 0f : e.ProposedValue));
                        OnPropertyChanged("CycleClockText");
                        break;
                    case "clock_time":
                        SetProperty(CycleClockProperty, MathEx.RoundToFloat(isNull ? 0f : e.ProposedValue));
                        OnPropertyChanged("CycleClockText");
                        break;
                    case "waitclock":
                        SetProperty(TPWaitClockProperty, MathEx.RoundToFloat(isNull ? 0f : e.ProposedValue));
                        OnPropertyChanged("CycleClockText");
                        break;
                    case "stream_purge_clock":
                        SetProperty(PurgeWaitClockProperty, MathEx.RoundToFloat(isNull ? 0f : e.ProposedValue));
                        OnPropertyChanged("CycleClockText");
                        break;
                    // Columns without a case, such as injection_lag, are ignored, so their
                    // properties keep the values loaded at construction.
                    default:
                        break;
                }
            }
        }
        #endregion     
    }
}
