/*
 * Holds quality-control amounts and limits as a child business object: eight float settings plus a
 * collection of check-standard entries. The values move to and from a version 2 tagged binary
 * record, an XML element with one attribute per float, and another instance through CopyTo. The
 * collection is created by the new-object constructor, read from the stream for version 2 data,
 * and otherwise created lazily by its getter, so callers always receive an object.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;
using System.IO;
using System.Data.SqlClient;
using System.Xml.Linq;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel {
    [Serializable]
    public class QCInfo : GcBusinessBase<QCInfo> {
        #region Private Fields

        /// <summary>
        /// These float properties register no default, so they start at 0 and stay 0 when read from
        /// a version 0 record.
        /// </summary>
        private static PropertyInfo<float> LowConcProperty =
            RegisterProperty<float>(new PropertyInfo<float>("LowConc", "LowConc"));
        private static PropertyInfo<float> HighConcProperty =
            RegisterProperty<float>(new PropertyInfo<float>("HighConc", "HighConc"));
        private static PropertyInfo<float> Spike1AmtProperty =
            RegisterProperty<float>(new PropertyInfo<float>("Spike1Amt", "Spike1Amt"));
        private static PropertyInfo<float> Spike2AmtProperty =
            RegisterProperty<float>(new PropertyInfo<float>("Spike2Amt", "Spike2Amt"));
        private static PropertyInfo<float> LowSpikeLimProperty =
            RegisterProperty<float>(new PropertyInfo<float>("LowSpikeLim", "LowSpikeLim"));
        private static PropertyInfo<float> HighSpikeLimProperty =
            RegisterProperty<float>(new PropertyInfo<float>("HighSpikeLim", "HighSpikeLim"));
        private static PropertyInfo<float> DupRdLimProperty =
            RegisterProperty<float>(new PropertyInfo<float>("DupRdLim", "DupRdLim"));
        private static PropertyInfo<float> RfRsdLimProperty =
            RegisterProperty<float>(new PropertyInfo<float>("RfRsdLim", "RfRsdLim"));
        /// <summary>
        /// The collection property defaults to null. The getter below and the constructors are what
        /// fill it.
        /// </summary>
        private static PropertyInfo<CheckStdInfoArray> CheckStdInfoArrayProperty = 
            RegisterProperty<CheckStdInfoArray>(new PropertyInfo<CheckStdInfoArray>("CheckStdInfoArray", "CheckStdInfoArray", null));

        #endregion

        #region Business Methods

        /// <summary>
        /// Low amount (concentration) low QC standard
        /// </summary>
        public float LowConc {
            get { return GetProperty<float>(LowConcProperty); }
            set { SetProperty<float>(LowConcProperty, value); }
        }

        /// <summary>
        /// Low amount (concentration) high QC standard
        /// </summary>
        public float HighConc {
            get { return GetProperty<float>(HighConcProperty); }
            set { SetProperty<float>(HighConcProperty, value); }
        }

        /// <summary>
        /// Amount (concentration) of first spike used in spiked QC standard
        /// </summary>
        public float Spike1Amt {
            get { return GetProperty<float>(Spike1AmtProperty); }
            set { SetProperty<float>(Spike1AmtProperty, value); }
        }

        /// <summary>
        /// Amount (concentration) of second spike used in spiked QC standard
        /// </summary>
        public float Spike2Amt {
            get { return GetProperty<float>(Spike2AmtProperty); }
            set { SetProperty<float>(Spike2AmtProperty, value); }
        }

        /// <summary>
        /// Control limit the spike QC standard amount minus the calibration curve value
        /// </summary>
        public float LowSpikeLim {
            get { return GetProperty<float>(LowSpikeLimProperty); }
            set { SetProperty<float>(LowSpikeLimProperty, value); }
        }

        /// <summary>
        /// Control limit the spike QC standard amount minus the calibration curve value
        /// </summary>
        public float HighSpikeLim {
            get { return GetProperty<float>(HighSpikeLimProperty); }
            set { SetProperty<float>(HighSpikeLimProperty, value); }
        }

        /// <summary>
        /// Control limit for the duplicate injection percent relative difference
        /// </summary>
        public float DupRdLim {
            get { return GetProperty<float>(DupRdLimProperty); }
            set { SetProperty<float>(DupRdLimProperty, value); }
        }

        /// <summary>
        /// Control limit for the calibration response factor percent relative standard deviation.
        /// </summary>
        public float RfRsdLim {
            get { return GetProperty<float>(RfRsdLimProperty); }
            set { SetProperty<float>(RfRsdLimProperty, value); }
        }

        public CheckStdInfoArray CheckStdInfoArray {
            get {
                // When the field is absent or null, an empty collection is stored with
                // LoadProperty, so this access does not mark the object as changed.
                if (!FieldExistsAndIsNotNull(CheckStdInfoArrayProperty))
                    LoadProperty<CheckStdInfoArray>(CheckStdInfoArrayProperty,CheckStdInfoArray.NewCheckStdInfoArray());

                return GetProperty<CheckStdInfoArray>(CheckStdInfoArrayProperty);
            }
        }
        #endregion

        #region Overrides

        #region Serialization

        /// <summary>
        /// Writes the tag, version 2, the eight floats in a fixed order, then the collection. The
        /// version 2 branch of the reading constructor reads the same order, so the two must change
        /// together.
        /// </summary>
        public void WriteBinary(BinaryWriter bw) {
            #region Parameter Validation

            #endregion

            EZChromBinaryUtilities.WriteString(bw, "[CQCInfo]");
            uint objVersion = 2;
            bw.Write(objVersion);
            bw.Write(LowConc);
            bw.Write(HighConc);
            bw.Write(Spike1Amt);
            bw.Write(Spike2Amt);
            bw.Write(LowSpikeLim);
            bw.Write(HighSpikeLim);
            bw.Write(DupRdLim);
            bw.Write(RfRsdLim);
            CheckStdInfoArray.WriteBinary(bw);
        }

        /// <summary>
        /// Writes the same eight values as attributes named after the properties, nests the
        /// collection inside, and appends the element to parent.
        /// </summary>
        public void WriteXml(XElement parent) {
            #region Parameter Validation

            #endregion

            uint objVersion = 2;

            XElement xeQCInfo = new XElement("QCInfo",
                new XAttribute("ObjectVersion", objVersion),
                new XAttribute("LowConc", LowConc),
                new XAttribute("HighConc", HighConc),
                new XAttribute("Spike1Amt", Spike1Amt),
                new XAttribute("Spike2Amt", Spike2Amt),
                new XAttribute("LowSpikeLim", LowSpikeLim),
                new XAttribute("HighSpikeLim", HighSpikeLim),
                new XAttribute("DupRdLim", DupRdLim),
                new XAttribute("RfRsdLim", RfRsdLim));

            CheckStdInfoArray.WriteXml(xeQCInfo);

            parent.Add(xeQCInfo);

            return;
        }
        #endregion
        /// <summary>
        /// Each float is assigned only when MathEx.FloatCompare returns nonzero, so values that the
        /// comparison treats as equal are left untouched in dest. The collection is always copied,
        /// and dest's getter creates dest's collection if it is missing.
        /// </summary>
        public void CopyTo(QCInfo dest) {
            #region Parameter Validation

            #endregion

            if (MathEx.FloatCompare(LowConc, dest.LowConc) != 0)
                dest.LowConc = LowConc;

            if (MathEx.FloatCompare(HighConc, dest.HighConc) != 0)
                dest.HighConc = HighConc;

            if (MathEx.FloatCompare(Spike1Amt, dest.Spike1Amt) != 0)
                dest.Spike1Amt = Spike1Amt;

            if (MathEx.FloatCompare(Spike2Amt, dest.Spike2Amt) != 0)
                dest.Spike2Amt = Spike2Amt;

            if (MathEx.FloatCompare(LowSpikeLim, dest.LowSpikeLim) != 0)
                dest.LowSpikeLim = LowSpikeLim;

            if (MathEx.FloatCompare(HighSpikeLim, dest.HighSpikeLim) != 0)
                dest.HighSpikeLim = HighSpikeLim;

            if (MathEx.FloatCompare(DupRdLim, dest.DupRdLim) != 0)
                dest.DupRdLim = DupRdLim;

            if (MathEx.FloatCompare(RfRsdLim, dest.RfRsdLim) != 0)
                dest.RfRsdLim = RfRsdLim;

            CheckStdInfoArray.CopyTo(dest.CheckStdInfoArray);
        }

        /// <summary>
        /// Clears the collection's dirty state and then marks this object as existing and
        /// unchanged.
        /// </summary>
        public override void MarkAllClean() {
            CheckStdInfoArray.MarkAllClean();
            MarkOld();
        }

        #endregion

        #region Csla Stuff

        #region Factory Methods

        internal static QCInfo NewQCInfo() {
            return new QCInfo();
        }

        /// <summary>
        /// Only this assembly can call the factories, and the private constructors force all
        /// creation through them.
        /// </summary>
        internal static QCInfo GetQCInfo(BinaryReader br) {
            return new QCInfo(br);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The tag string is read and discarded. Version 0 reads nothing more, leaving every float
        /// at 0 and the collection to be created on first access. Version 2 reads the eight floats
        /// and then the collection. Every other version, including 1, throws.
        /// </summary>
        private QCInfo(BinaryReader br) {
            #region Parameter Validation

            #endregion

            MarkAsChild();

            EZChromBinaryUtilities.ReadString(br);
            uint objVersion = br.ReadUInt32();

            switch (objVersion) {
                case 0:
                    break;
                case 2:
                    LoadProperty<float>(LowConcProperty, br.ReadSingle());
                    LoadProperty<float>(HighConcProperty, br.ReadSingle());
                    LoadProperty<float>(Spike1AmtProperty, br.ReadSingle());
                    LoadProperty<float>(Spike2AmtProperty, br.ReadSingle());
                    LoadProperty<float>(LowSpikeLimProperty, br.ReadSingle());
                    LoadProperty<float>(HighSpikeLimProperty, br.ReadSingle());
                    LoadProperty<float>(DupRdLimProperty, br.ReadSingle());
                    LoadProperty<float>(RfRsdLimProperty, br.ReadSingle());
                    if (objVersion >= 2) {
                        CheckStdInfoArray checkStdInfoArray = CheckStdInfoArray.GetCheckStdInfoArray(br);
                        LoadProperty<CheckStdInfoArray>(CheckStdInfoArrayProperty, checkStdInfoArray);
                    }
                    break;
                default:
                    throw new Exception("Invalid CQCInfo object version.");
            }

            // MarkOld runs for both accepted versions, so even a version 0 record yields an
            // existing, unchanged object.
            MarkOld();
        }

        /// <summary>
        /// A new instance is marked as a child and starts with an empty collection already loaded.
        /// </summary>
        private QCInfo() {
            /* require use of factory method */
            MarkAsChild();
            LoadProperty<CheckStdInfoArray>(CheckStdInfoArrayProperty,CheckStdInfoArray.NewCheckStdInfoArray());
        }

        #endregion
        #endregion
    }
}
