using System;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;
using Csla;
using Csla.Validation;
using System.IO;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// A class that defines one Exxon fraction simulated distillation boiling point.
    /// </summary>
    [Serializable]
    public class D86ExxonTemp : SimDisObjectBase<D86ExxonTemp>
    {
        #region Changeable properties.

        /// <summary>
        /// Gets or sets a <see cref="double"/> defining the boiling point of this object.
        /// </summary>
        public Double BoilingPoint
        {
            get { return GetProperty<double>(BoilingPointProperty); }
            set { SetProperty<double>(BoilingPointProperty, value); }
        }

        private static PropertyInfo<Double> BoilingPointProperty = RegisterProperty<Double>(new PropertyInfo<Double>("BoilingPoint", "BoilingPoint", 0.0));

        #endregion Changeable properties.

        #region Writing and reading and business rules

        /// <summary>
        /// A part of the serialization process for native SimDis_ChromSetup binary files.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw)
        {
            // Section header.
            EZChromBinaryUtilities.WriteString(bw, "[CD86ExxonTemp]");
            // The binary section version is fixed at 1 and must match the check in the reading
            // constructor, which rejects any other value.
            uint oVersion = 1;
            // Fields follow in a fixed order of enabled flag, ID and boiling point, which the
            // binary reading constructor reads back in the same order; reordering breaks existing
            // files.
            bw.Write(oVersion);

            // Properties.
            bw.Write(Enabled ? 1 : 0);
            bw.Write(ID);
            bw.Write(BoilingPoint);
        }

        /// <summary>
        /// A part of the serialization process for SimDis_ChromSetup XML files.
        /// </summary>
        internal void WriteXml(XElement parent)
        {
            // The XML version attribute is written as 1, matching the binary section version.
            uint oVersion = 1;
            XElement xml =
                 new XElement("D86ExxonTemp",
                     new XAttribute("ObjectVersion", oVersion),
                     new XAttribute("Enabled", Enabled),
                     new XAttribute("ID", ID),
                     new XAttribute("BoilingPoint", BoilingPoint)
                     );
            parent.Add(xml);
        }

        /// <summary>
        /// Called when the object or list this belongs to is being validated.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // IDs must not repeat; the rule is tied to the ID property so a duplicate ID marks
            // this object invalid.
            base.ValidationRules.AddRule<D86ExxonTemp>(NoIdDuplicates<D86ExxonTemp>, IDProperty);
        }
        #endregion Writing and reading and business rules

        #region Factory Methods

        /// <summary>
        /// New constructor for an empty <see cref="D86ExxonTemp"/> object.
        /// </summary>
        /// <returns>A <see cref="D86ExxonTemp"/> object.</returns>
        internal static D86ExxonTemp NewD86ExxonTemp()
        {
            // An empty point has ID 0 and boiling point 0.0.
            return new D86ExxonTemp(0, 0.0);
        }

        /// <summary>
        /// A constructor for a new <see cref="D86ExxonTemp"/> object.
        /// </summary>
        /// <param name="id">An <see cref="Int32"/> containing the ID of the new <see cref="D86ExxonTemp"/> object.</param>
        /// <param name="boilingPoint">A <see cref="Double"/> containing the boiling point of the new <see cref="D86ExxonTemp"/> object.</param>
        /// <returns>A <see cref="D86ExxonTemp"/> object.</returns>
        internal static D86ExxonTemp NewD86ExxonTemp(Int32 id, Double boilingPoint)
        {
            return new D86ExxonTemp(id,boilingPoint);
        }

        /// <summary>
        /// Create an existing <see cref="D86ExxonTemp"/> element using the passed <see cref="BinaryReader"/> pointing to a chrom setup file.
        /// </summary>
        /// <param name="br">A <see cref="BinaryReader"/> containing a <see cref="D86ExxonTemp"/> element</param>
        /// <returns>A <see cref="D86ExxonTemp"/> object.</returns>
        internal static D86ExxonTemp GetD86ExxonTemp(BinaryReader br)
        {
            return new D86ExxonTemp(br);
        }

        #endregion Factory Methods

        #region Constructors

        /// <summary>
        /// A <see cref="D86ExxonTemp"/> constructor that reads the object from a binary chrom setup file.
        /// </summary>
        private D86ExxonTemp(BinaryReader br)
        {
            // Objects are always created as children so the owning list controls their saving and
            // lifetime.
            MarkAsChild();

            // The section header string is read only to advance the stream and is not checked.
            EZChromBinaryUtilities.ReadString(br);
            uint oVersion = br.ReadUInt32();

            // Any version other than 1 stops loading with an exception, leaving the stream partly
            // read.
            if (oVersion != 1)
                throw new Exception("Invalid D86ExxonTemp object version.");

            LoadProperty(EnabledProperty, br.ReadInt32() > 0 ? true : false);
            LoadProperty(IDProperty, br.ReadInt32());
            LoadProperty(BoilingPointProperty, br.ReadDouble());

            // Marked old so a point loaded from file is not treated as new.
            MarkOld();
        }

        /// <summary>
        /// A simple <see cref="D86ExxonTemp"/> constructor used with an ID and a boiling point.
        /// </summary>
        private D86ExxonTemp(Int32 id ,Double boilingPoint)
        {
            // Enabled is not set here and keeps its registered default.
            MarkAsChild();
            LoadProperty(IDProperty, id);
            LoadProperty(BoilingPointProperty, boilingPoint);
        }

        /// <summary>
        /// An <see cref="D86ExxonTemp"/> deserialization constructor used by the automatic serialization in Netting.
        /// </summary>
        public D86ExxonTemp()
        {
            MarkAsChild();
        }

        #endregion Constructors
    }
}
