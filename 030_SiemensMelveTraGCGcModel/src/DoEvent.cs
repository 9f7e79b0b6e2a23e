/*
 * Models a digital-output event within a method cycle: a switch action (off, on or a timed pulse)
 * at a start time, with detector, trace and slope-trigger settings, and the run modes it applies
 * to. Events are created empty or with an Id, or read from a binary stream, and are written back
 * as binary or XML. Both writers and the binary reader share one normalization rule. A pulse
 * duration is kept only for object version 4 and later, and only when it is positive and the
 * switch is Pulse; a pulse without a usable duration is written as On. The name comes from the
 * parent application's digital-output list when the event has a parent, and otherwise from the
 * name stored in the binary data.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using Csla;
using Csla.Core;
using Csla.Validation;
using Common;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class DoEvent : CycleEvent<DoEvent>
    {
        #region Business Methods

        private String _doName = String.Empty;
        /// <summary>
        /// The detector, trace and slope fields are set only by the binary reader and are written
        /// back unchanged. Detector name and Id default to "All" and -1.
        /// </summary>
        private String _detName = "All";
        private int _detId = -1;
        private int _traceId;
        private CompareType _compare = CompareType.eGreaterThan;
        private bool _slopeDetect;
        private int _slope;
        private double _delay;

        /// <summary>
        /// Looks up the output with a matching Id in the parent application. If there is a parent
        /// but no match, the name is empty; _doName is used only when there is no parent.
        /// </summary>
        public string Name
        {
            get
            {
                string name = String.Empty;
                GcApplication app = AnalyzerContext.GetParentApplication(this);
                if (app != null)
                {
                    AppDo ado = app.DoList.FirstOrDefault(p => p.Id == Id);
                    if (ado != null)
                        name = ado.Name;
                }
                else
                    name = _doName;
                return name;
            }
        }

        private static PropertyInfo<ValveOperation> SwitchProperty = RegisterProperty<ValveOperation>(new PropertyInfo<ValveOperation>("Switch", "Switch", ValveOperation.Off));
        public ValveOperation Switch
        {
            get { return GetProperty<ValveOperation>(SwitchProperty); }
            set { SetProperty<ValveOperation>(SwitchProperty, value); }
        }
        private static PropertyInfo<double> DurationProperty = RegisterProperty<double>(new PropertyInfo<double>("Duration", "Pulse duration", 0));
        public double Duration
        {
            get { return GetProperty<double>(DurationProperty); }
            set { SetProperty<double>(DurationProperty, value); }
        }
        /// <summary>
        /// Defaults to all five modes, the same set the binary reader assumes for data before
        /// version 4.
        /// </summary>
        private static PropertyInfo<ActivationModeFlags> ActivationModeProperty = RegisterProperty<ActivationModeFlags>(new PropertyInfo<ActivationModeFlags>("ActivationMode", "ActivationMode",
                ActivationModeFlags.Run | ActivationModeFlags.Cal | ActivationModeFlags.Ver | ActivationModeFlags.Bln | ActivationModeFlags.Sav));
        public ActivationModeFlags ActivationMode
        {
            get { return GetProperty<ActivationModeFlags>(ActivationModeProperty); }
            set { SetProperty<ActivationModeFlags>(ActivationModeProperty, value); }
        }

        #endregion Business Methods

        #region Data Access

        /// <summary>
        /// Field order must match the binary constructor, which reads from the name onward; the
        /// leading event-type integer is written here. Version 4 and later append the pulse
        /// duration and the activation mode.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw, uint objectVersion)
        {
            MethodDataType et = MethodDataType.DigitalOutputEvent;
            bw.Write((int)et);
            EZChromBinaryUtilities.WriteString(bw, this.Name);
            EZChromBinaryUtilities.WriteString(bw, this.Id.ToString());
            EZChromBinaryUtilities.WriteString(bw, _detName);
            bw.Write(_detId);
            bw.Write(_traceId);
            bw.Write(Use ? 1 : 0);
            bw.Write(StartTime);

            // Duration and Switch as pulse (both only "saved" in new version files otherwise preserve the existing behavior where pulse duration is set to 0 and valve state is ON or OFF)
            double d = Duration;
            ValveOperation v = Switch;

            // Example: Pulse with Duration 2.5 keeps 2.5 at version 4, but the duration becomes 0
            // at version 3 or when the switch is On.
            if ((d < 0) || (objectVersion <= 3) || (v != ValveOperation.Pulse))
            {
                d = 0;
            }

            // A pulse left with no duration is stored as On, so the single on/off integer still
            // reads back as switched on.
            if ((v == ValveOperation.Pulse) && (d <= 0))
            {
                v = ValveOperation.On;
            }

            // Pulse and On both become 1; the reader turns 1 back into Pulse only when a positive
            // duration follows it.
            int on_off = v == ValveOperation.Off ? 0 : 1;
            bw.Write(on_off);

            bw.Write(_slopeDetect ? 1 : 0);
            bw.Write((int)_compare);
            bw.Write(_slope);
            bw.Write(_delay);

            if (objectVersion >= 4)
            {
                bw.Write(d); // Duration
                bw.Write((int)ActivationMode);
            }

        }

         /// <summary>
         /// Applies the same normalization as WriteBinary. The Switch attribute may therefore read
         /// On for a pulse, and PulseDuration is 0 unless the switch is a pulse with a positive
         /// duration at version 4 or later.
         /// </summary>
         public void WriteXml(XElement parent, uint objectVersion)
        {
            double d = Duration;
            ValveOperation v = Switch;

            // Use backward compatibility, preserve "old" valve op behavior by turning pulse off
            // in old files. In new files, only update to Pulse if duration is also nonzero.
            if ((d < 0) || (objectVersion <= 3) || (v != ValveOperation.Pulse))
            {
                d = 0;
            }

            if ((v == ValveOperation.Pulse) && (d <= 0))
            {
                v = ValveOperation.On;
            }

            XElement doEventElement = new XElement("DigitalOutputEvent",
                new XAttribute("DigitalOutputName", Name),
                new XAttribute("DigitalOutputHardwareID", Id),
                new XAttribute("DetectorName", _detName),
                new XAttribute("DetectorID", _detId),
                new XAttribute("TraceID", _traceId),
                new XAttribute("Use", Use),
                new XAttribute("Time", StartTime),
                new XAttribute("Switch", v),
                new XAttribute("DetectSlope", _slopeDetect),
                new XAttribute("Compare", _compare),
                new XAttribute("Slope", _slope),
                new XAttribute("Delay", _delay));

            // Version 4 file and later, write out pulse duration and activation mode
            if (objectVersion >= 4)
            {
                doEventElement.Add(new XAttribute("PulseDuration", d));
                doEventElement.Add(new XAttribute("ActivationMode", ActivationMode));
            }

            parent.Add(doEventElement);
        }

        /// <summary>
        /// Copies only the timing, switch and mode values, through the property setters. Id,
        /// detector, trace and slope settings stay as they are on this event.
        /// </summary>
        public void Copy(DoEvent sourceEvent)
        {
            Use = sourceEvent.Use;
            StartTime = sourceEvent.StartTime;
            Switch = sourceEvent.Switch;
            Duration = sourceEvent.Duration;
            ActivationMode = sourceEvent.ActivationMode;
        }

        #endregion Data Access

        #region Validation Rules

        /// <summary>
        /// Both rules hang on StartTimeProperty, so CheckRules("StartTime") from DoEventList
        /// re-runs them.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule<DoEvent>(EventStartTimeLECycleStopTime<DoEvent>, (IPropertyInfo)StartTimeProperty, 1);
            ValidationRules.AddRule<DoEvent>(EventStartTimeGECycleStartTime<DoEvent>, (IPropertyInfo)StartTimeProperty, 3);
        }

        #endregion

        #region Factory Methods

        public static DoEvent NewDoEvent(int id)
        {
            return new DoEvent(id);
        }

        public static DoEvent NewDoEvent()
        {
            return new DoEvent();
        }
        internal static DoEvent GetDoEvent(BinaryReader br, uint objectVersion, int appId)
        {
            return new DoEvent(br, objectVersion, appId);
        }


        private DoEvent()
        {
            MarkAsChild();
            // Loads the event type directly, so no rules run during creation.
            LoadProperty<MethodDataType>(EventTypeProperty, MethodDataType.DigitalOutputEvent);
        }

        private DoEvent(int id)
        {
            MarkAsChild();
            LoadProperty<MethodDataType>(EventTypeProperty, MethodDataType.DigitalOutputEvent);
            LoadProperty<int>(IdProperty, id);
        }

        /// <summary>
        /// Expects the stream positioned at the name string, past the event-type integer that
        /// WriteBinary writes first.
        /// </summary>
        private DoEvent(BinaryReader br, uint objectVersion, int appId)
        {
            MarkAsChild();
            EventType = MethodDataType.DigitalOutputEvent;

            _doName = EZChromBinaryUtilities.ReadString(br);
            string tid = EZChromBinaryUtilities.ReadString(br);
            int id = -1;
            // A non-numeric Id string leaves the Id at -1 instead of failing the load.
            try
            {
                id = int.Parse(tid);
            }
            catch
            { }
            LoadProperty<int>(IdProperty, id);
             _detName = EZChromBinaryUtilities.ReadString(br);
            _detId = br.ReadInt32();
            _traceId = br.ReadInt32();
            LoadProperty(UseProperty, br.ReadInt32() > 0);
            LoadProperty(StartTimeProperty, br.ReadDouble());

            // Read the value
            bool on_off = br.ReadInt32() > 0;

            _slopeDetect = br.ReadInt32() > 0;
            _compare = (CompareType)br.ReadInt32();
            _slope = br.ReadInt32();
            _delay = br.ReadDouble();

            // Older records carry no duration or activation mode, so they load with duration 0 and
            // every mode enabled.
            double duration = 0;
            ActivationModeFlags activationMode = ActivationModeFlags.Run | ActivationModeFlags.Cal | ActivationModeFlags.Ver | ActivationModeFlags.Bln | ActivationModeFlags.Sav; // default to avoid breaking change
            if (objectVersion >= 4)
            {
                duration = br.ReadDouble();
                activationMode = (ActivationModeFlags)br.ReadInt32();
            }

            // Prior to version 4 we have to initialize these properties (convert values and set defaults
            if ((duration < 0) || (objectVersion <= 3))
            {
                duration = 0;
            }

            // Example: a version 4 record with duration 2.5 loads as Pulse with 2.5. A version 3
            // record keeps duration 0 and loads as On or Off from the stored flag.
            ValveOperation op = on_off ? ValveOperation.On : ValveOperation.Off;
            if (duration > 0)
            {
                // A non-zero duration means the valve is pulsed
                op = ValveOperation.Pulse;
            }

            LoadProperty<double>(DurationProperty, duration);
            LoadProperty<ActivationModeFlags>(ActivationModeProperty, activationMode);

            LoadProperty<ValveOperation>(SwitchProperty, op); // No validation hence loading the value

            // Marks the loaded event as existing and unchanged rather than new.
            MarkOld();
        }

        #endregion Factory Methods
    }
}
