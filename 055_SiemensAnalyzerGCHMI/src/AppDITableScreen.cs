/*
 * Shows and edits the discrete-input rows of the current application in a grid, with each row
 * joined to its hardware channel and its limit. SetQuery loads the appdi rows and appends
 * chanformat and scanrate from sys_di. It also loads the limit table and binds the grid through
 * SetupTableDataGrid. Key presses toggle enable or value in memory, while limit and scan-rate
 * edits are written back with explicit SQL updates. Selection changes copy the current row's
 * primary key into the form's CurrentTableRowKey. Both dvio and the function-key helpers read this
 * shared state, and CurrentApplicationChanged rebuilds all of it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
    internal class AppDITableScreen : TableScreenBase
    {
        /// <summary>
        /// Active table of appdi rows for the current application, plus the added limit, chanformat
        /// and scanrate columns; replaced on every SetQuery.
        /// </summary>
        private DataTable _appdi;
        /// <summary>
        /// Holds the result of the most recent per-row sys_di lookup in SetQuery.
        /// </summary>
        private DataTable _sys_di;
        private DataTable _limit;
        /// <summary>
        /// When true, the name column and the F5 label show hardware ids instead of names; toggled
        /// by F5 in table view.
        /// </summary>
        private bool showid;
        /// <summary>
        /// Default view of _appdi; grid row indexes are resolved through it.
        /// </summary>
        DataView dvio;
        DataView dvlimit;

        /// <summary>
        /// The constructor loads the data, then subscribes to the table, then replays a selection
        /// change for the initial row so the row key and keys are set.
        /// </summary>
        public AppDITableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // SetQuery binds the grid, which can raise selection events before the handlers below
            // are wired.
            this._ignoreSelectionChange = true;  // watch for event happening during initialization

            this._screenID = ScreenID.AppDITableScreen;
            this.SetQuery(); 
            this._ignoreSelectionChange = false;
            _appdi.DefaultView.ListChanged += new System.ComponentModel.ListChangedEventHandler(DataView_ListChanged);
            _appdi.ColumnChanged += new DataColumnChangeEventHandler(OnAppdiColumnChanged); 
            // Explicit call so CurrentTableRowKey and the F3/F5/F6 keys reflect the row selected
            // at start.
            this.OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex)); 
        }

        /// <summary>
        /// Sets top text 1 with id 1 in either view mode, then lets the base redraw.
        /// </summary>
        public override void Update()
        {
            this.ShowAllTexts(false);
            if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                this.SetTopText1(1);
                this.ShowTopText1(true);
            }
            else // current row detail 
            {
                this.SetTopText1(1);
                this.ShowTopText1(true);
            }
            base.Update(); 
        }

        /// <summary>
        /// Function keys are adjusted only when the application has at least one appdi row.
        /// </summary>
        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            if (_appdi != null && _appdi.Rows.Count > 0)
            {
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    // Sets F3 and, for disabled rows, F6 from the current row.
                    this.ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                    if (showid)
                    {
                        // F5 label depends on showid, so it names the toggle F5 performs.
                        this.SetFunctionKeyText(Keys.F5, ScreenID.Common, 421);
                    }
                    else
                    {
                        this.SetFunctionKeyText(Keys.F5, ScreenID.Common, 420);
                    }
                    this.ShowFunctionKey5(true);
                    this.SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                    this.ShowFunctionKey7(true);
                    this.ShowFunctionKey1(false);
                }
                else // current row detail 
                {
                    // While a detail field is being edited the keys are left as the base set them.
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        this.ShowFunctionKey1(false);
                        this.ShowLimitKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                    }
                }
            }
        }

        /// <summary>
        /// The old table's handlers are removed before SetQuery replaces it and added to the new
        /// one after; removing with a fresh delegate works because delegates compare by target and
        /// method.
        /// </summary>
        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            if (_appdi != null)
            {
                _appdi.DefaultView.ListChanged -= new System.ComponentModel.ListChangedEventHandler(DataView_ListChanged);
                _appdi.ColumnChanged -= new DataColumnChangeEventHandler(OnAppdiColumnChanged);
            }
            SetQuery();
            _appdi.DefaultView.ListChanged += new System.ComponentModel.ListChangedEventHandler(DataView_ListChanged);
            _appdi.ColumnChanged += new DataColumnChangeEventHandler(OnAppdiColumnChanged);
        }

        /// <summary>
        /// Rebuilds CurrentTableRowKey from the primary-key columns of the selected view row; a
        /// deleted row leaves the key empty.
        /// </summary>
        protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            if (!this._ignoreSelectionChange)
            { 
                if (_appdi != null)
                {
                    DataColumn[] key = _appdi.PrimaryKey;
                    _frmHMI.CurrentTableRowKey.Clear();
                    // A negative index means no row is selected, so the key stays cleared.
                    if (_frmHMI.TableDataGrid.CurrentTableRowIndex >= 0)
                    {
                        foreach (DataColumn column in key)
                        {
                            DataRow datarow = dvio[_frmHMI.TableDataGrid.CurrentTableRowIndex].Row;
                            if (datarow.RowState != DataRowState.Deleted)
                            {
                                _frmHMI.CurrentTableRowKey.Add(datarow[column.ColumnName]);
                            }
                        }
                    }
                }
                // The F3/F6 or F5 keys are refreshed only when the application has limits defined.
                if (_limit != null && _limit.Rows.Count > 0)
                {
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        this.ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                    }
                    else
                    {
                        this.ShowLimitKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                    }
                }
            }
            // The base handler runs even while selection changes are being ignored.
            base.OnSelectionChanged(sender, e);
        }

        /// <summary>
        /// Fires for edits from F3 or the grid; a change to enable refreshes F3/F6 and repaints so
        /// the '*' prefix in the name column follows.
        /// </summary>
        private void OnAppdiColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "enable")
            {
                this.ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                HMIForm.TableDataGrid.Invalidate(); 
            }
        }

        /// <summary>
        /// Returns true when the key was handled here; unhandled keys fall through to the base
        /// screen.
        /// </summary>
        public override bool ProcessKey(Keys key)
        {
            bool rval = false;
            string sql = "";
            switch (key)
            {
                // A null enable counts as false, so the first press sets it to true.
                case Keys.F3: // enable/disable
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
                        bool bval = false;
                        if (!row.IsNull("enable"))
                        {
                            bval = (bool)row["enable"];
                        }
                        row["enable"] = !bval;
                        this.ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                        rval = true;
                    }
                    break;
                case Keys.Enter:
                case Keys.F4:
                    // Enter and F4 only commit an edit; outside editing they go to the base.
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        // The edit is accepted first so the row holds the new limit or scanrate
                        // value read below.
                        HMIForm.AcceptEdit();
                        DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
                        // limit column has been edited
                        if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 9 && ! row.IsNull("limit"))
                        {
                            // limit is a column added to the table, so the choice is stored in
                            // appdi's limitapp/limitref with a direct update. A value that fails
                            // to parse is silently ignored.
                            try
                            {
                                // -1 is the "null" entry from GetLimitList and clears the link.
                                // Any other id links the row to that limit of the current
                                // application, e.g. limit 3 sets limitapp to the current id and
                                // limitref to 3.
                                if (int.Parse(row["limit"].ToString()) == -1)
                                {
                                    sql = "update appdi set limitapp = null, limitref=null where application_id = "
                                        + row["application_id"].ToString() + " and id = " + row["id"].ToString();
                                }
                                else
                                {
                                    sql = "update appdi set limitapp = " + HMIForm.CurrentApplicationID + ",limitref="
                                        + row["limit"].ToString() + " where application_id = "
                                        + row["application_id"].ToString() + " and id = " + row["id"].ToString();
                                }
                                HMIForm.ExecuteSQL(sql);
                            }
                            catch { }
                        }
                        // scanrate comes from sys_di, so a new value is written to the sys_di row
                        // of this row's hardware id; non-integer input is skipped.
                        if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 7 && !row.IsNull("scanrate"))
                        {
                            int scanrate;
                            if (int.TryParse(row["scanrate"].ToString(), out scanrate))
                            {
                                sql = "update sys_di set scanrate = " + scanrate.ToString() + " where hrdwr_id = '"
                                    + QuoteSql(row["hrdwr_id"].ToString()) + "'"; 
                                HMIForm.ExecuteSQL(sql);
                            }
                        }
                        this.UpdateFunctionKeys();
                        // Passes the detail row index as the selection argument, which
                        // re-evaluates the F5 limit key.
                        OnSelectionChanged(this, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentDetailRowIndex));
                        rval = true;
                    }
                    break;
                case Keys.F5:
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        // In detail view F5 opens the limit screen, which is offered by
                        // ShowLimitKey. In table view it toggles between names and hardware ids.
                        if (HMIForm.TableDataGrid.ViewMode ==
                            HMIDataGrid.DataViewMode.CurrentRowDetails)
                        {
                            this.ShowLimitScreen();
                            rval = true;
                        }
                        else
                        {
                            showid = !showid;
                            // Repaints so GetNameForTableView re-renders the name column.
                            HMIForm.TableDataGrid.Invalidate();
                            UpdateFunctionKeys();
                            rval = true;
                        }
                    }
                    break;

                // In table view F6 flips the row's value, with null counted as false; the label
                // set by ShowEnableKey names the resulting text.
                case Keys.F6:
                    if (HMIForm.TableDataGrid.ViewMode ==
                        HMIDataGrid.DataViewMode.Table)
                    {
                        DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
                        bool bval = false;
                        if (!row.IsNull("value"))
                        {
                            bval = (bool)row["value"];
                        }
                        row["value"] = !bval;
                        this.ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                        rval = true;
                    }
                    break;

                // Clears the screen context but leaves rval false, so the base also handles Back.
                case Keys.Back:
                    HMIForm.ScreenContext = "";
                    break;
                // Delete or the decimal key confirms a typed row number in _numkeyin and jumps to
                // that appdi id. If the number does not parse, the input is kept and the key still
                // counts as handled.
                case Keys.Delete:
                case Keys.Decimal:
                    if (HMIForm.TableDataGrid.ViewMode ==
                        HMIDataGrid.DataViewMode.Table && ! HMIForm.TableDataGrid.Editing)
                    {
                        try
                        {
                            int index = int.Parse(this._numkeyin);
                            HMIForm.TableDataGrid.CurrentTableRowIndex = this.GetAppdiIndex(index);
                            _numkeyin = string.Empty;
                            HMIForm.TableDataGrid.Refresh(); 
                        }
                        catch
                        { }
                        rval = true;
                    }
                    break;
                default:
                    break;
            }
            if (!rval)
            {
                rval = base.ProcessKey(key);
            }
            return rval;
        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL string literal, e.g. ab'c becomes ab''c.
        /// </summary>
        private static string QuoteSql(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Disposes the previous table, reloads appdi for the current application ordered by id and
        /// adds three string columns. It fills chanformat and scanrate from sys_di, loads the
        /// limits, binds the grid and refreshes the screen.
        /// </summary>
        private void SetQuery()
        {
            if (_appdi != null)
            {
                _appdi.Dispose();
            }
            string sql = @"select application_id, id, io_status, enable, hrdwr_id, hrdwrapp, hrdwrref, limitapp, limitref, name, text0, text1, value from appdi where application_id = "
                                     + HMIForm.CurrentApplicationID + " order by id";

            _appdi = LocalHMIForm._dbConnection.CreateActiveTable(sql);
            // limit is not filled here; GetLimit renders it from limitapp/limitref.
            DataColumn column = new DataColumn("limit", System.Type.GetType("System.String"));
            _appdi.Columns.Add(column);      

            DataColumn column2 = new DataColumn("chanformat", System.Type.GetType("System.String"));
            _appdi.Columns.Add(column2);
            DataColumn column3 = new DataColumn("scanrate", System.Type.GetType("System.String"));
            _appdi.Columns.Add(column3);

            // One sys_di query per row that has a hardware id; only the first matching row is
            // copied, and rows without a match keep nulls.
            foreach (DataRow row in _appdi.Rows)
            {
                if (! row.IsNull("hrdwr_id"))
                {
                    sql = "select hrdwr_id, chanformat, scanrate from sys_di "
                        + " where hrdwr_id = '" + QuoteSql(row["hrdwr_id"].ToString()) + "'";
                    _sys_di = LocalHMIForm._dbConnection.CreateStaticTable(sql);
                    if (_sys_di.Rows.Count > 0)
                    {
                        row["chanformat"] = _sys_di.Rows[0]["chanformat"];
                        row["scanrate"] = _sys_di.Rows[0]["scanrate"];
                    }
                }
            }
            // Limits of the current application; GetLimit and GetLimitList read them.
            sql = @"select application_id, limit_id, name from limit where application_id = "
                                     + HMIForm.CurrentApplicationID;
            _limit = LocalHMIForm._dbConnection.CreateStaticTable(sql);
            if (_appdi != null)
            {
                dvio = _appdi.DefaultView;
            }
            if (_limit != null)
            {
                dvlimit = _limit.DefaultView;
            }
            SetupTableDataGrid();
            this.Update();
        }

            /// <summary>
            /// Defines the grid columns, binds _appdi and, when returning from the limit screen,
            /// reselects the row that opened it. Widths scale with the LCD factor, e.g. factor 2
            /// gives the id column 50.
            /// </summary>
            private void SetupTableDataGrid()
        {
            List<ColumnStyle> columnStyles = new List<ColumnStyle>();
            int sf = HMIForm._lcdScalingFactor;
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID,
                                     31), HMIForm.HMIText.GetScreenText(_screenID,
                                     31),
                                      "id", 25 * sf, HMIEditType.NotEditable, true));
            List<string> dependentfield = new List<string>();
            dependentfield.Add("enable");  
            // The name column is rendered by GetNameForTableView, with enable passed as its
            // dependent field.
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 32), HMIForm.HMIText.GetScreenText(_screenID, 32), 
                                     "name", 120 * sf, HMIEditType.NotEditable, true, GetNameForTableView, dependentfield));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 33),
                                      "enable", 25 * sf, HMIEditType.Boolean, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 34),
                                      HMIForm.HMIText.GetScreenText(_screenID, 34),
                                      "value", 40 * sf, HMIEditType.NotEditable, true, GetValueText));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID,
                                     35), HMIForm.HMIText.GetScreenText(_screenID,
                                     35),
                                      "io_status", 40 * sf, HMIEditType.NotEditable, true, GetStatusforTableView));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 36),
                                      "text0", 25 * sf, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 37), 
                                      "text1", 25 * sf, HMIEditType.NotEditable, true));
            // scanrate is listed twice, once as an editable integer and once read-only, with
            // different header texts.
            columnStyles.Add(new ColumnStyle("",
                                       HMIForm.HMIText.GetScreenText(_screenID,
                                       38), "scanrate", 30 * sf, HMIEditType.Integer, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 3), 
                                      "", "scanrate", 30 * sf, HMIEditType.NotEditable, true));
            // hrdwr_id is chosen from a list built by GetListSysDI.
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 39), 
                                      "hrdwr_id", 40 * sf, HMIEditType.List, true, null, GetListSysDI));
            // limit is shown through GetLimit and chosen from GetLimitList.
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 40),
                                      "limit", 25 * sf, HMIEditType.List, true, GetLimit, GetLimitList));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(ScreenID.Common, 43),
                                      "chanformat", 30 * sf, HMIEditType.NotEditable, true));

            HMIForm.TableDataGrid.ColumnStyles = columnStyles;
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * sf, "Value", 200 * sf);
            HMIForm.TableDataGrid.DataTable = _appdi;

            // ShowLimitScreen sets these context values before switching screens. A match on
            // (application id, id) is selected, and the contexts are cleared in either case so
            // this runs only once.
            if (HMIForm.ScreenContextId > 0 && HMIForm.ScreenContextLimit != String.Empty)
            {
                object[] findValues = new object[] { HMIForm.CurrentApplicationID, HMIForm.ScreenContextId };
                DataRow row = _appdi.Rows.Find(findValues);
                if (row != null)
                {
                    HMIForm.TableDataGrid.SetCurrentDataRow(row, true);
                }
                HMIForm.ClearContexts(true, true, true, true, true, true, true);
            }
            this.ShowTable(true);  
        }

        /// <summary>
        /// Disposes the table and detaches its handlers, nulling _appdi so later callbacks take
        /// their null branches.
        /// </summary>
        protected override void Release()
        {
            if (_appdi != null)
            {
                _appdi.Dispose();
                _appdi.DefaultView.ListChanged -= new System.ComponentModel.ListChangedEventHandler(DataView_ListChanged);
                _appdi.ColumnChanged -= new DataColumnChangeEventHandler(OnAppdiColumnChanged);
                _appdi = null;
            }
            base.Release();
        }


        /// <summary>
        /// Maps io_status to a common screen text id counted down from 60, e.g. status 2 gives text
        /// 58; null status gives an empty string.
        /// </summary>
        private string GetStatusforTableView(int rowIndex, int colIndex)
        {
            string rval = "";

            if (_appdi != null && rowIndex >= 0 && dvio.Count > rowIndex)
            {
                DataRow row = dvio[rowIndex].Row;
            
                if (! row.IsNull("io_status"))
                {
                    rval = HMIForm.HMIText.GetScreenText(ScreenID.Common, 
                               60 - ((int)row["io_status"]));
                }
            }
            return rval;
        }

        /// <summary>
        /// Returns "none" without a limit link. Otherwise it shows limitref, followed by the
        /// limit's name when _limit has a matching named row, e.g. "3 name". A Find with two values
        /// needs a two-column primary key on _limit.
        /// </summary>
        private string GetLimit(int rowIndex, int colIndex)
        {
            string rval = "none";
            if (_appdi != null && rowIndex >= 0 && dvio.Count > rowIndex)
            {
                DataRow row = dvio[rowIndex].Row;

                if (!row.IsNull("limitapp"))
                {
                    object[] findValues = new object[] { (int)row["limitapp"], (int)row["limitref"]};
                    DataRow foundrow = _limit.Rows.Find(findValues);
                    if (foundrow != null && !foundrow.IsNull("name"))
                    {
                        rval = row["limitref"].ToString() + " " + foundrow["name"].ToString();
                    }
                    else
                    {
                        rval = row["limitref"].ToString();
                    }
                }
            }
            return rval;
        }

        /// <summary>
        /// Indexes dvio directly, so rowIndex must be a valid view index. F5 is offered only when
        /// the row has a limit and detail row 9 is current.
        /// </summary>
        private void ShowLimitKey(int rowIndex)
        {
            DataRow row = dvio[rowIndex].Row;
            if (!row.IsNull("limitref") && HMIForm.TableDataGrid.CurrentDetailRowIndex == 9)
            {
                this.SetFunctionKeyText(Keys.F5, 26); 
                this.ShowFunctionKey5(true);
                return;
            }
            this.ShowFunctionKey5(false);
        }

        /// <summary>
        /// Stores the row's application, id and limitref as form context and switches to the limits
        /// state; SetupTableDataGrid uses the id to reselect the row on return.
        /// </summary>
        private void ShowLimitScreen()
        {
            DataRow currentrow = HMIForm.TableDataGrid.CurrentDataRow;
            HMIForm.CurrentApplicationID = (int)currentrow["application_id"];
            HMIForm.ScreenContextId = (int)currentrow["id"];
            HMIForm.ScreenContextLimit = currentrow["limitref"].ToString();
            HMIForm.ChangeUIState(UIState.Limits);
        }

        /// <summary>
        /// One entry per limit, labelled "id name" or just the id when the name is null, with the
        /// limit id as value. A trailing "null" entry with value -1 is what the Enter handler turns
        /// into clearing the link.
        /// </summary>
        private List<NamedValue> GetLimitList(int rowIndex, int colIndex)
        {
            List<NamedValue> rval = new List<NamedValue>();

            for (int i = 0; i < dvlimit.Count; i++)
            {
                if (!dvlimit[i].Row.IsNull("name"))
                {
                    rval.Add(new NamedValue(dvlimit[i].Row["limit_id"].ToString()
                                 + " " + dvlimit[i].Row["name"].ToString(), (int)dvlimit[i].Row["limit_id"]));
                }
                else
                {
                    rval.Add(new NamedValue(dvlimit[i].Row["limit_id"].ToString(), (int)dvlimit[i].Row["limit_id"]));
                }
            }
            rval.Add(new NamedValue("null", -1));
            return rval;
        }

        /// <summary>
        /// A leading '*' marks a disabled row and a space an enabled one, keeping text aligned.
        /// showid selects hrdwr_id or name, and a null field gives an empty string.
        /// </summary>
        private string GetNameForTableView(int rowIndex, int colIndex)
        {
            string rval = "";

            if (_appdi != null && rowIndex >= 0 && dvio.Count > rowIndex)
            {
                DataRow row = dvio[rowIndex].Row;
                bool enable = false;

                if (!row.IsNull("enable"))
                {
                    enable = (bool)row["enable"];
                }
                if (showid)
                {
                    if (!row.IsNull("hrdwr_id"))
                    {
                        if (enable)
                        {
                            rval = " " + row["hrdwr_id"].ToString();
                        }
                        else
                        {
                            rval = "*" + row["hrdwr_id"].ToString();
                        }
                    }
                }
                else
                {
                    if (!row.IsNull("name"))
                    {
                        if (enable)
                        {
                            rval = " " + row["name"].ToString();
                        }
                        else
                        {
                            rval = "*" + row["name"].ToString();
                        }
                    }
                }
            }
            return rval;
        }

        /// <summary>
        /// With both texts and a value present, true shows text1 and false shows text0. With only a
        /// value, the raw value is shown; otherwise the result is empty.
        /// </summary>
        private string GetValueText(int rowIndex, int colIndex)
        {
            string rval = "";
            if (_appdi != null && rowIndex >= 0 && dvio.Count > rowIndex)
            {
                DataRow row = dvio[rowIndex].Row;
                if (!row.IsNull("text0") && !row.IsNull("text1") && !row.IsNull("value"))
                {
                    if ((bool)row["value"])
                    {
                        rval = row["text1"].ToString();
                    }
                    else
                    {
                        rval = row["text0"].ToString();
                    }
                }
                else if (!row.IsNull("value"))
                {
                    rval = row["value"].ToString();
                }
            }
            return rval;
        }

        /// <summary>
        /// Queries sys_di on every call and offers each hardware id as both label and value.
        /// </summary>
        private List<NamedValue> GetListSysDI(int rowIndex, int colIndex)
        {
            List<NamedValue> rval = new List<NamedValue>();

            string sql = "select hrdwr_id from sys_di";
            DataTable t = LocalHMIForm._dbConnection.CreateStaticTable(sql);
            foreach (DataRow row in t.Rows)
            {
                rval.Add(new NamedValue(row["hrdwr_id"].ToString(), row["hrdwr_id"].ToString()));
            }
            return rval;
        }

        /// <summary>
        /// Acts only in table view with a selected row. Enabled rows get the F3 text 245 and no F6.
        /// Disabled rows get text 244 and an F6 labelled with the text for the opposite of the
        /// current value.
        /// </summary>
        private void ShowEnableKey(int rowIndex)
        {
            if (rowIndex > -1 && HMIForm.TableDataGrid.ViewMode ==
                        HMIDataGrid.DataViewMode.Table)
            {
                DataRow row = dvio[rowIndex].Row;
                bool enabled = false;
                bool value = false;

                if (!row.IsNull("enable"))
                {
                    enabled = (bool)row["enable"];
                }
                if (!row.IsNull("value"))
                {
                    value = (bool)row["value"];
                }

                if (enabled)
                {
                    this.SetFunctionKeyText(Keys.F3, ScreenID.Common, 245);
                    this.ShowFunctionKey6(false);
                }
                else
                {
                    this.SetFunctionKeyText(Keys.F3, ScreenID.Common, 244);
                    if (value)
                    {
                        HMIForm._btnF6.Text = row["text0"].ToString();
                    }
                    else
                    {
                        HMIForm._btnF6.Text = row["text1"].ToString();
                    }
                    this.ShowFunctionKey6(true);
                }
                this.ShowFunctionKey3(true);
            }
        }

        /// <summary>
        /// Resolves a typed appdi id to a row index via the primary key and reloads
        /// CurrentTableRowKey. A missing id or a failed Find falls back to 0, and an id of 0 or
        /// less returns 0 with the key left empty.
        /// </summary>
        private int GetAppdiIndex(int keyin)
        {
            int rowIndex = 0;
            _frmHMI.CurrentTableRowKey.Clear();
            object[] findValues = new object[] { HMIForm.CurrentApplicationID, keyin};
            if (keyin > 0)
            {
                try
                {
                    // Rows.IndexOf yields -1 when Find returns no row, which the check below turns
                    // into 0.
                    rowIndex = _appdi.Rows.IndexOf(_appdi.Rows.Find(findValues)); 
                }
                catch { }
                if (rowIndex < 0)
                {
                    rowIndex = 0;
                }
                foreach (DataColumn column in _appdi.PrimaryKey)
                {
                    DataRow datarow = dvio[rowIndex].Row;
                    _frmHMI.CurrentTableRowKey.Add(datarow[column.ColumnName]);
                }
            }
            return rowIndex;
        }  

    }
}
