/*
 * Pairs a ChromStgChan with a TraceInfo as one CSLA child object and converts the pair to and from
 * a binary blob, and to XML. The binary form and the XML form both put a header first: a type tag
 * or element name, then object version 1, then the two members. ChromStgChan always comes before
 * TraceInfo, and the private reading constructor consumes fields in exactly that order, so the
 * writer and the reader must change together. Instances come only from the GetDetTraceInfo
 * factories, because the only constructor reads from a stream.
 */
using System;
using System.Reflection;
using System.Xml.Linq;
using System.IO;
using System.Linq;

using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Csla;

namespace Siemens.MelveTra.GC.GcModel
{
	//******************************************************************************************************************//

	[Serializable()]
	public class DetTraceInfo
		: GcBusinessBase<DetTraceInfo>
	{
		/// <summary>
		/// Both properties have only a getter, so their values are set only by LoadProperty in the
		/// binary constructor.
		/// </summary>
		private static PropertyInfo<ChromStgChan> ChromStgChanProperty = RegisterProperty<ChromStgChan>(new PropertyInfo<ChromStgChan>("ChromStgChan", "ChromStgChan", null));
		public ChromStgChan ChromStgChan { get { return GetProperty(ChromStgChanProperty); } }

		private static PropertyInfo<TraceInfo> TraceInfoProperty = RegisterProperty<TraceInfo>(new PropertyInfo<TraceInfo>("TraceInfo", "TraceInfo", null));
		public TraceInfo TraceInfo { get { return GetProperty(TraceInfoProperty); } }

		//**************************************************************************************************************//
		#region Object serialization/desierialization, binary and XML

		public byte[] ToByteArray()
		{
			byte[] blob = null;

			using (MemoryStream ms = new MemoryStream())
			{
				using (BinaryWriter bw = new BinaryWriter(ms))
				{
					EZChromBinaryUtilities.WriteString(bw, "[CDetTraceInfo]");

					// The reading constructor checks this version, and any value other than 1
					// makes loading throw.
					UInt32 objectVersion = 1;
					bw.Write(objectVersion);

					ChromStgChan.WriteBinary(bw);
					TraceInfo.WriteBinary(bw);
				}

				// The writer's using block has already ended, which flushes the writer and closes
				// the stream; MemoryStream.ToArray still returns the written bytes after the
				// stream is closed.
				blob = ms.ToArray();
			}

			return blob;
		}

		//==================================================================================================================//

		public void SaveXmlFile(String filePath)
		{
			XElement root = GetXml();

			// Save writes the element as the root of a new XML document at filePath, replacing any
			// existing file there.
			root.Save(filePath);
		}

		internal void WriteXml(XElement parent)
		{
			XElement root = GetXml();

			parent.Add(root);
		}

		//------------------------------------------------------------------------------------------------------------------//

		private XElement GetXml()
		{
			UInt32 objectVersion = 1;
			XElement root = new XElement("DetTraceInfo", new XAttribute("ObjectVersion", objectVersion));

			ChromStgChan.WriteXml(root);
			TraceInfo.WriteXml(root);

			return root;
		}

		//==================================================================================================================//

		public static DetTraceInfo GetDetTraceInfo(BinaryReader br)
		{
			return new DetTraceInfo(br);
		}

		public static DetTraceInfo GetDetTraceInfo(byte[] bin)
		{
			// A null blob gives a null result instead of an exception, so callers must check for
			// it.
			DetTraceInfo detTraceInfo = null; ;
			if (bin != null)
			{
				using (MemoryStream ms = new MemoryStream(bin))
				{
					using (BinaryReader br = new BinaryReader(ms))
					{
						detTraceInfo = GetDetTraceInfo(br);
					}
				}
			}
			return detTraceInfo;
		}

		//******************************************************************************************************************//

		private DetTraceInfo(BinaryReader br)
		{
			MarkAsChild();

			// Reading the tag written by ToByteArray moves the reader forward, so the next read
			// lands on the version field.
			String objectType = EZChromBinaryUtilities.ReadString(br);

			UInt32 objectVersion = br.ReadUInt32();
			if (objectVersion != 1)
				throw new Exception("Invalid DetTraceInfo object version.");

			// The nested readers must run in the order ToByteArray wrote them, ChromStgChan then
			// TraceInfo, because each one advances the shared reader.
			LoadProperty<ChromStgChan>(ChromStgChanProperty, Siemens.MelveTra.GC.GcModel.ChromStgChan.GetChromStgChan(br));
			LoadProperty<TraceInfo>(TraceInfoProperty, Siemens.MelveTra.GC.GcModel.TraceInfo.GetTraceInfo(br));
			// MarkOld runs after every LoadProperty call and marks the loaded object as existing
			// and unchanged in CSLA terms.
			MarkOld();
		}

		#endregion
	}

	//********************************************************************************************************************//

}
