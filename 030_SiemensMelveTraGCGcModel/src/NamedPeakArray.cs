/*
 * Holds the named peaks configured for one detector, identified by DetectorId, and answers lookups
 * over them: which peak matches a retention time, the lowest and highest peak ids, and the
 * detector object found through the GcApplication ancestor. It writes itself either as a tagged,
 * versioned binary block that keeps only used peaks or as XML that keeps all peaks, both ordered
 * by expected retention time. The reader constructor expects that binary layout. Rule checks and
 * clean marking are passed down to the peak list.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using System.ComponentModel.DataAnnotations;
using System.IO;

using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel.ObjectBase;


namespace Siemens.MelveTra.GC.GcModel
{
	[Serializable]
	public class NamedPeakArray : GcBusinessBase<NamedPeakArray>
	{
		#region Basic Properties

		private static PropertyInfo<int> DetectorIdProperty = RegisterProperty<int>(new PropertyInfo<int>("DetectorId"));
		public int DetectorId
		{
			get
			{
				return GetProperty(DetectorIdProperty);
			}
			set
			{
				SetProperty(DetectorIdProperty, value);
			}
		}

		public AppDetector Detector
		{
			get
			{
				// Null when there is no GcApplication ancestor or no detector with this id.
				AppDetector ad = null;
				GcApplication app = (this as ObjectBase.IChild).GetAncestor(typeof(GcApplication)) as GcApplication;
				if (app != null)
				{
					ad = app.DetectorList.FirstOrDefault(p => p.Id == DetectorId);
				}
				return ad;
			}
		}
		

		#endregion

		#region Child Properties


		private static PropertyInfo<NamedPeakList> NamedPeakListProperty = RegisterProperty<NamedPeakList>(new PropertyInfo<NamedPeakList>("NamedPeakList", "NamedPeakList", (NamedPeakList)null));
		public NamedPeakList NamedPeakList
		{
			get
			{
				// The list is created empty on first access, so this getter does not return null.
				if (!FieldExistsAndIsNotNull(NamedPeakListProperty))
				{
					LoadProperty<NamedPeakList>(NamedPeakListProperty, NamedPeakList.NewNamedPeakList());
				}
				return GetProperty(NamedPeakListProperty);
			}
		}


		#endregion

		#region Methods
		//This doesn't take the detector id into consideration.  
		public NamedPeak GetNamedPeak(float retentionTimeS, float rtWindowMultiplier)
		{
			NamedPeak foundItem = null;
			float multRtWindow;
			foreach (NamedPeak item in NamedPeakList)
			{
				// The window is half of the scaled window on each side, with strict bounds. For
				// example, ExpectedRT 60, window 4 and multiplier 1.5 give 57 < rt < 63, so 57
				// itself does not match. The first matching peak in list order wins.
				multRtWindow = item.ExpectedRTWindow * rtWindowMultiplier * 0.5f;
				if (retentionTimeS > (item.ExpectedRT - multRtWindow) &&
					retentionTimeS < (item.ExpectedRT + multRtWindow))
				{
					foundItem = item;
					break;
				}
			}
			return foundItem;
		}

		public int LowestPeakIdUsed
		{
			get
			{
				// An empty list returns int.MaxValue.
				int minValue = int.MaxValue;
				int tempPeakId;
				foreach (var item in NamedPeakList)
				{
					tempPeakId = item.CalibObject.Id;
					if (tempPeakId < minValue)
					{
						minValue = tempPeakId;
					}
				}
				return minValue;
			}
		}

		public int HighestPeakIdUsed
		{
			get
			{
				// Because the search starts at 0, an empty list returns 0 and ids of 0 or less are
				// never reported.
				int maxValue = 0;
				int tempPeakId;
				foreach (var item in NamedPeakList)
				{
					tempPeakId = item.CalibObject.Id;
					if (tempPeakId > maxValue)
					{
						maxValue = tempPeakId;
					}
				}
				return maxValue;
			}
		}

		/// <summary>
		/// This method checks the expected retention time rules of all named peaks.
		/// </summary>
		internal void CheckExpectedRTRules()
		{
			foreach (var item in NamedPeakList)
			{
				item.CheckRules("ExpectedRT");
			}
		}

		public byte[] ToByteArray(float dbVersion)
		{
			byte[] bin = null;
			using (MemoryStream ms = new MemoryStream())
			{
				using (BinaryWriter bw = new BinaryWriter(ms))
				{
					//This is an array that goes into a list.
					EZChromBinaryUtilities.WriteString(bw, "[CNamedPeakArray]");
					//Write the object version.
					uint ver = 1;
					bw.Write(ver);
					bw.Write(DetectorId);
					// The count covers only used peaks, matching the filter in the loop below; the
					// reader reads exactly this many peaks, so the count and the loop must keep
					// the same filter.
					bw.Write(NamedPeakList.Where(p => p.IsUsed == true).Count());
					//Write the list (marches forward)
					foreach (NamedPeak item in NamedPeakList.OrderBy(p => p.ExpectedRT))
					{
						if (item.IsUsed)
						{
							item.WriteBinary(bw, dbVersion);
						}
					}
				}
				bin = ms.ToArray();
			}
			return bin;
		}

		/// <summary>
		/// Produces the same header as ToByteArray with a size of zero, so GetNamedPeakArray on it
		/// yields an empty array for detId.
		/// </summary>
		internal static byte[] CreateEmptyBinNpk(int detId)
		{
			byte[] bin = null;
			using (MemoryStream ms = new MemoryStream())
			{
				using (BinaryWriter bw = new BinaryWriter(ms))
				{
					EZChromBinaryUtilities.WriteString(bw, "[CNamedPeakArray]");
					uint ver = 1;
					bw.Write(ver);
					bw.Write(detId);
					//Write zero size:
					bw.Write(0);
				}
				bin = ms.ToArray();
			}
			return bin;
		}

		public void SaveXmlFile(string filePath)
		{
			// Uses the current analyzer's DbVersion.
			this.SaveXmlFile(filePath, AnalyzerContext.Analyzer.DbVersion);
		}
		public void SaveXmlFile(string filePath, float dbVersion)
		{
			XElement parent = GetXml(dbVersion);
			parent.Save(filePath);
		}
		internal void WriteXml(XElement parent, float dbVersion)
		{
			parent.Add(GetXml(dbVersion));
		}

		private XElement GetXml(float dbVersion)
		{
			// Unlike the binary form, Size and the written peaks include unused ones.
			var parent = new XElement("NamedPeakArray",
				new XAttribute("ObjectVersion", 1),
				new XAttribute("DetID", DetectorId),
				new XAttribute("Size", NamedPeakList.Count));
			foreach (NamedPeak item in NamedPeakList.OrderBy(p => p.ExpectedRT))
			{
				item.WriteXml(parent, dbVersion);
			}
			return parent;
		}

		#endregion

		#region GC Business Base Methods
		public override void MarkAllClean()
		{
			// The child list is cleaned first and then this object, so the whole array ends up
			// unchanged.
			NamedPeakList.MarkAllClean();

			//mark self prestine as well.
			this.MarkOld();
		}

		public override void CheckRules()
		{
			base.CheckRules();
			NamedPeakList.CheckRules();
		}

		#endregion


		#region Factory Methods
		internal static NamedPeakArray NewNamedPeakArray(int detId)
		{
			return new NamedPeakArray(detId);
		}

		public static NamedPeakArray GetNamedPeakArray(BinaryReader br)
		{
			return new NamedPeakArray(br);
		}

		public static NamedPeakArray GetNamedPeakArray(byte[] bin)
		{
			NamedPeakArray npa = null;
			// Null input returns null, not an empty array.
			if (bin != null)
			{
				using (MemoryStream ms = new MemoryStream(bin))
				{
					using (BinaryReader br = new BinaryReader(ms))
					{
						npa = GetNamedPeakArray(br);
					}
				}
			}
			return npa;
		}
		#endregion

		#region Constructor
		private NamedPeakArray(BinaryReader br)
		{
			MarkAsChild();
			// Fields are read in the order ToByteArray writes them; the tag string is read and
			// discarded.
			EZChromBinaryUtilities.ReadString(br);
			uint ver = br.ReadUInt32();
			if (ver != 1) throw new Exception("Invalid NamedPeakArray object version.");
			LoadProperty(DetectorIdProperty, br.ReadInt32());
			int count = br.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				NamedPeakList.Add(NamedPeak.GetNamedPeak(br));
			}
			//Mark the object as Old (no changes).
			MarkOld();
		}

		//This constructor creates an empty Named Peak Array for the detector.
		private NamedPeakArray(int detId)
		{
			MarkAsChild();
			LoadProperty(DetectorIdProperty, detId);
			//Mark the object as Old (no changes).
			MarkOld();

		}
		#endregion

	}
}
