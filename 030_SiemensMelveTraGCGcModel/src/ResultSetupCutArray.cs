using System;
using System.IO;
using Csla;
using System.Linq;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Used internally by ResultSetupMethod. <br/>
    /// ResultSetupCutArray class is used internally by the ResultSetupMethod class to implement a list of determinations for temperatures at which a proportion of the boiling range has been distilled off (D86 "cut point").
    /// </summary>
    [Serializable]
    public class ResultSetupCutArray : SimDisObjectBase.SimDisCutListBase<ResultSetupCutArray, ResultSetupCut>
    {
        #region Business Methods and Rules

        /// <summary>
        /// Renumbers the cut IDs from startId, stores startId as BaseCutID, and moves the volume
        /// IDs up if they would overlap.
        /// </summary>
        public void RenumberResultIds(int startId)
        {
            //(Re)Numbering Result Ids needs to check the dup checking rule for ResultSetupMethod 
            // but only once after (re)numbering is complete. 
            // Disabling does not (necessarily) prevent rule checking on all ResultSetup* objects.
            SuppressRuleChecking(true);

            // This assumes the list sits under a ResultSetupMethod; with no such ancestor, rsm is
            // null and the next lines throw.
            ResultSetupMethod rsm = ((ObjectBase.IChild)this).GetAncestor(typeof(ResultSetupMethod)) as ResultSetupMethod;

            int nextId = RenumberId(startId, false);
            rsm.BaseCutID = startId;
            
            // Example: three cuts from 200 give nextId 203; a lowest volume ID of 201 is below
            // that, so the volumes are renumbered from 203. An empty volume list is left as
            // it is.
            if (rsm.ResultSetupVolArray.Any() && rsm.ResultSetupVolArray.Min(p => p.ID) < nextId)
            { // BaseCutID must be greater than BaseVolID so that ResultSetupVolArray Ids may be numbered.
                rsm.ResultSetupVolArray.RenumberResultIds(nextId);
            }

            SuppressRuleChecking(false);
            CheckRules("ID");
        }

        private void RenumberResultIds()
        {
            ResultSetupMethod rsm = ((ObjectBase.IChild)this).GetAncestor(typeof(ResultSetupMethod)) as ResultSetupMethod;
            RenumberResultIds(rsm.BaseCutID);
        }

        /// <summary>
        /// Inserts a new item into the Cuts list at index.
        /// If not inserted at position 0 then sets new items FromTemp to previous items ToTemp.
        /// When appended at the end, the new item starts a bit above the last item's FromTemp and the last item's ToTemp is set to that value.
        /// </summary>
        public ResultSetupCut Insert(int index)
        {
            // Taking the highest ID plus one keeps the new ID unique within this list; clashes
            // with other lists are checked below.
            int nextId = HighestIdUsed + 1;
            double fromTemp = Constants.RT_NONE;
            double toTemp = Constants.RT_MAX;

            if (Count > 0)
            {
                if (index < Count)
                {
                    ResultSetupCut itemFollows = this[index];
                    if (index == 0)
                    {
                        // When inserting at the front, the former first item is collapsed to start
                        // at its own ToTemp, and the new item then ends there.
                        itemFollows.FromTemp = itemFollows.ToTemp;
                    }
                    else if (index > 0)
                    {
                        fromTemp = this[index - 1].ToTemp;
                    }
                    toTemp = itemFollows.FromTemp; 
                }
                else
                {
                    ResultSetupCut itemBefore = this[Count - 1];
                    // Example: if the last cut has FromTemp 100, the new cut starts at 100.1 and
                    // the old last cut is cut off at 100.1.
                    fromTemp = this[Count - 1].FromTemp + 0.1;
                    itemBefore.ToTemp = fromTemp;
                }
            }

            ResultSetupCut item = ResultSetupCut.NewResultSetupCut(nextId, fromTemp, toTemp);
            Insert(index, item);

            SimDisSetup sds = ((ObjectBase.IChild)this).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;
            if (sds != null)
            {
                // Reports whether the new ID clashes with IDs elsewhere in the setup; this is
                // skipped when the list is not attached to a SimDisSetup.
                sds.CheckForDuplicatedId(nextId, item, string.Empty);
            }
            return item;
        }
        #endregion

        #region Binary Serialization
        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CResultSetupCutArray]");
            uint obj_version = 1;
            bw.Write(obj_version);

            // The count is written before the items so the reader knows how many cuts follow.
            bw.Write(this.Count);
            foreach (ResultSetupCut item in this)
                item.WriteBinary(bw);
        }
        #endregion

        #region Xml Serialization
        internal void WriteXml(XElement parent)
        {
            uint obj_version = 1;
            XElement rctaElement = new XElement("ResultSetupCutArray",
                new XAttribute("ObjectVersion", obj_version),
                new XAttribute("Size", this.Count)
                );
            foreach (ResultSetupCut item in this)
                item.WriteXml(rctaElement);
            parent.Add(rctaElement);
        }
        #endregion

        #region Data Access
        /// <returns>A new ResultSetupCutArray</returns>
        internal static ResultSetupCutArray NewResultSetupCutArray()
        {
            return new ResultSetupCutArray();
        }

        internal static ResultSetupCutArray GetResultSetupCutArray(BinaryReader br)
        {
            return new ResultSetupCutArray(br);
        }

        private ResultSetupCutArray(BinaryReader br)
        {
            MarkAsChild();
            // The tag string is read only to advance the stream; an unknown version stops loading.
            string obj_name = EZChromBinaryUtilities.ReadString(br);
            uint obj_version = br.ReadUInt32();
            if (obj_version != 1)
                throw new Exception("Invalid ResultSetupCutArray object version.");


            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                Add(ResultSetupCut.GetResultSetupCut(br));
            }
        }
        #endregion

        #region Factory Methods

        private ResultSetupCutArray()
        { /* Require use of factory methods */
            MarkAsChild();
        }

        #endregion
    }
}
