/*
 * Keeps one GroupArray per detector of an application and adds new groups to a detector's array.
 * The method-based constructor reads the method's channel table and decodes each detector's stored
 * group blob, or creates an empty array when none is stored. The application-based constructor
 * creates an empty array for every detector. Every Add...Group overload goes through
 * AddUncalibratedRangeGroup, which assigns the next id and a default name; the overloads then set
 * the group type and optionally add one start/stop element.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Csla;
using Common;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class GroupArrayList : GcBusinessListBase<GroupArrayList, GroupArray>
    {
        public GroupArray GetGroupArray(int detId)
        {
            return this.FirstOrDefault(p => p.DetectorId == detId);
        }

        public Group AddCalibratedRangeGroup(int detId)
        {
            // The group is created, numbered and named as uncalibrated, and only its type is
            // changed here.
            Group grp = AddUncalibratedRangeGroup(detId);
            grp.Type = GroupType.CalibratedRange;
            return grp;
        }

        public Group AddCalibratedRangeGroup(int detId, Single startTime, Single stopTime)
        {
            Group grp = AddCalibratedRangeGroup(detId);
            grp.GroupElementArray.Add(startTime, stopTime);
            return grp;
        }

        public Group AddUncalibratedRangeGroup(int detId)
        {
            Group result = null;
            // When no array exists for detId, nothing is added and null is returned.
            GroupArray groupArray = this.FirstOrDefault(p => p.DetectorId == detId);
            if (groupArray != null)
            {
                result = Group.NewGroup();
                // The id is one above the highest calibration id in this detector's array. For
                // example, existing ids 0 and 2 give 3, so the name becomes Group(3).
                result.CalibObject.Id = groupArray.HighestGroupIdUsed + 1;
                result.Type = GroupType.UncalibratedRange;
                result.CalibObject.Name = String.Format("Group({0})", result.CalibObject.Id);
                GroupList grList = groupArray.GroupList;
                // The new group goes directly after the last group, or becomes the only entry when
                // the list is empty.
                Group lastGr = grList.LastOrDefault();
                if (lastGr != null)
                {
                    int index = grList.IndexOf(lastGr);
                    grList.Insert(index + 1, result);
                }
                else
                    grList.Add(result);
            }
            return result;
        }

        public Group AddUncalibratedRangeGroup(int detId, Single startTime, Single stopTime)
        {
            Group grp = AddUncalibratedRangeGroup(detId);
            grp.GroupElementArray.Add(startTime, stopTime);
            return grp;
        }

        public Group AddNamedPeakGroup(int detId)
        {
            Group grp = AddUncalibratedRangeGroup(detId);
            grp.Type = GroupType.NamedPeak;
            return grp;
        }

        public Group AddNamedPeakGroup(int detId, Single startTime, Single stopTime)
        {
            Group grp = AddNamedPeakGroup(detId);
            grp.GroupElementArray.Add(startTime, stopTime);
            return grp;
        }

        internal void WriteXml(XElement parent, Single dbVersion)
        {
            // Size is the number of detector arrays, and each array is written as its own element
            // in list order.
            XElement ele = new XElement("GroupArrayList", new XAttribute("Size", Count));
            foreach (var item in this)
                item.WriteXml(ele, dbVersion);
            parent.Add(ele);
        }

        internal static GroupArrayList NewGroupArrays(Int32 appId)
        {
            return new GroupArrayList(appId);
        }

        internal static GroupArrayList GetGroupArrays(Method method)
        {
            return new GroupArrayList(method);
        }

        #region Constructor

        private GroupArrayList(Method method)
        {
            MarkAsChild();
            int appId = method.ApplicationId;
            int metId = method.Id;
            RtrdbConnection con = method.DbConnection;
            // Rows are read only when the method's connection reports being connected; otherwise
            // the list stays empty.
            if (con.IsConnected)
            {
                GcApplication app = AnalyzerContext.GetApplication(appId);
                GroupArray gr = null;
                foreach (var det in app.DetectorList)
                {
                    // The row is found by the table key of application id, method id and detector
                    // id.
                    DataRow row = con.channel.Rows.Find(new object [] { appId, metId, det.Id });
                    // A missing row or a null bin_grp column falls back to a new empty array, so
                    // each detector still gets an entry.
                    if (row != null && !row.IsNull("bin_grp"))
                        gr = GroupArray.GetGroupArray(row["bin_grp"] as Byte[]);
                    else
                        gr = GroupArray.NewGroupArray(det.Id);
                    Add(gr);
                }
            }
        }

        private GroupArrayList(Int32 appId)
        {
            MarkAsChild();

            GcApplication app = AnalyzerContext.GetApplication(appId);
            // For an unknown application id the list stays empty.
            if (app != null)
            {
                foreach (var det in app.DetectorList)
                {
                    var ga = GroupArray.NewGroupArray(det.Id);
                    Add(ga);
                }
            }
        }

        #endregion
    }
}
