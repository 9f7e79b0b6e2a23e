/*
 * Shows the appao rows of the current application in the form's shared grid, in a table view and a
 * per-row detail view. The operator can toggle enable, edit values, pick limits, data types and
 * hardware ids, and jump to a row by number. SetQuery loads the rows, fills data type and channel
 * format from sys_ao, loads the application's limits and builds the grid columns; the display
 * callbacks then read through the dvio and dvlimit views. ProcessKey edits the bound row or issues
 * SQL updates for fields stored outside appao, and passes any key it does not handle to the base
 * screen.
 */
namespace Siemens.Analyzer.GC.HMI
{
    using Siemens.MelveTra.GC.DbAccess;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;

    internal class AppAOTableScreen : TableScreenBase
    {
        /// <summary>
        /// Rows of appao for the current application, plus the added limit, datatype and chanformat
        /// columns; it is the grid's DataTable and is replaced on every SetQuery.
        /// </summary>
        private DataTable _appao;
        /// <summary>
        /// Result of the latest per-row sys_ao lookup in SetQuery, so after the loop it holds only
        /// the lookup for the last row with a hardware id; GetTimestamp searches it.
        /// </summary>
        private DataTable _sys_ao;
        /// <summary>
        /// Limits of the current application, read by GetLimit directly and by GetLimitList through
        /// dvlimit.
        /// </summary>
        private DataTable _limit;
        /// <summary>
        /// When true, the name column shows hrdwr_id instead of name and F5 gets its alternate
        /// label; F5 in table view toggles it.
        /// </summary>
        private bool showid;

        /// <summary>
        /// Default views of _appao and _limit; the grid callbacks index dvio with the grid's row
        /// index, so row positions follow the view's order.
        /// </summary>
        private DataView dvio;
        private DataView dvlimit;

