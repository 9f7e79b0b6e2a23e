/*
 * Describes one detector trace and converts it to a tagged binary block and to an XML element. Six
 * values are CSLA-managed properties. The rest are plain private fields that are only filled by
 * the binary constructor and written back out unchanged. WriteBinary and the private reader
 * constructor must keep the same field order, because the binary form is purely positional.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase; 
using System.IO; 
using System.Xml.Linq; 

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Defines the TraceInfo.
    /// </summary>
    [Serializable]
    public class TraceInfo : GcBusinessBase<TraceInfo>
    {
        #region Property Declarations 
        /// <summary>
        /// Defines the TraceNameProperty.
        /// </summary>
        private static PropertyInfo<string> TraceNameProperty
            = RegisterProperty<string>(new PropertyInfo<string>("TraceName", "TraceName"));

        /// <summary>
        /// Defines the TraceIdProperty.
        /// </summary>
        private static PropertyInfo<int> TraceIdProperty
            = RegisterProperty<int>(new PropertyInfo<int>("TraceId", "Trace ID"));

        /// <summary>
        /// Defines the SamplePeriodProperty.
        /// </summary>
        private static PropertyInfo<float> SamplePeriodProperty
            = RegisterProperty<float>(new PropertyInfo<float>("SamplePeriod", "SamplePeriod", 0.1f));

        /// <summary>
        /// Defines the YTitleProperty.
        /// </summary>
        private static PropertyInfo<string> YTitleProperty
            = RegisterProperty<string>(new PropertyInfo<string>("YTitle", "YTitle", "Volts"));

        /// <summary>
        /// Defines the YMultProperty.
        /// </summary>
        private static PropertyInfo<float> YMultProperty
            = RegisterProperty<float>(new PropertyInfo<float>("YMult", "YMult", 1E-06f));

        /// <summary>
        /// Defines the DetName property.
        /// </summary>
        private static PropertyInfo<string> DetNameProperty =
                RegisterProperty<string>(new PropertyInfo<string>("DetName", "DetName")); 
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the TraceName.
        /// </summary>
        public string TraceName
        {
            // Setting TraceName through SetProperty marks the object dirty. The binary constructor
            // uses LoadProperty, so loading does not.
            get { return GetProperty(TraceNameProperty); }
            set { SetProperty(TraceNameProperty, value); }
        }

        /// <summary>
        /// Gets the TraceId.
        /// </summary>
        public int TraceId
        {
            get { return GetProperty(TraceIdProperty); }
            // The setter is private, and this class only assigns TraceId when loading it from the
            // binary block.
            private set { SetProperty(TraceIdProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SamplePeriod.
        /// </summary>
        public float SamplePeriod
        {
            // Defaults to 0.1 when not loaded. YTitle defaults to "Volts" and YMult to 1E-06.
            get { return GetProperty(SamplePeriodProperty); }
            set { SetProperty(SamplePeriodProperty, value); }
        }

        /// <summary>
        /// Gets or sets the YTitle.
        /// </summary>
        public string YTitle
        {
            get { return GetProperty(YTitleProperty); }
            set { SetProperty(YTitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the YMult.
        /// </summary>
        public float YMult
        {
            get { return GetProperty(YMultProperty); }
            set { SetProperty(YMultProperty, value); }
        }

        /// <summary>
        /// Gets or sets the DetName.
        /// </summary>
        public string DetName
        {
            get { return GetProperty(DetNameProperty); }
            set { SetProperty(DetNameProperty, value); }
        }  
        #endregion

        #region global declarations
        /// <summary>
        /// These fields are not registered with CSLA, so changing them is not tracked. They stay at
        /// zero, false or null unless the binary constructor fills them, and they are written back
        /// as loaded.
        /// </summary>
        int DetID;
        int TraceType;
        string XTitle;
        float XMult;
        float ExpectedRunTime;
        float DelayTime;
        bool UniformSample;
        int TraceAttribMask;
        float BaseFreq;

        #endregion

        #region Serialization
        /// <summary>
        /// Writes the tag, a 4-byte version of 1, then the values in the exact order the private
        /// constructor reads them. Strings use the shared helper, ints 4 bytes, and floats 4 bytes.
        /// </summary>
        internal void WriteBinary(System.IO.BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CTraceInfo]");
            uint majorVers = 1;
            bw.Write(majorVers);
            bw.Write(DetID);
            bw.Write(TraceId);
            bw.Write(TraceType);
            EZChromBinaryUtilities.WriteString(bw, TraceName);
            bw.Write(SamplePeriod);
            EZChromBinaryUtilities.WriteString(bw, YTitle);
            bw.Write(YMult);
            EZChromBinaryUtilities.WriteString(bw, XTitle);
            bw.Write(XMult);
            bw.Write(ExpectedRunTime);
            bw.Write(DelayTime);
            // The bool is stored as a 4-byte int, 1 or 0. The reader treats any nonzero value as
            // true, so a stored 2 reloads as true and is rewritten as 1.
            bw.Write(UniformSample ? 1 : 0);
            bw.Write(TraceAttribMask);
            bw.Write(BaseFreq);
            EZChromBinaryUtilities.WriteString(bw, DetName);
        }

        /// <summary>
        /// Writes the same values as attributes of a TraceInfo child. UniformSample is written as
        /// XML true or false rather than 1 or 0.
        /// </summary>
        internal void WriteXml(XElement parent)
        {
            uint majorVers = 1;
            XElement subPara = new XElement("TraceInfo",
                new XAttribute("ObjectVersion", majorVers),
                new XAttribute("DetID", DetID),
                new XAttribute("TraceID", TraceId),
                new XAttribute("TraceType", TraceType),
                new XAttribute("TraceName", TraceName),
                new XAttribute("SamplePeriod", SamplePeriod),
                new XAttribute("YTitle", YTitle),
                new XAttribute("YMult", YMult),
                new XAttribute("XTitle", XTitle),
                new XAttribute("XMult", XMult),
                new XAttribute("ExpectedRunTime", ExpectedRunTime),
                new XAttribute("DelayTime", DelayTime),
                new XAttribute("UniformSample", UniformSample),
                new XAttribute("TraceAttribMask", TraceAttribMask),
                new XAttribute("BaseFreq", BaseFreq),
                new XAttribute("DetName", DetName)
                );

            parent.Add(subPara);
        }

        internal static TraceInfo GetTraceInfo(BinaryReader br)
        {
            // Factory used by parent objects while reading their own binary block. The reader must
            // be positioned at this trace's tag.
            return new TraceInfo(br);
        }

        private TraceInfo(BinaryReader br)
        {
            // Marks the trace as a CSLA child of the object being loaded.
            MarkAsChild();
            // The tag is read only to move past it and is not compared. Only the version is
            // checked.
            string strChrom = EZChromBinaryUtilities.ReadString(br);
            uint objVers = br.ReadUInt32();
            if (objVers != 1)
            {
                throw new Exception("Invalid TraceInfo object version.");
            }
            // Plain fields are assigned directly, and managed properties go through LoadProperty.
            // Either way the reads follow the WriteBinary order.
            DetID = br.ReadInt32();
            LoadProperty(TraceIdProperty, br.ReadInt32());
            TraceType = br.ReadInt32();
            LoadProperty(TraceNameProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty(SamplePeriodProperty, br.ReadSingle());
            LoadProperty(YTitleProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty(YMultProperty, br.ReadSingle());
            XTitle = EZChromBinaryUtilities.ReadString(br);
            XMult = br.ReadSingle();
            ExpectedRunTime = br.ReadSingle();
            DelayTime = br.ReadSingle();
            // Any nonzero int reads as true.
            UniformSample = (br.ReadInt32() == 0) ? false : true;
            TraceAttribMask = br.ReadInt32();
            BaseFreq = br.ReadSingle();
            LoadProperty(DetNameProperty, EZChromBinaryUtilities.ReadString(br)); 
            // MarkOld leaves the loaded trace marked as existing and unchanged.
            MarkOld(); 
        } 
        #endregion
    }
}
