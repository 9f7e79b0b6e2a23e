/*
 * Represents one chromatographic peak as a child business object. The values callers edit are
 * registered properties, while many computed values, such as plate counts, baseline points and
 * similarity figures, are private fields that only the reading constructor and the two writers
 * touch. WriteBinary picks object version 2 when the analyzer's database version is 3.2 or higher,
 * falling back to a default when no analyzer is set, and version 1 otherwise; version 2 appends
 * the parameter result array after the nested Peak. The BinaryReader constructor accepts version 1
 * or 2 and reads the values in exactly the writer's order, so a new value must go in the same
 * place in both. NewChromPeak gives an empty peak for new data, and GetChromPeak rebuilds one from
 * a stream.
 */
namespace Siemens.MelveTra.GC.GcModel
{
    using System;
    using System.IO;
    using System.Xml.Linq;
    using Csla;
    using Siemens.MelveTra.GC.GcModel.ObjectBase;
    using Common;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// 色谱峰参数，这个代表单个色谱峰，而非一个色谱信号。 
    /// </summary>
    [Serializable]
    public class ChromPeak : GcBusinessBase<ChromPeak>
    {
        #region Method

        /// <summary>
        /// Units and Name are registered without an explicit default; both are written with the
        /// shared string helper, Name first.
        /// </summary>
        private static PropertyInfo<string> UnitsProperty = RegisterProperty<string>(new PropertyInfo<string>("Units", "Units"));

        //单位
        public string Units
        {
            get { return base.GetProperty<string>(UnitsProperty); }
            set
            {
                base.SetProperty<string>(UnitsProperty, value);
            }
        }

        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name", "Name"));

        //名称
        public string Name
        {
            get { return base.GetProperty<string>(NameProperty); }
            set
            {
                base.SetProperty<string>(NameProperty, value);
            }
        }

        /// <summary>
        /// A new peak is quantized by area unless changed; the value is stored as a 4-byte integer.
        /// </summary>
        private static PropertyInfo<QuantizeType> QuantizeProperty = RegisterProperty<QuantizeType>(new PropertyInfo<QuantizeType>("Quantize", "Quantize", QuantizeType.Area));

        //量化方式
        public QuantizeType Quantize
        {
            get { return base.GetProperty<QuantizeType>(QuantizeProperty); }
            set
            {
                base.SetProperty<QuantizeType>(QuantizeProperty, value);
            }
        }

        /// <summary>
        /// Written right after Quantize and followed by the private ISTDID, StdID and StdMult
        /// values.
        /// </summary>
        private static PropertyInfo<int> PeakNumProperty = RegisterProperty<int>(new PropertyInfo<int>("PeakNum", "PeakNum", 0));

        public int PeakNum
        {
            get { return base.GetProperty<int>(PeakNumProperty); }
            set
            {
                base.SetProperty<int>(PeakNumProperty, value);
            }
        }

        /// <summary>
        /// The four widths are written one after another (05, 10, 50, USP) after StdMult, and the
        /// reader loads them in that same order.
        /// </summary>
        private static PropertyInfo<float> Width05Property = RegisterProperty<float>(new PropertyInfo<float>("Width05", "Width05", 0.0F));


        //峰宽，时间单位
        public float Width05
        {
            get { return base.GetProperty<float>(Width05Property); }
            set
            {
                base.SetProperty<float>(Width05Property, value);
            }
        }

        private static PropertyInfo<float> Width10Property = RegisterProperty<float>(new PropertyInfo<float>("Width10", "Width10", 0.0F));

        //峰宽，时间单位
        public float Width10
        {
            get { return base.GetProperty<float>(Width10Property); }
            set
            {
                base.SetProperty<float>(Width10Property, value);
            }
        }

        private static PropertyInfo<float> Width50Property = RegisterProperty<float>(new PropertyInfo<float>("Width50", "Width50", 0.0F));

        //半宽，时间单位
        public float Width50
        {
            get { return base.GetProperty<float>(Width50Property); }
            set
            {
                base.SetProperty<float>(Width50Property, value);
            }
        }

        private static PropertyInfo<float> WidthUSPProperty = RegisterProperty<float>(new PropertyInfo<float>("WidthUSP", "WidthUSP", 0.0F));

        //USP RTL，时间单位
        public float WidthUSP
        {
            get { return base.GetProperty<float>(WidthUSPProperty); }
            set
            {
                base.SetProperty<float>(WidthUSPProperty, value);
            }
        }

