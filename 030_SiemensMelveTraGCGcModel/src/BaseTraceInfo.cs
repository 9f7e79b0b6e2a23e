/*
 * Holds one baseline trace entry, an enabled flag and a trace id, read from and written to the
 * EZChrom binary record that BaselineFile keeps as an array, with an XML form for export.
 */
using System.IO;
using System.Xml.Linq;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    internal class BaseTraceInfo : GcBusinessBase<BaseTraceInfo>
    {
        private bool Enabled;
        private int TraceID;

        /// <summary>
        /// Record layout: class-name string, version 1, Enabled as int 1 or 0, then TraceID.
        /// </summary>
        public void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CBaseTraceInfo]");
            uint wversion = 1;
            bw.Write(wversion);
            bw.Write(Enabled ? 1 : 0);
            bw.Write(TraceID);
        }

        public void WriteXml(XElement parent)
        {
            uint wversion = 1;
            XElement baseTraceInfo = new XElement("BaseTraceInfo",
                new XAttribute("ObjectVersion", wversion),
                new XAttribute("Enabled", Enabled),
                new XAttribute("TraceID", TraceID));
            parent.Add(baseTraceInfo);
        }

        internal static BaseTraceInfo GetBaseTraceInfo(BinaryReader br)
        {
            return new BaseTraceInfo(br);
        }

        private BaseTraceInfo(BinaryReader br) 
        {
            this.MarkAsChild();

            EZChromBinaryUtilities.ReadString(br);
            br.ReadUInt32();
            // Name and version are skipped unchecked; any positive int counts as enabled, so 0 and
            // negatives read as false.
            this.Enabled = br.ReadInt32() > 0;
            this.TraceID = br.ReadInt32();

            this.MarkOld();
        }

        private BaseTraceInfo() 
        {
            this.MarkAsChild();            
        }


        internal static BaseTraceInfo NewBaseTraceInfo()
        {
            return new BaseTraceInfo();
        }
    }
}
