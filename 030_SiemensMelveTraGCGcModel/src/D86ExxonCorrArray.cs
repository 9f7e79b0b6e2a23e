/*
 * Keeps the list of D86 Exxon correction entries, one per cut, each holding coefficients that pair
 * with temperature entries. SetLink ties the list to a temperature array and a cut array and sets
 * back references on both arrays and on every entry. It keeps those links only if row counts and
 * position-by-position IDs agree. WriteBinary and WriteXml emit a tag or element, version 1 and
 * the count before each entry, and the reading constructor expects that same binary order.
 */
namespace Siemens.MelveTra.GC.GcModel
{
    using System;
    using System.Linq;
    
    using System.Xml.Linq;
    using System.IO;
    using Siemens.MelveTra.GC.GcModel.ObjectBase;
    using Csla.Validation;
 
    [Serializable()]
    public class D86ExxonCorrArray : GcBusinessListBase<D86ExxonCorrArray, D86ExxonCorr>
    {
        #region constructor and reset
        /// <summary>
        /// Outside a SetLink call these two are either both null or both set, because every path
        /// that assigns them assigns or clears them together.
        /// </summary>
        private D86ExxonTempArray _d86ExxonTempArray;
        private D86ExxonCutArray _d86ExxonCutArray;

        /// <summary>
        /// Empties the list without recording undo state and drops both links; unlike SetLink(null,
        /// null), it does not tell the linked arrays to drop their references back to this list.
        /// </summary>
        internal void Reset()
        {
            this.ClearWithoutUndo();
            _d86ExxonTempArray = null;
            _d86ExxonCutArray = null;
        }
        #endregion

        #region Connect temprature and corr tables
        /// <summary>
        /// Set temprature and corrolation arrays, returns if links are compatiable.
        /// </summary>
        internal bool SetLink(D86ExxonTempArray tempArray, D86ExxonCutArray cutArray)
        {
            // A half link is not kept: if either array is missing, both are treated as null, so
            // the call becomes a full unlink.
            if (tempArray == null || cutArray == null)
            {
                tempArray = null;
                cutArray = null;
            }

            // Previously linked arrays are told to drop their references to this list before the
            // fields are overwritten.
            if (tempArray == null && _d86ExxonTempArray != null)
                _d86ExxonTempArray.SetLink(null);

            if (cutArray == null && _d86ExxonCutArray != null)
                _d86ExxonCutArray.SetLink(null, null);

            _d86ExxonTempArray = tempArray;
            _d86ExxonCutArray = cutArray;

            // Unlinking is reported as success.
            if (_d86ExxonTempArray == null || _d86ExxonCutArray == null)
                return true;

            // The cut array gets its references to the temperature array and to this list before
            // any checks run, so they have to be undone on failure.
            _d86ExxonCutArray.SetLink(tempArray, this);

            bool b = true;
            // Every correction row needs a cut at the same position.
            if (_d86ExxonCutArray.Count != this.Count)
                b = false;

            _d86ExxonTempArray.SetLink(this);

            for (int i = 0; i < this.Count; i++)
            {
                D86ExxonCorr r = this[i];
                if (r == null)
                {
                    b = false;
                    continue;
                }

                // Each correction's coefficients must pair one to one with the temperature
                // entries; after a mismatch the loop keeps going, so every entry is still visited
                // and assigned.
                if (r.D86ExxonCoeffArray.Count != _d86ExxonTempArray.Count)
                    b = false;

                for (int j = 0; j < r.D86ExxonCoeffArray.Count; j++)
                {
                    D86ExxonCoeff c = r.D86ExxonCoeffArray[j];
                    D86ExxonTemp t = j < _d86ExxonTempArray.Count ? _d86ExxonTempArray[j] : null;
                    if (t == null || c == null)
                    { b = false; continue; }
                    // IDs are compared by position, so coefficient j must carry the ID of
                    // temperature entry j.
                    if (t.ID != c.ID)
                        b = false;
                    c.D86ExxonTempArray = _d86ExxonTempArray;
                }

                D86ExxonCut ct = i < _d86ExxonCutArray.Count ? _d86ExxonCutArray[i] : null;
                if (ct == null)
                { b = false; continue; }
                // For example, corrections with IDs 1, 2, 3 checked against cuts with IDs 1, 2, 4
                // fail at the third row, and the link is undone below.
                if (ct.ID != r.ID)
                    b = false;
                r.D86ExxonCutArray = _d86ExxonCutArray;
            }

            // On any mismatch both arrays are unlinked and the fields cleared, so the caller gets
            // false with no array-level links; references set on coefficients and corrections
            // inside the loop stay as assigned.
            if (b == false)
            {
                _d86ExxonTempArray.SetLink(null);
                _d86ExxonCutArray.SetLink(null, null);

                _d86ExxonTempArray = null;
                _d86ExxonCutArray = null;
            }
            return b;
        }
        #endregion

        #region EZChrom_Binary read write implementation
        /// <summary>
        /// Layout: tag string, uint version 1, int count, then each correction's own block in list
        /// order; the reading constructor consumes exactly this sequence.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw)
        {
            // Write push object
            EZChromBinaryUtilities.WriteString(bw, "[CD86ExxonCorrArray]");

            uint ObjectVersion = 1;
            bw.Write(ObjectVersion);

            bw.Write(this.Count);
            foreach (D86ExxonCorr corr in this)
                corr.WriteBinary(bw);
        }
        #endregion

        #region EZChrom XML read write implementation
        /// <summary>
        /// Writes the same content as WriteBinary as one element with ObjectVersion and Size
        /// attributes and one child per correction.
        /// </summary>
        internal void WriteXml(XElement parent)
        {
            // Write push object
            uint ObjectVersion = 1;
            XElement xetop = new XElement("D86ExxonCorrArray",
                 new XAttribute("ObjectVersion", ObjectVersion),
                 new XAttribute("Size", this.Count));

            foreach (D86ExxonCorr corr in this)
                corr.WriteXml(xetop);

            parent.Add(xetop);
        }
        #endregion

        #region static factory methods
        /// <summary>
        /// static factory for creation of a new ExxonCorr array
        /// </summary>
        internal static D86ExxonCorrArray NewD86ExxonCorrArray()
        {
            return new D86ExxonCorrArray();
        }
        internal static D86ExxonCorrArray GetD86ExxonCorrArray(BinaryReader br)
        {
            return new D86ExxonCorrArray(br);
        }
        #endregion
        #region constructor
        /// <summary>
        /// Reads the block that WriteBinary writes; the tag is read and discarded, and any version
        /// other than 1 throws before any entry is read.
        /// </summary>
        private D86ExxonCorrArray(BinaryReader br)
        {
            this.MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32();


            if (version != 1)
            {
                throw new Exception("Invalid D86ExxonCorrArray object version.");
            }

            int cnt = br.ReadInt32();
            for (int i = 0; i < cnt; i++)
                this.Add(D86ExxonCorr.GetD86ExxonCorr(br));
        }

        private D86ExxonCorrArray()
        {
            this.MarkAsChild();
        }
        #endregion
    }
}