        /// <summary>
        /// Unlike the other time values, this one is an int and is written as a 4-byte integer, so
        /// the reader uses ReadInt32 for it.
        /// </summary>
        private static PropertyInfo<int> RelativeRTProperty = RegisterProperty<int>(new PropertyInfo<int>("RelativeRT", "RelativeRT", 0));
        /// <summary>
        /// 相对RT 
        /// </summary>
        public int RelativeRT
        {
            get { return base.GetProperty<int>(RelativeRTProperty); }
            set
            {
                base.SetProperty<int>(RelativeRTProperty, value);
            }
        }

        /// <summary>
        /// The display name "Capacity Factor" differs from the property name; only the property
        /// name is used as the XML attribute.
        /// </summary>
        private static PropertyInfo<float> CapacityProperty = RegisterProperty<float>(new PropertyInfo<float>("Capacity", "Capacity Factor", 0.0F));

        //容量因子
        public float Capacity
        {
            get { return base.GetProperty<float>(CapacityProperty); }
            set
            {
                base.SetProperty<float>(CapacityProperty, value);
            }
        }

        /// <summary>
        /// ESTD, ISTD and NORM are written together right after ConcFlags, in that order.
        /// </summary>
        private static PropertyInfo<float> ESTDProperty = RegisterProperty<float>(new PropertyInfo<float>("ESTD", "Externally calibrated result", 0.0F));       

        /// <summary>
        ///外标定量 
        /// </summary>
        public float ESTD
        {
            get { return base.GetProperty<float>(ESTDProperty); }
            set
            {
                base.SetProperty<float>(ESTDProperty, value);
            }
        }

        private static PropertyInfo<float> ISTDProperty = RegisterProperty<float>(new PropertyInfo<float>("ISTD", "Internally calibrated result", 0.0F));      

        /// <summary>
        ///内标定量 
        /// </summary>
        public float ISTD
        {
            get { return base.GetProperty<float>(ISTDProperty); }
            set
            {
                base.SetProperty<float>(ISTDProperty, value);
            }
        }

        private static PropertyInfo<float> NORMProperty = RegisterProperty<float>(new PropertyInfo<float>("NORM", "Nomalized result", 0.0F));       

        /// <summary>
        ///归一化定量 
        /// </summary>
        public float NORM
        {
            get { return base.GetProperty<float>(NORMProperty); }
            set
            {
                base.SetProperty<float>(NORMProperty, value);
            }
        }

        /// <summary>
        /// Written after the last baseline coordinate and before ConcErrType.
        /// </summary>
        private static PropertyInfo<int> GroupNumProperty = RegisterProperty<int>(new PropertyInfo<int>("GroupNum", "GroupNum", 0));
        //分组编号
        public int GroupNum
        {
            get { return base.GetProperty<int>(GroupNumProperty); }
            set
            {
                base.SetProperty<int>(GroupNumProperty, value);
            }
        }

        /// <summary>
        /// Written after Asym10 and before AreaPerc near the end of the scalar block.
        /// </summary>
        private static PropertyInfo<float> ExpectedRTProperty = RegisterProperty<float>(new PropertyInfo<float>("ExpectedRT", "ExpectedRT", 0.0F));
        //expected RT
        /// <summary>
        /// 预期峰RT
        /// </summary>
        public float ExpectedRT
        {
            get { return base.GetProperty<float>(ExpectedRTProperty); }
            set
            {
                base.SetProperty<float>(ExpectedRTProperty, value);
            }
        }

        /// <summary>
        /// Asym10, ExpectedRT, AreaPerc and HeightPerc come after Index and are the last scalars
        /// before the nested Peak.
        /// </summary>
        private static PropertyInfo<float> Asym10Property = RegisterProperty<float>(new PropertyInfo<float>("Asym10", "Asym10", 0.0F));

        //asym10，时间单位
        public float Asym10
        {
            get { return base.GetProperty<float>(Asym10Property); }
            set
            {
                base.SetProperty<float>(Asym10Property, value);
            }
        }


        /// <summary>
        /// Defaults to 0, like the other percentage.
        /// </summary>
        private static PropertyInfo<float> AreaPercProperty = RegisterProperty<float>(new PropertyInfo<float>("AreaPerc", "AreaPerc", 0.0F));
        // 面积归一化百分比

