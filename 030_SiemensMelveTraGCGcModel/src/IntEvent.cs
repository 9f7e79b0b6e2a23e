/*
 * Models one chromatogram integration event as a CSLA child object: a type, a start and stop time
 * window, a computed or entered value, and a used flag. The setters for type, times and used
 * compare the object's validity before and after the change. When that validity flips, they ask
 * the owning detector event to revalidate its times. That detector event is found through the
 * IntEventTable ancestor's DetectorId in the Method's cycle detector list. CalcValue clamps the
 * window to a channel's trace and derives Value according to the type. The object writes itself as
 * tagged binary or XML, loads from binary through a private constructor, and compares content with
 * LogicalEquals.
 */
using System;
using System.Linq;
using Csla;
using Csla.Core;
using Csla.Validation;
using Common;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Xml.Linq;
using System.IO;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class IntEvent : GcBusinessBase<IntEvent>
    {
        #region Business Methods

        /// <summary>
        /// New events default to SetPeakWidth.
        /// </summary>
        private static PropertyInfo<IntegrationType> TypeProperty = RegisterProperty<IntegrationType>(new PropertyInfo<IntegrationType>("Type", "Type", IntegrationType.SetPeakWidth));
        public IntegrationType Type
        {
            get { return GetProperty<IntegrationType>(TypeProperty); }
            set
            {
                // Both values are taken before SetProperty. SetProperty re-runs the rules, and the
                // dependent-property links make a type change recheck the start and stop rules, so
                // IsValid afterwards reflects the new type.
                bool valueChanged = !this.Type.Equals(value);
                bool oldIsValid = this.IsValid;
                SetProperty<IntegrationType>(TypeProperty, value);
                if (Used)
                {
                    // The detector is asked to revalidate only for a used event whose value really
                    // changed and whose own validity flipped in either direction.
                    if (valueChanged && oldIsValid != this.IsValid)
                    {
                        ValidateDetectorTimes();
                    }
                }
            }
        }

        private static PropertyInfo<Single> StartTimeProperty = RegisterProperty<Single>(new PropertyInfo<Single>("StartTime", "StartTime"));
        public Single StartTime
        {
            get { return GetProperty<Single>(StartTimeProperty); }
            set
            {
                // A FloatCompare result of 0 is treated as no change, so the detector revalidation
                // is skipped.
                bool valueChanged = !StartTime.FloatCompare(value).Equals(0);
                bool oldIsValid = this.IsValid;
                SetProperty<Single>(StartTimeProperty, value);
                if (Used)
                {
                    if (valueChanged && oldIsValid != this.IsValid)
                    {
                        ValidateDetectorTimes();
                    }
                }
            }
        }

        private static PropertyInfo<Single> StopTimeProperty = RegisterProperty<Single>(new PropertyInfo<Single>("StopTime", "StopTime"));
        public Single StopTime
        {
            get { return GetProperty<Single>(StopTimeProperty); }
            set
            {
                bool valueChanged = !StopTime.FloatCompare(value).Equals(0);
                bool oldIsValid = this.IsValid;
                SetProperty<Single>(StopTimeProperty, value);
                if (Used)
                {
                    // This also requires UseStopTime, because for start-only types no rule checks
                    // the stop time, so a change to it cannot matter.
                    if (valueChanged && UseStopTime && oldIsValid != this.IsValid)
                    {
                        ValidateDetectorTimes();
                    }
                }
            }
        }

        public Boolean UseStopTime
        {
            get
            {
                // Returns false for split, force-start, force-stop and both baseline-reset types.
                // For these, the stop-time rules and the start-not-after-stop rule are skipped.
                return (Type != IntegrationType.SplitCompoundPeak) && (Type != IntegrationType.ForcePeakStart)
                    && (Type != IntegrationType.ForcePeakStop) && (Type != IntegrationType.ResetBaseline)
                    && (Type != IntegrationType.ResetBaselineAtNextValley);
            }
        }

        public Boolean ApplyToEntireTime
        {
            get
            {
                // True only when both times compare equal to 0. For example, 0/0 gives true and
                // 0/5 gives false. Such events skip window validation and the start clamp in
                // CalcValue.
                return (StartTime.FloatCompare(0).Equals(0) && StopTime.FloatCompare(0).Equals(0));
            }
        }



        /// <summary>
        /// Set either directly or by CalcValue, depending on Type.
        /// </summary>
        private static PropertyInfo<Single> ValueProperty = RegisterProperty<Single>(new PropertyInfo<Single>("Value", "Value"));
        public Single Value
        {
            get { return GetProperty<Single>(ValueProperty); }
            set { SetProperty<Single>(ValueProperty, value); }
        }

        /// <summary>
        /// Events are used by default.
        /// </summary>
        private static PropertyInfo<Boolean> UsedProperty = RegisterProperty<Boolean>(new PropertyInfo<Boolean>("Used", "Used", true));
        public Boolean Used
        {
            get { return GetProperty<Boolean>(UsedProperty); }
            set
            {
                bool valueChanged = !Used.Equals(value);
                bool oldIsValid = this.IsValid;
                SetProperty<Boolean>(UsedProperty, value);
                // Revalidation is skipped for whole-run events. Otherwise it runs when the event
                // was already invalid, since disabling it may clear errors, or when it is now
                // used. For example, disabling a valid event makes no call.
                if (valueChanged && !ApplyToEntireTime)
                {
                    if (!oldIsValid || Used)
                    {
                        ValidateDetectorTimes();
                    }
                }
            }
        }

        public bool CalcValue(ChromStgChan chromStgChan)
        {
            bool successful = true;
            // The start moves up to the channel delay. For example, delay 0.5 and start 0.2 gives
            // 0.5. This goes through the setter, so rules and detector revalidation may run.
            if (!ApplyToEntireTime && StartTime < chromStgChan.Delay)
            {
                StartTime = chromStgChan.Delay;
            }
            // The trace length is the sample count times the sample period plus the delay. For
            // example, 1000 samples at 0.01 plus 0.5 gives 10.5, and a stop of 12 is clamped to
            // 10.5.
            float chrom_length = ( chromStgChan.TraceData.Count * chromStgChan.SamplePeriod) + chromStgChan.Delay;
            if (StopTime > chrom_length)
            {
                StopTime = chrom_length;
            }
            switch (Type)
            {
                case IntegrationType.SetPeakWidth:
                    {
                        // The value is the window width. For example, 2.0 to 3.5 gives 1.5.
                        Value = StopTime - StartTime;
                        break;
                    }
                case IntegrationType.TurnOnNegativePeak:
                    {
                        Int32 expectedSign = 0;
                        Int32 maxSlopeSens = 0;
                        byte[] traceBytes = chromStgChan.ToByteArray();
                        // A nonzero return is treated as success, and the returned expected sign
                        // becomes the value. Zero leaves Value unchanged and reports failure.
                        int returnVal = EZChromEngine.CalcSlopeSensitivity(traceBytes, traceBytes.Length, StartTime, StopTime, out expectedSign, out maxSlopeSens);
                        if (returnVal != 0)
                        {
                            Value = expectedSign;
                        }
                        else
                        {
                            successful = false;
                        }
                        break;
                    }
                case IntegrationType.SetThreshold:
                    {
                        Int32 expectedSign = 0;
                        Int32 maxSlopeSens = 0;
                        byte[] traceBytes = chromStgChan.ToByteArray();
                        // This is the same engine call as the negative-peak case, but it keeps the
                        // maximum slope sensitivity instead of the sign.
                        int returnVal = EZChromEngine.CalcSlopeSensitivity(traceBytes, traceBytes.Length, StartTime, StopTime, out expectedSign, out maxSlopeSens);
                        if (returnVal != 0)
                        {
                            Value = maxSlopeSens;
                        }
                        else
                        {
                            successful = false;
                        }
                        break;
                    }
                case IntegrationType.SetMinimumArea:
                    {
                        float area = 0;
                        byte[] traceBytes = chromStgChan.ToByteArray();
                        // The window is passed twice. The return code is not examined, so this
                        // case always reports success. The absolute value stores a negative area,
                        // such as -3.2, as 3.2.
                        EZChromEngine.CalcPeakArea(traceBytes, traceBytes.Length, StartTime,
                            StopTime, StartTime, StopTime, out area);
                        Value = Math.Abs(area);
                        break;
                    }
            }
            // Any other type leaves Value untouched and returns true.
            return successful;
        }


        //Serialization
        public void WriteBinary(BinaryWriter bw)
        {
            // The layout is a tag string, a uint32 version 1, an int16 type, three singles (start,
            // stop, value), and an int32 of 1 or 0 for Used. The reading constructor must follow
            // this exact order.
            EZChromBinaryUtilities.WriteString(bw, "[CAaiIntEvent]");
            uint objectVersion = 1;
            bw.Write(objectVersion);
            bw.Write((short)Type);
            bw.Write(StartTime);
            bw.Write(StopTime);
            bw.Write(Value);
            bw.Write(Used ? 1 : 0);
        }

        internal void WriteXml(XElement parent)
        {
            uint objectVersion = 1;
            // Type is written through its enum name and Used as boolean text, in one AaiIntEvent
            // element appended to the given parent.
            XElement intEvent = new XElement("AaiIntEvent",
                    new XAttribute("ObjectVersion", objectVersion),
                    new XAttribute("Type", Type),
                    new XAttribute("StartTime", StartTime),
                    new XAttribute("StopTime", StopTime),
                    new XAttribute("Value", Value),
                    new XAttribute("Used", Used));
            parent.Add(intEvent);
        }

        /// <summary>
        /// Returns false for null, and otherwise false at the first differing field. The float
        /// fields go through FloatCompare. CSLA state such as new or dirty flags is not compared.
        /// </summary>
        internal bool LogicalEquals(IntEvent other)
        {
            bool result = true;
            if (other == null)
            {
                result = false;
            }
            else if (Type != other.Type)
            {
                result = false;
            }
            else if (Used != other.Used)
            {
                result = false;
            }
            else if (StartTime.FloatCompare(other.StartTime) != 0)
            {
                result = false;
            }
            else if (StopTime.FloatCompare(other.StopTime) != 0)
            {
                result = false;
            }
            else if (Value.FloatCompare(other.Value) != 0)
            {
                result = false;
            }
            return result;
        }

        #endregion

        #region Validation Rules

        protected override void AddBusinessRules()
        {
            // The same rule is attached to both times. The bidirectional dependency makes a change
            // to either time recheck the other, so the error moves with whichever property was
            // edited.
            ValidationRules.AddRule<IntEvent>(StartTimeLEStopTime, StartTimeProperty, 1);
            ValidationRules.AddRule<IntEvent>(StartTimeLEStopTime, StopTimeProperty, 2);
            ValidationRules.AddDependentProperty(StartTimeProperty, StopTimeProperty, true);

            ValidationRules.AddRule<IntEvent>(StartTimeWithinDetectorTime, StartTimeProperty, 3);
            ValidationRules.AddRule<IntEvent>(StopTimeWithinDetectorTime, StopTimeProperty, 4);
            // The one-way links make changes to Used or Type recheck both time rules, because
            // every rule depends on them.
            ValidationRules.AddDependentProperty(UsedProperty, StartTimeProperty, false);
            ValidationRules.AddDependentProperty(UsedProperty, StopTimeProperty, false);
            ValidationRules.AddDependentProperty(TypeProperty, StartTimeProperty, false);
            ValidationRules.AddDependentProperty(TypeProperty, StopTimeProperty, false);
        }

        private static bool StartTimeLEStopTime(IntEvent ie, RuleArgs e)
        {
            bool valid = true;

            // The rule passes unless the event is used, has a stop time, and is not whole-run. It
            // also passes when there is no table or method ancestor, no detector event with the
            // table's DetectorId (the first match is used), or when that detector is disabled.
            if (ie.Used && ie.UseStopTime && !ie.ApplyToEntireTime)
            {
                IntEventTable iet = ((IChild)ie).GetAncestor(typeof(IntEventTable)) as IntEventTable;
                Method method = ((IChild)ie).GetAncestor(typeof(Method)) as Method;

                if (iet != null && method != null)
                {
                    DetectorEvent de = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == iet.DetectorId);
                    if (de != null && de.Use)
                    {
                        // Equal times pass, and a start after the stop fails.
                        if (ie.StartTime.FloatCompare(ie.StopTime) > 0)
                        {
                            e.Description = "Start time must be less than or equal to stop time";
                            valid = false;
                        }
                    }
                }
            }
            return valid;
        }

        private static bool StartTimeWithinDetectorTime(IntEvent ie, RuleArgs e)
        {
            bool valid = true;

            if (ie.Used && !ie.ApplyToEntireTime)
            {

                IntEventTable iet = ((IChild)ie).GetAncestor(typeof(IntEventTable)) as IntEventTable;
                Method method = ((IChild)ie).GetAncestor(typeof(Method)) as Method;

                if (iet != null && method != null)
                {
                    DetectorEvent de = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == iet.DetectorId);
                    if (de != null && de.Use)
                    {
                        // The detector times are narrowed to float. The start must lie within the
                        // detector's start and stop times, inclusive. For example, with detector
                        // 1.0–9.0, a start of 0.5 fails and a start of 9.0 passes.
                        if (ie.StartTime.FloatCompare((float)de.StartTime) < 0 || ie.StartTime.FloatCompare((float)de.StopTime) > 0)
                        {
                            e.Description = "Integration event start time must be within detector acquisition time";
                            valid = false;
                        }
                    }
                }
            }
            return valid;
        }

        private static bool StopTimeWithinDetectorTime(IntEvent ie, RuleArgs e)
        {
            bool valid = true;

            if (ie.Used && ie.UseStopTime && !ie.ApplyToEntireTime)
            {
                IntEventTable iet = ((IChild)ie).GetAncestor(typeof(IntEventTable)) as IntEventTable;
                Method method = ((IChild)ie).GetAncestor(typeof(Method)) as Method;

                if (iet != null && method != null)
                {
                    DetectorEvent de = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == iet.DetectorId);
                    if (de != null && de.Use)
                    {
                        // This is the same inclusive window test applied to the stop time.
                        // Start-only types never reach it.
                        if (ie.StopTime.FloatCompare((float)de.StartTime) < 0 || ie.StopTime.FloatCompare((float)de.StopTime) > 0)
                        {
                            e.Description = "Integration event stop time must be within detector acquisition time";
                            valid = false;
                        }
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// The Method is looked up above the table itself. Nothing happens if the table, method or
        /// matching enabled detector is absent. Otherwise the detector event runs its own time
        /// validation.
        /// </summary>
        private void ValidateDetectorTimes()
        {
            IntEventTable iet = ((IChild)this).GetAncestor(typeof(IntEventTable)) as IntEventTable;

            if (iet != null)
            {
                Method method = ((IChild)iet).GetAncestor(typeof(Method)) as Method;

                if (method != null)
                {
                    DetectorEvent de = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == iet.DetectorId);
                    if (de != null && de.Use)
                    {
                        de.ValidateDetectorTimes();
                    }
                }
            }
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Creates a child event carrying the registered defaults.
        /// </summary>
        public static IntEvent NewIntEvent()
        {
            return new IntEvent();
        }

        internal static IntEvent GetIntEvent(BinaryReader br)
        {
            return new IntEvent(br);
        }


        /// <summary>
        /// The reads mirror WriteBinary field for field. The leading tag is read and discarded. Any
        /// version other than 1 throws. LoadProperty fills values without running rules. MarkOld
        /// flags the object as existing rather than new.
        /// </summary>
        private IntEvent(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();
            if (objectVersion != 1)
            {
                throw new Exception("Invalid CAaiIntEvent object version.");
            }
            LoadProperty<IntegrationType>(TypeProperty, (IntegrationType)br.ReadInt16());
            LoadProperty<Single>(StartTimeProperty, br.ReadSingle());
            LoadProperty<Single>(StopTimeProperty, br.ReadSingle());
            LoadProperty<Single>(ValueProperty, br.ReadSingle());
            LoadProperty<Boolean>(UsedProperty, br.ReadInt32() > 0 ? true : false);
            MarkOld();
        }

        /// <summary>
        /// Marked as a child so it is saved through its parent rather than on its own.
        /// </summary>
        private IntEvent()
        {
            MarkAsChild();
        }

        #endregion
    }
}
