/*
 * Shows the analog inputs of the current application as an editable grid. SetQuery loads the appai
 * rows, adds string columns for limit, scan rate, data type and channel format, and fills the last
 * three from sys_ai by hardware id before binding the table to the grid. In table view F3 toggles
 * enable and F5 switches the name column between name and hardware id. In the detail view,
 * confirmed edits to limit, scan rate and data type are written back with SQL. Text and list
 * delegates given to the column styles render the cells and build the choice lists, and the table
 * handlers must be moved from the old table to the new one around each SetQuery.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.DbAccess;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    class AppAITableScreen : TableScreenBase
    {
        /// <summary>
        /// Active table of appai rows for the current application, plus the added limit, scanrate,
        /// datatype and chanformat columns; it is replaced and disposed on each SetQuery.
        /// </summary>
        private DataTable _appai;
        /// <summary>
        /// Holds the sys_ai lookup for one input at a time during SetQuery, so after loading it
        /// holds only the last input that has a hardware id.
        /// </summary>
        private DataTable _sys_ai;
        /// <summary>
        /// Limits of the current application; GetLimit finds rows here by (limitapp, limitref) and
        /// GetLimitList lists them.
        /// </summary>
        private DataTable _limit;
        /// <summary>
        /// dvio is the appai default view and is indexed with the grid's row indexes throughout;
        /// dvlimit is the view over _limit.
        /// </summary>
        DataView dvio, dvlimit;
        /// <summary>
        /// When true, the name column shows the hardware id instead of the name; F5 in table view
        /// flips it.
        /// </summary>
        bool showid = false;

        public AppAITableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Selection events are ignored while SetQuery builds the grid; one is then raised by
            // hand so the row key and the F3 label match the initial row.
            _ignoreSelectionChange = true;
            _screenID = ScreenID.AppAITableScreen;
            SetQuery();
            _appai.DefaultView.ListChanged += new System.ComponentModel.ListChangedEventHandler(DataView_ListChanged);
            _appai.ColumnChanged += new DataColumnChangeEventHandler(OnAppaiColumnChanged);
            _ignoreSelectionChange = false;
            OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));
        }

        public override void Update()
        {
            // Hides every text line and shows only the first top text, set to text 1 in both view
            // modes.
            ShowAllTexts(false);
            if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                SetTopText1(1);
                ShowTopText1(true);
            }
            else
            {
                SetTopText1(1);
                ShowTopText1(true);
            }
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            if (_appai != null)
            {
                if (_appai.Rows.Count > 0)
                {
                    // In table view, F3 shows the enable state and F5 labels the name/hardware id
                    // toggle with text 421 while ids are shown and 420 otherwise; F7 gets text 26
                    // and F1 is hidden.
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                        if (showid)
                            SetFunctionKeyText(Keys.F5, ScreenID.Common, 421);
                        else
                            SetFunctionKeyText(Keys.F5, ScreenID.Common, 420);
                        ShowFunctionKey5(true);
                        SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                        ShowFunctionKey7(true);
                        ShowFunctionKey1(false);
                    }
                    else
                    {
                        // In detail view the keys change only when no cell is being edited, and F5
                        // then depends on the selected detail row through ShowLimitKey.
                        if (!HMIForm.TableDataGrid.Editing)
                        {
                            ShowFunctionKey1(false);
                            ShowLimitKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                        }
                    }
                }
            }
        }

        public override void CurrentApplicationChanged(Object sender, EventArgs e)
        {
            if (_appai != null)
            {
                // The handlers come off the old table before SetQuery disposes and replaces it,
                // and are attached to the new one afterwards; otherwise the old table keeps
                // calling this screen and changes to the new one go unnoticed.
                _appai.ColumnChanged -= new DataColumnChangeEventHandler(OnAppaiColumnChanged);
                _appai.DefaultView.ListChanged -= new System.ComponentModel.ListChangedEventHandler(DataView_ListChanged);
            }
            SetQuery();
            _appai.DefaultView.ListChanged += new System.ComponentModel.ListChangedEventHandler(DataView_ListChanged);
            _appai.ColumnChanged += new DataColumnChangeEventHandler(OnAppaiColumnChanged);
        }

        protected override void OnSelectionChanged(Object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            if (!_ignoreSelectionChange)
            {
                if (dvio != null)
                {
                    // Rebuilds the form's current row key from the appai primary key columns of
                    // the current row, which is read from the grid and not from e. A deleted row
                    // adds no values, so the key stays empty.
                    DataColumn[] columns = _appai.PrimaryKey;
                    HMIForm.CurrentTableRowKey.Clear();
                    if (HMIForm.TableDataGrid.CurrentTableRowIndex >= 0)
                    {
                        foreach (DataColumn col in columns)
                        {
                            DataRow row = dvio[_frmHMI.TableDataGrid.CurrentTableRowIndex].Row;
                            if (row.RowState != DataRowState.Deleted)
                                HMIForm.CurrentTableRowKey.Add(row[col.ColumnName]);
                        }
                    }
                }
                // When rows are present, F3 is refreshed in table view and F5 in detail view.
                if (dvio.Count > 0)
                {
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                        ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                    else
                        ShowLimitKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                }
            }
            base.OnSelectionChanged(sender, e);
        }

        private void OnAppaiColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Runs for edits made by F3 and by the grid. Refreshing F3 and repainting keeps the F3
            // label and the '*' prefix from GetNameForTableView in step with the new value.
            if (e.Column.ColumnName == "enable")
            {
                ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                HMIForm.TableDataGrid.Invalidate();
            }
        }

        public override bool ProcessKey(Keys key)
        {
            bool handled = false;
            string updateQuery = "";
            switch (key)
            {
                case Keys.F3:
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        // F3 toggles enable on the current row. A null enable counts as false, so
                        // the first press sets it to true, and the ColumnChanged handler then runs
                        // as well.
                        DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
                        bool b = false;
                        if (!row.IsNull("enable"))
                            b = (bool)row["enable"];
                        row["enable"] = !b;
                        ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                        handled = true;
                    }
                    break;

                case Keys.Enter:
                case Keys.F4:
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        // AcceptEdit commits the cell first, so the row holds the new value that
                        // the SQL below is built from.
                        HMIForm.AcceptEdit();
                        DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
                        // Detail row 10 is the limit. The -1 from GetLimitList's null entry clears
                        // limitapp and limitref; any other id links the input to that limit in its
                        // own application. For example, limit 3 on application 2, input 5 gives
                        // limitapp = 2, limitref = 3 where application_id = 2 and id = 5.
                        if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 10 && !row.IsNull("limit"))
                        {
                            int limitRef = Int32.Parse(row["limit"].ToString());
                            if (limitRef == -1)
                                updateQuery = "update appai set limitapp = null, limitref=null where application_id = " + row["application_id"].ToString() + " and id = " + row["id"].ToString();
                            else
                                updateQuery = "update appai set limitapp = " + row["application_id"].ToString() + ",limitref=" + limitRef.ToString() + " where application_id = " + row["application_id"].ToString() + " and id = " + row["id"].ToString();
                            HMIForm.ExecuteSQL(updateQuery);
                        }
                        // Detail row 8 is the scan rate. It is stored on the sys_ai row for the
                        // input's hardware id, so it is kept per hardware id and not per input;
                        // quotes in the id are doubled for the SQL string.
                        if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 8 && !row.IsNull("scanrate"))
                        {
                            updateQuery = "update sys_ai set scanrate = " + Int32.Parse(row["scanrate"].ToString()).ToString() + " where hrdwr_id = '" + row["hrdwr_id"].ToString().Replace("'", "''") + "'";
                            HMIForm.ExecuteSQL(updateQuery);
                        }
                        // Detail row 7 is the data type. It is also stored in sys_ai and is
                        // written only when a hardware id is set.
                        if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 7 && !row.IsNull("datatype") && !row.IsNull("hrdwr_id"))
                        {
                            updateQuery = "update sys_ai set datatype = " + Int32.Parse(row["datatype"].ToString()).ToString() + " where hrdwr_id = '" + row["hrdwr_id"].ToString().Replace("'", "''") + "'";
                            HMIForm.ExecuteSQL(updateQuery);
                        }
                        UpdateFunctionKeys();
                        // Re-raising selection refreshes the row key and the F3/F5 keys after the
                        // edit; the handler reads the grid's current index, not the index passed
                        // here.
                        OnSelectionChanged(this, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentDetailRowIndex));
                        handled = true;
                    }
                    break;

                case Keys.F5:
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        // switch between page view or table wide view with value
                        // and current row data view, with value and limit
                        if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
                        {
                            // In detail view, F5 opens the limits screen for this input.
                            ShowLimitScreen();
                            handled = true;
                        }
                        else
                        {
                            // In table view, F5 flips the name column between names and hardware
                            // ids, then repaints and relabels F5.
                            showid = !showid;
                            HMIForm.TableDataGrid.Invalidate();
                            UpdateFunctionKeys();
                            handled = true;
                        }
                    }
                    break;
            }
            // Other keys, and F3/F4/F5 while the editing state rules them out, go to the base
            // screen.
            if (!handled)
                handled = base.ProcessKey(key);
            return handled;
        }

        private void SetQuery()
        {
            // Disposes the previous table; CurrentApplicationChanged detaches its handlers before
            // calling here.
            if (_appai != null)
                _appai.Dispose();
            // Loads only the inputs of the current application, ordered by id, so the grid's row
            // order follows id.
            string queryText = "select application_id, id,name, enable, hrdwr_id, unittext, value, zero, fullscale, limitapp, limitref,hrdwrapp, hrdwrref, avg_value, numpoints, average, avg_option, avg_rate, avgresapp, avgresstr, avgresref, io_status from appai " +
                " where application_id = " + HMIForm.CurrentApplicationID + " order by id";
            _appai = LocalHMIForm._dbConnection.CreateActiveTable(queryText);
            // Four string columns that appai lacks. limit starts null on every row and holds the
            // list choice that ProcessKey reads; the other three are copied from sys_ai below.
            DataColumn limit = new DataColumn("limit", Type.GetType("System.String"));
            _appai.Columns.Add(limit);
            DataColumn scanrate = new DataColumn("scanrate", Type.GetType("System.String"));
            _appai.Columns.Add(scanrate);
            DataColumn datatype = new DataColumn("datatype", Type.GetType("System.String"));
            _appai.Columns.Add(datatype);
            DataColumn chanformat = new DataColumn("chanformat", Type.GetType("System.String"));
            _appai.Columns.Add(chanformat);


            // One sys_ai query per input that has a hardware id. An hrdwr_id without a sys_ai
            // row leaves the three columns null.
            foreach (DataRow appairow in _appai.Rows)
            {
                if (!appairow.IsNull("hrdwr_id"))
                {
                    queryText = "select hrdwr_id, datatype, scanrate, chanformat from sys_ai where hrdwr_id = '" + appairow["hrdwr_id"].ToString().Replace("'", "''") + "'";
                    _sys_ai = LocalHMIForm._dbConnection.CreateStaticTable(queryText);
                    // Only the first matching sys_ai row is copied.
                    if (_sys_ai.Rows.Count > 0)
                    {
                        appairow["scanrate"] = _sys_ai.Rows[0]["scanrate"];
                        appairow["datatype"] = _sys_ai.Rows[0]["datatype"];
                        appairow["chanformat"] = _sys_ai.Rows[0]["chanformat"];
                    }
                }
            }
            // Only limits of the same application are loaded, so these are the only ones GetLimit
            // can find and GetLimitList offers.
            queryText = "select application_id, limit_id, name from limit where application_id = " + HMIForm.CurrentApplicationID;
            _limit = LocalHMIForm._dbConnection.CreateStaticTable(queryText);

            dvio = _appai.DefaultView;
            dvlimit = _limit.DefaultView;
            
            // The grid is bound and the texts are refreshed before the callers attach their
            // handlers to the new table.
            SetupTableDataGrid();
            Update();
        }

        private void SetupTableDataGrid()
        {
            List<ColumnStyle> columnStyle = new List<ColumnStyle>();
            // Every width is multiplied by the LCD scaling factor; for example, 25 becomes 50 at
            // factor 2.
            int scalingFactor = HMIForm._lcdScalingFactor;
            columnStyle.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 31), HMIForm.HMIText.GetScreenText(_screenID, 31), "id", 25 * scalingFactor, HMIEditType.NotEditable, true));
            List<String> _labelNamesForKeys = new List<string>();
            _labelNamesForKeys.Add("enable");
            // The name column draws through GetNameForTableView and is given the enable column
            // name in its label key list.
            columnStyle.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 32), HMIForm.HMIText.GetScreenText(_screenID, 32), "name", 100 * scalingFactor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetNameForTableView), _labelNamesForKeys));
            columnStyle.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 33), "enable", 25 * scalingFactor, HMIEditType.Boolean, true));
            columnStyle.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 34), HMIForm.HMIText.GetScreenText(_screenID, 34), "value", 60 * scalingFactor, "F2", HMIEditType.NotEditable, true));
            columnStyle.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 42), "", "unittext", 30 * scalingFactor, HMIEditType.NotEditable, true));
            columnStyle.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 35), HMIForm.HMIText.GetScreenText(_screenID, 35), "io_status", 40 * scalingFactor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetStatusforTableView)));
            columnStyle.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 36), "zero", 40 * scalingFactor, "F1", HMIEditType.Float, true));
            columnStyle.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 37), "fullscale", 40 * scalingFactor, "F1", HMIEditType.Float, true));
            // Data type, hardware id and limit are edited by choosing from lists built by their
            // list delegates; datatype and limit also render through text delegates.
            columnStyle.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 38), "datatype", 25 * scalingFactor, HMIEditType.List, true, new ColumnStyle.CellTextDelegate(GetDataType), new ColumnStyle.CellListDelegate(GetListDatatype)));
            // scanrate and unittext are each styled twice, once with only the first label filled
            // and once with only the second; the second scanrate style is the Integer-editable
            // one.
            columnStyle.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 3), "", "scanrate", 25 * scalingFactor, HMIEditType.NotEditable, true));
            columnStyle.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 39), "scanrate", 30 * scalingFactor, HMIEditType.Integer, true));
            columnStyle.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 40), "hrdwr_id", 40 * scalingFactor, HMIEditType.List, true, null, new ColumnStyle.CellListDelegate(GetListSysAI)));
            columnStyle.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 41), "limit", 25 * scalingFactor, HMIEditType.List, true, new ColumnStyle.CellTextDelegate(GetLimit), new ColumnStyle.CellListDelegate(GetLimitList)));
            columnStyle.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 42), "unittext", 25 * scalingFactor, HMIEditType.NotEditable, true));
            columnStyle.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(ScreenID.Common, 43), "chanformat", 30 * scalingFactor, HMIEditType.NotEditable, true));

            HMIForm.TableDataGrid.ColumnStyles = columnStyle;
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * scalingFactor, "Value", 200 * scalingFactor);
            HMIForm.TableDataGrid.DataTable = _appai;
            // A context left by ShowLimitScreen selects the same input again when this screen is
            // next set up. All contexts are then cleared, so the context applies once.
            if (HMIForm.ScreenContextId > 0 && HMIForm.ScreenContextLimit != string.Empty)
            {
                // Key order must be (application_id, id), the table's primary key.
                object[] keys = new object[] { HMIForm.CurrentApplicationID, HMIForm.ScreenContextId };
                DataRow row = _appai.Rows.Find(keys);
                if (row != null)
                {
                    HMIForm.TableDataGrid.SetCurrentDataRow(row, true);
                }
                HMIForm.ClearContexts(true, true, true, true, true, true, true);
            }

            // make the data appear
            ShowTable(true);
        }

        protected override void Release()
        {
            if (_appai != null)
            {
                // Disposes the table, detaches both handlers and clears the field, so the _appai
                // null checks elsewhere treat the screen as released.
                _appai.Dispose();
                _appai.ColumnChanged -= new DataColumnChangeEventHandler(OnAppaiColumnChanged);
                _appai.DefaultView.ListChanged -= new System.ComponentModel.ListChangedEventHandler(DataView_ListChanged);
                _appai = null;
            }
            base.Release();
        }

        private string GetStatusforTableView(int rowIndex, int colIndex)
        {
            // create a string value for all possible states.
            string value = "";
            // An out-of-range row or a null io_status gives an empty string. Otherwise the text id
            // counts down from 60; for example, io_status 2 gives common text 58.
            if ((_appai != null) && (rowIndex >= 0) && (_appai.DefaultView.Count > rowIndex))
            {
                DataRow appairow = dvio[rowIndex].Row;
                if (!appairow.IsNull("io_status"))
                    value = HMIForm.HMIText.GetScreenText(ScreenID.Common, 60 - (int)appairow["io_status"]);
            }
            return value;
        }

        private string GetLimit(int rowIndex, int colIndex)
        {
            // 'none' is shown when the input has no limitapp.
            string value = "none";
            if ((_appai != null) && (rowIndex >= 0) && (_appai.DefaultView.Count > rowIndex))
            {
                DataRow appairow = dvio[rowIndex].Row;
                if (!appairow.IsNull("limitapp"))
                {
                    // The limit is found by (limitapp, limitref) in _limit and shown as 'ref
                    // name', for example '3 A', or as just the ref when the name is null.
                    object[] keys = new object[] { (int)appairow["limitapp"], (int)appairow["limitref"] };
                    DataRow limitrow = _limit.Rows.Find(keys);
                    if (!limitrow.IsNull("name"))
                        value = appairow["limitref"].ToString() + " " + limitrow["name"].ToString();
                    else
                        value = appairow["limitref"].ToString();

                }
            }
            return value;
        }

        private string GetNameForTableView(int rowIndex, int colIndex)
        {
            string name = "";
            if ((_appai != null) && (rowIndex >= 0) && (dvio.Count > rowIndex))
            {
                DataRow row = dvio[rowIndex].Row;
                // Disabled inputs get a '*' prefix and enabled ones a space, so the texts line up;
                // for example, a disabled input named X shows '*X'. A null name or hardware id
                // gives an empty cell.
                bool enable = false;
                if (!row.IsNull("enable"))
                    enable = (bool)row["enable"];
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

        private string GetDataType(int rowIndex, int colIndex)
        {
            string value = "";
            if ((_appai != null) && (rowIndex >= 0) && (dvio.Count > rowIndex))
            {
                DataRow row = dvio[rowIndex].Row;
                if (!row.IsNull("datatype"))
                {
                    // Texts 2 and 4 are joined with a comma and split again, giving one entry per
                    // comma-separated item. Data type n shows entry n - 1, so 2 shows the second
                    // entry, and a number past the end is shown as is.
                    value = HMIForm.HMIText.GetScreenText(_screenID, 2) + "," + HMIForm.HMIText.GetScreenText(_screenID, 4);
                    string[] values = value.Split(',');
                    if (values.Length > (int.Parse(row["datatype"].ToString()) - 1))
                        value = values[int.Parse(row["datatype"].ToString()) - 1]; 
                    else
                        value = row["datatype"].ToString();
                }
            }
            return value;
        }

        private List<NamedValue> GetListDatatype(int rowIndex, int colIndex)
        {
            List<NamedValue> list = new List<NamedValue>();
            string value = "";
            value = HMIForm.HMIText.GetScreenText(_screenID, 2) + "," + HMIForm.HMIText.GetScreenText(_screenID, 4);
            string[] values = value.Split(',');
            foreach (String val in values)
            {
                // Each entry is split at spaces and kept only if its first word parses as a
                // positive integer and more text follows. That integer becomes the value and the
                // whole entry the shown text; a failed parse leaves t at -1 and drops the entry.
                String[] item = val.Split(' ');
                int t = -1;
                try
                {
                    t = Int32.Parse(item[0]);
                }
                catch { }
                if ((item.Length > 1) && (t > 0))
                {
                    list.Add(new NamedValue(val, t));
                }
            }
            return list;
        }

        private List<NamedValue> GetListSysAI(int rowIndex, int colIndex)
        {
            List<NamedValue> list = new List<NamedValue>();
            // Queries sys_ai each time the list is requested, so the choices are every hardware id
            // in the table, each used as both text and value.
            DataTable sysai = LocalHMIForm._dbConnection.CreateStaticTable("select hrdwr_id from sys_ai");
            foreach (DataRow value in sysai.Rows)
            {
                list.Add(new NamedValue(value["hrdwr_id"].ToString(), value["hrdwr_id"].ToString()));
            }
            return list;
        }

        private void ShowEnableKey(int rowIndex)
        {
            // Acts only in table view with a valid row: F3 gets text 245 when the input is enabled
            // and 244 when it is disabled or null.
            if ((rowIndex > -1) && (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table))
            {
                DataRow row = dvio[rowIndex].Row;
                bool b = false;
                if (!row.IsNull("enable")) 
                    b = (bool)row["enable"];
                if (b)
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, 245);
                else
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, 244);
                ShowFunctionKey3(true);
            }
        }

        private void ShowLimitKey(int rowIndex)
        {
            DataRow appairow = HMIForm.TableDataGrid.CurrentDataRow;
            // F5 is offered only on detail row 10 (limit) and only when a limit is already
            // referenced; ProcessKey then leads from it to ShowLimitScreen.
            if (!appairow.IsNull("limitref") && (HMIForm.TableDataGrid.CurrentDetailRowIndex == 10))
            {
                SetFunctionKeyText(Keys.F5, 26);
                ShowFunctionKey5(true);
            }
            else
                ShowFunctionKey5(false);
        }

        private void ShowLimitScreen()
        {
            DataRow appairow = HMIForm.TableDataGrid.CurrentDataRow;
            // The application, input id and limitref are left as form context for the limits
            // screen; SetupTableDataGrid uses the id and limit to reselect this input when the
            // screen is next set up.
            HMIForm.CurrentApplicationID = (int)appairow["application_id"];
            HMIForm.ScreenContextId = (int)appairow["id"];
            HMIForm.ScreenContextLimit = appairow["limitref"].ToString();
            HMIForm.ChangeUIState(UIState.Limits);
        }

        private List<NamedValue> GetLimitList(int rowIndex, int colIndex)
        {
            List<NamedValue> list = new List<NamedValue>();
            // Adds one entry per limit in dvlimit order, shown as 'id name' or just the id, with
            // the limit id as the value.
            for (int row = 0; row < dvlimit.Count; row++)
            {
                if (!dvlimit[row].Row.IsNull("name"))
                    list.Add(new NamedValue(dvlimit[row].Row["limit_id"].ToString() + " " + dvlimit[row].Row["name"].ToString(), (int)dvlimit[row].Row["limit_id"]));
                else
                    list.Add(new NamedValue(dvlimit[row].Row["limit_id"].ToString(), (int)dvlimit[row].Row["limit_id"]));
            }
            // A final 'null' entry with value -1 lets the user remove the limit; ProcessKey turns
            // -1 into null limitapp and limitref.
            list.Add(new NamedValue("null", -1));
            return list;
        }
    }
}
