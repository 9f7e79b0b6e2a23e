/*
 * Holds a live table of one device's application rows and counts how many are running. The
 * constructor connects, selects six columns and starts the active query. Stop and Start pause and
 * resume that query. SetHold writes 0 to the mode column of every row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Upgrade
{
  class GcApplicationObserver: INPC
  {
    public ActiveDataTable2 AppTable { get; set; }

    public GcApplicationObserver(string ipAddress)
    {
      MaxumDB db = null;
      // Up to three tries. The pause runs only after a thrown exception. A connection that returns
      // with an error is retried at once.
      for(int i=0; i<3; i++)
      {
        try
        {
          db = MaxumDB.Connect(ipAddress);
          if (db.Error == null) break;
        }
        catch(Exception)
        {
          System.Threading.Thread.Sleep(100);
        }
      }
      if (db.Error != null)
        throw new InvalidOperationException("Could not connect to " + ipAddress + ": " + db.Error);
      // The selected columns are those that TestIfRunning and the status display read.
      AppTable = ((Table)db.Tables.application).Select(
        "application_id", 
        "application_name", 
        "total_cycle", 
        "clock_time",
        "mode",
        "sne_mode"
        ).ActiveTable;
      AppTable.RowChanged += (s, e) =>
        {
          if(e.Action == DataRowAction.Commit)
          {
            var rows = new List<DataRow>() { e.Row };
          }
        };
      Start();
    }

    public void SetHold()
    {
      // ToList copies the rows first, so the writes do not run during enumeration of the Rows
      // collection.
      AppTable.Rows.Cast<DataRow>().ToList().
        ForEach(row => row["mode"] = 0);
    }
    public void Start()
    {
      AppTable.StartActiveQuery();
    }

    public void Stop()
    {
      AppTable.StopActiveQuery();
    }

    /// <summary>
    /// Counts rows whose sne_mode is set and non-zero. For example, rows with values 1, 0 and null
    /// give 1. An empty or unset table gives 0.
    /// </summary>
    public int AnyApplicationRunning()
    {
      if (AppTable != null && AppTable.Rows.Count > 0)
      {
        var rows = AppTable.Rows.Cast<DataRow>().ToList();
        var numrunning = rows.Count(row => TestIfRunning(row));
        if (numrunning > 0) return numrunning;
      }
      return 0;
    }

    private bool TestIfRunning(DataRow row)
    {
      var mode = Siemens.MelveTra.GC.DataAccess.Maxum.DataConversionHelper.GetInt32FromDbField("sne_mode", row);
      if (mode.HasValue && mode.Value != 0) return true;
      return false;
    }
  }
}
