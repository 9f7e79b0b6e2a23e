/*
 * Models one typed parameter result and a list of such results, with binary and XML writing and
 * binary reading. Each ParamResult keeps its value in one of three properties, chosen by
 * ParamType, and every serializer switches on ParamType so that only the matching value is written
 * or read. ParamResultArray frames its items with a header and an Int32 count and hands each
 * element to ParamResult. The reader therefore relies on each element consuming exactly the bytes
 * its writer produced.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
	//*************************************************************************************************************//

	[Serializable()]
	public class ParamResult : GcBusinessBase<ParamResult>
	{
		/// <summary>
		/// These defaults give a new result the ID eDetPeakNum and an Int32 type with value 0, so
		/// it serializes as an integer until ParamType is changed.
		/// </summary>
		private static PropertyInfo<Common.ParamResultID> ParamIDProperty = RegisterProperty<Common.ParamResultID>(new PropertyInfo<Common.ParamResultID>("ParamID", "ParamID", Common.ParamResultID.eDetPeakNum));
		private static PropertyInfo<Common.ParamType> ParamTypeProperty = RegisterProperty<Common.ParamType>(new PropertyInfo<Common.ParamType>("ParamType", "ParamType", Common.ParamType.ParamTypeInt32));

		// result value
		private static PropertyInfo<Int32> ResultInt32Property = RegisterProperty<int>(new PropertyInfo<int>("ResultInt32", "ResultInt32", 0));
		private static PropertyInfo<Double> ResultDoubleProperty = RegisterProperty<double>(new PropertyInfo<double>("ResultDouble", "ResultDouble", 0.0));
		private static PropertyInfo<String> ResultStringProperty = RegisterProperty<String>(new PropertyInfo<String>("ResultString", "ResultString", String.Empty));

		//--------------------------------------------------------------//

		public Common.ParamResultID ParamID
		{
			get { return GetProperty(ParamIDProperty); }
			set { SetProperty(ParamIDProperty, value); }
		}

		public Common.ParamType ParamType
		{
			get { return GetProperty(ParamTypeProperty); }
			set { SetProperty(ParamTypeProperty, value); }
		}

		public Int32 ResultInt32
		{
			get { return GetProperty(ResultInt32Property); }
			set { SetProperty(ResultInt32Property, value); }
		}

		public Double ResultDouble
		{
			get { return GetProperty(ResultDoubleProperty); }
			set { SetProperty(ResultDoubleProperty, value); }
		}

		public String ResultString
		{
			get { return GetProperty(ResultStringProperty); }
			set { SetProperty(ResultStringProperty, value); }
		}

		#region Object serialization/de-serialization, binary and XML

		public void WriteBinary(BinaryWriter bw)
		{
			EZChromBinaryUtilities.WriteString(bw, "[CParamResult]");

			UInt32 objectVersion = 1;
			bw.Write(objectVersion);

			bw.Write((int)ParamID);
			bw.Write((int)ParamType);

			// After the header the layout is an Int32 ID, an Int32 type, then 4 bytes for an Int32
			// value, 8 for a Double, the utility's string encoding for a String, and nothing for
			// any other type; for example, an Int32 result takes 12 bytes after the header.
			switch (ParamType)
			{
				case Common.ParamType.ParamTypeInt32:
					bw.Write(ResultInt32);
					break;
				case Common.ParamType.ParamTypeDouble:
					bw.Write(ResultDouble);
					break;
				case Common.ParamType.ParamTypeString:
					EZChromBinaryUtilities.WriteString(bw, ResultString);
					break;
				default:
					break;
			}
		}

		public void WriteXml(XElement parent)
		{
			UInt32 objectVersion = 1;
			XElement root = new XElement("ParamResult", new XAttribute("ObjectVersion", objectVersion), new XAttribute("ParamID", ParamID),
				new XAttribute("ParamType", ParamType));

			// Only the attribute for the active type is written, so the other two result
			// properties never appear in the XML even if they hold values.
			switch (ParamType)
			{
				case Common.ParamType.ParamTypeInt32:
					root.Add(new XAttribute("ResultInt32", ResultInt32));
					break;
				case Common.ParamType.ParamTypeDouble:
					root.Add(new XAttribute("ResultDouble", ResultDouble));
					break;
				case Common.ParamType.ParamTypeString:
					root.Add(new XAttribute("ResultString", ResultString));
					break;
				default:
					break;
			}

			parent.Add(root);
		}

		internal static ParamResult NewParamResult()
		{
			return new ParamResult();
		}

		internal static ParamResult GetParamResult(BinaryReader br)
		{
			return new ParamResult(br);
		}

		private ParamResult(BinaryReader br)
		{
			MarkAsChild();

			// Reading the type tag moves the reader forward so that the next read is the version.
			String objectType = EZChromBinaryUtilities.ReadString(br);

			UInt32 objectVersion = br.ReadUInt32();
			if (objectVersion != 1)
				throw new Exception("Invalid ParamResult object version.");

			LoadProperty<Common.ParamResultID>(ParamIDProperty, (Common.ParamResultID)br.ReadInt32());
			// ParamType must be loaded before the switch below, because the switch reads it back
			// to decide which value follows in the stream.
			LoadProperty<Common.ParamType>(ParamTypeProperty, (Common.ParamType)br.ReadInt32());

			switch (ParamType)
			{
				case Common.ParamType.ParamTypeInt32:
					LoadProperty<int>(ResultInt32Property, br.ReadInt32());
					break;
				case Common.ParamType.ParamTypeDouble:
					LoadProperty<double>(ResultDoubleProperty, br.ReadDouble());
					break;
				case Common.ParamType.ParamTypeString:
					LoadProperty<string>(ResultStringProperty, EZChromBinaryUtilities.ReadString(br));
					break;
				// An unknown type reads nothing, matching WriteBinary, which writes nothing for
				// it, so the stream stays aligned for the next element.
				default:
					break;
			}

			MarkOld();
		}

		private ParamResult()
		{
			// MarkAsChild makes this a CSLA child object, handled through its parent list rather
			// than saved on its own.
			MarkAsChild();
		}

		#endregion
	}

	//******************************************************************************************************************//
	[Serializable()]
	public class ParamResultArray : GcBusinessListBase<ParamResultArray, ParamResult>
	{
		#region Object serialization/de-serialization, binary and XML

		internal void WriteBinary(BinaryWriter bw)
		{
			EZChromBinaryUtilities.WriteString(bw, "[CParamResultArray]");

			UInt32 objectVersion = 1;
			bw.Write(objectVersion);

			// The count is written as an Int32 before the elements, so an empty list writes just
			// the header and 0.
			bw.Write(this.Count);
			foreach (ParamResult result in this)
			{
				result.WriteBinary(bw);
			}
		}

		internal void WriteXml(XElement parent)
		{
			UInt32 objectVersion = 1;
			// Size repeats the element count, so the XML carries it just as the binary form does.
			XElement root = new XElement("ParamResultArray", new XAttribute("ObjectVersion", objectVersion), new XAttribute("Size", this.Count));

			foreach (ParamResult result in this)
			{
				result.WriteXml(root);
			}

			parent.Add(root);
		}

		public static ParamResultArray GetParamResultArray(BinaryReader br)
		{
			return new ParamResultArray(br);
		}

		internal static ParamResultArray NewParamResultArray()
		{
			return new ParamResultArray();
		}

		private ParamResultArray(BinaryReader br)
		{
			MarkAsChild();

			String objectType = EZChromBinaryUtilities.ReadString(br);

			UInt32 objectVersion = br.ReadUInt32();
			if (objectVersion != 1)
				throw new Exception("Invalid ParamResultArray object version.");

			// A count of zero or less leaves the list empty; otherwise exactly that many
			// ParamResult records are read from the stream in sequence.
			Int32 arrayCount = br.ReadInt32();
			for (Int32 i = 0; i < arrayCount; i++)
			{
				// Each element is appended in stream order, so the list keeps the order in which
				// the writer enumerated it.
				base.Add(Siemens.MelveTra.GC.GcModel.ParamResult.GetParamResult(br));
			}
		}

		private ParamResultArray()
		{
			MarkAsChild();
		}

		#endregion
	}
}
