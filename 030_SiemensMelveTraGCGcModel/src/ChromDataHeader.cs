/*
 * Holds the header record of a chromatogram data set as a child business object and turns it into
 * a fixed binary layout or an XML element, and rebuilds it from that binary layout.
 * DataAcquisitionTime, Status, MethodName, SampleID and AmountValues are registered properties,
 * while the other values are plain fields that only the constructors and the two writers touch.
 * ToByteArray writes a tag string, object version 1 and then every value in a set order, ending
 * with the nested amount values. The BinaryReader constructor reads that same order back, so the
 * writer and the reader must always change together.
 */
namespace Siemens.MelveTra.GC.GcModel
{
    using System;
    using System.IO;
    using System.Xml.Linq;
    using Csla;
    using Siemens.MelveTra.GC.GcModel.ObjectBase;
    using Common;

    /// <summary>
    /// 色谱数据头
    /// </summary>
    [Serializable]
    public class ChromDataHeader : GcBusinessBase<ChromDataHeader>
    {
        #region Business Methods

        /// <summary>
        /// Maintains metadata about <see cref="DataAcquisitionTime"/> property.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Declare a PropertyInfo object with the simplified
        /// <see cref="PropertyInfo{T}">PropertyInfo&lt;T&gt;</see> syntax.
        /// </para><para>
        /// The static "Register" method ensures proper inheritance so you can safely hide this one
        /// if needed.
        /// </para>
        /// </remarks>
        private static PropertyInfo<DateTime> DataAcquisitionTimeProperty = RegisterProperty<DateTime>(new PropertyInfo<DateTime>("DataAcquisitionTime", "DataAcquisitionTime", DateTime.MinValue));

        /// <summary>
        /// Gets/Sets the data acquisition time.
        /// </summary>
        public DateTime DataAcquisitionTime
        {
            get { return GetProperty<DateTime>(DataAcquisitionTimeProperty); }
            set { SetProperty<DateTime>(DataAcquisitionTimeProperty, value); }
        }

        /// <summary>
        /// Callers can only read this value: the constructors load eNull for a new header, or the
        /// stored integer cast back to the enum when read from binary.
        /// </summary>
        private static PropertyInfo<DateValidType> StatusProperty = RegisterProperty<DateValidType>(new PropertyInfo<DateValidType>("Status", "Status", 0));
        public DateValidType Status
        {
            get { return GetProperty<DateValidType>(StatusProperty); }
        }

        private static PropertyInfo<string> MethodNameProperty = RegisterProperty<string>(new PropertyInfo<string>("MethodName", "MethodName", string.Empty));


        public string MethodName
        {
            get { return base.GetProperty<string>(MethodNameProperty); }
            set
            {
                base.SetProperty<string>(MethodNameProperty, value);
            }

        }


        private static PropertyInfo<string> SampleIDProperty = RegisterProperty<string>(new PropertyInfo<string>("SampleID", "SampleID", string.Empty));


        public string SampleID
        {
            get { return base.GetProperty<string>(SampleIDProperty); }
            set
            {
                base.SetProperty<string>(SampleIDProperty, value);
            }

        }

        /// <summary>
        /// These fields are outside the property registry, have no public accessor and are set only
        /// by the constructors; ToByteArray and WriteXml write them as they are.
        /// </summary>
        private string Version = string.Empty;
        private string UserName = string.Empty;
        private CreateType CreateFlag;
        private CompletionType CompleteFlag = CompletionType.eInProgress;
        private bool Demo;
        /// <summary>
        /// -1000 here and uint.MaxValue for BCD are the starting values of a new header, and the
        /// constructor assigns the same values again.
        /// </summary>
        private short SampleVial = -1000;
        private float SampleVolume;
        private uint BCD = uint.MaxValue;

        /// <summary>
        /// The default is null, but both constructors load an instance, so ToByteArray and WriteXml
        /// call into it without a null check.
        /// </summary>
        private static PropertyInfo<AmountValues> AmountValuesProperty = RegisterProperty<AmountValues>(new PropertyInfo<AmountValues>("AmountValues", "AmountValues", null));

