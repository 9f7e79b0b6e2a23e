/*
 * Calibration object of one peak or group, built on CSLA registered properties, with its
 * Calibration and QCInfo children held as read-only properties. WriteBinary and the private
 * BinaryReader constructor form a round trip: the constructor reads the fields in the same order
 * and types, and it rejects any object version other than 1. ToByteArray and
 * GetCalibObject(byte[]) wrap that round trip around a MemoryStream. CopyTo and MarkAllClean walk
 * down into both children, and AddBusinessRules hangs the IdIsUnique rule on Id.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Common;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Calibration object of a named peak or a group: its id and name, how it is quantized and
    /// referenced (reference peak, standard, manual response factor), its calibration and its QC
    /// information. The binary block opens with the "[CCalibObject]" tag string; the engine's
    /// calibration update reads and returns this block.
    /// </summary>
    [Serializable()]
    public class CalibObject : GcBusinessBase<CalibObject>
    {
        #region Properties

        /// <summary>
        /// Defaults to 0; IdIsUnique is attached to this property, so setting Id runs the
        /// uniqueness check.
        /// </summary>
        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(new PropertyInfo<int>("Id", "Id", 0));
        public int Id
        {
            get { return GetProperty(IdProperty); }
            set { SetProperty(IdProperty, value); }
        }

        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name", "Name", string.Empty));
        public string Name
        {
            get { return GetProperty(NameProperty); }
            set { SetProperty(NameProperty, value); }
        }

        private static PropertyInfo<QuantizeType> QuantizeProperty = RegisterProperty<QuantizeType>(new PropertyInfo<QuantizeType>("Quantize", "Quantize", QuantizeType.Area));
        public QuantizeType Quantize
        {
            get { return GetProperty(QuantizeProperty); }
            set { SetProperty(QuantizeProperty, value); }
        }

        /// <summary>
        /// Id of the peak whose calibration this one uses; 0 when it uses its own.
        /// </summary>
        private static PropertyInfo<int> RefPeakProperty = RegisterProperty<int>(new PropertyInfo<int>("RefPeak", "RefPeak", 0));
        public int RefPeak
        {
            get { return GetProperty(RefPeakProperty); }
            set
            {
                // UseAnotherPeakCalibration has no backing field of its own and is derived from
                // RefPeak, so it is announced here by hand; for example RefPeak 5 makes it true,
                // while 0 or a negative id makes it false.
                SetProperty(RefPeakProperty, value);
                OnPropertyChanged("UseAnotherPeakCalibration");
            }
        }

        public bool UseAnotherPeakCalibration
        {
            get { return RefPeak > 0; }
        }

        private static PropertyInfo<int> StdIdProperty = RegisterProperty<int>(new PropertyInfo<int>("StdId", "StdId", 0));
        public int StdId
        {
            get { return GetProperty(StdIdProperty); }
            set { SetProperty(StdIdProperty, value); }
        }

        private static PropertyInfo<float> StdMultProperty = RegisterProperty<float>(new PropertyInfo<float>("StdMult", "StdMult", 0f));
        public float StdMult
        {
            get { return GetProperty(StdMultProperty); }
            set { SetProperty(StdMultProperty, value); }
        }

        /// <summary>
        /// Response factor entered by hand; 0 when the calibration gives the response factor.
        /// </summary>
        private static PropertyInfo<double> ManualRfProperty = RegisterProperty<double>(new PropertyInfo<double>("ManualRf", "ManualRf", 0.0));
        public double ManualRf
        {
            get { return GetProperty(ManualRfProperty); }
            set
            {
                // UseManualRf is derived from ManualRf and is announced here; it is true only when
                // MathEx.DoubleCompare finds ManualRf above 0.0, so a negative factor also reads
                // as false.
                SetProperty(ManualRfProperty, value);
                OnPropertyChanged("UseManualRf");
            }
        }

        public bool UseManualRf
        {
            get { return MathEx.DoubleCompare(ManualRf, 0.0) > 0; }
        }

        /// <summary>
        /// There is no setter; both constructors load this child, so the CopyTo, WriteBinary and
        /// MarkAllClean calls below can reach it without null checks.
        /// </summary>
        private static PropertyInfo<Calibration> CalibrationProperty = RegisterProperty<Calibration>(new PropertyInfo<Calibration>("Calibration", "Calibration", null));
        public Calibration Calibration
        {
            get { return GetProperty(CalibrationProperty); }
        }

        private static PropertyInfo<QCInfo> QCInfoProperty = RegisterProperty<QCInfo>(new PropertyInfo<QCInfo>("QCInfo", "QCInfo", null));
        public QCInfo QCInfo
        {
            get { return GetProperty(QCInfoProperty); }
        }

        #endregion

        #region File Read/Write

        /// <summary>
        /// The layout is the tag string, a uint32 version 1, then Id, Quantize and RefPeak as
        /// int32, StdId int32, StdMult float, ManualRf double, and after them the Calibration and
        /// QCInfo blocks. The BinaryReader constructor reads exactly this sequence, so any change
        /// must be made in both places; dbVersion is passed on to Calibration only.
        /// </summary>
        public void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CCalibObject]");
            uint objectVersion = 1;
            bw.Write(objectVersion);
            bw.Write(Id);
            EZChromBinaryUtilities.WriteString(bw, Name);
            bw.Write((int)Quantize);
            bw.Write(RefPeak);
            bw.Write(StdId);
            bw.Write(StdMult);
            bw.Write(ManualRf);
            Calibration.WriteBinary(bw, dbVersion);
            QCInfo.WriteBinary(bw);
        }

        public void WriteXml(XElement parent, float dbVersion)
        {
            uint objectVersion = 1;
            // The attributes carry the same fields as the binary block, but Quantize is written as
            // its enum name through XAttribute, not as the int the binary form uses.
            XElement element = new XElement("CalibObject",
                new XAttribute("ObjectVersion", objectVersion),
                new XAttribute("Id", Id),
                new XAttribute("Name", Name),
                new XAttribute("Quantize", Quantize),
                new XAttribute("RefPeak", RefPeak),
                new XAttribute("StdId", StdId),
                new XAttribute("StdMult", StdMult),
                new XAttribute("ManualRf", ManualRf));
            Calibration.WriteXml(element, dbVersion);
            QCInfo.WriteXml(element);
            // The element is attached to the parent only after both children have added their own
            // elements inside it.
            parent.Add(element);
        }

        /// <summary>
        /// Disposing the BinaryWriter flushes it and closes the stream; MemoryStream.ToArray still
        /// returns the written bytes after the stream is closed.
        /// </summary>
        public byte[] ToByteArray(float dbVersion)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    WriteBinary(bw, dbVersion);
                }
                return ms.ToArray();
            }
        }

        #endregion

        #region Object Utils

        /// <summary>
        /// Values are assigned only where they differ, so an unchanged destination stays clean.
        /// </summary>
        public void CopyTo(CalibObject dest)
        {
            if (this.Id != dest.Id)
                dest.Id = this.Id;
            if (this.Name != dest.Name)
                dest.Name = this.Name;
            if (this.Quantize != dest.Quantize)
                dest.Quantize = this.Quantize;
            if (this.RefPeak != dest.RefPeak)
                dest.RefPeak = this.RefPeak;
            if (this.StdId != dest.StdId)
                dest.StdId = this.StdId;
            // The float and double fields are compared through MathEx rather than with != before
            // being assigned.
            if (MathEx.FloatCompare(this.StdMult, dest.StdMult) != 0)
                dest.StdMult = this.StdMult;
            if (MathEx.DoubleCompare(this.ManualRf, dest.ManualRf) != 0)
                dest.ManualRf = this.ManualRf;
            // The children are copied into the destination's existing Calibration and QCInfo
            // instances, not replaced, so the destination keeps its own child objects.
            this.Calibration.CopyTo(dest.Calibration);
            this.QCInfo.CopyTo(dest.QCInfo);
        }

        /// <summary>
        /// The children are cleaned before this object, so the whole tree ends up marked old.
        /// </summary>
        public override void MarkAllClean()
        {
            this.Calibration.MarkAllClean();
            this.QCInfo.MarkAllClean();
            MarkOld();
        }

        #endregion

        #region Business Rules

        protected override void AddBusinessRules()
        {
            // The rule is keyed to IdProperty, so CSLA runs it whenever Id is changed through
            // SetProperty.
            ValidationRules.AddRule<CalibObject>(IdIsUnique, IdProperty);
        }

        /// <summary>
        /// A named peak's id is unique among the peaks of all detectors of its method.
        /// </summary>
        private static bool IdIsUnique(CalibObject target, Csla.Validation.RuleArgs e)
        {
            // A CalibObject that does not sit under a NamedPeak, or whose peak is not under a
            // NamedPeakArrayList, passes. Otherwise the peaks of every detector list are flattened
            // and this object's own peak is skipped; for example, with ids 1 and 2 on one
            // detector, setting a peak on another detector to 2 fails.
            NamedPeak peak = ((IChild)target).GetParent() as NamedPeak;
            NamedPeakArrayList peaks = peak == null ? null : ((IChild)peak).GetAncestor(typeof(NamedPeakArrayList)) as NamedPeakArrayList;
            if (peaks != null && peaks.SelectMany(a => a.NamedPeakList).Any(p => p != peak && p.CalibObject != null && p.CalibObject.Id == target.Id))
            {
                e.Description = "Peak id must be unique";
                return false;
            }
            return true;
        }

        #endregion

        #region Factory Methods

        public static CalibObject NewCalibObject()
        {
            return new CalibObject();
        }

        public static CalibObject GetCalibObject(BinaryReader br)
        {
            return new CalibObject(br);
        }

        /// <summary>
        /// The bytes are read from offset 0 with the same reader as the stream overload, so this
        /// pairs with ToByteArray.
        /// </summary>
        public static CalibObject GetCalibObject(byte[] bin)
        {
            using (MemoryStream ms = new MemoryStream(bin))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    return new CalibObject(br);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The object is marked as a child first, and the tag string is read only to advance the
        /// stream; the version is the only value checked. LoadProperty fills the fields without
        /// rules or change notices, and MarkOld at the end leaves the loaded object clean and not
        /// new.
        /// </summary>
        private CalibObject(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br); // [CCalibObject]
            uint objectVersion = br.ReadUInt32();
            if (objectVersion != 1)
                throw new Exception("Invalid CalibObject object version.");
            LoadProperty(IdProperty, br.ReadInt32());
            LoadProperty(NameProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty(QuantizeProperty, (QuantizeType)br.ReadInt32());
            LoadProperty(RefPeakProperty, br.ReadInt32());
            LoadProperty(StdIdProperty, br.ReadInt32());
            LoadProperty(StdMultProperty, br.ReadSingle());
            LoadProperty(ManualRfProperty, br.ReadDouble());
            LoadProperty(CalibrationProperty, Calibration.GetCalibration(br));
            LoadProperty(QCInfoProperty, QCInfo.GetQCInfo(br));
            MarkOld();
        }

        /// <summary>
        /// A new object gets fresh Calibration and QCInfo children and, without MarkOld, stays new.
        /// </summary>
        private CalibObject()
        {
            MarkAsChild();
            LoadProperty(CalibrationProperty, Calibration.NewCalibration());
            LoadProperty(QCInfoProperty, QCInfo.NewQCInfo());
        }

        #endregion
    }
}
