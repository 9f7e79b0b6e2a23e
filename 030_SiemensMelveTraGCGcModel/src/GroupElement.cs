/*
 * Represents one entry of a group: a time range (start and stop, for calibrated and uncalibrated
 * range types) or a peak number (for named peaks). The binary and XML writers and the binary
 * reader all use the type to decide which fields follow. Range validation needs the element to sit
 * under a Group, a GroupArray and a Method. The rules find the detector event of the method's
 * cycle whose id equals the array's detector id. They then check that start is not after stop and
 * that both times lie inside that event's acquisition window.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using Csla;
using Csla.Validation;
using Common;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class GroupElement : GcBusinessBase<GroupElement>
    {
        /// <summary>
        /// Defaults to CalibratedRange, so a new element counts as a range until its type is
        /// changed.
        /// </summary>
        private static PropertyInfo<GroupType> TypeProperty = RegisterProperty<GroupType>(new PropertyInfo<GroupType>("Type", "Type", GroupType.CalibratedRange));
        public GroupType Type
        {
            get { return GetProperty(TypeProperty); }
            set { SetProperty(TypeProperty, value); }
        }

        private static PropertyInfo<Single> StartProperty = RegisterProperty<Single>(new PropertyInfo<Single>("Start", "Start"));
        public Single Start
        {
            get { return GetProperty(StartProperty); }
            set 
            {
                // The change check (via FloatCompare) and the old validity are captured before
                // SetProperty, which reruns this element's rules.
                bool hadChanged = Utils.MathEx.FloatCompare(Start, value) != 0;
                bool oldIsValid = IsValid;
                SetProperty(StartProperty, value); 
                // The owning used group revalidates only when the value really changed and the
                // element's validity flipped. For example, with Stop at 10 and an active detector
                // event, moving Start from 5 to 12 breaks the ordering rule, so IsValid goes from
                // true to false and ValidateDetectorTimes is called.
                if (hadChanged && oldIsValid != IsValid)
                {
                    Group group = GetAncestor(typeof(Group)) as Group;
                    if (group != null && group.IsUsed)
                        group.ValidateDetectorTimes();
                }
            }
        }

        private static PropertyInfo<Single> StopProperty = RegisterProperty<Single>(new PropertyInfo<Single>("Stop", "Stop"));
        public Single Stop
        {
            get { return GetProperty(StopProperty); }
            set 
            {
                bool hadChanged = Utils.MathEx.FloatCompare(Stop, value) != 0;
                bool oldIsValid = IsValid;
                SetProperty(StopProperty, value);
                // Same flow as Start: revalidation of the group happens only on a real change that
                // alters this element's validity.
                if (hadChanged && oldIsValid != IsValid)
                {
                    Group group = GetAncestor(typeof(Group)) as Group;
                    if (group != null && group.IsUsed)
                        group.ValidateDetectorTimes();
                }
            }
        }

        private static PropertyInfo<Int32> PeakNumProperty = RegisterProperty<Int32>(new PropertyInfo<Int32>("PeakNum", "PeakNum", 0));
        public Int32 PeakNum
        {
            get { return GetProperty(PeakNumProperty); }
            set { SetProperty(PeakNumProperty, value); }
        }

        public void WriteBinary(BinaryWriter bw)
        {
            // The type is written first so the reader knows which fields follow; for any other
            // type no further fields are written, and the reader reads none.
            bw.Write((Int32)Type);
            switch (Type)
            {
                case GroupType.UncalibratedRange:
                case GroupType.CalibratedRange:
                    bw.Write(Start);
                    bw.Write(Stop);
                    break;
                case GroupType.NamedPeak:
                    bw.Write(PeakNum);
                    break;
                default:
                    break;
            }
        }

        public void WriteXml(XElement parent)
        {
            // The type is written by its enum name; other types get no extra attributes.
            XElement ele = new XElement("GroupElement", new XAttribute("Type", Type));
            switch (Type)
            {
                case GroupType.UncalibratedRange:
                case GroupType.CalibratedRange:
                    ele.Add(new XAttribute("Start", Start), new XAttribute("Stop", Stop));
                    break;
                case GroupType.NamedPeak:
                    ele.Add(new XAttribute("PeakNum", PeakNum));
                    break;
            }
            parent.Add(ele);
        }

        protected override void AddBusinessRules()
        {
            // Start and Stop share the ordering rule. AddDependentProperty with true makes a
            // change to either property recheck the other, so fixing Stop also clears an ordering
            // error shown on Start.
            this.ValidationRules.AddRule<GroupElement>(StartTimeLEStopTime, StartProperty, 1);
            this.ValidationRules.AddRule<GroupElement>(StartTimeLEStopTime, StopProperty, 2);
            ValidationRules.AddDependentProperty(StartProperty, StopProperty, true);
            this.ValidationRules.AddRule<GroupElement>(StartTimeWithinDetectorTime, StartProperty, 3);
            this.ValidationRules.AddRule<GroupElement>(StopTimeWithinDetectorTime, StopProperty, 4);
        }

        private static bool StartTimeLEStopTime(GroupElement ge, RuleArgs e)
        {
            bool result = true;
            // Named peaks carry no times, so the rule passes for them.
            if (ge.Type != GroupType.CalibratedRange && ge.Type != GroupType.UncalibratedRange)
                return result;
            Group group = ge.GetAncestor(typeof(Group)) as Group;
            // Elements of an unused group, or not attached to a group, are not checked.
            if (group == null || !group.IsUsed)
                return result;
            GroupArray groupArray = ge.GetAncestor(typeof(GroupArray)) as GroupArray;
            Method method = ge.GetAncestor(typeof(Method)) as Method;
            if (groupArray == null || method == null)
                return result;
            // If the matching detector event is absent or not in use, any order passes. Under an
            // active event, Start 3.5 with Stop 2.0 fails, while Start equal to Stop passes.
            var ducEvent = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == groupArray.DetectorId);
            if (ducEvent != null && ducEvent.Use && ge.Start > ge.Stop)
            {
                e.Description = "Start time must be less than or equal to stop time";
                result = false;
            }
            return result;
        }

        private static bool StartTimeWithinDetectorTime(GroupElement ge, RuleArgs e)
        {
            bool result = true;
            if (ge.Type != GroupType.CalibratedRange && ge.Type != GroupType.UncalibratedRange)
                return result;
            Group group = ge.GetAncestor(typeof(Group)) as Group;
            if (group == null || !group.IsUsed)
                return result;
            GroupArray groupArray = ge.GetAncestor(typeof(GroupArray)) as GroupArray;
            Method method = ge.GetAncestor(typeof(Method)) as Method;
            if (groupArray == null || method == null)
                return result;
            var ducEvent = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == groupArray.DetectorId);
            if (ducEvent != null && ducEvent.Use)
            {
                // The window is inclusive. With acquisition from 1.0 to 20.0, a start of 1.0 or
                // 20.0 passes, while 0.5 or 20.5 fails.
                if (ge.Start < ducEvent.StartTime || ge.Start > ducEvent.StopTime)
                {
                    e.Description = "Group range start time must be within detector acquisition time";
                    result = false;
                }
            }
            return result;
        }

        private static bool StopTimeWithinDetectorTime(GroupElement ge, RuleArgs e)
        {
            bool result = true;
            if (ge.Type != GroupType.CalibratedRange && ge.Type != GroupType.UncalibratedRange)
                return result;
            Group group = ge.GetAncestor(typeof(Group)) as Group;
            if (group == null || !group.IsUsed)
                return result;
            GroupArray groupArray = ge.GetAncestor(typeof(GroupArray)) as GroupArray;
            Method method = ge.GetAncestor(typeof(Method)) as Method;
            if (groupArray == null || method == null)
                return result;
            var ducEvent = method.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == groupArray.DetectorId);
            if (ducEvent != null && ducEvent.Use)
            {
                // The same inclusive window check as for Start, applied to Stop.
                if (ge.Stop < ducEvent.StartTime || ge.Stop > ducEvent.StopTime)
                {
                    e.Description = "Group range stop time must be within detector acquisition time";
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// A new element has default values: CalibratedRange, start and stop of zero, and peak
        /// number 0.
        /// </summary>
        public static GroupElement NewGroupElement()
        {
            return new GroupElement();
        }

        internal static GroupElement GetGroupElement(BinaryReader br)
        {
            return new GroupElement(br);
        }

        #region Constructors

        private GroupElement(BinaryReader br)
        {
            MarkAsChild();

            // The type read here selects the following fields, matching WriteBinary.
            LoadProperty(TypeProperty, (GroupType)br.ReadInt32());
            switch (Type)
            {
                case GroupType.UncalibratedRange:
                case GroupType.CalibratedRange:
                    LoadProperty(StartProperty, br.ReadSingle());
                    LoadProperty(StopProperty, br.ReadSingle());
                    break;
                case GroupType.NamedPeak:
                    LoadProperty(PeakNumProperty, br.ReadInt32());
                    break;
            }

            // A loaded element is seen as neither new nor dirty.
            MarkOld();
        }

        private GroupElement()
        {
            MarkAsChild();
        }

        #endregion
    }
}
