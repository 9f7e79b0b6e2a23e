/*
 * Models simulated-distillation calibration points, each pairing a retention time with a boiling
 * point, and the list that holds them. Each point writes a class tag, version 1, Enabled, ID and
 * its two values. The list writes its own tag, version and count and then each point, and reading
 * walks the same layout back in the same order. XML output follows the same structure, with one
 * element per point under a list element that carries the size.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using Csla;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Simdis Calibration Point.
    /// </summary>
    [Serializable]

    public class SimdisCalib : SimDisObjectBase.SimDisObjectBase<SimdisCalib>
    {
        #region Business Methods

        /// <summary>
        /// Both values default to 0.00 on a point built with the public constructor. Reading from a
        /// stream replaces them with the stored values.
        /// </summary>
        private static PropertyInfo<double> RetentionTimeProperty = RegisterProperty<double>(new PropertyInfo<double>("RetentionTime", "RetentionTime", 0.00));
        public Double RetentionTime
        {
            get
            {
                return GetProperty(RetentionTimeProperty);
            }

            set
            {
                SetProperty(RetentionTimeProperty, value);
            }
        }

        #region  BoilingPoint

        private static PropertyInfo<double> BoilingPointProperty = RegisterProperty<double>(new PropertyInfo<double>("BoilingPoint", "BoilingPoint", 0.00));
        public Double BoilingPoint
        {
            get
            {
                return GetProperty(BoilingPointProperty);
            }

            set
            {
                SetProperty(BoilingPointProperty, value);
            }
        }

        #endregion  //  BoilingPoint


        #endregion  //  Business Methods

        #region  Stream I/O

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CSimdisCalib]");  // class name as string
            UInt32 nClassVersion = 1;       // version number to handle format changes
            bw.Write(nClassVersion);
            bw.Write(Enabled ? 1 : 0);
            bw.Write(ID);
            // RetentionTime is written before BoilingPoint. Both are doubles and the reader
            // depends only on order, so swapping these two lines would load each value into the
            // other property.
            bw.Write(RetentionTime);
            bw.Write(BoilingPoint);
        }

        internal void WriteXml(XElement parent)
        {
            UInt32 classVersion = 1;       // version number to handle format changes
            XElement root = new XElement("SimdisCalib",
                        new XAttribute("ObjectVersion", classVersion),
                        new XAttribute("Enabled", Enabled),
                        new XAttribute("ID", ID),
                        new XAttribute("RetentionTime", RetentionTime),
                        new XAttribute("BoilingPoint", BoilingPoint)
            );
            parent.Add(root);
        }

        internal static SimdisCalib GetSimdisCalib(BinaryReader br)
        {
            return new SimdisCalib(br);
        }

        private SimdisCalib(BinaryReader br)
        {
            MarkAsChild();
            // The class tag is skipped. Only version 1 is accepted, and any other version throws
            // before any field is read.
            EZChromBinaryUtilities.ReadString(br);       // skip class name
            UInt32 nClassVersion = br.ReadUInt32();	// read version number to handle format changes
            if (nClassVersion != 1)
            {
                throw new Exception("Invalid SimdisCalib object version.");
            }
            // Any positive int reads as enabled, and zero or a negative value reads as disabled.
            LoadProperty(EnabledProperty, br.ReadInt32() > 0 ? true : false);
            LoadProperty(IDProperty, br.ReadInt32());
            LoadProperty(RetentionTimeProperty, br.ReadDouble());
            LoadProperty(BoilingPointProperty, br.ReadDouble());

            // MarkOld marks the loaded point as existing rather than new.
            MarkOld();
        }

        public SimdisCalib()
        {
            // Public, so callers can create a point directly; it starts as a child with default
            // values.
            MarkAsChild();
        }

        #endregion Stream I/O

    }   // SimdisCalib

    /// <summary>
    /// SimdisCalib Array
    /// </summary>
    [Serializable]
    public class SimdisCalibArray : SimDisObjectBase.SimDisObjectListBase<SimdisCalibArray, SimdisCalib>
    {
        #region  Stream I/O

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CSimdisCalibArray]");  // class name as string
            UInt32 nClassVersion = 1;       // version number to handle format changes
            bw.Write(nClassVersion);
            // The count comes before the points so the reader knows how many records to read.
            bw.Write(this.Count);

            foreach (SimdisCalib p in this)
            {
                p.WriteBinary(bw);
            }
        }

        internal void WriteXml(XElement parent)
        {
            UInt32 classVersion = 1;       // version number to handle format changes
            XElement root = new XElement("SimdisCalibArray",
                        new XAttribute("ObjectVersion", classVersion),
                        new XAttribute("Size", this.Count)
            );
            foreach (SimdisCalib cp in this)
            {
                cp.WriteXml(root);
            }
            parent.Add(root);
        }

        internal static SimdisCalibArray NewSimdisCalibArray()
        {
            return new SimdisCalibArray();
        }

        internal static SimdisCalibArray GetSimdisCalibArray(BinaryReader br)
        {
            return new SimdisCalibArray(br);
        }

        private SimdisCalibArray(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);       // skip class name
            UInt32 nClassVersion = br.ReadUInt32();	// read version number to handle format changes
            if (nClassVersion != 1)
            {
                throw new Exception("Invalid SimdisCalibArray object version.");
            }
            // read properties
            Int32 nSize = br.ReadInt32();
            // A count of zero or less leaves the list empty. Each point reads its own record, tag
            // and version check included.
            for (int i = 0; i < nSize; i++)
            {
                Add(SimdisCalib.GetSimdisCalib(br));
            }
        }

        private SimdisCalibArray()
        {
            // Private, so lists are built only through NewSimdisCalibArray or GetSimdisCalibArray.
            MarkAsChild();
        }
        #endregion  //  Stream I/O
    }   // SimdisCalibArray
}
