/*
 * Represents one group definition as a child business object: a group type, a flag, a collection
 * of group elements, and an optional calibration object. Changing Type swaps the element
 * collection through three private caches, one per group type, so switching back restores the
 * elements this instance last held for that type. Changing IsUsed re-runs the element rules. It
 * also asks a detector event to validate its times; the event is reached through the ancestor
 * chain GroupArray, then Method. Serialization writes a tagged binary record or an XML element,
 * and substitutes a freshly created calibration object when CalibObject is null.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;
using System.Data.SqlClient;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.MelveTra.GC.GcModel {
    [Serializable]
    public class Group : GcBusinessBase<Group> {
        #region Private Fields

        /// <summary>
        /// IsUsed is neither written nor read by the serialization methods here, so a group read
        /// from binary falls back to this default of true.
        /// </summary>
        private static PropertyInfo<bool> IsUsedProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("IsUsed", "IsUsed", true));
        private static PropertyInfo<GroupType> TypeProperty =
            RegisterProperty<GroupType>(new PropertyInfo<GroupType>("Type", "Type", GroupType.NamedPeak));
        private static PropertyInfo<bool> IncludeNPKFlagProperty =
            RegisterProperty<bool>(new PropertyInfo<bool>("IncludeNPKFlag", "IncludeNPKFlag", true));
        private static PropertyInfo<GroupElementArray> GroupElementArrayProperty =
            RegisterProperty<GroupElementArray>(new PropertyInfo<GroupElementArray>("GroupElementArray", "GroupElementArray", null));
        private static PropertyInfo<CalibObject> CalibObjectProperty =
            RegisterProperty<CalibObject>(new PropertyInfo<CalibObject>("CalibObject", "CalibObject", null));

        // Used to cache the group element arrays when "connection changes"
        private GroupElement[] _uncalibratedRangeGroupElementArray;
        /// <summary>
        /// Each cache is filled only when the group leaves that type while its collection is
        /// non-empty. Nothing here clears the caches, and WriteBinary and WriteXml do not write
        /// them.
        /// </summary>
        private GroupElement[] _calibratedRangeGroupElementArray;
        private GroupElement[] _namedPeakGroupElementArray;
        #endregion

        #region Business Methods

        /// <summary>
        /// Is this group used (e.g., is this group being used to generate the current data?)
        /// </summary>
        public bool IsUsed {
            get { return GetProperty<bool>(IsUsedProperty); }
            set {
                // Both values are captured before SetProperty, because setting the property can
                // change IsUsed and IsValid.
                bool change = (IsUsed != value);
                bool oldCheckRulesValid = IsValid;
                SetProperty<bool>(IsUsedProperty, value);
                
                // The following is to speed the Method.CheckRules operation which calls this code twice (once from the iteration
                // through Method.GroupArray and again through the subsequent iteration through Method.CalibGroupArray)
                if (change) {
                    // The rules run only if the group was already invalid or is being switched on,
                    // so switching off a valid group skips both calls. Example: a valid group
                    // going from false to true runs them; going back to false does not.
                    if(!oldCheckRulesValid || IsUsed) {
                        GroupElementArray.CheckRules();

                        ValidateDetectorTimes();
                    }
                }
            }
        }

        /// <summary>
        /// Determine the type of group information this is.
        /// </summary>
        public GroupType Type {
            get { return GetProperty<GroupType>(TypeProperty); }
            set {
                // Caching and restoring happen only on a real change, while SetProperty below runs
                // in either case.
                if (Type != value) {
                    // Cache current grupoing
                    if (GroupElementArray.Count > 0) {
                        switch (Type) {
                            case GroupType.UncalibratedRange:
                                _uncalibratedRangeGroupElementArray = GroupElementArray.ToArray();
                                break;
                            case GroupType.CalibratedRange:
                                _calibratedRangeGroupElementArray = GroupElementArray.ToArray();
                                break;
                            case GroupType.NamedPeak:
                                _namedPeakGroupElementArray = GroupElementArray.ToArray();
                                break;
                        }

                        GroupElementArray.ClearWithoutUndo();
                    }

                    // Now restore from cache if exists
                    switch (value) {
                        case GroupType.UncalibratedRange:
                            if (_uncalibratedRangeGroupElementArray != null)
                                GroupElementArray.AddRange(_uncalibratedRangeGroupElementArray);
                            break;
                        case GroupType.CalibratedRange:
                            if (_calibratedRangeGroupElementArray != null)
                                GroupElementArray.AddRange(_calibratedRangeGroupElementArray);
                            break;
                        case GroupType.NamedPeak:
                            if (_namedPeakGroupElementArray != null)
                                GroupElementArray.AddRange(_namedPeakGroupElementArray);
                            break;
                    }
                }
                
                SetProperty<GroupType>(TypeProperty, value);
            }
        }

        /// <summary>
        /// If the NPK is also included in within the range (i.e., range overlap is allowed)
        /// </summary>
        public bool IncludeNPKFlag {
            get { return GetProperty<bool>(IncludeNPKFlagProperty); }
            set { SetProperty<bool>(IncludeNPKFlagProperty, value); }
        }

        /// <summary>
        /// Contains the component group element defintions for this group
        /// </summary>
        public GroupElementArray GroupElementArray {
            // When the field is absent or null, an empty collection is stored with LoadProperty
            // before it is returned, so callers never receive null.
            get {
                if (!FieldExistsAndIsNotNull(GroupElementArrayProperty))
                    LoadProperty<GroupElementArray>(GroupElementArrayProperty, GroupElementArray.NewGroupElementArray());
                return GetProperty<GroupElementArray>(GroupElementArrayProperty);
            }
        }

        /// <summary>
        /// Contains the calibration object (e.g., curve fits, qa objects) information for the group.
        /// </summary>
        public CalibObject CalibObject {
            get { return GetProperty<CalibObject>(CalibObjectProperty); }
            set { SetProperty<CalibObject>(CalibObjectProperty, value); }
        }

        #endregion

        #region Overrides

        #region Serialization

        /// <summary>
        /// Writes the tag, version 1, Type and IncludeNPKFlag as ints, then the element collection
        /// via WriteGroupElementArray, then the calibration object. A null CalibObject is written
        /// as a freshly created one, so a calibration record always follows the elements.
        /// </summary>
        public void WriteBinary(BinaryWriter bw, float dbVersion) {
            #region Parameter Validation

            #endregion

            EZChromBinaryUtilities.WriteString(bw, "[CGroup]");
            uint objVersion = 1;
            bw.Write(objVersion);
            bw.Write((int)Type);
            bw.Write(IncludeNPKFlag ? 1 : 0);
            WriteGroupElementArray(bw);
            (CalibObject ?? CalibObject.NewCalibObject()).WriteBinary(bw, dbVersion);
        }

        /// <summary>
        /// The XML mirrors the binary order: group attributes, a GroupElementArray child with its
        /// own version and a Size count, one child per element in collection order, then the
        /// calibration element.
        /// </summary>
        public void WriteXml(XElement parent, float dbVersion) {
            #region Parameter Validation

            #endregion

            uint objVersion = 1;

            XElement xeGroup = new XElement("Group",
                new XAttribute("ObjectVersion", objVersion),
                new XAttribute("Type", Type),
                new XAttribute("IncludeNPKFlag", IncludeNPKFlag));

            XElement xeGroupElementArray = new XElement("GroupElementArray",
                new XAttribute("ObjectVersion", objVersion),
                new XAttribute("Size", GroupElementArray.Count));

            foreach (GroupElement childData in GroupElementArray) {
                childData.WriteXml(xeGroupElementArray);
            }

            xeGroup.Add(xeGroupElementArray);

            (CalibObject ?? CalibObject.NewCalibObject()).WriteXml(xeGroup, dbVersion);

            parent.Add(xeGroup);
        }

        #endregion

        /// <summary>
        /// Copies only the calibration object from source; the type, flag and elements stay
        /// unchanged. source.CalibObject is dereferenced directly, so it must not be null.
        /// </summary>
        public void Update(Group source) {
            source.CalibObject.CopyTo(CalibObject);
        }

        /// <summary>
        /// Ensures that all detectors that have caltime groups that include this group are flagged as being validated
        /// </summary>
        internal void ValidateDetectorTimes() {
            // There should never be more than one group array with the same group type for this method
            var groupArray = ((IChild)this).GetAncestor(typeof(GroupArray)) as GroupArray;
            // If either ancestor is missing, as for a group not yet placed in a GroupArray under a
            // Method, nothing happens. Only the first detector event whose Id matches the array's
            // DetectorId is considered, and only when its Use flag is set.
            if (null != groupArray) {
                var method = ((IChild)groupArray).GetAncestor(typeof(Method)) as Method;
                if (null != method) {
                    var firstDetectorEvent = method.Cycle.DetectorEventList.FirstOrDefault(f => f.Id == groupArray.DetectorId);
                    if (null != firstDetectorEvent && firstDetectorEvent.Use) {
                        firstDetectorEvent.ValidateDetectorTimes();
                    }
                }
            }
        }

        /// <summary>
        /// This method is used by the export to database method to cause all fields to be written to the database
        /// </summary>
        public override void MarkAllClean() {
            // CalibObject is checked for null because its setter is public and the binary
            // constructor can leave it unset.
            GroupElementArray.MarkAllClean();
            if (null != CalibObject)
                CalibObject.MarkAllClean();
            MarkOld();
        }

        #endregion

        /// <summary>
        /// The base rules run first, then the element collection's rules, so checking the group
        /// also refreshes the element rules.
        /// </summary>
        public override void CheckRules() {
            base.CheckRules();
            GroupElementArray.CheckRules();
        }

        #region Csla Stuff

        #region Factory Methods

        /// <summary>
        /// NewGroup is public while GetGroup is internal, so outside code can create empty groups
        /// but cannot read them from a stream.
        /// </summary>
        public static Group NewGroup() {
            return new Group();
        }

        internal static Group GetGroup(BinaryReader br) {
            return new Group(br);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The tag string is read and discarded. Version 0 skips every field, leaving defaults and
        /// a CalibObject of null, since this constructor creates none. Any other version reads
        /// Type, the flag, the element collection and the calibration object in WriteBinary's
        /// order.
        /// </summary>
        private Group(BinaryReader br) {
            #region Parameter Validation

            #endregion

            MarkAsChild();

            EZChromBinaryUtilities.ReadString(br);
            uint objVersion = br.ReadUInt32();
            if (objVersion != 0) {
                LoadProperty<GroupType>(TypeProperty, (GroupType)br.ReadInt32());
                LoadProperty<bool>(IncludeNPKFlagProperty, br.ReadInt32() > 0 ? true : false);
                LoadProperty<GroupElementArray>(GroupElementArrayProperty,GroupElementArray.GetGroupElementArray(br));
                LoadProperty<CalibObject>(CalibObjectProperty, CalibObject.GetCalibObject(br));
            }

            MarkOld();
        }

        /// <summary>
        /// Unlike a group read with version 0, a new group always starts with a calibration object.
        /// </summary>
        private Group() {
            /* require use of factory method */
            MarkAsChild();
            LoadProperty<CalibObject>(CalibObjectProperty, CalibObject.NewCalibObject());
        }

        /// <summary>
        /// Writes the elements as their own tagged record: tag, version 1, element count, then each
        /// element in collection order. The constructor reads this record back through
        /// GroupElementArray.GetGroupElementArray.
        /// </summary>
        private void WriteGroupElementArray(BinaryWriter bw) {
            EZChromBinaryUtilities.WriteString(bw, "[CGroupElementArray]");
            uint objVersion = 1;
            bw.Write(objVersion);
            bw.Write(GroupElementArray.Count);
            foreach (GroupElement childData in GroupElementArray) {
                childData.WriteBinary(bw);
            }
        }

        #endregion

        #endregion
    }
}
