/*
 * Holds the ordered list of SetupPeak child objects for a method and can add the next unused named
 * peak at a chosen position. Insert reads the parent method's SimDis named peak list, orders the
 * used peaks by calibration object id, and inserts the first one whose id is not yet in this list.
 * Binary and XML output both write version 1 and the item count, then each peak in list order. The
 * binary-reading constructor reads back that same layout and rejects any other version.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class SetupPeakArray : GcBusinessListBase<SetupPeakArray, SetupPeak>
    {
        /// <summary>
        /// Returns null without inserting when every used named peak already has a SetupPeak with
        /// its id; e.g. used ids 1, 2, 3 with 1 and 3 present inserts 2 at index.
        /// </summary>
        public SetupPeak Insert(int index)
        {
            SetupPeak rv = null;
            Method method = AnalyzerContext.GetParentMethod(this);
            NamedPeakArray namedPeakArray = method.SimDisNamedPeakArray;
            NamedPeakList peaks = namedPeakArray.NamedPeakList;

            //Ascending order of componets
            var query = from p in peaks where p.IsUsed == true orderby p.CalibObject.Id ascending select p;
            foreach (NamedPeak item in query)
            {
                // Only the id is compared, so a matching name alone does not count as present.
                if (!this.Any(p => p.ID == item.CalibObject.Id))
                {
                    rv = SetupPeak.NewNamedPeak(item.CalibObject.Id, item.CalibObject.Name);
                    this.Insert(index, rv);
                    return rv;
                }
            }

            return rv;
        }

        #region File and XML

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CSetupPeakArray]");
            const uint objectVersion = 1;
            bw.Write(objectVersion);

            // The count comes before the items so the reading constructor knows how many peaks
            // follow.
            bw.Write(this.Count);

            foreach (SetupPeak item in this)
            {
                item.WriteBinary(bw);
            }
        }

        internal void WriteXml(XElement parent)
        {
            const uint objectVersion = 1;

            XElement root = new XElement("SetupPeakArray",
                new XAttribute("ObjectVersion", objectVersion), new XAttribute("Size", this.Count));

            foreach (SetupPeak item in this)
            {
                item.WriteXml(root);
            }

            parent.Add(root);
        }

        internal static SetupPeakArray NewSetupPeakArray()
        {
            return new SetupPeakArray();
        }

        internal static SetupPeakArray GetSetupPeakArray(BinaryReader br)
        {
            return new SetupPeakArray(br);
        }

        private SetupPeakArray(BinaryReader br)
        {
            this.MarkAsChild(); // I am always a child object
            // The leading tag string is read and discarded.
            EZChromBinaryUtilities.ReadString(br); // Same as typename for now
            uint objectVersion = br.ReadUInt32();
            if (objectVersion != 1)
            {
                throw (new Exception("Invalid SetupPeakArray object version."));
            }

            int size = br.ReadInt32();
            for (int i = 0; i < size; ++i)
            {
                this.Add(SetupPeak.GetSetupPeak(br));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Both constructors are private and mark the list as a child, so instances come from the
        /// static factories.
        /// </summary>
        private SetupPeakArray()
        {
            MarkAsChild();
        }

        #endregion
    }
}
