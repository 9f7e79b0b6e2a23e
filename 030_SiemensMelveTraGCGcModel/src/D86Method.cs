/*
 * Holds the settings of a D86 conversion method as a CSLA child business object: a blend factor,
 * two name patterns and four child collections (percent-off corrections, temperatures, cuts and
 * coefficient corrections). The collections are created empty on first access and filled with the
 * built-in static tables by Reset. The object is written to a binary stream or an XML element in
 * one fixed field order. The binary constructor reads the same order back, so the writer and the
 * reader must change together. Reset fills the temperature and cut collections before building the
 * coefficient corrections that refer to both, and links them last.
 */
using System;
using Csla;
using Csla.Validation;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.IO;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel.ObjectBase;


namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class D86Method : GcBusinessBase<D86Method>
    {
        #region Business Properties

        private static PropertyInfo<double> BlendFactorProperty = RegisterProperty<double>(new PropertyInfo<double>("BlendFactor", "BlendFactor", 0));
        public double BlendFactor
        {
            get { return GetProperty(BlendFactorProperty); }
            set { SetProperty(BlendFactorProperty, value); }
        }

        /// <summary>
        /// Default pattern for an object that has not been reset or loaded; Reset and the binary
        /// constructor overwrite it.
        /// </summary>
        private static PropertyInfo<string> D86ArcoNameProperty = RegisterProperty<string>(new PropertyInfo<string>("D86ArcoName", "D86ArcoName", "D86: #% Off"));
        public string D86ArcoName
        {
            get { return GetProperty(D86ArcoNameProperty); }
            set { SetProperty(D86ArcoNameProperty, value); }
        }

        private static PropertyInfo<string> D86ExxonNameProperty = RegisterProperty<string>(new PropertyInfo<string>("D86ExxonName", "D86ExxonName", "D86: %Off at #"));
        public string D86ExxonName
        {
            get { return GetProperty(D86ExxonNameProperty); }
            set { SetProperty(D86ExxonNameProperty, value); }
        }

        /// <summary>
        /// Registered with a null default so the getter below can see that the field is unset and
        /// create an empty collection on demand.
        /// </summary>
        private static PropertyInfo<D86ArcoCorrArray> D86ArcoCorrArrayProperty = RegisterProperty<D86ArcoCorrArray>(new PropertyInfo<D86ArcoCorrArray>("D86ArcoCorrArray", "D86ArcoCorrArray", null));
        public D86ArcoCorrArray D86ArcoCorrArray
        {
            get
            {
                // The first read creates an empty collection through LoadProperty, which in CSLA
                // sets the field without SetProperty's change tracking, so reading the property
                // alone does not mark this object dirty.
                if (!(FieldExistsAndIsNotNull(D86ArcoCorrArrayProperty)))
                    LoadProperty(D86ArcoCorrArrayProperty, Siemens.MelveTra.GC.GcModel.D86ArcoCorrArray.NewD86ArcoCorrArray());
                return GetProperty(D86ArcoCorrArrayProperty);
            }
        }

        private static PropertyInfo<D86ExxonTempArray> D86ExxonTempArrayProperty = RegisterProperty<D86ExxonTempArray>(new PropertyInfo<D86ExxonTempArray>("D86ExxonTempArray", "D86ExxonTempArray", null));
        public D86ExxonTempArray D86ExxonTempArray
        {
            get
            {
                if (!(FieldExistsAndIsNotNull(D86ExxonTempArrayProperty)))
                    LoadProperty(D86ExxonTempArrayProperty, Siemens.MelveTra.GC.GcModel.D86ExxonTempArray.NewD86ExxonTempArray());
                return GetProperty(D86ExxonTempArrayProperty);
            }
        }

        private static PropertyInfo<D86ExxonCutArray> D86ExxonCutArrayProperty = RegisterProperty<D86ExxonCutArray>(new PropertyInfo<D86ExxonCutArray>("D86ExxonCutArray", "D86ExxonCutArray", null));
        public D86ExxonCutArray D86ExxonCutArray
        {
            get
            {
                if (!(FieldExistsAndIsNotNull(D86ExxonCutArrayProperty)))
                    LoadProperty(D86ExxonCutArrayProperty, Siemens.MelveTra.GC.GcModel.D86ExxonCutArray.NewD86ExxonCutArray());
                return GetProperty(D86ExxonCutArrayProperty);
            }
        }

        private static PropertyInfo<D86ExxonCorrArray> D86ExxonCorrArrayProperty = RegisterProperty<D86ExxonCorrArray>(new PropertyInfo<D86ExxonCorrArray>("D86ExxonCorrArray", "D86ExxonCorrArray", null));
        public D86ExxonCorrArray D86ExxonCorrArray
        {
            get
            {
                if (!(FieldExistsAndIsNotNull(D86ExxonCorrArrayProperty)))
                    LoadProperty(D86ExxonCorrArrayProperty, Siemens.MelveTra.GC.GcModel.D86ExxonCorrArray.NewD86ExxonCorrArray());
                return GetProperty(D86ExxonCorrArrayProperty);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds every collection from the static base tables and resets the scalar fields; the
        /// steps depend on their order, as noted below.
        /// </summary>
        internal void Reset()
        {
            // The existing entries are cleared first so the additions below start from empty
            // collections; the percent-off collection is cleared without recording undo state.
            D86ExxonCorrArray.Reset();
            D86ExxonCutArray.Reset();
            D86ExxonTempArray.Reset();
            D86ArcoCorrArray.ClearWithoutUndo();

            BlendFactor = 0;
            D86ArcoName = "D86: %s%% Off";
            D86ExxonName = "D86: %%Off at %s%s";

            // Cut IDs start at 1 and increase by one for each base cut temperature.
            int id = 1;

            foreach (double cutTemp in BaseExxonCutTemp)
            {
                double t = cutTemp;
                D86ExxonCutArray.Add(D86ExxonCut.NewD86ExxonCut(id++, t));
            }
            // Rules are suspended while the derived cut values are filled, so they run once, in
            // CheckRules, on the finished collection rather than on each intermediate state.
            D86ExxonCutArray.SuppressRuleChecking(true);
            D86ExxonCutArray.FillToTemp();
            D86ExxonCutArray.SetAvgTemp();
            D86ExxonCutArray.FillAvgTemp();
            D86ExxonCutArray.SuppressRuleChecking(false);
            D86ExxonCutArray.CheckRules();

            // Temperature IDs start at 500, which gives 500 to 506 for the seven base
            // temperatures; the coefficients below refer to temperatures by these IDs.
            id = 500;
            foreach (double exxonTemp in BaseExxonTemp)
            {
                double t = exxonTemp;
                D86ExxonTempArray.Add(D86ExxonTemp.NewD86ExxonTemp(id++, t));
            }

            // Builds one coefficient correction per cut, each holding one coefficient per
            // temperature, read from the flat base coefficient table in row-major order. With
            // seven temperatures, cut i = 2 and temperature j = 3 give index 2 * 7 + 3 = 17, which
            // holds 1.18. The index stays within the 105 table entries only while there are at
            // most 15 cuts and 7 temperatures.
            id = 1;
            for (int i = 0; i < D86ExxonCutArray.Count; i++)
            {
                D86ExxonCorr exxonCorr = D86ExxonCorr.NewD86ExxonCorr(id++, D86ExxonCutArray);
                for (int j = 0; j < D86ExxonTempArray.Count; j++)
                {
                    int coeffIndex = i * D86ExxonTempArray.Count + j;
                    double coeffValue = BaseExxonCoeff[coeffIndex];
                    // Each coefficient is keyed by the temperature's ID rather than its position,
                    // and it receives the temperature collection itself.
                    D86ExxonCoeff exxonCoeff = D86ExxonCoeff.NewD86ExxonCoeff(D86ExxonTempArray[j].ID, coeffValue, D86ExxonTempArray);
                    exxonCorr.InsertCoeff(j, exxonCoeff);
                }
                D86ExxonCorrArray.Add(exxonCorr);
            }

            // Percent-off entries get IDs 1 to 16 here; they are renumbered from 400 after entries
            // without factors are removed.
            id = 1;
            foreach (double percentOff in BasePercentOff)
            {
                double p = percentOff;

                D86ArcoCorrArray.Add(D86ArcoCorr.NewD86ArcoCorr(id++, p));
            }

            // Each block below finds the entry for one percent-off value, compared through
            // MathEx.DoubleCompare rather than ==, and sets its factors. If a value is not found,
            // its block is skipped. The percent-off values 40, 60, 65, 75, 85 and 95 get no
            // SetFactor calls here.
            D86ArcoCorrArray.SuppressRuleChecking(true);
            D86ArcoCorr arcoCorr = D86ArcoCorrArray.FirstOrDefault(p => MathEx.DoubleCompare(p.PercentOff, 0.5) == 0);
            if (arcoCorr != null)
            {
                arcoCorr.SetFactor(0, 24.64);
                arcoCorr.SetFactor(0.5, 0.34795);
                arcoCorr.SetFactor(10, 0.58289);
            }
            arcoCorr = D86ArcoCorrArray.FirstOrDefault(p => MathEx.DoubleCompare(p.PercentOff, 5.0) == 0);
            if (arcoCorr != null)
            {
                arcoCorr.SetFactor(0, 21.538);
                arcoCorr.SetFactor(10, 0.86493);
                arcoCorr.SetFactor(20, 0.39637);
                arcoCorr.SetFactor(30, (-0.31297));
            }
            arcoCorr = D86ArcoCorrArray.FirstOrDefault(p => MathEx.DoubleCompare(p.PercentOff, 10.0) == 0);
            if (arcoCorr != null)
            {
                arcoCorr.SetFactor(0, 17.913);
                arcoCorr.SetFactor(10, 0.61562);
                arcoCorr.SetFactor(20, 0.3511);
            }
            arcoCorr = D86ArcoCorrArray.FirstOrDefault(p => MathEx.DoubleCompare(p.PercentOff, 20.0) == 0);
            if (arcoCorr != null)
            {
                arcoCorr.SetFactor(0, 12.121);
                arcoCorr.SetFactor(10, 0.21713);
                arcoCorr.SetFactor(20, 0.27528);
                arcoCorr.SetFactor(30, 0.48903);
            }
            arcoCorr = D86ArcoCorrArray.FirstOrDefault(p => MathEx.DoubleCompare(p.PercentOff, 30.0) == 0);
            if (arcoCorr != null)
            {
                arcoCorr.SetFactor(0, 7.7581);
                arcoCorr.SetFactor(20, 0.28368);
                arcoCorr.SetFactor(30, 0.47391);
                arcoCorr.SetFactor(50, 0.22784);
            }
            arcoCorr = D86ArcoCorrArray.FirstOrDefault(p => MathEx.DoubleCompare(p.PercentOff, 50.0) == 0);
            if (arcoCorr != null)
            {
                arcoCorr.SetFactor(0, 2.2817);
                arcoCorr.SetFactor(50, 0.97597);
            }
            arcoCorr = D86ArcoCorrArray.FirstOrDefault(p => MathEx.DoubleCompare(p.PercentOff, 70.0) == 0);
            if (arcoCorr != null)
            {
                arcoCorr.SetFactor(0, -0.31273);
                arcoCorr.SetFactor(30, 0.10159);
                arcoCorr.SetFactor(70, 0.3326);
                arcoCorr.SetFactor(80, 0.51975);
            }
            arcoCorr = D86ArcoCorrArray.FirstOrDefault(p => MathEx.DoubleCompare(p.PercentOff, 80.0) == 0);
            if (arcoCorr != null)
            {
                arcoCorr.SetFactor(0, -0.8594);
                arcoCorr.SetFactor(80, 0.75936);
                arcoCorr.SetFactor(95, 0.28333);
                arcoCorr.SetFactor(99.5, -0.09975);
            }
            arcoCorr = D86ArcoCorrArray.FirstOrDefault(p => MathEx.DoubleCompare(p.PercentOff, 90.0) == 0);
            if (arcoCorr != null)
            {
                arcoCorr.SetFactor(0, -2.2751);
                arcoCorr.SetFactor(90, 0.61459);
                arcoCorr.SetFactor(95, 0.31909);
            }
            arcoCorr = D86ArcoCorrArray.FirstOrDefault(p => MathEx.DoubleCompare(p.PercentOff, 99.5) == 0);
            if (arcoCorr != null)
            {
                arcoCorr.SetFactor(0, 16.706);
                arcoCorr.SetFactor(90, -0.59208);
                arcoCorr.SetFactor(95, 1.14826);
                arcoCorr.SetFactor(99.5, 0.31542);
            }

            // Removes entries that have no enabled factor and gives the rest consecutive IDs in
            // list order, starting at 400.
            id = 400;
            int index = 0;
            while (index < D86ArcoCorrArray.Count)
            {
                D86ArcoCorr tempArcoSetting = D86ArcoCorrArray[index];
                if (tempArcoSetting == null)
                {
                    D86ArcoCorrArray.RemoveWithoutUndo(tempArcoSetting);
                }
                else
                {
                    if (tempArcoSetting.D86ArcoFactorArray.Any(p => p.Enabled))
                    {
                        // The index advances only when an entry is kept. After a removal, the next
                        // entry shifts into the same index and is examined without being skipped.
                        // For example, if ten entries remain, they get IDs 400 to 409.
                        index++;
                        tempArcoSetting.ID = id++;
                    }
                    else
                    {
                        tempArcoSetting = D86ArcoCorrArray[index];
                        D86ArcoCorrArray.RemoveWithoutUndo(tempArcoSetting);
                        // The removed entry is also disposed, so it must not be used again.
                        tempArcoSetting.Dispose();
                    }
                }
            }
            // Rules run once here, on the final set of percent-off entries.
            D86ArcoCorrArray.SuppressRuleChecking(false);
            D86ArcoCorrArray.CheckRules();

            // Linking comes after both the temperature and cut collections hold their final
            // entries, so the corrections refer to the filled collections.
            D86ExxonCorrArray.SetLink(D86ExxonTempArray, D86ExxonCutArray);
        }

        /// <summary>
        /// Writes a header string, version 1, the scalar fields and then the four collections. The
        /// binary constructor reads exactly this order, so any added field needs a matching read
        /// there.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CD86Method]");
            uint version = 1;
            bw.Write(version);
            bw.Write(BlendFactor);
            EZChromBinaryUtilities.WriteString(bw, D86ArcoName);
            EZChromBinaryUtilities.WriteString(bw, D86ExxonName);
            D86ArcoCorrArray.WriteBinary(bw);
            D86ExxonTempArray.WriteBinary(bw);
            D86ExxonCutArray.WriteBinary(bw);
            D86ExxonCorrArray.WriteBinary(bw);
        }

        /// <summary>
        /// Stores the scalar values as attributes of a new element and appends the collections as
        /// its children in the same order as the binary form. The element is added to the parent
        /// only after it is complete.
        /// </summary>
        internal void WriteXml(XElement parent)
        {
            uint version = 1;
            XElement child = new XElement("D86Method",
                                          new XAttribute("ObjectVersion", version),
                                          new XAttribute("BlendFactor", BlendFactor),
                                          new XAttribute("D86ArcoName", D86ArcoName),
                                          new XAttribute("D86ExxonName", D86ExxonName));
            D86ArcoCorrArray.WriteXml(child);
            D86ExxonTempArray.WriteXml(child);
            D86ExxonCutArray.WriteXml(child);
            D86ExxonCorrArray.WriteXml(child);
            parent.Add(child);
        }

        /// <summary>
        /// Each collection is checked with FieldExistsAndIsNotNull before its property is read, so
        /// a collection that was never created is not created just to be marked clean. MarkOld then
        /// marks this object itself as neither new nor dirty.
        /// </summary>
        public override void MarkAllClean()
        {
            if ((FieldExistsAndIsNotNull(D86ArcoCorrArrayProperty) && D86ArcoCorrArray.IsDirty))
            {
                D86ArcoCorrArray.MarkAllClean();
            }
            if ((FieldExistsAndIsNotNull(D86ExxonTempArrayProperty) && D86ExxonTempArray.IsDirty))
            {
                D86ExxonTempArray.MarkAllClean();
            }
            if ((FieldExistsAndIsNotNull(D86ExxonCutArrayProperty) && D86ExxonCutArray.IsDirty))
            {
                D86ExxonCutArray.MarkAllClean();
            }
            if ((FieldExistsAndIsNotNull(D86ExxonCorrArrayProperty) && D86ExxonCorrArray.IsDirty))
            {
                D86ExxonCorrArray.MarkAllClean();
            }
            MarkOld();
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// The new object has the registered defaults and no collections yet; call Reset to fill it
        /// from the base tables.
        /// </summary>
        internal static D86Method NewD86Method()
        {
            return new D86Method();
        }

        /// <summary>
        /// Reads one object from the stream's current position and leaves the stream positioned
        /// after the last collection.
        /// </summary>
        internal static D86Method GetD86Method(BinaryReader br)
        {
            return new D86Method(br);
        }

        #endregion

        #region Constructor

        private D86Method(BinaryReader br)
        {
            // MarkAsChild makes this a CSLA child object, which is saved through its parent rather
            // than on its own.
            MarkAsChild();  

            // The header string is read and discarded without checking its text; only the version
            // number is checked.
            EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32();
            // Any version other than 1 throws before a field is read, so a stream with a different
            // layout is rejected.
            if (version != 1)
                throw new Exception("Invalid D86Method object version.");
            LoadProperty(BlendFactorProperty, br.ReadDouble());
            LoadProperty(D86ArcoNameProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty(D86ExxonNameProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty(D86ArcoCorrArrayProperty, Siemens.MelveTra.GC.GcModel.D86ArcoCorrArray.GetD86ArcoCorrArray(br));
            LoadProperty(D86ExxonTempArrayProperty, Siemens.MelveTra.GC.GcModel.D86ExxonTempArray.GetD86ExxonTempArray(br));
            LoadProperty(D86ExxonCutArrayProperty, Siemens.MelveTra.GC.GcModel.D86ExxonCutArray.GetD86ExxonCutArray(br));
            LoadProperty(D86ExxonCorrArrayProperty, Siemens.MelveTra.GC.GcModel.D86ExxonCorrArray.GetD86ExxonCorrArray(br));

            // LoadProperty set the fields without marking them dirty, and MarkOld marks the loaded
            // object as existing rather than new.
            MarkOld();
        }

        private D86Method()
        {
            MarkAsChild();
        }
        #endregion

        #region Static Members

        /// <summary>
        /// Percent-off values for which Reset creates correction entries, 16 in all.
        /// </summary>
        public static double[] BasePercentOff =
        {
            0.5,5,10,20,30,40,50,60,65,70,75,80,85,90,95,99.5
        };

        /// <summary>
        /// Constants.RT_NONE followed by 27 temperatures; every base cut temperature is also one of
        /// these values.
        /// </summary>
        public static double[] BaseTemperature = 
        {
            Constants.RT_NONE,
            -31.7,-10.6,10,30.6,38.9,52.2,57.8,62.8,69.4,79.4,87.8,92.2,97.8,104.4,
            113.9,122.2,132.2,140.6,148.9,155.6,167.2,178.9,191.1,201.7,212.2,225.6,
            236.7
        };

        /// <summary>
        /// These 11 values are the factor keys; each key that Reset passes to SetFactor is one of
        /// them.
        /// </summary>
        public static double[] BaseArcoTemp =
        {
            0,0.5,10,20,30,50,70,80,90,95,99.5
        };

        /// <summary>
        /// Seven temperatures, which is the column count of the coefficient table; Reset turns them
        /// into entries with IDs 500 to 506.
        /// </summary>
        public static double[] BaseExxonTemp =
        {
            55,60,70,100,135,150,180
        };

        /// <summary>
        /// Fifteen cut temperatures, starting with Constants.RT_NONE; the count matches the 15 rows
        /// of the coefficient table.
        /// </summary>
        public static double[] BaseExxonCutTemp =
        {
            Constants.RT_NONE,
            -10.6,10,30.6,52.2,62.8,79.4,92.2,104.4,113.9,140.6,148.9,
            167.2,191.1,212.2
        };

        /// <summary>
        /// Row-major table of 15 rows by 7 columns, with one row per cut and one column per
        /// temperature; Reset reads it at index cut * 7 + temperature.
        /// </summary>
        public static double[] BaseExxonCoeff =
        {
            1.79, 1.59, 1.32, 1.03, 1.02, 1.02, 1,
            1.63, 1.55, 1.39, 1.04, 1.02, 1.02, 1,
            0.74, 0.87, 1.09, 1.18, 1.02, 1.02, 1,
            0.50, 0.64, 0.91, 1.25, 1.02, 1.02, 1,
            0.16, 0.26, 0.49, 1.15, 1.05, 1.02, 1,
            0.01, 0.09, 0.27, 0.97, 1.10, 1.03, 1,
           -0.11,-0.06, 0.07, 0.68, 1.17, 1.08, 1,
           -0.14,-0.10,-0.02, 0.41, 1.12, 1.11, 1,
           -0.18,-0.15,-0.090,0.20, 1.03, 1.14, 1,
           -0.18,-0.17,-0.14,-0.06, 0.65, 1.01, 1.03,
           -0.25,-0.24,-0.22,-0.25, 0.25, 0.72, 1.08,
           -0.20,-0.19,-0.18,-0.26, -0.03, 0.36,1.05,
           -0.19,-0.18,-0.18,-0.32,-0.29, -0.10, 0.80,
           -0.18,-0.18,-0.18,-0.34,-0.48,-0.47,0.09,
           -0.17,-0.17,-0.17,-0.34,-0.55,-0.63,-0.52
        };

        #endregion
    }
}
