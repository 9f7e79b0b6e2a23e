/*
 * Shows the analyzer's data connections as a read-only grid, with one row per connection showing
 * its id, address, client kind, an optional env column and a time column. The constructor loads
 * mdataconnection and falls back to dataconnection when that query returns null or no rows. It
 * builds the grid only if a table was obtained. GetIP, GetType and GetLocalTime are passed to the
 * column styles to turn raw cell values into display text, and Release disposes the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
  #region DataConnectionTableScreen

  class DataConnectionTableScreen : TableScreenBase
  {
    /// <summary>
    /// Holds whichever of the two connection tables was loaded. It stays null if both queries fail,
    /// in which case no grid is set up.
    /// </summary>
    DataTable _mdataconnection;

    public DataConnectionTableScreen(LocalHMIForm frmHMI) : base(frmHMI)
    {
      _ignoreSelectionChange = true;

      _screenID = ScreenID.DataConnectionTableScreen;

      //something funny here.  dataconnection is a local table on the slave
      //on the master it seems to be a cfg database table.  Use the mdataconnection table instead
      string strSQL = "select * from mdataconnection order by machine";//not really sorting by machine
      _mdataconnection = LocalHMIForm._dbConnection.CreateActiveTable(strSQL);
      // An empty result is treated the same as a failed query, so the second table is tried in
      // both cases.
      if (_mdataconnection == null || _mdataconnection.Rows.Count == 0)
      {
        strSQL = "select * from dataconnection order by machine";
        _mdataconnection = LocalHMIForm._dbConnection.CreateActiveTable(strSQL);

      }

      // If both queries fail, the screen still runs Update but shows no table.
      if (_mdataconnection != null)
      {
        SetupTableDataGrid();
      }


      // Update runs on every construction, even when there is no grid.
      this.Update();
    }

    #region Set Up Data Grid
    private string GetLocalTime(int rowIndex, int colIndex)
    {
      string curLocalTime = "";
      // Reads the row through DefaultView so that rowIndex refers to the displayed order rather
      // than the table's storage order.
      DataRow row = _mdataconnection.DefaultView[rowIndex].Row;
      object userEntry = row["lastused"];
      // A null or DBNull lastused gives an empty cell instead of a cast failure.
      if (userEntry != null && userEntry != DBNull.Value)
        curLocalTime = HMIForm.GetDisplayTime((DateTime)userEntry);
      return curLocalTime;
    }

    private string GetType(int rowIndex, int colIndex)
    {
      DataRow row = _mdataconnection.DefaultView[rowIndex].Row;
      // A null client_type shows a single space, while a value outside the four known codes shows
      // "Unknown".
      string svalue = " ";
      if (!row.IsNull("client_type"))
      {
        switch (row["client_type"].ToString())
        {
          case "40api":
            svalue = "OldClient";
            break;
          case "ADO.NET":
            svalue = "NewClient";
            break;
          case "modbus":
            svalue = "ModbusDriver";
            break;
          case "rtrdb":
            svalue = "Database";
            break;
          default:
            svalue = "Unknown";
            break;
        }
      }
      return svalue;
    }

    private string GetIP(int rowIndex, int colIndex)
    {

      DataRow row = _mdataconnection.DefaultView[rowIndex].Row;
      if (!row.IsNull("machine"))
      {
        byte[] bytes = null;
        bytes = BitConverter.GetBytes((int)row["machine"]);
        string curIP = bytes[3].ToString() + "." + bytes[2].ToString() + "." + bytes[1].ToString() + "." + bytes[0].ToString(); //works on Windows 7

        if (curIP == "127.0.0.1")//local loop back
          return "local";
        else
          return curIP;
      }
      else
      {
        // A null machine value shows "???" instead of an address.
        return "???";
      }
    }

    public static string LongToIP(long longIP)
    {
      string ip = string.Empty;
      for (int i = 0; i < 4; i++)
      {
        int num = (int)(longIP / Math.Pow(256, (3 - i)));
        longIP = longIP - (long)(num * Math.Pow(256, (3 - i)));
        if (i == 0)
          ip = num.ToString();
        else
          ip = ip + "." + num.ToString();
      }
      return ip;
    }

    private void SetupTableDataGrid()
    {
      List<ColumnStyle> styles = new List<ColumnStyle>();
      // Every column width is multiplied by the display scaling factor, so a factor of 2 makes the
      // id column 60 wide.
      int factor = HMIForm._lcdScalingFactor;
      styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 2), "", "id", 30 * factor, HMIEditType.NotEditable, true));

      styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 3), "", "machine", 80 * factor, HMIEditType.NotEditable, true, GetIP));

      styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 4), "", "client_type", 50 * factor, HMIEditType.NotEditable, true, GetType));
      // The env column is added only when the loaded table has it, so the column list follows
      // whichever table was loaded.
      if (_mdataconnection.Columns.Contains("env"))
      {
        styles.Add(new ColumnStyle("env", "", "env", 50 * factor, HMIEditType.NotEditable, true));
      }


      // timestamp is preferred and shown raw. Only when it is absent is lastused shown, converted
      // through GetLocalTime.
      if (_mdataconnection.Columns.Contains("timestamp"))
      {
        styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 5), "", "timestamp", 60 * factor, HMIEditType.NotEditable, true));
      }
      else if (_mdataconnection.Columns.Contains("lastused"))
      {
        styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 5), "", "lastused", 60 * factor, HMIEditType.NotEditable, true, GetLocalTime));
      }
      HMIForm.TableDataGrid.ColumnStyles = styles;
      HMIForm.TableDataGrid.DataTable = _mdataconnection;
      ShowTable(true);
    }

    #endregion

    public override void Update()
    {
      ShowAllTexts(false);

      SetTopText1(1);
      ShowTopText1(true);

      base.Update();
    }

    protected override void UpdateFunctionKeys()
    {
      base.UpdateFunctionKeys();

      // Runs after the base call, so this screen's choice is the last one applied to key 1.
      ShowFunctionKey1(false);
    }

    public override Boolean ProcessKey(Keys key)
    {
      Boolean bProcessed;
      bProcessed = base.ProcessKey(key);

      return bProcessed;
    }

    protected override void Release()
    {
      // The null check and the reset to null make a second Release call a no-op.
      if (_mdataconnection != null)
      {
        _mdataconnection.Dispose();
        _mdataconnection = null;
      }

      base.Release();
    }

  }
  #endregion
}
