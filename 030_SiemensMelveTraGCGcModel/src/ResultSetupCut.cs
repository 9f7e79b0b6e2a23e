/*
 * Holds one cut entry: an enabled flag, an ID and a FromTemp–ToTemp range. The entry can be
 * written to a binary stream or an XML element, and read back from the binary form. The binary
 * reader consumes fields in the order WriteBinary emits them: name tag, version 1, enabled as an
 * int, ID, FromTemp, ToTemp. Validation checks the ID for duplicates and the temperature pair
 * through FromTempLTToTemp. Every constructor marks the object as a child, so it lives inside its
 * owning list.
 */
using System;
using System.IO;
using Csla;
using Csla.Validation;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Used internally by ResultSetupCutArray. <br/>
    /// ResultSetupCut class is used internally by the ResultSetupCutArray class to implement a list of determinations for temperatures at which a proportion of the boiling range has been distilled off (D86 "cut point").
    /// </summary>
    [Serializable]
    public class ResultSetupCut : SimDisObjectBase.SimDisCutBase<ResultSetupCut>
    {
        #region Binary Serialization
        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CResultSetupCut]");
            uint obj_version = 1;
            bw.Write(obj_version);

            // Enabled is stored as a 32-bit int, 1 or 0, and the binary reader treats any positive
            // value as true.
            bw.Write(Enabled ? 1 : 0);
            bw.Write(ID);
            bw.Write(FromTemp);
            bw.Write(ToTemp);
        }
        #endregion

        #region Xml Serialization
        internal void WriteXml(XElement parent)
        {
            uint obj_version = 1;
            XElement rctElement = new XElement("ResultSetupCut",
                new XAttribute("ObjectVersion", obj_version),
                new XAttribute("Enabled", Enabled),
                new XAttribute("ID", ID),
                new XAttribute("FromTemp", FromTemp),
                new XAttribute("ToTemp", ToTemp)
                );
            parent.Add(rctElement);
        }
        #endregion

        #region Business Methods and Rules
        protected override void AddBusinessRules()
        {
            // The trailing numbers are rule priorities, so the duplicate-ID check runs ahead of
            // the two temperature-order checks.
            ValidationRules.AddRule(NoIdDuplicates, IDProperty, 0);
            ValidationRules.AddRule(FromTempLTToTemp, FromTempProperty, 1);
            ValidationRules.AddRule(FromTempLTToTemp, ToTempProperty,   2);
            // The dependency is bidirectional, so editing either temperature re-runs the rules on
            // the other and clears a broken rule on both ends together.
            ValidationRules.AddDependentProperty(FromTempProperty, ToTempProperty, true);
        }

        /// <param name="id"></param>
        /// <param name="fromTemp"></param>
        /// <returns>A new ResultSetupCut</returns>
        internal static ResultSetupCut NewResultSetupCut(int id, double fromTemp)
        {
            // ToTemp starts at 0.0 here, and ResultSetupMethod.Reset fills it afterwards through
            // FillToTemp before it re-checks rules.
            return new ResultSetupCut(id, fromTemp, 0.0);
        }

        internal static ResultSetupCut NewResultSetupCut(int id, double fromTemp, double toTemp)
        {
            return new ResultSetupCut(id, fromTemp, toTemp);
        }

        #endregion

        #region Data Access
        /// <param name="br">Binary Reader</param>
        /// <returns>ResultSetupCut</returns>
        internal static ResultSetupCut GetResultSetupCut(BinaryReader br)
        {
            return new ResultSetupCut(br);
        }

        private ResultSetupCut(BinaryReader br)
        {
            //Default values are used on construction.
            MarkAsChild();
            // The name tag is read and discarded, and only the version is compared.
            string obj_name = EZChromBinaryUtilities.ReadString(br);
            uint obj_version = br.ReadUInt32();
            if (obj_version != 1)
                throw new Exception("Invalid ResultSetupCut object version.");

            // LoadProperty sets the fields without running rules, and MarkOld then flags the
            // object as existing and unchanged.
            LoadProperty(EnabledProperty, br.ReadInt32() > 0);
            LoadProperty(IDProperty, br.ReadInt32());
            LoadProperty(FromTempProperty, br.ReadDouble());
            LoadProperty(ToTempProperty, br.ReadDouble());
            MarkOld();
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Unlike the binary constructor, this leaves Enabled at its default and does not call
        /// MarkOld, so the object stays new.
        /// </summary>
        private ResultSetupCut(int id, double fromTemp, double toTemp)
        {
            MarkAsChild();
            LoadProperty(IDProperty, id);
            LoadProperty(FromTempProperty, fromTemp);
            LoadProperty(ToTempProperty, toTemp);
        }

        public ResultSetupCut()
        {
            MarkAsChild();
        }

        #endregion
    }
}
