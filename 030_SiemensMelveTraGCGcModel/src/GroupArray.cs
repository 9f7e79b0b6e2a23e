/*
 * Holds the peak groups configured for one detector and converts them to and from a versioned
 * binary record and an XML element. The binary constructor rebuilds the object from that record.
 * ToByteArray writes only groups marked as used, so a binary round trip drops unused groups. The
 * XML writer instead writes every group, sorted by calibration id. Detector resolves its id by
 * walking up to the owning application, and new group ids are derived from HighestGroupIdUsed.
 * Validation and clean-marking are forwarded to the contained group list.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class GroupArray : GcBusinessBase<GroupArray>
    {
        /// <summary>
        /// Identifies the detector of the owning application that this array belongs to; both
        /// constructors set it with LoadProperty, so loading does not mark the object dirty.
        /// </summary>
        private static PropertyInfo<Int32> DetectorIdProperty = RegisterProperty<Int32>(new PropertyInfo<Int32>("DetectorId"));
        public Int32 DetectorId
        {
            get { return GetProperty(DetectorIdProperty); }
            set { SetProperty(DetectorIdProperty, value); }
        }

        public AppDetector Detector
        {
            get
            {
                AppDetector det = null;
                // The ancestor application is looked up on every read, so the result follows the
                // current parent chain. It is null when the array is detached or the id matches no
                // detector.
                GcApplication app = GetAncestor(typeof(GcApplication)) as GcApplication;
                if (app != null)
                {
                    det = app.DetectorList.FirstOrDefault(p => p.Id == DetectorId);
                }
                return det;
            }
        }

        private static PropertyInfo<GroupList> GroupListProperty = RegisterProperty<GroupList>(new PropertyInfo<GroupList>("GroupList", "GroupList"));
        public GroupList GroupList
        {
            get
            {
						// Creates an empty list on first access, so the binary constructor and
						// callers can add groups without a null check; LoadProperty keeps this
						// from counting as a change.
						if (!FieldExistsAndIsNotNull(GroupListProperty))
							LoadProperty(GroupListProperty, GcModel.GroupList.NewGroupList());
						return GetProperty(GroupListProperty);
            }
        }

        internal Int32 HighestGroupIdUsed
        {
            get
            {
                // Starts at -1 so that with no groups the next id (highest + 1) is 0. For example,
                // ids 0, 3 and 1 give 3, so the next group gets 4; gaps below the highest id are
                // not reused.
                int result = -1;
                foreach (var group in GroupList)
                {
                    int id = group.CalibObject.Id;
                    if (id > result)
                        result = id;
                }
                return result;
            }
        }

        internal void CheckStartStopTimeRules()
        {
            foreach (var group in GroupList)
            {
                // Only used groups are rechecked, since the range rules of GroupElement pass for
                // elements of unused groups anyway.
                if (group.IsUsed)
                    foreach (GroupElement ge in group.GroupElementArray)
                    {
                        ge.CheckRules("Start");
                        ge.CheckRules("Stop");
                    }
            }

        }

        public Byte[] ToByteArray(Single dbVersion)
        {
            Byte[] bin = null;
            using (MemoryStream mem = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(mem))
                {
                    // Layout: tag string, UInt32 version 1, Int32 detector id, Int32 count of used
                    // groups, then each used group. The count uses the same IsUsed filter as the
                    // loop, so the reader reads exactly that many groups.
                    EZChromBinaryUtilities.WriteString(bw, "[CGroupArray]");
                    const UInt32 objVer = 1;
                    bw.Write(objVer);
                    bw.Write(DetectorId);

                    bw.Write(GroupList.Count(p => p.IsUsed));
                    foreach (Group item in GroupList)
                    {
                        if (item.IsUsed)
                            item.WriteBinary(bw, dbVersion);
                    }
                }
                // ToArray runs after the writer is disposed, which flushes its data into the
                // stream; MemoryStream.ToArray still works on a closed stream.
                bin = mem.ToArray();
            }
            return bin;
        }

        /// <summary>
        /// Produces the same version-1 layout as ToByteArray with a group count of zero; reading it
        /// back yields an array with an empty group list.
        /// </summary>
        internal static Byte[] CreateEmptyBinGrp(Int32 detId)
        {
            Byte[] bin = null;
            using (MemoryStream mem = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(mem))
                {
                    EZChromBinaryUtilities.WriteString(bw, "[CGroupArray]");
                    const UInt32 objVer = 1;
                    bw.Write(objVer);
                    bw.Write(detId);
                    // The literal 0 is an Int32, so it fills the four bytes the reader expects for
                    // the group count.
                    bw.Write(0);
                }
                bin = mem.ToArray();
            }
            return bin;
        }

        public void SaveXmlFile(String filePath)
        {
            // Takes the database version from the current analyzer context, which must be
            // available before this overload is called.
            SaveXmlFile(filePath, AnalyzerContext.Analyzer.DbVersion);
        }

        public void SaveXmlFile(String filePath, Single dbVersion)
        {
            XElement ele = GetXml(dbVersion);
            ele.Save(filePath);
        }

        public void WriteXml(XElement parent, Single dbVersion)
        {
            XElement xmles = GetXml(dbVersion);
            parent.Add(xmles);
        }

        private XElement GetXml(Single dbVersion)
        {
            // Unlike the binary form, Size counts all groups, used or not, and every group is
            // written.
            XElement ele = new XElement("GroupArray", new XAttribute("ObjectVersion", 1),
                new XAttribute("DetID", DetectorId),
                new XAttribute("Size", GroupList.Count));
            foreach (var item in GroupList.OrderBy(p => p.CalibObject.Id))
                item.WriteXml(ele, dbVersion);
            return ele;
        }

        public void Update(GroupArray source)
        {
            foreach (var grSource in source.GroupList)
            {
                // Groups are matched by calibration id. Source groups without a match are ignored
                // and nothing is added or removed, so this array keeps its own group set.
                var destGroup = GroupList.FirstOrDefault(p => p.CalibObject.Id == grSource.CalibObject.Id);
                if (destGroup != null)
                    destGroup.Update(grSource);
            }
        }

        public override void MarkAllClean()
        {
            // Children are cleaned first, so after MarkOld the whole subtree is neither new nor
            // dirty.
            GroupList.MarkAllClean();
            MarkOld();
        }

        public override void CheckRules()
        {
            base.CheckRules();
            GroupList.CheckRules();
        }

        internal static GroupArray NewGroupArray(int detId)
        {
            return new GroupArray(detId);
        }

        public static GroupArray GetGroupArray(BinaryReader br)
        {
            return new GroupArray(br);
        }

        public static GroupArray GetGroupArray(byte[] bin)
        {
            GroupArray result = null;
            // A null blob yields null rather than an empty array.
            if (bin != null)
            {
                using (MemoryStream memory = new MemoryStream(bin))
                {
                    using (BinaryReader reader = new BinaryReader(memory))
                    {
                        result = GetGroupArray(reader);
                    }
                }
            }
            return result;
        }

        #region Constructor

        private GroupArray(BinaryReader br)
        {
            MarkAsChild();

            // The tag string is read and discarded without checking it; only the version that
            // follows decides the layout.
            EZChromBinaryUtilities.ReadString(br);
            UInt32 objVer = br.ReadUInt32();
            switch (objVer)
            {
                // Version 0 carries no detector id or groups, so DetectorId stays 0 and the list
                // stays empty.
                case 0:
                    break;
                case 1:
                    LoadProperty(DetectorIdProperty, br.ReadInt32());
                    Int32 nGroups = br.ReadInt32();
                    for (int i = 0; i < nGroups; ++i)
                        GroupList.Add(Group.GetGroup(br));
                    break;
                default:
                    // Any other version stops loading, since the remaining bytes cannot be
                    // interpreted.
                    throw new Exception("Invalid CGroupArray object version.");
            }

            // A freshly read array is treated as existing and unchanged.
            MarkOld();
        }

        private GroupArray(Int32 detId)
        {
            MarkAsChild();

            LoadProperty(DetectorIdProperty, detId);

            MarkOld();
        }

        #endregion
    }
}
