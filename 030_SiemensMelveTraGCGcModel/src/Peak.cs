/*
 * Holds the values of one peak as a CSLA child object: time bounds and apex, baseline start and
 * end points, area, height, width, asymmetry, and start and stop event flags. Most values are
 * registered CSLA properties. RawArea, FrntInfl, BackInfl, Type and ErrFlag are plain private
 * fields that only the binary constructor fills and that WriteBinary and WriteXml write back out.
 * The binary writer and the reading constructor share one fixed field order and fixed field
 * widths, so they must be changed together.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
	//******************************************************************************************************************//

	[Serializable()]
	public class Peak : GcBusinessBase<Peak>
	{
		private static PropertyInfo<Single> StartProperty = RegisterProperty<Single>(new PropertyInfo<Single>("Start", "Start", 0.0f));
		private static PropertyInfo<Single> EndProperty = RegisterProperty<Single>(new PropertyInfo<Single>("End", "End", 0.0f));

		private static PropertyInfo<Single> ApexProperty = RegisterProperty<Single>(new PropertyInfo<Single>("Apex", "Apex", 0.0f));

		private static PropertyInfo<Single> BLStartTimeProperty = RegisterProperty<Single>(new PropertyInfo<Single>("BLStartTime", "BLStartTime", 0.0f));
		/// <summary>
		/// The amplitude fields are Double while the times next to them are Single, and the binary
		/// form keeps those widths of 8 and 4 bytes.
		/// </summary>
		private static PropertyInfo<System.Double> BLStartAmpProperty = RegisterProperty<System.Double>(new PropertyInfo<System.Double>("BLStartAmp", "BLStartAmp", 0.0f));

		private static PropertyInfo<Single> BLEndTimeProperty = RegisterProperty<Single>(new PropertyInfo<Single>("BLEndTime", "BLEndTime", 0.0f));
		private static PropertyInfo<System.Double> BLEndAmpProperty = RegisterProperty<System.Double>(new PropertyInfo<System.Double>("BLEndAmp", "BLEndAmp", 0.0f));

		private static PropertyInfo<System.Double> AreaProperty = RegisterProperty<System.Double>(new PropertyInfo<System.Double>("Area", "Area", 0.0));

		private static PropertyInfo<Single> AsymmetryProperty = RegisterProperty<Single>(new PropertyInfo<Single>("Asymmetry", "Asymmetry", 0.0f));

		private static PropertyInfo<System.Double> HeightProperty = RegisterProperty<System.Double>(new PropertyInfo<System.Double>("Height", "Height", 0.0));

		private static PropertyInfo<Single> WidthProperty = RegisterProperty<Single>(new PropertyInfo<Single>("Width", "Width", 0.0f));

		private static PropertyInfo<Common.BLEventType> StartFlagProperty = RegisterProperty<Common.BLEventType>(
			new PropertyInfo<Common.BLEventType>("StartFlag", "StartFlag", Common.BLEventType.eBLEUnknown));
		private static PropertyInfo<Common.BLEventType> StopFlagProperty = RegisterProperty<Common.BLEventType>(
			new PropertyInfo<Common.BLEventType>("StopFlag", "StopFlag", Common.BLEventType.eBLEUnknown));
		//-------------------------------------------------------------------------------------------//

		public Single Start
		{
			get { return GetProperty(StartProperty); }
			set { SetProperty(StartProperty, value); }
		}

		public Single End
		{
			get { return GetProperty(EndProperty); }
			set { SetProperty(EndProperty, value); }
		}

		public Single Apex
		{
			get { return GetProperty(ApexProperty); }
			set { SetProperty(ApexProperty, value); }
		}

		public Single BLStartTime
		{
			get { return GetProperty(BLStartTimeProperty); }
			set { SetProperty(BLStartTimeProperty, value); }
		}

		public Double BLStartAmp
		{
			get { return GetProperty(BLStartAmpProperty); }
			set { SetProperty(BLStartAmpProperty, value); }
		}

		public Single BLEndTime
		{
			get { return GetProperty(BLEndTimeProperty); }
			set { SetProperty(BLEndTimeProperty, value); }
		}

		public Double BLEndAmp
		{
			get { return GetProperty(BLEndAmpProperty); }
			set { SetProperty(BLEndAmpProperty, value); }
		}

		/// <summary>
		/// RawArea has no public accessor and sits in the stream just before Area; it is carried
		/// along only so that it round-trips through binary and XML.
		/// </summary>
		private Double RawArea;
		public Double Area
		{
			get { return GetProperty(AreaProperty); }
			set { SetProperty(AreaProperty, value); }
		}

		public Single Asymmetry
		{
			get { return GetProperty(AsymmetryProperty); }
			set { SetProperty(AsymmetryProperty, value); }
		}

		public Double Height
		{
			get { return GetProperty(HeightProperty); }
			set { SetProperty(HeightProperty, value); }
		}

		public Single Width
		{
			get { return GetProperty(WidthProperty); }
			set { SetProperty(WidthProperty, value); }
		}

		/// <summary>
		/// Like RawArea, these fields are reachable only through serialization, with no property or
		/// setter.
		/// </summary>
		private Single FrntInfl, BackInfl;

		/// <summary>
		/// Type stays eTypeUnknown unless it is read from a stream, so NewPeak instances serialize
		/// with that value.
		/// </summary>
		private Common.PeakType Type = Common.PeakType.eTypeUnknown;

		public Common.BLEventType StartFlag
		{
			get { return GetProperty(StartFlagProperty); }
			set { SetProperty(StartFlagProperty, value); }
		}

		public Common.BLEventType StopFlag
		{
			get { return GetProperty(StopFlagProperty); }
			set { SetProperty(StopFlagProperty, value); }
		}

		/// <summary>
		/// ErrFlag is the last field in the binary layout and is written as a full Int32.
		/// </summary>
		private Int32 ErrFlag;

		//-------------------------------------------------------------------------------------//
		#region Object serialization/de-serialization, binary and XML

		public void WriteBinary(BinaryWriter bw)
		{
			EZChromBinaryUtilities.WriteString(bw, "[CPeak]");

			UInt32 objectVersion = 1;
			bw.Write(objectVersion);

			// This write order defines the layout, which comes to 83 bytes after the header: four
			// Singles (16), BLStartAmp (24), BLEndTime (28), BLEndAmp (36), RawArea and Area (52),
			// Asymmetry (56), Height (64), then Width, FrntInfl and BackInfl (76), three Bytes
			// (79) and ErrFlag (83).
			bw.Write(Start);
			bw.Write(End);
			bw.Write(Apex);
			bw.Write(BLStartTime);
			bw.Write(BLStartAmp);
			bw.Write(BLEndTime);
			bw.Write(BLEndAmp);
			bw.Write(RawArea);
			bw.Write(Area);
			bw.Write(Asymmetry);
			bw.Write(Height); bw.Write(Width);
			bw.Write(FrntInfl); bw.Write(BackInfl);
			// The enums are cast to Byte, so only the low 8 bits of Type, StartFlag and StopFlag
			// are stored and read back.
			bw.Write((Byte)Type);
			bw.Write((Byte)StartFlag);
			bw.Write((Byte)StopFlag);
			bw.Write(ErrFlag);
		}

		public void WriteXml(XElement parent)
		{
			UInt32 objectVersion = 1;
			// The XML attributes write enum values by name, unlike the binary form, which stores
			// their byte values.
			XElement root = new XElement("Peak", new XAttribute("ObjectVersion", objectVersion),
				new XAttribute("Start", Start), new XAttribute("End", End), new XAttribute("Apex", Apex),
				new XAttribute("BLStartTime", BLStartTime), new XAttribute("BLStartAmp", BLStartAmp),
				new XAttribute("BLEndTime", BLEndTime), new XAttribute("BLEndAmp", BLEndAmp),
				new XAttribute("RawArea", RawArea), new XAttribute("Area", Area), new XAttribute("Asymmetry", Asymmetry),
				new XAttribute("Height", Height), new XAttribute("Width", Width),
				new XAttribute("FrntInfl", FrntInfl), new XAttribute("BackInfl", BackInfl),
				new XAttribute("Type", Type),
				new XAttribute("StartFlag", StartFlag),
				new XAttribute("StopFlag", StopFlag),
				new XAttribute("ErrFlag", ErrFlag));

			parent.Add(root);
		}

		//*************************************************************************************************************//

		internal static Peak NewPeak()
		{
			return new Peak();
		}

		internal static Peak GetPeak(BinaryReader br)
		{
			return new Peak(br);
		}

		private Peak(BinaryReader br)
		{
			Type = Common.PeakType.eTypeUnknown;

			MarkAsChild();

			// Reading the type tag moves the reader forward so that the version read comes next.
			String objectType = EZChromBinaryUtilities.ReadString(br);

			UInt32 objectVersion = br.ReadUInt32();
			if (objectVersion != 1)
				throw new Exception("Invalid Peak object version.");

			// Each read must match the order and width used in WriteBinary; reading a Double where
			// a Single was written would shift every later field.
			LoadProperty<Single>(StartProperty, br.ReadSingle());
			LoadProperty<Single>(EndProperty, br.ReadSingle());
			LoadProperty<Single>(ApexProperty, br.ReadSingle());
			LoadProperty<Single>(BLStartTimeProperty, br.ReadSingle());
			LoadProperty<Double>(BLStartAmpProperty, br.ReadDouble());
			LoadProperty<Single>(BLEndTimeProperty, br.ReadSingle());
			LoadProperty<Double>(BLEndAmpProperty, br.ReadDouble());
			RawArea = br.ReadDouble();
			LoadProperty<Double>(AreaProperty, br.ReadDouble());
			LoadProperty<Single>(AsymmetryProperty, br.ReadSingle());
			LoadProperty<Double>(HeightProperty, br.ReadDouble());
			LoadProperty<Single>(WidthProperty, br.ReadSingle());
			FrntInfl = br.ReadSingle(); BackInfl = br.ReadSingle();
			// Bytes are cast straight back to the enums, and a byte with no matching enum member
			// is kept as an unnamed numeric value.
			Type = (Common.PeakType)(br.ReadByte());
			LoadProperty<Common.BLEventType>(StartFlagProperty, (Common.BLEventType)(br.ReadByte()));
			LoadProperty<Common.BLEventType>(StopFlagProperty, (Common.BLEventType)(br.ReadByte()));
			ErrFlag = br.ReadInt32();
			// MarkOld is called after every field is loaded, so the new object is reported as
			// existing and unchanged.
			MarkOld();
		}

		private Peak()
		{
			// NewPeak uses this constructor, which leaves every property at its registered
			// default.
			MarkAsChild();
		}

		#endregion
	}

	//********************************************************************************************************************//
}
