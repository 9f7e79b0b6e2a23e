/*
 * Holds one volume cut (enabled flag, ID, from and to temperatures) and moves it to and from
 * storage. It writes a binary record and an XML element, and a private constructor reads the
 * binary record back field by field in the same order. Validation flags duplicate IDs and checks
 * the two temperatures against each other. The factory methods build child objects for the owning
 * list.
 */
using System;
using System.ComponentModel;
using Csla.Validation;
using System.Xml.Linq;
using System.IO;
using Csla;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Container class for a volume cut definition.
    /// </summary>
    [Serializable]
    public class ResultSetupVol : SimDisObjectBase.SimDisCutBase<ResultSetupVol>
    {
        #region Persistence

        /// <summary>
        /// Write the object out to a binary stream.
        /// </summary>
        /// <param name="bw">The binary stream.</param>
        internal void WriteBinary(BinaryWriter bw)
        {
            // The tag, version and field order here must match the binary constructor below, which
            // reads them back in this exact sequence.
            EZChromBinaryUtilities.WriteString(bw, "[CResultSetupVol]");
            //Write the row object version number.
            uint objVersion = 1;
            // The reader accepts only version 1 and throws on anything else, so changing this
            // value also needs a reader change.
            bw.Write(objVersion);
            //Write the property data
            bw.Write((Enabled) ? 1 : 0);
            bw.Write(ID);
            bw.Write(FromTemp);
            bw.Write(ToTemp);
        }

        internal void WriteXml(XElement parent)
        {
            //Write the row object version number.
            uint objVersion = 1;
            // Carries the same fields as the binary record, but Enabled is written as a boolean
            // attribute rather than as 1 or 0.
            XElement result = new XElement("ResultSetupVol", new XAttribute("ObjectVersion", objVersion),
                new XAttribute("Enabled", Enabled),
                new XAttribute("ID", ID),
                new XAttribute("FromTemp", FromTemp),
                new XAttribute("ToTemp", ToTemp));
            parent.Add(result);
        }

        #endregion

        #region Validation Rules

        /// <summary>
        /// Add the validation rules for this object.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // The trailing numbers are rule priorities; the duplicate-ID check runs first.
            ValidationRules.AddRule<ResultSetupVol>(NoIdDuplicates<ResultSetupVol>, IDProperty, 0);
            ValidationRules.AddRule<ResultSetupVol>(FromTempLTToTemp<ResultSetupVol>, FromTempProperty, 1);
            ValidationRules.AddRule<ResultSetupVol>(FromTempLTToTemp<ResultSetupVol>, ToTempProperty, 2);

            // With the final true the dependency runs both ways, so editing either temperature
            // rechecks the other.
            ValidationRules.AddDependentProperty(FromTempProperty, ToTempProperty, true);
        }

        #endregion Validation Rules

        #region Factory Methods

        internal static ResultSetupVol NewResultSetupVol(int id, double fromTemp)
        {
            // This overload leaves ToTemp at 0.0.
            return new ResultSetupVol(id, fromTemp, 0.0);
        }

        internal static ResultSetupVol NewResultSetupVol(int id, double fromTemp, double toTemp)
        {
            return new ResultSetupVol(id, fromTemp, toTemp);
        }

        internal static ResultSetupVol GetResultSetupVol(BinaryReader br)
        {
            return new ResultSetupVol(br);
        }

        private ResultSetupVol(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);
            uint ver = br.ReadUInt32();
            if (ver != 1) throw new Exception("Invalid ResultSetupVol object version.");
            // Any positive stored integer loads as enabled; zero or a negative value loads as
            // disabled.
            LoadProperty<bool>(EnabledProperty, (br.ReadInt32() > 0) ? true : false);
            LoadProperty<int>(IDProperty, br.ReadInt32());
            LoadProperty<double>(FromTempProperty, br.ReadDouble());
            LoadProperty<double>(ToTempProperty, br.ReadDouble());
            
            // Marks the loaded cut as existing data rather than a new object.
            MarkOld();
        }

        private ResultSetupVol(int id, double fromTemp, double toTemp)
        {
            MarkAsChild();
            // LoadProperty sets the values without running the validation rules during
            // construction.
            LoadProperty<int>(IDProperty, id);
            LoadProperty<double>(FromTempProperty, fromTemp);
            LoadProperty<double>(ToTempProperty, toTemp);
        }

        public ResultSetupVol()
        { MarkAsChild(); }

        #endregion
    }
}
