/*
 * Holds the ordered list of Reid vapor cuts and keeps neighbouring temperature ranges joined when
 * a cut is inserted. Insert derives the new cut's range from the cuts around the insertion point,
 * and SetAvgTemp pins fixed average temperatures at certain positions. The list is written as a
 * versioned binary record or XML element with a count followed by each cut, and the private
 * BinaryReader constructor rebuilds it in the same order.
 */
using Csla;
using Csla.Validation;
using System;
using System.IO;
using System.Xml.Linq;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class ReidVaporCutArray : SimDisCutListBase<ReidVaporCutArray, ReidVaporCut>
    {
        /// <summary>
        /// Pins fixed averages by position and turns off their calculation. Positions past the end
        /// are skipped: a 3-cut list only gets indices 0 to 2, index 27 needs at least 28 cuts, and
        /// indices 5 to 26 are never touched.
        /// </summary>
        internal void SetAvgTemp()
        {
            ReidVaporCut cut = null;

            if (this.Count > 0)
            {
                cut = this[0];
                cut.IsCalcAvgTemp = false;
                cut.AvgTemp = -42.2;
            }

            if (this.Count > 1)
            {
                cut = this[1];
                cut.IsCalcAvgTemp = false;
                cut.AvgTemp = -11.7;
            }

            if (this.Count > 2)
            {
                cut = this[2];
                cut.IsCalcAvgTemp = false;
                cut.AvgTemp = -0.6;
            }

            if (this.Count > 3)
            {
                cut = this[3];
                cut.IsCalcAvgTemp = false;
                cut.AvgTemp = 27.8;
            }

            if (this.Count > 4)
            {
                cut = this[4];
                cut.IsCalcAvgTemp = false;
                cut.AvgTemp = 36.1;
            }

            if (this.Count > 27)
            {
                cut = this[27];
                cut.IsCalcAvgTemp = false;
                cut.AvgTemp = 242.2;
            }
        }

        public ReidVaporCut Insert(int index)
        {
            // IDs come from one above HighestIdUsed, so they stay unique even after cuts have been
            // removed.
            int id = HighestIdUsed + 1;
            double fromTemp = Constants.RT_NONE;
            double toTemp = Constants.RT_MAX;

            // An empty list gets a single cut from RT_NONE to RT_MAX.
            if (this.Count > 0)
            {
                if (index < this.Count)
                {
                    ReidVaporCut temp = this[index];
                    // At index 0 the current first cut's FromTemp is set to its own ToTemp, and
                    // the new cut then runs from RT_NONE up to that value.
                    if (index == 0)
                    {
                        temp.FromTemp = temp.ToTemp;
                    }
                    else if (index > 0)
                    {
                        // Between two cuts the new one spans from the previous cut's ToTemp to the
                        // displaced cut's FromTemp.
                        fromTemp = this[index - 1].ToTemp;
                    }
                    toTemp = temp.FromTemp;
                }
                else
                {
                    // Appending: with a last cut of 100 to 120, fromTemp becomes 100.1, the last
                    // cut shrinks to 100 to 100.1, and the new cut runs from 100.1 to RT_MAX.
                    ReidVaporCut temp = this[Count - 1];
                    fromTemp = this[Count - 1].FromTemp + 0.1;
                    temp.ToTemp = fromTemp;
                }
            }

            var newCut = ReidVaporCut.NewReidVaporCut(id, fromTemp, toTemp);

            // Neighbours are adjusted before the insert, so the new cut lands between
            // already-updated ranges.
            base.Insert(index, newCut);

            return newCut;
        }

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CReidVaporCutArray]");

            uint objectVersion = 1;
            bw.Write(objectVersion);

            // The count precedes the cuts so the reader knows how many records follow.
            bw.Write(this.Count);
            foreach (ReidVaporCut cut in this)
            {
                cut.WriteBinary(bw);
            }
        }

        internal void WriteXml(XElement parent)
        {
            uint objectVersion = 1;
            var xele = new XElement("ReidVaporCutArray",
                           new XAttribute("ObjectVersion", objectVersion),
                           new XAttribute("Size", this.Count)
                       );

            foreach (ReidVaporCut cut in this)
            {
                cut.WriteXml(xele);
            }

            parent.Add(xele);
        }

        internal static ReidVaporCutArray NewReidVaporCutArray()
        {
            return new ReidVaporCutArray();
        }

        internal static ReidVaporCutArray GetReidVaporCutArray(BinaryReader br)
        {
            return new ReidVaporCutArray(br);
        }

        private ReidVaporCutArray(BinaryReader br)
        {
            MarkAsChild();

            EZChromBinaryUtilities.ReadString(br);

            var objectVersion = br.ReadUInt32();
            if (objectVersion != 1)
            {
                throw new Exception("Invalid ReidVaporCutArray object version.");
            }

            // Reads exactly the written count of cut records, each consuming its own tag, version
            // and fields.
            int arraySize = br.ReadInt32();
            for (int i = 0; i < arraySize; i++)
            {
                base.Add(ReidVaporCut.GetReidVaporCut(br));
            }
        }

        private ReidVaporCutArray()
        {
            MarkAsChild();
        }
    }
}
