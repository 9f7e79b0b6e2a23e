/*
 * Holds one detector's data-acquisition settings inside a method cycle: its on/off flag, sampling
 * frequency, start and stop times in minutes, balance limit and device type. When the owning Cycle
 * has AutoUpdateCycleTime set, changing the start or stop time stretches the cycle's start or stop
 * to cover every sibling DetectorEvent in the same DetectorEventList, and then asks Method to
 * recheck detector time rules for this Id. The validation rules compare the acquisition window
 * with the cycle bounds and with the peaks, integration events, group elements and smoothing items
 * that share this detector's Id on the ancestor Method. WriteBinary and WriteXml store the window
 * as a start time plus a run time, with fields gated by object version, and SetDetectorEvent
 * rebuilds the window from that same binary layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Csla;
using Csla.Validation;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// DetectorEvent class - defines detector events for each cycle of analysis.
    /// </summary>
    [Serializable]
    public class DetectorEvent : CycleEvent<DetectorEvent>
    {
        #region Public Properties

        /// <summary>
        /// CSLA-managed name; the setter is private, so the value is only placed through
        /// LoadProperty in the constructor.
        /// </summary>
        static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name"));

        /// <summary>
        /// Get or set name.
        /// </summary>
        public string Name
        {
            get { return GetProperty(NameProperty); }
            private set { SetProperty(NameProperty, value); }
        }

        /// <summary>
        /// Defaults to SamplingFrequencyHz._10; the enum's numeric value is treated as hertz when
        /// the period is computed as 1 / frequency.
        /// </summary>
        static PropertyInfo<SamplingFrequencyHz> SamplingFrequencyProperty = RegisterProperty<SamplingFrequencyHz>(
            new PropertyInfo<SamplingFrequencyHz>("SamplingFrequency", "SamplingFrequency", SamplingFrequencyHz._10));

        /// <summary>
        /// Get or set sampling frequency.
        /// </summary>
        public SamplingFrequencyHz SamplingFrequency
        {
            get { return GetProperty(SamplingFrequencyProperty); }
            set { SetProperty(SamplingFrequencyProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether this detector's data is to be processed and shown to user
        /// </summary>
        /// <value>true is yes, false is no</value>
        public override bool Use
        {
            get { return base.Use; }
            set
            {
                // The change is measured before base.Use is assigned, so the detector time rules
                // rerun only when the flag actually flips.
                bool change = !(this.Use == value);
                base.Use = value;
                if (change)
                {
                    // Switching Use matters to every per-detector rule below, since each of them
                    // passes at once for an unused detector.
                    Method.CheckDetectorSpecificTimeRules(this, Id);
                }
            }
        }

        /// <summary>
        /// Acquisition start time in minutes
        /// </summary>
        public override double StartTime
        {
            get { return base.StartTime; }
            set
            {
                // Assumes this event is attached beneath a Cycle and sits directly in a
                // DetectorEventList; the casts depend on that tree shape.
                Cycle cycle = (Cycle)this.GetAncestor(typeof(Cycle));
                if (cycle.AutoUpdateCycleTime)
                {
                    DetectorEventList detectorEventList = (DetectorEventList)this.GetParent();
                    double newTime = value;
                    // After this loop, newTime is the smallest of the incoming value and every
                    // sibling's start time. Example: setting 2.0 while a sibling starts at -0.5
                    // gives newTime -0.5.
                    foreach (DetectorEvent detEvent in detectorEventList) //in case of another detector is too early, move cycle start time
                    {
                        if (detEvent != this && detEvent.StartTime < newTime)
                        {
                            newTime = detEvent.StartTime;
                        }
                    }
                    // A positive earliest start never pulls the cycle start forward to it; it only
                    // lifts a negative cycle start to zero. Example: earliest 1.5 with cycle start
                    // -0.3 sets the cycle start to 0, and a cycle start of 0 stays unchanged.
                    if (newTime > 0) // a positive start time only resets a negative cycle start time to zero
                    {
                        if (cycle.CycleStartTime < 0)
                        {
                            cycle.CycleStartTime = 0;
                        }
                    }
                    else if (newTime < cycle.CycleStartTime || newTime > cycle.CycleStartTime)
                    {
                        cycle.CycleStartTime = newTime;
                    }
                }
                // The value is stored only after the cycle has been adjusted, so the rule check
                // that follows sees the new cycle bounds and the new start together.
                base.StartTime = value;
                Method.CheckDetectorSpecificTimeRules(this, Id);
            }
        }

        /// <summary>
        /// Acquisition stop time in minutes
        /// </summary>
        public override double StopTime
        {
            get { return base.StopTime; }
            set
            {
                Cycle cycle = (Cycle)this.GetAncestor(typeof(Cycle));
                if (cycle.AutoUpdateCycleTime)
                {
                    DetectorEventList detectorEventList = (DetectorEventList)this.GetParent();
                    double newTime = value;
                    // After this loop, newTime is the largest of the incoming value and every
                    // sibling's stop time. The cycle stop is then set to exactly that value, so it
                    // can both grow and shrink. Example: setting 8 while a sibling stops at 12
                    // makes the cycle stop 12.
                    foreach (DetectorEvent detEvent in detectorEventList) //in case of another detector is too later, move cycle stop time
                    {
                        if (detEvent != this && detEvent.StopTime > newTime)
                        {
                            newTime = detEvent.StopTime;
                        }
                    }
                    if (newTime > cycle.CycleStopTime || newTime < cycle.CycleStopTime)
                    {
                        cycle.CycleStopTime = newTime;
                    }
                }
                base.StopTime = value;
                Method.CheckDetectorSpecificTimeRules(this, Id);
            }
        }

        /// <summary>
        /// Defaults to 10,000,000. It is written to storage only from object version 2 onward.
        /// </summary>
        private static PropertyInfo<double> BalanceLimitProperty = RegisterProperty<double>(new PropertyInfo<double>("BalanceLimit", "Balance Limit", 10000000.0));
        public double BalanceLimit
        {
            get { return GetProperty(BalanceLimitProperty); }
            set { SetProperty(BalanceLimitProperty, value); }
        }

        /// <summary>
        /// Defaults to "TCD", but each constructor call loads the device type it is given, even an
        /// empty string. It is otherwise loaded only from version 3 binary data.
        /// </summary>
        private static PropertyInfo<string> DeviceTypeProperty = RegisterProperty<string>(new PropertyInfo<string>("DeviceType", "Device Type", "TCD"));
        public string DeviceType
        {
            get { return GetProperty(DeviceTypeProperty); }
            private set { SetProperty(DeviceTypeProperty, value); }
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// These ids are excluded from serialization. _applicationId is set by the constructor and
        /// _methodId by SetDetectorEvent.
        /// </summary>
        [field: NonSerialized]
        private int _applicationId = 0;
        [field: NonSerialized]
        private int _methodId = 0;
        /// <summary>
        /// The Y-axis scale and its unit label are kept only as fields. They are written and read
        /// only from object version 2 onward.
        /// </summary>
        private double _yMultiplier = 1e-6;
        private string _yUnits = "Volts";
        /// <summary>
        /// Hardware id text. The constructor sets it to the detector id as a string, and
        /// SetDetectorEvent replaces it with the value the caller passes in.
        /// </summary>
        private string _detHwID = String.Empty;
        #endregion

        #region Event Handling

        /// <summary>
        /// Writes the record in a fixed order: data type, hardware id, Id, Use as 1 or 0, period,
        /// start time and run time, then the version 2 and version 3 extras. SetDetectorEvent reads
        /// the part from the Use flag onward in the same order, so both methods must change
        /// together.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw, uint objectVersion)
        {
            MethodDataType dataType = MethodDataType.DataAcquisition;
            bw.Write((Int32)dataType);
            EZChromBinaryUtilities.WriteString(bw, _detHwID);
            bw.Write(Id);  
            bw.Write(Use?1:0);
            // The period is the reciprocal of the frequency's numeric value. Example: a value of
            // 20 gives a period of 0.05.
            double period = 1.0 / (double)SamplingFrequency;
            bw.Write(period);
            bw.Write(StartTime);
            // Run time is stop minus start, except that a negative start writes the stop time
            // unchanged. Example: start 1.0, stop 5.0 gives 4.0; start -0.5, stop 5.0 gives 5.0.
            // SetDetectorEvent reverses this exactly.
            double runTime = (StartTime < 0) ? StopTime : StopTime - (double)StartTime;
            bw.Write(runTime);
            // Higher object versions append fields after the base ones, so older readers still
            // find the base fields where they expect them.
            if (objectVersion >= 2)
            {
                bw.Write(BalanceLimit);
                bw.Write(_yMultiplier);
                EZChromBinaryUtilities.WriteString(bw, _yUnits);
            }
            if (objectVersion >= 3)
            {
                EZChromBinaryUtilities.WriteString(bw, DeviceType);
            }
        }
        /// <summary>
        /// Gets whether this detector event has a non-empty acquisition window
        /// </summary>
        /// <value>true if start time is less than stop time</value>
        internal bool Exportable
        {
            get
            {
                // Uses the tolerant MathEx.DoubleCompare, so a window whose start and stop compare
                // equal is not exportable.
                return MathEx.DoubleCompare(StartTime, StopTime) < 0;
            }
        }

        /// <summary>
        /// Emits the same values as WriteBinary, as attributes of a DetectorEvent element, using
        /// the same version gates. The data type is not written here, and the device type appears
        /// under the attribute name DetectorType.
        /// </summary>
        public void WriteXml(XElement parent, uint objectVersion)
        {
            XElement detector = new XElement("DetectorEvent",
                     new XAttribute("DetectorHardwareID", _detHwID),
                     new XAttribute("DetectorID", Id),
                     new XAttribute("Use", Use),
                     new XAttribute("Period", 1.0 / (double)SamplingFrequency),
                     new XAttribute("StartTime", StartTime),
                     new XAttribute("RunTime", (StartTime < 0) ? StopTime : StopTime - StartTime)
                     );
            if (objectVersion >= 2)
            {
                detector.Add(new XAttribute("BalanceLimit", BalanceLimit),
                             new XAttribute("YMultiplier", _yMultiplier),
                             new XAttribute("YUnits", _yUnits));
            }
            if (objectVersion >= 3)
            {
                detector.Add(new XAttribute("DetectorType", DeviceType));
            }

            parent.Add(detector);
        }

        /// <summary>
        /// Copy detector event.
        /// </summary>
        /// <param name="sourceEvent">Source DetectorEvent object</param>
        public void Copy(DetectorEvent sourceEvent)
        {
            // Each assignment goes through the public setters. Use, StartTime and StopTime each
            // trigger the detector time recheck, and the two time setters may also move cycle
            // bounds. Name, DeviceType, hardware id and Y scaling are not copied.
            Use = sourceEvent.Use;
            SamplingFrequency = sourceEvent.SamplingFrequency;
            StartTime = sourceEvent.StartTime;
            StopTime = sourceEvent.StopTime;
            BalanceLimit = sourceEvent.BalanceLimit;
        }

        protected override void AddBusinessRules()
        {
            // The third argument is the rule priority. The start-before-stop rule is attached to
            // both properties, and the bidirectional dependency makes a change to either time
            // rerun the other time's rules.
            ValidationRules.AddRule<DetectorEvent>(EventStartTimeLEEventStopTime<DetectorEvent>, StartTimeProperty, 1);
            ValidationRules.AddRule<DetectorEvent>(EventStartTimeLEEventStopTime<DetectorEvent>, StopTimeProperty, 2);
            ValidationRules.AddDependentProperty(StartTimeProperty, StopTimeProperty, true);

            // These generic rules come from CycleEvent and keep the window inside the cycle's
            // start and stop times.
            ValidationRules.AddRule<DetectorEvent>(EventStartTimeGECycleStartTime<DetectorEvent>, StartTimeProperty, 3);
            ValidationRules.AddRule<DetectorEvent>(EventStopTimeLECycleStopTime<DetectorEvent>, StopTimeProperty, 4);
            // Each rule from here on does nothing, and passes, while Use is false. Each one looks
            // up the table on the ancestor Method whose DetectorId matches this event's Id.
            ValidationRules.AddRule<DetectorEvent>(DetectorStartTimeLTExpectedPeakRT, StartTimeProperty, 5);
            ValidationRules.AddRule<DetectorEvent>(DetectorStopTimeGTExpectedPeakRT, StopTimeProperty, 6);
            ValidationRules.AddRule<DetectorEvent>(DetectorStartTimeLEIntegrationTime, StartTimeProperty, 7);
            ValidationRules.AddRule<DetectorEvent>(DetectorStopTimeGEIntegrationTime, StopTimeProperty, 8);
            ValidationRules.AddRule<DetectorEvent>(DetectorStartTimeLEGroupElementTime, StartTimeProperty, 9);
            ValidationRules.AddRule<DetectorEvent>(DetectorStopTimeGEGroupElementTime, StopTimeProperty, 10);
            ValidationRules.AddRule<DetectorEvent>(DetectorStartTimeLESmoothingItemTime, StartTimeProperty, 9);
            ValidationRules.AddRule<DetectorEvent>(DetectorStopTimeGESmoothingItemTime, StopTimeProperty, 10);
        }
        #endregion

        #region Validation

        /// <summary>
        /// Check data acquisition start time EventStartTime LT expected retention times of all used peaks
        /// </summary>
        /// <param name="de">DetectorEvent being checked</param>
        /// <param name="e">Validation rule argument</param>
        /// <returns>true if check passes, false if not</returns>
        protected static bool DetectorStartTimeLTExpectedPeakRT(DetectorEvent de, RuleArgs e)
        {
            // Uses the first NamedPeakArray matching this detector, and passes when there is none.
            // The start must be strictly before every used peak's expected retention time.
            // Example: start 1.0 against a peak at 1.0 fails.
            bool retVal = true;
            if (de.Use)
            {
                Method metParent = de.GetAncestor(typeof(Method)) as Method;
                NamedPeakArray nparray = metParent.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == de.Id);
                if (nparray != null)
                {
                    foreach (NamedPeak pk in nparray.NamedPeakList)
                    {
                        if (pk.IsUsed)
                        {
                            if (MathEx.DoubleCompare(de.StartTime, pk.ExpectedRT) >= 0)
                            {
                                e.Description = "Data acquisition start time must be less than expected retention times of all the peaks defined for this detector";
                                retVal = false;
                                break;
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Check data acquisition stop time EventStopTime GT expected retention times of all used peaks
        /// </summary>
        /// <param name="de">DetectorEvent being checked</param>
        /// <param name="e">Validation rule argument</param>
        /// <returns>true if check passes, false if not</returns>
        protected static bool DetectorStopTimeGTExpectedPeakRT(DetectorEvent de, RuleArgs e)
        {
            // Mirror of the start check: the stop must be strictly after every used peak's
            // expected retention time. Example: stop 10.0 against a peak at 10.0 fails.
            bool retVal = true;
            if (de.Use)
            {
                Method metParent = de.GetAncestor(typeof(Method)) as Method;
                NamedPeakArray nparray = metParent.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == de.Id);
                if (nparray != null)
                {
                    foreach (NamedPeak pk in nparray.NamedPeakList)
                    {
                        if (pk.IsUsed)
                        {
                            if (MathEx.DoubleCompare(de.StopTime, pk.ExpectedRT) <= 0)
                            {
                                e.Description = "Data acquisition stop time must be greater than expected retention times of all the peaks defined for this detector";
                                retVal = false;
                                break;
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Check data acquisition start time EventStartTime LE integration times
        /// </summary>
        /// <param name="de">DetectorEvent being checked</param>
        /// <param name="e">Validation rule argument</param>
        /// <returns>true if check passes, false if not</returns>
        protected static bool DetectorStartTimeLEIntegrationTime(DetectorEvent de, RuleArgs e)
        {
            // Skips unused events and events that apply to the entire time. The start must not be
            // later than each event's start time, nor later than its stop time when UseStopTime is
            // set. Example: start 2.0 against an event at 1.5 fails.
            bool retVal = true;
            if (de.Use)
            {
                Method metParent = de.GetAncestor(typeof(Method)) as Method;
                IntEventTable ietParent = metParent.IntEventTableList.FirstOrDefault(p => p.DetectorId == de.Id);
                if (ietParent != null)
                {
                    foreach (IntEvent pk in ietParent.IntEventList)
                    {
                        if (pk.Used)
                        {
                            if (!pk.ApplyToEntireTime)
                            {
                                if (MathEx.DoubleCompare(de.StartTime, pk.StartTime) > 0 || (pk.UseStopTime && MathEx.DoubleCompare(de.StartTime, pk.StopTime) > 0))
                                {
                                    e.Description = "Data acquisition start time must be less than or equal to integration times of all the integration events defined for this detector";
                                    retVal = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Check data acquisition stop time EventStopTime GE integration times
        /// </summary>
        /// <param name="de">DetectorEvent being checked</param>
        /// <param name="e">Validation rule argument</param>
        /// <returns>true if check passes, false if not</returns>
        protected static bool DetectorStopTimeGEIntegrationTime(DetectorEvent de, RuleArgs e)
        {
            // The stop must not be earlier than each relevant event's start time, nor earlier than
            // its stop time when UseStopTime is set. Example: stop 8.0 against an event stopping
            // at 9.0 fails.
            bool retVal = true;
            if (de.Use)
            {
                Method metParent = de.GetAncestor(typeof(Method)) as Method;
                IntEventTable ietParent = metParent.IntEventTableList.FirstOrDefault(p => p.DetectorId == de.Id);
                if (ietParent != null)
                {
                    foreach (IntEvent pk in ietParent.IntEventList)
                    {
                        if (pk.Used)
                        {
                            if (!pk.ApplyToEntireTime)
                            {
                                if (MathEx.DoubleCompare(de.StopTime, pk.StartTime) < 0 || (pk.UseStopTime && MathEx.DoubleCompare(de.StopTime, pk.StopTime) < 0))
                                {
                                    e.Description = "Data acquisition stop time must be greater than or equal to integration times of all the integration events defined for this detector";
                                    retVal = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Check data acquisition start time EventStartTime LE to timings of all group elements defined for this detector
        /// </summary>
        /// <param name="de">DetectorEvent being checked</param>
        /// <param name="e">Validation rule argument</param>
        /// <returns>true if check passes, false if not</returns>
        protected static bool DetectorStartTimeLEGroupElementTime(DetectorEvent de, RuleArgs e)
        {
            // Checks every element of each used group against both the element's Start and its
            // Stop. The break leaves only the element loop, so later groups are still scanned, but
            // once the result is false it stays false.
            bool retVal = true;
            if (de.Use)
            {
                Method metParent = de.GetAncestor(typeof(Method)) as Method;
                GroupArray grParent = metParent.GroupArrayList.FirstOrDefault(p => p.DetectorId == de.Id);
                if (grParent != null)
                {
                    foreach (Group pk in grParent.GroupList)
                    {
                        if (pk.IsUsed)
                        {
                            foreach (GroupElement ge in pk.GroupElementArray)
                            {
                                if (MathEx.DoubleCompare(de.StartTime, ge.Start) > 0 || MathEx.DoubleCompare(de.StartTime, ge.Stop) > 0)
                                {
                                    e.Description = "Data acquisition start time must be less than or equal to start and stop times of all the group elements defined for this detector";
                                    retVal = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Check data acquisition stop time EventStopTime GE timings of all group elements defined for this detector
        /// </summary>
        /// <param name="de">DetectorEvent being checked</param>
        /// <param name="e">Validation rule argument</param>
        /// <returns>true if check passes, false if not</returns>
        protected static bool DetectorStopTimeGEGroupElementTime(DetectorEvent de, RuleArgs e)
        {
            // The stop must be at or after both the Start and the Stop of every element in each
            // used group. Example: stop 6.0 against an element ending at 6.5 fails.
            bool retVal = true;
            if (de.Use)
            {
                Method metParent = de.GetAncestor(typeof(Method)) as Method;
                GroupArray grParent = metParent.GroupArrayList.FirstOrDefault(p => p.DetectorId == de.Id);
                if (grParent != null)
                {
                    foreach (Group pk in grParent.GroupList)
                    {
                        if (pk.IsUsed)
                        {
                            foreach (GroupElement ge in pk.GroupElementArray)
                            {
                                if (MathEx.DoubleCompare(de.StopTime, ge.Start) < 0 || MathEx.DoubleCompare(de.StopTime, ge.Stop) < 0)
                                {
                                    e.Description = "Data acquisition stop time must be greater than or equal to start and stop times of all the group elements defined for this detector";
                                    retVal = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Check data acquisition start time EventStartTime LE to timings of all smoothing items defined for this detector
        /// </summary>
        /// <param name="de">DetectorEvent being checked</param>
        /// <param name="e">Validation rule argument</param>
        /// <returns>true if check passes, false if not</returns>
        protected static bool DetectorStartTimeLESmoothingItemTime(DetectorEvent de, RuleArgs e)
        {
            // Considers only smoothing items that are enabled and not marked EntireTime. The start
            // must be at or before both FromTime and ToTime of each such item.
            bool retVal = true;
            if (de.Use)
            {
                Method metParent = de.GetAncestor(typeof(Method)) as Method;
                SmoothArray smParent = metParent.SmoothArrayList.FirstOrDefault(p => p.DetectorId == de.Id);
                if (smParent != null)
                {
                    foreach (SmoothItem pk in smParent.SmoothItemList)
                    {
                        if (pk.Enabled && !pk.EntireTime)
                        {
                            if (MathEx.DoubleCompare(de.StartTime, pk.FromTime) > 0 || MathEx.DoubleCompare(de.StartTime, pk.ToTime) > 0)
                            {
                                e.Description = "Data acquisition start time must be less than or equal to smoothing times of all the smotthing items defined for this detector";
                                retVal = false;
                                break;
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Check data acquisition stop time EventStopTime GE timings of all smoothing items defined for this detector
        /// </summary>
        /// <param name="de">DetectorEvent being checked</param>
        /// <param name="e">Validation rule argument</param>
        /// <returns>true if check passes, false if not</returns>
        protected static bool DetectorStopTimeGESmoothingItemTime(DetectorEvent de, RuleArgs e)
        {
            // Same filter as the start check. The stop must be at or after both FromTime and
            // ToTime of each enabled, time-limited smoothing item.
            bool retVal = true;
            if (de.Use)
            {
                Method metParent = de.GetAncestor(typeof(Method)) as Method;
                SmoothArray smParent = metParent.SmoothArrayList.FirstOrDefault(p => p.DetectorId == de.Id);
                if (smParent != null)
                {
                    foreach (SmoothItem pk in smParent.SmoothItemList)
                    {
                        if (pk.Enabled && !pk.EntireTime)
                        {
                            if (MathEx.DoubleCompare(de.StopTime, pk.FromTime) < 0 || MathEx.DoubleCompare(de.StopTime, pk.ToTime) < 0)
                            {
                                e.Description = "Data acquisition stop time must be greater than or equal to smoothing times of all the smotthing items defined for this detector";
                                retVal = false;
                                break;
                            }
                        }
                    }
                }
            }
            return retVal;
        }
        #endregion



        #region Internal & Private Methods

        /// <summary>
        /// Reruns every rule on this object, then raises change notifications for both times so
        /// that bound views refresh their error state even though neither value changed.
        /// </summary>
        internal void ValidateDetectorTimes()
        {
            CheckRules();
            OnPropertyChanged("StartTime");
            OnPropertyChanged("StopTime");
        }

        /// <summary>
        /// Loads an empty device type, which replaces the "TCD" default.
        /// </summary>
        internal static DetectorEvent NewDetectorEvent(int appId,int detId, string detName)
        {
            return new DetectorEvent(appId, detId, detName, String.Empty);
        }

        /// <summary>
        /// used for new method editor
        /// </summary>
        public static DetectorEvent NewDetectorEvent(AppDetector appDet)
        {
            // Resolves the application id from the AppDetector's parent application, and takes the
            // id, name and device type text from the detector itself.
            GcApplication gcApp = AnalyzerContext.GetParentApplication(appDet);
            return new DetectorEvent(gcApp.Id, appDet.Id, appDet.Name, appDet.DetectorTypeText);
        }
        /// <summary>
        /// {ctor} DetectorEvent
        /// </summary>
        /// <param name="appId">Application Id</param>
        /// <param name="detId">id of detector</param>
        /// <param name="detName">Name of detector</param>
        /// <param name="deviceType">Type of detector device</param>
        private DetectorEvent(int appId, int detId, string detName, string deviceType)
        {
            // Marked as a child because it lives inside a list owned by a parent object.
            // LoadProperty bypasses the overridden setters, so no cycle adjustment or rule check
            // runs here. Use starts false and stop time 0, and MarkOld leaves the object marked as
            // neither new nor dirty.
            MarkAsChild();
            EventType = MethodDataType.DataAcquisition;
            _applicationId = appId;
            LoadProperty(IdProperty, detId);
            _detHwID = detId.ToString();
            LoadProperty(NameProperty, detName);
            LoadProperty<bool>(UseProperty, false);
            LoadProperty<double>(StopTimeProperty, 0.0);
            LoadProperty<string>(DeviceTypeProperty, deviceType);
            MarkOld();
        }

        /// <summary>
        /// Expects the reader to be positioned at the Use flag; the data type, hardware id and Id
        /// that WriteBinary writes first must already have been consumed by the caller. Values go
        /// in through LoadProperty, so no setter side effects run.
        /// </summary>
        internal void SetDetectorEvent(BinaryReader br, string detHwID, uint objectVersion, int metId)
        {
            _detHwID = detHwID;
            _methodId = metId;

            LoadProperty<bool>(UseProperty, br.ReadInt32() > 0 ? true : false);
            double period = br.ReadDouble();
            // The frequency is rebuilt by rounding the reciprocal of the period and casting it to
            // the enum. Example: 0.05 gives 20. A value with no matching enum member is still cast
            // without a check.
            SamplingFrequencyHz samplingFrequency = (SamplingFrequencyHz)(int)Math.Round(1.0 / period);
            LoadProperty<SamplingFrequencyHz>(SamplingFrequencyProperty, samplingFrequency);
            LoadProperty<double>(StartTimeProperty, br.ReadDouble());
            double runTime = br.ReadDouble();
            // Reverses the run-time encoding. A negative start means the stored run time is the
            // stop time itself; otherwise stop = start + run time. Example: start 1.0 and run time
            // 4.0 give stop 5.0.
            LoadProperty<double>(StopTimeProperty, StartTime < 0 ? runTime : (StartTime + runTime));
            // Files older than version 2 get a balance limit of 1,000,000, and the Y multiplier
            // and units keep their field defaults.
            double balanceLimit = 1e6;
            if (objectVersion >= 2)
            {
                balanceLimit = br.ReadDouble();
                _yMultiplier = br.ReadDouble();
                _yUnits = EZChromBinaryUtilities.ReadString(br);
            }
            LoadProperty<double>(BalanceLimitProperty, balanceLimit);
            if (objectVersion >= 3)
            {
                LoadProperty<string>(DeviceTypeProperty, EZChromBinaryUtilities.ReadString(br));
            }
            // Clears the new and dirty state, so a freshly loaded event is not reported as
            // modified.
            MarkOld();
        }
        #endregion
    }
}
