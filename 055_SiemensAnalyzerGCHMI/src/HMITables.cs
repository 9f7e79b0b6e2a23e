/*
 * Keeps the HMI's in-memory copies of analyzer database tables and loads each one lazily the first
 * time its property is read, through CreateActiveTable. Several getters attach ColumnChanged
 * handlers on the form, and assigning null to a property detaches them, disposes the table and
 * clears the field so the next read reloads it. Loading system_control adds extra string columns
 * and starts a shared 30-second timer that may reconnect the form. dvi_syscon_info or system_info,
 * chosen by database version, copy settings into those columns. The Current*Row properties and
 * Next* methods look up and step through application, method and stream rows using IDs and indexes
 * kept on the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Siemens.MelveTra.GC.DbAccess;
using System.Xml.Linq;

namespace Siemens.Analyzer.GC.HMI
{
  #region HMITables
  public class HMITables
  {
    // available HMI tables
    private DataTable _system_control;
    private DataTable _dvi_syscon_info;
    private DataTable _system_info;
    private DataTable _application;
    private DataTable _dm_parameter;
    private DataTable _method;
    private DataTable _stream;
    private DataTable _appdo;
    private DataTable _appdi;
    private DataTable _appao;
    private DataTable _appai;
    private DataTable _users;
    /// <summary>
    /// This timer is static, so all instances share it. It is enabled and hooked only while
    /// system_control is loaded.
    /// </summary>
    public static System.Windows.Forms.Timer AQtimer = new System.Windows.Forms.Timer();

    /// <summary>
    /// Only appdo, appdi, appao and appai are added to this set. The other tables stay standalone.
    /// </summary>
    private DataSet _dataSet = new DataSet();

    private LocalHMIForm _frmHMI;

    public HMITables(LocalHMIForm frmHMI)
    {
      _frmHMI = frmHMI;
      // Turning off constraint checking here applies to the tables that are later added to the
      // set.
      _dataSet.EnforceConstraints = false;

    }

    #region Remove tables
    public void RemoveTables()
    {
      // The UI is switched to the monitor menu before any table is dropped.
      _frmHMI.ChangeUIState(UIState.MonitorMenu);

      // Each assignment goes through the property setter, which detaches that table's handler and
      // disposes it. Tables that were never loaded are skipped by the setters' null checks.
      this.stream = null;
      this.method = null;
      this.users = null;
      this.application = null;
      this.system_control = null;
      this.system_info = null;
      this.dvi_syscon_info = null;
      this.dm_parameter = null;
      this.appai = null;
      this.appao = null;
      this.appdi = null;
      this.appdo = null;

      // Empties the set after the four I/O tables have already been removed by their setters.
      _dataSet.Tables.Clear();
    }

    #endregion

    #region Table Access Properties

    public DataSet DataSet
    {
      get
      {
        return _dataSet;
      }
      // Replacing the set does not move tables already added. The I/O setters later remove their
      // tables from whichever set is current at that time.
      set
      {
        _dataSet = value;
      }
    }

    public DataTable system_control
    {
      get
      {
        if (_system_control == null)
        {
          string strSQL = "select id, lid, down_date, version, revision, errors, warnings, notes, " +
                          "loop, unit, name,in_message,db_ready, language_cc,device_type, modbus_setting, serial_number, " +
                          "dm_version, language_version, adh_application  " +
                          "from system_control";

          // The selected columns do not include the network or time settings.
          // SetupSystemControlColumns adds them as empty string columns, which dvi_syscon_info or
          // system_info then fill.
          _system_control = LocalHMIForm._dbConnection.CreateActiveTable(strSQL);
          SetupSystemControlColumns();

          // Each fresh load of system_control restarts the timer at 30 s and adds one Tick
          // handler. The setter removes that handler again.
          HMITables.AQtimer.Interval = 30000;
          HMITables.AQtimer.Enabled = true;
          HMITables.AQtimer.Tick += new EventHandler(AQtimer_Tick);

          // Catch changes in system-control table
          _system_control.ColumnChanged += new DataColumnChangeEventHandler(_frmHMI.OnSystemControlColumnChange);
        }

        return _system_control;
      }

      set
      {
        // Only a null assignment does anything, and a non-null value is ignored. The same pattern
        // holds for every table setter below.
        if (value == null && _system_control != null)
        {
          _system_control.ColumnChanged -= new DataColumnChangeEventHandler(_frmHMI.OnSystemControlColumnChange);
          _system_control.Dispose();
          HMITables.AQtimer.Enabled = false;
          HMITables.AQtimer.Tick -= new EventHandler(AQtimer_Tick);
          _system_control = null;
        }
      }
    }

    private void AQtimer_Tick(object sender, EventArgs e)
    {
      // Returns early when the table is gone or has no down_date, so the later Rows[0] reads and
      // the cast are not reached in those cases.
      if (_system_control == null || _system_control.Rows[0].IsNull("down_date"))
        return;
      // down_date is compared with the current UTC time, and the result is then measured against
      // the form's _lastdiff. For example, with _lastdiff at 10 s and down_date 65 s in the past,
      // diff becomes 10 − (−65) = 75 s, which exceeds 60 s.
      TimeSpan diff = (DateTime)_system_control.Rows[0]["down_date"] - DateTime.UtcNow;
      diff = (_frmHMI._lastdiff) - (diff);
      // dbready is true when db_ready is null. The test below therefore requires db_ready to hold
      // a value before reconnecting.
      bool dbready = _system_control.Rows[0].IsNull("db_ready");
      if (_system_control != null && !_system_control.Rows[0].IsNull("down_date") && diff > TimeSpan.FromMilliseconds(60 * 1000) && !dbready)
      {
        _frmHMI.IsRemoteAnalyzer = false;
        // Before reconnecting, IsRemoteAnalyzer is set to false, and after the call the analyzer
        // label is reset to black on white.
        _frmHMI.Connect(_frmHMI.IPAddress, -1); //upload from flash
        _frmHMI._lblAnlz.BackColor = Color.White;
        _frmHMI._lblAnlz.ForeColor = Color.Black;
      }
    }

    public DataTable dvi_syscon_info
    {
      get
      {
        // Loaded only when DatabaseVersion compares at or below 4.0. For newer databases this
        // property stays null and system_info is used instead.
        if (_dvi_syscon_info == null && MathEx.FloatCompare(_frmHMI.DatabaseVersion, 4.0F) <= 0)//before T5.0
        {
          string strSQL = "select id, software_version, software_date,  daylighton, daylightoff, tzminuteswest," +
                          "hostname, ip_address,ip_address_mask,ip_address_gateway,ethernet_type," +
                          "syslog,timeserver, boot,ethernet_address, time, date, ip_lan2, ip_lan2_mask from dvi_syscon_info";
          _dvi_syscon_info = LocalHMIForm._dbConnection.CreateActiveTable(strSQL);
          // The copy runs only if system_control is already loaded.
          if (_system_control != null)
          {
            // These copies need the extra columns added by SetupSystemControlColumns, so they fill
            // only if system_control was read before this table.
            _system_control.Rows[0]["tzminuteswest"] = _dvi_syscon_info.Rows[0]["tzminuteswest"];
            _system_control.Rows[0]["timeserver"] = _dvi_syscon_info.Rows[0]["timeserver"];
          }
        }
        return _dvi_syscon_info;
      }

      set
      {
        if (value == null && _dvi_syscon_info != null)
        {
          _dvi_syscon_info.Dispose();
          _dvi_syscon_info = null;
        }
      }
    }

    public DataTable system_info
    {
      get
      {
        // This is the counterpart of dvi_syscon_info for versions above 4.0, which reads every
        // column of system_info.
        if (_system_info == null && MathEx.FloatCompare(_frmHMI.DatabaseVersion, 4.0F) > 0)//afT5.0
        {
          string strSQL = string.Empty;
          strSQL = LocalHMIForm._dbConnection.GetSelectAllSqlStatement("system_info");
          _system_info = LocalHMIForm._dbConnection.CreateActiveTable(strSQL);
          if (_system_control != null)
          {
            // As with dvi_syscon_info, the values reach system_control only if system_control was
            // loaded first.
            _system_control.Rows[0]["tzminuteswest"] = _system_info.Rows[0]["tzminuteswest"];
            _system_control.Rows[0]["timeserver"] = _system_info.Rows[0]["timeserver"];
            _system_control.Rows[0]["timeserver_usedhcp"] = _system_info.Rows[0]["timeserver_usedhcp"];
            if (_system_info.Columns.Contains("user_timeout"))
            {
              _system_control.Rows[0]["user_timeout"] = _system_info.Rows[0]["user_timeout"];
            }
            else
            {
              // If system_info has no user_timeout column, the text "30" is stored instead.
              _system_control.Rows[0]["user_timeout"] = "30";
            }
          }
        }
        return _system_info;
      }

      set
      {
        if (value == null && _system_info != null)
        {
          _system_info.Dispose();
          _system_info = null;
        }
      }
    }

    public DataTable application
    {
      get
      {
        if (_application == null)
        {
          _application = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("application"));
          // Sorting the default view by application_id is what lets CurrentApplicationRow and
          // GetApplicationName use DefaultView.Find with an application ID.
          _application.DefaultView.Sort = "application_id";

          if (_application.Rows.Count > 0)//AE112 changes jan2015 
          {
            // After each load, the form's current application becomes the one with the lowest
            // application_id. With no rows, the ID is left unchanged.
            _frmHMI.CurrentApplicationID = (int)_application.DefaultView[0]["application_id"];
          }
          // Catch changes in application table
          _application.ColumnChanged += new DataColumnChangeEventHandler(_frmHMI.OnApplicationColumnChanged);
        }

        return _application;
      }
      set
      {
        if (value == null && _application != null)
        {
          _application.ColumnChanged -= new DataColumnChangeEventHandler(_frmHMI.OnApplicationColumnChanged);
          _application.Dispose();
          _application = null;
        }
      }
    }

    public DataTable dm_parameter  //the id will be parameter id - 3; darwin storage method has a fixed 255 size
    {
      get
      {
        if (_dm_parameter == null)
        {
          // Only ids 3 through 249 are loaded, in ascending order.
          string strSQL = "select id,value from dm_parameter where id > 2 and id < 250 order by id";
          _dm_parameter = LocalHMIForm._dbConnection.CreateActiveTable(strSQL);

          // Catch changes in dm_parameter table
          _dm_parameter.ColumnChanged += new DataColumnChangeEventHandler(_frmHMI.OnDMParamColumnChange);
        }

        return _dm_parameter;
      }

      set
      {
        if (value == null && _dm_parameter != null)
        {
          _dm_parameter.ColumnChanged -= new DataColumnChangeEventHandler(_frmHMI.OnDMParamColumnChange);
          _dm_parameter.Dispose();
          _dm_parameter = null;
        }
      }
    }

    public DataTable method
    {
      get
      {
        if (_method == null)
        {
          string strSQL = "select application_id, method_id, method_name, injection_lag, cycle_length from method order by application_id, method_id";
          _method = LocalHMIForm._dbConnection.CreateActiveTable(strSQL);
        }

        return _method;
      }
      set
      {
        if (value == null && _method != null)
        {
          _method.Dispose();
          _method = null;
        }
      }
    }

    public DataTable stream
    {
      get
      {
        if (_stream == null)
        {
          string strSQL = "select application_id, stream_id, stream_name,current_cyctime from stream order by application_id, stream_id";
          _stream = LocalHMIForm._dbConnection.CreateActiveTable(strSQL);

          // The stream_id of the currently selected stream in a sequence.
          DataColumn col = new DataColumn("curr_stream_id", Type.GetType("System.Int16"));
          _stream.Columns.Add(col);

          // Catch changes in stream table related to AUTO injection processes
          _stream.ColumnChanged += new DataColumnChangeEventHandler(_frmHMI.OnStreamColumnChange);
        }

        return _stream;
      }
      set
      {
        if (value == null && _stream != null)
        {
          _stream.ColumnChanged -= new DataColumnChangeEventHandler(_frmHMI.OnStreamColumnChange);
          _stream.Dispose();
          _stream = null;
        }
      }
    }

    public DataTable appdo
    {
      get
      {
        if (_appdo == null)
        {
          string strSQL = "select application_id, id, enable, hrdwr_id, hrdwrapp, hrdwrref,injection, io_status,limitapp, " +
                            "limitref, name,readback, text0, text1, value  from appdo order by id";
          _appdo = LocalHMIForm._dbConnection.CreateActiveTable(strSQL);
          // The table is added to the set right after loading, and its setter removes it before
          // disposing it, so the set never holds a disposed I/O table. appdi, appao and appai
          // follow the same steps.
          DataSet.Tables.Add(_appdo);
        }
        return _appdo;
      }

      set
      {
        if (value == null && _appdo != null)
        {
          DataSet.Tables.Remove(_appdo);
          _appdo.Dispose();
          _appdo = null;
        }
      }
    }

    public DataTable appdi
    {
      get
      {
        if (_appdi == null)
        {
          _appdi = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("appdi"));
          _appdi.DefaultView.Sort = "application_id,id";

          DataSet.Tables.Add(_appdi);
        }
        return _appdi;
      }

      set
      {
        if (value == null && _appdi != null)
        {
          DataSet.Tables.Remove(_appdi);
          _appdi.Dispose();
          _appdi = null;
        }
      }
    }

    public DataTable appao
    {
      get
      {
        if (_appao == null)
        {
          _appao = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("appao"));
          _appao.DefaultView.Sort = "application_id,id";

          DataSet.Tables.Add(_appao);
        }
        return _appao;
      }

      set
      {
        if (value == null && _appao != null)
        {
          DataSet.Tables.Remove(_appao);
          _appao.Dispose();
          _appao = null;
        }
      }
    }

    public DataTable appai
    {
      get
      {
        if (_appai == null)
        {
          _appai = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("appai"));
          _appai.DefaultView.Sort = "application_id, id";

          DataSet.Tables.Add(_appai);
        }
        return _appai;
      }

      set
      {
        if (value == null && _appai != null)
        {
          DataSet.Tables.Remove(_appai);
          _appai.Dispose();
          _appai = null;
        }
      }
    }

    public DataTable users
    {
      get
      {
        if (_users == null)
        {
          // The PUBLIC and SYSTEM rows are excluded, so GetUserLevel cannot find them and
          // GetDefaultUser reads PUBLIC with its own query.
          string strSQL = "select * from users where name <> 'PUBLIC' and name <> 'SYSTEM' order by level";
          _users = LocalHMIForm._dbConnection.CreateActiveTable(strSQL);

          // Catch changes in users table
          _users.ColumnChanged += new DataColumnChangeEventHandler(_frmHMI.OnUsersColumnChange);

          // The extra columns are added after the handler is attached and exist only in memory.
          SetupUsersColumns();

        }

        return _users;
      }
      set
      {
        if (value == null && _users != null)
        {
          _users.ColumnChanged -= new DataColumnChangeEventHandler(_frmHMI.OnUsersColumnChange);
          _users.Dispose();
          _users = null;
        }
      }
    }

    public DataRow CurrentApplicationRow
    {
      get
      {
        DataRow dr = null;

        if (application.Rows.Count > 0)
        {
          // Find on the sorted view returns −1 when the current ID has no row, and in that case
          // null is returned.
          int rowIndex = application.DefaultView.Find(_frmHMI.CurrentApplicationID);
          if (rowIndex >= 0)
            dr = _application.DefaultView[rowIndex].Row;
        }

        return dr;
      }
    }

    public DataRow CurrentStreamRow
    {
      get
      {
        DataRow dr = null;

        object[] key = { _frmHMI.CurrentApplicationID, _frmHMI.CurrentStreamID };
        // Looks the row up by the pair of application ID and stream ID. Null is returned when no
        // row matches.
        dr = stream.Rows.Find(key);

        return dr;
      }
    }

    public DataRow CurrentMethodRow
    {
      get
      {
        DataRow dr = null;

        object[] key = { _frmHMI.CurrentApplicationID, _frmHMI.CurrentMethodID };
        dr = method.Rows.Find(key);

        return dr;
      }
    }

    public DataRow SystemControlRow
    {
      get
      {
        DataRow dr = null;

        // Reading system_control here loads it on first use, which also starts the timer.
        if (system_control.Rows.Count > 0)
        {
          dr = system_control.Rows[0];
        }

        return dr;
      }
    }
    #endregion


    #region Private Methods

    // (Re)set up columns in SystemControl table from DVI-HMI screen.
    private void SetupSystemControlColumns()
    {
      DataColumn col_osversion = new System.Data.DataColumn("osversion", Type.GetType("System.String"));
      DataColumn col_softwaredate = new System.Data.DataColumn("softwaredate", Type.GetType("System.String"));
      DataColumn col_ethernet_address = new System.Data.DataColumn("ethernet_address", Type.GetType("System.String"));
      DataColumn col_ethernet_type = new System.Data.DataColumn("ethernet_type", Type.GetType("System.String"));
      DataColumn col_ip_lan2_mask = new System.Data.DataColumn("ip_lan2_mask", Type.GetType("System.String"));
      DataColumn col_ip_lan2 = new System.Data.DataColumn("ip_lan2", Type.GetType("System.String"));
      DataColumn col_timeserver = new System.Data.DataColumn("timeserver", Type.GetType("System.String"));
      DataColumn col_timeserver_usedhcp = new System.Data.DataColumn("timeserver_usedhcp", Type.GetType("System.String"));
      DataColumn col_ip_usedhcp = new System.Data.DataColumn("ip_usedhcp", Type.GetType("System.String"));
      DataColumn col_syslog = new System.Data.DataColumn("syslog", Type.GetType("System.String"));
      DataColumn col_ip_address_gateway = new System.Data.DataColumn("ip_address_gateway", Type.GetType("System.String"));
      DataColumn col_ip_address_mask = new System.Data.DataColumn("ip_address_mask", Type.GetType("System.String"));
      DataColumn col_ip_address = new System.Data.DataColumn("ip_address", Type.GetType("System.String"));
      DataColumn col_biosversion = new System.Data.DataColumn("biosversion", Type.GetType("System.String"));
      DataColumn col_daylightoff = new System.Data.DataColumn("daylightoff", Type.GetType("System.String"));
      DataColumn col_daylighton = new System.Data.DataColumn("daylighton", Type.GetType("System.String"));
      DataColumn col_tzminuteswest = new System.Data.DataColumn("tzminuteswest", Type.GetType("System.String"));
      DataColumn col_boot = new System.Data.DataColumn("boot", Type.GetType("System.String"));
      DataColumn col_time = new System.Data.DataColumn("time", Type.GetType("System.String"));
      DataColumn col_date = new System.Data.DataColumn("date", Type.GetType("System.String"));
      DataColumn col_start_mode = new System.Data.DataColumn("start_mode", Type.GetType("System.String"));
      DataColumn col_host_ip = new System.Data.DataColumn("host_ip", Type.GetType("System.String"));
      DataColumn col_cmd_file = new System.Data.DataColumn("cmd_file", Type.GetType("System.String"));
      DataColumn col_system_special = new System.Data.DataColumn("system_special", Type.GetType("System.String"));
      DataColumn col_cycleformat = new System.Data.DataColumn("cycleformat", Type.GetType("System.String"));
      DataColumn col_dateformat = new System.Data.DataColumn("dateformat", Type.GetType("System.String"));
      DataColumn col_HomeScreen = new System.Data.DataColumn("HomeScreen", Type.GetType("System.String"));
      DataColumn col_options = new System.Data.DataColumn("options", Type.GetType("System.String"));
      DataColumn col_carriermode = new System.Data.DataColumn("carriermode", Type.GetType("System.String"));
      DataColumn col_user_timeout = new System.Data.DataColumn("user_timeout", Type.GetType("System.String"));

      DataColumnCollection columns = system_control.Columns;

      columns.Add(col_osversion);
      columns.Add(col_softwaredate);
      columns.Add(col_ethernet_address);
      columns.Add(col_ethernet_type);
      columns.Add(col_ip_lan2_mask);
      columns.Add(col_ip_lan2);
      columns.Add(col_timeserver);
      columns.Add(col_timeserver_usedhcp);
      columns.Add(col_ip_usedhcp);
      columns.Add(col_syslog);
      columns.Add(col_ip_address_gateway);
      columns.Add(col_ip_address_mask);
      columns.Add(col_ip_address);
      columns.Add(col_biosversion);
      columns.Add(col_daylightoff);
      columns.Add(col_daylighton);
      columns.Add(col_tzminuteswest);
      columns.Add(col_boot);
      columns.Add(col_time);
      columns.Add(col_date);
      columns.Add(col_start_mode);
      columns.Add(col_host_ip);
      columns.Add(col_cmd_file);
      columns.Add(col_system_special);
      columns.Add(col_cycleformat);
      columns.Add(col_dateformat);
      columns.Add(col_HomeScreen);
      columns.Add(col_options);
      columns.Add(col_carriermode);
      columns.Add(col_user_timeout);

    }

    private void SetupUsersColumns()
    {

      DataColumn col_default = new System.Data.DataColumn("default", System.Type.GetType("System.String"));
      DataColumn col_current = new System.Data.DataColumn("current", System.Type.GetType("System.String"));
      DataColumn col_required = new System.Data.DataColumn("required", System.Type.GetType("System.String"));

      DataColumnCollection columns = users.Columns;

      columns.Add(col_default);
      columns.Add(col_current);
      columns.Add(col_required);

    }
    #endregion

    #region Public Methods

    // Get name of default user from HMI database
    public string GetDefaultUser()
    {
      string user = "operate";
      // Get default user.
      string strSQL;
      strSQL = "select default_user from users where name = 'PUBLIC' ";

      // A static table is used because this single value is only read.
      DataTable table = LocalHMIForm._dbConnection.CreateStaticTable(strSQL);

      // When the query returns no table, the default "operate" is kept.
      if (table != null)
      {
        user = table.Rows[0]["default_user"].ToString();
      }

      return user;
    }

    public HMIAccessLevel GetUserLevel(string user)
    {
      HMIAccessLevel userlevel = HMIAccessLevel.Operate;
      DataRow dr = null;
      object[] key = { user };
      // An unknown user gets Operate. Otherwise the stored level is cast directly to
      // HMIAccessLevel.
      dr = users.Rows.Find(key);
      if (dr != null)
        userlevel = (HMIAccessLevel)dr["level"];
      return userlevel;
    }

    public void NextApplication()
    {
      // Row 0 is the wrap-around target and is used unless a next row exists.
      DataRow dr = application.DefaultView[0].Row;

      // Steps through applications in application_id order. For example, with 3 rows and index 2,
      // 3 > 3 is false, so the index resets to 0 and the first application's ID is taken.
      if (application.Rows.Count > _frmHMI.CurrentApplicationindex + 1)
      {
        dr = _application.DefaultView[_frmHMI.CurrentApplicationindex + 1].Row;
        _frmHMI.CurrentApplicationindex += 1;
      }
      else
      {
        _frmHMI.CurrentApplicationindex = 0;
      }

      _frmHMI.CurrentApplicationID = (int)dr["application_id"];
    }

    public void NextMethod()
    {
      DataView dv = method.DefaultView;
      // The filter and sort stay on the table's shared DefaultView after this call, so other
      // readers of method.DefaultView see only this application's methods.
      dv.RowFilter = "application_id = " + _frmHMI.CurrentApplicationID.ToString();
      dv.Sort = "method_id ASC";
      
      if (dv.Count > 0)
      {
        DataRowView dr = dv[0];
        if (dv.Count > _frmHMI.CurrentMethodindex + 1)
        {
          dr = dv[_frmHMI.CurrentMethodindex + 1];
          _frmHMI.CurrentMethodindex += 1;
        }
        else
        {
          _frmHMI.CurrentMethodindex = 0;
        }

        _frmHMI.CurrentMethodID = (int)dr["method_id"];
      }
      else
      {
        // When the application has no methods, the ID becomes −1 and the index is left as it was.
        _frmHMI.CurrentMethodID = -1;
      }
    }

    public void NextStream()
    {
      DataView dv = stream.DefaultView;
      // As in NextMethod, the filter stays on stream.DefaultView after the call.
      dv.RowFilter = "application_id = " + _frmHMI.CurrentApplicationID.ToString();
      dv.Sort = "stream_id ASC";

      if (dv.Count > 0)
      {
        DataRowView dr = dv[0];
        if (dv.Count > _frmHMI.CurrentStreamindex + 1)
        {
          dr = dv[_frmHMI.CurrentStreamindex + 1];
          _frmHMI.CurrentStreamindex += 1;
        }
        else
        {
          _frmHMI.CurrentStreamindex = 0;
        }

        _frmHMI.CurrentStreamID = (int)dr["stream_id"];
      }
      else
      {
        // When the application has no streams, the ID becomes −1 and the index is left as it was.
        _frmHMI.CurrentStreamID = -1;
      }
    }

    public string GetStreamName(int application, int streamin)
    {
      DataRow foundRow = null;

      // A stream number of zero or less returns "None" without a lookup.
      if (streamin > 0)
      {
        object[] key = { application, streamin };
        foundRow = stream.Rows.Find(key);
      }

      if (foundRow != null)
      {
        return foundRow["stream_name"].ToString();
      }
      else
      {
        return "None";
      }
    }

    public string GetApplicationName(int applicationin)
    {
      DataRow foundRow = null;

      if (applicationin > 0)
      {
        object[] key = { applicationin };
        int index;
        // This reads the _application field directly instead of the application property, so the
        // application table must already have been loaded. Find relies on the application_id sort
        // set when it was loaded.
        index = _application.DefaultView.Find(key);
        if (index >= 0)
          foundRow = _application.DefaultView[index].Row;
      }

      if (foundRow != null)
      {
        return foundRow["application_name"].ToString();
      }
      else
      {
        return "None";
      }
    }

    public string getMethodName(int applicationin, int methodin)
    {
      DataRow foundRow = null;

      object[] key = { applicationin, methodin };
      foundRow = method.Rows.Find(key);

      if (foundRow != null)
      {
        return foundRow["method_name"].ToString();
      }
      else
      {
        // An unknown method returns an empty string, whereas the stream and application lookups
        // return "None".
        return "";
      }
    }


    #endregion

  }
  #endregion




}
