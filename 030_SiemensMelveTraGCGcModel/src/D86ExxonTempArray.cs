using System;
using System.Linq;
using Csla;
using System.IO;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using System.Xml.Linq;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// A collection of <see cref="D86ExxonTemp"/> objects contained in a <see cref="D86ExxonTempArray"/>.
    /// </summary>
    [Serializable]
    public class D86ExxonTempArray : SimDisObjectListBase<D86ExxonTempArray, D86ExxonTemp>
    {
        #region Private data

        private D86ExxonCorrArray _d86ExxonCorrArray = null;

        #endregion Private data

        #region Change Member functions

        /// <summary>
        /// Sets the IDs from a beginning point in.
        /// </summary>
        /// <param name="startId">An <see cref="Int32"/> containing the first ID to assign.</param>
        public void RenumberResultIds(int startId)
        {
            // Renumbers this list from startId; the returned value is the next free ID after it.
            int nextId = RenumberId(startId, true);

            // The setup ancestor is used without a null check, so this must only run while the
            // list sits inside a SimDisSetup.
            SimDisSetup sdSetup = ((IChild)this).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;

            // Each related result ID is moved only when it is below the next free ID, and each
            // move takes the next number. For example, with nextId 10 and RvpID 5, RvpID becomes
            // 10 and nextId becomes 11; an ID already at 12 stays put.
            if (sdSetup.ReidVaporMethod.RvpID < nextId)
                sdSetup.ReidVaporMethod.RvpID = nextId++;

            if (sdSetup.VaporLiquidMethod.VL4ID < nextId)
                sdSetup.VaporLiquidMethod.VL4ID = nextId++;

            if (sdSetup.VaporLiquidMethod.VL20ID < nextId)
                sdSetup.VaporLiquidMethod.VL20ID = nextId++;

            if (sdSetup.VaporLiquidMethod.VL45ID < nextId)
                sdSetup.VaporLiquidMethod.VL45ID = nextId++;

            if (sdSetup.VaporLiquidMethod.VL20LID < nextId)
                sdSetup.VaporLiquidMethod.VL20LID = nextId++;
        }

        private void RenumberResultIds()
        {
            ((IChild)this).GetAncestor(typeof(D86Method));
            // Renumbering starts from the lowest ID currently used by the list.
            RenumberResultIds(LowestIdUsed);
        }

        /// <summary>
        /// Inserts a new boiling point at the specified index.
        /// </summary>
        /// <param name="index">An Int32 containing the index value to insert at.</param>
        public D86ExxonTemp Insert(Int32 index)
        {
            // The new ID is one above the highest used, so it never collides within this list,
            // though other setup objects are checked below.
            int id = HighestIdUsed + 1;
            // On an empty list the new point takes the first base Exxon temperature.
            double boilingPoint = D86Method.BaseExxonTemp[0];

            if (Count > 0)
            {
                if (index < Count)
                {
                    D86ExxonTemp tempTemp = this[index];

                    // Inserting before the first point places it 1 degree below that point.
                    if (index == 0)
                        boilingPoint = tempTemp.BoilingPoint - 1.0;
                    else if (index > 0)
                        boilingPoint = this[index - 1].BoilingPoint + (tempTemp.BoilingPoint - this[index - 1].BoilingPoint) * 0.5;
                }
                else
                {
                    D86ExxonTemp tempTemp = this[Count - 1];
                    // An index at or past the end places the new point 1 degree above the last
                    // one.
                    boilingPoint = tempTemp.BoilingPoint + 1.0;
                }
            }
            D86ExxonTemp newTemp = D86ExxonTemp.NewD86ExxonTemp(id, boilingPoint);

            Insert(index, newTemp);

            SimDisSetup sim = ((IChild)this).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;

            // The duplicate ID check across the setup runs only when the list has a SimDisSetup
            // ancestor.
            if (sim != null)
                sim.CheckForDuplicatedId(id, newTemp, string.Empty);

            return newTemp;
        }

        internal void Reset()
        {
            // Clears points without recording undo state and drops the link to the correction
            // array.
            ClearWithoutUndo();
            _d86ExxonCorrArray = null;
        }

        /// <summary>
        /// Links the boiling points to the <see cref="D86ExxonCorrArray"/> object.
        /// </summary>
        /// <param name="corrArray">A <see cref="D86ExxonCorrArray"/> object.</param>
        internal void SetLink(D86ExxonCorrArray corrArray)
        {
            _d86ExxonCorrArray = corrArray;
        }

        #endregion Change member functions

        #region Writing and Reading

        /// <summary>
        /// Writes this object to an open binary stream.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CD86ExxonTempArray]");                               // Write this class identifier. 
            uint oVersion = 1;
            bw.Write(oVersion);                                                                             // Write this class version. 
            // The point count is written before the points so the reader knows how many to load.
            bw.Write(Count);                                                                                // Write this classes' array size.

            // Points are written in list order, which keeps the boiling point order on reload.
            foreach (D86ExxonTemp temp in this)
                temp.WriteBinary(bw);
        }

        /// <summary>
        /// A part of the serialization process for SimDis_ChromSetup XML files.
        /// </summary>
        internal void WriteXml(XElement parent)
        {
            uint oVersion = 1;
            XElement xml =
                new XElement("D86ExxonTempArray",
                    new XAttribute("ObjectVersion", oVersion),
                    new XAttribute("Size", Count)
                    );

            foreach (D86ExxonTemp temp in this)
                temp.WriteXml(xml);

            parent.Add(xml);
        }

        #endregion Writing and Reading

        #region Factory Methods

        /// <summary>
        /// A constructor for a new <see cref="D86ExxonTempArray"/> object.
        /// </summary>
        /// <returns>A <see cref="D86ExxonTempArray"/> object.</returns>
        internal static D86ExxonTempArray NewD86ExxonTempArray()
        {
            return new D86ExxonTempArray();
        }

        /// <summary>
        /// Create an existing <see cref="D86ExxonTempArray"/> element using the passed <see cref="BinaryReader"/> pointing to a chrom setup file.
        /// </summary>
        /// <param name="br">A <see cref="BinaryReader"/> containing a <see cref="D86ExxonTempArray"/> element</param>
        /// <returns>A <see cref="D86ExxonTempArray"/> object.</returns>
        internal static D86ExxonTempArray GetD86ExxonTempArray(BinaryReader br)
        {
            return new D86ExxonTempArray(br);
        }

        #endregion Factory Methods

        #region Constructors

        /// <summary>
        /// A <see cref="D86ExxonTempArray"/> constructor that reads the list from a binary chrom setup file.
        /// </summary>
        private D86ExxonTempArray(BinaryReader br)
        {
            MarkAsChild();

            string className = EZChromBinaryUtilities.ReadString(br);     // Read this class string
            uint oVersion = br.ReadUInt32();                            // Read this class version

            // Any version other than 1 stops loading with an exception.
            if (oVersion != 1)
                throw new Exception("Invalid D86ExxonTempArray object version.");

            // Read the count
            int count = br.ReadInt32();

            // Load each of the boiling points
            for (int point = 0; point < count; point++)
                Add(D86ExxonTemp.GetD86ExxonTemp(br));
        }

        /// <summary>
        /// A simple <see cref="D86ExxonTempArray"/> constructor.
        /// </summary>
        private D86ExxonTempArray()
        {
            MarkAsChild();
        }

        #endregion Constructors
    }
}
