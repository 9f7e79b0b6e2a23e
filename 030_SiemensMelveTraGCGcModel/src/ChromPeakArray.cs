using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Csla;

using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Represents a Chromatogram Peak Array. This class holds peak data for a single detector.
    /// </summary>
    [Serializable]
    public class ChromPeakArray : GcBusinessBase<ChromPeakArray>
    {
        #region Business Methods

        #region Properties

        // TraceIdProperty
        private static PropertyInfo<int> TraceIdProperty = RegisterProperty<int>(_ => _.TraceId);
        /// <summary>
        /// The Id of the Trace this chromatogram belongs to.
        /// </summary>
        public int TraceId
        {
            get { return GetProperty<int>(TraceIdProperty); }
            set { SetProperty<int>(TraceIdProperty, value); }
        }

        // ChromPeakListProperty
        private static PropertyInfo<ChromPeakList> ChromPeakListProperty = RegisterProperty<ChromPeakList>(_ => _.ChromPeakList, "ChromPeakList", null);
        /// <summary>
        /// List of peaks in this chromatogram array.
        /// </summary>
        public ChromPeakList ChromPeakList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(ChromPeakListProperty))
                {
                    LoadProperty<ChromPeakList>(ChromPeakListProperty, GcModel.ChromPeakList.NewChromPeakList());
                }
                return GetProperty<ChromPeakList>(ChromPeakListProperty);
            }
        }

        #endregion
        /// <summary>
        /// Creates a byte array version of this object
        /// </summary>
        /// <returns>A byte array containing the contents of this object.</returns>
        public byte[] ToByteArray()
        {
            // The format is a string header, a uint version of 1, the trace id, a peak count, then
            // each peak's own record. The reading constructor consumes fields in this same order,
            // so a change on one side must be matched on the other.
            byte[] bytes = null;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream))
                {
                    // Header
                    EZChromBinaryUtilities.WriteString(writer, "[CChromPeakArray]");
                    // Version
                    uint version = 1;
                    writer.Write(version);
                    // Data
                    writer.Write(TraceId);
                    writer.Write(ChromPeakList.Count);
                    foreach (ChromPeak peak in ChromPeakList)
                    {
                        peak.WriteBinary(writer);
                    }
                }
                // ToArray is taken after the writer is disposed, so everything the writer buffered
                // is already in the stream.
                bytes = stream.ToArray();
            }
            return bytes;
        }

        /// <summary>
        /// Creates an empty byte array version of this object
        /// </summary>
        /// <returns>A byte array containing empty peak array.</returns>
        internal static byte[] CreateEmptyBinPkr(int detId)
        {
            // The record matches the ToByteArray layout with zero peaks, so the reading
            // constructor accepts it and yields an empty list.
            byte[] bytes = null;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream))
                {
                    // Header
                    EZChromBinaryUtilities.WriteString(writer, "[CChromPeakArray]");
                    // Version
                    uint version = 1;
                    writer.Write(version);
                    // Data
                    writer.Write(detId * 100); // TraceId
                    writer.Write(0);           // ChromPeakList.Count
                }
                bytes = stream.ToArray();
            }
            return bytes;
        }

        /// <summary>
        /// Saves peaks to EzChrom XML
        /// </summary>
        /// <param name="filePath"></param>
        public void SaveXmlFile(string filePath)
        {
            // use DefaultDatabaseVesrion in C# .Xml result file creation (barcode 4292).
            float dbVersion = AnalyzerContext.DefaultDatabaseVesrion;
            // With no analyzer loaded the default database version is used, so the file can still
            // be written outside an analyzer session.
            if (AnalyzerContext.Analyzer != null)
            {
                dbVersion = AnalyzerContext.Analyzer.DbVersion;
            }
            SaveXmlFile(filePath, dbVersion);
        }
        public void SaveXmlFile(string filePath, float dbVersion)
        {
            XElement xPeakArray = GetXml(dbVersion);
            xPeakArray.Save(filePath);
        }

        /// <summary>
        /// Saves peaks to EzChrom XML
        /// </summary>
        /// <param name="parent"></param>
        internal void WriteXml(XElement parent, float dbVersion)
        {
            parent.Add(GetXml(dbVersion));
        }
        private XElement GetXml(float dbVersion)
        {
            // Version
            uint version = 1;

            // Size is the full peak count, and it matches the number of child elements written
            // below.
            XElement xParent = new XElement("ChromPeakArray",
                new XAttribute("ObjectVersion", version),
                new XAttribute("TraceID", TraceId),
                new XAttribute("Size", ChromPeakList.Count));

            // Data
            // Note:  Peaks need to be sorted
            foreach (ChromPeak peak in
                from p in this.ChromPeakList orderby p.Peak.Apex select p )
            {
                // Peaks are written in ascending apex order, whatever their order in the list, so
                // the XML order does not depend on how peaks were added.
                peak.WriteXml(xParent, dbVersion);
            }
            return xParent;
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Factory method that creates a chromatogram array object from the current position of the binary reader
        /// </summary>
        /// <param name="br">The binary reader containing the chromatogram array information</param>
        /// <returns>A new ChromPeakArray object</returns>
        public static ChromPeakArray GetChromPeakArray(System.IO.BinaryReader br)
        {
            return new ChromPeakArray(br);
        }

        /// <summary>
        /// Factory method that creates a chromatogram array object from a byte array
        /// </summary>
        /// <param name="bin"></param>
        /// <returns></returns>
        public static ChromPeakArray GetChromPeakArray(byte[] bin)
        {
            ChromPeakArray cloneObject = null;
            // A null array yields a null result, not an empty object, so callers must check the
            // result for null.
            if (bin != null)
            {
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(bin))
                {
                    using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
                    {
                        cloneObject = GetChromPeakArray(reader);
                    }
                }
            }
            return cloneObject;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Private constructor for ChromPeakArray object
        /// </summary>
        /// <param name="br">Binary Reader containing data for the object.</param>
        private ChromPeakArray(System.IO.BinaryReader br)
        {
            // force value to be false
            // Parameter check (is ChromPeakArray) is disabled for backwards compatibility.
            MarkAsChild();
            // The header string is read and discarded without checking, so any tag is accepted
            // here; only the version is checked.
            EZChromBinaryUtilities.ReadString(br);

            // Check Version
            uint version = br.ReadUInt32();
            // Only version 1 is understood. Any other value stops the read, and the stream is left
            // partway through the record.
            if (version != 1)
            {
                throw new Exception("Invalid ChromPeakArray object version.");
            }

            // Data
            LoadProperty<int>(TraceIdProperty, br.ReadInt32());
            // The count is used as written. A zero or negative value gives an empty list.
            int size = br.ReadInt32();
            for (int i = 0; i < size; i++)
            {
                ChromPeakList.Add(ChromPeak.GetChromPeak(br));
            }
            // The object is marked old so that freshly read data is not treated as new or changed.
            MarkOld();
        }

        #endregion
    }
}
