/*
 * Models one temperature or pressure control event in a method cycle as a CSLA child object,
 * identified by a controller id and an event type. It is created either for a controller of an
 * application, taking its device number and type text from that controller, or read back from a
 * versioned binary stream. The same fields can be written to binary or XML. The object version
 * decides which trailing fields exist: version 3 adds device number and type, and version 4 adds
 * the max-deviation pair. Writers and the reading constructor must keep the same order and version
 * checks, or streams written by one will not load in the other.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.DbAccess;
using Common;


namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class TempPressEvent : CycleEvent<TempPressEvent>
    {
        #region static property metadata

        private static PropertyInfo<FunctionType> FunctionProperty = RegisterProperty<FunctionType>(new PropertyInfo<FunctionType>("Function", "Function", FunctionType.Hold));
        private static PropertyInfo<double> HoldWaitDurationProperty = RegisterProperty<double>(new PropertyInfo<double>("HoldWaitDuration", "HoldWaitDuration", 10.0));
        private static PropertyInfo<double> RampProperty = RegisterProperty<double>(new PropertyInfo<double>("Ramp", "Ramp", 10.0));
        private static PropertyInfo<double> SetpointProperty = RegisterProperty<double>(new PropertyInfo<double>("Setpoint", "Setpoint", 100.0));
        private static PropertyInfo<bool> UseMaxDeviationProperty = RegisterProperty<bool>(new PropertyInfo<bool>("UseMaxDeviation", "UseMaxDeviation", false));
        private static PropertyInfo<double> MaxDeviationProperty = RegisterProperty<double>(new PropertyInfo<double>("MaxDeviation", "MaxDeviation", 0));
        private static PropertyInfo<string> DeviceTypeProperty = RegisterProperty<string>(new PropertyInfo<string>("DeviceType", "Device Type", string.Empty));

        #endregion

        #region protected fields

        /// <summary>
        /// Device number comes from the matching controller's EzId or from the stream, and stays -1
        /// when neither supplies it; as a plain field, it is not tracked by CSLA's change state and
        /// is not copied by Copy.
        /// </summary>
        protected int _deviceNum = -1;

        #endregion

        #region properties

        public Common.FunctionType Function
        {
            get { return GetProperty<FunctionType>(FunctionProperty); }
            set { SetProperty<FunctionType>(FunctionProperty, value); }
        }

        public double HoldWaitDuration
        {
            get { return GetProperty<double>(HoldWaitDurationProperty); }
            set { SetProperty<double>(HoldWaitDurationProperty, value); }
        }

        public double Ramp
        {
            get { return GetProperty<double>(RampProperty); }
            set { SetProperty<double>(RampProperty, value); }
        }

        public double Setpoint
        {
            get { return GetProperty<double>(SetpointProperty); }
            set { SetProperty<double>(SetpointProperty, value); }
        }

        public bool UseMaxDeviation
        {
            get { return GetProperty<bool>(UseMaxDeviationProperty); }
            set { SetProperty<bool>(UseMaxDeviationProperty, value); }
        }

        public double MaxDeviation
        {
            get { return GetProperty<double>(MaxDeviationProperty); }
            set { SetProperty<double>(MaxDeviationProperty, value); }
        }

        public string DeviceType
        {
            get { return GetProperty<string>(DeviceTypeProperty); }
            private set { SetProperty<string>(DeviceTypeProperty, value); }
        }

        #endregion

        #region public methods

        /// <summary>
        /// The field order here must mirror the reading constructor. That constructor receives the
        /// event type as a parameter and begins at the id string, so the leading event type int
        /// written here is not read by it.
        /// </summary>
        internal void WriteBinary(System.IO.BinaryWriter bw, uint objectVersion)
        {
            bw.Write((int)(EventType));
            EZChromBinaryUtilities.WriteString(bw, Id.ToString());
            bw.Write(Use ? 1 : 0);
            bw.Write((int)Function);
            bw.Write(HoldWaitDuration);
            // Ramp is written as 0 unless Function is Ramp; the reader stores whatever value it
            // finds, so a non-ramp event reads back with Ramp 0.
            double ramp = Function == FunctionType.Ramp ? Ramp : 0;
            bw.Write(ramp);
            bw.Write(Setpoint);
            bw.Write(StartTime);
            bw.Write(StopTime);
            if (objectVersion >= 3)
            {
                bw.Write(_deviceNum);
                string deviceType = DeviceType;
                // At version 3 only, a temperature event whose device type is "Methanator" is
                // written as "TCD Block"; the reading constructor maps that value back for version
                // 3 temperature events.
                if ((objectVersion == 3) && (DeviceType == "Methanator") && (EventType == MethodDataType.Temperature))
                    deviceType = "TCD Block";
                EZChromBinaryUtilities.WriteString(bw, deviceType);
            }
            if (objectVersion >= 4)
            {
                bw.Write(UseMaxDeviation ? 1 : 0);
                bw.Write(MaxDeviation);
            }
        } // end WriteBinary

        public void WriteXml(XElement parent, uint objectVersion)
        {
            // Any event type other than Temperature is written as a PressureEvent element.
            string eventName = EventType == MethodDataType.Temperature ? "TemperatureEvent" : "PressureEvent";
            double ramp = Function == FunctionType.Ramp ? Ramp : 0;
            XElement xe = new XElement(eventName,
                new XAttribute("HardwareID", Id),
                new XAttribute("Enable", Use),
                new XAttribute("Function", Function),
                new XAttribute("Hold", HoldWaitDuration),
                new XAttribute("Ramp", ramp),
                new XAttribute("Setpoint", Setpoint),
                new XAttribute("Start", StartTime),
                new XAttribute("Stop", StopTime));

            // The version gating and the device-type substitution repeat those of WriteBinary so
            // both formats carry the same content for a given object version.
            if (objectVersion >= 3)
            {
                string deviceType = DeviceType;
                if ((objectVersion == 3) && (DeviceType == "Methanator") && (EventType == MethodDataType.Temperature))
                    deviceType = "TCD Block";
                xe.Add(new XAttribute("DeviceNum", _deviceNum),
                new XAttribute("DeviceType", deviceType));
            }

            if (objectVersion >= 4)
            {
                xe.Add(new XAttribute("UseMaxDev", UseMaxDeviation),
                    new XAttribute("MaxDeviation", MaxDeviation));
            }

            parent.Add(xe);
        } // end WriteXml

        /// <summary>
        /// Copies only the editable settings; Id, event type, device type and device number stay
        /// those of this event. Each assignment goes through a setter, so this event is marked
        /// dirty.
        /// </summary>
        public void Copy(TempPressEvent sourceEvent)
        {
            this.Use = sourceEvent.Use;
            this.Function = sourceEvent.Function;
            this.HoldWaitDuration = sourceEvent.HoldWaitDuration;
            this.Ramp = sourceEvent.Ramp;
            this.Setpoint = sourceEvent.Setpoint;
            this.StartTime = sourceEvent.StartTime;
            this.StopTime = sourceEvent.StopTime;
            this.UseMaxDeviation = sourceEvent.UseMaxDeviation;
            this.MaxDeviation = sourceEvent.MaxDeviation;
        }

        /// <summary>
        /// Returns null for pressure events, when no GcApplication ancestor is found, or when no
        /// temperature controller has this event's Id.
        /// </summary>
        public AppTempController TempController
        {
            get
            {
                AppTempController controller = null;
                if (EventType == MethodDataType.Temperature)
                {
                    GcApplication app = ((ObjectBase.IChild)this).GetAncestor(typeof(GcApplication)) as GcApplication;
                    if (app != null)
                        controller = app.TemperatureControllerList.FirstOrDefault(p => p.Id == Id);
                }

                return controller;
            }
        } // end TempController

        /// <summary>
        /// Mirrors TempController: returns null unless this is a pressure event with a
        /// GcApplication ancestor holding a pressure controller of the same Id.
        /// </summary>
        public AppPressController PressController
        {
            get
            {
                AppPressController controller = null;
                if (EventType == MethodDataType.Pressure)
                {
                    GcApplication app = ((ObjectBase.IChild)this).GetAncestor(typeof(GcApplication)) as GcApplication;
                    if (app != null)
                        controller = app.PressureControllerList.FirstOrDefault(p => p.Id == Id);
                }

                return controller;
            }
        } // end PressController

        #endregion

        #region BusinessRules

        /// <summary>
        /// Priorities 1 to 4 set the order in which CSLA runs these rules. The dependency with true
        /// makes a change to either StartTime or StopTime recheck the other, so fixing one side
        /// clears a stale error on the other.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // start time <= stop time
            ValidationRules.AddRule(EventStartTimeLEEventStopTime, StartTimeProperty, 1);
            ValidationRules.AddRule(EventStartTimeLEEventStopTime, StopTimeProperty, 2);
            ValidationRules.AddDependentProperty(StartTimeProperty, StopTimeProperty, true);

            // start time >= cycle start time
            ValidationRules.AddRule(EventStartTimeGECycleStartTime, StartTimeProperty, 3);

            // stop time <= cycle stop time
            ValidationRules.AddRule(EventStopTimeLECycleStopTime, StopTimeProperty, 4);
        } // end AddBusinessRules

        #endregion

        #region factory methods

        /// <summary>
        /// The event is enabled, starts and stops at 0, and copies device number and type from the
        /// application's controller with the given id, if one exists.
        /// </summary>
        public static TempPressEvent NewTempPressEvent(int appId, int controllerId, Common.MethodDataType type)
        {
            return new TempPressEvent(appId, controllerId, type);
        }

        internal static TempPressEvent GetTempPressEvent(System.IO.BinaryReader br, uint objectVersion, int appId,
            Common.MethodDataType eventType)
        {
            return new TempPressEvent(br, objectVersion, appId, eventType);
        }

        #endregion

        #region constructors

        protected TempPressEvent()
        {
        } // end constructor

        /// <summary>
        /// No MarkOld is called, so the event stays new; for example, with no application for
        /// appId, or no controller with controllerId, the device number remains -1 and the device
        /// type stays empty.
        /// </summary>
        protected TempPressEvent(int appId, int controllerId, Common.MethodDataType type)
        {
            _deviceNum = -1;
            MarkAsChild();
            LoadProperty<MethodDataType>(EventTypeProperty, type);
            LoadProperty<bool>(UseProperty, true);
            LoadProperty<int>(IdProperty, controllerId);
            LoadProperty<double>(StartTimeProperty, 0);
            LoadProperty<double>(StopTimeProperty, 0);

            var application = AnalyzerContext.GetApplication(appId);
            if (application != null)
            {
                if (type == MethodDataType.Temperature)
                {
                    var controller = application.TemperatureControllerList.FirstOrDefault(p => p.Id == controllerId);
                    if (controller != null)
                    {
                        _deviceNum = controller.EzId;
                        LoadProperty<string>(DeviceTypeProperty, controller.TempTypeText);
                        // The early return only skips the pressure branch, which the else already
                        // excludes.
                        return;
                    }
                }
                else
                {
                    var controller = application.PressureControllerList.FirstOrDefault(p => p.Id == controllerId);
                    if (controller != null)
                    {
                        _deviceNum = controller.EzId;
                        LoadProperty<string>(DeviceTypeProperty, controller.EpcTypeText);
                    }
                }
            }
        } // end constructor

        /// <summary>
        /// Reads fields in exactly the order WriteBinary writes them after the event type, so a
        /// mismatch in version handling shifts every following read.
        /// </summary>
        protected TempPressEvent(System.IO.BinaryReader br, uint objectVersion, int appId, Common.MethodDataType eventType)
        {
            _deviceNum = -1;
            MarkAsChild();
            LoadProperty<MethodDataType>(EventTypeProperty, eventType);

            var idString = EZChromBinaryUtilities.ReadString(br);
            int id = -1;
            // An id string that cannot be parsed leaves Id at -1 instead of failing the whole
            // read.
            try
            {
                id = Int32.Parse(idString);
            }
            catch { }
            LoadProperty<int>(IdProperty, id);

            LoadProperty<bool>(UseProperty, br.ReadInt32() > 0);
            LoadProperty<FunctionType>(FunctionProperty, (FunctionType)(br.ReadInt32()));
            LoadProperty<double>(HoldWaitDurationProperty, br.ReadDouble());
            LoadProperty<double>(RampProperty, br.ReadDouble());
            LoadProperty<double>(SetpointProperty, br.ReadDouble());
            LoadProperty<double>(StartTimeProperty, br.ReadDouble());
            LoadProperty<double>(StopTimeProperty, br.ReadDouble());
            if (objectVersion >= 3)
            {
                this._deviceNum = br.ReadInt32();
                LoadProperty<string>(DeviceTypeProperty, EZChromBinaryUtilities.ReadString(br));
                // Version 3 streams store this temperature device type under the substituted name,
                // so it is mapped back here; every version 3 temperature entry reading "TCD Block"
                // loads as "Methanator".
                if ((objectVersion == 3) && (eventType == MethodDataType.Temperature) && (this.DeviceType == "TCD Block"))
                    LoadProperty<string>(DeviceTypeProperty, "Methanator");

            }
            // Streams below version 4 have no max-deviation fields, so the defaults false and 0.0
            // are loaded explicitly.
            bool useMaxDeviation = false;
            double maxDeviation = 0.0;
            if (objectVersion >= 4)
            {
                useMaxDeviation = br.ReadInt32() > 0;
                maxDeviation = br.ReadDouble();
            }
            LoadProperty<bool>(UseMaxDeviationProperty, useMaxDeviation);
            LoadProperty<double>(MaxDeviationProperty, maxDeviation);

            // MarkOld clears the new and dirty flags left by loading, so a freshly read event
            // counts as unchanged.
            MarkOld();
        } // end constructor

        #endregion
    } // end class
} // end namespace
