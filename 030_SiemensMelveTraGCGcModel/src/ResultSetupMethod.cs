/*
 * Holds the result-naming settings of a method: three base IDs, three name templates and three
 * child lists of temperature, cut and volume entries. The list getters create an empty list on
 * first access, so callers never receive null. Reset rebuilds all three lists from the D86Method
 * tables, giving consecutive IDs from each base, then fills ToTemp values and disables the volume
 * and cut entries while rule checking is suppressed. WriteBinary and the binary constructor share
 * one field order: header, version, the three IDs, the three names, then the temp, cut and vol
 * lists. WriteXml follows the same order. MarkAllClean cleans only lists that already exist and
 * are dirty.
 */
using System;
using System.IO;
using Csla;
using System.Linq;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Tasks: RAW, STRG, YIEL, VARI, LMTS, EXTP
    /// Filters-> Raw-> sim dis time series files, Calcs, Header Statistics 
    /// </summary>
    [Serializable]
    public class ResultSetupMethod : ObjectBase.GcBusinessBase<ResultSetupMethod>
    {
        #region Property Definitions
        /// <summary>
        /// Each base ID is the first ID given to its list's entries, and Reset sets them to 100,
        /// 200 and 300.
        /// </summary>
        private static PropertyInfo<int> BaseTempIDProperty = RegisterProperty<int>(new PropertyInfo<int>("BaseTempID", "BaseTempID", 0));
        private static PropertyInfo<int> BaseCutIDProperty = RegisterProperty<int>(new PropertyInfo<int>("BaseCutID", "BaseCutID", 0));
        private static PropertyInfo<int> BaseVolIDProperty = RegisterProperty<int>(new PropertyInfo<int>("BaseVolID", "BaseVolID", 0));
        /// <summary>
        /// These are default name templates, and Reset replaces them with forms containing %s
        /// placeholders.
        /// </summary>
        private static PropertyInfo<string> ResultTempNameProperty = RegisterProperty<string>(new PropertyInfo<string>("ResultTempName", "ResultTempName", "#% Off"));
        private static PropertyInfo<string> ResultCutNameProperty = RegisterProperty<string>(new PropertyInfo<string>("ResultCutName", "ResultCutName", "Cut at #"));
        private static PropertyInfo<string> ResultVolNameProperty = RegisterProperty<string>(new PropertyInfo<string>("ResultVolName", "ResultVolName", "%Off at #"));
        private static PropertyInfo<ResultSetupTempArray> ResultSetupTempArrayProperty = RegisterProperty<ResultSetupTempArray>(new PropertyInfo<ResultSetupTempArray>("ResultSetupTempArray", "ResultSetupTempArray", null));
        private static PropertyInfo<ResultSetupCutArray> ResultSetupCutArrayProperty = RegisterProperty<ResultSetupCutArray>(new PropertyInfo<ResultSetupCutArray>("ResultSetupCutArray", "ResultSetupCutArray", null));
        private static PropertyInfo<ResultSetupVolArray> ResultSetupVolArrayProperty = RegisterProperty<ResultSetupVolArray>(new PropertyInfo<ResultSetupVolArray>("ResultSetupVolArray", "ResultSetupVolArray", null));
        #endregion

        #region Business Properties
        /// <summary>
        /// Not in EzChrom SimDisMethod
        /// </summary>
        public int BaseTempID
        {
            get { return GetProperty(BaseTempIDProperty); }
            set { SetProperty(BaseTempIDProperty, value); }
        }

        /// <summary>
        /// ResultSetupCutArray.RenumberResultIds sets this to its start ID. When volume IDs would
        /// fall below the next free cut ID, it also renumbers the volumes from that point.
        /// </summary>
        public int BaseCutID
        {
            get { return GetProperty(BaseCutIDProperty); }
            set { SetProperty(BaseCutIDProperty, value); }
        }

        public int BaseVolID
        {
            get { return GetProperty(BaseVolIDProperty); }
            set { SetProperty(BaseVolIDProperty, value); }
        }

        public string ResultTempName
        {
            get { return GetProperty(ResultTempNameProperty); }
            set { SetProperty(ResultTempNameProperty, value); }
        }

        public string ResultCutName
        {
            get { return GetProperty(ResultCutNameProperty); }
            set { SetProperty(ResultCutNameProperty, value); }
        }

        public string ResultVolName
        {
            get { return GetProperty(ResultVolNameProperty); }
            set { SetProperty(ResultVolNameProperty, value); }
        }

        public ResultSetupTempArray ResultSetupTempArray
        {
            get { 
                // The field is checked directly so that a method built by the private constructor
                // gets an empty list on its first read. LoadProperty stores the list without
                // running rules.
                if (!FieldExistsAndIsNotNull(ResultSetupTempArrayProperty))
                    LoadProperty(ResultSetupTempArrayProperty, ResultSetupTempArray.NewResultSetupTempArray());
                return GetProperty(ResultSetupTempArrayProperty); 
            }
        }

        public ResultSetupCutArray ResultSetupCutArray
        {
            get
            {
                if (!FieldExistsAndIsNotNull(ResultSetupCutArrayProperty))
                    LoadProperty(ResultSetupCutArrayProperty, ResultSetupCutArray.NewResultSetupCutArray());
                return GetProperty(ResultSetupCutArrayProperty); 
            }
        }

        public ResultSetupVolArray ResultSetupVolArray
        {
            get {
                if (!FieldExistsAndIsNotNull(ResultSetupVolArrayProperty))
                    LoadProperty(ResultSetupVolArrayProperty, ResultSetupVolArray.NewResultSetupVolArray());
                return GetProperty(ResultSetupVolArrayProperty); 
            }
        }
        #endregion
        #region Business Methods

        internal void Reset()
        {
            // The base IDs fix the ID ranges: with base 200 and N cut temperatures, the cuts
            // receive IDs 200 through 199+N.
            BaseTempID = 100;
            BaseCutID  = 200;
            BaseVolID  = 300;

            ResultTempName = "%s%% Off";
            ResultCutName  = "Cut at %s%s";
            ResultVolName  = "%%Off at %s%s";

            // Each list is emptied before it is refilled, so calling Reset again replaces the
            // entries instead of appending duplicates.
            ResultSetupTempArray.ClearWithoutUndo();
            ResultSetupVolArray.ClearWithoutUndo();
            ResultSetupCutArray.ClearWithoutUndo();

            // Temperature entries take IDs from BaseTempID upward, one for each
            // D86Method.BasePercentOff value in order: 100, 101, 102 and so on.
            int rstId = BaseTempID;
            foreach (double rtf in D86Method.BasePercentOff)
            {
                double t = (double)rtf;
                ResultSetupTempArray.Add(ResultSetupTemp.NewResultSetupTemp(rstId++, t));
            }
            int rsvId = BaseVolID;
            foreach (double rtt in D86Method.BaseTemperature)
            {
                double t = (double)rtt;
                ResultSetupVolArray.Add(ResultSetupVol.NewResultSetupVol(rsvId++, t));
            }
            // Rules are suppressed while ToTemp values are filled and entries disabled, because
            // each intermediate change could break the order or duplicate checks. CheckRules then
            // validates the finished array once.
            ResultSetupVolArray.SuppressRuleChecking(true);
            ResultSetupVolArray.FillToTemp();
            ResultSetupVolArray.ToList().ForEach(p => p.Enabled = false);
            ResultSetupVolArray.SuppressRuleChecking(false);
            ResultSetupVolArray.CheckRules(); // check rules on complete array after changes are complete

            // Cuts are built from the same D86Method.BaseTemperature table as the volumes, and
            // each starts with ToTemp 0.0 until FillToTemp runs.
            int rscId = BaseCutID;
            foreach (double rtt in D86Method.BaseTemperature)
            {
                double t = (double)rtt;
                ResultSetupCutArray.Add(ResultSetupCut.NewResultSetupCut(rscId++, t));
            }
            ResultSetupCutArray.SuppressRuleChecking(true);
            ResultSetupCutArray.FillToTemp();
            ResultSetupCutArray.ToList().ForEach(p => p.Enabled = false);
            ResultSetupCutArray.SuppressRuleChecking(false);
            ResultSetupCutArray.CheckRules(); // check rules on complete array after changes are complete
        }
        #endregion

        #region Binary Serialization
        internal void WriteBinary(BinaryWriter bw)
        {
            // This order must match the binary constructor, which also reads cuts before volumes.
            EZChromBinaryUtilities.WriteString(bw, "[CResultSetupMethod]");
            uint obj_version = 1;
            bw.Write(obj_version);

            bw.Write(BaseTempID);
            bw.Write(BaseCutID);
            bw.Write(BaseVolID);
            EZChromBinaryUtilities.WriteString(bw, ResultTempName);
            EZChromBinaryUtilities.WriteString(bw, ResultCutName);
            EZChromBinaryUtilities.WriteString(bw, ResultVolName);
            
            ResultSetupTempArray.WriteBinary(bw);
            ResultSetupCutArray.WriteBinary(bw);
            ResultSetupVolArray.WriteBinary(bw);
        }
        #endregion

        #region Xml Serialization
        internal void WriteXml(XElement parent)
        {
            uint obj_version = 1;
            XElement rsmElement = new XElement("ResultSetupMethod",
                new XAttribute("ObjectVersion", obj_version),
                new XAttribute("BaseTempID", BaseTempID),
                new XAttribute("BaseCutID", BaseCutID),
                new XAttribute("BaseVolID", BaseVolID),
                new XAttribute("ResultTempName", ResultTempName),
                new XAttribute("ResultCutName", ResultCutName),
                new XAttribute("ResultVolName", ResultVolName)
                );

            ResultSetupTempArray.WriteXml(rsmElement);
            ResultSetupCutArray.WriteXml(rsmElement);
            ResultSetupVolArray.WriteXml(rsmElement);

            parent.Add(rsmElement);
        }

        #endregion

        #region Data Access
        /// <summary>
        /// Fields are checked directly rather than through the getters, so this never creates empty
        /// lists just to clean them.
        /// </summary>
        public override void MarkAllClean()
        {
            if (FieldExistsAndIsNotNull(ResultSetupTempArrayProperty) && ResultSetupTempArray.IsDirty)
                ResultSetupTempArray.MarkAllClean();

            if (FieldExistsAndIsNotNull(ResultSetupCutArrayProperty) && ResultSetupCutArray.IsDirty)
                ResultSetupCutArray.MarkAllClean();

            if (FieldExistsAndIsNotNull(ResultSetupVolArrayProperty) && ResultSetupVolArray.IsDirty)
                ResultSetupVolArray.MarkAllClean();

            // After the children are cleaned, MarkOld flags this object itself as existing and
            // unchanged.
            MarkOld();
        }

        /// <returns>A new ResultSetupMethod</returns>
        internal static ResultSetupMethod NewResultSetupMethod()
        {
            return new ResultSetupMethod();
        }

        internal static ResultSetupMethod GetResultSetupMethod(BinaryReader br)
        {
            return new ResultSetupMethod(br);
        }

        /// <summary>
        /// Reads fields in WriteBinary's order. A version other than 1 throws before any property
        /// is loaded, and the name tag is read but never compared.
        /// </summary>
        private ResultSetupMethod(BinaryReader br)
        {
            MarkAsChild();
            string obj_name = EZChromBinaryUtilities.ReadString(br);
            uint obj_version = br.ReadUInt32();
            if (obj_version != 1)
                throw new Exception("Invalid ResultSetupMethod object version.");

            LoadProperty(BaseTempIDProperty, br.ReadInt32());
            LoadProperty(BaseCutIDProperty, br.ReadInt32());
            LoadProperty(BaseVolIDProperty, br.ReadInt32());
            LoadProperty(ResultTempNameProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty(ResultCutNameProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty(ResultVolNameProperty, EZChromBinaryUtilities.ReadString(br));

            // The child lists are loaded straight from the stream, so the getters'
            // create-on-first-read path does not run for them.
            LoadProperty(ResultSetupTempArrayProperty, ResultSetupTempArray.GetResultSetupTempArray(br));
            LoadProperty(ResultSetupCutArrayProperty, ResultSetupCutArray.GetResultSetupCutArray(br));
            LoadProperty(ResultSetupVolArrayProperty, ResultSetupVolArray.GetResultSetupVolArray(br));

            MarkOld();
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// All three lists stay unset here and are created empty on first access until Reset fills
        /// them.
        /// </summary>
        private ResultSetupMethod()
        { /* Require use of factory methods */
            MarkAsChild();
        }

        #endregion
    }
}
