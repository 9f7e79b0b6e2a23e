/*
 * Holds one ARCO correction row for a D86 method: a percent-off value plus a child list of
 * correction factors, with one slot for each entry of D86Method.BaseArcoTemp. A row built with an
 * ID and percent off gets that many default factors at once, and SetFactor later fills the slot
 * whose base value matches a given percent off. Rule checking, rule suppression and clean marking
 * are passed on to the factor list. The row and its factors are written as a binary record or an
 * XML element, and the binary form is read back in the same field order.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using Csla;
using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// D86 ARCO Correction Data
    /// PercentOff Value for this correction profile.
    /// </summary>
    [Serializable]
    public class D86ArcoCorr : SimDisObjectBase.SimDisObjectBase<D86ArcoCorr>
    {
        #region Public Properties

        private static PropertyInfo<double> PercentOffProperty = RegisterProperty<double>(new PropertyInfo<double>("PercentOff", "PercentOff", 0.00));
        public double PercentOff
        {
            get
            {
                return GetProperty(PercentOffProperty);
            }
            set
            {
                SetProperty(PercentOffProperty, value);
            }
        }

        private static PropertyInfo<D86ArcoFactorArray> D86ArcoFactorArrayProperty = RegisterProperty<D86ArcoFactorArray>(new PropertyInfo<D86ArcoFactorArray>("D86ArcoFactorArray", "D86ArcoFactorArray", null));
        public D86ArcoFactorArray D86ArcoFactorArray
        {
            get
            {
                // The list is created empty on first read and stored with LoadProperty rather than
                // SetProperty. Every member here that uses D86ArcoFactorArray goes through this
                // getter, so none of them sees null.
                if (!FieldExistsAndIsNotNull(D86ArcoFactorArrayProperty))
                {
                    LoadProperty(D86ArcoFactorArrayProperty, D86ArcoFactorArray.NewD86ArcoFactorArray());
                }

                return GetProperty(D86ArcoFactorArrayProperty);
            }
        }
        #endregion public properites

        #region public methods

        #region public override methods

        /// <summary>
        /// Mark the object and all of this child objects as Clean
        /// </summary>
        public override void MarkAllClean()
        {
            // The children are marked clean before MarkOld marks this row itself.
            D86ArcoFactorArray.MarkAllClean();
            this.MarkOld();
        }

        /// <summary>
        /// Control the rule checking on this object.
        /// </summary>
        /// <value></value>
        /// <returns>true 
        /// if rules should be suppressed when object values change; 
        /// otherwise, false (the default).</returns>
        public override bool SuppressRuleChecking
        {
            get { return base.SuppressRuleChecking; }
            set
            {
                // record the setting on this object
                // and on all child objects
                base.SuppressRuleChecking = value;
                D86ArcoFactorArray.SuppressRuleChecking(value);
            }
        }

        /// <summary>
        /// Initiate the check rules on this object.
        /// </summary>
        public override void CheckRules()
        {
            // process my own rules
            base.CheckRules();
            // have my child object process their rules
            D86ArcoFactorArray.CheckRules();
        }

        #endregion public override methods

        #region validation rules methods

        protected override void AddBusinessRules()
        {
            // Flags this row when its ID matches another row's, through the NoIdDuplicates check
            // on the ID property.
            base.ValidationRules.AddRule<D86ArcoCorr>(NoIdDuplicates<D86ArcoCorr>, IDProperty);
        }
        #endregion validation rules methods

        #region public business methods

        /// <summary>
        /// Compares percentOff with every entry of BaseArcoTemp and writes factor into the slot at
        /// the same index for each match. With no match nothing changes, and a value listed twice
        /// in BaseArcoTemp would set both slots. Example: if BaseArcoTemp[2] compares equal to
        /// 10.0, SetFactor(10.0, 1.5) sets slot 2 to 1.5.
        /// </summary>
        internal void SetFactor(double percentOff, double factor)
        {
            for (int idx = 0; idx < D86Method.BaseArcoTemp.Length; ++idx)
            {
                if (Utils.MathEx.DoubleCompare(percentOff, D86Method.BaseArcoTemp[idx]) == 0)
                {
                    SetPFactor(idx, factor);
                }
            }
        }

        #endregion public business methods

        #endregion  //  public methods

        #region private methods

        private void ResetFactors()
        {
            // Drops any existing factors and adds one new, disabled factor per BaseArcoTemp entry,
            // so slot indices line up with the lookup in SetFactor.
            SetFactorCount(D86Method.BaseArcoTemp.Length);
        }

        private void SetPFactor(int nIdx, double factor)
        {
            // An index outside the list is ignored without error, including when a list read from
            // a stream has a different length from BaseArcoTemp.
            if (nIdx < 0 || nIdx >= D86ArcoFactorArray.Count)
            {
                return;
            }

            D86ArcoFactor arcoFactor = D86ArcoFactorArray[nIdx];
            // Enabled is set first, but assigning Factor then recomputes Enabled from the value,
            // so a factor of 0.0 leaves the slot disabled.
            arcoFactor.Enabled = true;
            arcoFactor.Factor = factor;
        }

        private void SetFactorCount(int nCount)
        {
            D86ArcoFactorArray.ClearWithoutUndo();
            for (int i = 0; i < nCount; ++i)
            {
                D86ArcoFactorArray.Add(D86ArcoFactor.NewD86ArcoFactor());
            }
        }

        #endregion  //  private methods

        #region stream IO

        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CD86ArcoCorr]");  // class name as string
            UInt32 nClassVersion = 1;       // version number to handle format changes
            bw.Write(nClassVersion);
            // Enabled is stored as the int 1 or 0. The field order here must match the
            // BinaryReader constructor exactly.
            bw.Write(Enabled ? 1 : 0);
            bw.Write(ID);
            bw.Write(PercentOff);

            D86ArcoFactorArray.WriteBinary(bw);
        }

        internal void WriteXml(XElement parent)
        {
            UInt32 classVersion = 1;       // version number to handle format changes
            XElement root = new XElement("D86ArcoCorr",
                        new XAttribute("ObjectVersion", classVersion),
                        new XAttribute("Enabled", Enabled),
                        new XAttribute("ID", ID),
                        new XAttribute("PercentOff", PercentOff)
            );
            // The factor list is nested inside this row's element before the row is added to its
            // parent.
            D86ArcoFactorArray.WriteXml(root);
            parent.Add(root);
        }

        internal static D86ArcoCorr NewD86ArcoCorr()
        {
            // Gives ID 0 and percent off 0.0, but still a factor list sized to BaseArcoTemp.
            return new D86ArcoCorr(0, 0.0);
        }
        internal static D86ArcoCorr NewD86ArcoCorr(int id, double percentOff)
        {
            return new D86ArcoCorr(id, percentOff);
        }

        internal static D86ArcoCorr GetD86ArcoCorr(BinaryReader br)
        {
            return new D86ArcoCorr(br);
        }

        private D86ArcoCorr(BinaryReader br)
        {
            MarkAsChild();
            // The class tag written by WriteBinary is read and discarded. Only version 1 is
            // accepted, and any other version throws.
            EZChromBinaryUtilities.ReadString(br);       // skip class name
            UInt32 nClassVersion = br.ReadUInt32();	// read version number to handle format changes
            if (nClassVersion != 1)
            {
                throw new Exception("Invalid D86ArcoCorr object version.");
            }

            // Any positive int reads as enabled, and zero or a negative value reads as disabled.
            LoadProperty(EnabledProperty, br.ReadInt32() > 0 ? true : false);
            LoadProperty(IDProperty, br.ReadInt32());
            LoadProperty(PercentOffProperty, br.ReadDouble());

            // The factor list's record follows the row fields directly in the stream.
            LoadProperty(D86ArcoFactorArrayProperty, D86ArcoFactorArray.GetD86ArcoFactorArray(br));

            MarkOld();
        }

        private D86ArcoCorr(int id, double percentOff)
        {
            MarkAsChild();
            LoadProperty(IDProperty, id);
            LoadProperty(PercentOffProperty, percentOff);
            // Only this constructor allocates the factor slots.
            ResetFactors();
        }

        public D86ArcoCorr()
        {
            // Leaves ID and percent off unloaded and adds no factors; the getter later supplies an
            // empty list.
            MarkAsChild();
        }

        #endregion  //  stream IO
    }   // D86ArcoCorr
}
