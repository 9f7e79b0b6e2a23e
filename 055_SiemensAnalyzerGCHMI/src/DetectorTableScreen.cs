/*
 * Shows and edits the detector rows of the analyzer's applications in the shared HMI data grid,
 * with each detector linked to its analog and digital I/O rows. The constructor loads the detector
 * and realtime buffer tables, adds the detector table and fourteen named two-column relations to
 * the shared DataSet, filters the detector view, builds the grid columns and restores the
 * selection from the form's screen context. Cell text delegates read rows from the detector
 * DefaultView and look up the I/O parent row to show values and enable flags. Function keys toggle
 * balance and ignition values or switch to other screens, and Release must undo the DataSet
 * changes before the screen can be built again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Grid screen for the app_detector table; most cells are drawn through delegates that combine
    /// the detector row with its linked I/O rows and the realtime buffer.
    /// </summary>
    class DetectorTableScreen : TableScreenBase
    {
        /// <summary>
        /// DefaultView of _app_detector, assigned in SetFilter; every cell delegate turns its grid
        /// row index into a row through this view, so grid row order is taken to be the view's
        /// filter and sort order.
        /// </summary>
        DataView dvDetector;

        /// <summary>
        /// Detector rows loaded here and added to the shared DataSet; Release removes it and sets
        /// it to null, after which every cell delegate that checks it returns an empty string.
        /// </summary>
        DataTable _app_detector;
        DataTable _appao;
        DataTable _appai;
        DataTable _appdo;
        DataTable _appdi;
        /// <summary>
        /// Holds only id, detectorapp, detectorref, y_offset and y_full_scale;
        /// GetStatusForTableView scans it to mark detectors that have a buffer entry.
        /// </summary>
        DataTable _realtime_buffer;

        /// <summary>
        /// Application and detector id captured at construction for SetSelection; 0 means no
        /// preselection, which is also what a failed conversion of the screen context id leaves.
        /// </summary>
        int _currentapp = 0;
        int _currentid = 0;

        public DetectorTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // While this flag is true ShowIgniteOrBridgeKey does nothing, so selection changes
            // raised while the grid is being built do not update the F4 key.
            _ignoreSelectionChange = true;
            _screenID = ScreenID.DetectorTableScreen;
            _currentapp = HMIForm.CurrentApplicationID;
            try
            {
                // Any conversion failure is swallowed and leaves _currentid at 0, which turns off
                // the preselection in SetSelection.
                _currentid = Convert.ToInt32(HMIForm.ScreenContextId);
            }
            catch { }
            // Retrieve data for source table
            string sqlstmt = String.Empty;

            sqlstmt = "select *  from app_detector order by id";
            // The statement selects every detector of every application; the per-application
            // restriction is done later by the DefaultView row filter, not by the query.
            _app_detector = LocalHMIForm._dbConnection.CreateActiveTable(sqlstmt);
                // The table has to be a member of the shared DataSet before the relations below
                // are added, since ADO.NET only relates tables that belong to the same DataSet.
                HMIForm.HMITables.DataSet.Tables.Add(_app_detector);

            _appai = HMIForm.HMITables.appai;
            _appao = HMIForm.HMITables.appao;
            _appdi = HMIForm.HMITables.appdi;
            _appdo = HMIForm.HMITables.appdo;

            // Only the columns that link a buffer entry to a detector and its scaling are loaded.
            sqlstmt = "select id, detectorapp, detectorref, y_offset, y_full_scale from realtime_buffer order by id";
            _realtime_buffer = LocalHMIForm._dbConnection.CreateActiveTable(sqlstmt);


            // Each relation joins an I/O table's (application_id, id) to the detector's app/ref
            // column pair; createConstraints is false, so a detector may point at an I/O row that
            // does not exist, and GetParentRows then returns an empty array and the cell stays
            // blank.
            HMIForm.HMITables.DataSet.Relations.Add("MeasRelation",
                new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["measapp"], _app_detector.Columns["measref"] }, false);
            // Same parent analog input table as MeasRelation but keyed on the balance input
            // columns; GetBalanceForTableView and GetBalanceLimitForTableView both read its enable
            // flag.
            HMIForm.HMITables.DataSet.Relations.Add("BalanceRelation",
                new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["balaiapp"], _app_detector.Columns["balairef"] }, false);
            // Links the flame digital input; GetFlameForTableView uses it for the flame cell's
            // enable marker.
            HMIForm.HMITables.DataSet.Relations.Add("FlameRelation",
                new DataColumn[] { _appdi.Columns["application_id"], _appdi.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["flamediapp"], _app_detector.Columns["flamediref"] }, false);
            // Links the manual ignite digital output; read only by GetIgniteForTableView.
            HMIForm.HMITables.DataSet.Relations.Add("IgniteRelation",
                new DataColumn[] { _appdo.Columns["application_id"], _appdo.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["mandoapp"], _app_detector.Columns["mandoref"] }, false);
            HMIForm.HMITables.DataSet.Relations.Add("InvertRelation",
                new DataColumn[] { _appdo.Columns["application_id"], _appdo.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["invertdoapp"], _app_detector.Columns["invertdoref"] }, false);
            // Gain output relation used by GetGainwriteForTableView, distinct from GainRelation
            // which links the gain digital input.
            HMIForm.HMITables.DataSet.Relations.Add("GainDORelation",
                new DataColumn[] { _appdo.Columns["application_id"], _appdo.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["gaindoapp"], _app_detector.Columns["gaindoref"] }, false);
            HMIForm.HMITables.DataSet.Relations.Add("BridgeEnRelation",
                new DataColumn[] { _appdo.Columns["application_id"], _appdo.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["bridge_enable_doapp"], _app_detector.Columns["bridge_enable_doref"] }, false);
            HMIForm.HMITables.DataSet.Relations.Add("BridgeCurrentRelation",
                new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["bridge_current_aiapp"], _app_detector.Columns["bridge_current_airef"] }, false);
            // The bridge voltage output relation is read for both the written and the read voltage
            // cells.
            HMIForm.HMITables.DataSet.Relations.Add("BridgeVoltRelation",
                new DataColumn[] { _appao.Columns["application_id"], _appao.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["bridge_volt_aoapp"], _app_detector.Columns["bridge_volt_aoref"] }, false);
            HMIForm.HMITables.DataSet.Relations.Add("BridgeVoltAIRelation",
                new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["bridge_volt_aiapp"], _app_detector.Columns["bridge_volt_airef"] }, false);
            // The bridge gain output relation is read for both the written and the read gain
            // cells.
            HMIForm.HMITables.DataSet.Relations.Add("BridgeGainRelation",
                new DataColumn[] { _appao.Columns["application_id"], _appao.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["bridge_gain_aoapp"], _app_detector.Columns["bridge_gain_aoref"] }, false);
            HMIForm.HMITables.DataSet.Relations.Add("BridgePowerRelation",
                new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["bridge_power_aiapp"], _app_detector.Columns["bridge_power_airef"] }, false);
            HMIForm.HMITables.DataSet.Relations.Add("GainRelation",
                new DataColumn[] { _appdi.Columns["application_id"], _appdi.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["gain_di_app"], _app_detector.Columns["gain_di_ref"] }, false);
            // Links the balance analog output; read only by GetLimitForTableView.
            HMIForm.HMITables.DataSet.Relations.Add("LimitRelation",
                new DataColumn[] { _appao.Columns["application_id"], _appao.Columns["id"] },
                new DataColumn[] { _app_detector.Columns["balaoapp"], _app_detector.Columns["balaoref"] }, false);
            // Add calculated columns
            DataColumn dc = new DataColumn("info", Type.GetType("System.String"));
            // The added info column holds no data of its own; its grid text is produced by
            // GetInfoForTableView from the flame and bridge enable values.
            _app_detector.Columns.Add(dc);

            // Must run before SetupTableDataGrid because the cell delegates index dvDetector,
            // which is assigned here.
            SetFilter();

            // event handler on realtime_buffer table
            _realtime_buffer.ColumnChanged += new DataColumnChangeEventHandler(OnRealtime_bufferColumnChanged);

            // The order matters: columns and data table are set first, then SetSelection can find
            // and select a row in the grid.
            SetupTableDataGrid();
            SetSelection();
            this.Update();

            // The screen context selection runs after SetSelection and, when it finds a row,
            // overrides it by setting the grid's row index.
            SelectDataRowFromScreenContext();
            // Contexts are cleared only after both selection steps have read ScreenContextId and
            // ScreenContext.
            HMIForm.ClearContexts(true, true, true, true, true, true,true);
            _ignoreSelectionChange = false;
            // With the flag now cleared, this one explicit selection event refreshes the keys for
            // the row chosen above, which the suppressed events during setup did not do.
            OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));

            return;
        }

        public override void Update()
        {
            // Hides every top text and then shows only the first one with this screen's text
            // number 60.
            ShowAllTexts(false);
            SetTopText1(60);
            ShowTopText1(true);

            base.Update();
        }

        /// <summary>
        /// Key visibility depends on an empty table, the grid view mode, the access level and the
        /// current row's wiring; nothing beyond the base keys is shown when the table has no rows.
        /// </summary>
        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            if (_app_detector != null && _app_detector.Rows.Count > 0)
            {
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    SetFunctionKeyText(Keys.F3, 13);    // Set Balance
                    ShowFunctionKey3(true);
                    SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);   // Info
                    ShowFunctionKey7(true);
                    SetFunctionKeyText(Keys.F6, 15);    // Realtime chromatograms
                    ShowFunctionKey6(true);
                    SetFunctionKeyText(Keys.F2, 18);    // Realtime buffer
                    ShowFunctionKey2(true);
                    // Above Operate level F2 and F7 stay visible; at Operate level or below both
                    // are hidden again right after being shown above, and F8 is hidden in either
                    // case.
                    if (HMIForm.ScreenAccessLevel > HMIAccessLevel.Operate)
                    {
                        ShowFunctionKey8(false);
                        ShowFunctionKey2(true);
                        ShowFunctionKey7(true);
                    }
                    else
                    {
                        ShowFunctionKey8(false);    // this key has to be hidden for operator anyway.
                        ShowFunctionKey2(false);    // hide realtime buffer
                        ShowFunctionKey7(false);
                    }
                }
                else
                {
                    // In the detail view F1 is hidden unless an edit is in progress.
                    if (!HMIForm.TableDataGrid.Editing)
                        ShowFunctionKey1(false);
                }
                // Runs for both view modes, but ShowIgniteOrBridgeKey itself acts only in table
                // mode.
                ShowIgniteOrBridgeKey();
            }
        }

        /// <summary>
        /// Only changes to detectorapp trigger a repaint; other buffer column changes are ignored.
        /// </summary>
        public void OnRealtime_bufferColumnChanged(Object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "detectorapp")
            {
                HMIForm.TableDataGrid.Invalidate();
            }
        }

        /// <summary>
        /// Re-applies the filter for the newly selected application; when show-all is on SetFilter
        /// keeps the current filter and only re-applies the sort.
        /// </summary>
        public override void CurrentApplicationChanged(Object sender, EventArgs e)
        {
            SetFilter();
        }

        /// <summary>
        /// Keys handled here return true and are not passed on; any key left with result false,
        /// including F5 and F1/F2 while editing, falls through to base.ProcessKey.
        /// </summary>
        public override bool ProcessKey(Keys key)
        {
            bool result = false;

            switch (key)
            {
                case (Keys.F1): // Show/Hide all
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        // Toggling the form-wide show-all flag switches between no row filter and
                        // the current application only, e.g. application 3 gives the filter
                        // "application_id = 3".
                        HMIForm._showall = !HMIForm._showall;
                        if (HMIForm._showall)
                            dvDetector.RowFilter = "";
                        else
                            dvDetector.RowFilter = "application_id = " + HMIForm.CurrentApplicationID.ToString();
                        this.UpdateFunctionKeys();

                        result = true;
                    }
                    break;
                case (Keys.F2):   // Realtime buffer
                    if (!HMIForm.TableDataGrid.Editing && HMIForm.TableDataGrid.CurrentDataRow != null)
                    {
                        // The selected detector's application and id are stored on the form as
                        // context before the state change so the realtime buffer screen can use
                        // them.
                        HMIForm.CurrentApplicationID = (int)HMIForm.TableDataGrid.CurrentDataRow["application_id"];
                        HMIForm.ScreenContextId = (int)HMIForm.TableDataGrid.CurrentDataRow["id"];
                        HMIForm.ChangeUIState(UIState.RealtimeBuffer);
                        result = true;
                    }
                    break;
                case (Keys.F3): // DoBalance
                    if (!HMIForm.TableDataGrid.Editing && HMIForm.TableDataGrid.CurrentDataRow != null)
                    {
                        DoBalance();
                    }
                    // F3 is reported as handled even while editing or with no current row, so
                    // base.ProcessKey never receives F3 on this screen.
                    result = true;
                    break;
                case (Keys.F4): // Ignite
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && HMIForm.TableDataGrid.CurrentDataRow != null)
                        {
                            DoIgnite();
                        }
                        // Inside the not-editing branch F4 is consumed even when the view is not
                        // in table mode; while editing it falls through to the base.
                        result = true;
                    }
                    break;
                // The Right arrow acts like F6, but only while the F6 button is visible, the grid
                // is in table mode and a row is selected.
                case (Keys.Right):
                case (Keys.F6):   // Realtime chromatograms
                    if (HMIForm._btnF6.Visible == true && HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && HMIForm.TableDataGrid.CurrentDataRow != null)
                    {
                        DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
                        HMIForm.CurrentApplicationID = (int)HMIForm.TableDataGrid.CurrentDataRow["application_id"];
                        HMIForm.ScreenContextId = (int)HMIForm.TableDataGrid.CurrentDataRow["id"];
                        // The detector name is passed as ScreenContext in addition to the
                        // application and id for the realtime chromatogram screen.
                        HMIForm.ScreenContext = HMIForm.TableDataGrid.CurrentDataRow["name"].ToString();

                        HMIForm.ChangeUIState(UIState.RealtimeChrom);
                        result = true;
                    }
                    break;
                case (Keys.F5):
                    break;
            }
            if (result == false)
                result = base.ProcessKey(key);

            return result;
        }

        /// <summary>
        /// Takes the table's DefaultView, so the filter and sort apply wherever that view is used;
        /// does nothing once Release has set _app_detector to null.
        /// </summary>
        private void SetFilter()
        {

            if (_app_detector != null)
            {
                dvDetector = _app_detector.DefaultView;

                if (HMIForm._showall == false)
                    dvDetector.RowFilter = "application_id = " + HMIForm.CurrentApplicationID.ToString();

                // Sorting by application then id gives a stable row order across applications when
                // all are shown.
                dvDetector.Sort = "application_id, id ASC";
            }
        }

        /// <summary>
        /// Find with a two-element key needs the detector table to have a primary key of
        /// application_id then id, in that order.
        /// </summary>
        private void SetSelection()
        {
            if (_currentapp != 0 && _currentid != 0)
            {
                object[] key = { _currentapp, _currentid };
                DataRow row = _app_detector.Rows.Find(key);
                if (row != null)
                {
                    // The found row is handed to the grid directly, so the grid maps it to its own
                    // position.
                    HMIForm.TableDataGrid.SetCurrentDataRow(row, true);
                }
            }
        }

        private void SetupTableDataGrid()
        {
            List<ColumnStyle> columnStyles = new List<ColumnStyle>();
            // Every width is multiplied by the LCD scaling factor, e.g. a factor of 2 turns the 50
            // unit columns into 100.
            int v = HMIForm._lcdScalingFactor;
            // The application column text comes from GetAppName, which shows the id and the
            // application name.
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common,121), "", "application_id", 50*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetAppName)));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 21), "id", 20*v, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 22), "", "name", 75*v, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 22), "hrdwr_id", 75*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetNameForTableView)));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 23), HMIForm.HMIText.GetScreenText(_screenID, 23), "status", 30*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetStatusForTableView)));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 24), HMIForm.HMIText.GetScreenText(_screenID, 24), "meas", 50*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetMeasForTableView)));
            // The balance limit is the only numeric column edited directly as an integer; its text
            // is not produced by a delegate.
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 25), "dobalancelimit", 50*v, HMIEditType.Integer, true));
            // The balance signal column exists only above Operate level, so the column count and
            // positions differ by access level.
            if (HMIForm.ScreenAccessLevel > HMIAccessLevel.Operate)
                columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 26), HMIForm.HMIText.GetScreenText(_screenID, 26), "balance_sig", 50*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetBalanceForTableView)));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID,29), "", "info", 50*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetInfoForTableView)));
            columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText(_screenID,44), "flame", 70*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetFlameForTableView)));
            // Editable boolean column bound to invertwrite, while its delegate displays invertread
            // from the same row.
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText( _screenID,30), "invertwrite", 70*v, HMIEditType.Boolean, true, new ColumnStyle.CellTextDelegate(GetInvertForTableView)));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText( _screenID,31), "gainwrite", 70*v, HMIEditType.Boolean, true, new ColumnStyle.CellTextDelegate(GetGainwriteForTableView)));
            columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText( _screenID,32), "gainread", 70*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetGainreadForTableView)));
            columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText( _screenID,33), "bridge_enable_write", 70*v, HMIEditType.Boolean, true, new ColumnStyle.CellTextDelegate(GetBridgeEnForTableView)));
            columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText( _screenID,34), "bridge_volt_write", 70*v, HMIEditType.Float, true, new ColumnStyle.CellTextDelegate(GetBridgeVoltwriteForTableView)));
            columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText( _screenID,35), "bridge_volt_read", 70*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetBridgeVoltreadForTableView)));
            columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText( _screenID,36), "bridge_current_read", 70*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetBridgeCurrentForTableView)));
            columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText( _screenID,37), "bridge_gain_write", 70*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetBridgeGainwriteForTableView)));
            columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText( _screenID,38), "bridge_gain_read", 70*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetBridgeGainreadForTableView)));
            columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText( _screenID,39), "bridge_voltai_read", 70*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetBridgeVoltAIreadForTableView)));
            columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText( _screenID,40), "bridge_power_read", 70*v, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetBridgePowerForTableView)));
            // The carrier columns are added only when the loaded table has a bridge_carrier
            // column, so the screen works with both table layouts.
            if(_app_detector.Columns.Contains("bridge_carrier"))
            {
                // The list editor offers the entries built by GetBridgeCarrierList, and the cell
                // text is looked up by GetBridgeCarrierForTableView.
                columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText(_screenID,45), "bridge_carrier", 70*v, HMIEditType.List, true, new ColumnStyle.CellTextDelegate(GetBridgeCarrierForTableView), new ColumnStyle.CellListDelegate(GetBridgeCarrierList)));
                columnStyles.Add(new ColumnStyle("",HMIForm.HMIText.GetScreenText( _screenID,46), "bridge_setcarrier", 70*v, HMIEditType.Boolean, true));
            }

            HMIForm.TableDataGrid.ColumnStyles = columnStyles;
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * v, "Value", 200 * v);

            // The data table is assigned after the column styles so the grid binds with the styles
            // already in place.
            HMIForm.TableDataGrid.DataTable = _app_detector;

            this.ShowTable(true);
        }

        /// <summary>
        /// Undoes the constructor's changes to the shared DataSet so another instance of this
        /// screen can add relations with the same names again.
        /// </summary>
        protected override void Release()
        {
            _app_detector.DefaultView.ListChanged -= new ListChangedEventHandler(this.DataView_ListChanged);

            // All relations that reference the detector table are removed before the table itself,
            // because DataTableCollection.Remove refuses a table that still takes part in a
            // relation.
            if(HMIForm.HMITables.DataSet.Relations.Contains("MeasRelation"))
                HMIForm.HMITables.DataSet.Relations.Remove("MeasRelation");
            if(HMIForm.HMITables.DataSet.Relations.Contains("BalanceRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("BalanceRelation");
            if(HMIForm.HMITables.DataSet.Relations.Contains("IgniteRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("IgniteRelation");
            if(HMIForm.HMITables.DataSet.Relations.Contains("FlameRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("FlameRelation");
            if(HMIForm.HMITables.DataSet.Relations.Contains("InvertRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("InvertRelation");
            if (HMIForm.HMITables.DataSet.Relations.Contains("GainDORelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("GainDORelation");
            if (HMIForm.HMITables.DataSet.Relations.Contains("BridgeEnRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("BridgeEnRelation");
            if (HMIForm.HMITables.DataSet.Relations.Contains("BridgeCurrentRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("BridgeCurrentRelation");
            if (HMIForm.HMITables.DataSet.Relations.Contains("BridgeVoltRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("BridgeVoltRelation");
            if (HMIForm.HMITables.DataSet.Relations.Contains("BridgeVoltAIRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("BridgeVoltAIRelation");
            if (HMIForm.HMITables.DataSet.Relations.Contains("BridgeGainRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("BridgeGainRelation");
            if (HMIForm.HMITables.DataSet.Relations.Contains("BridgePowerRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("BridgePowerRelation");
            if (HMIForm.HMITables.DataSet.Relations.Contains("GainRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("GainRelation");
            if (HMIForm.HMITables.DataSet.Relations.Contains("LimitRelation"))
            HMIForm.HMITables.DataSet.Relations.Remove("LimitRelation");

            if (_realtime_buffer != null)
                _realtime_buffer.ColumnChanged -= new DataColumnChangeEventHandler(OnRealtime_bufferColumnChanged);

            if (_app_detector != null)
            {
                // After the table leaves the DataSet and the field is null, the cell delegates
                // that check it produce empty text.
                HMIForm.HMITables.DataSet.Tables.Remove(_app_detector);
                _app_detector = null;
            }

            base.Release();
        }

        /// <summary>
        /// Builds the name plus hardware id, e.g. name "FID" and hrdwr_id 2 give "FID 2"; with a
        /// null name and hrdwr_id 2 the text is " 2".
        /// </summary>
        string GetNameForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;

                if (!row.IsNull("name"))
                    text = row["name"].ToString();
                if (!row.IsNull("hrdwr_id"))
                    text += " " + row["hrdwr_id"];
            }
            return text;
        }

        /// <summary>
        /// Combines a chart marker with a status text; both parts may be present, e.g. "Chart ON"
        /// followed by the text for the row's status.
        /// </summary>
        string GetStatusForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                if (_realtime_buffer != null)
                {
                    // Every buffer row is scanned on each paint; any match sets the marker, and
                    // further matches only set it again.
                    foreach (DataRow r in _realtime_buffer.Rows)
                    {
                        // The null check on detectorapp comes first so the casts are reached only
                        // for buffer rows that point at a detector.
                        if (r.IsNull("detectorapp") == false && (int)r["detectorapp"] == (int)row["application_id"] &&
                            (int)r["detectorref"] == (int)row["id"])
                        {
                            text = "Chart ON";
                        }
                    }
                }


                if (!row.IsNull("status"))
                {
                    // The status value selects a text number by subtraction from 60, e.g. status 1
                    // uses common text 59 and status 2 uses 58.
                    text += HMIForm.HMIText.GetScreenText(ScreenID.Common, 60 - (int)row["status"]);
                }
            }
            return text;
        }

        /// <summary>
        /// The pattern shared by the I/O value cells: blank unless the linked parent row exists and
        /// the ref column is set; a "*" prefix when the first parent's enable is false; then the
        /// value with four decimals in invariant format, e.g. "*0.5000".
        /// </summary>
        string GetBalanceForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                // Only the first parent row is used for the enable flag; with no matching analog
                // input row the array is empty and the cell stays blank.
                DataRow[] balancerows = row.GetParentRows("BalanceRelation");

                if (balancerows.Length > 0 && !row.IsNull("balairef"))
                {
                    if (((bool)balancerows[0]["enable"]) == false)
                        text = "*";

                    // MathEx.RoundToFloat converts the stored value before formatting, and F4 with
                    // invariant info always uses a dot as the decimal separator, e.g. 1.23456
                    // shows as "1.2346".
                    text += MathEx.RoundToFloat(row["balance_sig"]).ToString("F4", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return text;
        }

        /// <summary>
        /// Checks baldoref against the balance input relation and formats dobalancelimit with four
        /// decimals; the grid's limit column is set up without a delegate and does not call this.
        /// </summary>
        string GetBalanceLimitForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] balancerows = row.GetParentRows("BalanceRelation");

                if (balancerows.Length > 0 && !row.IsNull("baldoref"))
                {
                    if (((bool)balancerows[0]["enable"]) == false)
                        text = "*";

                    text += MathEx.RoundToFloat(row["dobalancelimit"]).ToString("F4", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return text;
        }

        /// <summary>
        /// Measured value cell: the enable flag comes from the analog input linked through measapp
        /// and measref.
        /// </summary>
        string GetMeasForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] measrows = row.GetParentRows("MeasRelation");

                if (measrows.Length > 0 && !row.IsNull("measref"))
                {
                    if (((bool)measrows[0]["enable"]) == false)
                        text = "*";

                    text += MathEx.RoundToFloat(row["meas"]).ToString("F4", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return text;
        }

        
        /// <summary>
        /// Both voltage cells use the same output relation, so their "*" markers always agree; this
        /// one formats the read voltage.
        /// </summary>
        string GetBridgeVoltreadForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] bridge_volt_aorows = row.GetParentRows("BridgeVoltRelation");

                if (bridge_volt_aorows.Length > 0 && !row.IsNull("bridge_volt_aoref"))
                {
                    if (((bool)bridge_volt_aorows[0]["enable"]) == false)
                        text = "*";

                    text += MathEx.RoundToFloat(row["bridge_volt_read"]).ToString("F4", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return text;
        }

        /// <summary>
        /// Uses the separate analog input relation for the read-back voltage stored in
        /// bridge_voltai_read.
        /// </summary>
        string GetBridgeVoltAIreadForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] bridge_volt_airows = row.GetParentRows("BridgeVoltAIRelation");

                if (bridge_volt_airows.Length > 0 && !row.IsNull("bridge_volt_airef"))
                {
                    if (((bool)bridge_volt_airows[0]["enable"]) == false)
                        text = "*";

                    text += MathEx.RoundToFloat(row["bridge_voltai_read"]).ToString("F4", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return text;
        }

        /// <summary>
        /// Both gain cells use the bridge gain output relation and differ only in which value
        /// column they format.
        /// </summary>
        string GetBridgeGainreadForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] bridgegainrows = row.GetParentRows("BridgeGainRelation");

                if (bridgegainrows.Length > 0 && !row.IsNull("bridge_gain_aoref"))
                {
                    if (((bool)bridgegainrows[0]["enable"]) == false)
                        text = "*";

                    text += MathEx.RoundToFloat(row["bridge_gain_read"]).ToString("F4", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return text;
        }

        string GetBridgeGainwriteForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] bridgegainrows = row.GetParentRows("BridgeGainRelation");

                if (bridgegainrows.Length > 0 && !row.IsNull("bridge_gain_aoref"))
                {
                    if (((bool)bridgegainrows[0]["enable"]) == false)
                        text = "*";

                    text += MathEx.RoundToFloat(row["bridge_gain_write"]).ToString("F4", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return text;
        }

       /// <summary>
       /// Same relation and ref check as GetBridgeVoltreadForTableView but formats the written
       /// voltage.
       /// </summary>
       string GetBridgeVoltwriteForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] bridge_volt_aorows = row.GetParentRows("BridgeVoltRelation");

                if (bridge_volt_aorows.Length > 0 && !row.IsNull("bridge_volt_aoref"))
                {
                    if (((bool)bridge_volt_aorows[0]["enable"]) == false)
                        text = "*";

                    text += MathEx.RoundToFloat(row["bridge_volt_write"]).ToString("F4", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return text;
        }

        string GetBridgePowerForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] bridge_power_airows = row.GetParentRows("BridgePowerRelation");

                if (bridge_power_airows.Length > 0 && !row.IsNull("bridge_power_airef"))
                {
                    if (((bool)bridge_power_airows[0]["enable"]) == false)
                        text = "*";

                    text += MathEx.RoundToFloat(row["bridge_power_read"]).ToString("F4", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return text;
        }

        string GetBridgeCurrentForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] bridgerows = row.GetParentRows("BridgeCurrentRelation");

                if (bridgerows.Length > 0 && !row.IsNull("bridge_current_airef"))
                {
                    if (((bool)bridgerows[0]["enable"]) == false)
                        text = "*";

                    text += MathEx.RoundToFloat(row["bridge_current_read"]).ToString("F4", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return text;
        }

        /// <summary>
        /// Boolean cells such as this one append the raw value's string form instead of a formatted
        /// number, e.g. "*True" for a disabled output.
        /// </summary>
        string GetBridgeEnForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] bridgerows = row.GetParentRows("BridgeEnRelation");

                if (bridgerows.Length > 0 && !row.IsNull("bridge_enable_doref"))
                {
                    if (((bool)bridgerows[0]["enable"]) == false)
                        text = "*";

                    text += row["bridge_enable_write"];
                }
            }
            return text;
        }

        string GetGainwriteForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] gainrows = row.GetParentRows("GainDORelation");

                if (gainrows.Length > 0 && !row.IsNull("gaindoref"))
                {
                    if (((bool)gainrows[0]["enable"]) == false)
                        text = "*";

                    text += row["gainwrite"];
                }
            }
            return text;
        }

        /// <summary>
        /// Gain read comes from the digital input relation, not the output relation used for
        /// gainwrite.
        /// </summary>
        string GetGainreadForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] gainrows = row.GetParentRows("GainRelation");

                if (gainrows.Length > 0 && !row.IsNull("gain_di_ref"))
                {
                    if (((bool)gainrows[0]["enable"]) == false)
                        text = "*";

                    text += row["gainread"];
                }
            }
            return text;
        }

        /// <summary>
        /// The enable flag comes from the invert output relation, but the appended value is
        /// invertread.
        /// </summary>
        string GetInvertForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] invertrows = row.GetParentRows("InvertRelation");

                if (invertrows.Length > 0 && !row.IsNull("invertdoref"))
                {
                    if (((bool)invertrows[0]["enable"]) == false)
                        text = "*";

                    text += row["invertread"];
                }
            }
            return text;
        }

         /// <summary>
         /// Blank unless flamediapp is set and a flame input row exists; the value appended is the
         /// raw flame column.
         /// </summary>
         string GetFlameForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";
            
            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] flamerows = row.GetParentRows("FlameRelation");

                if (flamerows.Length > 0 && !row.IsNull("flamediapp"))
                {
                    if (((bool)flamerows[0]["enable"]) == false)
                        text = "*";

                    text += row["flame"];
                }
            }
            return text;
        }
         /// <summary>
         /// Formats manigwrite with the manual ignite output's enable flag; no grid column is set
         /// up to call it.
         /// </summary>
         string GetIgniteForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";
           
            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] ignrows = row.GetParentRows("IgniteRelation");

                if (ignrows.Length > 0 && !row.IsNull("mandoref"))
                {
                    if (((bool)ignrows[0]["enable"]) == false)
                        text = "*";

                    text += row["manigwrite"];
                }
            }
            return text;
        }

        /// <summary>
        /// Like the other numeric cells but formats balancewrite with six decimals; no grid column
        /// is set up to call it.
        /// </summary>
        string GetLimitForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                DataRow[] ignrows = row.GetParentRows("LimitRelation");

                if (ignrows.Length > 0 && !row.IsNull("balaoref"))
                {
                    if (((bool)ignrows[0]["enable"]) == false)
                        text = "*";

                    text += MathEx.RoundToFloat(row["balancewrite"]).ToString("F6", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return text;
        }

        /// <summary>
        /// Joins up to two texts without a separator: a flame text (64 when lit, 63 when not) and a
        /// bridge text (62 when enabled, 61 when not); a row wired for both shows both.
        /// </summary>
        string GetInfoForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;

                // Needs both the flame wiring and a flame value; a null flame value gives no flame
                // text even for a wired detector.
                if (!row.IsNull("flamediapp") && !row.IsNull("flame"))
                {
                    if ((bool)row["flame"])
                        text = HMIForm.HMIText.GetScreenText(_screenID,64);
                    else
                        text = HMIForm.HMIText.GetScreenText(_screenID,63);
                }

                if (!row.IsNull("bridge_enable_doapp") && !row.IsNull("bridge_enable_read"))
                {
                    if ((bool)row["bridge_enable_read"])
                        text += HMIForm.HMIText.GetScreenText(_screenID,62);
                    else
                        text += HMIForm.HMIText.GetScreenText(_screenID,61);
                }
            }
            return text;
        }

        /// <summary>
        /// The carrier text is a comma-separated list whose entries are split on spaces; the entry
        /// whose first token equals the row's value supplies its second token, otherwise the whole
        /// unsplit text is returned.
        /// </summary>
        string GetBridgeCarrierForTableView(Int32 rowIndex, Int32 colIndex)
        {
            string text = "";

            if (_app_detector != null && rowIndex >= 0 && dvDetector.Count > rowIndex)
            {
                DataRow row = dvDetector[rowIndex].Row;
                if(!row.IsNull("bridge_carrier"))
                {
                    text = HMIForm.HMIText.GetScreenText(_screenID, 69);
                    string[] bcValues = text.Split(',');
                    foreach(string val in bcValues)
                    {
                        string[] vals = val.Split(' ');
                        // The comparison is on strings, so the first token has to match the stored
                        // value's ToString form exactly.
                        if (vals[0] == row["bridge_carrier"].ToString())
                            text = vals[1];
                    }
                }

            }
            return text;
        }

        /// <summary>
        /// Builds one list item per comma-separated entry, with the whole entry as display text and
        /// its first two characters parsed as the value, e.g. an entry starting "12" gives value
        /// 12.
        /// </summary>
        List<NamedValue> GetBridgeCarrierList(Int32 rowIndex, Int32 colIndex)
        {
            List<NamedValue> nval = new List<NamedValue>();
            string text = HMIForm.HMIText.GetScreenText(_screenID, 69);
            string[] bcValues = text.Split(',');
            for (int i = 0; i < bcValues.Length; i++)
            {
                // Int32.Parse needs each entry's first two characters to form an integer, and
                // Substring needs each entry to be at least two characters long.
                nval.Add(new NamedValue(bcValues[i], Int32.Parse(bcValues[i].Substring(0,2))));
            }
            return nval;
        }

        /// <summary>
        /// Toggles the dobalance request on the current row; a null value counts as false, so the
        /// first press writes true.
        /// </summary>
        private void DoBalance()
        {
             // ProcessKey calls this only when CurrentDataRow is not null, so the row is
             // dereferenced without a check.
             DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
            bool doBalance = false;
            if (!row.IsNull("dobalance"))
                doBalance = (bool)row["dobalance"];
            row["dobalance"] = !doBalance;
        }

        /// <summary>
        /// Toggles the bridge enable output when the row has a bridge wiring, otherwise the manual
        /// ignite value when it is set; a row with neither is left unchanged.
        /// </summary>
        private void DoIgnite()
        {
            DataRow row = HMIForm.TableDataGrid.CurrentDataRow;

            bool ignite = false;

            if(!row.IsNull("bridge_enable_doapp"))
            {
                // The bridge branch is chosen by the app column alone, so bridge_enable_write is
                // cast to bool without its own null check.
                ignite = (bool)row["bridge_enable_write"];
                row["bridge_enable_write"] = !ignite;
            
            }
            else if (!row.IsNull("manigwrite"))
            {
                ignite = (bool)row["manigwrite"];
                row["manigwrite"] = !ignite;
            }
        }

        /// <summary>
        /// Shows F4 only for a row of this table in table mode, and only while selection changes
        /// are not suppressed; the key text depends on the detector's wiring.
        /// </summary>
        private void ShowIgniteOrBridgeKey()
        {
            DataRow currentRow = HMIForm.TableDataGrid.CurrentDataRow;
            if (!_ignoreSelectionChange &&
                HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table &&
                currentRow != null && currentRow.Table.TableName == "app_detector")
            {
                bool hasflame = false;
                bool hasbridge = false;
                // The flame wiring is tested first, so a detector with both flame and bridge
                // wiring gets the ignite text, not the bridge text.
                if (!currentRow.IsNull("flamediapp"))
                {
                    hasflame = true;
                }
                else if (!currentRow.IsNull("bridge_enable_doapp"))
                {
                    hasbridge = true;
                }

                ShowFunctionKey4(true);
                if (hasflame)
                {
                    SetFunctionKeyText(Keys.F4, 14); // Set Ignite
                }
                else if (hasbridge)
                {
                    SetFunctionKeyText(Keys.F4, 16); // Ignite Bridge
                }
                else
                    ShowFunctionKey4(false);
            }
        }

        /// <summary>
        /// Reads a screen context of the form "id,text": exactly two comma parts, the first parsed
        /// as the detector id, paired with the current application id as the lookup key, e.g. "4,x"
        /// looks up detector 4.
        /// </summary>
        private void SelectDataRowFromScreenContext()
        {
            if (!String.IsNullOrEmpty(HMIForm.ScreenContext))
            {
                string[] idText = HMIForm.ScreenContext.Split(',');

                // Any other number of parts, such as a context holding only the detector name,
                // leaves the selection unchanged.
                if (idText.Length == 2)
                {

                    Int32 index = -1;
                    Int32 detId = -1;
                    try
                    {
                        index = HMIForm.CurrentApplicationID;
                    }
                    catch { }

                    try
                    {
                        // A parse failure keeps detId at -1, which fails the check below so no row
                        // is selected.
                        detId = Int32.Parse(idText[0].ToString());
                    }
                    catch { }

                    if (index >= 0 && detId >= 0)
                    {
                        object[] detKey = { index, detId };

                        DataRow findrow = _app_detector.Rows.Find(detKey);

                        if (findrow != null)
                        {
                            // The index is taken from the table's Rows collection, not from the
                            // filtered and sorted view, and is handed to the grid as its current
                            // row index.
                            Int32 rowIndex = _app_detector.Rows.IndexOf(findrow);
                            if (rowIndex >= 0)
                            {
                                HMIForm.TableDataGrid.CurrentTableRowIndex = rowIndex;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the application id and name, e.g. application 3 gives "3:" followed by its name;
        /// unlike the other delegates it does no range or null check on the row index.
        /// </summary>
        string GetAppName(Int32 rowIndex, Int32 colIndex)
        {
            DataRow row = dvDetector[rowIndex].Row;
            return row["application_id"] + ":" + HMIForm.HMITables.GetApplicationName((int)row["application_id"]);
        }
    }
}
