/*
 * Holds a method's baseline file settings, an enabled flag, a file name and a list of trace
 * entries, parsed from the method row's bin_blf blob. ToByteArray writes the same binary layout
 * back and WriteXml gives an XML view of it. Trace entries are read and written through
 * BaseTraceInfo in list order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;
using Csla;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    public class BaselineFile : GcBusinessBase<BaselineFile>
    {
        /// <summary>
        /// Excluded from serialization, so a serialized copy carries neither id.
        /// </summary>
        [NonSerialized]
        private int ApplicationId = -1;
        [NonSerialized]
        private int MethodId = -1;
        /// <summary>
        /// ObjectName and ObjectVersion keep what was read from the blob; WriteBinary writes its
        /// own name and version 1 instead.
        /// </summary>
        private string ObjectName = string.Empty;
        private uint ObjectVersion;
        private bool Enabled;
        private string FileName = string.Empty;
        private List<BaseTraceInfo> BaseTraceInfoList = new List<BaseTraceInfo>();

        /// <summary>
        /// The writer is disposed before ToArray so its buffered bytes reach the stream;
        /// MemoryStream.ToArray still works after the stream is closed.
        /// </summary>
        public byte[] ToByteArray()
        {
            byte[] buffer = null;
            
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    this.WriteBinary(bw);
                }
                buffer = ms.ToArray();
            }
            
            return buffer;
        }

        /// <summary>
        /// Layout: class-name string, version 1, Enabled as int, file name, then an array header
        /// string, version 1, the entry count and each entry.
        /// </summary>
        private void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CBaselineFile]");
            uint wversion = 1;
            bw.Write(wversion);
            bw.Write(Enabled ? 1 : 0);
            EZChromBinaryUtilities.WriteString(bw, FileName);
            EZChromBinaryUtilities.WriteString(bw, "[CBaseTraceInfoArray]");
            bw.Write(wversion);
            int count = BaseTraceInfoList.Count;
            bw.Write(count);
            foreach (var item in BaseTraceInfoList)
            {
                item.WriteBinary(bw);
            }
        }

        internal void WriteXml(XElement parent)
        {
            uint wversion = 1;
            XElement header = new XElement("BaselineFile",
                new XAttribute("ObjectVersion", wversion),
                new XAttribute("Enabled", Enabled),
                new XAttribute("FileName", FileName));
            XElement traceInfoArray = new XElement("BaseTraceInfoArray",
                new XAttribute("ObjectVersion", wversion), 
                new XAttribute("Size", BaseTraceInfoList.Count));
            foreach (var item in BaseTraceInfoList)
            {
                item.WriteXml(traceInfoArray);
            }
            header.Add(traceInfoArray);
            parent.Add(header);
        }

        /// <summary>
        /// Returns null when the connection is closed. The method row is found by the key of
        /// application id and method id, and a null bin_blf gives a file with no trace entries.
        /// </summary>
        internal static BaselineFile GetBaselineFile(Method method)
        {
            BaselineFile baselineFile = null;
            RtrdbConnection connection = method.DbConnection;
            if (connection.IsConnected)
            {
                object[] key = new object[] { method.ApplicationId, method.Id };
                DataRow baselineRow = connection.method.Rows.Find(key);
                byte[] bin = baselineRow["bin_blf"] as byte[];
                baselineFile = new BaselineFile(bin, method.ApplicationId, method.Id);
            }
            return baselineFile;
        }
        internal static BaselineFile GetBaselineFile(byte[] bin, int appId, int metId)
        {
            return new BaselineFile(bin, appId, metId);
        }

        /// <summary>
        /// With a null blob nothing is parsed, so Enabled is false, FileName empty and the list
        /// empty, yet the object is still marked old.
        /// </summary>
        private BaselineFile(byte[] bin, int appId, int metId)
        {
            this.MarkAsChild();
            this.ApplicationId = appId;
            this.MethodId = metId;

            if (bin != null)
            {
                using (MemoryStream ms = new MemoryStream(bin))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        this.ObjectName = EZChromBinaryUtilities.ReadString(br);
                        this.ObjectVersion = br.ReadUInt32();
                        this.Enabled = br.ReadInt32() > 0;
                        this.FileName = EZChromBinaryUtilities.ReadString(br);
                        // The array header name and version are skipped; a count of 0 or less
                        // reads no entries.
                        EZChromBinaryUtilities.ReadString(br);
                        br.ReadUInt32();
                        int size = br.ReadInt32();
                        BaseTraceInfoList.Clear();
                        for (int i = 0; i < size; i++)
                        {
                            BaseTraceInfo baseTraceInfo = BaseTraceInfo.GetBaseTraceInfo(br);
                            BaseTraceInfoList.Add(baseTraceInfo);
                        }
                    }
                }
            }
            this.MarkOld();
        }

        private BaselineFile(int appId)
        {
            this.MarkAsChild();

            this.ApplicationId = appId;
        }

        /// <summary>
        /// A file made here stays new and its MethodId stays -1.
        /// </summary>
        internal static BaselineFile NewBaselineFile(int appId)
        {
            return new BaselineFile(appId); 
        }
    }
}
