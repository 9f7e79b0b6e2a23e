/*
 * Calibration block of one peak or group, with the CalibData and CurveFit children held as
 * read-only CSLA properties and one editable FpdExponent. WriteBinary and the private BinaryReader
 * constructor share a single field order: tag, version 1, FpdExponent, then the CalibData and
 * CurveFit blocks. CopyTo and MarkAllClean recurse into both children, and the internal factories
 * are what CalibObject's constructors use to build or read this object.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Calibration of one peak or group: its calibration data (levels), the curve fit and the FPD
    /// exponent. The binary block opens with the "[CCalibration]" tag string.
    /// </summary>
    [Serializable()]
    public class Calibration : GcBusinessBase<Calibration>
    {
        #region Properties

        /// <summary>
        /// This child and CurveFit have no setters; both constructors load them, so they are never
        /// null afterwards.
        /// </summary>
        private static PropertyInfo<CalibData> CalibDataProperty = RegisterProperty<CalibData>(new PropertyInfo<CalibData>("CalibData", "CalibData", null));
        public CalibData CalibData
        {
            get { return GetProperty(CalibDataProperty); }
        }

        private static PropertyInfo<CurveFit> CurveFitProperty = RegisterProperty<CurveFit>(new PropertyInfo<CurveFit>("CurveFit", "CurveFit", null));
        public CurveFit CurveFit
        {
            get { return GetProperty(CurveFitProperty); }
        }

        private static PropertyInfo<double> FpdExponentProperty = RegisterProperty<double>(new PropertyInfo<double>("FpdExponent", "FpdExponent", 0.0));
        public double FpdExponent
        {
            get { return GetProperty(FpdExponentProperty); }
            set { SetProperty(FpdExponentProperty, value); }
        }

        #endregion

        #region File Read/Write

        /// <summary>
        /// FpdExponent is written before the children even though it is declared after them; the
        /// reader at the constructor takes the double first too, so the two orders must change
        /// together.
        /// </summary>
        public void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CCalibration]");
            uint objectVersion = 1;
            bw.Write(objectVersion);
            bw.Write(FpdExponent);
            CalibData.WriteBinary(bw, dbVersion);
            CurveFit.WriteBinary(bw, dbVersion);
        }

        /// <summary>
        /// The XML element holds the version and FpdExponent as attributes, with the child elements
        /// nested inside it.
        /// </summary>
        public void WriteXml(XElement parent, float dbVersion)
        {
            uint objectVersion = 1;
            XElement element = new XElement("Calibration",
                new XAttribute("ObjectVersion", objectVersion),
                new XAttribute("FpdExponent", FpdExponent));
            CalibData.WriteXml(element, dbVersion);
            CurveFit.WriteXml(element, dbVersion);
            parent.Add(element);
        }

        #endregion

        #region Object Utils

        public void CopyTo(Calibration dest)
        {
            // Only a differing exponent is assigned, so an unchanged destination is not marked
            // dirty; the children are then copied into the destination's own instances.
            if (MathEx.DoubleCompare(this.FpdExponent, dest.FpdExponent) != 0)
                dest.FpdExponent = this.FpdExponent;
            this.CalibData.CopyTo(dest.CalibData);
            this.CurveFit.CopyTo(dest.CurveFit);
        }

        public override void MarkAllClean()
        {
            // The children are cleaned first, then this object is marked old.
            this.CalibData.MarkAllClean();
            this.CurveFit.MarkAllClean();
            MarkOld();
        }

        #endregion

        #region Factory Methods

        internal static Calibration NewCalibration()
        {
            return new Calibration();
        }

        /// <summary>
        /// The reader continues from the stream's current position, right after the fields its
        /// caller has already read.
        /// </summary>
        internal static Calibration GetCalibration(BinaryReader br)
        {
            return new Calibration(br);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The tag string is read only to advance the stream. Any version other than 1 throws
        /// before any field is loaded, and MarkOld leaves the loaded object clean.
        /// </summary>
        private Calibration(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br); // [CCalibration]
            uint objectVersion = br.ReadUInt32();
            if (objectVersion != 1)
                throw new Exception("Invalid Calibration object version.");
            LoadProperty(FpdExponentProperty, br.ReadDouble());
            LoadProperty(CalibDataProperty, CalibData.GetCalibData(br));
            LoadProperty(CurveFitProperty, CurveFit.GetCurveFit(br));
            MarkOld();
        }

        /// <summary>
        /// A new calibration gets empty CalibData and CurveFit children and stays marked new.
        /// </summary>
        private Calibration()
        {
            MarkAsChild();
            LoadProperty(CalibDataProperty, CalibData.NewCalibData());
            LoadProperty(CurveFitProperty, CurveFit.NewCurveFit());
        }

        #endregion
    }
}
