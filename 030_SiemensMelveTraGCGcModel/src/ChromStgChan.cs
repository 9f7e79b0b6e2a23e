using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Holds all the information about the data contained in one channel of a 
    /// chromatogram trace.
    /// </summary>
    [Serializable]
    public class ChromStgChan : GcBusinessBase<ChromStgChan>
    {
        #region Business Methods

        #region Properties

        // SamplePeriodProperty
        private static PropertyInfo<float> SamplePeriodProperty = RegisterProperty<float>(_ => _.SamplePeriod, "SamplePeriod", 0.1f);
        /// <summary>
        /// Represents the amount of time between the start of two intervals.
        /// Valid values:  0 ~ ? and 0.1 [defult value]
        /// </summary>
        public float SamplePeriod
        {
            get { return GetProperty<float>(SamplePeriodProperty); }
            set { SetProperty<float>(SamplePeriodProperty, value); }
        }

        // DelayProperty
        private static PropertyInfo<float> DelayProperty = RegisterProperty<float>(_ => _.Delay, "Delay", 0.0f);
        /// <summary>
        /// Represents a delay from starting chromatographic run before data acquisition is started.
        /// Valid values:  0 ~ ?, 0.0 [default value]
        /// </summary>
        public float Delay
        {
            get { return GetProperty<float>(DelayProperty); }
            set { SetProperty<float>(DelayProperty, value); }
        }

        // PointCountProperty
        private static PropertyInfo<uint> PointCountProperty = RegisterProperty<uint>(_ => _.PointCount, "PointCount");
        /// <summary>
        /// Valid values:  0 ~ ?, 0 [default value]
        /// </summary>
        public uint PointCount
        {
            get { return GetProperty<uint>(PointCountProperty); }
            set { SetProperty<uint>(PointCountProperty, value); }

        }

        // TraceDataProperty
        private static PropertyInfo<List<int>> TraceDataProperty = RegisterProperty<List<int>>(_ => _.TraceData, "TraceData", null);
        /// <summary>
        /// Contains a List of Int32 raw trace data values
        /// </summary>
        public List<int> TraceData
        {
            get
            {
                if (!FieldExistsAndIsNotNull(TraceDataProperty))
                {
                    LoadProperty<List<int>>(TraceDataProperty, new List<int>());
                }
                return GetProperty<List<int>>(TraceDataProperty);
            }
            // Assigning the trace also resets PointCount to its length, which keeps the binary
            // writer's loop within range. Assigning null throws when Count is read.
            set { SetProperty<List<int>>(TraceDataProperty, value); PointCount = Convert.ToUInt32(value.Count); }
        }

        #endregion

        /// <summary>
        /// Creates a byte array version of this object
        /// </summary>
        /// <returns>A byte array containing the contents of this object.</returns>
        public byte[] ToByteArray()
        {
            byte[] bytes = null;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream))
                {
                    WriteBinary(writer);
                }
                bytes = stream.ToArray();
            }
            return bytes;
        }
 
        /// <summary>
        /// The field order here is the contract with the reading constructor, which reads the same
        /// fields in the same order.
        /// </summary>
        internal void WriteBinary(System.IO.BinaryWriter bw)
        {
            // Header
            EZChromBinaryUtilities.WriteString(bw, "[CChromStgChan]");

            // Version
            uint version = 1;
            bw.Write(version);

            // Data
            bw.Write(SamplePeriod);
            bw.Write(UnitMult);
            bw.Write(Delay);
            bw.Write(PointCount);
            // PointCount, not TraceData.Count, bounds this loop. If PointCount is set higher than
            // the list length, the indexer throws.
            for (uint i = 0; i < PointCount; ++i)
            {
                bw.Write(TraceData[(int)i]);
            }
            bw.Write(ConversionFactor);
            bw.Write(BaseFreq);
        }

        internal void WriteXml(XElement parent)
        {
            // Version
            uint version = 1;

            // The values are joined by single spaces, and the trailing space is trimmed. For
            // example, 5, -2, 7 becomes "5 -2 7", and an empty trace gives "".
            const Char delim = ' ';
            StringBuilder points = new StringBuilder();
            foreach (int point in TraceData)
            {
                points.Append(point.ToString()).Append(delim);
            }
            // Trim trailing delimiter
            string pointsText = points.ToString().TrimEnd(delim);

            XElement chromStgChan = new XElement("ChromStgChan",
                new XAttribute("ObjectVersion", version),
                new XAttribute("SamplePeriod", this.SamplePeriod),
                new XAttribute("UnitMult", this.UnitMult),
                new XAttribute("Delay", this.Delay),
                new XAttribute("ConversionFactor", this.ConversionFactor),
                new XAttribute("BaseFreq", this.BaseFreq),
                new XAttribute("PointCount", this.PointCount),
                new XAttribute("Points", pointsText));
            parent.Add(chromStgChan);
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Creates a Chromatogram Storage Channel object from a binary reader
        /// position.
        /// </summary>
        /// <param name="br">Binary Reader</param>
        /// <returns>New ChromStgChan object</returns>
        internal static ChromStgChan GetChromStgChan(System.IO.BinaryReader br)
        {
            return new ChromStgChan(br);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Private constructor for ChromStgChan object
        /// </summary>
        /// <param name="br">Binary Reader containing data for the object.</param>
        private ChromStgChan(System.IO.BinaryReader br)
        {
            // force value to be false
            // Parameter check (is ChromStgChan) is disabled for backwards compatibility.
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);

            // Check Version
            uint version = br.ReadUInt32();
            if (version != 1)
            {
                throw new Exception("Invalid ChromStgChan object version.");
            }

            // Data
            LoadProperty<float>(SamplePeriodProperty, br.ReadSingle());
            // UnitMult, ConversionFactor and BaseFreq are held only in private fields, so they
            // pass through the binary and XML forms without being settable from outside.
            UnitMult = br.ReadSingle();
            LoadProperty<float>(DelayProperty, br.ReadSingle());
            LoadProperty<uint>(PointCountProperty, br.ReadUInt32());
            // The list is cleared before loading, so only the values read from the stream remain
            // and their number equals PointCount.
            TraceData.Clear();
            for (uint i = 0; i < PointCount; ++i)
            {
                TraceData.Add(br.ReadInt32());
            }
            ConversionFactor = br.ReadDouble();
            BaseFreq = br.ReadSingle();

            MarkOld();
        }

        #endregion

        private float UnitMult;
        private double ConversionFactor;
        private float BaseFreq;
    }
}
