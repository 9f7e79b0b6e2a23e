using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Stores Integration Event table for a single detector in a method version. Located within an IntEventTableList.
    /// </summary>
    [System.Serializable]
    public class IntEventTable : GcBusinessBase<IntEventTable>
    {
        /// <summary>
        /// Gets or sets the detector identifier.
        /// </summary>
        /// <value>
        /// The detector identifier.
        /// </value>
        public int DetectorId
        {
            get { return GetProperty(DetectorIdProperty); }
            set { SetProperty(DetectorIdProperty, value); }
        }

        /// <summary>
        /// Gets the associated <see cref="AppDetector"/>
        /// </summary>
        /// <value>
        /// The detector.
        /// </value>
        public AppDetector Detector
        {
            get
            {
                AppDetector det = null;
                // The detector is looked up through the owning GcApplication each time, so a table
                // not yet attached to an application returns null rather than throwing.
                GcApplication app = ((IChild)this).GetAncestor(typeof(GcApplication)) as GcApplication;
                if (app != null)
                {
                    // Returns null when no detector in the application has this DetectorId.
                    det = app.DetectorList.FirstOrDefault(p => p.Id == DetectorId);
                }

                return det;
            }
        }

        /// <summary>
        /// Gets the int event list. The list is created on first access.
        /// </summary>
        /// <value>
        /// The int event list.
        /// </value>
        public IntEventList IntEventList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(IntEventListProperty))
                {
                    // LoadProperty is used instead of SetProperty so creating the empty list on
                    // first read does not mark the table dirty.
                    LoadProperty(IntEventListProperty, IntEventList.NewIntEventList());
                }

                return GetProperty(IntEventListProperty);
            }
        }

        /// <summary>
        /// Checks the start time and stop time rules of every integration event.
        /// </summary>
        public void CheckStartStopTimeRules()
        {
            foreach (IntEvent ie in this.IntEventList)
            {
                // Both rules are checked for each event, so an event whose start and stop times
                // depend on each other gets both re-evaluated.
                ie.CheckRules("StartTime");
                ie.CheckRules("StopTime");
            }
        }

        #region Internal Methods

        /// <summary>
        /// Converts the IntEventTable to a byte array for saving to the database.
        /// </summary>
        /// <returns>A byte array</returns>
        public byte[] ToByteArray()
        {
            byte[] array = null;
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // The record starts with a fixed tag string and an object version; the binary
                    // constructor reads them in this order and rejects any version other than 1.
                    EZChromBinaryUtilities.WriteString(writer, "[CAaiIntEventTable]");
                    uint objectVersion = 1;
                    writer.Write(objectVersion);
                    // The trace identifier is stored as DetectorId * 100, for example detector 3
                    // is written as 300, and the reader divides by 100 to get the detector back.
                    int traceID = this.DetectorId * 100;
                    writer.Write(traceID);
                    int size = this.IntEventList.Count;
                    // The count is written before the events so the reader knows how many events
                    // to read back.
                    writer.Write(size);
                    foreach (IntEvent ie in this.IntEventList)
                    {
                        ie.WriteBinary(writer);
                    }
                }

                // ToArray is called after the writer is disposed, so all buffered data has been
                // flushed into the stream.
                array = stream.ToArray();
            }

            return array;
        }
        #endregion

        /// <summary>
        /// Compares the leading sequence of the <see cref="IntEventList"/>, which ends where the first
        /// event appears again, with the events that follow it. If the rest of the list repeats that
        /// sequence, true is returned and, when removal was chosen, all events after the first
        /// sequence are removed. If the first event appears again but the sequence does not repeat,
        /// null is returned; otherwise false.
        /// </summary>
        /// <param name="remove">flag to indicate if the int event items should be removed.</param>
        /// <returns>true if a repeated sequence was found, null if the sequence does not repeat, false otherwise.</returns>
        public bool? RemoveDuplicatedIntegrationEvents(bool remove)
        {
            bool? result = false;
            if (this.IntEventList.Count > 1)
            {
                IntEvent ieFirst = this.IntEventList[0];
                // The first later event that matches event 0 marks where a possible repeat begins,
                // and its index is taken as the length of the leading sequence.
                var searchStartIndex = this.IntEventList.Skip(1).FirstOrDefault(p => p.LogicalEquals(ieFirst));
                if (searchStartIndex != null)
                {
                    int index = this.IntEventList.IndexOf(searchStartIndex);
                    int index2 = index;
                    bool match = false;
                    // Consecutive blocks of the sequence length are compared from the first repeat
                    // onward; for example, with a length of 3 and 9 events, blocks at 3 and 6 are
                    // checked. The loop stops at the first mismatch or when the next block would
                    // start past the end.
                    while (index > 0)
                    {
                        match = HasDuplicatedIntEventSequence(index2, index);
                        // A block that ends exactly at the end of the list leaves match true,
                        // while a partial trailing block fails in HasDuplicatedIntEventSequence
                        // and the result becomes null.
                        if (match && (index + index2) < this.IntEventList.Count)
                        {
                            index += index2;
                        }
                        else
                        {
                            index = -1;
                        }
                    }

                    if (match)
                    {
                        result = true;
                        if (remove)
                        {
                            // Events are removed from the end until only the first sequence is
                            // left; RemoveWithoutUndoAt is used so the removal cannot be undone.
                            while (this.IntEventList.Count > index2)
                            {
                                this.IntEventList.RemoveWithoutUndoAt(this.IntEventList.Count - 1);
                            }
                        }
                    }
                    else
                    {
                        result = null;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true only if all sourceSequenceLength events starting at searchStartIndex
        /// logically equal the events at the start of the list; running past the end counts as a
        /// mismatch.
        /// </summary>
        private bool HasDuplicatedIntEventSequence(int sourceSequenceLength, int searchStartIndex)
        {
            bool match = true;
            for (int j = 0; j < sourceSequenceLength; j++)
            {
                if (searchStartIndex + j >= this.IntEventList.Count)
                {
                    match = false;
                    break;
                }

                if (!this.IntEventList[j].LogicalEquals(this.IntEventList[searchStartIndex + j]))
                {
                    match = false;
                    break;
                }
            }

            return match;
        }

        #region Xml Methods

        /// <summary>
        /// Saves the XML.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public void SaveXmlFile(string filePath)
        {
            XElement xRoot = GetXml();
            xRoot.Save(filePath);
        }

        /// <summary>
        /// Writes the XML.
        /// </summary>
        /// <param name="parent">The parent.</param>
        internal void WriteXml(XElement parent)
        {
            parent.Add(GetXml());
        }

        /// <summary>
        /// Gets the XML.
        /// </summary>
        /// <returns>The table element.</returns>
        private XElement GetXml()
        {
            // The XML uses the same object version and TraceID scaling as ToByteArray.
            uint objVersion = 1;
            XElement xGroup = new XElement("AaiIntEventTable",
                    new XAttribute("ObjectVersion", objVersion),
                    new XAttribute("TraceID", this.DetectorId * 100),
                    new XAttribute("Size", this.IntEventList.Count));

            foreach (var ie in this.IntEventList)
            {
                ie.WriteXml(xGroup);
            }

            return xGroup;
        }

        private static PropertyInfo<int> DetectorIdProperty = RegisterProperty<int>(c => c.DetectorId);
        private static PropertyInfo<IntEventList> IntEventListProperty = RegisterProperty<IntEventList>(c => c.IntEventList);
        #endregion

        /// <summary>
        /// Clears the dirty flags of the table and its integration events.
        /// </summary>
        public override void MarkAllClean()
        {
            // The child events are cleaned before the table itself is marked old.
            this.IntEventList.MarkAllClean();
            this.MarkOld();
        }

        public override void CheckRules()
        {
            base.CheckRules();
            // The base rules run first and then the rules of every event in the list.
            this.IntEventList.CheckRules();
        }

        #region Factory Methods
        /// <summary>
        /// Create a new object
        /// </summary>
        internal static IntEventTable NewIntEventTable(int detId)
        {
            return new IntEventTable(detId);
        }

        /// <summary>
        /// Static method to retrieve an object from the persistent store.
        /// </summary>
        public static IntEventTable GetIntEventTable(BinaryReader br)
        {
            return new IntEventTable(br);
        }

        /// <summary>
        /// Static method to retrieve an object from the persistent store.
        /// </summary>
        public static IntEventTable GetIntEventTable(byte[] bin)
        {
            IntEventTable ret = null;
            if (bin != null)
            {
                using (MemoryStream stream = new MemoryStream(bin))
                {
                    using (BinaryReader br = new BinaryReader(stream))
                    {
                        ret = GetIntEventTable(br);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Create a new object from a binary data reader.
        /// </summary>
        /// <param name="br">The data reader.</param>
        private IntEventTable(BinaryReader br)
        {
            MarkAsChild();
            // The leading tag string is read and ignored; only the object version is checked.
            EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();
            if (objectVersion != 1)
            {
                throw new Exception("Invalid CAaiIntEventTable object version.");
            }

            // This reverses the * 100 scaling applied when writing, so 300 becomes detector 3.
            LoadProperty(DetectorIdProperty, br.ReadInt32() / 100);
            var evSize = br.ReadInt32();
            for (int i = 0; i < evSize; i++)
            {
                IntEvent evt = IntEvent.GetIntEvent(br);
                this.IntEventList.Add(evt);
            }

            // MarkOld is called after the events are added so a table just loaded from storage
            // does not count as new or dirty.
            MarkOld();
        }

        /// <summary>
        /// Create a new instance of type IntEventTable
        /// </summary>
        private IntEventTable(int detId)
        {
            MarkAsChild();
            LoadProperty(DetectorIdProperty, detId);
            // A new table is marked old from the start, so an empty table does not show as a
            // pending insert.
            MarkOld();
        }
        #endregion
    }
}
