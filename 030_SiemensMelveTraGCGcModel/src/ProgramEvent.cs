/*
 * Holds one program step in a method cycle: which program runs, at what start time, on which
 * detector, and in which activation mode. Its display names are looked up through the ancestor
 * GcApplication when there is one, and fall back to names read from a binary stream when there is
 * not. WriteBinary and the BinaryReader constructor use the same field order, and ActivationMode
 * is present only when objectVersion is 4 or higher. Instances come only from the static
 * factories.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Csla.Validation;
using Csla.Core;
using Common;
using System.IO;
using System.Xml.Linq;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class ProgramEvent : CycleEvent<ProgramEvent>
    {
        /// <summary>
        /// Filled only by the binary constructor, and Name returns it only when the event has no
        /// GcApplication ancestor.
        /// </summary>
        private string _eventName = string.Empty;
        /// <summary>
        /// These four fields are not registered CSLA properties, so changing them does not mark the
        /// object dirty, and Copy does not transfer them.
        /// </summary>
        private CompareType _compare = CompareType.eGreaterThan;
        private bool _slopeDetect;
        private int _slope;
        private double _delay;

        /// <summary>
        /// Ids -1 and -2 get fixed labels. Any other id is looked up in the application's
        /// ProgramList. If an application exists but has no matching program, the result stays
        /// "Unnamed program" rather than falling back to _eventName.
        /// </summary>
        public string Name
        {
            get
            {
                string name = "Unnamed program";

                switch (Id)
                {
                    case (int)ProgramId.StreamStep:
                        name = "Stream Step";
                        break;
                    case (int)ProgramId.BalanceDetector:
                        name = "Balance Detector";
                        break;
                    default:
                        GcApplication app = ((IChild)this).GetAncestor(typeof(GcApplication)) as GcApplication;
                        if (app != null)
                        {
                            AppProgram program = app.ProgramList.FirstOrDefault(p => p.Id == Id);
                            if (program != null)
                            {
                                name = program.Name;
                            }
                        }
                        else
                        {
                            name = _eventName;
                        }

                        break;
                }

                return name;
            }

        }

        /// <summary>
        /// Follows the same resolution as Name: -1 becomes "(All)", -2 becomes "(None)", and other
        /// ids are looked up in the application's DetectorList. If a detector list exists but no
        /// detector matches, the result is an empty string.
        /// </summary>
        public string TargetDetetcorName
        {
            get
            {
                string name = string.Empty;

                switch (TargetDetetcorId)
                {
                    case -1:
                        name = "(All)";
                        break;
                    case -2:
                        name = "(None)";
                        break;
                    default:
                        GcApplication app = ((IChild)this).GetAncestor(typeof(GcApplication)) as GcApplication;
                        if (app != null)
                        {
                            AppDetectorList list = app.DetectorList;
                            if (list != null)
                            {
                                AppDetector detector = list.FirstOrDefault(p => p.Id == TargetDetetcorId);
                                if (detector != null)
                                {
                                    name = detector.Name;
                                }
                            }
                        }
                        else
                        {
                            name = _targetDetetcorName;
                        }
                        break;
                }

                return name;
            }
        }

        public int TargetDetetcorId
        {
            get { return GetProperty<int>(TargetDetetcorIdProperty); }
            set { SetProperty<int>(TargetDetetcorIdProperty, value); }
        }

        /// <summary>
        /// Positive detector ids are scaled by 100, so detector 3 gives trace 300. Zero and the
        /// negative markers pass through unchanged, so -1 stays -1.
        /// </summary>
        public int TargetDetetcorTraceId
        {
            get
            {
                if (this.TargetDetetcorId > 0)
                {
                    return this.TargetDetetcorId * 100;
                }

                return this.TargetDetetcorId;
            }
        }

        public ActivationModeFlags ActivationMode
        {
            get { return GetProperty<ActivationModeFlags>(ActivationModeProperty); }
            set { SetProperty<ActivationModeFlags>(ActivationModeProperty, value); }
        }


        /// <summary>
        /// The default of -1 means a new event targets "(All)" detectors.
        /// </summary>
        private static PropertyInfo<int> TargetDetetcorIdProperty = RegisterProperty<int>(new PropertyInfo<int>("TargetDetetcorId", "TargetDetetcorId", -1));
        private static PropertyInfo<ActivationModeFlags> ActivationModeProperty = RegisterProperty<ActivationModeFlags>(new PropertyInfo<ActivationModeFlags>("ActivationMode", "ActivationMode", ActivationModeFlags.All));

        #region Child Factory

        /// <summary>
        /// The leading section-type int is written here, but the BinaryReader constructor does not
        /// read it, so whoever reads the stream must consume it before calling GetProgramEvent.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw, uint objectVersion)
        {
            MethodDataType programsSubsectionType = MethodDataType.Program;
            bw.Write((int)programsSubsectionType);
            EZChromBinaryUtilities.WriteString(bw, Name);
            EZChromBinaryUtilities.WriteString(bw, Id.ToString());
            EZChromBinaryUtilities.WriteString(bw, TargetDetetcorName);
            bw.Write(TargetDetetcorId);
            bw.Write(TargetDetetcorTraceId);
            bw.Write(Use ? 1 : 0);
            bw.Write(StartTime);
            int valInt = _slopeDetect ? 1 : 0;
            bw.Write(valInt);
            bw.Write((int)_compare);
            bw.Write(_slope);
            bw.Write(_delay);
            // Version 4 and later append ActivationMode; older readers would stop before this
            // field.
            if (objectVersion >= 4)
            {
                bw.Write((int)ActivationMode);
            }
        }

        /// <summary>
        /// Holds the same values as WriteBinary, but as attributes. Use and DetectSlope are written
        /// as booleans and Compare as its enum name, rather than as ints.
        /// </summary>
        public void WriteXml(XElement parent, uint objectVersion)
        {
            XElement program = new XElement("ProgramEvent",
                new XAttribute("ProgramName", Name),
                new XAttribute("ProgramID", Id),
                new XAttribute("DetectorName", TargetDetetcorName),
                new XAttribute("DetectorID", TargetDetetcorId),
                new XAttribute("TraceID", TargetDetetcorTraceId),
                new XAttribute("Use", Use),
                new XAttribute("Time", StartTime),
                new XAttribute("DetectSlope", _slopeDetect),
                new XAttribute("Compare", _compare),
                new XAttribute("Slope", _slope),
                new XAttribute("Delay", _delay));

            if (objectVersion >= 4)
            {
                program.Add(new XAttribute("ActivationMode", ActivationMode));
            }

            parent.Add(program);
        }

        /// <summary>
        /// Copies only the registered properties. Id, the slope detection settings, the compare
        /// type and the delay keep the target's own values.
        /// </summary>
        public void Copy(ProgramEvent sourceEvent)
        {
            this.Use = sourceEvent.Use;
            this.StartTime = sourceEvent.StartTime;
            this.TargetDetetcorId = sourceEvent.TargetDetetcorId;
            this.ActivationMode = sourceEvent.ActivationMode;
        }

        #endregion

        #region Business Rules

        /// <summary>
        /// Both rules are attached to StartTime. Priority 1 is evaluated before priority 3.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.ValidationRules.AddRule<ProgramEvent>(EventStartTimeLECycleStopTime<ProgramEvent>, StartTimeProperty, 1);
            base.ValidationRules.AddRule<ProgramEvent>(EventStartTimeGECycleStartTime<ProgramEvent>, StartTimeProperty, 3);
        }

        #endregion

        #region Constructor

        public static ProgramEvent NewProgramEvent()
        {
            return new ProgramEvent();
        }

        public static ProgramEvent NewProgramEvent(int id)
        {
            return new ProgramEvent(id);
        }

        internal static ProgramEvent GetProgramEvent(BinaryReader br, uint objectVersion)
        {
            return new ProgramEvent(br, objectVersion);
        }

        /// <summary>
        /// Reads fields in the order WriteBinary writes them, starting after the section-type int.
        /// </summary>
        private ProgramEvent(BinaryReader br, uint objectVersion)
        {
            MarkAsChild();
            EventType = MethodDataType.Program;
            _eventName = EZChromBinaryUtilities.ReadString(br);
            string idString = EZChromBinaryUtilities.ReadString(br);
            // If the id string does not parse, the exception is swallowed and the id stays -1,
            // which Name then reports as "Stream Step".
            int evtId = -1;
            try
            {
                evtId = int.Parse(idString);
            }
            catch
            {

            }

            // LoadProperty sets values without running rules or marking the object dirty.
            LoadProperty(IdProperty, evtId);
            _targetDetetcorName = EZChromBinaryUtilities.ReadString(br);
            LoadProperty(TargetDetetcorIdProperty, br.ReadInt32());
            // The stored trace id is discarded because TargetDetetcorTraceId is always recomputed
            // from TargetDetetcorId.
            br.ReadInt32();
            LoadProperty(UseProperty, br.ReadInt32() > 0 ? true : false);
            LoadProperty(StartTimeProperty, br.ReadDouble());
            _slopeDetect = br.ReadInt32() > 0 ? true : false;
            _compare = (CompareType)br.ReadInt32();
            _slope = br.ReadInt32();
            _delay = br.ReadDouble();

            // Streams older than version 4 carry no mode, so the event defaults to All.
            ActivationModeFlags mode = ActivationModeFlags.All;
            if (objectVersion >= 4)
            {
                mode = (ActivationModeFlags)br.ReadInt32();
            }
            LoadProperty(ActivationModeProperty, mode);

            // Marks the event as existing data rather than new.
            this.MarkOld();
        }

        private string _targetDetetcorName = string.Empty;

        private ProgramEvent()
        {
            /* require use of factory method */

            MarkAsChild();
            LoadProperty(EventTypeProperty, MethodDataType.Program);
        }

        private ProgramEvent(int id)
        {
            MarkAsChild();
            LoadProperty(EventTypeProperty, MethodDataType.Program);
            LoadProperty(IdProperty, id);
        }

        #endregion
    }

    /// <summary>
    /// Negative ids are reserved for built-in programs. Name maps them to fixed labels instead of
    /// searching the application's program list.
    /// </summary>
    public enum ProgramId
    {
        StreamStep = -1,
        BalanceDetector = -2
    }
}