        public AmountValues AmountValues
        {
            get { return base.GetProperty<AmountValues>(AmountValuesProperty); }
        }


        /// <summary>
        /// 用于持久化存储等场合
        /// </summary>
        public byte[] ToByteArray(float dbVersion)
        {
            // The writer fills an in-memory buffer, and the bytes are copied out once the writer
            // is done, so a failing nested write leaves retVal null only if the exception is
            // caught further up.
            byte[] retVal = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // The reading constructor reads this tag string and discards it, so its text
                    // does not affect loading.
                    EZChromBinaryUtilities.WriteString(bw, "[CChromDataHeader]");
                    // Object version 1 is the only value the reader accepts; a new layout needs a
                    // new number here and a matching check in the constructor.
                    UInt32 version = 1;
                    bw.Write(version);
                    // The time is stored as an OLE Automation date double. FromOADate gives a
                    // DateTime of unspecified kind when read back, so the UTC marker of a new
                    // header is not kept.
                    double oaDate = DataAcquisitionTime.ToOADate();
                    bw.Write(oaDate);
                    // Enums are written as 4-byte integers, so renumbering enum members changes
                    // how stored data is read.
                    bw.Write((Int32)Status);
                    EZChromBinaryUtilities.WriteString(bw, MethodName);
                    EZChromBinaryUtilities.WriteString(bw, SampleID);
                    EZChromBinaryUtilities.WriteString(bw, Version);
                    EZChromBinaryUtilities.WriteString(bw, UserName);
                    bw.Write((Int32)CreateFlag);
                    bw.Write((Int32)CompleteFlag);
                    // Demo takes a 4-byte int of 1 or 0; the reader treats any positive value as
                    // true.
                    bw.Write((Demo ? 1 : 0));
                    // SampleVial is a 2-byte short, and SampleVolume and BCD are 4 bytes each; the
                    // reader must use ReadInt16, ReadSingle and ReadUInt32 in this order.
                    bw.Write(SampleVial);
                    bw.Write(SampleVolume);
                    bw.Write(BCD);
                    // dbVersion is passed on only to AmountValues; the header's own layout does
                    // not depend on it.
                    AmountValues.WriteBinary(bw, dbVersion);
                }
                // ToArray still works on a MemoryStream that the writer's disposal has closed,
                // which is why it can be called after the inner using block.
                retVal = ms.ToArray();
            }

