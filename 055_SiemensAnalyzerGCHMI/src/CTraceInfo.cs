/*
 * Reads one trace description from a binary stream in the constructor, one field at a time in a
 * fixed order. The object name and version come first, then detector and trace identifiers, axis
 * titles and multipliers, timing values and finally the detector name.
 */
using System;
using System.IO;

namespace Siemens.Analyzer.GC.HMI
{
    public class CTraceInfo : BinaryBase
    {
        public int DetID;
        public int TraceID;
        public int TraceType;
        public string TraceName;
        public float SamplePeriod;
        public string YTitle;
        public float YMult;
        public string XTitle;
        public float XMult;
        public float ExpectedRunTime;
        public float DelayTime;
        public bool UniformSample;
        public int TraceAttribMask;
        public float BaseFreq;
        public string DetName;

        public CTraceInfo(BinaryReader binReader)
        {
            // Every read advances the reader, so these statements must stay in the same order as
            // the stream layout.
            ObjectName = ReadString(binReader);
            ObjectVersion = binReader.ReadUInt32();
            DetID = binReader.ReadInt32();
            TraceID = binReader.ReadInt32();
            TraceType = binReader.ReadInt32();
            TraceName = ReadString(binReader);
            SamplePeriod = binReader.ReadSingle();
            YTitle = ReadString(binReader);
            YMult = binReader.ReadSingle();
            XTitle = ReadString(binReader);
            XMult = binReader.ReadSingle();
            ExpectedRunTime = binReader.ReadSingle();
            DelayTime = binReader.ReadSingle();
            // The flag is stored as a 4-byte integer, and any nonzero value reads as true.
            UniformSample = binReader.ReadInt32() != 0;
            TraceAttribMask = binReader.ReadInt32();
            BaseFreq = binReader.ReadSingle();
            DetName = ReadString(binReader);
        }
    }
}
