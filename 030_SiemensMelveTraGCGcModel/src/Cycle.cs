/*
 * Holds one method's cycle timing (start time, stop time, and the acquire-all-channels and
 * auto-update flags) together with four child event lists: detector, temperature/pressure, DO and
 * program. Setting a time or the acquire flag pushes times into the detector list and re-runs
 * start/stop checks in the lists. The CSLA rules registered in AddBusinessRules check the cycle
 * window against the events, and OnChildChanged re-runs them when an event time or a list changes.
 * The private byte constructor reads a "[CCycleData]" block followed by a "[CAAIBaseArray]" of
 * typed events, and WriteBinary writes the same layout, choosing object versions from the database
 * version. GetXml builds a matching XML tree, and instances come only from the static factories,
 * always marked as child objects.
 */
using System;
using System.Data;
using System.Xml.Linq;

using Csla;
using Csla.Core;
using Csla.Validation;

using Common;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Child business object, so it is saved through its parent rather than on its own.
    /// </summary>
    [Serializable()]
    public class Cycle : ObjectBase.GcBusinessBase<Cycle>
    {
        /// <summary>
        /// Builds a cycle from raw bytes with application id and method id both -1, so the lazily
        /// created detector list and the detector events read from the bytes receive -1. A null
        /// array gives a default cycle that is already marked old.
        /// </summary>
        public static GcModel.Cycle GetCycle(byte[] bin)
        {
            return new GcModel.Cycle(bin, -1, -1);
        }

        #region Attributes
        /// <summary>
        /// Start of the cycle window; the rules require it to be at most zero and below
        /// CycleStopTime. Binary and XML output write it after the stop time.
        /// </summary>
        private static PropertyInfo<double> CycleStartTimeProperty = RegisterProperty<double>(new PropertyInfo<double>("CycleStartTime"));
        public double CycleStartTime
        {
            get { return GetProperty<double>(CycleStartTimeProperty); }
            set
            {
                // The new value is stored first, so the condition below and the list checks that
                // follow all see it.
                SetProperty<double>(CycleStartTimeProperty, value);

                // Detector events are moved to the new start only when all channels are acquired
                // and the window stays non-empty. For example, start -0.5 with stop 10 calls
                // SetStartTime(-0.5), while start 12 with stop 10 skips it.
                if (this.AcqAllChannels && this.CycleStopTime > value)
                {
                    DetectorEventList.SetStartTime(value);
                }
                // These list checks run whether or not the detector times were moved.
                DetectorEventList.CheckStartTimeRules();
                TempPressEventList.CheckStartTimeRules();
                DoEventList.CheckStartTimeRules();
                ProgramEventList.CheckStartTimeRules();                
            }
        }

        /// <summary>
        /// End of the cycle window, written as "CycleTime" in XML; the rules require it to be above
        /// the start and at or after the event times.
        /// </summary>
        private static PropertyInfo<double> CycleStopTimeProperty = RegisterProperty<double>(new PropertyInfo<double>("CycleStopTime"));
        public double CycleStopTime
        {
            get { return GetProperty<double>(CycleStopTimeProperty); }
            set
            {
                SetProperty<double>(CycleStopTimeProperty, value);

                // Mirror of the start setter: detector events take the new stop only when
                // acquiring all channels and the new stop is above the current start.
                if (this.AcqAllChannels && value > this.CycleStartTime)
                {
                    DetectorEventList.SetStopTime(value);
                }
                DetectorEventList.CheckStopTimeRules();
                TempPressEventList.CheckStopTimeRules();
                DoEventList.CheckStartTimeRules();
                ProgramEventList.CheckStartTimeRules();
            }
        }

        /// <summary>
        /// Registered default is false, and the byte constructor also loads false for version 1
        /// data.
        /// </summary>
        private static PropertyInfo<bool> AcqAllChannelsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AcqAllChannels", "AcqAllChannels", false));
        public bool AcqAllChannels
        {
            get { return GetProperty<bool>(AcqAllChannelsProperty); }
            set
            {
                SetProperty<bool>(AcqAllChannelsProperty, value);
                // Auto-update is always forced to the opposite of this flag, so turning
                // acquisition of all channels on switches auto-update off, and turning it off
                // switches auto-update on.
                this.AutoUpdateCycleTime = value ? false : true;
                // When switched on with a valid window, both detector times are synced from the
                // stored values at once. ReadProperty is used so the values are read without
                // CSLA's authorization checks.
                if (value && CycleStopTime > CycleStartTime)
                {
                    DetectorEventList.SetStartTime(ReadProperty<double>(CycleStartTimeProperty));
                    DetectorEventList.SetStopTime(ReadProperty<double>(CycleStopTimeProperty));
                }
            }
        }

        /// <summary>
        /// Registered default is false, but the byte constructor loads true when the data carries
        /// no flags.
        /// </summary>
        private static PropertyInfo<bool> AutoUpdateCycleTimeProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AutoUpdateCycleTime", "AutoUpdateCycleTime", false));
        public bool AutoUpdateCycleTime
        {
            get { return GetProperty<bool>(AutoUpdateCycleTimeProperty); }
            set { SetProperty<bool>(AutoUpdateCycleTimeProperty, value); }
        }

        private static PropertyInfo<DetectorEventList> DetectorEventListProperty = RegisterProperty<DetectorEventList>(new PropertyInfo<DetectorEventList>("DetectorEventList"));
        public DetectorEventList DetectorEventList
        {
            get
            {
                // The list is created on first access and stored with LoadProperty, so creating it
                // neither marks this object dirty nor runs rules. The current _applicationId is
                // passed in, so it must be set before the first access, as the constructors do.
                if (!FieldExistsAndIsNotNull(DetectorEventListProperty))
                {
                    LoadProperty<GcModel.DetectorEventList>(DetectorEventListProperty, GcModel.DetectorEventList.NewDetectorEventList(_applicationId));
                }
                return GetProperty<DetectorEventList>(DetectorEventListProperty);
            }
        }

        private static PropertyInfo<TempPressEventList> TempPressEventListProperty = RegisterProperty<TempPressEventList>(new PropertyInfo<TempPressEventList>("TempPressEventList"));
        public TempPressEventList TempPressEventList
        {
            get
            {
                // Same lazy creation as the detector list, without an application id.
                if (!FieldExistsAndIsNotNull(TempPressEventListProperty))
                {
                    LoadProperty<GcModel.TempPressEventList>(TempPressEventListProperty, GcModel.TempPressEventList.NewTempPressEventList());
                }
                return GetProperty<TempPressEventList>(TempPressEventListProperty);
            }
        }

        private static PropertyInfo<DoEventList> DoEventListProperty = RegisterProperty<DoEventList>(new PropertyInfo<DoEventList>("DoEventList"));
        public DoEventList DoEventList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(DoEventListProperty))
                {
                    LoadProperty<GcModel.DoEventList>(DoEventListProperty, GcModel.DoEventList.NewDoEventList());
                }
                return GetProperty<DoEventList>(DoEventListProperty);
            }
        }

        private static PropertyInfo<ProgramEventList> ProgramEventListProperty = RegisterProperty<ProgramEventList>(new PropertyInfo<ProgramEventList>("ProgramEventList"));
        public ProgramEventList ProgramEventList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(ProgramEventListProperty))
                {
                    LoadProperty<GcModel.ProgramEventList>(ProgramEventListProperty, GcModel.ProgramEventList.NewProgramEventList());
                }
                return GetProperty<ProgramEventList>(ProgramEventListProperty);
            }
        }

        /// <summary>
        /// Excluded from serialization, so it is not carried across a serialized copy.
        /// </summary>
        [NonSerialized]
        private int _applicationId = -1;
        public int ApplicationId
        {
            get { return _applicationId; }
        }

        /// <summary>
        /// Method id passed to detector events as they are read from bytes; it stays -1 for cycles
        /// made by NewCycle.
        /// </summary>
        [NonSerialized]
        private int _methodId = -1;
        private string _objectName = string.Empty;
        #endregion

        #region Public Methods
        /// <summary>
        /// Packages itself into a byte array
        /// </summary>
        public Byte[] ToByteArray(Single dbVersion)
        {
            // The writer is disposed before ToArray so all buffered bytes reach the stream.
            // MemoryStream.ToArray still works after the stream has been closed by the writer.
            byte[] buffer = null;
            // write all object data to the output buffer
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
                {
                    WriteBinary(writer, dbVersion);
                }

                buffer = ms.ToArray();
            }

            return buffer;
        }

        /// <summary>
        /// Writes the cycle header, then an event array whose count equals the number of events
        /// written. The byte constructor reads this same layout back.
        /// </summary>
        public void WriteBinary(System.IO.BinaryWriter bw, Single dbVersion)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CCycleData]");
            // Version 2 carries the flag words; version 1 is written when they are left out for dbVersion < 1.
            uint ObjectVersion = 2;
            // Example: dbVersion 0.5 gives object version 1 and no flag words, while 1.0 or above
            // gives version 2 with flags.
            if (DbAccess.MathEx.FloatCompare(dbVersion, 1.0f) < 0)
                ObjectVersion = 1;
            bw.Write(ObjectVersion);
            // Stop is written before start; the constructor reads them in this order.
            bw.Write(this.CycleStopTime);
            bw.Write(this.CycleStartTime);

            if (DbAccess.MathEx.FloatCompare(dbVersion, 1.0f) >= 0)
            {
                // Flags are written as Int32 values 1 or 0, and the reader treats any value above
                // 0 as true.
                bw.Write(this.AcqAllChannels ? 1 : 0);
                bw.Write(this.AutoUpdateCycleTime ? 1 : 0);
            }

            EZChromBinaryUtilities.WriteString(bw, "[CAAIBaseArray]");
            // Event object version is 4 when dbVersion is 4.0 or above, and 3 otherwise, so 3.5
            // gives 3. Each event receives this value for its own layout.
            ObjectVersion = 4;
            if (DbAccess.MathEx.FloatCompare(dbVersion, 4.0f) < 0)
                ObjectVersion = 3;
            bw.Write(ObjectVersion);
            // Only exportable detector events are counted because the loop below writes only
            // those. The reader loops exactly this many times, so the count must match what is
            // written.
            int eventCount = this.DetectorEventList.ExportableDetectorEvents + this.TempPressEventList.Count +
               this.DoEventList.Count + this.ProgramEventList.Count;
            bw.Write(eventCount);
            // Events are written list by list; the constructor reads a type value before each
            // event and routes it to the matching list, whatever the order.
            foreach (DetectorEvent nextEvent in this.DetectorEventList)
            {
                if (nextEvent.Exportable)
                    nextEvent.WriteBinary(bw, ObjectVersion);
            }
            foreach (DoEvent nextEvent in this.DoEventList)
            {
                nextEvent.WriteBinary(bw, ObjectVersion);
            }
            foreach (ProgramEvent nextEvent in this.ProgramEventList)
            {
                nextEvent.WriteBinary(bw, ObjectVersion);
            }
            foreach (TempPressEvent nextEvent in this.TempPressEventList)
            {
                nextEvent.WriteBinary(bw, ObjectVersion);
            }
        }

        public void SaveXmlFile(string filePath)
        {
            // Uses the database version of the current analyzer context.
            this.SaveXmlFile(filePath, AnalyzerContext.Analyzer.DbVersion);
        }
        public void SaveXmlFile(string filePath, Single dbVersion)
        {
            // XElement.Save overwrites any existing file at filePath.
            XElement thisXml = this.GetXml(dbVersion);
            thisXml.Save(filePath);
        }
        internal void WriteXml(XElement parent, Single dbVersion)
        {
            parent.Add(this.GetXml(dbVersion));
        }
        private XElement GetXml(Single dbVersion)
        {
            // The XML always states object version 2, even when dbVersion is below 1 and the flag
            // attributes are left out.
            uint ObjectVersion = 2;
            XElement cycleDataXml = new XElement("CycleData",
             new XAttribute("ObjectVersion", ObjectVersion),
             new XAttribute("CycleTime", this.CycleStopTime),
             new XAttribute("InjectionLagTime", this.CycleStartTime)
             );
            if (DbAccess.MathEx.FloatCompare(dbVersion, 1.0f) >= 0)
            {
                cycleDataXml.Add(new XAttribute("AcqAllChannels", this.AcqAllChannels),
                 new XAttribute("AutoUpdate", this.AutoUpdateCycleTime));
            }

            ObjectVersion = 4;
            if (DbAccess.MathEx.FloatCompare(dbVersion, 4.0f) < 0)
                ObjectVersion = 3;
            // Size adds the full Count of all four lists, so every detector event is counted, not
            // only the exportable ones.
            int eventCount = this.DetectorEventList.Count + this.TempPressEventList.Count +
                this.DoEventList.Count + this.ProgramEventList.Count;
            XElement aaiBaseArray = new XElement("AAIBaseArray",
                 new XAttribute("ObjectVersion", ObjectVersion),
                 new XAttribute("Size", eventCount));
            this.DetectorEventList.WriteXml(aaiBaseArray, ObjectVersion);
            this.DoEventList.WriteXml(aaiBaseArray, ObjectVersion);
            this.ProgramEventList.WriteXml(aaiBaseArray, ObjectVersion);
            // The temperature/pressure list is written in two calls, first with true and then with
            // false. That list's WriteXml decides what each call adds.
            this.TempPressEventList.WriteXml(aaiBaseArray, ObjectVersion, true);
            this.TempPressEventList.WriteXml(aaiBaseArray, ObjectVersion, false);
            cycleDataXml.Add(aaiBaseArray);
            return cycleDataXml;
        }

        /// <summary>
        /// Children are cleaned first, then MarkOld clears this object's new and dirty state.
        /// </summary>
        public override void MarkAllClean()
        {
            this.DetectorEventList.MarkAllClean();
            this.TempPressEventList.MarkAllClean();
            this.DoEventList.MarkAllClean();
            this.ProgramEventList.MarkAllClean();
            MarkOld();
        }


        /// <summary>
        /// Runs this object's rules, then each list's rules, so broken rules show up at every
        /// level.
        /// </summary>
        public override void CheckRules()
        {
            base.CheckRules();
            this.DetectorEventList.CheckRules();
            this.TempPressEventList.CheckRules();
            this.DoEventList.CheckRules();
            this.ProgramEventList.CheckRules();
        }

        protected override void AddBusinessRules()
        {
            this.ValidationRules.AddRule<GcModel.Cycle>(CycleStartTimeLEZero<GcModel.Cycle>, CycleStartTimeProperty);
            // The stop-after-start rule is attached to both properties. The dependent-property
            // link below, made two-way by true, rechecks the other property whenever either one
            // changes.
            this.ValidationRules.AddRule<GcModel.Cycle>(CycleStopTimeGTCycleStartTime<GcModel.Cycle>, CycleStartTimeProperty);
            this.ValidationRules.AddRule<GcModel.Cycle>(CycleStopTimeGTCycleStartTime<GcModel.Cycle>, CycleStopTimeProperty);
            ValidationRules.AddDependentProperty(CycleStartTimeProperty, CycleStopTimeProperty, true);

            // Each event-bound rule hangs on the start or stop property. The DO and program stop
            // rules compare against the events' StartTime, since those checks use a single time
            // per event.
            this.ValidationRules.AddRule<GcModel.Cycle>(CycleStartTimeLEDetrectorEventStartTimes<GcModel.Cycle>, CycleStartTimeProperty);
            this.ValidationRules.AddRule<GcModel.Cycle>(CycleStopTimeGEDetrectorEventStopTimes<GcModel.Cycle>, CycleStopTimeProperty);
            this.ValidationRules.AddRule<GcModel.Cycle>(CycleStartTimeLETempPressEventStartTimes<GcModel.Cycle>, CycleStartTimeProperty);
            this.ValidationRules.AddRule<GcModel.Cycle>(CycleStopTimeGETempPressEventStopTimes<GcModel.Cycle>, CycleStopTimeProperty);
            this.ValidationRules.AddRule<GcModel.Cycle>(CycleStartTimeLEDoEventStartTimes<GcModel.Cycle>, CycleStartTimeProperty);
            this.ValidationRules.AddRule<GcModel.Cycle>(CycleStopTimeGEDoEventStartTimes<GcModel.Cycle>, CycleStopTimeProperty);
            this.ValidationRules.AddRule<GcModel.Cycle>(CycleStartTimeLEProgramEventStartTimes<GcModel.Cycle>, CycleStartTimeProperty);
            this.ValidationRules.AddRule<GcModel.Cycle>(CycleStopTimeGEProgramEventStartTimes<GcModel.Cycle>, CycleStopTimeProperty);
        }

        /// <summary>
        /// Passes for zero or any negative start. For example, a start of 0.1 fails and a start of
        /// -0.5 passes.
        /// </summary>
        private static bool CycleStartTimeLEZero<T>(T target, RuleArgs e) where T : GcModel.Cycle
        {
            bool returnVal = true;
            if (target.ReadProperty<double>(CycleStartTimeProperty) > 0.0d)
            {
                e.Description = "Cycle start time must be less than or equal to zero";
                returnVal = false;
            }
            return returnVal;
        }

        /// <summary>
        /// Equality fails: start 0 with stop 0 breaks the rule, because the window must have
        /// positive length.
        /// </summary>
        private static bool CycleStopTimeGTCycleStartTime<T>(T target, RuleArgs e) where T : GcModel.Cycle
        {
            bool returnVal = true;
            if (target.ReadProperty<double>(GcModel.Cycle.CycleStartTimeProperty) >= target.ReadProperty<double>(CycleStopTimeProperty))
            {
                e.Description = "Cycle stop time must be greater than cycle start time";
                returnVal = false;
            }
            return returnVal;
        }

        /// <summary>
        /// Stops at the first detector event that starts before the cycle start; an empty list
        /// passes. Example: cycle start 0 with an event at -0.2 fails.
        /// </summary>
        private static bool CycleStartTimeLEDetrectorEventStartTimes<T>(T target, RuleArgs e) where T : GcModel.Cycle
        {
            bool returnVal = true;
            foreach (GcModel.DetectorEvent detEvent in target.DetectorEventList)
            {
                if (target.ReadProperty<double>(CycleStartTimeProperty) > detEvent.StartTime)
                {
                    e.Description = "Cycle start time must be less than or equal to the earliest detector event start time";
                    returnVal = false;
                    break;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Fails if any detector event stops after the cycle stop. Example: cycle stop 10 with an
        /// event stopping at 10.5 fails.
        /// </summary>
        private static bool CycleStopTimeGEDetrectorEventStopTimes<T>(T target, RuleArgs e) where T : GcModel.Cycle
        {
            bool returnVal = true;
            foreach (GcModel.DetectorEvent detEvent in target.DetectorEventList)
            {
                if (target.ReadProperty<double>(CycleStopTimeProperty) < detEvent.StopTime)
                {
                    e.Description = "Cycle stop time must be greater than or equal to the latest detector event stop time";
                    returnVal = false;
                    break;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Same start check as for detector events, applied to temperature and pressure events.
        /// </summary>
        private static bool CycleStartTimeLETempPressEventStartTimes<T>(T target, RuleArgs e) where T : GcModel.Cycle
        {
            bool returnVal = true;
            foreach (GcModel.TempPressEvent tempPressEvent in target.TempPressEventList)
            {
                if (target.ReadProperty<double>(CycleStartTimeProperty) > tempPressEvent.StartTime)
                {
                    e.Description = "Cycle start time must be less than or equal to the earliest temperature or pressure event start time";
                    returnVal = false;
                    break;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Same stop check as for detector events, against each temperature or pressure event's
        /// StopTime.
        /// </summary>
        private static bool CycleStopTimeGETempPressEventStopTimes<T>(T target, RuleArgs e) where T : GcModel.Cycle
        {
            bool returnVal = true;
            foreach (GcModel.TempPressEvent tempPressEvent in target.TempPressEventList)
            {
                if (target.ReadProperty<double>(CycleStopTimeProperty) < tempPressEvent.StopTime)
                {
                    e.Description = "Cycle stop time must be greater than or equal to the latest temperature or pressure event stop time";
                    returnVal = false;
                    break;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// DO events are checked only by their StartTime, against the cycle start.
        /// </summary>
        private static bool CycleStartTimeLEDoEventStartTimes<T>(T target, RuleArgs e) where T : GcModel.Cycle
        {
            bool returnVal = true;
            foreach (GcModel.DoEvent doEvent in target.DoEventList)
            {
                if (target.ReadProperty<double>(CycleStartTimeProperty) > doEvent.StartTime)
                {
                    e.Description = "Cycle start time must be less than or equal to the earliest DO event time";
                    returnVal = false;
                    break;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// The DO event's StartTime must not be later than the cycle stop; equality passes.
        /// </summary>
        private static bool CycleStopTimeGEDoEventStartTimes<T>(T target, RuleArgs e) where T : GcModel.Cycle
        {
            bool returnVal = true;
            foreach (GcModel.DoEvent doEvent in target.DoEventList)
            {
                if (target.ReadProperty<double>(CycleStopTimeProperty) < doEvent.StartTime)
                {
                    e.Description = "Cycle stop time must be greater than or equal to the latest DO event time";
                    returnVal = false;
                    break;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Program events are checked only by their StartTime, against the cycle start.
        /// </summary>
        private static bool CycleStartTimeLEProgramEventStartTimes<T>(T target, RuleArgs e) where T : GcModel.Cycle
        {
            bool returnVal = true;
            foreach (GcModel.ProgramEvent progEvent in target.ProgramEventList)
            {
                if (target.ReadProperty<double>(CycleStartTimeProperty) > progEvent.StartTime)
                {
                    e.Description = "Cycle start time must be less than or equal to the earliest program event time";
                    returnVal = false;
                    break;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// A program event at exactly the cycle stop passes; one later than the stop fails.
        /// </summary>
        private static bool CycleStopTimeGEProgramEventStartTimes<T>(T target, RuleArgs e) where T : GcModel.Cycle
        {
            bool returnVal = true;
            foreach (GcModel.ProgramEvent progEvent in target.ProgramEventList)
            {
                if (target.ReadProperty<double>(CycleStopTimeProperty) < progEvent.StartTime)
                {
                    e.Description = "Cycle stop time must be greater than or equal to the latest program event time";
                    returnVal = false;
                    break;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Cycle rules depend on the event times, so they must be rechecked when children change.
        /// PropertyChanged is raised for both properties so bound views refresh their broken-rule
        /// state.
        /// </summary>
        protected override void OnChildChanged(ChildChangedEventArgs e)
        {
            base.OnChildChanged(e);
            Type childType = e.ChildObject.GetType();
            // Rules are rechecked when an event object's StartTime or StopTime changes, or when
            // any change is reported by one of the four lists themselves.
            if (((childType == typeof(DetectorEvent) || childType == typeof(TempPressEvent) || childType == typeof(DoEvent)
                  || childType == typeof(ProgramEvent)) &&
                (e.PropertyChangedArgs.PropertyName == "StartTime" || e.PropertyChangedArgs.PropertyName == "StopTime")) ||
                 (childType == typeof(DetectorEventList) || childType == typeof(TempPressEventList) ||
                  childType == typeof(DoEventList) || childType == typeof(ProgramEventList)))
            {
                ValidationRules.CheckRules("CycleStartTime");
                ValidationRules.CheckRules("CycleStopTime");
                OnPropertyChanged("CycleStartTime");
                OnPropertyChanged("CycleStopTime");
            }

        }
        #endregion

        #region Factory Methods
        /// <summary>
        /// Returns null when the connection is not open. Otherwise the method row is found by the
        /// key (application id, method id), and its "bin_cyc" column supplies the bytes. A DBNull
        /// column becomes null through "as", giving a default cycle.
        /// </summary>
        internal static GcModel.Cycle GetCycle(Method method)
        {
            Cycle retVal = null;
            RtrdbConnection rtrdbConnection = method.DbConnection;
            if (rtrdbConnection.IsConnected)
            {
                object[] pkeys = { method.ApplicationId, method.Id };
                DataRow methodRow = rtrdbConnection.method.Rows.Find(pkeys);

                byte[] binCyc = methodRow["bin_cyc"] as byte[];
                retVal = new GcModel.Cycle(binCyc, method.ApplicationId, method.Id);
            }
            return retVal;
        }

        /// <summary>
        /// Builds from bytes with explicit ids; the result is marked old.
        /// </summary>
        internal static GcModel.Cycle GetCycle(byte[] bin, int appId, int metId)
        {
            return new GcModel.Cycle(bin, appId, metId);
        }

        /// <summary>
        /// Builds an empty cycle that stays new, because this constructor does not call MarkOld.
        /// </summary>
        internal static GcModel.Cycle NewCycle(int appId)
        {
            return new GcModel.Cycle(appId);
        }

        /// <summary>
        /// Ids are stored before any list is touched, because the lazy detector list reads
        /// _applicationId when it is created. A null array leaves the registered defaults in place.
        /// </summary>
        private Cycle(byte[] bin, int appId, int metId)
        {
            MarkAsChild();
            _applicationId = appId;
            _methodId = metId;
            if (bin != null)
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bin))
                {
                    using (System.IO.BinaryReader cycleDataReader = new System.IO.BinaryReader(ms))
                    {
                        // The header string is read and discarded without checking its content.
                        EZChromBinaryUtilities.ReadString(cycleDataReader); //Eat string
                        uint cycleDataObjectVersion = cycleDataReader.ReadUInt32();
                        LoadProperty<double>(CycleStopTimeProperty, cycleDataReader.ReadDouble());
                        LoadProperty<double>(CycleStartTimeProperty, cycleDataReader.ReadDouble());
                        bool acqAllChannels = false;
                        // Defaults for data without flags: acquire-all false, auto-update true.
                        // Flags are read only when the version is exactly 2.
                        bool autoUpdate = true;
                        if (cycleDataObjectVersion == 2)
                        {
                            acqAllChannels = cycleDataReader.ReadInt32() > 0;
                            autoUpdate = cycleDataReader.ReadInt32() > 0;
                        }
                        // LoadProperty bypasses the setters, so loading AcqAllChannels neither
                        // forces AutoUpdateCycleTime nor pushes times into the detector list.
                        LoadProperty<bool>(AutoUpdateCycleTimeProperty, autoUpdate);
                        LoadProperty<bool>(AcqAllChannelsProperty, acqAllChannels);
                        EZChromBinaryUtilities.ReadString(cycleDataReader); //Eat string
                        // From here the event array header is read, and its version applies to
                        // every event read below.
                        cycleDataObjectVersion = cycleDataReader.ReadUInt32();
                        int howMany = cycleDataReader.ReadInt32();
                        // List-changed notifications are turned off while events are added in
                        // bulk, then turned back on once the loop ends.
                        this.DetectorEventList.RaiseListChangedEvents = false;
                        this.TempPressEventList.RaiseListChangedEvents = false;
                        this.DoEventList.RaiseListChangedEvents = false;
                        this.ProgramEventList.RaiseListChangedEvents = false;
                        for (int i = 0; i < howMany; i++)
                        {
                            // Each event starts with an Int32 type value that selects which list
                            // gets the event.
                            MethodDataType eventType = (MethodDataType)cycleDataReader.ReadInt32();

                            switch (eventType)
                            {
                                case MethodDataType.DigitalOutputEvent:
                                    DoEvent doEvent = DoEvent.GetDoEvent(cycleDataReader, cycleDataObjectVersion, appId);
                                    this.DoEventList.Add(doEvent);
                                    break;
                                case MethodDataType.Program:
                                    ProgramEvent progEvent = ProgramEvent.GetProgramEvent(cycleDataReader, cycleDataObjectVersion);
                                    this.ProgramEventList.Add(progEvent);
                                    break;
                                case MethodDataType.DataAcquisition:
                                    // Detector events are handed to the list through
                                    // SetDetectorEvent together with the method id, rather than
                                    // created and added here.
                                    this.DetectorEventList.SetDetectorEvent(cycleDataReader, cycleDataObjectVersion, this._methodId);
                                    break;
                                case MethodDataType.Temperature:
                                // Temperature and pressure share one list, and the type is passed
                                // on so each event keeps its kind.
                                case MethodDataType.Pressure:
                                    TempPressEvent tempPressEvent = TempPressEvent.GetTempPressEvent(cycleDataReader, cycleDataObjectVersion, appId, eventType);
                                    this.TempPressEventList.Add(tempPressEvent);
                                    break;
                            }
                        }
                        // After loading, new items are allowed in three lists; the detector list's
                        // AllowNew is left unchanged here.
                        this.TempPressEventList.AllowNew = true;
                        this.DoEventList.AllowNew = true;
                        this.ProgramEventList.AllowNew = true;
                        this.DoEventList.RaiseListChangedEvents = true;
                        this.DetectorEventList.RaiseListChangedEvents = true;
                        this.TempPressEventList.RaiseListChangedEvents = true;
                        this.ProgramEventList.RaiseListChangedEvents = true;
                    }
                }
            }
            // Marks the object as old and clean, including one built from null bytes, so a loaded
            // cycle is not treated as new.
            MarkOld();
        }

        /// <summary>
        /// Used by NewCycle; all other state comes from the registered defaults and the lazily
        /// created lists.
        /// </summary>
        private Cycle(int appId)
        {
            MarkAsChild();
            _applicationId = appId;
        }
        #endregion
    }
}
