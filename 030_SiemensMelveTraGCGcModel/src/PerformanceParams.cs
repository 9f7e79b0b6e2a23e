/*
 * Converts a detector's performance-calculation settings to and from a versioned binary record and
 * writes them as an XML element. The public properties hold the values, and the serializers pick
 * the record layout from the database version. A database version from 1.00 through 3.00 gives
 * object version 1, which stores the particle diameter as a rounded integer and leaves out the
 * method flags. Any other database version gives object version 3, which stores the diameter as a
 * double followed by a counted list of flags. The binary constructor reads back both layouts in
 * the same field order, then marks the object as unchanged.
 */
using System;
using System.Collections.Generic;
using Csla;
using System.Xml.Linq;
using System.Linq;
using Siemens.MelveTra.GC.DbAccess;
using MathEx = Siemens.MelveTra.GC.CommonUtilities.MathEx;

namespace Siemens.MelveTra.GC.GcModel
{
    public class PerformanceParams : GcModel.ObjectBase.GcBusinessBase<PerformanceParams>
    {
        #region  Meta Properties

        /// <summary>
        /// Defaults to -1 until a factory loads a real detector id.
        /// </summary>
        private static PropertyInfo<int> DetectorIdProperty = RegisterProperty<int>(new PropertyInfo<int>("DetectorId", "DetectorId", -1));
        public int DetectorId
        {
            get { return GetProperty<int>(DetectorIdProperty); }
            set { SetProperty<int>(DetectorIdProperty, value); }
        }

        private static PropertyInfo<float> UnretendPeakTimeProperty = RegisterProperty<float>(new PropertyInfo<float>("UnretendPeakTime", "UnretendPeakTime", 0.0f));
        public float UnretendPeakTime
        {
            get { return GetProperty<float>(UnretendPeakTimeProperty); }
            set { SetProperty<float>(UnretendPeakTimeProperty, value); }
        }

        private static PropertyInfo<float> ColumnLengthProperty = RegisterProperty<float>(new PropertyInfo<float>("ColumnLength", "ColumnLength", 0.0f));
        public float ColumnLength
        {
            get { return GetProperty<float>(ColumnLengthProperty); }
            set { SetProperty<float>(ColumnLengthProperty, value); }
        }

        private static PropertyInfo<double> ParticleDiameterProperty = RegisterProperty<double>(new PropertyInfo<double>("ParticleDiameter", "ParticleDiameter", 0.0));
        public double ParticleDiameter
        {
            get { return GetProperty<double>(ParticleDiameterProperty); }
            set { SetProperty<double>(ParticleDiameterProperty, value); }
        }

        private static PropertyInfo<Boolean> CalculateProperty = RegisterProperty<Boolean>(new PropertyInfo<Boolean>("Calculate", "Calculate", false));
        public Boolean Calculate
        {
            get { return GetProperty<Boolean>(CalculateProperty); }
            set { SetProperty<Boolean>(CalculateProperty, value); }
        }

        /// <summary>
        /// Registered with a null default so that the getter can tell a list that was never loaded
        /// from one that was.
        /// </summary>
        private static PropertyInfo<List<bool>> PerformMethodListProperty = RegisterProperty<List<bool>>(new PropertyInfo<List<bool>>("PerformMethodList", "PerformMethodList", (List<bool>)null));
        public List<bool> PerformMethodList
        {
            get
            {
                // On first read, five false entries are put in place with LoadProperty, which does
                // not mark the object dirty. The Add calls in the loop go back through this
                // getter, which now finds the field and returns the same list.
                if (!FieldExistsAndIsNotNull(PerformMethodListProperty))
                {
                    LoadProperty(PerformMethodListProperty, new List<bool>());
                    for (int i = 0; i < 5; i++)
                        PerformMethodList.Add(false);
                }
                return GetProperty<List<bool>>(PerformMethodListProperty);
            }
            set { SetProperty<List<bool>>(PerformMethodListProperty, value); }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// The writer is disposed before ToArray so that everything it buffered is in the stream;
        /// MemoryStream.ToArray still works after the stream is closed.
        /// </summary>
        public byte[] ToByteArray(float dbVersion)
        {
            byte[] bin = null;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    WriteBinary(bw, dbVersion);
                }
               bin = ms.ToArray();
            }
            return bin;
        }

