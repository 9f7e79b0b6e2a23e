/*
 * Holds the result maps for each detector. A ResultMap is a list of MapItem entries that tie
 * together a group flag, a calibration id, an index, a detector and a stream. Each ResultMap
 * writes a header, a version and a counted run of items in binary, and it can also write its items
 * to XML. The detector id is not part of the binary record, so callers pass it in when they read
 * one. ResultMapList builds its maps in one of two ways. It can read the channel rows that belong
 * to a method from the database connection. It can also create one empty map for each detector of
 * an application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using System.Xml.Linq;
using System.IO;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class MapItem : GcModel.ObjectBase.GcBusinessBase<MapItem>
    {
        #region  Meta Properties
        private static PropertyInfo<Boolean> GroupProperty = RegisterProperty<Boolean>(new PropertyInfo<Boolean>("Group", "Group", false));
        public Boolean Group
        {
            get { return GetProperty<Boolean>(GroupProperty); }
            set { SetProperty<Boolean>(GroupProperty, value); }
        }

        private static PropertyInfo<int> CalIdProperty = RegisterProperty<int>(new PropertyInfo<int>("CalId", "CalId", -1));
        public int CalId
        {
            get { return GetProperty<int>(CalIdProperty); }
            set { SetProperty<int>(CalIdProperty, value); }
        }

        private static PropertyInfo<int> IndexProperty = RegisterProperty<int>(new PropertyInfo<int>("Index", "Index", -1));
        public int Index
        {
            get { return GetProperty<int>(IndexProperty); }
            set { SetProperty<int>(IndexProperty, value); }
        }
        private static PropertyInfo<int> DetIdProperty = RegisterProperty<int>(new PropertyInfo<int>("DetId", "DetId", -1));
        public int DetId
        {
            get { return GetProperty<int>(DetIdProperty); }
            set { SetProperty<int>(DetIdProperty, value); }
        }

        private static PropertyInfo<int> StreamIdProperty = RegisterProperty<int>(new PropertyInfo<int>("StreamId", "StreamId", -1));
        public int StreamId
        {
            get { return GetProperty<int>(StreamIdProperty); }
            set { SetProperty<int>(StreamIdProperty, value); }
        }
        private static PropertyInfo<string> StreamNameProperty = RegisterProperty<string>(new PropertyInfo<string>("StreamName", "StreamName", string.Empty));
        public string StreamName
        {
            get { return GetProperty<string>(StreamNameProperty); }
            set { SetProperty(StreamNameProperty, value); }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Field order is Group as int 0/1, then CalId, Index, DetId and StreamId as ints, then the
        /// stream name string; the binary constructor reads the same order.
        /// </summary>
        public void WriteBinary(BinaryWriter bw)
        {
            bw.Write((Group ? 1 : 0));
            bw.Write(CalId);
            bw.Write(Index);
            bw.Write(DetId);
            bw.Write(StreamId);
            EZChromBinaryUtilities.WriteString(bw, StreamName);
        }
        #endregion

        #region XML
        internal void WriteXml(XElement parent)
        {
            XElement item_elem = new XElement("MapItem",
                new XAttribute("Group", Group),
                new XAttribute("CalID", CalId),
                new XAttribute("Index", Index),
                new XAttribute("DetId", DetId),
                new XAttribute("StreamId", StreamId),
                new XAttribute("StreamName", StreamName));

            parent.Add(item_elem);
        }
        #endregion

        #region Factory
        internal static MapItem NewMapItem()
        {
            return new MapItem();
        }

        internal static MapItem GetMapItem(BinaryReader br)
        {
            return new MapItem(br);
        }

        private MapItem(BinaryReader br)
        {
            MarkAsChild();
            // Any positive int loads as true.
            LoadProperty(GroupProperty, ((br.ReadInt32() > 0) ? true : false));
            LoadProperty(CalIdProperty, br.ReadInt32());
            LoadProperty(IndexProperty, br.ReadInt32());
            LoadProperty(DetIdProperty, br.ReadInt32());
            LoadProperty(StreamIdProperty, br.ReadInt32());
            LoadProperty(StreamNameProperty, EZChromBinaryUtilities.ReadString(br));
            MarkOld();
        }
        
        /// <summary>
        /// Creates an item whose ids are all -1 and whose stream name is empty.
        /// </summary>
        private MapItem()
            : base()
        {
            // require use of factory
            MarkAsChild();
        }
        #endregion

    }

    [Serializable]
    public class ResultMap : GcModel.ObjectBase.GcBusinessBase<ResultMap>
    {
        #region  Meta Properties

        /// <summary>
        /// Kept only in memory: WriteBinary does not store it, and the binary constructor takes it
        /// from its caller.
        /// </summary>
        private static PropertyInfo<int> DetectorIdProperty = RegisterProperty<int>(new PropertyInfo<int>("DetectorId"));
        public int DetectorId
        {
            get { return GetProperty<int>(DetectorIdProperty); }
            set { SetProperty<int>(DetectorIdProperty, value); }
        }

        /// <summary>
        /// A plain field rather than a registered property, so MarkAllClean has to go through it by
        /// hand. Inside this class, only the binary constructor adds items to it.
        /// </summary>
        private List<MapItem> MapItemList = new List<MapItem>();

        #endregion

        #region Serialization
        public byte[] ToByteArray()
        {
            byte[] bin = null;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    WriteBinary(bw);
                }
                bin = ms.ToArray();
            }
            return bin;
        }

        /// <summary>
        /// The item count is written before the items so that the reader knows how many MapItem
        /// records to read; an empty map writes a count of 0 and no items.
        /// </summary>
        private void WriteBinary(System.IO.BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CResultMap]");

            uint versionNo = 1;
            bw.Write(versionNo); // object version

            bw.Write(MapItemList.Count);
            foreach (MapItem item in MapItemList)
            {
                item.WriteBinary(bw);
            }
        }
        #endregion

        #region XML
        public void SaveXmlFile(string filePath)
        {
            // Create Xml doc for Method:
            XElement xml = GetXml();
            xml.Save(filePath);
        }

        internal void WriteXml(XElement parent)
        {
            parent.Add(GetXml());
        }
        private XElement GetXml()
        {
            uint versionNo = 1;
            // Size gives the item count, and the child MapItem elements come after it in list
            // order.
            XElement resultmap = new XElement("ResultMap", new XAttribute("ObjectVersion", versionNo),
                new XAttribute("Size", MapItemList.Count));
            foreach (MapItem item in MapItemList)
            {
                item.WriteXml(resultmap);
            }
            return resultmap;
        }
        #endregion

        /// <summary>
        /// Each item is marked clean before the map itself, because the items are not registered
        /// children that the base class would reach.
        /// </summary>
        public override void MarkAllClean()
        {
            foreach (MapItem item in MapItemList)
            {
                item.MarkAllClean();
            }
            MarkOld();
        }
        #region Factory
        internal static ResultMap NewResultMap(int detId)
        {
            return new ResultMap(detId);
        }

        internal static ResultMap GetResultMap(BinaryReader br, int detId)
        {
            return new ResultMap(br, detId);
        }

        /// <summary>
        /// Without a detector id, the map it returns has DetectorId -1.
        /// </summary>
        public static ResultMap GetResultMap(byte[] bin)
        {
            return GetResultMap(bin, -1);
        }

        /// <summary>
        /// Returns null for a null array. Otherwise it reads one ResultMap from the start of the
        /// bytes.
        /// </summary>
        internal static ResultMap GetResultMap(byte[] bin, int detId)
        {
            ResultMap result = null;
            if (bin != null)
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bin))
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        result = ResultMap.GetResultMap(br, detId);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a header string, a version, an item count and then that many MapItem records, and
        /// finally marks the map as unchanged.
        /// </summary>
        private ResultMap(BinaryReader br, int detId)
        {
            MarkAsChild();
            LoadProperty(DetectorIdProperty, detId);
            // The first read is only for the header
            EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32();
            int item_count = br.ReadInt32();
            for (int i = 0; i < item_count; i++)
            {
                MapItemList.Add(MapItem.GetMapItem(br));
            }
            MarkOld();
        }

        private ResultMap(int detId)
        {
            MarkAsChild();
            LoadProperty(DetectorIdProperty, detId);
        }
        #endregion

    }

    [Serializable]
    public class ResultMapList : GcModel.ObjectBase.GcBusinessListBase<ResultMapList, GcModel.ResultMap>
    {
        /// <summary>
        /// Returns the first map whose DetectorId matches, or null when none does; when two maps
        /// share an id, the earlier one is returned.
        /// </summary>
        public ResultMap GetResultMap(int detId)
        {
            return this.FirstOrDefault(p => p.DetectorId == detId);
        }

        #region XML
        /// <summary>
        /// Writes one ResultMap element per map inside a ResultMapList element whose Size is the
        /// map count.
        /// </summary>
        internal void WriteXml(XElement parent, float dbVersion)
        {
            XElement list_elem = new XElement("ResultMapList", new XAttribute("Size", this.Count));

            foreach (ResultMap map in this)
            {
                map.WriteXml(list_elem);
            }
            parent.Add(list_elem);
        }
        #endregion

        #region Factory
        internal static ResultMapList NewResultMapList(int appId)
        {
            return new ResultMapList(appId);
        }

        internal static ResultMapList GetResultMapList(Method method)
        {
            return new ResultMapList(method);
        }

        /// <summary>
        /// Builds one map from each channel row whose application id and method id match the
        /// method's own. A disconnected connection leaves the list empty.
        /// </summary>
        private ResultMapList(Method method)
        {
            MarkAsChild();

            int appId = method.ApplicationId;
            int methodId = method.Id;

            RtrdbConnection conn = method.DbConnection;
            if (conn.IsConnected)
            {

                foreach (System.Data.DataRow row in conn.channel.Rows)
                {
                    if ((int)row["application_id"] == appId &&
                        (int)row["method_id"] == methodId)
                    {
                        int detId = (int)row["channel"];
                        // The as cast gives null when the cell is not a byte array, as with a
                        // database null, and that row then gets an empty map for its channel.
                        byte[] bin_map = row["bin_map"] as byte[];
                        ResultMap map;
                        if (bin_map != null)
                        {
                            map = ResultMap.GetResultMap(bin_map, detId);
                        }
                        else
                        {
                            map = ResultMap.NewResultMap(detId);
                        }
                        Add(map);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one empty map for each detector of the application, in the order of its detector
        /// list. An unknown application id leaves the list empty.
        /// </summary>
        private ResultMapList(int appId)
        {
            MarkAsChild();

            GcApplication app = AnalyzerContext.GetApplication(appId);
            if (app != null)
            {
                foreach (AppDetector det in app.DetectorList)
                {
                    ResultMap map = ResultMap.NewResultMap(det.Id);
                    Add(map);
                }
            }
        }
        #endregion
    }
}