        public AppAOTableScreen(LocalHMIForm frmHMI) : base(frmHMI)
        {
            // Suppresses OnSelectionChanged while SetQuery loads data and binds the grid; the
            // explicit call at the end then syncs CurrentTableRowKey and the function keys with
            // the current row once.
            _ignoreSelectionChange = true;
            _screenID = ScreenID.AppAOTableScreen;
            this.SetQuery();
            // Attached only after SetQuery, because SetQuery creates the table; edits to enable
            // raise OnAppaoColumnChanged, which refreshes the F3 label.
            _appao.DefaultView.ListChanged += new ListChangedEventHandler(this.DataView_ListChanged);
            _appao.ColumnChanged += new DataColumnChangeEventHandler(OnAppaoColumnChanged);
            _ignoreSelectionChange = false;
            OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));
        }

        public override void Update()
        {
            this.ShowAllTexts(false);
            if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                SetTopText1(1/*Table*/);
                ShowTopText1(true);
            }
            else
            {
                SetTopText1(1/*Table*/);
                ShowTopText1(true);
            }
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            // Extra keys are only set when there is at least one row, because ShowEnableKey and
            // ShowLimitKey read the current row.
            if (_appao != null && _appao.Rows.Count > 0)
            {
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);

                    //change F5 keys depending on if we are showing the hardware ID or not
                    if (showid)
                    {
                        SetFunctionKeyText(Keys.F5, ScreenID.Common, 421);
                    }
                    else
                    {
                        SetFunctionKeyText(Keys.F5, ScreenID.Common, 420);
                    }

                    SetFunctionKeyText(Keys.F6, ScreenID.Common, (int)Common.Edit/*"F6 - Calibrate"*/);
                    ShowFunctionKey6(true);
                    ShowFunctionKey5(true);
                    SetFunctionKeyText(Keys.F7, ScreenID.Common, 26/*"F7 - Details"*/);
                    ShowFunctionKey7(true);
                    ShowFunctionKey1(false);
                }
                else if (!HMIForm.TableDataGrid.Editing)
                {
                    // In detail view outside editing, F5 is shown only when ShowLimitKey finds a
                    // limit on the current row.
                    ShowFunctionKey1(false);
                    ShowLimitKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                }
            }
        }

        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            if (_appao != null)
            {
                // Handlers are removed from the old table before SetQuery disposes and replaces
                // it, then added to the new one, so each event is handled once and only for the
                // table in use.
                _appao.DefaultView.ListChanged -= new ListChangedEventHandler(this.DataView_ListChanged);
                _appao.ColumnChanged -= new DataColumnChangeEventHandler(OnAppaoColumnChanged);
            }
            SetQuery();
            _appao.DefaultView.ListChanged += new ListChangedEventHandler(this.DataView_ListChanged);
            _appao.ColumnChanged += new DataColumnChangeEventHandler(OnAppaoColumnChanged);
        }

        protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            if (!_ignoreSelectionChange)
            {
                if (_appao != null)
                {
                    // Rebuilds CurrentTableRowKey from the current row's primary key values in key
                    // column order; deleted rows are skipped because reading their current values
                    // throws.
                    DataColumn[] primarykey = _appao.PrimaryKey;
                    _frmHMI.CurrentTableRowKey.Clear();
                    if (_frmHMI.TableDataGrid.CurrentTableRowIndex >= 0)
                    {
                        foreach (DataColumn keyColumn in primarykey)
                        {
                            DataRow datarow = _frmHMI.TableDataGrid.CurrentDataRow;
                            if (datarow.RowState != DataRowState.Deleted)
                            {
                                _frmHMI.CurrentTableRowKey.Add(datarow[keyColumn.ColumnName]);
                            }
                        }
                    }
                }

                if (_appao.Rows.Count > 0)
                {
                    // The table view refreshes the F3 enable/disable label; the detail view
                    // decides whether F5 leads to the limit screen.
                    if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        this.ShowEnableKey(this.HMIForm.TableDataGrid.CurrentTableRowIndex);
                    }
                    else
                    {
                        this.ShowLimitKey(this.HMIForm.TableDataGrid.CurrentTableRowIndex);
                    }
                }
            }
            // The base handling runs even while _ignoreSelectionChange is set.
            base.OnSelectionChanged(sender, e);
        }

        private void OnAppaoColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Only changes to enable relabel F3 and repaint, so the '*' name prefix from
            // GetNameForTableView follows the new state.
            if (e.Column.ColumnName == "enable")
            {
                this.ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                HMIForm.TableDataGrid.Invalidate();
            }
        }

        public override bool ProcessKey(Keys key)
        {
            bool pressed = false;
            string sqlupdate = "";
            switch (key)
            {
                // F3 toggles enable on the current row outside editing; a null enable counts as
                // false and becomes true. The write raises OnAppaoColumnChanged, which also
                // repaints the grid.
                case Keys.F3:
                    if (!this.HMIForm.TableDataGrid.Editing)
                    {
                        DataRow dr = this.HMIForm.TableDataGrid.CurrentDataRow;
                        bool enable = false;
                        if (!dr.IsNull("enable"))
                            enable = (bool)dr["enable"];

                        dr["enable"] = !enable;

                        this.ShowEnableKey(this.HMIForm.TableDataGrid.CurrentTableRowIndex);
                        pressed = true;
                    }
                    break;

                case Keys.Enter:
                case Keys.F4:
                    // Enter or F4 commit the edit in progress. The limit and data type are then
                    // written with separate SQL, because they are not appao columns: limit maps to
                    // limitapp/limitref, and datatype is stored in sys_ao.
                    if (this.HMIForm.TableDataGrid.Editing)
                    {
                        HMIForm.AcceptEdit();

                        DataRow dr = this.HMIForm.TableDataGrid.CurrentDataRow;
                        //update limitapp and limitref if they have selected limit
                        if (this.HMIForm.TableDataGrid.CurrentDetailRowIndex == 10 && !dr.IsNull("limit"))
                        {
                            // The "null" entry from GetLimitList has value -1 and clears both
                            // references. Any other id sets limitapp to the current application
                            // and limitref to the chosen id; for example, picking limit 3 stores
                            // limitref = 3.
                            if (int.Parse(dr["limit"].ToString()) == -1)
                                sqlupdate = "update appao set limitapp = null, limitref=null where application_id = " + dr["application_id"].ToString() + " and id = " + dr["id"].ToString();
                            else
                                sqlupdate = "update appao set limitapp = " + this.HMIForm.CurrentApplicationID + ",limitref=" + int.Parse(dr["limit"].ToString()) + " where application_id = " + dr["application_id"].ToString() + " and id = " + dr["id"].ToString();

                            HMIForm.ExecuteSQL(sqlupdate);
                        }

                        int datatypeValue;
                        // The data type is written to the sys_ao entry for the row's hardware id,
                        // with quotes doubled for the SQL string literal, so it applies wherever
                        // that hrdwr_id is joined.
                        if (this.HMIForm.TableDataGrid.CurrentDetailRowIndex == 8 && !dr.IsNull("datatype") && !dr.IsNull("hrdwr_id") && int.TryParse(dr["datatype"].ToString(), out datatypeValue))
                        {
                            sqlupdate = "update sys_ao set datatype = " + datatypeValue + " where hrdwr_id = '" + dr["hrdwr_id"].ToString().Replace("'", "''") + "'";

                            HMIForm.ExecuteSQL(sqlupdate);
                        }

                        this.UpdateFunctionKeys();
                        // Passes the detail row index as the selection index; OnSelectionChanged
                        // reads the grid's current row itself, so the argument only reaches the
                        // base handler.
                        OnSelectionChanged(this, new HMIDataGrid.SelectionChangedEventArgs(this.HMIForm.TableDataGrid.CurrentDetailRowIndex));
                        pressed = true;
                    }
                    break;
                case Keys.F5:
                    // F5 in detail view opens the limit screen for the current row; in table view
                    // it switches between names and hardware ids, repaints and relabels F5.
                    if (!this.HMIForm.TableDataGrid.Editing)
                    {
                        if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
                        {
                            ShowLimitScreen();
                            pressed = true;
                        }
                        else
                        {
                            showid = !showid;
                            this.HMIForm.TableDataGrid.Invalidate();
                            this.UpdateFunctionKeys();
                            pressed = true;
                        }
                    }
                    break;

                case Keys.F6:
                    // F6 in table view edits value through the modal edit box, titled with the
                    // row's name and using F2 format; only OK writes the returned attribute back
                    // to the row.
                    if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        DataRow dr = this.HMIForm.TableDataGrid.CurrentDataRow;
                        _frmHMI._editBox.SetupTitle(dr["name"].ToString());
                        _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID, 15), dr["value"], "F2", null, null, null, null, null, null);
                        DialogResult dlgResult = _frmHMI._editBox.DoModal();
                        if (dlgResult == DialogResult.OK)
                        {
                            this.HMIForm.TableDataGrid.CurrentDataRow["value"] = _frmHMI._editBox.GetAttribute1();
                            this.HMIForm.TableDataGrid.Invalidate();
                        }
                        pressed = true;
                    }
                    break;

                case Keys.Delete:
                case Keys.Decimal:
                    int appaoindex;
                    // Delete or the decimal key jumps to the row whose id equals the digits
                    // collected in _numkeyin; for example, "12" selects the row keyed (current
                    // application, 12). A parse failure leaves the selection and the typed digits
                    // unchanged but still consumes the key.
                    if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !HMIForm.TableDataGrid.Editing)
                    {
                        try
                        {
                            appaoindex = int.Parse(_numkeyin);
                            this.HMIForm.TableDataGrid.CurrentTableRowIndex = this.GetAppaoIndex(appaoindex);
                            _numkeyin = string.Empty;
                            this.HMIForm.TableDataGrid.Refresh();
                        }
                        catch
                        {
                            //nothing
                        }
                        pressed = true;
                    }
                    break;

                // Divide, F1 and F2 leave pressed false, so the base screen handles them.
                case Keys.Divide:
                    //nothing
                    break;
                case Keys.F1:
                    //nothing
                    break;
                case Keys.F2:
                    //nothing
                    break;

            }
            if (!pressed)
            {
                pressed = base.ProcessKey(key);
            }
            return pressed;
        }

        /// <summary>
        /// Outside editing, goes from table view to detail view, or from detail view to the limit
        /// screen; returns whether it acted.
        /// </summary>
        private bool ProcessF5()
        {
            bool processed = false;

            if (!this.HMIForm.TableDataGrid.Editing && this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                this.HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.CurrentRowDetails;
                this.Update();
                processed = true;
            }
            else if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails && !this.HMIForm.TableDataGrid.Editing)
            {
                ShowLimitScreen();
                processed = true;
            }
            return processed;
        }

        private void SetQuery()
        {
            string sqlquery = string.Empty;
            // Disposes the previous table before loading the current application's rows.
            if (_appao != null)
            {
                _appao.Dispose();
            }

            // Databases newer than 5.09 also supply use_startupvalue and startupvalue;
            // SetupTableDataGrid adds their columns only when startupvalue is present.
            if (HMIForm.DatabaseVersion > 5.09)
                sqlquery = "select application_id, id, name, io_status, enable, hrdwr_id, unittext, value, readback, zero, fullscale,limitapp, limitref, hrdwrapp, hrdwrref, use_startupvalue, startupvalue " +
                            "  from appao where  application_id = " + HMIForm.CurrentApplicationID + " order by  id";
            else
                sqlquery = "select application_id, id, name, io_status, enable, hrdwr_id, unittext, value, readback, zero, fullscale,limitapp, limitref, hrdwrapp, hrdwrref " +
                            " from appao where  application_id = " + HMIForm.CurrentApplicationID + " order by  id";


            _appao = LocalHMIForm._dbConnection.CreateActiveTable(sqlquery);
            // Adds three string columns that the query does not return. limit holds the list
            // choice that ProcessKey reads back, while datatype and chanformat are filled from
            // sys_ao below.
            DataColumn dclimit = new DataColumn("limit", System.Type.GetType("System.String"));
            _appao.Columns.Add(dclimit);

            DataColumn dcdatatype = new DataColumn("datatype", System.Type.GetType("System.String"));
            _appao.Columns.Add(dcdatatype);

            DataColumn dcchanformat = new DataColumn("chanformat", System.Type.GetType("System.String"));
            _appao.Columns.Add(dcchanformat);

            // Runs one sys_ao query per row with a hardware id; rows without one, or without a
            // sys_ao match, keep null datatype and chanformat, which GetDataType shows as empty.
            foreach (DataRow dr in _appao.Rows)
            {
                if (!dr.IsNull("hrdwr_id"))
                {
                    sqlquery = "select hrdwr_id, datatype, chanformat from sys_ao where hrdwr_id = '" + dr["hrdwr_id"].ToString().Replace("'", "''") + "'";
                    _sys_ao = LocalHMIForm._dbConnection.CreateStaticTable(sqlquery);
                    if (_sys_ao.Rows.Count > 0)
                    {
                        dr["datatype"] = _sys_ao.Rows[0]["datatype"];
                        dr["chanformat"] = _sys_ao.Rows[0]["chanformat"];
                    }
                }
            }

            // Limits of the current application; GetLimit looks rows up here by the pair
            // (limitapp, limitref).
            sqlquery = "select application_id, limit_id, name from limit where application_id = " + HMIForm.CurrentApplicationID;
            _limit = LocalHMIForm._dbConnection.CreateStaticTable(sqlquery);

            //create dataview of the tables
            dvio = _appao.DefaultView;
            dvlimit = _limit.DefaultView;

            // Grid setup needs the tables and views built above; Update then refreshes the header
            // texts and keys.
            SetupTableDataGrid();

            Update();

        }

        private void SetupTableDataGrid()
        {

            // Each ColumnStyle takes two texts, the bound column, a width, an optional number
            // format and an edit type; optional callbacks supply the cell text or the choice list.
            List<ColumnStyle> colStyles = new List<ColumnStyle>();
            // Widths are base units multiplied by the LCD scaling factor; for example, factor 2
            // makes the name column 240 wide and the detail columns 200 and 400.
            int factor = HMIForm._lcdScalingFactor;

            colStyles.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(_screenID, 31),//Id
                HMIForm.HMIText.GetScreenText(_screenID, 31),
                "id",
                25 * factor,
                HMIEditType.NotEditable,
                true));

            // Lists enable as a column whose value affects the name cell, whose text
            // GetNameForTableView prefixes according to enable.
            List<string> enableaffectscells = new List<string>();
            enableaffectscells.Add("enable");

            colStyles.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(_screenID, 32),//Name
                HMIForm.HMIText.GetScreenText(_screenID, 32),
                "name",
                120 * factor,
                HMIEditType.NotEditable,
                true,
                GetNameForTableView,
                enableaffectscells));

            colStyles.Add(new ColumnStyle(
                "",//Enable
                HMIForm.HMIText.GetScreenText(_screenID, 33),
                "enable",
                25 * factor,
                HMIEditType.Boolean,
                true));

            colStyles.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(_screenID, 35),//Readback
                HMIForm.HMIText.GetScreenText(_screenID, 35),
                "readback",
                40 * factor,
                "F2",
                HMIEditType.NotEditable,
                true));

            colStyles.Add(new ColumnStyle(
                "",//Value
                HMIForm.HMIText.GetScreenText(_screenID, 34),
                "value",
                40 * factor,
                "F2",
                HMIEditType.Float,
                true));

            colStyles.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(_screenID, 42),//Unit
                "",
                "unittext",
                25 * factor,
                HMIEditType.NotEditable,
                true));

            colStyles.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(_screenID, 36),//Status
                HMIForm.HMIText.GetScreenText(_screenID, 36),
                "io_status",
                40 * factor,
                HMIEditType.NotEditable,
                true,
                GetStatusforTableView));

            colStyles.Add(new ColumnStyle(
                "",//Zero
                HMIForm.HMIText.GetScreenText(_screenID, 37),
                "zero",
                40 * factor,
                "F1",
                HMIEditType.Float,
                true));

            colStyles.Add(new ColumnStyle(
                "",//FullScale
                HMIForm.HMIText.GetScreenText(_screenID, 38),
                "fullscale",
                40 * factor,
                "F1",
                HMIEditType.Float,
                true));

            // Data type, hardware id and limit are edited by picking from lists built by
            // callbacks; the data type and limit cells show text from GetDataType and GetLimit
            // instead of the raw value.
            colStyles.Add(new ColumnStyle(
                "",//Data Type
                HMIForm.HMIText.GetScreenText(_screenID, 39),
                "datatype",
                25 * factor,
                HMIEditType.List,
                true,
                GetDataType,
                GetListDatatype));

            colStyles.Add(new ColumnStyle(
                "",//System AO
                HMIForm.HMIText.GetScreenText(_screenID, 40),
                "hrdwr_id",
                40 * factor,
                HMIEditType.List, 
                true,
                null,
                GetListSysAO));

            colStyles.Add(new ColumnStyle(
                "",//Limit
                HMIForm.HMIText.GetScreenText(_screenID, 41),
                "limit",
                25 * factor,
                HMIEditType.List,
                true,
                GetLimit,
                GetLimitList));

            colStyles.Add(new ColumnStyle(
                "",//Unit
                HMIForm.HMIText.GetScreenText(_screenID, 42),
                "unittext",
                25 * factor,
                HMIEditType.NotEditable,
                true));

            // The startup columns exist only when SetQuery used the newer query.
            if (_appao.Columns.Contains("startupvalue"))
            {
                colStyles.Add(new ColumnStyle(
                             "",//Startup value
                             HMIForm.HMIText.GetScreenText(_screenID, 43),
                             "startupvalue",
                             25 * factor,
                             HMIEditType.Float,
                             true));

                colStyles.Add(new ColumnStyle(
                              "",//Use startup value
                              HMIForm.HMIText.GetScreenText(_screenID, 44),
                              "use_startupvalue",
                              25 * factor,
                              HMIEditType.Boolean,
                              true));
            }

            colStyles.Add(new ColumnStyle(
                "",//Channel format
                HMIForm.HMIText.GetScreenText(ScreenID.Common, 43),
                "chanformat",
                30 * factor,
                HMIEditType.NotEditable,
                true));

            // Added only when the loaded table has a timestamp column; the cell text comes from
            // sys_ao through GetTimestamp.
            if (_appao.Columns.Contains("timestamp"))
            {
                colStyles.Add(new ColumnStyle(
                    HMIForm.HMIText.GetScreenText(ScreenID.Common, 87), HMIForm.HMIText.GetScreenText(ScreenID.Common, 87),
                    "timestamp",  
                    50 * factor,
                    HMIEditType.NotEditable,
                    true, 
                    GetTimestamp));
            }
            
            this.HMIForm.TableDataGrid.ColumnStyles = colStyles;
            this.HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", (100 * factor), "Value", (200 * factor));
            this.HMIForm.TableDataGrid.DataTable = _appao;

            // A context such as the one ShowLimitScreen sets selects the matching output here and
            // is then cleared, so it is applied only once.
            if (HMIForm.ScreenContextId > 0 && HMIForm.ScreenContextLimit != string.Empty)
            {
                object[] keyin = new object[2] { HMIForm.CurrentApplicationID, HMIForm.ScreenContextId };
                // Find matches on (application id, output id). null means the output is not in the
                // table, and the selection is left alone.
                DataRow row = _appao.Rows.Find(keyin);

                if (row != null)
                {
                    HMIForm.TableDataGrid.SetCurrentDataRow(row, true);
                }

                HMIForm.ClearContexts(true, true, true, true, true, true, true);
            }

            ShowTable(true);
        }

        /// <summary>
        /// Detaches the table handlers and drops the table references before the base release.
        /// </summary>
        protected override void Release()
        {
            if (_appao != null)
            {
                _appao.Dispose();

                _appao.DefaultView.ListChanged -= new ListChangedEventHandler(this.DataView_ListChanged);
                _appao.ColumnChanged -= new DataColumnChangeEventHandler(OnAppaoColumnChanged);
                _appao = null;
            }

            if (_sys_ao != null)
            {
                _sys_ao = null;
            }

            if (_limit != null)
            {
                _limit = null;
            }
            
            base.Release();
        }

        /// <summary>
        /// Maps io_status to a common text by counting down from 60; for example, status 2 shows
        /// common text 58. A null status or an out-of-range row gives an empty string.
        /// </summary>
        private string GetStatusforTableView(int rowIndex, int colIndex)
        {
            string statustext = "";
            if (_appao != null && rowIndex >= 0 && dvio.Count > rowIndex)
            {
                DataRow row = dvio[rowIndex].Row;
                if (!row.IsNull("io_status"))
                {
                    statustext = HMIForm.HMIText.GetScreenText(ScreenID.Common, 60 - (int)row["io_status"]);
                }
            }
            return statustext;
        }

        /// <summary>
        /// Shows "none" when limitapp is null. Otherwise it shows the limitref value, followed by
        /// the limit's name when (limitapp, limitref) is found in _limit and the name is not null.
        /// </summary>
        private string GetLimit(int rowIndex, int colIndex)
        {
            string strlimit = "none";
            if (_appao != null && rowIndex >= 0 && dvio.Count > rowIndex)
            {
                DataRow row = dvio[rowIndex].Row;

                if (!row.IsNull("limitapp"))
                {
                    object[] limitkeys = { (int)row["limitapp"], (int)row["limitref"] };
                    DataRow limitrow = _limit.Rows.Find(limitkeys);
                    if (limitrow != null && !limitrow.IsNull("name"))
                    {
                        strlimit = row["limitref"].ToString() + " " + limitrow["name"].ToString();
                    }
                    else
                    {
                        strlimit = row["limitref"].ToString();
                    }
                }
            }
            return strlimit;
        }

        /// <summary>
        /// Shows F5 only when the current row has a limitref and the detail row at index 10 is
        /// current; the grid's current row is read, and rowIndex is not used.
        /// </summary>
        private void ShowLimitKey(int rowIndex)
        {
            DataRow row = this.HMIForm.TableDataGrid.CurrentDataRow;

            if (!row.IsNull("limitref") && HMIForm.TableDataGrid.CurrentDetailRowIndex == 10)
            {
                SetFunctionKeyText(Keys.F5, 26/*"F5 - Details"*/);
                ShowFunctionKey5(true);
            }
            else
            {
                ShowFunctionKey5(false);
            }
        }

        /// <summary>
        /// Passes the current row's application, output id and limit reference through the form's
        /// context properties, then switches to the limits state.
        /// </summary>
        private void ShowLimitScreen()
        {
            DataRow row = this.HMIForm.TableDataGrid.CurrentDataRow;
            HMIForm.CurrentApplicationID = (int)row["application_id"];
            HMIForm.ScreenContextId = (int)row["id"];
            HMIForm.ScreenContextLimit = row["limitref"].ToString();
            HMIForm.ChangeUIState(UIState.Limits);
        }

        /// <summary>
        /// Lists each limit as "id name", or just the id when unnamed, with limit_id as the value,
        /// and appends a "null" entry with value -1, which ProcessKey turns into clearing the
        /// limit.
        /// </summary>
        private List<NamedValue> GetLimitList(int rowIndex, int colIndex)
        {
            List<NamedValue> limits = new List<NamedValue>();

            for (int i = 0; i < dvlimit.Count; i++)
            {
                if (!dvlimit[i].Row.IsNull("name"))
                {
                    limits.Add(new NamedValue(dvlimit[i].Row["limit_id"].ToString() + " " + dvlimit[i].Row["name"].ToString(), dvlimit[i].Row["limit_id"]));
                }
                else
                {
                    limits.Add(new NamedValue(dvlimit[i].Row["limit_id"].ToString(), dvlimit[i].Row["limit_id"]));
                }
                
            }

            limits.Add(new NamedValue("null", -1));

            return limits;
        }

        /// <summary>
        /// Prefixes a space for enabled rows and '*' for disabled or null-enabled ones, then
        /// appends hrdwr_id when showid is set and the name otherwise. For example, a disabled row
        /// named Out1 gives "*Out1"; a null field leaves only the prefix.
        /// </summary>
        private string GetNameForTableView(int rowIndex, int colIndex)
        {
            string name = "";
            if (_appao != null && rowIndex >= 0 && dvio.Count > rowIndex)
            {
                DataRow row = dvio[rowIndex].Row;
                bool enable = false;
                if (!row.IsNull("enable"))
                    enable = (bool)row["enable"];

                if (enable)
                    name = " ";
                else
                    name = "*";

                if (showid)
                {
                    if (!row.IsNull("hrdwr_id"))
                    {
                        if (enable)
                            name = " " + row["hrdwr_id"].ToString();
                        else
                            name = "*" + row["hrdwr_id"].ToString();
                    }
                }
                else
                {
                    if (!row.IsNull("name"))
                    {
                        if (enable)
                            name = " " + row["name"].ToString();
                        else
                            name = "*" + row["name"].ToString();
                    }
                }
                
            }
            return name;
        }

        /// <summary>
        /// Searches _sys_ao by hardware id; a missing row or a null timestamp gives an empty
        /// string.
        /// </summary>
        private string GetTimestamp(int rowIndex, int colIndex)
        {
            string timestamp = "";
            if (_appao != null && rowIndex >= 0 && dvio.Count > rowIndex)
            {
                DataRow row = dvio[rowIndex].Row;
                if (!row.IsNull("hrdwr_id"))
                {
                    object[] key = new object[1] { row["hrdwr_id"].ToString() };
                    DataRow drsys_ao = _sys_ao.Rows.Find(key);
                    if (drsys_ao != null && !drsys_ao.IsNull("timestamp"))
                        timestamp = HMIForm.GetDisplayTime((DateTime)drsys_ao["timestamp"]);
                }
            }
            return timestamp;
        }

        /// <summary>
        /// Joins screen texts 3 and 4 with a comma, splits them into a list and shows the entry at
        /// datatype - 1; for example, datatype 2 picks the second entry. A value past the end of
        /// the list, such as 3, is shown as the raw number.
        /// </summary>
        private string GetDataType(int rowIndex, int colIndex)
        {
            string datatype = "";
            if (_appao != null && rowIndex >= 0 && dvio.Count > rowIndex)
            {
                DataRow row = dvio[rowIndex].Row;

                if (!row.IsNull("hrdwr_id") && !row.IsNull("datatype"))
                {
                    datatype = HMIForm.HMIText.GetScreenText(_screenID, 3) + "," + HMIForm.HMIText.GetScreenText(_screenID, 4);
                    string[] datatypes = datatype.Split(new char[1] { ',' });
                    if (datatypes.Length > int.Parse(row["datatype"].ToString()) - 1)
                    {
                        datatype = datatypes[int.Parse(row["datatype"].ToString()) - 1];
                    }
                    else
                    {
                        datatype = row["datatype"].ToString();
                    }
                }
            }
            return datatype;
        }

        /// <summary>
        /// Splits screen texts 3 and 4 into entries. An entry is kept only if it has more than one
        /// space-separated word and its first word parses as a positive number, which becomes the
        /// value; for example, "1 x" becomes value 1 with text "1 x".
        /// </summary>
        private List<NamedValue> GetListDatatype(int rowIndex, int colIndex)
        {
            List<NamedValue> list = new List<NamedValue>();
            string datatype = HMIForm.HMIText.GetScreenText(_screenID, 3) + "," + HMIForm.HMIText.GetScreenText(_screenID, 4);
            string[] datatypes = datatype.Split(new char[1] { ',' });

            foreach (string type in datatypes)
            {
                string[] item = type.Split(new char[] { ' ' });

                int i = -1;
                try
                {
                    i = int.Parse(item[0]);
                }
                catch { }

                if (item.Length > 1 && i > 0)
                    list.Add(new NamedValue(type, i));
            }

            return list;
        }

        /// <summary>
        /// Queries sys_ao each time the list is requested and offers every hardware id as both the
        /// text and the value.
        /// </summary>
        private List<NamedValue> GetListSysAO(int rowIndex, int colIndex)
        {
            List<NamedValue> list = new List<NamedValue>();

            DataTable dt = LocalHMIForm._dbConnection.CreateStaticTable("select hrdwr_id from sys_ao");
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(new NamedValue(dr["hrdwr_id"].ToString(), dr["hrdwr_id"].ToString()));
            }

            return list;
        }

        /// <summary>
        /// Labels F3 Disable for an enabled row and Enable for a disabled or null one; outside
        /// table view, or with no current row, the key is left as it is.
        /// </summary>
        private void ShowEnableKey(int rowIndex)
        {
            if (rowIndex > -1 && _appao != null && this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                DataRow row = dvio[rowIndex].Row;
                bool enable = false;
                if (!row.IsNull("enable"))
                    enable = (bool)row["enable"];

                if (enable)
                {
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, 245/*"F3 - Disable"*/);
                }
                else
                {
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, 244/*"F3 - Enable"*/);
                }
                ShowFunctionKey3(true);
            }
        }

        /// <summary>
        /// Finds the row position for (current application, keyin) through dvio.Find; a keyin of 0
        /// or below, or an exception from Find, returns 0. It also clears CurrentTableRowKey.
        /// </summary>
        private int GetAppaoIndex(int keyin)
        {
            int index = 0;
            _frmHMI.CurrentTableRowKey.Clear();
            object[] keyarray = { HMIForm.CurrentApplicationID, keyin };
            if (keyin > 0)
            {
                try
                {
                    index = dvio.Find(keyarray);
                }
                catch
                {
                    //nothing
                }
            }
            return index;
        }
    }
}
