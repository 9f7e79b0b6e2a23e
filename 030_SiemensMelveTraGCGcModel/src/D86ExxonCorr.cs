namespace Siemens.MelveTra.GC.GcModel
{
    using System;
    using System.Xml.Linq;
    using System.IO;
    using Csla;
    using Csla.Validation;
    using ObjectBase;
    using SimDisObjectBase;

    /// <summary>
    /// Sim Dis Exxon Distillation Temperature Correction class.
    /// </summary>
    [Serializable()]
    public class D86ExxonCorr : SimDisObjectBase<D86ExxonCorr>
    {
        #region Properties
        /// <summary>
        /// Correction coefficient.
        /// </summary>
        private static PropertyInfo<D86ExxonCoeffArray> D86ExxonCoeffArrayProperty = RegisterProperty<D86ExxonCoeffArray>(new PropertyInfo<D86ExxonCoeffArray>("D86ExxonCoeffArray", "D86ExxonCoeffArray", (D86ExxonCoeffArray)null)); 
        /// <summary>
        /// Correction coefficient list.
        /// </summary>
        public D86ExxonCoeffArray D86ExxonCoeffArray
        {
            get
            {
                // The coefficient list is created the first time it is read, so this getter never
                // returns null and the write methods can always call it.
                if (FieldExistsAndIsNotNull(D86ExxonCoeffArrayProperty) == false)
                {   
                    LoadProperty<D86ExxonCoeffArray>(D86ExxonCoeffArrayProperty, D86ExxonCoeffArray.NewD86ExxonCoeffArray());
                }

                return GetProperty<D86ExxonCoeffArray>(D86ExxonCoeffArrayProperty); 
            }
        }


        /// <summary>
        /// Exxon cut array.
        /// </summary>
        private static PropertyInfo<D86ExxonCutArray> D86ExxonCutArrayProperty = RegisterProperty<D86ExxonCutArray>(new PropertyInfo<D86ExxonCutArray>("D86ExxonCutArray", "D86ExxonCutArray", (D86ExxonCutArray) null));
        /// <summary>
        /// Exxon cut array.
        /// </summary>
        public D86ExxonCutArray D86ExxonCutArray
        {
            // The cut array is a shared link set by the constructor or by SetLink on the
            // correction array, and it can be null; it is not part of the binary or XML output.
            get { return GetProperty<D86ExxonCutArray>(D86ExxonCutArrayProperty); }
            set { SetProperty<D86ExxonCutArray>(D86ExxonCutArrayProperty, value); }
        }
        #endregion Properties

        #region Factory Methods

        /// <summary>
        /// Insert a D86 Exxon coefficient.
        /// </summary>
        /// <param name="nIndex">Passed in nIndex.</param>
        /// <param name="coeff">The coefficient.</param>
        internal void InsertCoeff(int nIndex, D86ExxonCoeff coeff)
        {
            // A null coefficient is replaced by a new default one, so the list never holds a null
            // entry from this path.
            if (coeff == null)
            {
                coeff = D86ExxonCoeff.NewD86ExxonCoeff();
            }
            this.D86ExxonCoeffArray.Insert(nIndex, coeff);
        }

        /// <summary>
        /// Write method.
        /// </summary>
        /// <param name="bw">The bw.</param>
        internal void WriteBinary(BinaryWriter bw)
        {
            // Write push object
            EZChromBinaryUtilities.WriteString(bw, "[CD86ExxonCorr]");

            uint ObjectVersion = 1;
            bw.Write(ObjectVersion);
            // Enabled is written as an Int32 of 1 or 0; the reader treats any value above zero as
            // true.
            bw.Write(Enabled? 1:0);
            bw.Write(ID);
            // The coefficient list is written inline after the ID, so the reader must read the
            // fields in this same order.
            D86ExxonCoeffArray.WriteBinary(bw);
        }

        /// <summary>
        /// Write XML method.
        /// </summary>
        /// <param name="parent">The parent.</param>
        internal void WriteXml(XElement parent)
        {
            // Write push object
            uint ObjectVersion = 1;
            XElement xetop = new XElement("D86ExxonCorr",
                 new XAttribute("ObjectVersion", ObjectVersion),
                 new XAttribute("Enabled", this.Enabled),
                 new XAttribute("ID", this.ID)
                 );

            D86ExxonCoeffArray.WriteXml(xetop);

            parent.Add(xetop);
            
        }
        /// <summary>
        /// Mark all properties(objects) as clean and treat them as old.
        /// </summary>
        public override void MarkAllClean()
        {
            // Checks the field directly so the lazy getter does not create an empty list just to
            // mark it clean.
            if (FieldExistsAndIsNotNull(D86ExxonCoeffArrayProperty))
            {
                if (D86ExxonCoeffArray.IsDirty)
                    D86ExxonCoeffArray.MarkAllClean();
            }

            if (FieldExistsAndIsNotNull(D86ExxonCutArrayProperty))
            {
                if (D86ExxonCutArray.IsDirty)
                    D86ExxonCutArray.MarkAllClean();
            }

            // Marks this object old, so later saves treat it as existing data and not as a new
            // insert.
            MarkOld();
        }
        /// <summary>
        /// Create a new D86ExxonCorr object.
        /// </summary>
        /// <param name="id">Passed in id.</param>
        /// <param name="cutArray">Passed in cutArray.</param>
        /// <returns>A new D86ExxonCorr object.</returns>
        internal static D86ExxonCorr NewD86ExxonCorr(int id, D86ExxonCutArray cutArray)
        {
            return new D86ExxonCorr(id, cutArray);
        }

        /// <summary>
        /// Get an D86 ExxonCorr object.
        /// </summary>
        /// <param name="br">The binary reader.</param>
        /// <returns>An D86ExxonCorr object.</returns>
        internal static D86ExxonCorr GetD86ExxonCorr(BinaryReader br)
        {
            return new D86ExxonCorr(br);
        }

        #endregion Factory Methods

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="D86ExxonCorr"/> object.
        /// </summary>
        /// <param name="br">The binary reader.</param>
        private D86ExxonCorr(BinaryReader br)
            : base()
        {
            this.MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32();
            if (version != 1)
            {
                throw new Exception("Invalid D86ExxonCorr object version.");
            }
            this.LoadProperty<bool>(EnabledProperty, br.ReadInt32() > 0 ? true : false);
            this.LoadProperty<int>(IDProperty, br.ReadInt32());
            // The cut array link is not read here; it stays null until SetLink on the correction
            // array assigns it.
            this.LoadProperty<D86ExxonCoeffArray>(D86ExxonCoeffArrayProperty, D86ExxonCoeffArray.GetD86ExxonCoeffArray(br));

            MarkOld();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="D86ExxonCorr"/> object.
        /// </summary>
        /// <param name="id">Passed in id.</param>
        /// <param name="cutArray">Passed in cutArray.</param>
        private D86ExxonCorr(int id, D86ExxonCutArray cutArray)
            : base()
        {
            this.MarkAsChild();
            this.LoadProperty<int>(IDProperty, id);
            // The cut array is stored as a reference, not copied, so it is shared with the caller.
            this.LoadProperty<D86ExxonCutArray>(D86ExxonCutArrayProperty, cutArray);
        }
        #endregion
    }
}
