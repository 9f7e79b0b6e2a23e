/*
 * A CSLA child list of CalibRep records that writes them all as one block: a tag string, an object
 * version, a count, then each record. The reading constructor parses the same block back. The
 * object version is derived from the database version the same way for binary and XML output, and
 * is passed to every record. CopyTo makes another list match this one, pairing records by Date.
 */
using System; 
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Csla;
using Utils = Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel 
{
    /// <summary>
    /// Type-safe list of CalibRep
    /// </summary>
    [Serializable()]
    public class CalibRepList : GcBusinessListBase<CalibRepList, CalibRep>

    {
        public void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CCalibReps]");
            // Maps dbVersion to a record layout with MathEx.FloatCompare. Exactly 3.2 gives 2, and
            // anything from 1.0 to 3.11 gives 1. Any other value, such as 3.15, 4.0 or 0.5, keeps
            // 3.
            uint objectVersion = 3;
            if (Utils.MathEx.FloatCompare(dbVersion, 3.2F) == 0)
            {
                objectVersion = 2;
            }
            else if (Utils.MathEx.FloatCompare(dbVersion, 1.0F) >= 0 &&
                     Utils.MathEx.FloatCompare(dbVersion, 3.11F) <= 0)
            {
                objectVersion = 1;
            }
            bw.Write(objectVersion);
            // The count precedes the records so the reader knows how many to read.
            bw.Write(Count);
            foreach (CalibRep rep in this)
            {
                rep.WriteBinary(bw, objectVersion);
            }
        }

        public void WriteXml(XElement parent, float dbVersion)
        {
            uint objectVersion = 3;
            if (Utils.MathEx.FloatCompare(dbVersion, 3.2F) == 0)
            {
                objectVersion = 2;
            }
            else if (Utils.MathEx.FloatCompare(dbVersion, 1.0F) >= 0 &&
                     Utils.MathEx.FloatCompare(dbVersion, 3.11F) <= 0)
            {
                objectVersion = 1;
            }

            XElement el = new XElement("CalibReps",
                new XAttribute("ObjectVersion", objectVersion),
                new XAttribute("NumReps", Count));

            foreach (CalibRep rep in this)
            {
                rep.WriteXml(el, objectVersion);
            }

            parent.Add(el);
        }

        public void CopyTo(CalibRepList dest)
        {
            // Removes dest records whose Date appears nowhere in this list. ToList takes a
            // snapshot first, so dest is not changed while it is being enumerated.
            foreach (CalibRep destRep in dest.Where(p => (!this.Any(q => q.Date == p.Date))).ToList())
            {
                dest.RemoveWithoutUndo(destRep);
            }
            foreach (CalibRep srcRep in this)
            {
                // Matching uses Date alone. If several dest records share a Date, only the first
                // is updated from each source record with that Date.
                CalibRep destRep = dest.FirstOrDefault(p => p.Date == srcRep.Date);
                if (destRep != null)
                {
                    srcRep.CopyTo(destRep);
                }
                else
                {
                    dest.Add(srcRep.NewClone());
                }
            }
        }

        #region Data Access

        // called to create new CalibRepList


        internal static CalibRepList NewCalibRepList()
        {
            return new CalibRepList();
        }

        internal static CalibRepList GetCCalibRepList(BinaryReader br)
        {
             return new CalibRepList(br);
        }

 
        private CalibRepList(BinaryReader br)
        {
            MarkAsChild();
            // The tag string is read and discarded without being checked.
            EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();
            int numReps = br.ReadInt32();

            // Every record is read with the block's single objectVersion.
            for (int i = 0; i < numReps; ++i)
            {
                CalibRep rep = CalibRep.GetCalibRep(br, objectVersion);
                Add(rep);
            }
        }

        private CalibRepList()
        { /* require use of factory method */ MarkAsChild(); }


        #endregion

    }
}