            return retVal;
        }

        /// <summary>
        /// Builds one element with an attribute per value in the binary order, lets AmountValues
        /// add its content under it, and then appends it to parent.
        /// </summary>
        internal void WriteXml(XElement parent, float dbVersion)
        {
            UInt32 version = 1;
            // XAttribute turns the DateTime into round-trip XML form, enums into their member
            // names and the bool into true or false, so this text differs from the binary
            // integers.
            XElement node = new XElement("ChromDataHeader",
                                            new XAttribute("ObjectVersion", version),
                                            new XAttribute("Date", (DataAcquisitionTime)),
                                            new XAttribute("Status", (Status)),
                                            new XAttribute("MethodName", MethodName),
                                            new XAttribute("SampleID", SampleID),
                                            new XAttribute("Version", Version),
                                            new XAttribute("UserName", UserName),
                                            new XAttribute("CreateFlag", CreateFlag),
                                            new XAttribute("CompleteFlag", CompleteFlag),
                                            new XAttribute("Demo", (Demo)),
                                            new XAttribute("SampleVial", SampleVial),
                                            new XAttribute("SampleVolume", SampleVolume),
                                            new XAttribute("BCD", BCD)
                                                     );
            AmountValues.WriteXml(node, dbVersion);
            parent.Add(node);
        }



        #endregion

        #region 工厂方法

        /// <summary>
        /// Used for data being acquired; the time given is loaded as it is.
        /// </summary>
        internal static ChromDataHeader NewChromDataHeader(DateTime utcDataAcquisitionTime)
        {
            return new ChromDataHeader(utcDataAcquisitionTime);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChromDataHeader"/> class.
        /// </summary>
        private ChromDataHeader(DateTime utcDataAcquisitionTime)
        {
            // require use of factory method 
            MarkAsChild();
            // LoadProperty sets the starting values without going through SetProperty, so they are
            // not recorded as edits.
            base.LoadProperty<DateTime>(DataAcquisitionTimeProperty, utcDataAcquisitionTime);
            base.LoadProperty<DateValidType>(StatusProperty, DateValidType.eNull);
            base.LoadProperty<string>(MethodNameProperty, string.Empty);
            base.LoadProperty<string>(SampleIDProperty, string.Empty);
            Version = string.Empty;
            UserName = string.Empty;
            CreateFlag = CreateType.eAcquired;
            CompleteFlag = CompletionType.eInProgress;
            // A new header starts with Demo true; reading a stored header restores the stored
            // value instead.
            Demo = true;
            SampleVial = -1000;
            SampleVolume = 0.0f;
            BCD = uint.MaxValue;
            base.LoadProperty<AmountValues>(AmountValuesProperty, AmountValues.NewAmountValues());
        }

        internal static ChromDataHeader GetChromDataHeader(BinaryReader br)
        {
            // The stream must be positioned at the tag string; on return it sits just past the
            // nested amount values.
            return new ChromDataHeader(br);
        }

        public static ChromDataHeader GetChromDataHeader(byte[] bin)
        {
            // Gives null for null input; any failure in the reader, such as a wrong version or too
            // few bytes, propagates as an exception.
            ChromDataHeader retVal = null;
            if (bin != null)
            {
                using (MemoryStream ms = new MemoryStream(bin))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        retVal = GetChromDataHeader(br);
                    }
                }
            }

            return retVal;
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// Initializes a new instance of the <see cref="ChromDataHeader"/> class.
        /// </summary>
        /// <param name="br">The <see cref="BinaryReader"/> to use.</param>
        private ChromDataHeader(BinaryReader br)
        {
            // Child status is set first, as in the other constructor.
            MarkAsChild();
            // Consumes the tag that ToByteArray writes first; its text is not compared.
            EZChromBinaryUtilities.ReadString(br);

            UInt32 version = br.ReadUInt32();
            // Any version other than 1 stops loading before anything else is read.
            if(version != 1)
            {
                throw new Exception("Invalid ChromDataHeader object version.");
            }

            double oaDate = br.ReadDouble();
            DateTime dataAcquisitionTime = DateTime.FromOADate(oaDate);
            base.LoadProperty<DateTime>(DataAcquisitionTimeProperty, dataAcquisitionTime);
            base.LoadProperty<DateValidType>(StatusProperty, (DateValidType)br.ReadInt32());
            base.LoadProperty<string>(MethodNameProperty, EZChromBinaryUtilities.ReadString(br));
            base.LoadProperty<string>(SampleIDProperty, EZChromBinaryUtilities.ReadString(br));
            Version = EZChromBinaryUtilities.ReadString(br);
            UserName = EZChromBinaryUtilities.ReadString(br);
            CreateFlag = (CreateType)br.ReadInt32();
            CompleteFlag = (CompletionType)br.ReadInt32();
            // 0 or a negative value reads as false, and 1 or any other positive value reads as
            // true.
            Demo = (br.ReadInt32() > 0) ? true : false;
            SampleVial = br.ReadInt16();
            SampleVolume = br.ReadSingle();
            BCD = br.ReadUInt32();
            base.LoadProperty<AmountValues>(AmountValuesProperty, AmountValues.GetAmountValues(br));

            // Called after every value is loaded, so the rebuilt header counts as existing data
            // rather than a new object.
            MarkOld();
        }

        #endregion

    }
}
