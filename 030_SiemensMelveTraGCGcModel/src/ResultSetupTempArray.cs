using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using Csla;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class ResultSetupTempArray : SimDisObjectBase.SimDisObjectListBase<ResultSetupTempArray, ResultSetupTemp>
    {
        #region Methods

        /// <summary>
        /// Recreate the array of interest points based on the selected options.  This is initiated by
        /// different actions, like pushing a button, and may be done after a deletion of similar point.
        /// </summary>
        public void RespaceDataPoints(bool includeIbp, bool includeFbp, double spacing)
        {
            // first, get rid of existing items in array

            ClearWithoutUndo();

            // set defaults for results temperature spacing

            double minDefault = 0.5;
            double maxDefault = 99.5;
            double bpDefaultSpacing = 50;
            double spacingDefault = 0.1;

            // Spacing is clamped to the range 0.1 to 50 before use, so a zero or negative value
            // cannot stall the loop below and a huge one still yields at least one point.
            spacing = (spacing > bpDefaultSpacing) ? bpDefaultSpacing : spacing;
            spacing = (spacing < spacingDefault) ? spacingDefault : spacing;

            double minTemp = spacing;

            // With IBP included and spacing at most 0.5, the first regular point is moved past the
            // fixed 0.5 point so the two cannot overlap; for example, spacing 0.2 starts at 0.7.
            if (includeIbp && spacing <= minDefault)
                minTemp = minDefault + spacing;

            double maxTemp = (includeFbp) ? maxDefault : 100;
            // Adding 0.999 before the floor acts as a ceiling that tolerates floating-point noise;
            // for example, with spacing 10 and no IBP/FBP, (100 - 10) / 10 + 0.999 floors to 9
            // points, at 10 through 90.
            int divisions = (int)Math.Floor((maxTemp - minTemp) / spacing + 0.999);

            // This assumes a ResultSetupMethod ancestor exists; the result is dereferenced without
            // a null check.
            ResultSetupMethod GCResSetupTemp = ((ObjectBase.IChild)this).GetAncestor(typeof(ResultSetupMethod)) as ResultSetupMethod;
            // Temperature IDs always start at the method's BaseTempID, so the cut IDs that follow
            // must begin at or above the last ID handed out here.
            int newID = GCResSetupTemp.BaseTempID;
            
            if (includeIbp)
                this.Add(ResultSetupTemp.NewResultSetupTemp(newID++, minDefault));

            for (int i = 0; i < divisions; i++)
                this.Add(ResultSetupTemp.NewResultSetupTemp(newID++, minTemp + i * spacing));

            if (includeFbp)
                this.Add(ResultSetupTemp.NewResultSetupTemp(newID++, maxDefault));

            ResultSetupCutArray resultSetupCutArray = GCResSetupTemp.ResultSetupCutArray;
            // With no cuts present there is nothing to renumber, so the lowest cut ID defaults high.
            int firstPostIdCut = resultSetupCutArray.Select(p => p.ID).DefaultIfEmpty(int.MaxValue).Min();

            // Cuts are renumbered only when the new temperature IDs would run into the cut ID
            // range.
            if (firstPostIdCut < newID)
                GCResSetupTemp.ResultSetupCutArray.RenumberResultIds(newID);
        }

        /// <summary>
        /// Duplicate IDs cause problems with cut definitions.  This should not happen in spacing because
        /// we are preserving IDs of any temps that match.
        /// </summary>
        public void RenumberResultIds(int startId)
        {
            // Rule checks are suppressed while IDs pass through temporary duplicate states, then
            // run once on ID at the end.
            SuppressRuleChecking(true);

            ResultSetupMethod GCResSetupTemp = ((ObjectBase.IChild)this).GetAncestor(typeof(ResultSetupMethod)) as ResultSetupMethod;
            int nextId = RenumberId(startId, false);

            // BaseTempID is set after renumbering so that the method keeps the start of the
            // current block of temperature IDs.
            GCResSetupTemp.BaseTempID = startId;

            ResultSetupCutArray resultSetupCutArray = GCResSetupTemp.ResultSetupCutArray;
            int firstPostIdCut = resultSetupCutArray.Select(p => p.ID).DefaultIfEmpty(int.MaxValue).Min();

            // The same chain applies as in respacing: cuts move up only when they would collide
            // with the temperature IDs.
            if (firstPostIdCut < nextId)
                GCResSetupTemp.ResultSetupCutArray.RenumberResultIds(nextId);

            SuppressRuleChecking(false);
            CheckRules("ID");
        }

        /// <summary>
        /// Duplicate IDs cause problems with cut definitions.  This should not happen in spacing because
        /// we are preserving IDs of any temps that match.
        /// </summary>
        private void RenumberResultIds()
        {
            ResultSetupMethod GCResSetupTemp = ((ObjectBase.IChild)this).GetAncestor(typeof(ResultSetupMethod)) as ResultSetupMethod;
            RenumberResultIds(GCResSetupTemp.BaseTempID);
        }

        /// <summary>
        /// Insert a new temperature in the middle of the results setup cuts array.
        /// </summary>
        public ResultSetupTemp Insert(int index)
        {
            // A new point takes an ID one above the highest in use, then the whole setup is
            // checked below for collisions with other lists.
            int newID = HighestIdUsed + 1;

            double fromTemp = 0.5;

            if (this.Count > 0)
            {
                // inserting at start
                if (index == 0)
                {
                    ResultSetupTemp temp = this[index];
                    // Inserting before the first point places the new point halfway to 0; for
                    // example, a first point at 10 gives 5.
                    fromTemp = temp.PercentOff * 0.5;
                }
                // inserting into array of existing points
                else if (index < Count)
                {
                    ResultSetupTemp beforeIt = this[index - 1];
                    ResultSetupTemp afterIt = this[index];

                    fromTemp = (beforeIt.PercentOff + afterIt.PercentOff) * 0.5;
                }
                // inserting at end
                else
                {
                    ResultSetupTemp beforeIt = this[Count - 1];

                    // Inserting after the last point places the new point halfway to 100; for
                    // example, a last point at 80 gives 90.
                    fromTemp = beforeIt.PercentOff + (100 - beforeIt.PercentOff) * 0.5;
                }
            }

            ResultSetupTemp item = ResultSetupTemp.NewResultSetupTemp(newID, fromTemp);
            this.Insert(index, item);

            // check for duplicate IDs -DisChange

            SimDisSetup GCSetup = ((ObjectBase.IChild)this).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;

            // A list that is not yet attached to a SimDisSetup skips the cross-list duplicate
            // check.
            if (GCSetup != null)
                GCSetup.CheckForDuplicatedId(newID, item, string.Empty);

            return item;
        }

        #endregion

        #region Persistence

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CResultSetupTempArray]");
            //Write the row object version number.
            uint objVersion = 1;
            bw.Write(objVersion);
            //write the number of items in this collection
            bw.Write(this.Count);
            // Points are written in ascending PercentOff, so the file order can differ from the
            // in-memory list order.
            foreach (ResultSetupTemp temp in this.OrderBy(p => p.PercentOff))
                temp.WriteBinary(bw);
        }

        internal void WriteXml(XElement parent)
        {
            //Write the row object version number.
            uint objVersion = 1;
            XElement result = new XElement("ResultSetupTempArray", new XAttribute("ObjectVersion", objVersion),
                new XAttribute("Size", this.Count));
            // This uses the same ascending PercentOff order as the binary output.
            foreach (ResultSetupTemp pResultSetupTemp in this.OrderBy(p => p.PercentOff))
                pResultSetupTemp.WriteXml(result);

            parent.Add(result);
        }

        internal static ResultSetupTempArray NewResultSetupTempArray()
        {
            return new ResultSetupTempArray();
        }

        internal static ResultSetupTempArray GetResultSetupTempArray(BinaryReader br)
        {
            return new ResultSetupTempArray(br);
        }

        private ResultSetupTempArray(BinaryReader br)
        {
            MarkAsChild();
            // The tag string is read and discarded so the stream position advances past it; it is
            // not checked.
            EZChromBinaryUtilities.ReadString(br);
            uint ver = br.ReadUInt32();
            // Only version 1 is accepted; any other version aborts the load with an exception.
            if (ver != 1) throw new Exception("Invalid ResultSetupTempArray object version.");
            int numEntries = br.ReadInt32();
            for (int i = 0; i < numEntries; i++)
                this.Add(ResultSetupTemp.GetResultSetupTemp(br));
        }

        #endregion

        #region Constructors

        private ResultSetupTempArray()
        { MarkAsChild(); }

        #endregion
    }
}
