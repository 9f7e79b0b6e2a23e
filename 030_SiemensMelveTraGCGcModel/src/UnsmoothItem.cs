/*
 * Represents one patch of trace values: a start index in the raw trace and the values that belong
 * there. Size is simply the number of stored values. The values go to binary only when the
 * database version is 4.2 or later, or to XML as one space-separated attribute. A patch is created
 * either by reading it from binary or by copying a caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using System.IO;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Unsmooth的一个补丁
    /// </summary>
    [Serializable]
    public class UnsmoothItem : GcBusinessBase<UnsmoothItem>
    {
        #region PropertyDeclarations
        /// <summary>
        /// StartIndex
        /// </summary>
        private static PropertyInfo<int> StartIndexProperty
              = RegisterProperty<int>(new PropertyInfo<int>("StartIndex", "StartIndex", 0));

        /// <summary>
        /// OldData
        /// </summary>
        private static PropertyInfo<List<int>> TraceDataProperty =
                 RegisterProperty<List<int>>(new PropertyInfo<List<int>>(
                "TraceData", "TraceData", (List<int>)null));
        #endregion PropertyDeclarations

        #region Properties
        /// <summary>
        /// 补丁在原始数据中的起始索引
        /// </summary>
        public int StartIndex
        {
            get { return GetProperty(StartIndexProperty); }
            private set { SetProperty(StartIndexProperty, value); }
        }

        /// <summary>
        /// 补丁的长度
        /// </summary>
        public int Size
        {
            get
            {
                // Size always equals TraceData.Count, so the patch covers indexes StartIndex
                // through StartIndex + Size - 1.
                return TraceData.Count;
            }
        }

        /// <summary>
        /// 算法补正的位置和size是一一对应的
        /// </summary>
        public List<int> TraceData
        {
            get
            {
                // The list is created empty on first access, so Size and the writers never see
                // null.
                if (!FieldExistsAndIsNotNull(TraceDataProperty))
                {
                    LoadProperty(TraceDataProperty, new List<int>());
                }
                return this.GetProperty(TraceDataProperty);
            }
        }
        #endregion Properties

        #region Save
        internal void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            // Below 4.2 nothing at all is written, not even the tag. UnsmoothArray writes a count
            // of 0 in that case, so the reader expects no items.
            if (MathEx.FloatCompare(dbVersion, 4.2f) >= 0)
            {
                EZChromBinaryUtilities.WriteString(bw, "[CUnsmoothItem]");
                uint majorVers = 1;
                bw.Write(majorVers);
                bw.Write(StartIndex);
                //save size of the trace in long
                bw.Write(TraceData.Count);
                // Each value is written as a 4-byte int after the count, matching the reader's
                // loop.
                foreach (int p in TraceData)
                {
                    bw.Write(p);
                }
            }
        }

        internal void WriteXml(XElement parent)
        {
            // The values are joined with single spaces and the trailing space is trimmed. For
            // example, [3,-1,7] becomes "3 -1 7".
            StringBuilder sb = new StringBuilder();
            char delimiter = ' ';
            foreach (int p in TraceData)
            {
                sb.Append(p.ToString()).Append(delimiter);
            }
            string data = sb.ToString().TrimEnd(delimiter);
            {
                uint majorVers = 1;

                XElement subPara = new XElement("UnsmoothItem",
                    new XAttribute("ObjectVersion", majorVers),
                    new XAttribute("Index", StartIndex),
                    new XAttribute("Size", TraceData.Count),
                    new XAttribute("Data", data)
                    );
                parent.Add(subPara);
            }
        }
        #endregion

        #region New and Data Access
        /// <summary>
        /// 把内存流里的数据转成成员, 子级的成员由对象本身反序列化
        /// </summary>
        /// <param name="br">读取的内存流</param>
        /// <returns>UnsmoothItem</returns>
        public static UnsmoothItem GetUnsmoothItem(BinaryReader br)
        {
            // The reader must be positioned at the patch's tag.
            return new UnsmoothItem(br);
        }

        /// <summary>
        /// 从内存流初始化本身
        /// </summary>
        /// <param name="br">读取的内存流</param>
        private UnsmoothItem(BinaryReader br)
        {
            // The tag and version must both match, or an exception is thrown.
            MarkAsChild();
            string upItem = EZChromBinaryUtilities.ReadString(br);
            uint objVesion = br.ReadUInt32();
            if (objVesion != 1 || upItem != "[CUnsmoothItem]")
            {
                throw new Exception("Invalid UnsmoothItem object version.");
            }
            // StartIndex goes through the private setter, which uses SetProperty. The MarkOld at
            // the end clears the dirty state this causes.
            StartIndex = br.ReadInt32();
            //load old data
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                this.TraceData.Add(br.ReadInt32());
            }
            MarkOld();
        }
        #endregion



        #region 自己的成功方法
        /// <summary>
        /// 生成一个UnsmoothItem
        /// </summary>
        /// <param name="startIndex">原始数据的起始索引</param>
        /// <param name="pOldData">原始数据的一部分（一个补丁）</param>
        internal static UnsmoothItem BuildUnsmoothItem(int startIndex, List<int> pOldData)
        {
            // Builds a new patch for UnsmoothArray.BuildUnsmoothArray.
            return new UnsmoothItem(startIndex, pOldData);
        }

        private UnsmoothItem(int startIndex, List<int> pOldData)
        {
            // The values are copied one by one, so later changes to the caller's list do not
            // affect the patch. A null pOldData throws when Count is read.
            this.StartIndex = startIndex;
            for (int i = 0; i < pOldData.Count; i++)
            {
                this.TraceData.Add(pOldData[i]);
            }
        }
        #endregion

    }
}