        public float AreaPerc
        {
            get { return base.GetProperty<float>(AreaPercProperty); }
            set
            {
                base.SetProperty<float>(AreaPercProperty, value);
            }
        }

        private static PropertyInfo<float> HeightPercProperty = RegisterProperty<float>(new PropertyInfo<float>("HeightPerc", "HeightPerc", 0.0F));
        // 高度归一化百分比
        public float HeightPerc
        {
            get { return base.GetProperty<float>(HeightPercProperty); }
            set
            {
                base.SetProperty<float>(HeightPercProperty, value);
            }
        }



        /// <summary>
        /// Written after USPValid and before the private RefID.
        /// </summary>
        private static PropertyInfo<float> RTWindowProperty = RegisterProperty<float>(new PropertyInfo<float>("RTWindow", "RTWindow", 0.0F));
        /// <summary>
        /// 峰的RT有效范围
        /// </summary>
        public float RTWindow
        {
            get { return base.GetProperty<float>(RTWindowProperty); }
            set
            {
                base.SetProperty<float>(RTWindowProperty, value);
            }
        }

        /// <summary>
        /// The property has the same name as its enum type; in the reading constructor the cast
        /// (ConcErrType) still means the type, which C# allows when a member and its type share a
        /// name.
        /// </summary>
        private static PropertyInfo<ConcErrType> ConcErrTypeProperty = RegisterProperty<ConcErrType>(new PropertyInfo<ConcErrType>("ConcErrType", "ConcErrType", ConcErrType.eNoConcError));

        public ConcErrType ConcErrType
        {
            get { return base.GetProperty<ConcErrType>(ConcErrTypeProperty); }
            set
            {
                base.SetProperty<ConcErrType>(ConcErrTypeProperty, value);
            }
        }
		/// <summary>
		/// Bit 0 is read by IsDetected; a new peak starts at 0 and so is not detected. The whole
		/// word is stored and read back as it is.
		/// </summary>
		private uint Flags = 0;
		/// <summary>
		/// A new peak starts with ConcFlags at 1 rather than 0, and this value is written unchanged
		/// until a stream load replaces it.
		/// </summary>
		private uint ConcFlags = 1u;
		private int ISTDID;
		private int StdID;
		private float StdMult = 0.0F;
        private float TPlates = 0.0F;
		private float TPlatesPerMeter = 0.0F;

		private float Resolution = 0.0F;

		private float Purity = 0.0F;
		private float SimIndex = 0.0F;
		private float SimUp = 0.0F;
		private float SimDown = 0.0F;
		/// <summary>
		/// LambdaMax is a short, so it takes 2 bytes in the binary layout while its neighbours take
		/// 4.
		/// </summary>
		private short LambdaMax = 0;
		private float InflX = 0.0F;
		private float InflY = 0.0F;
		private float UpBlX = 0.0F;
		private float UpBlY = 0.0F;
		private float DnBlX = 0.0F;
		private float DnBlY = 0.0F;
		/// <summary>
		/// A new peak starts with eErrorNoData until a stream load replaces it.
		/// </summary>
		private FitErrorType FitErr = FitErrorType.eErrorNoData;
		/// <summary>
		/// Stored as a 4-byte 1 or 0, and read as true only for a positive value.
		/// </summary>
		private bool USPValid = false;
        private int RefID;

		/// <summary>
		/// GroupType and Index follow RefID in the binary layout.
		/// </summary>
		private GroupTypeEnum GroupType;
		private int Index;

        /// <summary>
        /// The default is null, but both constructors load a Peak, so the writers call into it
        /// without a null check.
        /// </summary>
        private static PropertyInfo<Peak> PeakProperty = RegisterProperty<Peak>(new PropertyInfo<Peak>("Peak", "Peak", null));



        /// <summary>
        /// 峰曲线序列
        /// </summary>
        public Peak Peak
        {
            get { return base.GetProperty<Peak>(PeakProperty); }
        }

        /// <summary>
        /// The default is null; a peak read from version 1 data, or a new peak, has no value until
        /// the getter creates one.
        /// </summary>
        private static PropertyInfo<ParamResultArray> ParamResultArrayProperty = RegisterProperty<ParamResultArray>(new PropertyInfo<ParamResultArray>("ParamResultArray", "ParamResultArray", null));

