using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Base of the objects read from the analyzer's binary chromatogram blobs: each starts with
    /// its name and version, and strings are stored as bytes ending in a zero byte.
    /// </summary>
    public class BinaryBase
    {
        public string ObjectName;
        public uint ObjectVersion;

        protected static string ReadString(BinaryReader binReader)
        {
            List<byte> bytes = new List<byte>();
            byte current;
            while ((current = binReader.ReadByte()) != 0)
            {
                bytes.Add(current);
            }
            return Encoding.Default.GetString(bytes.ToArray());
        }
    }

    /// <summary>
    /// The stored samples of one detector channel: sample period, unit multiplier, delay, the
    /// points, then the conversion factor and base frequency.
    /// </summary>
    public class CChromStgChan : BinaryBase
    {
        public float SamplePeriod;
        public float UnitMult;
        public float Delay;
        public uint PointCount;
        public List<int> TraceData;
        public double ConversionFactor;
        public float BaseFreq;

        public CChromStgChan(BinaryReader binReader)
        {
            ObjectName = ReadString(binReader);
            ObjectVersion = binReader.ReadUInt32();
            SamplePeriod = binReader.ReadSingle();
            UnitMult = binReader.ReadSingle();
            Delay = binReader.ReadSingle();
            PointCount = binReader.ReadUInt32();
            TraceData = new List<int>((int)PointCount);
            for (uint i = 0; i < PointCount; i++)
            {
                TraceData.Add(binReader.ReadInt32());
            }
            ConversionFactor = binReader.ReadDouble();
            BaseFreq = binReader.ReadSingle();
        }
    }

    /// <summary>
    /// A chromatogram blob (bin_trc): the "[CDetTraceInfo]" header, the channel's samples, then
    /// the trace description.
    /// </summary>
    public class CDetTraceInfo : BinaryBase
    {
        public CChromStgChan ChromStgChan;
        public CTraceInfo TraceInfo;

        public CDetTraceInfo(byte[] blob)
        {
            using (BinaryReader binReader = new BinaryReader(new MemoryStream(blob)))
            {
                ObjectName = ReadString(binReader);
                ObjectVersion = binReader.ReadUInt32();
                ChromStgChan = new CChromStgChan(binReader);
                TraceInfo = new CTraceInfo(binReader);
            }
        }
    }
}
