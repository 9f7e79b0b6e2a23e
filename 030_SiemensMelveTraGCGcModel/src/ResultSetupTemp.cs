/*
 * A temperature entry pairs an ID and an enabled flag with a PercentOff value. It follows the same
 * pattern as the cut entries: a binary form with header, version, enabled int, ID and PercentOff,
 * and an XML element with matching attributes. A binary constructor reads the values back in that
 * order. Validation rejects duplicate IDs and any PercentOff that is not strictly between 0 and
 * 100. Every construction path marks the entry as a child of its list.
 */
using System;
using System.IO;
using Csla;
using Csla.Validation;
using System.Xml.Linq;
using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Used internally by ResultSetupTempArray. <br/>
    /// ResultSetupTemp class is used internally by the ResultSetupTempArray class to implement a list of determinations for a temperature at which a percentage of a sample has been distilled off (D86 "boiling point").
    /// </summary>
    [Serializable]
    public class ResultSetupTemp : SimDisObjectBase.SimDisObjectBase<ResultSetupTemp>
    {
        #region Property Definitions
        /// <summary>
        /// The default is 0.0, which the range rule rejects, so a new entry is invalid until a
        /// value is set.
        /// </summary>
        private static PropertyInfo<double> PercentOffProperty = RegisterProperty<double>(new PropertyInfo<double>("PercentOff", "PercentOff", 0.0));
        #endregion

        #region Business Properties

        public double PercentOff
        {
            get { return GetProperty(PercentOffProperty); }
            set { SetProperty(PercentOffProperty, value); }
        }
        #endregion

        #region Binary Serialization
        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CResultSetupTemp]");
            uint obj_version = 1;
            bw.Write(obj_version);

            bw.Write(Enabled ? 1 : 0);
            bw.Write(ID);
            bw.Write(PercentOff);
        }

        #endregion

        #region Xml Serialization
        internal void WriteXml(XElement parent)
        {
            uint obj_version = 1;
            XElement rstElement = new XElement("ResultSetupTemp",
                new XAttribute("ObjectVersion", obj_version),
                new XAttribute("Enabled", Enabled),
                new XAttribute("ID", ID),
                new XAttribute("PercentOff", PercentOff)
                );
            parent.Add(rstElement);
        }
        #endregion

        #region Business Methods and Rules

        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(NoIdDuplicates, IDProperty);
            ValidationRules.AddRule(PercentOffZeroToHundred, PercentOffProperty);
        }

        private static bool PercentOffZeroToHundred(ResultSetupTemp rst, RuleArgs e)
        {
            // Both ends are exclusive and compared through MathEx.DoubleCompare: 0 and 100 fail,
            // while 50 passes.
            bool ok = (Utils.MathEx.DoubleCompare(rst.ReadProperty(PercentOffProperty), 0.0) > 0 && Utils.MathEx.DoubleCompare(rst.ReadProperty(PercentOffProperty), 100.0) < 0);
            if (!ok)
                e.Description = "Percent off value must be greater than 0 and less than 100.";
            return ok;
        }

        /// <summary>
        /// Creates a new ResultSetupTemp with ID and PercentOff = 0.
        /// </summary>
        /// <returns>A new ResultSetupTemp</returns>
        internal static ResultSetupTemp NewResultSetupTemp(int id)
        {
            // With PercentOff at 0.0, the entry breaks PercentOffZeroToHundred until a value
            // between 0 and 100 is set.
            return new ResultSetupTemp(id, 0.0);
        }

        internal static ResultSetupTemp NewResultSetupTemp(int id, double percentOff)
        {
            return new ResultSetupTemp(id, percentOff);
        }

        #endregion

        #region Data Access

        /// <param name="br">Binary Reader</param>
        /// <returns>ResultSetupTemp</returns>
        internal static ResultSetupTemp GetResultSetupTemp(BinaryReader br)
        {
            return new ResultSetupTemp(br);
        }

        private ResultSetupTemp(BinaryReader br)
        {
            MarkAsChild();
            string obj_name = EZChromBinaryUtilities.ReadString(br);
            uint obj_version = br.ReadUInt32();
            if (obj_version != 1)
                throw new Exception("Invalid ResultSetupTemp object version.");

            // Any positive int reads as enabled, matching the 1 or 0 that WriteBinary writes.
            LoadProperty(EnabledProperty, br.ReadInt32() > 0);
            LoadProperty(IDProperty, br.ReadInt32());
            LoadProperty(PercentOffProperty, br.ReadDouble());
            // MarkOld leaves the freshly read entry flagged as existing and unchanged.
            MarkOld();
        }

        #endregion

        #region Factory Methods
        /// <summary>
        /// This is used by both factory methods. It leaves Enabled at its default and does not call
        /// MarkOld, so the entry stays new.
        /// </summary>
        private ResultSetupTemp(int id, double percentOff)
        {
            MarkAsChild();
            LoadProperty(IDProperty, id);
            LoadProperty(PercentOffProperty, percentOff);
        }

        public ResultSetupTemp()
        {
            MarkAsChild();
        }

        #endregion
    }
}