        /// <summary>
        /// Layout: header string, uint version, int detector id, two floats, Calculate as int 0/1,
        /// then the diameter and, for version 3 only, an int count and one int 0/1 per flag. The
        /// binary constructor reads the fields in this same order.
        /// </summary>
        private void WriteBinary(System.IO.BinaryWriter bw, float dbVersion)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CPerformanceParams]");

            uint versionNo = 3;
            // For example, dbVersion 2.5 gives version 1 and dbVersion 3.5 gives version 3; object
            // version 2 is never written by this code.
            if ((MathEx.FloatCompare(dbVersion, 1.00f) >= 0) && (MathEx.FloatCompare(dbVersion, 3.00f) <= 0))
            {
                versionNo = 1;
            }
            bw.Write(versionNo); // object version
            bw.Write(DetectorId);
            bw.Write(UnretendPeakTime);
            bw.Write(ColumnLength);
            bw.Write((Calculate ? 1 : 0));
            if (versionNo < 3)
            {
                // Math.Round rounds halves to even, so 3.6 is written as 4 and 2.5 is written as
                // 2.
                bw.Write((int)Math.Round(ParticleDiameter));
            }
            else
            {
                bw.Write(ParticleDiameter);
                bw.Write(PerformMethodList.Count);
                foreach (bool value in PerformMethodList)
                {
                    bw.Write((value ? 1 : 0));
                }
            }
        }
        #endregion

        #region XML
        public void SaveXmlFile(string filePath)
        {
            SaveXmlFile(filePath, AnalyzerContext.Analyzer.DbVersion);
        }
        public void SaveXmlFile(string filePath, float dbVersion)
        {
            // Create Xml doc for Method:
            XElement xml = GetXml(dbVersion);
            xml.Save(filePath);
        }

        internal void WriteXml(XElement parent, float dbVersion)
        {
            parent.Add(GetXml(dbVersion));
        }
        /// <summary>
        /// Uses the same version rule as WriteBinary, so the XML and binary forms of one database
        /// version agree on the diameter format and on whether the flags are present.
        /// </summary>
        private XElement GetXml(float dbVersion)
        {
            uint versionNo = 3;
            if ((MathEx.FloatCompare(dbVersion, 1.00f) >= 0) && (MathEx.FloatCompare(dbVersion, 3.00f) <= 0))
            {
                versionNo = 1;
            }
            XElement params_elem = new XElement("PerformanceParams", new XAttribute("ObjectVersion", versionNo),
                new XAttribute("DetID", DetectorId),
                new XAttribute("UnretPeakTime", UnretendPeakTime),
                new XAttribute("ColumnLength", ColumnLength),
                new XAttribute("Calc", Calculate));
            if (versionNo < 3)
            {
                params_elem.Add(new XAttribute("ParDiameter", (int)Math.Round(ParticleDiameter)));
            }
            else
            {
                params_elem.Add(new XAttribute("ParDiameter", ParticleDiameter), new XAttribute("Size", PerformMethodList.Count));

                // Attribute names are numbered from 1, so the first flag is written as
                // PerformMethod_1.
                for (int i = 1; i <= PerformMethodList.Count; i++)
                {
                    params_elem.Add(new XAttribute("PerformMethod_" + i.ToString(), PerformMethodList[i - 1]));
                }
            }
            return params_elem;
        }
        #endregion

        #region Factory
        internal static PerformanceParams NewPerformanceParams(int detId)
        {
            return new PerformanceParams(detId);
        }

        public static PerformanceParams GetPerformanceParams(System.IO.BinaryReader br)
        {
            return new PerformanceParams(br);
        }

        /// <summary>
        /// Returns null when the array is null rather than an object holding default values.
        /// </summary>
        public static PerformanceParams GetPerformanceParams(byte[] bin)
        {
            PerformanceParams p = null;
            if (bin != null)
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bin))
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        p = PerformanceParams.GetPerformanceParams(br);
                    }
                }
            }
            return p;
        }

        /// <summary>
        /// Version-1 records have no flag block, so PerformMethodList keeps the five false defaults
        /// from its getter.
        /// </summary>
        private PerformanceParams(System.IO.BinaryReader br)
        {
            MarkAsChild();
            // The first read is only for the header
            EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32(); // object version
            LoadProperty(DetectorIdProperty, br.ReadInt32());
            LoadProperty(UnretendPeakTimeProperty, br.ReadSingle());
            LoadProperty(ColumnLengthProperty, br.ReadSingle());
            // Any positive int counts as true; zero and negative values count as false.
            LoadProperty(CalculateProperty, ((br.ReadInt32() > 0) ? true : false));

            if (version < 3)
                LoadProperty(ParticleDiameterProperty, (double)br.ReadInt32());
            else
            {
                LoadProperty(ParticleDiameterProperty, br.ReadDouble());
                int perform_size = br.ReadInt32();
                // The flags are read into the existing five-entry list only when the stored count
                // is exactly 5.
                if (perform_size == 5)
                {
                    for (int i = 0; i < perform_size; i++)
                        PerformMethodList[i] = ((br.ReadInt32() > 0) ? true : false);
                }
            }
            // MarkOld clears the new and dirty state so that an object that was just loaded does
            // not count as changed.
            MarkOld();
        }

        /// <summary>
        /// Only the detector id is set here, so every other property keeps its registered default.
        /// </summary>
        private PerformanceParams(int detId)
        {
            MarkAsChild();
            LoadProperty(DetectorIdProperty, detId);
        }
        #endregion
    }
}
