using System;
using System.Xml.Linq;
using Csla;

using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// GroupResult object holds the processed results for a single group.
    /// </summary>
    [Serializable]
    public class GroupResult : GcBusinessBase<GroupResult>
    {
        #region Business Methods

        #region Properties

        // NameProperty
        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(_ => _.Name, "Name", string.Empty);
        /// <summary>
        /// Name of the group.
        /// </summary>
        public string Name
        {
            get { return GetProperty<string>(NameProperty); }
            set { SetProperty<string>(NameProperty, value); }
        }

        // UnitProperty
        private static PropertyInfo<string> UnitsProperty = RegisterProperty<string>(_ => _.Units, "Unit", string.Empty);
        /// <summary>
        /// What units the results are reported in.
        /// </summary>
        public string Units
        {
            get { return GetProperty<string>(UnitsProperty); }
            set { SetProperty<string>(UnitsProperty, value); }
        }

        // GroupNumProperty
        private static PropertyInfo<int> GroupNumProperty = RegisterProperty<int>(_ => _.GroupNum, "GroupNum", 0);
        /// <summary>
        /// Number of the group. This is an integer value ranging form 0 to 65535. This number is hard coded based on the type of group where:
        /// Compound = 0, CumExpression = 1000, Unknown Impurity = 2000, Unknown Impurity Group = 3000. Impurity = 4000, Impurity Group = 5000,
        /// Expression = 6000, Histo Deris Group = 7000, External Cal = 8000
        /// </summary>
        public int GroupNum
        {
            get { return GetProperty<int>(GroupNumProperty); }
            set { SetProperty<int>(GroupNumProperty, value); }
        }

        // ESTDProperty
        private static PropertyInfo<float> ESTDProperty = RegisterProperty<float>(_ => _.ESTD, "Externally calibrated result", 0.0f);
        /// <summary>
        /// Calibrated result externallized from the group.
        /// </summary>
        public float ESTD
        {
            get { return GetProperty<float>(ESTDProperty); }
            set { SetProperty<float>(ESTDProperty, value); }
        }

        // ConcErrTypeProperty
        private static PropertyInfo<ConcErrType> ConcErrTypeProperty = RegisterProperty<ConcErrType>(_ => _.ConcErrType, "ConcErrType", ConcErrType.eNoConcError);
        /// <summary>
        /// Concentration error information which is basically a status flag. Enum values represented as binary, and are as follows:
        ///     0 - OK Concentration
        ///     1 - Partial ID
        ///     2 - No Components Found
        ///     4 - Amount Trace Off
        ///     8 - ISTD not Found
        ///     16 - ISTD Area Low
        ///     32 - ISTD Not Key/Rendundant
        ///     64 - Sample ISTD Low
        ///     128 - STD Not Found
        ///     256 - STD Area Low
        ///     512 - STD Not Key/Redundant
        ///     1024 - Sample STD Low or Not Found
        ///     2048 - Below Stnd Level
        ///     4096 - Above Stnd Level
        /// </summary>
        public ConcErrType ConcErrType
        {
            get { return GetProperty<ConcErrType>(ConcErrTypeProperty); }
            set { SetProperty<ConcErrType>(ConcErrTypeProperty, value); }
        }

        // AreaProperty
        private static PropertyInfo<float> AreaProperty = RegisterProperty<float>(_ => _.Area, "Area", 0.0f);
        /// <summary>
        /// Total group area.
        /// </summary>
        public float Area
        {
            get { return GetProperty<float>(AreaProperty); }
            set { SetProperty<float>(AreaProperty, value); }
        }

        // HeightProperty
        private static PropertyInfo<float> HeightProperty = RegisterProperty<float>(_ => _.Height, "Height", 0.0f);
        /// <summary>
        /// Total group height.
        /// </summary>
        public float Height
        {
            get { return GetProperty<float>(HeightProperty); }
            set { SetProperty<float>(HeightProperty, value); }
        }

        // GroupElementArrayProperty
        private static PropertyInfo<GroupElementArray> GroupElementArrayProperty = RegisterProperty<GroupElementArray>(_ => _.GroupElementArray, "GroupElementArray", null);
        /// <summary>
        /// Array containing the data for the peaks found for this group.
        /// </summary>
        public GroupElementArray GroupElementArray
        {
            get
            {
                if( !FieldExistsAndIsNotNull(GroupElementArrayProperty) )
                {
                    LoadProperty<GroupElementArray>(GroupElementArrayProperty, GcModel.GroupElementArray.NewGroupElementArray());
                }
                return GetProperty<GroupElementArray>(GroupElementArrayProperty);
            }
        }

        // ParamResultArrayProperty
        private static PropertyInfo<ParamResultArray> ParamResultArrayProperty = RegisterProperty<ParamResultArray>(_ => _.ParamResultArray, "ParamResultArray", null);
        /// <summary>
        /// Array containing parameter results for this group.
        /// </summary>
        public ParamResultArray ParamResultArray
        {
            get
            {
                if (!FieldExistsAndIsNotNull(ParamResultArrayProperty))
                {
                    LoadProperty<ParamResultArray>(ParamResultArrayProperty, GcModel.ParamResultArray.NewParamResultArray());
                }
                return GetProperty<ParamResultArray>(ParamResultArrayProperty);
            }
        }

        #endregion

        /// <summary>
        /// Saves the group result data to a supplied binary writer
        /// </summary>
        /// <param name="bw"></param>
        public void WriteBinary(System.IO.BinaryWriter bw)
        {
            // Header
            EZChromBinaryUtilities.WriteString(bw, "[CGroupResult]");

            // Version
            uint version = 1;
            bw.Write(version);

            // Data
            EZChromBinaryUtilities.WriteString(bw, Name);
            EZChromBinaryUtilities.WriteString(bw, Units);
            bw.Write(GroupNum);
            bw.Write(RefPeak);
            bw.Write(ISTDID);
            bw.Write(StdID);
            bw.Write(StdMult);
            // The enums are stored as Int32 values and cast back on read, so their numeric values
            // must stay stable.
            bw.Write((int)GroupType);
            bw.Write((int)Quantize);
            bw.Write(ConcFlags);
            bw.Write(ISTD);
            bw.Write(ESTD);
            bw.Write(NORM);
            bw.Write(Quantization);
            bw.Write((int)ConcErrType);
            bw.Write((int)FitErr);
            // The bool is stored as an int of 1 or 0. On read, any positive value counts as true.
            bw.Write(IncludeNPK ? 1 : 0);
            bw.Write(Index);
            bw.Write(AreaPerc);
            bw.Write(HeightPerc);
            bw.Write(Area);
            bw.Write(Height);
            // The element array and the parameter array follow the scalar fields in this order,
            // each using its own record format.
            GroupElementArray.WriteBinary(bw);
            ParamResultArray.WriteBinary(bw);
        }

        /// <summary>
        /// Saves GroupResult in EzChrom XML
        /// </summary>
        /// <param name="parent"></param>
        public void WriteXml(XElement parent)
        {
            // Version
            uint version = 1;

            XElement xGroupResult = new XElement("GroupResult",
                new XAttribute("ObjectVersion", version),
                new XAttribute("Name", Name),
                new XAttribute("Units", Units),
                new XAttribute("GroupNum", GroupNum),
                new XAttribute("RefPeak", RefPeak),
                new XAttribute("ISTDID", ISTDID),
                new XAttribute("StdID", StdID),
                new XAttribute("StdMult", StdMult),
                new XAttribute("GroupType", GroupType),
                new XAttribute("Quantize", Quantize),
                new XAttribute("ISTD", ISTD),
                new XAttribute("ESTD", ESTD),
                new XAttribute("NORM", NORM),
                new XAttribute("Quantization", Quantization),
                new XAttribute("ConcErrType", ConcErrType),
                new XAttribute("FitErr", FitErr),
                new XAttribute("IncludeNPK", IncludeNPK),
                new XAttribute("Index", Index),
                new XAttribute("AreaPerc", AreaPerc),
                new XAttribute("HeightPerc", HeightPerc),
                new XAttribute("Area", Area),
                new XAttribute("Height", Height));
            // The child arrays are nested inside this group's element, after the attributes.
            this.GroupElementArray.WriteXml(xGroupResult);
            this.ParamResultArray.WriteXml(xGroupResult);

            parent.Add(xGroupResult);
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Factory method that creates a Group Result object as a child object with blank values.
        /// </summary>
        /// <returns>A new GroupResult object</returns>
        internal static GroupResult NewGroupResult()
        {
            return new GroupResult();
        }

        /// <summary>
        /// Factory method that creates a Group Result object from data stored in the passed in binary reader.
        /// </summary>
        /// <param name="br">The binary reader containing the group result information</param>
        /// <returns>A new GroupResult object</returns>
        internal static GroupResult GetGroupResult(System.IO.BinaryReader br)
        {
            return new GroupResult(br);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Private constructor for GroupResult object
        /// </summary>
        /// <param name="br">Binary Reader containing data for the object.</param>
        private GroupResult(System.IO.BinaryReader br)
        {
            // force value to be false
            // Parameter check (is not Processing) is disabled for backwards compatibility.
            MarkAsChild();
            // The header string is consumed and not verified.
            EZChromBinaryUtilities.ReadString(br);
            // Check Version
            uint version = br.ReadUInt32();
            if (version != 1)
            {
                throw new Exception("Invalid GroupResult object version.");
            }

            // Data
            LoadProperty<string>(NameProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty<string>(UnitsProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty<int>(GroupNumProperty, br.ReadInt32());
            RefPeak = br.ReadInt32();
            ISTDID = br.ReadInt32();
            StdID = br.ReadInt32();
            StdMult = br.ReadSingle();
            GroupType = (GroupTypeEnum)br.ReadInt32();
            Quantize = (QuantizeType)br.ReadInt32();
            ConcFlags = br.ReadUInt32();
            ISTD = br.ReadSingle();
            LoadProperty<float>(ESTDProperty, br.ReadSingle());
            NORM = br.ReadSingle();
            Quantization = br.ReadDouble();
            LoadProperty<ConcErrType>(ConcErrTypeProperty, (ConcErrType)br.ReadInt32());
            FitErr = (FitErrorType)br.ReadInt32();
            IncludeNPK = (br.ReadInt32() > 0) ? true : false;
            Index = br.ReadInt32();
            AreaPerc = br.ReadSingle();
            HeightPerc = br.ReadSingle();
            LoadProperty<float>(AreaProperty, br.ReadSingle());
            LoadProperty<float>(HeightProperty, br.ReadSingle());

            // The child arrays are read from the same reader directly after the scalars, matching
            // the order used by WriteBinary.
            LoadProperty<GroupElementArray>(GroupElementArrayProperty, GcModel.GroupElementArray.GetGroupElementArray(br));
            LoadProperty<ParamResultArray>(ParamResultArrayProperty, GcModel.ParamResultArray.GetParamResultArray(br));
            MarkOld();
        }

        /// <summary>
        /// Private constructor for GroupResult object
        /// </summary>
        private GroupResult()
        {
            // force value to be false
            MarkAsChild();
        }

        #endregion

        private int RefPeak;
        private int ISTDID;
        private int StdID;
        private float StdMult;
        private GroupTypeEnum GroupType;
        private QuantizeType Quantize;
        /// <summary>
        /// These initial values apply only to groups created through NewGroupResult. Groups read
        /// from a stream take every one of these values from the data instead.
        /// </summary>
        private uint ConcFlags = 0x0001;
        private float ISTD;
        private float NORM;
        private double Quantization;
        private FitErrorType FitErr = FitErrorType.eErrorNone;
        private bool IncludeNPK = true;
        private int Index;
        private float AreaPerc;
        private float HeightPerc;
    }
}
