using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class ResultSetupVolArray : SimDisObjectBase.SimDisCutListBase<ResultSetupVolArray, ResultSetupVol>
    {
        #region Methods

        /// <summary>
        /// Duplicate IDs cause problems with cut definitions.  This should not happen in renumbering
        /// because we are preserving IDs of any volumes that match.  This is protective
        /// </summary>
        public void RenumberResultIds(int startId)
        {
            SuppressRuleChecking(true);

            ResultSetupMethod GCResSetupMethod = ((ObjectBase.IChild)this).GetAncestor(typeof(ResultSetupMethod)) as ResultSetupMethod;
            int nextId = RenumberId(startId, false);

            // BaseVolID records the start of the volume ID block after the renumbering.
            GCResSetupMethod.BaseVolID = startId;

            // fix set of D86ArcoCorrs because the ID limits will have changed

            SimDisSetup GCSetup = ((ObjectBase.IChild)GCResSetupMethod).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;

            D86ArcoCorrArray arcoArr = GCSetup.D86Method.D86ArcoCorrArray;
            // This uses a less-than-or-equal test where the temperature list uses less-than, so
            // corrections starting exactly at nextId are also moved. An empty array is skipped.
            if (arcoArr.Any() && arcoArr.Min(p => p.ID) <= nextId)
                GCSetup.D86Method.D86ArcoCorrArray.RenumberResultIds(nextId);

            SuppressRuleChecking(false);
            CheckRules("ID");
        }

        /// <summary>
        /// Duplicate IDs cause problems with cut definitions.  This should not happen in spacing because
        /// we are preserving IDs of any temps that match.
        /// </summary>
        private void RenumberResultIds()
        {
            ResultSetupMethod GCResSetup = ((ObjectBase.IChild)this).GetAncestor(typeof(ResultSetupMethod)) as ResultSetupMethod;
            RenumberResultIds(GCResSetup.BaseVolID);
        }

        /// <summary>
        /// Inserts a new volume cut into the results volume array.
        /// </summary>
        public ResultSetupVol Insert(int index)
        {
            int newID = HighestIdUsed + 1;
            double fromTemp = Constants.RT_NONE;
            double toTemp = Constants.RT_MAX;

            if (Count > 0)
            {
                // inserting into array of existing points
                if (index < Count)
                {
                    ResultSetupVol afterIt = this[index];

                    if (index == 0)
                        afterIt.FromTemp = afterIt.ToTemp;
                    else if (index > 0)
                        fromTemp = this[index - 1].ToTemp;

                    toTemp = afterIt.FromTemp;
                }

                // inserting at end

                else
                {
                    ResultSetupVol beforeIt = this[Count - 1];

                    // An appended cut starts 0.1 above the last cut's FromTemp, and the last cut
                    // is shortened to end there, so the two stay adjacent.
                    fromTemp = this[Count - 1].FromTemp + 0.1;
                    beforeIt.ToTemp = fromTemp;
                }
            }

            ResultSetupVol item = ResultSetupVol.NewResultSetupVol(newID, fromTemp, toTemp);
            Insert(index, item);

            // check for duplicate IDs -DisChange

            SimDisSetup GCSetup = ((ObjectBase.IChild)this).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;

            if (GCSetup != null)
                GCSetup.CheckForDuplicatedId(newID, item, string.Empty);

            return item;
        }

        #endregion

        #region Persistence

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CResultSetupVolArray]");
            //Write the row object version number.
            uint objVersion = 1;
            bw.Write(objVersion);
            //write the number of items in this collection
            bw.Write(this.Count);
            // Unlike the temperature list, cuts are written in list order, not sorted.
            foreach (ResultSetupVol temp in this)
                temp.WriteBinary(bw);
        }

        internal void WriteXml(XElement parent)
        {
            //Write the row object version number.
            uint objVersion = 1;
            XElement result = new XElement("ResultSetupVolArray", new XAttribute("ObjectVersion", objVersion),
                new XAttribute("Size", this.Count));
            foreach (ResultSetupVol temp in this)
                temp.WriteXml(result);
            parent.Add(result);
        }

        internal static ResultSetupVolArray NewResultSetupVolArray()
        {
            return new ResultSetupVolArray();
        }

        internal static ResultSetupVolArray GetResultSetupVolArray(BinaryReader br)
        {
            return new ResultSetupVolArray(br);
        }

        private ResultSetupVolArray(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);
            uint ver = br.ReadUInt32();
            if (ver != 1) throw new Exception("Invalid ResultSetupVolArray object version.");
            int numEntries = br.ReadInt32();
            for (int i = 0; i < numEntries; i++)
                this.Add(ResultSetupVol.GetResultSetupVol(br));
        }

        #endregion

        /// <summary>
        /// Required for addition and deletion of item.
        /// </summary>
        private ResultSetupVolArray()
        { MarkAsChild(); }
    }

}
