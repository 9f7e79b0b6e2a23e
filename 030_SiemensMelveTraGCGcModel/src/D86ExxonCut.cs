/*
 * Represents one D86 Exxon temperature cut with an enabled flag, an ID and a From/To temperature
 * range, and stores it in binary or XML. Validation requires FromTemp to be below ToTemp, and the
 * binary reading constructor mirrors WriteBinary field for field.
 */
namespace Siemens.MelveTra.GC.GcModel
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using System.IO;
    using SimDisObjectBase;

    [Serializable()]
    public class D86ExxonCut : SimDisCutBase<D86ExxonCut>
    {
        /// <summary>
        /// Binary layout: tag string, uint version 1, int enabled flag (1 or 0), int ID, double
        /// FromTemp, double ToTemp; the reading constructor consumes them in this order, so the two
        /// must change together.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw)
        {
            // Write push object
            EZChromBinaryUtilities.WriteString(bw, "[CD86ExxonCut]");

            uint ObjectVersion = 1;
            bw.Write(ObjectVersion);
            bw.Write(Enabled ? 1 : 0);
            bw.Write(ID);
            bw.Write(FromTemp);
            bw.Write(ToTemp);
        }

        /// <summary>
        /// XML carries the same fields as attributes on one element; AvgTemp and the average flag
        /// are written in neither format.
        /// </summary>
        internal void WriteXml(XElement parent)
        {
            // Write push object
            uint ObjectVersion = 1;
            XElement xetop = new XElement("D86ExxonCut",
                 new XAttribute("ObjectVersion", ObjectVersion),
                 new XAttribute("Enabled", this.Enabled),
                 new XAttribute("ID", this.ID),
                 new XAttribute("FromTemp", this.FromTemp),
                 new XAttribute("ToTemp", this.ToTemp));

            parent.Add(xetop);
        }

        #region Methods
        /// <summary>
        /// Add business rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // The same rule is attached to both temperatures, with priorities 0 and 1, so an
            // invalid range is reported on whichever property is edited.
            ValidationRules.AddRule<D86ExxonCut>(FromTempLTToTemp<D86ExxonCut>, FromTempProperty, 0);
            ValidationRules.AddRule<D86ExxonCut>(FromTempLTToTemp<D86ExxonCut>, ToTempProperty, 1);

            // Changing either temperature also rechecks the rule on the other, since the
            // dependency is registered in both directions.
            ValidationRules.AddDependentProperty(FromTempProperty, ToTempProperty, true);
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// static factory for creation of a new ExxonCut object
        /// </summary>
        internal static D86ExxonCut NewD86ExxonCut(int id, double fromTemp)
        {
            // ToTemp starts at 0 in this overload.
            return new D86ExxonCut(id, fromTemp, 0);
        }

        internal static D86ExxonCut NewD86ExxonCut(int id, double fromTemp, double toTemp)
        {
            return new D86ExxonCut(id, fromTemp, toTemp);
        }

        /// <summary>
        /// Static factory for retrieving data
        /// </summary>
        internal static D86ExxonCut GetD86ExxonCut(BinaryReader br)
        {
            return new D86ExxonCut(br);
        }
        #endregion
        #region constructor
        /// <summary>
        /// Constructor for retreiving data from a binary reader
        /// </summary>
        private D86ExxonCut(BinaryReader br)
        {
            this.MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32();


            if (version != 1)
            {
                throw new Exception("Invalid D86ExxonCut object version.");
            }
            // Any positive stored flag is read as enabled.
            this.LoadProperty<bool>(EnabledProperty, br.ReadInt32() > 0 ? true : false);
            this.LoadProperty<int>(IDProperty, br.ReadInt32());
            this.LoadProperty<double>(FromTempProperty, br.ReadDouble());
            this.LoadProperty<double>(ToTempProperty, br.ReadDouble());

            // Objects loaded from a stream are marked old, so they are not treated as new.
            MarkOld();
        }

        /// <summary>
        /// Constructor for specific id and temprature values
        /// </summary>
        private D86ExxonCut(int id, double fromTemp, double toTemp)
        {
            this.MarkAsChild();
            this.LoadProperty<int>(IDProperty, id);
            this.LoadProperty<double>(FromTempProperty, fromTemp);
            this.LoadProperty<double>(ToTempProperty, toTemp);
        }

        /// <summary>
        /// This parameterless constructor satisfies the new() constraint that SimDisCutListBase
        /// places on its item type.
        /// </summary>
        public D86ExxonCut()
        {
            this.MarkAsChild();
        }
        #endregion
    }
}
