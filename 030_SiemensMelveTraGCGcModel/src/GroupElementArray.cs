/*
 * Holds the elements of a group and builds them from a time range. Range groups get one element
 * with start and stop times. Named-peak groups get one element per named peak of the group's
 * detector whose expected retention time falls in the range. The list writes itself as a tagged,
 * versioned binary block or as an XML element, and the private reader constructor reads the same
 * binary layout back, so both sides must change together.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel.DataAnnotations;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using System.IO;
using Siemens.MelveTra.GC.DbAccess;
using Common;

namespace Siemens.MelveTra.GC.GcModel
{
	[Serializable]
	public class GroupElementArray : GcBusinessListBase<GroupElementArray, GroupElement>
	{
		/// <summary>
		/// Returns the last element added, or null when nothing was added: no named peak in range,
		/// all of them already present, or a group type not handled below.
		/// </summary>
		public GroupElement Add(float startTime, float stopTime)
		{
			GroupElement item = null;
			// Reversed bounds are accepted, so Add(5, 2) behaves as Add(2, 5).
			if (startTime > stopTime)
			{
				//Swap the values.
				float tempV = startTime;
				startTime = stopTime;
				stopTime = tempV;
			}
			Group group = (this as IChild).GetAncestor(typeof(Group)) as Group;
			switch (group.Type)
			{
				case GroupType.UncalibratedRange:
				case GroupType.CalibratedRange:
					item = GroupElement.NewGroupElement();
					item.Type = group.Type;
					base.Add(item);
					item.Start = startTime;
					item.Stop = stopTime;
					break;
				case GroupType.NamedPeak:
					NamedPeakArray npa;
					{
						Method method = AnalyzerContext.GetParentMethod(this);
						//First, find the detector:
						var ga = (group as IChild).GetAncestor(typeof(GroupArray)) as GroupArray;
						// The detector id comes from the enclosing GroupArray; if the method has
						// no named peak array for it, npa stays null and nothing is added.
						npa = method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == ga.DetectorId);
					}
					if (npa != null)
					{
						foreach (NamedPeak item2 in npa.NamedPeakList)
						{
							// Both bounds are inclusive: with a range of 2 to 5, peaks expected at
							// 2 and at 5 are both taken.
							if (item2.ExpectedRT >= startTime && item2.ExpectedRT <= stopTime)
							{
								//Only add it if the named peak is not already in the list.
								if (!this.Any(p => p.PeakNum == item2.CalibObject.Id))
								{
									item = GroupElement.NewGroupElement();
									item.Type = GroupType.NamedPeak;
									item.PeakNum = item2.CalibObject.Id;
									base.Add(item);
								}
							}
						}
					}
					break;
			}
			return item;
		}

		#region Serialization
		public void WriteBinary(BinaryWriter bw)
		{
			EZChromBinaryUtilities.WriteString(bw, "[CGroupElementArray]");
			uint ver = 1;
			bw.Write(ver);
			bw.Write(this.Count);
			foreach (GroupElement item in this)
			{
				item.WriteBinary(bw);
			}
		}

		public void WriteXml(XElement parent)
		{
			var xle = new XElement("GroupElementArray",
				new XAttribute("ObjectVersion", 1),
				new XAttribute("Size", this.Count));
			foreach (GroupElement item in this)
			{
				item.WriteXml(xle);
			}
			parent.Add(xle);
		}

		public static GroupElementArray GetGroupElementArray(BinaryReader br)
		{
			return new GroupElementArray(br);
		}



		#endregion

		#region Factory Methods
		internal static GroupElementArray NewGroupElementArray()
		{
			return new GroupElementArray();
		}

		#endregion

		#region Constructor
		private GroupElementArray(BinaryReader br)
		{
			this.MarkAsChild();
			EZChromBinaryUtilities.ReadString(br);
			uint ver = br.ReadUInt32();
			if (ver != 1) throw new Exception("Invalid GroupElementArray object version.");
			int count = br.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				// Passing a GroupElement selects the list's own Add, not the time-range Add above,
				// so elements are stored exactly as read.
				this.Add(GroupElement.GetGroupElement(br));
			}
		}

		private GroupElementArray()
		{
			this.MarkAsChild();
		}
		#endregion

	}
}
