namespace Siemens.MelveTra.GC.GcModel
{
    using System;
    using System.Data;
    using System.Linq;
    
    using System.Xml.Linq;
    using System.IO;
    using Siemens.MelveTra.GC.GcModel.ObjectBase;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Csla.Validation;
    using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;

    [Serializable()]
    public class D86ExxonCutArray : SimDisCutListBase<D86ExxonCutArray, D86ExxonCut>
    {
        #region constructor and reset
        private D86ExxonTempArray _d86ExxonTempArray;
        private D86ExxonCorrArray _d86ExxonCorrArray;

        internal void Reset()
        {
            this.ClearWithoutUndo();
            _d86ExxonTempArray = null;
            _d86ExxonCorrArray = null;
        }
        #endregion

        /// <summary>
        /// The first four cuts and cut 14 get fixed averages, and their automatic calculation is
        /// turned off so FillAvgTemp will not overwrite them.
        /// </summary>
        internal void SetAvgTemp()
        {
            D86ExxonCut pCut = null;
            if (Count > 0)
            {
                pCut = this[0];
                pCut.IsCalcAvgTemp = false;
                pCut.AvgTemp = -11.7;
            }
            if (Count > 1)
            {
                pCut = this[1];
                pCut.IsCalcAvgTemp = false;
                pCut.AvgTemp = -0.6;
            }
            if (Count > 2)
            {
                pCut = this[2];
                pCut.IsCalcAvgTemp = false;
                pCut.AvgTemp = 27.8;
            }
            if (Count > 3)
            {
                pCut = this[3];
                pCut.IsCalcAvgTemp = false;
                pCut.AvgTemp = 36.1;
            }
            // Cut 14 is set only when the list holds at least 15 cuts.
            if (Count > 14   )
            {
                pCut = this[14];
                pCut.IsCalcAvgTemp = false;
                pCut.AvgTemp = 236.1;
            }
        }

        #region SetLink
        /// <summary>
        /// Link this cut array to the corresponding temprature and correction arrays
        /// </summary>
        /// <param name="tempArray">The temprature array.</param>
        /// <param name="corrArray">The correction array.</param>
        internal void SetLink(D86ExxonTempArray tempArray, D86ExxonCorrArray corrArray)
        {
            _d86ExxonTempArray = tempArray;
            _d86ExxonCorrArray = corrArray;
        }
        #endregion SetLink

        /// <summary>
        /// Inserts a new cut into the specified index.
        /// </summary>
        /// <param name="index">The position to insert the new cut.</param>
        /// <returns>new D86 Exxon cut object.</returns>
        public D86ExxonCut Insert(int index)
        {
            // The new ID is one above the highest ID used, so it is never a duplicate of an
            // existing cut.
            int newID = this.HighestIdUsed + 1;
            // Rule: the first cut of the empty list always spans the full temprature range
            double fromTemp = Constants.RT_NONE;
            double toTemp = Constants.RT_MAX;

            if (this.Count > 0)
            {
                if (index < this.Count)
                {   
                    D86ExxonCut nextCut = this[index];
                    if (index == 0)
                    {
                        // Rule for first cut: When inserting before the first one, the current first's FromTemp will be set to its ToTemp
                        nextCut.FromTemp = nextCut.ToTemp;
                    }
                    else if (index > 0)
                    {
                        // Rule: cut FromTemp must be "ToTemp" of a previous cut.
                        fromTemp = this[index - 1].ToTemp;
                    }
                    // The new cut ends where the cut that follows it begins.
                    toTemp = nextCut.FromTemp;
                }
                else
                {
                    // Rule: last one ToTemp must be MaxTemp
                    D86ExxonCut prevCut = this[this.Count - 1];
                    // When appending, the new cut starts one degree above the last cut's FromTemp;
                    // for example, 200 gives 201. The previous last cut is then shortened to end
                    // there, and the new cut's ToTemp stays RT_MAX.
                    fromTemp = this[this.Count - 1].FromTemp + 1;
                    prevCut.ToTemp = fromTemp;
                }
            }

            D86ExxonCut cut = D86ExxonCut.NewD86ExxonCut(newID, fromTemp, toTemp);
            // Calls the base list's two-argument Insert, not this overload.
            this.Insert(index, cut);
            return cut;
        }

        #region EZChrom_Binary read write implementation
        internal void WriteBinary(BinaryWriter bw)
        {
            // Write push object
            EZChromBinaryUtilities.WriteString(bw, "[CD86ExxonCutArray]");

            uint ObjectVersion = 1;
            bw.Write(ObjectVersion);

            bw.Write(this.Count);
            foreach (D86ExxonCut cut in this)
                cut.WriteBinary(bw);
        }
        #endregion

        #region EZChrom XML read write implementation
        internal void WriteXml(XElement parent)
        {
            // Write push object
            uint ObjectVersion = 1;
            XElement xetop = new XElement("D86ExxonCutArray",
                 new XAttribute("ObjectVersion", ObjectVersion),
                 new XAttribute("Size", this.Count));

            foreach (D86ExxonCut cut in this)
                cut.WriteXml(xetop);

            parent.Add(xetop);
        }
        #endregion

        #region static factory methods
        /// <summary>
        /// static factory for creation of a new ExxonCut array
        /// </summary>
        internal static D86ExxonCutArray NewD86ExxonCutArray()
        {
            return new D86ExxonCutArray();
        }

        /// <summary>
        /// static factory for retreiving data from a binary reader
        /// </summary>
        internal static D86ExxonCutArray GetD86ExxonCutArray(BinaryReader br)
        {
            return new D86ExxonCutArray(br);
        }
        #endregion
        
        #region constructor
        /// <summary>
        /// Constructor for retreiving data from a binary reader
        /// </summary>
        private D86ExxonCutArray(BinaryReader br)
        {
            this.MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32();


            if (version != 1)
            {
                throw new Exception("Invalid D86ExxonCutArray object version.");
            }

            // A cut list is written as its count followed by its cut records, in the same order as
            // WriteBinary.
            int cnt = br.ReadInt32();
            for (int i = 0; i < cnt; i++)
                this.Add(D86ExxonCut.GetD86ExxonCut(br));
        }
        #endregion

        private D86ExxonCutArray()
        {
            this.MarkAsChild();
        }
    }
}
