/*
 * Holds the UnsmoothItem patches of an UnsmoothArray as a CSLA child list. The list can be created
 * empty through NewUnsmoothItemList, or filled from a binary reader that reads a header and then a
 * counted run of items.
 */
using System;
using System.Collections.Generic;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using System.IO;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Unsmooth的补丁集
    /// </summary>
    [Serializable]
    public class UnsmoothItemList : GcBusinessListBase<UnsmoothItemList, UnsmoothItem>
    {
        #region New and Data Access
        /// <summary>
        /// 从内存流初始化本身
        /// </summary>
        /// <param name="br">读取的内存流</param>
        public UnsmoothItemList(BinaryReader br)
        {
            MarkAsChild();
            // A tag and a version of 1 are required, or an exception is thrown.
            string upItem = EZChromBinaryUtilities.ReadString(br);
            uint objVesion = br.ReadUInt32();
            if (objVesion != 1 || upItem != "[CUnsmoothItem]")
            {
                throw new Exception("Invalid UnsmoothArray object version.");
            }

            // The detector id is read only to move past it. It is not stored anywhere.
            int detectorId = br.ReadInt32();
            // List of item list count
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                Add(UnsmoothItem.GetUnsmoothItem(br));
            }
        }

        /// <summary>
        /// The list is returned typed as object, and UnsmoothArray stores it through LoadProperty.
        /// </summary>
        internal static object NewUnsmoothItemList()
        {
            return new UnsmoothItemList();
        }
        #endregion

        #region 自己的方法
        private UnsmoothItemList()
        {
            // Marks the list as a child, so it is saved through its owning UnsmoothArray.
            MarkAsChild();
        }
        #endregion

    }
}
