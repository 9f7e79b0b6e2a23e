using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// D86 Arco Corr Array
    /// </summary>
    [Serializable]
    public class D86ArcoCorrArray : SimDisObjectBase.SimDisObjectListBase<D86ArcoCorrArray, D86ArcoCorr>
    {
        #region public methods

        /// <summary>
        /// Renumbering the result Ids
        /// </summary>
        /// <param name="startId">Starting Id</param>
        public void RenumberResultIds(int startId)
        {
            // Renumbers the IDs here from startId, then moves the Exxon temperature IDs above the
            // last one used if any of them fall below it, so the two sets do not overlap.
            int nextID = RenumberId(startId, true);

            // NOTE: the result collection IDs should be renumbered last, but it suffices to simply
            // make sure that the result IDs are outside the range of the metadata IDs.
            SimDisSetup setup = ((IChild)this).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;
            // setup is null-checked here, as in Insert, and an empty Exxon array is skipped.
            if (setup != null && setup.D86Method.D86ExxonTempArray.Any() &&
                setup.D86Method.D86ExxonTempArray.Min(p => p.ID) < nextID)
            {
                setup.D86Method.D86ExxonTempArray.RenumberResultIds(nextID);
            }
        }

        /// <summary>
        /// Renumbering the result IDs
        /// </summary>
        private void RenumberResultIds()
        {
            ((IChild)this).GetAncestor(typeof(D86Method));
            RenumberResultIds(LowestIdUsed);
        }

        /// <summary>
        /// The new percent-off is placed below the item at the index, or above the last item when
        /// appending. For example, before 10.0 it gives 9.5, before 0.4 it gives 0.2, after 99.8 it
        /// gives 99.9, and with an empty list it is 0.5.
        /// </summary>
        public D86ArcoCorr Insert(int index)
        {
            // Takes the next ID after the highest one in this list. Uniqueness across the whole
            // setup is checked below only if a SimDisSetup ancestor exists.
            int newId = HighestIdUsed + 1;
            double percentOff = 0.5;

            if (Count > 0)
            {
                if (index < Count)
                {
                    D86ArcoCorr arcoCorr = this[index];
                    percentOff = Utils.MathEx.DoubleCompare(arcoCorr.PercentOff, 0.5) > 0 ? arcoCorr.PercentOff - 0.5 : arcoCorr.PercentOff / 2.0;
                }
                else
                {
                    D86ArcoCorr arcoCorr = this[Count - 1];
                    percentOff = Utils.MathEx.DoubleCompare(arcoCorr.PercentOff, 99.5) < 0 ? arcoCorr.PercentOff + 0.5 : arcoCorr.PercentOff + (100.0 - arcoCorr.PercentOff) / 2.0;
                }
            }

            D86ArcoCorr arcoCorrNew = D86ArcoCorr.NewD86ArcoCorr(newId, percentOff);
            this.Insert(index, arcoCorrNew);

            SimDisSetup setup = ((IChild)this).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;
            if (setup != null)
            {
                setup.CheckForDuplicatedId(newId, arcoCorrNew, String.Empty);
            }

            return arcoCorrNew;
        }

        #endregion //  public methods

        #region  Stream I/O

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CD86ArcoCorrArray]");  // class name as string
            UInt32 nClassVersion = 1;       // version number to handle format changes
            bw.Write(nClassVersion);
            bw.Write(this.Count);

            foreach (D86ArcoCorr p in this)
            {
                p.WriteBinary(bw);
            }
        }

        internal void WriteXml(XElement parent)
        {
            UInt32 classVersion = 1;       // version number to handle format changes
            XElement root = new XElement("D86ArcoCorrArray",
                        new XAttribute("ObjectVersion", classVersion),
                        new XAttribute("Size", this.Count)
            );
            foreach (D86ArcoCorr acp in this)
            {
                acp.WriteXml(root);
            }
            parent.Add(root);
        }

        internal static D86ArcoCorrArray NewD86ArcoCorrArray()
        {
            return new D86ArcoCorrArray();
        }

        internal static D86ArcoCorrArray GetD86ArcoCorrArray(BinaryReader br)
        {
            return new D86ArcoCorrArray(br);
        }

        /// <summary>
        /// Reads the count and then that many corrections, each with its own nested factor array.
        /// </summary>
        private D86ArcoCorrArray(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);       // skip class name
            UInt32 nClassVersion = br.ReadUInt32();	// read version number to handle format changes
            if (nClassVersion != 1)
            {
                throw new Exception("Invalid D86ArcoCorrArray object version.");
            }
            // read properties
            Int32 nSize = br.ReadInt32();
            for (int i = 0; i < nSize; i++)
            {
                Add(D86ArcoCorr.GetD86ArcoCorr(br));
            }
        }

        private D86ArcoCorrArray()
        {
            MarkAsChild();
        }
        #endregion  //  Stream I/O
    }   // D86ArcoCorrArray
}
