/*
 * Stores the Reid vapor pressure settings of a SimDis setup: whether RVP is calculated, its result
 * ID and name, and the cut list it owns. Reset rebuilds a default cut list from
 * D86Method.BaseTemperature and fills in default settings. The object writes itself, then its cut
 * list, to a versioned binary record or XML element, and the private BinaryReader constructor
 * reads them in that same order. A validation rule checks RvpID against the parent setup for
 * duplicate result IDs.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla;
using Csla.Core;
using Csla.Validation;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class ReidVaporMethod : GcBusinessBase<ReidVaporMethod>
    {
        /// <summary>
        /// CalcRVP is registered with a default of true.
        /// </summary>
        private static PropertyInfo<bool> CalcRVPProperty = RegisterProperty<bool>(new PropertyInfo<bool>("CalcRVP", "CalcRVP", true));
        public bool CalcRVP
        {
            get { return GetProperty(CalcRVPProperty); }
            // After a change, CheckRules reruns this object's rules, including the duplicate RvpID
            // check.
            set { SetProperty(CalcRVPProperty, value); CheckRules(); }
        }

        private static PropertyInfo<int> RvpIDProperty = RegisterProperty<int>(new PropertyInfo<int>("RvpID", "RvpID", 0));
        public int RvpID
        {
            get { return GetProperty(RvpIDProperty); }
            set { SetProperty(RvpIDProperty, value); }
        }

        private static PropertyInfo<string> RvpNameProperty = RegisterProperty<string>(new PropertyInfo<string>("RvpName", "RvpName", string.Empty));
        public string RvpName
        {
            get { return GetProperty(RvpNameProperty); }
            set { SetProperty(RvpNameProperty, value); }
        }

        private static PropertyInfo<ReidVaporCutArray> ReidVaporCutArrayProperty = RegisterProperty<ReidVaporCutArray>(new PropertyInfo<ReidVaporCutArray>("ReidVaporCutArray", "ReidVaporCutArray", null));
        public ReidVaporCutArray ReidVaporCutArray
        {
            get
            {
                // Created on first read through LoadProperty, so the getter never returns null and
                // merely reading it does not mark the method dirty.
                if (!FieldExistsAndIsNotNull(ReidVaporCutArrayProperty))
                {
                    LoadProperty(ReidVaporCutArrayProperty, ReidVaporCutArray.NewReidVaporCutArray());
                }
                return GetProperty(ReidVaporCutArrayProperty);
            }
        }

        internal void Reset()
        {
            this.ReidVaporCutArray.ClearWithoutUndo();

            int id = 1;
            double temp;
            // Adds one cut per base temperature, with IDs 1, 2, 3 and so on; each starts with only
            // FromTemp set and ToTemp 0.0 until FillToTemp runs.
            foreach (double t in D86Method.BaseTemperature)
            {
                temp = t;
                this.ReidVaporCutArray.Add(ReidVaporCut.NewReidVaporCut(id++, temp));
            }

            ReidVaporCutArray.FillToTemp();
            ReidVaporCutArray.FillAvgTemp();
            // SetAvgTemp runs last, so its fixed averages replace whatever FillAvgTemp wrote at
            // those positions.
            ReidVaporCutArray.SetAvgTemp();

            // Default result ID, calculation flag and name.
            RvpID = 600;
            CalcRVP = true;
            RvpName = "RVP";
        }

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CReidVaporMethod]");

            uint objectVersion = 1;
            bw.Write(objectVersion);

            bw.Write(CalcRVP ? 1 : 0);
            bw.Write(RvpID);
            EZChromBinaryUtilities.WriteString(bw, RvpName);

            // The nested cut list follows this object's own fields, and the reader loads it last
            // as well.
            this.ReidVaporCutArray.WriteBinary(bw);
        }

        internal void WriteXml(XElement parent)
        {
            uint objectVersion = 1;
            var xele =
                new XElement("ReidVaporMethod",
                        new XAttribute("ObjectVersion", objectVersion),
                        new XAttribute("CalcRVP", CalcRVP),
                        new XAttribute("RvpID", RvpID),
                        new XAttribute("RvpName", RvpName)
                    );

            this.ReidVaporCutArray.WriteXml(xele);

            parent.Add(xele);
        }

        /// <summary>
        /// Inidcates that the current object has been saved to the database.  The dirty flag will
        /// be cleared, indicating that the object has no changes that have yet to be saved.
        /// </summary>
        public override void MarkAllClean()
        {
            // The cut list is only cleaned when it already exists and is dirty; reading it here
            // first would create an empty list.
            if (FieldExistsAndIsNotNull(ReidVaporCutArrayProperty) && (this.ReidVaporCutArray.IsDirty))
            {
                this.ReidVaporCutArray.MarkAllClean();
            }

            // Marks this object as existing and unchanged after its child is cleaned.
            this.MarkOld();
        }

        /// <summary>
        /// Adds the business rules for this object.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.ValidationRules.AddRule<ReidVaporMethod>(NoIdDuplicates, ReidVaporMethod.RvpIDProperty);
        }

        /// <summary>
        /// Asks the parent setup whether RvpID clashes with another result ID; a method with no
        /// parent always passes.
        /// </summary>
        private static bool NoIdDuplicates(ReidVaporMethod rvm, RuleArgs e)
        {
            bool isValid = true;

            SimDisSetup setup = (SimDisSetup)rvm.Parent;
            if (setup != null)
            {
                if (!setup.ValidateSimDisObjectId(rvm.ReadProperty(RvpIDProperty), rvm, string.Empty))
                {
                    e.Description = string.Format("Duplicate SimDis result IDs found");
                    isValid = false;
                }
            }

            return isValid;
        }

        internal static ReidVaporMethod NewReidVaporMethod()
        {
            return new ReidVaporMethod();
        }

        internal static ReidVaporMethod GetReidVaporMethod(BinaryReader br)
        {
            return new ReidVaporMethod(br);
        }

        private ReidVaporMethod(BinaryReader br)
        {
            MarkAsChild();

            EZChromBinaryUtilities.ReadString(br);

            var objectVersion = br.ReadUInt32();
            if (objectVersion != 1)
            {
                throw new Exception("Invalid ReidVaporMethod object version.");
            }

            // Order is calc flag, RvpID, name, then the nested cut list, matching WriteBinary.
            LoadProperty<bool>(CalcRVPProperty, br.ReadInt32() > 0);
            LoadProperty<int>(RvpIDProperty, br.ReadInt32());
            LoadProperty<string>(RvpNameProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty<ReidVaporCutArray>(ReidVaporCutArrayProperty, ReidVaporCutArray.GetReidVaporCutArray(br));

            // Loaded data counts as saved, not new or changed.
            this.MarkOld();
        }

        private ReidVaporMethod()
        {
            MarkAsChild();
        }
    }
}
