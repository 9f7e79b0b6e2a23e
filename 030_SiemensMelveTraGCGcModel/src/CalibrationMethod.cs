/*
 * Holds a calibration setup as a child business object: a show type plus three collections, each
 * created on first read. It writes these to binary and XML in one fixed order and rebuilds them
 * from binary in that same order. The binary layout is a tag string, object version 1, the show
 * type as an int, then the peak, lab and simdis arrays. On first access the lab array is filled
 * with sixteen default points. MarkAllClean touches only the collections that already exist, so
 * cleaning never creates them.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla;
using Csla.Core;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class CalibrationMethod : GcBusinessBase<CalibrationMethod>
    {
        #region Business Methods

        /// <summary>
        /// Held as the SimdisCalibType enum; both writers emit it as its int value, and the reader
        /// casts it back.
        /// </summary>
        private static PropertyInfo<SimdisCalibType> ShowTypeProperty = RegisterProperty<SimdisCalibType>(p => p.ShowType);
        public SimdisCalibType ShowType
        {
            get { return GetProperty(ShowTypeProperty); }
            set { SetProperty(ShowTypeProperty, value); }
        }

        private static PropertyInfo<CalibrationPeakArray> CalibrationPeakArrayProperty = RegisterProperty<CalibrationPeakArray>(p => p.CalibrationPeakArray);
        public CalibrationPeakArray CalibrationPeakArray
        {
            get
            {
                // A missing field is created here rather than at construction, so an object built
                // by NewCalibrationMethod gets its collections only when something first reads
                // them.
                if (!FieldExistsAndIsNotNull(CalibrationPeakArrayProperty))
                {
                    LoadProperty(CalibrationPeakArrayProperty, CalibrationPeakArray.NewCalibrationPeakArray());
                    // Synchronization runs once, right after the new array is loaded; later reads
                    // return the stored array without synchronizing again.
                    CalibrationPeakArray.SynchronizeWithNamedPeakArray(true);
                }
                return GetProperty(CalibrationPeakArrayProperty);
            }
        }

        private static PropertyInfo<LabCalibArray> LabCalibArrayProperty = RegisterProperty<LabCalibArray>(p => p.LabCalibArray);
        public LabCalibArray LabCalibArray
        {
            get
            {
                if (!FieldExistsAndIsNotNull(LabCalibArrayProperty))
                {
                    // The empty array has to be loaded before InitLabCalibArray runs. That method
                    // reads LabCalibArray through this getter, and with the field already set the
                    // getter returns it instead of entering this branch again.
                    LoadProperty(LabCalibArrayProperty, LabCalibArray.NewLabCalibArray());
                    InitLabCalibArray();
                }
                return GetProperty(LabCalibArrayProperty);
            }
        }

        private static PropertyInfo<SimdisCalibArray> SimdisCalibArrayProperty = RegisterProperty<SimdisCalibArray>(p => p.SimdisCalibArray);
        public SimdisCalibArray SimdisCalibArray
        {
            get
            {
                if (!FieldExistsAndIsNotNull(SimdisCalibArrayProperty))
                {
                    LoadProperty(SimdisCalibArrayProperty, SimdisCalibArray.NewSimdisCalibArray());
                }
                return GetProperty(SimdisCalibArrayProperty);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The write order must match the BinaryReader constructor exactly. Because the getters
        /// create missing collections, all three arrays are always written, and an unsaved object
        /// writes its sixteen default lab points.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CCalibrationMethod]");
            uint objectVersion = 1;
            bw.Write(objectVersion);
            bw.Write((int)ShowType);

            CalibrationPeakArray.WriteBinary(bw);
            LabCalibArray.WriteBinary(bw);
            SimdisCalibArray.WriteBinary(bw);
        }

        /// <summary>
        /// Builds one CalibrationMethod element with version and show type attributes, then lets
        /// each array append its own children in the same order as the binary writer.
        /// </summary>
        internal void WriteXml(XElement parent)
        {
            uint objectVersion = 1;
            XElement element = new XElement("CalibrationMethod",
                                            new XAttribute("ObjectVersion", objectVersion),
                                            new XAttribute("ShowType", ShowType));
            CalibrationPeakArray.WriteXml(element);
            LabCalibArray.WriteXml(element);
            SimdisCalibArray.WriteXml(element);

            parent.Add(element);
        }

        public override void MarkAllClean()
        {
            // FieldExistsAndIsNotNull is checked before the getter, because reading the getter on
            // an empty field would create the collection, and for the lab array would also seed
            // the defaults, just to clean it.
            if (FieldExistsAndIsNotNull(CalibrationPeakArrayProperty) && CalibrationPeakArray.IsDirty)
            {
                CalibrationPeakArray.MarkAllClean();
            }
            if (FieldExistsAndIsNotNull(LabCalibArrayProperty) && LabCalibArray.IsDirty)
            {
                LabCalibArray.MarkAllClean();
            }
            if (FieldExistsAndIsNotNull(SimdisCalibArrayProperty) && SimdisCalibArray.IsDirty)
            {
                SimdisCalibArray.MarkAllClean();
            }
            // Cleaning the children does not clean this object, so MarkOld is needed to clear its
            // own new and dirty state.
            MarkOld();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Clears without undo and then appends sixteen points in fixed order. anID++ hands out the
        /// current value before incrementing, so the first point gets ID 1, for example ID 1 with
        /// 0.5 and -9.4, and the last gets ID 16.
        /// </summary>
        private void InitLabCalibArray()
        {
            LabCalibArray.ClearWithoutUndo();
            int anID = 1;
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 0.5d, -9.4d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 5d, 2.9d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 10d, 4.8d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 20d, 31.5d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 30d, 32.2d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 40d, 39.7d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 50d, 44.4d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 60d, 69.3d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 65d, 82.8d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 70d, 97.4d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 75d, 110.5d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 80d, 112.6d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 85d, 135.1d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 90d, 152.7d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 95d, 173.9d));
            LabCalibArray.Add(LabCalib.NewLabCalib(anID++, 99.5d, 221.4d));
        }
        #endregion

        #region Constructors
        internal static CalibrationMethod NewCalibrationMethod()
        {
            return new CalibrationMethod();
        }

        internal static CalibrationMethod GetCalibrationMethod(BinaryReader br)
        {
            return new CalibrationMethod(br);
        }

        /// <summary>
        /// Used only through GetCalibrationMethod. It reads the fields in the order WriteBinary
        /// writes them, and the leading tag string is read and discarded.
        /// </summary>
        private CalibrationMethod(BinaryReader br)
        {
            MarkAsChild();

            EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();
            // Only version 1 is accepted; any other value stops loading with an exception before
            // any property is set.
            if (objectVersion != 1)
            {
                throw new Exception("Invalid CalibrationMethod object version.");
            }
            LoadProperty(ShowTypeProperty, (SimdisCalibType)br.ReadInt32());
            LoadProperty(CalibrationPeakArrayProperty, CalibrationPeakArray.GetCalibrationPeakArray(br));
            LoadProperty(LabCalibArrayProperty, LabCalibArray.GetLabCalibArray(br));
            LoadProperty(SimdisCalibArrayProperty, SimdisCalibArray.GetSimdisCalibArray(br));

            // Marks the loaded object as old, so data read from a stream is not treated as new.
            MarkOld();
        }

        /// <summary>
        /// Only used through NewCalibrationMethod. Properties stay unset until their getters create
        /// them.
        /// </summary>
        private CalibrationMethod()
        {
            MarkAsChild();
        }
        #endregion
    }
}
