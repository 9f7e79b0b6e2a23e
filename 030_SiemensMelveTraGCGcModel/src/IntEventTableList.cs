using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Stores integration events.
    /// </summary>
    [System.Serializable]
    public class IntEventTableList : GcBusinessListBase<IntEventTableList, IntEventTable>
    {
        /// <summary>
        /// Gets the int event table corresponding to the specified detector.
        /// </summary>
        /// <param name="detId">The det id.</param>
        /// <returns>IntEventTable</returns>
        public IntEventTable GetIntEventTable(int detId)
        {
            // Returns null when no table exists for the detector.
            return this.FirstOrDefault(p => p.DetectorId == detId);
        }

        #region Internal Methods

        /// <summary>
        /// Write as an XML element.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="manualIntFix">if set to <c>true</c> [manual int fix].</param>
        internal void WriteXml(XElement parent, bool manualIntFix)
        {
            // The same list type is written under either element name, depending on whether it is
            // the manual table.
            string name = manualIntFix ? "ManualIntEventTableList" : "IntEventTableList";
            XElement xGroup = new XElement(name,
                    new XAttribute("Size", this.Count));

            foreach (var iet in this)
            {
                iet.WriteXml(xGroup);
            }

            parent.Add(xGroup);
        }
        #endregion

        #region Factory Methods
        /// <summary>
        /// Create a new object.
        /// </summary>
        internal static IntEventTableList NewIntEventTableList(int appId)
        {
            return new IntEventTableList(appId);
        }

        /// <summary>
        /// Static method to retrieve the list from the persistent store.
        /// </summary>
        internal static IntEventTableList GetIntEventTableList(Method method, bool intEventTable)
        {
            return new IntEventTableList(method, intEventTable);
        }

        /// <summary>
        /// Create new object from a the data access layer.
        /// </summary>
        private IntEventTableList(Method method, bool intEventTable)
        {
            MarkAsChild();
            var appId = method.ApplicationId;
            var methodId = method.Id;
            var conn = method.DbConnection;
            // When the connection is not open the list stays empty; it does not fall back to empty
            // per-detector tables.
            if (conn.IsConnected)
            {
                GcApplication app = AnalyzerContext.GetApplication(appId);
                IntEventTable iet;
                foreach (var det in app.DetectorList)
                {
                    // The channel row key is application id, method id and detector id, in that
                    // order.
                    DataRow mdr = conn.channel.Rows.Find(new object[] { appId, methodId, det.Id });
                    // The flag chooses the blob column: bin_int when true and bin_mif when false.
                    // A missing row or a null blob produces an empty table for that detector, so
                    // every detector of the application gets one entry.
                    if (mdr != null && !mdr.IsNull(intEventTable ? "bin_int" : "bin_mif"))
                    {
                        iet = IntEventTable.GetIntEventTable(mdr[intEventTable ? "bin_int" : "bin_mif"] as byte[]);
                    }
                    else
                    {
                        iet = IntEventTable.NewIntEventTable(det.Id);
                    }

                    this.Add(iet);
                }
            }
        }

        /// <summary>
        /// Create a new object from user input.
        /// </summary>
        private IntEventTableList(int appId)
        {
            MarkAsChild();
            GcApplication app = AnalyzerContext.GetApplication(appId);
            // If the application is unknown, the new list is left empty.
            if (app != null)
            {
                IntEventTable iet;
                foreach (var det in app.DetectorList)
                {
                    iet = IntEventTable.NewIntEventTable(det.Id);
                    this.Add(iet);
                }
            }
        }
        #endregion
    }
}
