namespace Siemens.MelveTra.GC.GcModel
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using System.IO;
    using Csla.Validation;
    using Siemens.MelveTra.GC.CommonUtilities;
    using ObjectBase;
    using SimDisObjectBase;

    /// <summary>
    /// Sim Dis Exxon Sim Dis Coefficient Array class.
    /// </summary>
    [Serializable()]
    public class D86ExxonCoeffArray : GcBusinessListBase<D86ExxonCoeffArray, D86ExxonCoeff>
    {
        #region EZChrom Read-Write files in binary format

        /// <summary>
        /// Write method.
        /// </summary>
        /// <param name="bw">The bw.</param>
        internal void WriteBinary(BinaryWriter bw)
        {
            // Write push object
            EZChromBinaryUtilities.WriteString(bw, "[CD86ExxonCoeffArray]");

            // The version is written right after the tag and must stay 1, because the binary
            // constructor rejects any other value.
            uint ObjectVersion = 1;
            bw.Write(ObjectVersion);

            // The count goes before the items so the reader knows how many coefficients to read
            // back; the order here must match the reader's order.
            bw.Write(this.Count);
            foreach (D86ExxonCoeff coeff in this)
                coeff.WriteBinary(bw);
        }
        #endregion EZChrom Read-Write to files in binary format

        #region EasyChrom read-write files in Xml format
        /// <summary>
        /// Write XML method.
        /// </summary>
        /// <param name="parent">The parent.</param>
        internal void WriteXml(XElement parent)
        {
            // Write push object
            uint ObjectVersion = 1;
            // The Size attribute repeats the item count written in the binary form; the XML holds
            // one child element per coefficient.
            XElement xetop = new XElement("D86ExxonCoeffArray",
                new XAttribute("ObjectVersion", ObjectVersion),
                new XAttribute("Size", this.Count));

            foreach (D86ExxonCoeff coeff in this)
                coeff.WriteXml(xetop);

            parent.Add(xetop);
        }
        #endregion EasyChrom read-write files in Xml format

        #region Factory Methods

        /// <summary>
        /// New D86 Exxon Coeff Array.
        /// </summary>
        /// <returns>D86ExxonCoeffArray in new state.</returns>
        internal static D86ExxonCoeffArray NewD86ExxonCoeffArray()
        {
            return new D86ExxonCoeffArray();
        }
        /// <summary>
        /// Get D86 Exxon Coeff Array.
        /// </summary>
        /// <param name="br">The binary reader.</param>
        /// <returns>D86ExxonCoeffArray</returns>
        internal static D86ExxonCoeffArray GetD86ExxonCoeffArray(BinaryReader br)
        {
            return new D86ExxonCoeffArray(br);
        }

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="D86ExxonCoeffArray"/> object.
        /// </summary>
        /// <param name="br">The binary reader.</param>
        private D86ExxonCoeffArray(BinaryReader br)
        {
            // Lists built by these constructors are marked as child lists, so they are saved
            // through their parent object and not on their own.
            this.MarkAsChild();
            // Skips the tag string written by WriteBinary; its text is not checked, only the
            // version after it.
            EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32();
            if (version != 1)
            {
                throw new Exception("Invalid D86ExxonCoeffArray object version.");
            }
            // An empty list is written with a count of zero, so this loop adds nothing for it.
            int cnt = br.ReadInt32();
            for (int i = 0; i < cnt; i++)
                this.Add(D86ExxonCoeff.GetD86ExxonCoeff(br));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="D86ExxonCoeffArray"/> object list.
        /// </summary>
        private D86ExxonCoeffArray()
        {
            this.MarkAsChild();
        }
        #endregion Constructor/Destructor
    
    }
}
