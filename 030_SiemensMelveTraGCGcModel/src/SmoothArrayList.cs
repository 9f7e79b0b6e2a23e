/*
 * Gathers the smooth arrays of a method, one per detector. They are either decoded from the
 * matching rows of the connection's channel table or created blank for every detector of an
 * application. GetSmoothArray returns the array for a detector and adds a blank one when the list
 * has none, so callers never get null. WriteXml nests every array's XML under a single list
 * element.
 */
using System;
using System.Linq;
using System.Data;
using Csla;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
  [Serializable]
  public class SmoothArrayList : GcBusinessListBase<SmoothArrayList, SmoothArray>
  {
    public SmoothArray GetSmoothArray(int detId)
    {
      // Returns the first match, so if two arrays share a detector id, only the earlier one is
      // ever returned.
      SmoothArray sa = this.FirstOrDefault(p => p.DetectorId == detId);

      //This means that we do not have that binary stored in BlobTable!!
      if (sa == null)
      {
        // A blank, disabled array is added to the list, so later calls for this detector return
        // the same object.
        sa = SmoothArray.BuildSmoothArray(detId);
        this.Add(sa);
      }
      return sa;
    }

    internal void WriteXml(XElement parent, float dbVersion)
    {
      XElement bo = new XElement("SmoothArrayList",
             new XAttribute("Size", this.Count));
      foreach (SmoothArray sa in this)
      {
        sa.WriteXml(bo, dbVersion);
      }

      parent.Add(bo);
    }

    internal static SmoothArrayList NewSmoothArrayList(int appId)
    {
      return new SmoothArrayList(appId);
    }

    /// <summary>
    /// Fetch list from database.
    /// </summary>
    /// <param name="method">Parent method.</param>
    internal static SmoothArrayList GetSmoothArrayList(Method method)
    {
      return new SmoothArrayList(method);
    }

    private SmoothArrayList(Method method)
    {
      MarkAsChild();

      int methodId = method.Id;
      int appId = method.ApplicationId;
      RtrdbConnection cxn = method.DbConnection;
      // When the connection is down, the list stays empty.
      if (cxn.IsConnected == true)
      {
        SmoothArray sa;
        foreach (DataRow row in cxn.channel.Rows)
        {
          // A row counts only when both its application id and method id match the method's. A row
          // with no bytes is skipped because GetSmoothArray returns null for it.
          if ((int)row["application_id"] == appId && (int)row["method_id"] == methodId)
          {
            int channel = (int)row["channel"];
            sa = SmoothArray.GetSmoothArray(row["bin_smo"] as byte[]);
            if (sa != null)
            {
              this.Add(sa);
            }
          }
        }
      }
    }

    private SmoothArrayList(int appId)
    {
      MarkAsChild();
      // create all possible smooth arrays
      GcApplication app = AnalyzerContext.GetApplication(appId);
      // If the application is not found, the list is left empty.
      if (app != null)
      {
        SmoothArray sa;
        foreach (AppDetector det in app.DetectorList)
        {
          sa = SmoothArray.NewSmoothArray(det.Id);
          this.Add(sa);
        }
      }
    }
  }
}
