/*
 * Stores patches for a detector trace, each one a start index plus a run of values, and can
 * rebuild a trace by applying them. GetRawTrace copies the trace held by the ancestor Chromatogram
 * and overwrites each patched range in list order. Patches are written to a tagged binary block
 * and to XML. Below database version 4.2 the binary count is zero and no items are written. The
 * private reader constructor reads the same layout back, and BuildUnsmoothArray creates an array
 * holding a single patch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;
using System.IO;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Unsmooth有多个patch，内存开销大，不保存其ToList
    /// </summary>
    [Serializable]
    public class UnsmoothArray : GcBusinessBase<UnsmoothArray>
    {
        /// <summary>
        /// Gets or sets the DetectorId
        /// </summary>
        public int DetectorId
        {
            get { return GetProperty(DetectorIdProperty); }
            set { SetProperty(DetectorIdProperty, value); }
        }

        /// <summary>
        /// 所有的补丁
        /// </summary>
        public UnsmoothItemList UnsmoothItemList
        {
            get
            {
                // The list is created empty on first access and stored with LoadProperty, so
                // creating it does not mark the object dirty.
                if (!FieldExistsAndIsNotNull(UnsmoothItemListProperty))
                {
                    LoadProperty(UnsmoothItemListProperty, UnsmoothItemList.NewUnsmoothItemList());
                }
                return GetProperty(UnsmoothItemListProperty);
            }
        }

        /// <summary>
        /// Returns a new list and never changes the chromatogram's trace. Without an ancestor
        /// Chromatogram it returns an empty list.
        /// </summary>
        public List<int> GetRawTrace()
        {

            List<int> rawData = new List<int>();
            // The owning Chromatogram is found by walking up the CSLA parent chain, so this works
            // only once the array is attached under one.
            Chromatogram chrom = ((IChild)this).GetAncestor(typeof(Chromatogram)) as Chromatogram;
            if (chrom == null)
            {
                return rawData;
            }
            // The List constructor copies the stored values, so applying patches below changes
            // only this copy.
            rawData = new List<int>(chrom.DetTraceInfo.ChromStgChan.TraceData);

            // Patches are applied in list order, so where two overlap the later one wins. For
            // example, trace [10,11,12,13] with a patch at index 1 holding [5,6] becomes
            // [10,5,6,13].
            foreach (var item in UnsmoothItemList)
            {
                ApplyPatch(rawData, item);
            }
            return rawData;
        }
        /// <summary>
        /// 应用一个补丁
        /// </summary>
        /// <param name="list">待应用列表</param>
        /// <param name="item">补丁</param>
        private void ApplyPatch(List<int> list, UnsmoothItem item)
        {
            // Each patch overwrites Size consecutive values starting at StartIndex. The range must
            // lie within the trace, because the List indexer throws ArgumentOutOfRangeException
            // past its end.
            for (int i = 0; i < item.Size; i++)
            {
                list[item.StartIndex + i] = item.TraceData[i];
            }
        }
        #region Save

        #region Binary
        /// <summary>
        /// 向内存流写二进制
        /// </summary>
        /// <param name="dbVersion">version of database</param>
        public byte[] ToByteArray(float dbVersion)
        {
            // The layout is tag, version, detector id, item count, then the items. When dbVersion
            // is below 4.2, the items write nothing, so the count is then stored as zero.
            byte[] bin = null;

            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // The reader constructor rejects the block unless this tag and version 1 both
                    // match.
                    EZChromBinaryUtilities.WriteString(bw, "[CUnsmoothArray]");
                    uint majorVers = 1;
                    bw.Write(majorVers);

                    //DetectorId
                    bw.Write(DetectorId);

                    // List of item list count
                    bw.Write(MathEx.FloatCompare(dbVersion, 4.2f) >= 0 ? UnsmoothItemList.Count : 0);

                    foreach (var item in UnsmoothItemList)
                    {
                        item.WriteBinary(bw, dbVersion);
                    }
                }
                // The array is taken after the writer's using block, so all written bytes have
                // been flushed.
                bin = ms.ToArray();
            }
            return bin;
        }
        #endregion

        #region XML
        /// <summary>
        /// Save XML file
        /// </summary>
        public void SaveXmlFile(string filePath)
        {
            XElement element = GetXml();
            element.Save(filePath);
        }

        internal void WriteXml(XElement parent)
        {
            parent.Add(GetXml());
        }

        private XElement GetXml()
        {
            // Size records the item count. Unlike the binary form, the XML always includes every
            // item, whatever the database version.
            XElement subPara = new XElement("UnsmoothArray",
                new XAttribute("ObjectVersion", 1),
                new XAttribute("DetId", DetectorId),
                new XAttribute("Size", UnsmoothItemList.Count)
                );
            foreach (UnsmoothItem upItem in UnsmoothItemList)
            {
                upItem.WriteXml(subPara);
            }
            return subPara;
        }
        #endregion

        #region MarkAllClean for update
        /// <summary>
        /// Resets the IsChanged to false for this object and its child objects.
        /// 为Update保存olddata的办法，由于olddata在Blob中，在保存时把字段置false了
        /// </summary>
        public override void MarkAllClean()
        {
            // The item list is cleaned first, then MarkOld clears this object's own new and dirty
            // state, so the whole tree reads as unchanged afterwards.
            this.UnsmoothItemList.MarkAllClean();
            this.MarkOld();

        }
        #endregion
        #endregion

        #region New and Data Access
        /// <summary>
        /// 将binary内容反序列化
        /// </summary>
        /// <param name="bin">二进制数组</param>
        public static UnsmoothArray GetUnsmoothArray(byte[] bin)
        {
            UnsmoothArray upArray = null;

            // A null array returns null rather than throwing.
            if (bin != null)
            {
                using (MemoryStream ms = new MemoryStream(bin))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        upArray = UnsmoothArray.GetUnsmoothArray(br);
                    }
                }
            }

            return upArray;
        }

        /// <summary>
        /// 把内存流里的数据转成成员, 子级的成员由对象本身反序列化
        /// </summary>
        /// <param name="br">读取的内存流</param>
        /// <returns>UnsmoothArray</returns>
        private static UnsmoothArray GetUnsmoothArray(BinaryReader br)
        {
            return new UnsmoothArray(br);
        }

        /// <summary>
        /// 从内存流初始化本身
        /// </summary>
        /// <param name="br">读取的内存流</param>
        private UnsmoothArray(BinaryReader br)
        {
            // The tag and version must both match, or an exception is thrown before anything is
            // loaded.
            MarkAsChild();
            string chrUnsmootharray = EZChromBinaryUtilities.ReadString(br);
            uint objVesion = br.ReadUInt32();
            if (objVesion != 1 || chrUnsmootharray != "[CUnsmoothArray]")
            {
                throw new Exception("Invalid UnsmoothArray object version.");
            }
            LoadProperty(DetectorIdProperty, br.ReadInt32());
            // The stored count drives the loop. A block written below version 4.2 has count 0 and
            // loads with an empty patch list.
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                // Adding items goes through the lazily created list, and MarkOld then clears the
                // state the additions caused.
                UnsmoothItemList.Add(UnsmoothItem.GetUnsmoothItem(br));
            }
            MarkOld();
        }
        #endregion

        #region 自己的成功方法
        /// <summary>
        /// 生成了一个补丁集
        /// </summary>
        internal static UnsmoothArray BuildUnsmoothArray(int detectorId, int startIndex, List<int> pOldData)
        {
            // Creates an array holding exactly one patch built from startIndex and pOldData.
            return new UnsmoothArray(detectorId, startIndex, pOldData);
        }

        private UnsmoothArray(int detectorId, int startIndex, List<int> pOldData)
        {
            // MarkOld is not called here, so a built array stays new, unlike one read from binary.
            MarkAsChild();
            LoadProperty(DetectorIdProperty, detectorId);
            this.UnsmoothItemList.Add(UnsmoothItem.BuildUnsmoothItem(startIndex, pOldData));
        }
        #endregion

        #region PropertyDeclarations
        /// <summary>
        /// DetectorId
        /// </summary>
        private static PropertyInfo<int> DetectorIdProperty
            = RegisterProperty(new PropertyInfo<int>("DetectorId", "DetectorId", -1));

        /// <summary>
        /// Unsmooth Item
        /// </summary>
        private static PropertyInfo<UnsmoothItemList> UnsmoothItemListProperty =
               RegisterProperty(new PropertyInfo<UnsmoothItemList>(
                   "UnsmoothItemList", "UnsmoothItemList", (UnsmoothItemList)null));
        #endregion
    }
}
