/*
 * Shows the stored validation results of the current application and stream in the shared table
 * grid, and keeps the cycle time in the title current. The constructor loads the result rows,
 * filters and sorts the shared stream table's default view, subscribes to its column changes, sets
 * up the grid columns and title, then calls Update. Release undoes this: it disposes the result
 * table, clears the view's filter and sort and unsubscribes. GetValState supplies the text shown
 * for compare_state, and UpdateFunctionKeys offers F7 refresh only under narrow conditions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace Siemens.Analyzer.GC.HMI
{
    class ValidationResultsTableScreen : TableScreenBase
    {
        private DataTable _result = null;

        public ValidationResultsTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.ValidationResultsScreen;

            // Rows come from the result table for the current application and stream, in
            // result_index order, which the # column shows.
            string _sql = "select application_id, stream_id, result_index, aoapp, aoref, buffered_value," +
                    "channel, compare_dev_percent, compare_margin, compare_state, compare_value, cycle_runtime," +
                    "decimal_places, doapp, doref, host_euhi, limitapp, limitref, logval, method_id, pgmval, result_name," +
                    "saved_time, saved_value, status, trtval, value_units from result where application_id = " + 
                    HMIForm.CurrentApplicationID + " and stream_id = " + HMIForm.CurrentStreamID + 
                    " order by result_index";

            _result = LocalHMIForm._dbConnection.CreateActiveTable(_sql);

            // DefaultView is shared by all users of HMITables.stream, so the filter and sort set
            // here stay in force until Release resets them.
            DataView _dataView2 = HMIForm.HMITables.stream.DefaultView;
            _dataView2.RowFilter = "application_id = " + HMIForm.CurrentApplicationID;
            _dataView2.Sort = "stream_id ASC";

            // Must be matched by the removal in Release; the handler stays attached until then.
            HMIForm.HMITables.stream.ColumnChanged += new DataColumnChangeEventHandler(this.OnStreamColumnChanged);

            SetupTableDataGrid();
            string _cyctime = "";
            // The cycle time comes from the first result row. With no rows or an unparsable value,
            // the exception is swallowed and the title has no time.
            try
            {
                _cyctime = HMIForm.ToLocalDateTimeString((DateTime.Parse(_result.Rows[0]["cycle_runtime"].ToString())));
            }
            catch
            {
            }
            SetTopText1Combined(100, ":" + HMIForm.HMITables.GetStreamName(HMIForm.CurrentApplicationID, HMIForm.CurrentStreamID) + _cyctime);
            Update();
        }

        public override void Update()
        {
            ShowAllTexts(false);
            ShowTopText1(true);
            base.Update();
        }

        /// <summary>
        /// 更新功能键
        /// </summary>
        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            
            if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                if (_result != null && _result.Rows.Count > 0)
                {
                    // F7 refresh needs all of these: table view mode, at least one result row,
                    // access above Operate and no edit in progress.
                    if (HMIForm.ScreenAccessLevel > HMIAccessLevel.Operate)
                    {
                        //F7--刷新
                        if (!HMIForm.TableDataGrid.Editing)
                        {
                            SetFunctionKeyText(System.Windows.Forms.Keys.F7, ScreenID.Common, (int)CommonText.Refresh_button_text);
                            this.ShowFunctionKey7(true);
                        }
                    }
                }
            }

            // F1 is hidden whenever no edit is in progress, whatever the view mode.
            if (!HMIForm.TableDataGrid.Editing)
            {
                ShowFunctionKey1(false);
            }
        }


        public void OnStreamColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Fires for every column change of any stream row. Only current_cyctime of the current
            // application and stream updates the title, replacing the time set in the constructor.
            if ((int)e.Row["application_id"] == HMIForm.CurrentApplicationID
                 && (int)e.Row["stream_id"] == HMIForm.CurrentStreamID)
                if (e.Column.ColumnName == "current_cyctime")
                {
                    //an exception arises when this screen is opened too fast (the context is empty)
                    if (e.ProposedValue != null)
                    {
                        SetTopText1Combined(1, ":" + HMIForm.HMITables.GetStreamName(HMIForm.CurrentApplicationID, HMIForm.CurrentStreamID) + " "
                         + e.ProposedValue.ToString());
                    }
                }
        }
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> columns = new List<ColumnStyle>();
            // Widths are base pixels times the LCD scaling factor; with scale 2 the # column is 60
            // pixels wide.
            int scale = HMIForm._lcdScalingFactor;

            columns.Add(new ColumnStyle("#", "#", "result_index", 30 * scale, Siemens.Analyzer.GC.HMI.HMIEditType.NotEditable, true));
            columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(this._screenID, 11),
                    HMIForm.HMIText.GetScreenText(this._screenID, 11),
                    "result_name", 90 * scale, Siemens.Analyzer.GC.HMI.HMIEditType.NotEditable, true));
            // compare_margin (one decimal) and compare_value (three decimals) are the only
            // Float-editable columns; the rest are read-only.
            columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(this._screenID, 13),
                    HMIForm.HMIText.GetScreenText(this._screenID, 13),
                    "compare_margin", 35 * scale, "F1", Siemens.Analyzer.GC.HMI.HMIEditType.Float, true));
            columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(this._screenID, 12),
                    HMIForm.HMIText.GetScreenText(this._screenID, 12),
                    "compare_value", 40 * scale, "F3", Siemens.Analyzer.GC.HMI.HMIEditType.Float, true));
            columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(this._screenID, 15),
                    HMIForm.HMIText.GetScreenText(this._screenID, 15),
                    "saved_value", 40 * scale, "F3", Siemens.Analyzer.GC.HMI.HMIEditType.NotEditable, true));
            columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(this._screenID, 16),
                    HMIForm.HMIText.GetScreenText(this._screenID, 16),
                    "compare_dev_percent", 30 * scale, Siemens.Analyzer.GC.HMI.HMIEditType.NotEditable, true));
            // compare_state shows text from GetValState instead of the raw value.
            columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(this._screenID, 17),
                    HMIForm.HMIText.GetScreenText(this._screenID, 17),
                    "compare_state", 30 * scale, Siemens.Analyzer.GC.HMI.HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetValState)));

            HMIForm.TableDataGrid.ColumnStyles = columns;

            // Sets up field and value detail columns for the current row, 100 and 120 pixels times
            // the scale.
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * scale, "Value", 120 * scale);
            HMIForm.TableDataGrid.DataTable = _result;

            ShowTable(true);
        }
        protected override void Release()
        {
            // Disposes the table this screen created; the null check makes a second Release
            // harmless.
            if (_result != null)
            {
                _result.Dispose();
                _result = null;
            }

            // Resets the shared view's filter and sort so other users see every stream again, then
            // detaches the handler added in the constructor.
            if (HMIForm.HMITables.stream != null)
            {
                DataView _dataView2 = HMIForm.HMITables.stream.DefaultView;
                _dataView2.RowFilter = "";
                _dataView2.Sort = "";
                HMIForm.HMITables.stream.ColumnChanged -= new System.Data.DataColumnChangeEventHandler(this.OnStreamColumnChanged);
            }

            base.Release();
        }

        private string GetValState(int rowIndex, int colIndex)
        {
            // rowIndex is resolved through _result's DefaultView rather than through Rows.
            DataRow _row = this._result.DefaultView[rowIndex].Row;

            string valState = "";

            // Pass, Fail, Unknown and Wait map to texts 120, 121, 123 and 124. A null or any other
            // state gives an empty string.
            if (!_row.IsNull("compare_state"))
            {
                if ((ValidationResultState)_row["compare_state"] == ValidationResultState.Pass)
                {
                    valState = HMIForm.HMIText.GetScreenText(this._screenID, 120);
                }
                else if ((ValidationResultState)_row["compare_state"] == ValidationResultState.Fail)
                {
                    valState = HMIForm.HMIText.GetScreenText(this._screenID, 121);
                }
                else if ((ValidationResultState)_row["compare_state"] == ValidationResultState.Unknown)
                {
                    valState = HMIForm.HMIText.GetScreenText(this._screenID, 123);
                }
                else if ((ValidationResultState)_row["compare_state"] == ValidationResultState.Wait)
                {
                    valState = HMIForm.HMIText.GetScreenText(this._screenID, 124);
                }
            }

            return valState;
        }

    }
}
