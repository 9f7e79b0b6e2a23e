/*
 * Holds a RepUse mode, an average weight, two unit strings and a list of CalibLevel entries, and
 * moves them to and from the EZChrom binary stream and an XML tree. Both writers pick a format
 * version from the caller's database version, while the binary constructor reads back using the
 * version stored in the stream, so that number alone decides whether the average weight is a float
 * or a double. CopyTo pushes only differing values into another instance and then hands the levels
 * to the list's own CopyTo. MarkAllClean resets the level list before this object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Instances come only from the internal factories, and both of them call MarkAsChild, so CSLA
    /// treats the object as part of a parent rather than as a root that is saved on its own.
    /// </summary>
    [Serializable()]
    public class CalibData : GcBusinessBase<CalibData>
    {
        #region Properties

        private static PropertyInfo<Common.RepUseType> RepUseProperty = RegisterProperty<Common.RepUseType>(new PropertyInfo<Common.RepUseType>("RepUse", "RepUse", Common.RepUseType.eReplace));
        public Common.RepUseType RepUse
        {
            get { return GetProperty(RepUseProperty); }
            set { SetProperty(RepUseProperty, value); }
        }

        private static PropertyInfo<double> AvgWeightProperty = RegisterProperty<double>(new PropertyInfo<double>("AvgWeight", "AvgWeight", 0.0));
        public double AvgWeight
        {
            get { return GetProperty(AvgWeightProperty); }
            set { SetProperty(AvgWeightProperty, value); }
        }

        private static PropertyInfo<string> KnownUnitsProperty = RegisterProperty<string>(new PropertyInfo<string>("KnownUnits", "KnownUnits", string.Empty));
        public string KnownUnits
        {
            get { return GetProperty(KnownUnitsProperty); }
            set { SetProperty(KnownUnitsProperty, value); }
        }

        private static PropertyInfo<string> MeasUnitsProperty = RegisterProperty<string>(new PropertyInfo<string>("MeasUnits", "MeasUnits", string.Empty));
        public string MeasUnits
        {
            get { return GetProperty(MeasUnitsProperty); }
            set { SetProperty(MeasUnitsProperty, value); }
        }

        /// <summary>
        /// Registered with a null default; the getter below replaces that with an empty list on
        /// first access.
        /// </summary>
        private static PropertyInfo<CalibLevelList> CalibLevelListProperty = RegisterProperty<CalibLevelList>(new PropertyInfo<CalibLevelList>("CalibLevelList", "CalibLevelList", null));
        public CalibLevelList CalibLevelList
        {
            get
            {
                // A field that was never loaded or holds null is filled through LoadProperty, so
                // the first read does not mark the object changed and callers never get null.
                if (!FieldExistsAndIsNotNull(CalibLevelListProperty))
                    LoadProperty(CalibLevelListProperty, CalibLevelList.NewCalibLevelList());
                return GetProperty(CalibLevelListProperty);
            }
        }

        #endregion

        #region EZChromFormat Output

        public void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CCalibData]");
            // Version 1 covers database versions from 1.0 through 3.2 inclusive, as judged by
            // FloatCompare, and version 2 covers the rest; for example 3.0 gives 1, while 3.5 or
            // 0.5 give 2.
            uint writeVersion = 2;
            if (dbVersion.FloatCompare(1.0f) >= 0 && dbVersion.FloatCompare(3.2f) <= 0)
                writeVersion = 1;
            // The version follows the marker string, which is the order the binary constructor
            // reads them back.
            bw.Write(writeVersion);
            bw.Write((int)RepUse);
            // Version 1 stores the weight as a 4-byte float, dropping double precision, and
            // version 2 stores the full 8-byte double.
            if (writeVersion == 1)
                bw.Write((float)AvgWeight);
            else
                bw.Write(AvgWeight);
            EZChromBinaryUtilities.WriteString(bw, KnownUnits);
            EZChromBinaryUtilities.WriteString(bw, MeasUnits);
            // The level count goes before the levels so the reader knows how many CalibLevel
            // records to parse; each level gets the same dbVersion to choose its own layout.
            bw.Write(CalibLevelList.Count);
            foreach (CalibLevel calLevel in CalibLevelList)
                calLevel.WriteBinary(bw, dbVersion);
        }

        #endregion

        #region .Net File Save Utils

        public void WriteXml(XElement parent, float dbVersion)
        {
            uint writeVersion = 2;
            if (dbVersion.FloatCompare(1.0f) >= 0 && dbVersion.FloatCompare(3.2f) <= 0)
                writeVersion = 1;
            // Both arms of the conditional have type double, so in version 1 AvgWeight is rounded
            // to float precision and then written as a double; the level elements are added after
            // the attributes.
            XElement cd = new XElement("CalibData",
                new XAttribute("ObjectVersion", writeVersion),
                new XAttribute("RepUse", RepUse),
                new XAttribute("AvgWeight", writeVersion == 1 ? (float)AvgWeight : AvgWeight),
                new XAttribute("KnownUnits", KnownUnits),
                new XAttribute("MeasUnits", MeasUnits),
                new XAttribute("NumLevels", CalibLevelList.Count));
            foreach (CalibLevel calLevel in CalibLevelList)
                calLevel.WriteXml(cd, dbVersion);
            parent.Add(cd);
        }

        #endregion

        #region Object Utils

        /// <summary>
        /// Each scalar is assigned only when it differs, with AvgWeight compared through
        /// MathEx.DoubleCompare, so the destination's setters run only for real changes.
        /// </summary>
        public void CopyTo(CalibData dest)
        {
            if (this.RepUse != dest.RepUse)
                dest.RepUse = this.RepUse;
            if (MathEx.DoubleCompare(this.AvgWeight, dest.AvgWeight) != 0)
                dest.AvgWeight = this.AvgWeight;
            if (this.KnownUnits != dest.KnownUnits)
                dest.KnownUnits = this.KnownUnits;
            if (this.MeasUnits != dest.MeasUnits)
                dest.MeasUnits = this.MeasUnits;
            this.CalibLevelList.CopyTo(dest.CalibLevelList);
        }

        /// <summary>
        /// Children are cleaned first, and then MarkOld flags this object as neither new nor dirty.
        /// </summary>
        public override void MarkAllClean()
        {
            this.CalibLevelList.MarkAllClean();
            MarkOld();
        }

        #endregion

        #region .Net Factory Methods

        internal static CalibData NewCalibData()
        {
            return new CalibData();
        }

        internal static CalibData GetCalibData(BinaryReader br)
        {
            return new CalibData(br);
        }

        #endregion

        #region .Net Data Access

        /// <summary>
        /// Reads the fields in exactly the order WriteBinary writes them; the leading marker string
        /// is read and discarded without being checked.
        /// </summary>
        private CalibData(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br); // [CCalibData]
            var objectVer = br.ReadUInt32();
            // The cast accepts any int read from the stream as a RepUseType value.
            LoadProperty(RepUseProperty, (Common.RepUseType)br.ReadInt32());
            double temp = 0;
            if (objectVer == 1)
                temp = br.ReadSingle();
            else
                temp = br.ReadDouble();
            LoadProperty(AvgWeightProperty, temp);
            LoadProperty(KnownUnitsProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty(MeasUnitsProperty, EZChromBinaryUtilities.ReadString(br));
            int numLevels = br.ReadInt32();
            // No list is loaded before this loop; the CalibLevelList getter creates the empty list
            // on its first call.
            for (int i=0; i < numLevels; i++)
                this.CalibLevelList.Add(CalibLevel.GetCalibLevel(br));
            // MarkOld leaves the freshly read object flagged as existing and unchanged.
            MarkOld();
        }

        #endregion

        #region .Net Constructor

        /// <summary>
        /// RepUse, AvgWeight and the unit strings keep their registered defaults (eReplace, 0.0 and
        /// empty); only the level list is loaded here.
        /// </summary>
        private CalibData()
        {
            MarkAsChild();
            LoadProperty(CalibLevelListProperty, CalibLevelList.NewCalibLevelList());
        }

        #endregion
    }
}
