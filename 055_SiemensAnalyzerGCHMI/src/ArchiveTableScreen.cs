/*
 * Lists archive records sorted by cycle time and lets the operator delete one or open its stored
 * chromatogram or stored results. The constructor loads the whole archive table and sorts its
 * default view. It then sets up two read-only columns whose text comes from delegates and binds
 * the table to the grid. F4 and F5 store the selected row's cycle time and application id in the
 * form's screen context before switching the UI state, and the next screen reads that context.
 * Release disposes the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
    class ArchiveTableScreen : TableScreenBase
    {
        #region _data fields
        /// <summary>
        /// The cell-text delegates index this table's default view, so a grid row index is read as
        /// a position in the sorted view.
        /// </summary>
        private DataTable _archive;
        #endregion
        public ArchiveTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.ArchiveTableScreen;
            #region Create Data Table
            string sqlGet = LocalHMIForm._dbConnection.GetSelectAllSqlStatement("archive");
            _archive = LocalHMIForm._dbConnection.CreateActiveTable(sqlGet);
            // The sort is applied to the default view, not to the table's row order.
            _archive.DefaultView.Sort = "cycle_runtime";
            #endregion
            #region Show Table
            SetupTableDataGrid();
            Update();
            #endregion
        }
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
            // F3, F4 and F5 are labelled with screen texts 15, 13 and 14 and shown only when the
            // archive has rows. F1 is hidden whenever the grid is not editing.
            if (_archive != null)
            {
                if (_archive.Rows.Count > 0)
                {
                    SetFunctionKeyText(Keys.F3, 15);
                    SetFunctionKeyText(Keys.F4, 13);
                    SetFunctionKeyText(Keys.F5, 14);
                    ShowFunctionKey3(true);
                    ShowFunctionKey4(true);
                    ShowFunctionKey5(true);
                }
            }            
            if (!HMIForm.TableDataGrid.Editing)
            {
                ShowFunctionKey1(false);
            }
        }
        public override bool ProcessKey(Keys key)
        {
            bool folded = false;
            // Keys act only when the grid's current row is still attached to a table. A null or
            // detached row passes straight to the base screen.
            DataRow row = _frmHMI.TableDataGrid.CurrentDataRow;
            if (row != null)
            {
                if (row.RowState != DataRowState.Detached)
                {
                    switch (key)
                    {
                        case Keys.F3: // delete current row                           
                            // Removes the row from the archive table. folded stays false, so F3
                            // also reaches the base ProcessKey.
                            _archive.Rows.Remove(row);
                            break;
                        case Keys.F4:
                            // Writes the cycle time in the "dd-MMM-yyyy HH:mm:ss" form that
                            // ArchiveChromScreen parses and then widens by one second each way.
                            // Fractional seconds are dropped.
                            HMIForm.ScreenContext = ((DateTime)row["cycle_runtime"]).ToString("dd-MMM-yyyy HH:mm:ss");
                            HMIForm.ScreenContextId = int.Parse(row["application_id"].ToString());
                            // The context is set before the state change, so it is already in
                            // place when the next screen reads it. ArchiveChromScreen reads both
                            // values in its constructor.
                            HMIForm.ChangeUIState(UIState.ChromatogramStorage);
                            folded = true;
                            break;
                        case Keys.F5:
                            HMIForm.ScreenContext = ((DateTime)row["cycle_runtime"]).ToString("dd-MMM-yyyy HH:mm:ss");
                            HMIForm.ScreenContextId = int.Parse(row["application_id"].ToString());
                            HMIForm.ChangeUIState(UIState.ResultStorage);
                            folded = true;
                            break;
                    }
                }
            }
            if (!folded)
            {
                folded = base.ProcessKey(key);
            }
            return folded;
        }
        #region Private Helper Mehods
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> styles = new List<ColumnStyle>();
            int LCDScalingFactor = HMIForm._lcdScalingFactor;
            // The cycle_runtime column shows text from ToLocalTime instead of the raw value. Its
            // width is 100 times the LCD factor.
            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 2), "", "cycle_runtime", 100 * LCDScalingFactor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(ToLocalTime)));

            // The application_id column shows "application name,stream id:stream name" from
            // GetAppStreamForTableView. Its width is 200 times the LCD factor.
            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 3), "", "application_id", 200 * LCDScalingFactor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetAppStreamForTableView)));
            HMIForm.TableDataGrid.ColumnStyles = styles;

            HMIForm.TableDataGrid.DataTable = _archive;
            ShowTable(true);
        }
       
        protected override void Release()
        {
            if (_archive != null)
            {
                // The archive table is disposed and the reference cleared before the base cleanup.
                _archive.Dispose();
                _archive = null;
            }
            base.Release();
        }
        private String GetAppStreamForTableView(int rowIndex, int colIndex)
        {
            // rowIndex is a position in the sorted default view, which matches the order the grid
            // displays.
            DataRow row = _archive.DefaultView[rowIndex].Row;
            string tableValue = "";
            // A row with a null stream_id shows empty text. Application 2 with stream 3 shows
            // "<application name>,3:<stream name>".
            if (!row.IsNull("stream_id"))
            {
                tableValue = HMIForm.HMITables.GetApplicationName((int)row["application_id"]) + "," + (int)row["stream_id"] + ":" + HMIForm.HMITables.GetStreamName((int)row["application_id"], (int)row["stream_id"]);
            }
            return tableValue;
        }
        private String ToLocalTime(int rowIndex, int colIndex)
        {
            string tableValue = string.Empty;
            DataRow row = _archive.DefaultView[rowIndex].Row;
            // A null cycle time shows as empty text. Otherwise the form's GetDisplayTime formats
            // the DateTime.
            if (!row.IsNull("cycle_runtime"))
            {
                object cycletime = row["cycle_runtime"];
                if (cycletime != null)
                {
                    tableValue = HMIForm.GetDisplayTime((DateTime)cycletime);
                }
            }
            return tableValue;
        }
        #endregion
    }
}
