/*
 * Holds one simulated-distillation result as a CSLA child object and converts it to and from a
 * tagged binary block and an XML element. The scalar fields describe a start and stop point, a
 * total area, and its identifier, name and label. These are followed by three SimdisResCutArray
 * results and an optional MogasResult. ToByteArray and the private reader constructor must keep
 * the same field order, because the binary form has no field names. The trailing MogasResult is
 * written only when present, and it is read back only when bytes remain after the three arrays.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using System.IO;

using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    ///  Initial Modeling for Refinery SimDistResult
    /// </summary>
    public class SimDisResult : GcBusinessBase<SimDisResult>
    {
        /// <summary>
        /// Gets or sets the detector ID.
        /// </summary>
        public int DetID
        {
            // Reads and writes go through the CSLA field manager, so SetProperty raises change
            // notification and marks the object dirty. The binary constructor uses LoadProperty
            // instead and bypasses both.
            get { return GetProperty(DetIDProperty); }
            set { SetProperty(DetIDProperty, value); }
        }

        /// <summary>
        /// StartIndex
        /// </summary>
        public int StartIndex
        {
            get { return GetProperty(StartIndexProperty); }
            set { SetProperty(StartIndexProperty, value); }
        }

        /// <summary>
        /// StartTime
        /// </summary>
        public double StartTime
        {
            get { return GetProperty(StartTimeProperty); }
            set { SetProperty(StartTimeProperty, value); }
        }

        /// <summary>
        /// StartAmplitude
        /// </summary>
        public double StartAmplitude
        {
            get { return GetProperty(StartAmplitudeProperty); }
            set { SetProperty(StartAmplitudeProperty, value); }
        }

        /// <summary>
        /// StopIndex
        /// </summary>
        public int StopIndex
        {
            get { return GetProperty(StopIndexProperty); }
            set { SetProperty(StopIndexProperty, value); }
        }

        /// <summary>
        /// StopTime
        /// </summary>
        public double StopTime
        {
            get { return GetProperty(StopTimeProperty); }
            set { SetProperty(StopTimeProperty, value); }
        }

        /// <summary>
        /// StopAmplitude: Base line for total area
        /// </summary>
        public double StopAmplitude
        {
            get { return GetProperty(StopAmplitudeProperty); }
            set { SetProperty(StopAmplitudeProperty, value); }
        }

        //[CSimdisCollection]{1}
        //[CBaseResult]  {1}, Total Area,TotArea, RAWDATA
        
        /// <summary>
        /// Gets or sets the total area.
        /// </summary>
        public double TotalArea
        {
            get { return GetProperty(TotalAreaProperty); }
            set { SetProperty(TotalAreaProperty, value); }
        }

        /// <summary>
        /// Gets or sets the total area ID.
        /// </summary>
        public int TotalAreaID
        {
            get { return GetProperty(TotalAreaIDProperty); }
            set { SetProperty(TotalAreaIDProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the total area.
        /// </summary>
        public string TotalAreaName
        {
            get { return GetProperty(TotalAreaNameProperty); }
            set { SetProperty(TotalAreaNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the label of the total area.
        /// </summary>
        public string TotalAreaLabel
        {
            get { return GetProperty(TotalAreaLabelProperty); }
            set { SetProperty(TotalAreaLabelProperty, value); }
        }


        /// <summary>
        /// Gets the result.
        /// </summary>
        public SimdisResCutArray ResultTemp
        {
            get
            {
                // The array is created empty on first read and stored with LoadProperty, so
                // creating it does not mark the object dirty. ToByteArray and GetXml therefore
                // always have an array to write, even for a freshly created result.
                if (!FieldExistsAndIsNotNull(ResultTempProperty))
                {
                    LoadProperty(ResultTempProperty, SimdisResCutArray.NewSimdisResCutArray());
                }
                return GetProperty(ResultTempProperty);
            }
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        public SimdisResCutArray ResultVol
        {
            get
            {
                // Created lazily like ResultTemp. In both the binary and XML forms it comes second
                // of the three arrays, and the reader depends on that position.
                if (!FieldExistsAndIsNotNull(ResultVolProperty))
                {
                    LoadProperty(ResultVolProperty, SimdisResCutArray.NewSimdisResCutArray());
                }
                return GetProperty(ResultVolProperty);
            }
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        public SimdisResCutArray ResultCut
        {
            get
            {
                // Created lazily like the other two arrays. It is written and read last of the
                // three, directly before the optional MogasResult.
                if (!FieldExistsAndIsNotNull(ResultCutProperty))
                {
                    LoadProperty(ResultCutProperty, SimdisResCutArray.NewSimdisResCutArray());
                }
                return GetProperty(ResultCutProperty);
            }
        }

        /// <summary>
        /// Gets or sets the mogas result.
        /// </summary>
        public MogasResult MogasResult
        {
            // Unlike the three arrays, this value is not created on demand and stays null unless
            // it is set or loaded. ToByteArray and GetXml skip it when it is null.
            get { return GetProperty(MogasResultProperty); }
            set { SetProperty(MogasResultProperty, value); }
        }


        #region Serialization
        /// <summary>
        /// Converts member properties to byte array
        /// </summary>
        public byte[] ToByteArray()
        {
            // Produces the same layout the private BinaryReader constructor consumes: an outer tag
            // and version, an inner tag and version, the scalars, three arrays, then the optional
            // MogasResult.
            byte[] bin = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // Both tags are written as strings with the shared string helper, and each is
                    // followed by a 4-byte unsigned version of 1. The reader compares the tag text
                    // exactly, so the spelling must match there.
                    EZChromBinaryUtilities.WriteString(bw, "[CSimdisCollection]");
                    uint majorVers = 1;
                    bw.Write(majorVers);
                    EZChromBinaryUtilities.WriteString(bw, "[CBaseResult]");
                    bw.Write(majorVers);
                    // These nine values form a fixed 56-byte block in BinaryWriter's little-endian
                    // encoding. The ints take 4 bytes each (DetID, StartIndex, StopIndex,
                    // TotalAreaID) and the doubles 8 bytes each (StartTime, StartAmplitude,
                    // StopTime, StopAmplitude, TotalArea): 4×4 + 5×8 = 56.
                    bw.Write(DetID);
                    bw.Write(StartIndex);
                    bw.Write(StartTime);
                    bw.Write(StartAmplitude);
                    bw.Write(StopIndex);
                    bw.Write(StopTime);
                    bw.Write(StopAmplitude);
                    bw.Write(TotalArea);
                    bw.Write(TotalAreaID);
                    EZChromBinaryUtilities.WriteString(bw, TotalAreaName);
                    EZChromBinaryUtilities.WriteString(bw, TotalAreaLabel);
                    // The three arrays are written in the fixed order Temp, Vol, Cut. The reader
                    // assigns them by position, so swapping two lines here would swap the data on
                    // reload.
                    ResultTemp.WriteBinary(bw);
                    ResultVol.WriteBinary(bw);
                    ResultCut.WriteBinary(bw);

                    // MogasResult must stay last. The reader detects it only by checking whether
                    // bytes remain, so nothing may be written after it.
                    if (MogasResult != null)
                    {
                        MogasResult.WriteBinary(bw);
                    }
                }
                // ToArray is called after the writer's using block, so all buffered data has been
                // flushed. MemoryStream.ToArray still works after the stream is closed.
                bin = ms.ToArray();
            }
            return bin;
        }

        /// <summary>
        /// Save XML file
        /// </summary>
        public void SaveXmlFile(string filePath)
        {
            // Builds the same element WriteXml adds to a parent and saves it as a standalone
            // document at filePath.
            XElement element = GetXml();
            element.Save(filePath);
        }

        internal void WriteXml(XElement parent)
        {
            // Appends this result as a child element, so a parent object can embed it in its own
            // XML.
            parent.Add(GetXml());
        }

        private XElement GetXml()
        {
            // XAttribute converts the numbers to text in XML's invariant format. TotalAreaName and
            // TotalAreaLabel must not be null here, because XAttribute throws on a null value.
            XElement subPara = new XElement("SimDisResult",
                new XAttribute("ObjectVersion", 1),
                new XAttribute("DetId", DetID),
                new XAttribute("StartIndex", StartIndex),
                new XAttribute("StartTime", StartTime),
                new XAttribute("StartAmplitude", StartAmplitude),
                new XAttribute("StopIndex", StopIndex),
                new XAttribute("StopTime", StopTime),
                new XAttribute("StopAmplitude", StopAmplitude),
                new XAttribute("TotalArea", TotalArea),
                new XAttribute("TotalAreaID", TotalAreaID),
                new XAttribute("TotalAreaName", TotalAreaName),
                new XAttribute("TotalAreaLabel", TotalAreaLabel)
                );

            // Each array writes its own child element under the given name, in the same Temp, Vol,
            // Cut order as the binary form.
            this.ResultTemp.WriteXml(subPara, "ResultTemp");
            this.ResultVol.WriteXml(subPara, "ResultVol");
            this.ResultCut.WriteXml(subPara, "ResultCut");

            if (MogasResult != null)
            {
                this.MogasResult.WriteXml(subPara);
            }
            return subPara;
        }

        /// <summary>
        /// BNew SimDisResult by byte[]
        /// </summary>
        public static SimDisResult GetSimDisResult(byte[] bin)
        {
            SimDisResult result = null;
            // A null array yields a null result. Otherwise the streams are disposed once the
            // reader constructor has consumed them.
            if (bin != null)
            {
                using (var ms = new MemoryStream(bin))
                {
                    using (var br = new BinaryReader(ms))
                    {
                        result = GetSimDisResult(br);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// New SimDisResult by reader
        /// </summary>
        public static SimDisResult GetSimDisResult(BinaryReader br)
        {
            bool valid = false;
            // The constructor's valid flag is not passed on. A block whose tags do not match still
            // produces an object with default values, not null.
            SimDisResult ep = new SimDisResult(br, out valid);

            return ep;
        }

        private SimDisResult(BinaryReader br, out bool valid)
        {
            // Marks the object as a CSLA child, so it is handled through its parent and not saved
            // on its own.
            MarkAsChild();
            valid = false;
            // Reading proceeds only when the outer tag matches. If it does not, no further bytes
            // are read and every property keeps its registered default.
            string strChrom = EZChromBinaryUtilities.ReadString(br);
            if (strChrom == "[CSimdisCollection]")
            {
                // The outer version is read only to move past it. Only the inner version below is
                // compared.
                uint objVers = br.ReadUInt32();
                strChrom = EZChromBinaryUtilities.ReadString(br);
                if (strChrom == "[CBaseResult]")
                {
                    objVers = br.ReadUInt32();
                    // Any inner version other than 1 throws. For example, a stored 2 aborts the
                    // load instead of misreading the fields that follow.
                    if (objVers != 1)
                    {
                        throw new Exception("Invalid SimDisResult object version.");
                    }
                    // This order mirrors ToByteArray exactly. Each read consumes 4 bytes for an
                    // int or 8 for a double, so one misplaced line shifts every later value.
                    LoadProperty(DetIDProperty, br.ReadInt32());
                    LoadProperty(StartIndexProperty, br.ReadInt32());
                    LoadProperty(StartTimeProperty, br.ReadDouble());
                    LoadProperty(StartAmplitudeProperty, br.ReadDouble());
                    LoadProperty(StopIndexProperty, br.ReadInt32());
                    LoadProperty(StopTimeProperty, br.ReadDouble());
                    LoadProperty(StopAmplitudeProperty, br.ReadDouble());
                    LoadProperty(TotalAreaProperty, br.ReadDouble());
                    LoadProperty(TotalAreaIDProperty, br.ReadInt32());
                    LoadProperty(TotalAreaNameProperty, EZChromBinaryUtilities.ReadString(br));
                    LoadProperty(TotalAreaLabelProperty, EZChromBinaryUtilities.ReadString(br));
                    LoadProperty(ResultTempProperty, SimdisResCutArray.GetSimdisResCutArray(br));
                    LoadProperty(ResultVolProperty, SimdisResCutArray.GetSimdisResCutArray(br));
                    LoadProperty(ResultCutProperty, SimdisResCutArray.GetSimdisResCutArray(br));
                    // PeekChar returns -1 at the end of the stream. In that case no MogasResult
                    // follows, and the property stays null, matching a writer that skipped it.
                    if(br.PeekChar() != -1)
                    {
                        LoadProperty(MogasResultProperty, MogasResult.GetMogasResult(br));
                    }
                    valid = true;
                }
            }
            // MarkOld runs whether or not the tags matched, so the result is treated as existing
            // and unchanged rather than new or dirty.
            MarkOld();
        }
        #endregion

        #region PropertyDeclarations
        /// <summary>
        /// DetID defaults to -1 when it is never set or loaded. The other numbers default to zero,
        /// and the two strings default to String.Empty.
        /// </summary>
        private static PropertyInfo<int> DetIDProperty
            = RegisterProperty<int>(new PropertyInfo<int>("DetID", "Detector ID", -1));

        private static PropertyInfo<int> StartIndexProperty
            = RegisterProperty<int>(new PropertyInfo<int>("StartIndex", "StartIndex", 0));

        private static PropertyInfo<double> StartTimeProperty
            = RegisterProperty<double>(new PropertyInfo<double>("StartTime", "StartTime", 0d));

        private static PropertyInfo<double> StartAmplitudeProperty
            = RegisterProperty<double>(new PropertyInfo<double>("StartAmplitude", "StartAmplitude", 0d));

        private static PropertyInfo<int> StopIndexProperty
            = RegisterProperty<int>(new PropertyInfo<int>("StopIndex", "StopIndex", 0));

        private static PropertyInfo<double> StopTimeProperty
            = RegisterProperty<double>(new PropertyInfo<double>("StopTime", "StopTime", 0d));

        private static PropertyInfo<double> StopAmplitudeProperty
            = RegisterProperty<double>(new PropertyInfo<double>("StopAmplitude", "StopAmplitude", 0d));

        private static PropertyInfo<double> TotalAreaProperty
            = RegisterProperty<double>(new PropertyInfo<double>("TotalArea", "TotalArea", 0d));

        private static PropertyInfo<int> TotalAreaIDProperty
            = RegisterProperty<int>(new PropertyInfo<int>("TotalAreaID", "TotalAreaID", 0));

        private static PropertyInfo<string> TotalAreaNameProperty =
           RegisterProperty<string>(new PropertyInfo<string>("TotalAreaName", "TotalAreaName", String.Empty));

        private static PropertyInfo<string> TotalAreaLabelProperty =
           RegisterProperty<string>(new PropertyInfo<string>("TotalAreaLabel", "TotalAreaLabel", String.Empty));

        private static PropertyInfo<SimdisResCutArray> ResultTempProperty =
               RegisterProperty<SimdisResCutArray>(new PropertyInfo<SimdisResCutArray>(
                   "ResultTemp", "ResultTemp", (SimdisResCutArray)null));

        private static PropertyInfo<SimdisResCutArray> ResultVolProperty =
               RegisterProperty<SimdisResCutArray>(new PropertyInfo<SimdisResCutArray>(
                   "ResultVol", "ResultVol", (SimdisResCutArray)null));

        private static PropertyInfo<SimdisResCutArray> ResultCutProperty =
               RegisterProperty<SimdisResCutArray>(new PropertyInfo<SimdisResCutArray>(
                   "ResultCut", "ResultCut", (SimdisResCutArray)null));

        /// <summary>
        /// ResultMogas
        /// </summary>
        private static PropertyInfo<MogasResult> MogasResultProperty =
             RegisterProperty<MogasResult>(new PropertyInfo<MogasResult>(
                   "MogasResult", "MogasResult", (MogasResult)null));
           

        #endregion
    }
}
