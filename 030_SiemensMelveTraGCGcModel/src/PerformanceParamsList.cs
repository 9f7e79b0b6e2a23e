/*
 * Holds one performance parameter item per detector as a child list. One factory builds default
 * items for each detector of an application found through AnalyzerContext. The other loads items
 * from the connection's channel rows that match the method's application and method ids. It parses
 * bin_prf when present and otherwise creates a default item for the row's channel. WriteXml
 * appends a PerformanceParamsList element with a Size attribute and the items ordered by detector
 * id.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;

using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class PerformanceParamsList : GcBusinessListBase<PerformanceParamsList, PerformanceParams>
    {
        #region Accessors

        public PerformanceParams GetPerformanceParams(int detId)
        {
            // Returns the first item with this detector id, or null when none matches.
            return this.FirstOrDefault(p => p.DetectorId == detId);
        }

        #endregion

        #region Xml Serialization

        internal void WriteXml(XElement parent, float dbVersion)
        {
            parent.Add(GetXml(dbVersion));
        }

        private XElement GetXml(float dbVersion)
        {
            XElement xPerformanceParamsList = new XElement("PerformanceParamsList");
            xPerformanceParamsList.Add(new XAttribute("Size", this.Count));
            // Items are written ordered by detector id, so the XML does not depend on load order;
            // the list itself is not reordered.
            foreach (var item in this.OrderBy(p => p.DetectorId))
            {
                item.WriteXml(xPerformanceParamsList, dbVersion);
            }
            return xPerformanceParamsList;
        }

        #endregion

        #region Constructors

        internal static PerformanceParamsList NewPerformanceParamsList(int appId)
        {
            return new PerformanceParamsList(appId);
        }

        internal static PerformanceParamsList GetPerformanceParamsList(Method method)
        {
            return new PerformanceParamsList(method);
        }

        private PerformanceParamsList(Method method)
        {
            MarkAsChild();
            int appId = method.ApplicationId;
            int metId = method.Id;
            var connection = method.DbConnection;
            // When the connection is not connected, the list stays empty.
            if (connection.IsConnected)
            {
                foreach (DataRow dr in connection.channel.Rows)
                {
                    if ((int)dr["application_id"] == appId && (int)dr["method_id"] == metId)
                    {
                        // The as cast gives null for DBNull, so a channel without a stored blob
                        // gets a default item instead.
                        var bin_prf = dr["bin_prf"] as Byte[];
                        PerformanceParams item;
                        if (bin_prf != null)
                        {
                            item = PerformanceParams.GetPerformanceParams(bin_prf);
                        }
                        else
                        {
                            int detId = (int)dr["channel"];
                            item = PerformanceParams.NewPerformanceParams(detId);
                        }
                        Add(item);
                    }
                }
            }
        }

        private PerformanceParamsList(int appId)
        {
            MarkAsChild();
            var app = AnalyzerContext.GetApplication(appId);
            // An unknown application id leaves the list empty.
            if (app != null)
            {
                foreach (var det in app.DetectorList)
                {
                    var item = PerformanceParams.NewPerformanceParams(det.Id);
                    Add(item);
                }
            }
        }

        #endregion
    }
}
