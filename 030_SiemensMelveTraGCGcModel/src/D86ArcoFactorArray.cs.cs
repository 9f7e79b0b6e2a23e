/*
 * Serializes the list of ARCO correction factors that a correction row owns. Binary output is a
 * class tag, version 1 and the item count, followed by each factor's own record. The reader reads
 * that count and rebuilds the factors in the order they were written. XML output nests one element
 * per factor under an element that carries the size.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// D86 Arco Correction Factor Array
    /// </summary>
    [Serializable]
    public class D86ArcoFactorArray : GcBusinessListBase<D86ArcoFactorArray, D86ArcoFactor>
    {
        #region  stream IO

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CD86ArcoFactorArray]");  // class name as string
            UInt32 nClassVersion = 1;       // version number to handle format changes
            bw.Write(nClassVersion);
            // The count comes before the items so the reader knows how many factor records follow.
            bw.Write(this.Count);

            foreach (D86ArcoFactor p in this)
            {
                p.WriteBinary(bw);
            }
        }

        internal void WriteXml(XElement parent)
        {
            UInt32 classVersion = 1;       // version number to handle format changes
            XElement root = new XElement("D86ArcoFactorArray",
                        new XAttribute("ObjectVersion", classVersion),
                        new XAttribute("Size", this.Count)
            );
            foreach (D86ArcoFactor afp in this)
            {
                afp.WriteXml(root);
            }
            parent.Add(root);
        }

        internal static D86ArcoFactorArray NewD86ArcoFactorArray()
        {
            return new D86ArcoFactorArray();
        }

        internal static D86ArcoFactorArray GetD86ArcoFactorArray(BinaryReader br)
        {
            return new D86ArcoFactorArray(br);
        }

        private D86ArcoFactorArray(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);       // skip class name
            UInt32 nClassVersion = br.ReadUInt32();	// read version number to handle format changes
            if (nClassVersion != 1)
            {
                throw new Exception("Invalid D86ArcoFactorArray object version.");
            }
            // read properties
            Int32 nSize = br.ReadInt32();
            // A count of zero or less reads no factors. A count larger than the stream holds makes
            // BinaryReader throw at the end of the stream.
            for (int i = 0; i < nSize; i++)
            {
                Add(D86ArcoFactor.GetD86ArcoFactor(br));
            }
        }

        private D86ArcoFactorArray()
        {
            // Marked as a child, so the list belongs to its parent row rather than standing alone.
            MarkAsChild();
        }
        #endregion  //  Stream I/O
    }   // D86ArcoFactorArray
}
