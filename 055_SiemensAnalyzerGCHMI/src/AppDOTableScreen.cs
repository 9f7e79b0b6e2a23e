/*
 * Shows the current application's digital outputs as an editable grid, in either a table view or a
 * details view of one row. SetQuery loads the appdo rows and adds four local columns: limit,
 * pulse_polarity_neg, chanformat and pulse_s. It fills the last three from a sys_do lookup for
 * each row and loads the application's limits, then SetupTableDataGrid binds the table with column
 * styles and cell text and list delegates. ProcessKey toggles enable and value, switches views,
 * jumps to a typed id, and writes limit, pulse and polarity edits back with direct SQL. Each
 * SetQuery replaces _appdo, so the ListChanged and ColumnChanged handlers are detached before it
 * runs and attached again afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
	class AppDOTableScreen : TableScreenBase
	{
		/// <summary>
		/// Active appdo table bound to the grid; SetQuery disposes it and builds a new one.
		/// </summary>
		DataTable _appdo;
		/// <summary>
		/// Holds only the most recent sys_do lookup from SetQuery; each hrdwr_id overwrites it.
		/// </summary>
		DataTable _sys_do;
        /// <summary>
        /// Limits of the current application; GetLimit searches it by a two-value key (limitapp,
        /// limitref).
        /// </summary>
        DataTable _limit;

        /// <summary>
        /// When true, the name column shows hrdwr_id instead of name, and F5 shows Common text 421
        /// instead of 420.
        /// </summary>
        private bool showid;

        /// <summary>
        /// Default view of _appdo; every grid row index in this class is resolved through it.
        /// </summary>
        private DataView dvio;
        /// <summary>
        /// Default view of _limit, ordered by limit_id through the query; it feeds GetLimitList.
        /// </summary>
        private DataView dvlimit;

        public AppDOTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _ignoreSelectionChange = true; //ignore selection changes since _appdo dataview not yet created
            _screenID = ScreenID.AppDOTableScreen;
            // SetQuery creates _appdo and binds the grid, so the handlers below can only be
            // attached after it returns.
            SetQuery();
            _ignoreSelectionChange = false;
            _appdo.DefaultView.ListChanged += new ListChangedEventHandler(DataView_ListChanged);//replaces update view
            _appdo.ColumnChanged += new System.Data.DataColumnChangeEventHandler(OnAppDoColumnChanged);

            // Runs the selection handler once by hand, so CurrentTableRowKey and the F3/F6 keys
            // match the starting row.
            OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));//initirlizes value for textbox when screen is changed
        }
        public override void Update()
        {
            // Both view modes show screen text 1 as the top line; base.Update then refreshes the
            // rest of the screen.
            ShowAllTexts(false);

            if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                SetTopText1(1);
                ShowTopText1(true);
            }
            else//details mode
            {
                SetTopText1(1);
                ShowTopText1(true);
            }
            base.Update();
        }
        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();

            // With no rows loaded, only the base keys are set.
            if (_appdo != null && _appdo.Rows.Count > 0)
            {

                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    // In table view F7 opens the details view; F3 and F6 are labelled for the
                    // current row by ShowSpecialKeys.
                    SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                    ShowFunctionKey7(true);
                    ShowSpecialKeys(HMIForm.TableDataGrid.CurrentRowIndex);

                    // Keys are enabled only when the access level is above Public; otherwise they
                    // stay visible but disabled.
                    if (HMIForm.ScreenAccessLevel > HMIAccessLevel.Public)
                    {
                        EnableAllFunctionKeys(true);
                    }
                    else
                    {
                        EnableAllFunctionKeys(false);

                    }

                    if (showid)     //for function key F5
                    {
                        SetFunctionKeyText(Keys.F5, ScreenID.Common, 421);
                    }
                    else
                    {
                        SetFunctionKeyText(Keys.F5, ScreenID.Common, 420);
                    }
                    ShowFunctionKey5(true);
                    ShowFunctionKey1(false);

                }
                else//details view mode
                {
                    // While a detail field is being edited the keys are left as they are;
                    // otherwise F1–F4 are hidden and F5 appears only on the limit field.
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        ShowFunctionKey1(false);
                        ShowFunctionKey2(false);
                        ShowFunctionKey3(false);
                        ShowFunctionKey4(false);
                        ShowLimitKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                    }
                }
            }
        }
        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            // Detaches the handlers from the old table before SetQuery disposes it and builds a
            // new one, then attaches them to the new table.
            if (_appdo != null)
            {
                _appdo.DefaultView.ListChanged -= DataView_ListChanged;
                _appdo.ColumnChanged -= new System.Data.DataColumnChangeEventHandler(OnAppDoColumnChanged);
            }
            SetQuery();
            _appdo.DefaultView.ListChanged += new ListChangedEventHandler(DataView_ListChanged);
            _appdo.ColumnChanged += new System.Data.DataColumnChangeEventHandler(OnAppDoColumnChanged);
        }
        /// <summary>
        /// Copies the primary key values of the selected view row into the form's
        /// CurrentTableRowKey, then refreshes the keys for the current view mode.
        /// base.OnSelectionChanged runs even while changes are being ignored.
        /// </summary>
        protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            if (!_ignoreSelectionChange)
            {
                if (_appdo != null)
                {
                    DataColumn[] primarykeys = _appdo.PrimaryKey;
                    _frmHMI.CurrentTableRowKey.Clear();
                    // A negative index or an empty view leaves CurrentTableRowKey empty.
                    if (_frmHMI.TableDataGrid.CurrentTableRowIndex >= 0 && dvio.Count>0)
                    {
                        foreach (DataColumn col in primarykeys)
                        {
                            DataRow row = dvio[_frmHMI.TableDataGrid.CurrentTableRowIndex].Row;
                            // A deleted row's current values cannot be read, so it adds no key
                            // values.
                            if (row.RowState != DataRowState.Deleted)
                            {
                                _frmHMI.CurrentTableRowKey.Add(row[col.ColumnName]);
                            }
                        }
                    }
                }

                if (_appdo != null && dvio.Count >0)
                {
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        ShowSpecialKeys(HMIForm.TableDataGrid.CurrentTableRowIndex);
                    }
                    else//details view
                    {
                        ShowLimitKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                    }
                }
            }
            base.OnSelectionChanged(sender, e);
        }
        private void OnAppDoColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
        {
            // enable and value drive the F3/F6 labels, the '*' marker in the name column and the
            // value text, so any change to them, from a key or from the grid, relabels the keys
            // and repaints the grid.
            if (e.Column.ColumnName == "enable" || e.Column.ColumnName == "value")
            {
                ShowSpecialKeys(HMIForm.TableDataGrid.CurrentTableRowIndex);
                HMIForm.TableDataGrid.Invalidate();
            }
        }
        public override bool ProcessKey(Keys key)
        {
            // Keys not handled here (r still false) go on to base.ProcessKey.
            bool r = false;
            string sql = "";
            switch (key)
            {
                case Keys.F3:
                    if (!HMIForm.TableDataGrid.Editing)
                    {       //enable or disable
                        DataRow drow = HMIForm.TableDataGrid.CurrentDataRow;

                        bool ena = false;
                        if (!drow.IsNull("enable"))
                        {
                            ena = (bool)drow["enable"];
                        }
                        drow["enable"] = !ena;

                        ShowSpecialKeys(HMIForm.TableDataGrid.CurrentTableRowIndex);
                        r = true;
                    }
                    break;
                case Keys.Return:
                case Keys.F4:
                    // Return/F4 while editing accepts the edit, then writes the field to the
                    // database according to the detail row that was edited. The indexes 12, 8 and
                    // 9 are the positions of limit, pulse_s and pulse_polarity_neg in the column
                    // list of SetupTableDataGrid.
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        HMIForm.AcceptEdit();
                        DataRow rw = HMIForm.TableDataGrid.CurrentDataRow;
                        if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 12 && !rw.IsNull("limit"))
                        {
                            // -1 is the "null" entry that GetLimitList adds; choosing it clears
                            // both limit columns. Any other id links the limit of the current
                            // application.
                            if (int.Parse(rw["limit"].ToString())==-1)
                            {
                                sql = "update appdo set limitapp = null, limitref=null where application_id = " + rw["application_id"].ToString() + " and id = " + rw["id"].ToString();
                            }
                            else
                            {
                                sql = "update appdo set limitapp = " + HMIForm.CurrentApplicationID + ",limitref=" + rw["limit"].ToString() + " where application_id = " + rw["application_id"].ToString() + " and id = " + rw["id"].ToString();
                            }
                            HMIForm.ExecuteSQL(sql);
                        }
                        if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 8 && !rw.IsNull("pulse_s"))
                        {
                            // pulse_s is in seconds and sys_do stores microseconds: "0.25" gives
                            // 0.25 × 1,000,000 = 250000.
                            long pulse_duration = (long)Math.Round(MathEx.RoundToFloat(rw["pulse_s"]) * 1000000f);
                            // Quotes in hrdwr_id are doubled so the value stays inside the SQL
                            // string literal.
                            sql = "update sys_do set pulse_duration = " + pulse_duration.ToString() + " where hrdwr_id = '" + rw["hrdwr_id"].ToString().Replace("'", "''") + "'";
                            HMIForm.ExecuteSQL(sql);
                        }
                        if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 9 && !rw.IsNull("pulse_polarity_neg"))
                        {
                            // Only the first character of the stored polarity text is written, so
                            // a list value of 0 or 1 writes 0 or 1.
                            sql = "update sys_do set pulse_polarity_neg = " + rw["pulse_polarity_neg"].ToString().Substring(0, 1) + " where hrdwr_id = '" + rw["hrdwr_id"].ToString().Replace("'", "''") + "'";
                            HMIForm.ExecuteSQL(sql);
                        }
                        // Recomputes the function keys and CurrentTableRowKey after the write.
                        UpdateFunctionKeys();
                        OnSelectionChanged(this, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentDetailRowIndex));
                        r = true;
                    }
                    break;
                case Keys.F5:
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        // In details view F5 opens the limit screen for the current row; in table
                        // view it switches the name column between name and hrdwr_id.
                        if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
                        {
                            ShowLimitScreen();
                            r = true;
                        }
                        else
                        {
                            showid = !showid;
                            HMIForm.TableDataGrid.Invalidate();
                            UpdateFunctionKeys();
                            r = true;
                        }
                    }
                    break;
                case Keys.F7:
                    // F7 switches from the table view to the details view; in the details view it
                    // opens the limit screen, like F5.
                    if (!HMIForm.TableDataGrid.Editing && HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.CurrentRowDetails;
                        Update();
                        r = true;
                    }
                    else if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails && !HMIForm.TableDataGrid.Editing)
                    {
                        ShowLimitScreen();
                        r = true;
                    }
                    break;
                case Keys.F6:
                    // F6 flips value on the current row in table view; a null value counts as
                    // false.
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {       //toggle value
                        DataRow drow = HMIForm.TableDataGrid.CurrentDataRow;

                        bool val = false;
                        if (!drow.IsNull("value"))
                        {
                            val = (bool)drow["value"];
                        }

                        drow["value"] = !val;

                        ShowSpecialKeys(HMIForm.TableDataGrid.CurrentTableRowIndex);
                        r = true;
                    }
                    break;

                case Keys.Back:
                    // Only clears the context; r stays false, so base.ProcessKey still handles
                    // Back.
                    HMIForm.ScreenContext = "";
                    break;
                case Keys.Decimal:
                case Keys.Delete:
                    // Decimal or Delete takes the digits collected in _numkeyin as an appdo id and
                    // selects that row. If parsing fails, the exception is swallowed and the
                    // buffer and selection stay as they were.
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !HMIForm.TableDataGrid.Editing)
                    {
						try
						{   //point to selected idno
							int keyin = int.Parse(_numkeyin);

							HMIForm.TableDataGrid.CurrentTableRowIndex = GetAppdoIndex(keyin);
							_numkeyin = string.Empty;
							HMIForm.TableDataGrid.Refresh();
						}
						catch { }
						r = true;
					}
					break;
			}
			if (!r)
			{
				r = base.ProcessKey(key);
			}
			return r;
		}
		/// <summary>
		/// Rebuilds every table this screen uses from the current application, then binds the grid
		/// and redraws. Constructor and CurrentApplicationChanged call it.
		/// </summary>
		private void SetQuery()
		{
            string sql = String.Empty;
			if (_appdo != null)
			{
				_appdo.Dispose();
			}

            // Databases above version 5.09 also supply startupvalue and use_startupvalue;
            // SetupTableDataGrid adds their columns only when they are present.
            if (HMIForm.DatabaseVersion > 5.09)
            {
                sql = "select application_id, id, enable, hrdwr_id, hrdwrapp, hrdwrref,startupvalue,use_startupvalue, injection, io_status,limitapp, limitref, name,readback, text0, text1, value  from appdo " + "where application_id =" + HMIForm.CurrentApplicationID + " order by id";
            }
            else
            {
                sql = "select application_id, id, enable, hrdwr_id, hrdwrapp, hrdwrref,injection, io_status,limitapp, limitref, name,readback, text0, text1, value  from appdo " + "where application_id =" + HMIForm.CurrentApplicationID + " order by id";
            }

			_appdo = LocalHMIForm._dbConnection.CreateActiveTable(sql);
            // These four string columns are not in the appdo query; the loop below fills three of
            // them, and limit is shown through GetLimit.
            DataColumn limitColumn = new DataColumn("limit", System.Type.GetType("System.String"));
            _appdo.Columns.Add(limitColumn);
            DataColumn polarityColumn = new DataColumn("pulse_polarity_neg", System.Type.GetType("System.String"));
            _appdo.Columns.Add(polarityColumn);
            DataColumn chanformatColumn = new DataColumn("chanformat", System.Type.GetType("System.String"));
            _appdo.Columns.Add(chanformatColumn);
            DataColumn pulseColumn = new DataColumn("pulse_s", System.Type.GetType("System.String"));
            _appdo.Columns.Add(pulseColumn);

			// One sys_do query for each row that has a hrdwr_id. The values are copied only when
			// exactly one row matches; otherwise the added columns stay null.
			foreach (DataRow r in _appdo.Rows)
			{
				if (!r.IsNull("hrdwr_id"))
				{
                    sql = "select hrdwr_id, chanformat, pulse_duration, pulse_polarity_neg from sys_do  " + "where hrdwr_id = '" + r["hrdwr_id"].ToString().Replace("'", "''") + "'";
                    _sys_do = LocalHMIForm._dbConnection.CreateStaticTable(sql);
                    if (_sys_do.Rows.Count == 1)
                    {
                        r["chanformat"] = _sys_do.Rows[0]["chanformat"];
                        // pulse_duration in microseconds becomes seconds stored as invariant text:
                        // 250000 becomes "0.25".
                        double duration=double.Parse(_sys_do.Rows[0]["pulse_duration"].ToString(),System.Globalization.NumberFormatInfo.InvariantInfo) / 1000000;
                        r["pulse_s"] = duration.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                        r["pulse_polarity_neg"] = _sys_do.Rows[0]["pulse_polarity_neg"];

                    }
				}
			}
            dvio = _appdo.DefaultView;

            sql = "select application_id, limit_id, name from limit " + "where application_id =" + HMIForm.CurrentApplicationID + " order by limit_id";

            _limit = LocalHMIForm._dbConnection.CreateStaticTable(sql);
            dvlimit = _limit.DefaultView;

			SetupTableDataGrid();
			Update();
		}
		/// <summary>
		/// Defines the grid columns. Their order matters: the details view numbers fields by
		/// position, so pulse_s is 8, pulse_polarity_neg 9 and limit 12, the indexes that
		/// ProcessKey and ShowLimitKey test.
		/// </summary>
		private void SetupTableDataGrid()
		{
			List<ColumnStyle> columnStyles = new List<ColumnStyle>();

			// All column widths are multiplied by the LCD scaling factor; a factor of 2 makes the
			// id column 50 wide.
			int _scaling = HMIForm._lcdScalingFactor;	//scaling factor for LCD
			columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 31),
						  HMIForm.HMIText.GetScreenText(_screenID, 31), "id",
						  25 * _scaling, HMIEditType.NotEditable, true));

			List<string> _watchcolumnnames = new List<string>();
			// The name text depends on enable (the '*' marker), so enable is passed as a watched
			// column for that cell.
			_watchcolumnnames.Add("enable");	//watch column 
			columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 32),
						  HMIForm.HMIText.GetScreenText(_screenID, 32), "name",
						  120 * _scaling, HMIEditType.NotEditable, true,
						  new ColumnStyle.CellTextDelegate(GetNameForTableView), _watchcolumnnames));
        
			columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 33), "enable",
						  25 * _scaling, HMIEditType.Boolean, true));
			columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, 127),
						  HMIForm.HMIText.GetScreenText(_screenID, 35), "readback",
						  50 * _scaling, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetReadbackText)));

			columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 34), "value",
						  40 * _scaling, HMIEditType.Boolean, true, new ColumnStyle.CellTextDelegate(GetValueText)));

			columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 36),
						  HMIForm.HMIText.GetScreenText(_screenID, 36), "io_status",
						  40 * _scaling, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetStatusforTableView)));
			columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 37), "text0",
						  25 * _scaling, HMIEditType.NotEditable, true));
			columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 38), "text1",
						  25 * _scaling, HMIEditType.NotEditable, true));

			columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 41), "pulse_s",
						  30 * _scaling, HMIEditType.Float, true));
			columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 42), "pulse_polarity_neg",
						  30 * _scaling, HMIEditType.List, true, new ColumnStyle.CellTextDelegate(GetPulsepolarity), new ColumnStyle.CellListDelegate(GetPulsePolList)));

			columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(ScreenID.Common, 43), "chanformat",
						  30 * _scaling, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetChanformat)));      

			// The hrdwr_id list is read from sys_do each time the list is opened; the cell shows
			// the raw value, so no text delegate is given.
			columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 39), "hrdwr_id",
						  40 * _scaling, HMIEditType.List, true, null, new ColumnStyle.CellListDelegate(GetListSysDO)));

            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 40), "limit",
							  25 * _scaling, HMIEditType.List, true, new ColumnStyle.CellTextDelegate(GetLimit), new ColumnStyle.CellListDelegate(GetLimitList)));    
			
            // The startup columns come after limit, so the detail indexes 0–12 stay the same
            // whether or not they exist.
            if (_appdo.Columns.Contains("startupvalue"))
			{
				columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 56), "startupvalue",
						 25 * _scaling, HMIEditType.Boolean, true));
                columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 57), "use_startupvalue",
						 25 * _scaling, HMIEditType.Boolean, true));
			}

			HMIForm.TableDataGrid.ColumnStyles = columnStyles;
			HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", (100 * _scaling), "Value", (200 * _scaling));
			HMIForm.TableDataGrid.DataTable = _appdo;

			// When coming back from the limit screen, the row it was opened from is found by
			// (application id, row id) and selected, then the contexts are cleared so this happens
			// only once.
			if (HMIForm.ScreenContextId > 0 && HMIForm.ScreenContextLimit != string.Empty)//shows context from the limit screen
            {
                object[] values = new object[] { HMIForm.CurrentApplicationID, HMIForm.ScreenContextId };
                DataRow row = _appdo.Rows.Find(values);

                if (row != null)
                {
                    HMIForm.TableDataGrid.SetCurrentDataRow(row, true);
                }
                HMIForm.ClearContexts(true, true, true, true, true, true, true);
            }

			ShowTable(true);
		}
		protected override void Release()
		{
			// Detaches the handlers and sets _appdo to null, so the cell delegates, which check
			// for null, return their defaults.
			if (_appdo != null)
			{
				_appdo.Dispose();
				_appdo.DefaultView.ListChanged -= DataView_ListChanged;
				_appdo.ColumnChanged -= new System.Data.DataColumnChangeEventHandler(OnAppDoColumnChanged);

				_appdo = null;
			}

			base.Release();
		}

        /// <summary>
        /// Returns "none" when no limit is linked. Otherwise it looks up (limitapp, limitref) in
        /// _limit: limitref 3 with a named limit "High" shows "3 High", and a missing or unnamed
        /// limit shows "3".
        /// </summary>
        private string GetLimit(int rowIndex, int colIndex)
        {
            string limit = "none";

            if (_appdo != null && rowIndex >= 0 && dvio.Count > rowIndex)
            {
                DataRow row = dvio[rowIndex].Row;

                if (!row.IsNull("limitapp"))
                {
                    object[] values = new object[] { (int)row["limitapp"],(int)row["limitref"] };
                    DataRow r = _limit.Rows.Find(values);

                    if (r != null && !r.IsNull("name"))
                    {
                        limit = row["limitref"].ToString()+ " " + r["name"].ToString();
                    }
                    else
                    {
                        limit = row["limitref"].ToString();
                       
                    }
                }
            }
            return limit;
        }

        /// <summary>
        /// F5 (text 26) is offered in the details view only on the limit field (index 12) of a row
        /// that has a limitref.
        /// </summary>
        private void ShowLimitKey(int rowIndex)
        {
            DataRow row = dvio[rowIndex].Row;
                if(!row.IsNull("limitref") && HMIForm.TableDataGrid.CurrentDetailRowIndex == 12)
                {
                    SetFunctionKeyText(Keys.F5, 26);
                    ShowFunctionKey5(true);
                }
                else
                {
                    ShowFunctionKey5(false);
                }
        }

        /// <summary>
        /// Passes the application id, row id and limitref through the form's context fields, then
        /// switches to the Limits state; SetupTableDataGrid reads ScreenContextId on return to
        /// reselect the row.
        /// </summary>
        private void ShowLimitScreen()
        {
            System.Data.DataRow appdorow=HMIForm.TableDataGrid.CurrentDataRow;
            HMIForm.CurrentApplicationID = (int)appdorow["application_id"];
            HMIForm.ScreenContextId = (int)appdorow["id"];
            HMIForm.ScreenContextLimit = appdorow["limitref"].ToString();
            HMIForm.ChangeUIState(UIState.Limits);
        }

        /// <summary>
        /// One entry per limit, labelled "id name" or just "id", with limit_id as its value; the
        /// final "null" entry with value -1 is the one ProcessKey uses to unlink the limit.
        /// </summary>
        private List<NamedValue> GetLimitList(int rowIndex, int colIndex)
        {
            List<NamedValue> limitList = new List<NamedValue>();

            for (int i = 0; i < dvlimit.Count; i++)
            {
                if (!dvlimit[i].Row.IsNull("name"))
                {
                    limitList.Add(new NamedValue(dvlimit[i].Row["limit_id"].ToString() + " " + dvlimit[i].Row["name"].ToString(), (int)dvlimit[i].Row["limit_id"]));
                }
                else
                {
                    limitList.Add(new NamedValue(dvlimit[i].Row["limit_id"].ToString(), (int)dvlimit[i].Row["limit_id"]));
                    
                }
            }
            limitList.Add(new NamedValue("null", -1));
            return limitList;
        }

		private string GetStatusforTableView(int rowIndex, int colIndex)
		{
			string _view = "";
			if (_appdo != null && rowIndex >= 0 && dvio.Count > rowIndex)
			{
                DataRow row = dvio[rowIndex].Row;
                if (!row.IsNull("io_status"))
				{
					// The status text id counts down from Common text 60: an io_status of 2 shows
					// text 58.
					_view = HMIForm.HMIText.GetScreenText(ScreenID.Common, 60 - (int)row["io_status"]);
				}
			}
			return _view;
		}
        /// <summary>
        /// Shows name, or hrdwr_id when showid is set, prefixed with '*' when enable is false or
        /// null and with a space when it is true. A null in the chosen field gives an empty cell.
        /// </summary>
        private string GetNameForTableView(int rowIndex, int colIndex)
        {
            string _view = "";
            if (_appdo != null && rowIndex >= 0 && dvio.Count > rowIndex)
            {
                System.Data.DataRow row = dvio[rowIndex].Row;
                bool dis = false;
                if (!row.IsNull("enable"))
                {
                    dis = (bool)row["enable"];
                }
                if (showid)
                {
                    if (!row.IsNull("hrdwr_id"))
                    {
                        if (dis)
                        {
                            _view = " " + row["hrdwr_id"].ToString();
                        }
                        else
                        {
                            _view = "*" + row["hrdwr_id"].ToString();
                        }
                    }
                }
                else
                {
                    if (!row.IsNull("name"))
                    {
                        if (dis)
                        {
                            _view = " " + row["name"].ToString();
                        }
                        else
                        {
                            _view = "*" + row["name"].ToString();
                        }
                    }
                }
            }
            return _view;
        }
        private string GetValueText(int rowIndex, int colIndex)
		{
			string _view = "";
			if (_appdo != null && rowIndex >= 0 && dvio.Count > rowIndex)
			{
				System.Data.DataRow row = dvio[rowIndex].Row;
				// With text0, text1 and value all present, true shows text1 and false shows text0.
				// Without the texts, the raw boolean text is shown; a null value shows nothing.
				if (!row.IsNull("text0") && !row.IsNull("text1") && !row.IsNull("value"))
				{
					if ((bool)row["value"])
					{
						_view = row["text1"].ToString();
					}
					else
					{
						_view = row["text0"].ToString();
					}
				}
				else
				{
					if(!row.IsNull("value"))
					{
					_view = row["value"].ToString();
					}				
				}
			}
			return _view;
		}
		private string GetReadbackText(int rowIndex, int colIndex)
		{
			string _view = "";
			if (_appdo != null && rowIndex >= 0 && dvio.Count > rowIndex)
			{
				System.Data.DataRow row = dvio[rowIndex].Row;
				// Same mapping as GetValueText, applied to readback.
				if (!row.IsNull("text0") && !row.IsNull("text1") && !row.IsNull("readback"))
				{
					if ((bool)row["readback"])
					{
						_view = row["text1"].ToString();
					}
					else
					{
						_view = row["text0"].ToString();
					}
				}
				else
				{
					if(!row.IsNull("readback"))
					{
						_view = row["readback"].ToString();
					}
				}
			}
			return _view;
		}
		private List<NamedValue> GetListSysDO(int rowIndex, int colIndex)
		{
			List<NamedValue> _list = new List<NamedValue>();

			// Runs a query on every call; each hrdwr_id is used as both the label and the value.
			DataTable dt = LocalHMIForm._dbConnection.CreateStaticTable("select hrdwr_id from sys_do");
			foreach (DataRow r in dt.Rows)
			{
				_list.Add(new NamedValue(r["hrdwr_id"].ToString(), r["hrdwr_id"].ToString()));
			}
			return _list;
		}

		private string GetChanformat(int rowIndex, int colIndex)
		{
			string _view = "";
			if (_appdo != null && rowIndex >= 0 && dvio.Count > rowIndex)
			{
				System.Data.DataRow row = dvio[rowIndex].Row;

				if(!row.IsNull("chanformat"))
				{
					_view = row["chanformat"].ToString();
				}
			}
			 return _view;
		}

		/// <summary>
		/// Shown only when the row has a hardware id. A stored 0 is labelled with text 52 and any
		/// other number with text 53, matching the entries of GetPulsePolList.
		/// </summary>
		private string GetPulsepolarity(int rowIndex, int colIndex)
		{
			string _view = "";
			if (_appdo != null && rowIndex >= 0 && dvio.Count > rowIndex) 
			{
				System.Data.DataRow row = dvio[rowIndex].Row;
                if (!row.IsNull("hrdwr_id") && !row.IsNull("pulse_polarity_neg"))
                {
                if (int.Parse(row["pulse_polarity_neg"].ToString())==0)
                {
                    _view = row["pulse_polarity_neg"].ToString() + " " + HMIForm.HMIText.GetScreenText(_screenID, 52);
                }
                else
                {
                    _view = row["pulse_polarity_neg"].ToString() + " " + HMIForm.HMIText.GetScreenText(_screenID, 53);
                }
                }
			}
			return _view;
		}

		private List<NamedValue> GetPulsePolList(int rowIndex, int colIndex)
		{
			List<NamedValue> _list = new List<NamedValue>();
			_list.Add(new NamedValue("0 "+ HMIForm.HMIText.GetScreenText(_screenID, 52), 0));
			_list.Add(new NamedValue("1 " + HMIForm.HMIText.GetScreenText(_screenID, 53), 1));
			return _list;
		}

		/// <summary>
		/// Works only in table view with a valid row. F3 shows text 245 when the output is enabled
		/// and text 244 when it is not.
		/// </summary>
		private void ShowSpecialKeys(int rowIndex)
		{
            if (rowIndex > -1 && HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                System.Data.DataRow row = dvio[rowIndex].Row;

                bool en = false;
                float dur = 0.0f;
                
                if(!row.IsNull("enable"))
                {
                    en=(bool)row["enable"];
                }
                // pulse_s text that cannot be parsed leaves dur at 0, so the row is treated as
                // having no pulse.
                if (!row.IsNull("pulse_s"))
                {
                    try
                    {
                        dur = float.Parse(row["pulse_s"].ToString(), System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                    catch { }
                }

                if (en)
                {
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, 245);
                }
                else
                {
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, 244);
                }

                ShowFunctionKey3(true);

				// A row with a pulse duration gets F6 text 10. Otherwise F6 is labelled with the
				// text of the state it would switch to: text0 while value is true, text1 while it
				// is false or null.
				if (dur > 0)
				{
					SetFunctionKeyText(Keys.F6, 10);
				}
				else
				{
					bool val = false;
					if (!row.IsNull("value"))
					{
						val = (bool)row["value"];
					}
					if(val)
					{
						HMIForm._btnF6.Text = row["text0"].ToString();
					}
					else
					{
						HMIForm._btnF6.Text = row["text1"].ToString();
					}
				}

                ShowFunctionKey6(true);
            }
		}
		/// <summary>
		/// Finds the row with key (current application, keyin) and returns its index in
		/// _appdo.Rows, which the caller uses as the grid row index. It also rebuilds
		/// CurrentTableRowKey from that row.
		/// </summary>
		private int GetAppdoIndex(int keyin)
		{
			int index=0;

			#region Setup CurrentTableRowKey

            _frmHMI.CurrentTableRowKey.Clear();
			object[] values =new object[]{ HMIForm.CurrentApplicationID, keyin };

            // An id of 0 or less returns 0 and leaves CurrentTableRowKey empty.
            if (keyin > 0)
            {
                try
                {
                    index = _appdo.Rows.IndexOf(_appdo.Rows.Find(values));
                }
                catch { }

                // An id that is not found, or a failed lookup, falls back to the first row.
                if (index < 0)
                    index = 0;
              
                DataRow row = null;
                foreach (DataColumn col in _appdo.PrimaryKey)
                {
                    row = dvio[index].Row;
                    _frmHMI.CurrentTableRowKey.Add(row[col.ColumnName]);
                }
            }
			#endregion
			return index;
		}
	}
}