        /// <summary>
        /// 峰校正出结果集
        /// </summary>
        public ParamResultArray ParamResultArray
        {
        
            get 
            {
                // When the field is missing or null, an empty array is loaded first. LoadProperty
                // keeps that creation from counting as an edit, and every caller gets a non-null
                // array.
                if (!FieldExistsAndIsNotNull(ParamResultArrayProperty))
                {
                    base.LoadProperty<ParamResultArray>(ParamResultArrayProperty, ParamResultArray.NewParamResultArray());
                }
                return base.GetProperty<ParamResultArray>(ParamResultArrayProperty); 
            }
                
        }



        /// <summary>
        /// 峰是否有效
        /// </summary>
        public bool IsDetected
        {
            // Tests only bit 0, so Flags = 3 gives true and Flags = 2 gives false.
            get { return ((Flags & 1u) != 0) ? true : false; }
            set 
            { 

                // Flags is left untouched when the value already matches, so setting true on a
                // peak whose bit 0 is already set keeps all its other bits.
                if(IsDetected != value)
                {
                    Flags = (uint)(value ? 1 : 0);
                }
            }

        }


        /// <summary>
        /// Writes the tag, the version and every value in a fixed order; the BinaryReader
        /// constructor depends on that exact order.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CChromPeak]");


            // The database version comes from the shared analyzer context: it is the analyzer's
            // DbVersion when an analyzer is set, and the context's default otherwise.
            float dbversion = AnalyzerContext.DefaultDatabaseVesrion;
            if (AnalyzerContext.Analyzer != null)
            {
                dbversion = AnalyzerContext.Analyzer.DbVersion;
            }

            UInt32 version = 1;
            // A FloatCompare result of 0 or more counts as at least 3.2: a database version of 3.1
            // gives object version 1, while 3.2 or 4.0 gives 2.
            if (MathEx.FloatCompare(dbversion, 3.2f) >= 0)
            {
                version = 2;
            }

            bw.Write(version);
            // The whole Flags word is stored, not just the IsDetected bit.
            bw.Write(Flags);
            EZChromBinaryUtilities.WriteString(bw, Name);
            EZChromBinaryUtilities.WriteString(bw, Units);
            bw.Write((Int32)Quantize);
            bw.Write(PeakNum);
            bw.Write(ISTDID);
            bw.Write(StdID);
            bw.Write(StdMult);
            bw.Write(Width05);
            bw.Write(Width10);
            bw.Write(Width50);
            bw.Write(WidthUSP);
            // Written as a 4-byte int, matching ReadInt32 in the reader.
            bw.Write(RelativeRT);
            bw.Write(TPlates);
            bw.Write(TPlatesPerMeter);
            bw.Write(Capacity);
            bw.Write(Resolution);
            bw.Write(ConcFlags);
            bw.Write(ESTD);
            bw.Write(ISTD);
            bw.Write(NORM);
            bw.Write(Purity);
            bw.Write(SimIndex);
            bw.Write(SimUp);
            bw.Write(SimDown);
            // Two bytes here; changing LambdaMax to a wider type shifts every later value in the
            // stream.
            bw.Write(LambdaMax);
            bw.Write(InflX);
            bw.Write(InflY);
            bw.Write(UpBlX);
            bw.Write(UpBlY);
            bw.Write(DnBlX);
            bw.Write(DnBlY);
            bw.Write(GroupNum);
            bw.Write((Int32)ConcErrType);
            bw.Write((Int32)FitErr);
            // Written as a 4-byte int rather than a single byte.
            bw.Write((USPValid ? 1 : 0));
            bw.Write(RTWindow);
            bw.Write(RefID);
            bw.Write((Int32)GroupType);
            bw.Write(Index);
            bw.Write(Asym10);
            bw.Write(ExpectedRT);
            bw.Write(AreaPerc);
            bw.Write(HeightPerc);
            // The nested peak data comes after all scalar values, and the reader calls GetPeak at
            // the same point.
            Peak.WriteBinary(bw);
            // Only version 2 writes the result array; the getter always supplies an array, so this
            // call cannot meet null.
            if (version > 1)
            {
                ParamResultArray.WriteBinary(bw);
            }
        }

