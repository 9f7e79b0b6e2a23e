/*
 * Represents one Reid vapor pressure temperature cut as a CSLA child object, holding an enabled
 * flag, an ID, a from/to temperature pair and average-temperature settings through SimDisCutBase.
 * Cuts are made by the NewReidVaporCut factories or read back from a binary stream, and written
 * out by WriteBinary or WriteXml. The private BinaryReader constructor reads fields in the exact
 * order WriteBinary writes them, so the two must change together. Validation ties FromTemp and
 * ToTemp so that editing either end rechecks both.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla;
using Csla.Core;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class ReidVaporCut : SimDisCutBase<ReidVaporCut>
    {
        internal void WriteBinary(BinaryWriter bw)
        {
            // The tag string is read back and discarded by the BinaryReader constructor; only its
            // position in the stream matters.
            EZChromBinaryUtilities.WriteString(bw, "[CReidVaporCut]");

            // The reader accepts only version 1 and throws on any other value.
            uint objectVersion = 1;
            bw.Write(objectVersion);

            // Booleans go out as 32-bit integers 1 or 0; the reader treats any value above zero as
            // true.
            bw.Write(Enabled ? 1 : 0);
            bw.Write(ID);
            bw.Write(FromTemp);
            bw.Write(ToTemp);
            bw.Write(IsCalcAvgTemp ? 1 : 0);
            bw.Write(AvgTemp);
        }

        internal void WriteXml(XElement parent)
        {
            // Holds the same fields and version as the binary record, but as attributes; the
            // IsCalcAvgTemp value is written under the name CalcAvgTemp.
            uint objectVersion = 1;
            var xele =
                new XElement("ReidVaporCut",
                        new XAttribute("ObjectVersion", objectVersion),
                        new XAttribute("Enabled", Enabled),
                        new XAttribute("ID", ID),
                        new XAttribute("FromTemp", FromTemp),
                        new XAttribute("ToTemp", ToTemp),
                        new XAttribute("CalcAvgTemp", IsCalcAvgTemp),
                        new XAttribute("AvgTemp", AvgTemp)
                    );
            parent.Add(xele);
        }

        /// <summary>
        /// Order in which the two ends' rules run, as in ResultSetupVol.
        /// </summary>
        private enum RuleOrder
        {
            FromTemp = 1,
            ToTemp = 2
        }

        /// <summary>
        /// Adds the business rules for this object.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // The same rule is attached to both ends, each tagged with its RuleOrder value as the
            // rule priority.
            base.ValidationRules.AddRule<ReidVaporCut>(
                FromTempLTToTemp, FromTempProperty, (int) RuleOrder.FromTemp);
            base.ValidationRules.AddRule<ReidVaporCut>(
                FromTempLTToTemp, ToTempProperty, (int) RuleOrder.ToTemp);
            // Bidirectional dependency: a change to either FromTemp or ToTemp also reruns the
            // other's rules, so fixing the range from one end clears a broken rule left on the
            // other.
            base.ValidationRules.AddDependentProperty(FromTempProperty, ToTempProperty, true);
        }

        /// <summary>
        /// With no temperatures given, both ends start at 0.0.
        /// </summary>
        internal static ReidVaporCut NewReidVaporCut(int id)
        {
            return new ReidVaporCut(id, 0.0, 0.0);
        }

        internal static ReidVaporCut NewReidVaporCut(int id, double fromTemp)
        {
            return new ReidVaporCut(id, fromTemp, 0.0);
        }

        internal static ReidVaporCut NewReidVaporCut(int id, double fromTemp, double toTemp)
        {
            return new ReidVaporCut(id, fromTemp, toTemp);
        }

        internal static ReidVaporCut GetReidVaporCut(BinaryReader br)
        {
            return new ReidVaporCut(br);
        }

        /// <summary>
        /// Field order is tag, version, enabled, ID, from, to, calc-average flag, average
        /// temperature, matching WriteBinary.
        /// </summary>
        private ReidVaporCut(BinaryReader br)
        {
            MarkAsChild();

            EZChromBinaryUtilities.ReadString(br);

            var objectVersion = br.ReadUInt32();
            if (objectVersion != 1)
            {
                throw new Exception("Invalid ReidVaporCut object version.");
            }

            // LoadProperty stores values without running rules or dirty tracking, so reading a
            // file does not count as an edit.
            LoadProperty<bool>(SimDisCutBase<ReidVaporCut>.EnabledProperty, br.ReadInt32() > 0);
            LoadProperty<int>(SimDisCutBase<ReidVaporCut>.IDProperty, br.ReadInt32());
            LoadProperty<double>(SimDisCutBase<ReidVaporCut>.FromTempProperty, br.ReadDouble());
            LoadProperty<double>(SimDisCutBase<ReidVaporCut>.ToTempProperty, br.ReadDouble());
            LoadProperty<bool>(SimDisCutBase<ReidVaporCut>.CalcAvgTempProperty, br.ReadInt32() > 0);
            LoadProperty<double>(SimDisCutBase<ReidVaporCut>.AvgTempProperty, br.ReadDouble());

            // Marks the cut as existing and unchanged, since it came from stored data rather than
            // from user input.
            this.MarkOld();
        }

        /// <summary>
        /// Only the ID and the two temperatures are set; the remaining properties keep their
        /// registered defaults.
        /// </summary>
        private ReidVaporCut(int id, double fromTemp, double toTemp)
        {
            MarkAsChild();

            LoadProperty<int>(SimDisCutBase<ReidVaporCut>.IDProperty, id);
            LoadProperty<double>(SimDisCutBase<ReidVaporCut>.FromTempProperty, fromTemp);
            LoadProperty<double>(SimDisCutBase<ReidVaporCut>.ToTempProperty, toTemp);
        }

        public ReidVaporCut()
        {
            MarkAsChild();
        }
    }
}
