using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Csla;

using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Represents a group result array for a single detector. It holds all the group results calculated for the processed detector.
    /// </summary>
    [Serializable]
    public class GroupResultArray : GcBusinessBase<GroupResultArray>
    {
        #region Business Methods

        #region properties

        // TraceIdProperty
        private static PropertyInfo<int> TraceIdProperty = RegisterProperty<int>(_ => _.TraceId);
        /// <summary>
        /// The Id of the Trace this chromatogram belongs to.
        /// </summary>
        public int TraceId
        {
            get { return GetProperty<int>(TraceIdProperty); }
            set { SetProperty<int>(TraceIdProperty, value); }
        }

        // GroupResultListProperty
        private static PropertyInfo<GroupResultList> GroupResultListProperty = RegisterProperty<GroupResultList>(_ => _.GroupResultList, "GroupResultList", null);
        /// <summary>
        /// List of group results in this group result array.
        /// </summary>
        public GroupResultList GroupResultList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(GroupResultListProperty))
                {
                    LoadProperty<GroupResultList>(GroupResultListProperty, GcModel.GroupResultList.NewGroupResultList());
                }
                return GetProperty<GroupResultList>(GroupResultListProperty);
            }
        }

        #endregion

        public byte[] ToByteArray()
        {
            // The layout is a header, version 1, the trace id, the group count, then each group's
            // record. It mirrors the reading constructor field for field.
            byte[] bytes = null;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream))
                {
                    // Header
                    EZChromBinaryUtilities.WriteString(writer, "[CGroupResultArray]");
                    // Version
                    uint version = 1;
                    writer.Write(version);
                    // Data
                    writer.Write(TraceId);
                    writer.Write(GroupResultList.Count);
                    foreach (GroupResult group in GroupResultList)
                    {
                        group.WriteBinary(writer);
                    }
                }
                bytes = stream.ToArray();
            }
            return bytes;
        }

        /// <summary>
        /// Creates a byte array version of this object
        /// </summary>
        /// <returns>A byte array containing empty GroupResultArray.</returns>
        internal static byte[] CreateEmptyBinGrr(int detId)
        {
            byte[] bytes = null;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream))
                {
                    // Header
                    EZChromBinaryUtilities.WriteString(writer, "[CGroupResultArray]");
                    // Version
                    uint version = 1;
                    writer.Write(version);
                    // Data
                    writer.Write(detId * 100); // TraceId
                    writer.Write(0);           // GroupResultList.Count
                }
                bytes = stream.ToArray();
            }
            return bytes;
        }

        
        /// <summary>
        /// Saves GroupResults in EzChrom XML
        /// </summary>
        /// <param name="filePath"></param>
        public void SaveXmlFile(string filePath)
        {
            XElement xGroupResultArray = GetXml();

            xGroupResultArray.Save(filePath);
        }
        public void WriteXml(XElement parent)
        {
            parent.Add(GetXml());
        }
        private XElement GetXml()
        {
            // Version
            uint version = 1;

            XElement xParent = new XElement("GroupResultArray",
                new XAttribute("ObjectVersion", version),
                new XAttribute("TraceID", TraceId),
                new XAttribute("Size", GroupResultList.Count));
            // Data
            // Note:  Peaks need to be sorted
            foreach (GroupResult group in
                from p in this.GroupResultList orderby p.GroupNum select p )
            {
                group.WriteXml(xParent);
            }
            return xParent;
        }

        #endregion

        #region Factory Methods


        /// <summary>
        /// Factory method that creates a chromatogram array object from the current position of the binary reader
        /// </summary>
        /// <param name="br">The binary reader containing the chromatogram array information</param>
        /// <returns>A new ChromPeakArray object</returns>
        public static GroupResultArray GetGroupResultArray(System.IO.BinaryReader br)
        {
            return new GroupResultArray(br);
        }

        /// <summary>
        /// Factory method that creates a chromatogram array object from a byte array
        /// </summary>
        /// <param name="bin"></param>
        /// <returns></returns>
        public static GroupResultArray GetGroupResultArray(byte[] bin)
        {
            GroupResultArray cloneObject = null;
            // A null array returns null rather than an empty array.
            if (bin != null)
            {
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(bin))
                {
                    using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
                    {
                        cloneObject = GetGroupResultArray(reader);
                    }
                }
            }
            return cloneObject;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Private constructor for GroupResultArray object
        /// </summary>
        /// <param name="br">Binary Reader containing data for the object.</param>
        private GroupResultArray(System.IO.BinaryReader br)
        {
            // force value to be false
            // Parameter check (is GroupResultArray) is disabled for backwards compatibility.
            MarkAsChild();
            // Only the version is checked. The header text is skipped without comparing it.
            EZChromBinaryUtilities.ReadString(br);
            // Check Version
            uint version = br.ReadUInt32();
            if (version != 1)
            {
                throw new Exception("Invalid GroupResultArray object version.");
            }

            // Data
            LoadProperty<int>(TraceIdProperty, br.ReadInt32());
            // A count of zero or less leaves the group list empty.
            int size = br.ReadInt32();
            for (int i = 0; i < size; i++)
            {
                GroupResultList.Add(GroupResult.GetGroupResult(br));
            }
            MarkOld();
        }

        #endregion
    }
}