        /// <summary>
        /// Takes the database version as an argument instead of reading the analyzer context, so
        /// the XML and binary forms choose their versions separately and can differ when the two
        /// values differ.
        /// </summary>
        internal void WriteXml(XElement parent, float dbVersion)
        {
            UInt32 version = 1;
            if (MathEx.FloatCompare(dbVersion, 3.2f) >= 0)
            {
                version = 2;
            }

            // XAttribute writes enums by member name and bools as true or false, so this text
            // differs from the binary integers.
            XElement node = new XElement("ChromPeak",   new XAttribute("ObjectVersion", version),
                                                        new XAttribute("Flags", Flags),
                                                        new XAttribute("Name", Name),
                                                        new XAttribute("Units", Units),
                                                        new XAttribute("Quantize", Quantize),
                                                        new XAttribute("PeakNum", PeakNum),
                                                        new XAttribute("ISTDID", ISTDID),
                                                        new XAttribute("StdID", StdID),
                                                        new XAttribute("StdMult", StdMult),
                                                        new XAttribute("Width05", Width05),
                                                        new XAttribute("Width10", Width10),
                                                        new XAttribute("Width50", Width50),
                                                        new XAttribute("WidthUSP", WidthUSP),
                                                        new XAttribute("RelativeRT", RelativeRT),
                                                        new XAttribute("TPlates", TPlates),
                                                        new XAttribute("TPlatesPerMeter", TPlatesPerMeter),
                                                        new XAttribute("Capacity", Capacity),
                                                        new XAttribute("Resolution", Resolution),
                                                        new XAttribute("ConcFlags", ConcFlags),
                                                        new XAttribute("ESTD", ESTD),
                                                        new XAttribute("ISTD", ISTD),
                                                        new XAttribute("NORM", NORM),
                                                        new XAttribute("Purity", Purity),
                                                        new XAttribute("SimIndex", SimIndex),
                                                        new XAttribute("SimUp", SimUp),
                                                        new XAttribute("SimDown", SimDown),
                                                        new XAttribute("LambdaMax", LambdaMax),
                                                        new XAttribute("InflX", InflX),
                                                        new XAttribute("InflY", InflY),
                                                        new XAttribute("UpBlX", UpBlX),
                                                        new XAttribute("UpBlY", UpBlY),
                                                        new XAttribute("DnBlX", DnBlX),
                                                        new XAttribute("DnBlY", DnBlY),
                                                        new XAttribute("GroupNum", GroupNum),
                                                        new XAttribute("ConcErrType", ConcErrType),
                                                        new XAttribute("FitErr", FitErr),
                                                        new XAttribute("USPValid", USPValid),
                                                        new XAttribute("RTWindow", RTWindow),
                                                        new XAttribute("GroupType", GroupType),
                                                        new XAttribute("Index", Index),
                                                        new XAttribute("Asym10", Asym10),
                                                        new XAttribute("ExpectedRT", ExpectedRT),
                                                        new XAttribute("AreaPerc", AreaPerc),
                                                        new XAttribute("HeightPerc", HeightPerc)
                                  );

            // Peak adds its own content under this element before the result array, in the same
            // order as the binary form.
            Peak.WriteXml(node);
            if (version > 1)
            {
                // Only for object version 2, as in WriteBinary.
                ParamResultArray.WriteXml(node);
            }
            // The element is attached to parent only after its children are added.
            parent.Add(node);

        }


        #endregion

        #region 工厂方法

        /// <summary>
        /// Factory method. Loads a <see cref="ChromPeak"/> object from the given BinaryReader.
        /// </summary>
        /// <param name="br">The BinaryReader to use.</param>
        /// <returns>A reference to the fetched <see cref="ChromPeak"/> object.</returns>
        internal static ChromPeak GetChromPeak(BinaryReader br)
        {
            // The stream must be positioned at the tag string; on return it sits after the nested
            // Peak, plus the result array for version 2.
            return new ChromPeak(br);
        }

        internal static ChromPeak NewChromPeak()
        {
            // Used for new peaks; the private constructor sets child status and an empty Peak.
            return new ChromPeak();
        }
        #endregion

        #region 构造函数


        /// <summary>
        /// Initializes a new instance of the <see cref="ChromPeak"/> class.
        /// </summary>
        /// <param name="br">The <see cref="BinaryReader"/> to use.</param>
        private ChromPeak(BinaryReader br)
        {
            // Child status is set before any value is loaded.
            MarkAsChild();
            // Consumes the tag that WriteBinary writes first; its text is not compared.
            EZChromBinaryUtilities.ReadString(br);

            uint version = br.ReadUInt32();
            // Versions 1 and 2 share every value up to the nested Peak, so one read path serves
            // both, and any other number stops loading.
            if(version != 1 && version != 2)
            {
                throw new Exception("Invalid ChromPeak object version.");
            }
            // Loaded as a whole word, so IsDetected follows bit 0 of the stored value.
            Flags = br.ReadUInt32();
            base.LoadProperty<string>(NameProperty, EZChromBinaryUtilities.ReadString(br));
            base.LoadProperty<string>(UnitsProperty, EZChromBinaryUtilities.ReadString(br));
            base.LoadProperty<QuantizeType>(QuantizeProperty, (QuantizeType)br.ReadInt32());
            base.LoadProperty<int>(PeakNumProperty, br.ReadInt32());
            ISTDID = br.ReadInt32();
            StdID = br.ReadInt32();
            StdMult = br.ReadSingle();
            base.LoadProperty<float>(Width05Property, br.ReadSingle());
            base.LoadProperty<float>(Width10Property, br.ReadSingle());
            base.LoadProperty<float>(Width50Property, br.ReadSingle());
            base.LoadProperty<float>(WidthUSPProperty, br.ReadSingle());
            base.LoadProperty<int>(RelativeRTProperty, br.ReadInt32());
            TPlates = br.ReadSingle();
            TPlatesPerMeter = br.ReadSingle();
            base.LoadProperty<float>(CapacityProperty, br.ReadSingle());
            Resolution = br.ReadSingle();
            ConcFlags = br.ReadUInt32();
            base.LoadProperty<float>(ESTDProperty, br.ReadSingle());
            base.LoadProperty<float>(ISTDProperty, br.ReadSingle());
            base.LoadProperty<float>(NORMProperty, br.ReadSingle());
            Purity = br.ReadSingle();
            SimIndex = br.ReadSingle();
            SimUp = br.ReadSingle();
            SimDown = br.ReadSingle();
            // Reads 2 bytes, matching the short that WriteBinary writes.
            LambdaMax = br.ReadInt16();
            InflX = br.ReadSingle();
            InflY = br.ReadSingle();
            UpBlX = br.ReadSingle();
            UpBlY = br.ReadSingle();
            DnBlX = br.ReadSingle();
            DnBlY = br.ReadSingle();
            base.LoadProperty<int>(GroupNumProperty, br.ReadInt32());
            base.LoadProperty<ConcErrType>(ConcErrTypeProperty, (ConcErrType)br.ReadInt32());
            FitErr = (FitErrorType)br.ReadInt32();
            // 0 or a negative value reads as false.
            USPValid = (br.ReadInt32() > 0) ? true : false;
            base.LoadProperty<float>(RTWindowProperty, br.ReadSingle());
            RefID = br.ReadInt32();
            GroupType = (GroupTypeEnum)br.ReadInt32();
            Index = br.ReadInt32();
            base.LoadProperty<float>(Asym10Property, br.ReadSingle());
            base.LoadProperty<float>(ExpectedRTProperty, br.ReadSingle());
            base.LoadProperty<float>(AreaPercProperty, br.ReadSingle());
            base.LoadProperty<float>(HeightPercProperty, br.ReadSingle());
            // The nested Peak reads its own part of the stream from here on.
            base.LoadProperty<Peak>(PeakProperty, Peak.GetPeak(br));
 
            // A version 1 stream ends after Peak, so the result array stays unloaded until the
            // getter creates an empty one.
            if (version > 1)
            {
                base.LoadProperty<ParamResultArray>(ParamResultArrayProperty, ParamResultArray.GetParamResultArray(br));
            }

            // Called after every value is loaded, so the rebuilt peak counts as existing data
            // rather than a new object.
            MarkOld();
        }

        /// <summary>
        /// Creates an empty child peak with an empty Peak, which WriteBinary and WriteXml write.
        /// ParamResultArray is not loaded here and falls back to the lazy creation in its getter.
        /// </summary>
        private ChromPeak()
        {
            // Only Peak is loaded here; the other registered properties keep their registered
            // defaults, and the private fields keep their initial values.
            MarkAsChild();
            base.LoadProperty<Peak>(PeakProperty, Peak.NewPeak());
        }

        #endregion
    }
}
