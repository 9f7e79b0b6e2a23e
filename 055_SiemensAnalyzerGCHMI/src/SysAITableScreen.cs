/*
 * Shows the system analog-input table sorted by hardware id, with columns for id, status, raw
 * value and fractional full-scale value, plus a timestamp when present. None of these columns is
 * editable. F3 flips the Decode property, which switches the id column between the stored id and
 * the form's decoded form and repaints the grid. In table view, a number typed before the Delete
 * or Decimal key moves the selection down by that many rows. When the move would pass the row
 * count, the selection wraps to the top. Cell callbacks read rows through the sorted default view.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    internal class SysAITableScreen : TableScreenBase
    {
        /// <summary>
        /// When true, GetHrdwrId shows the decoded id. It starts false, so ids first appear as
        /// stored.
        /// </summary>
        private bool _decode;
        private DataTable _sys_ai;

        public SysAITableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.SNEAITableScreen;

            _sys_ai = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("sys_ai"));
            // Sorting by hrdwr_id fixes the row order that callback row indexes and the jump key
            // refer to.
            _sys_ai.DefaultView.Sort = "hrdwr_id";

            SetupTableDataGrid();
            Update();
        }

        // Update is called after the individual item is modified.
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

            if (!HMIForm.TableDataGrid.Editing)
                ShowFunctionKey1(false);

            // Decode/RAW toggle
            if (_sys_ai != null && _sys_ai.Rows.Count > 0)
            {
                // F3 is labelled with common text 30 and appears only when the table has rows.
                SetFunctionKeyText(Keys.F3, ScreenID.Common, 30);
                ShowFunctionKey3(true);
            }
        }

        public bool Decode
        {
            get { return _decode; }
            // Invalidate repaints the grid, so the id column runs GetHrdwrId again with the new
            // setting.
            set { _decode = value; HMIForm.TableDataGrid.Invalidate(); }
        }

        public override bool ProcessKey(Keys key)
        {
            bool found = false;
            int opt;

            switch (key)
            {
                case Keys.Delete:
                case Keys.Decimal:  // Jump 
                    // The jump works only in table view. In other views the key is passed to the
                    // base handler.
                    if (HMIForm.TableDataGrid.ViewMode != HMIDataGrid.DataViewMode.Table)
                        break;

                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        try
                        {
                            // _numkeyin holds the digits typed before the key. With 10 rows and
                            // the selection at row 3, an entry of 5 moves to row 8, while 8 gives
                            // 11, which is more than 10, so the selection wraps to row 0. An entry
                            // that does not parse throws and is caught, leaving the position and
                            // the typed digits as they were. The key still counts as handled.
                            opt = int.Parse(_numkeyin);
                            if ((HMIForm.TableDataGrid.CurrentTableRowIndex + opt) > HMIForm.TableDataGrid.DataTable.Rows.Count)
                                HMIForm.TableDataGrid.CurrentTableRowIndex = 0; // Wrap
                            else
                                HMIForm.TableDataGrid.CurrentTableRowIndex += opt;
                            // The typed digits are cleared only after a successful move, then the
                            // grid is redrawn.
                            _numkeyin = string.Empty;
                            HMIForm.TableDataGrid.Refresh();
                        }
                        catch
                        {
                        }

                        found = true;
                    }
                    break;

                case Keys.F3:   // Decode/RAW toggle
                    Decode = !Decode;
                    found = true;
                    break;
            }

            if (!found)
                found = base.ProcessKey(key);

            return found;
        }

        private void SetupTableDataGrid()
        {
            List<ColumnStyle> viewColumnStyles = new List<ColumnStyle>();
            int scalingFactor = HMIForm._lcdScalingFactor;

            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 2), "", "hrdwr_id", 120 * scalingFactor, HMIEditType.NotEditable, true, GetHrdwrId));

            List<string> used = new List<string>();
            used.Add("scanenable");
            // The list passed with the status column names scanenable, the other column GetStatus
            // reads.
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 4), "", "status", 40 * scalingFactor, HMIEditType.NotEditable, true, GetStatus, used));

            // Raw values use the "D" format, and fracfs_value uses "F4" for four decimals.
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 5), "", "rawvalue", 50 * scalingFactor, "D", HMIEditType.NotEditable, true));

            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 6), "", "fracfs_value", 40 * scalingFactor, "F4", HMIEditType.NotEditable, true));

            if (_sys_ai.Columns.Contains("timestamp"))
                viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, 87), HMIForm.HMIText.GetScreenText(ScreenID.Common, 87), "timestamp", 50 * scalingFactor, HMIEditType.NotEditable, true, GetTime));

            HMIForm.TableDataGrid.ColumnStyles = viewColumnStyles;
            HMIForm.TableDataGrid.DataTable = _sys_ai;

            ShowTable(true);
        }

        protected override void Release()
        {
            if (_sys_ai != null)
            {
                _sys_ai.Dispose();
                _sys_ai = null;
            }

            base.Release();
        }

        private string GetTime(int rowIndex, int colIndex)
        {
            string text = "";
            DataRow row = _sys_ai.DefaultView[rowIndex].Row;

            // A null timestamp gives an empty cell.
            if ((_sys_ai != null) && (rowIndex >= 0) && (row != null) && (_sys_ai.DefaultView.Count > rowIndex) 
                && (!row.IsNull("timestamp")))
                text = HMIForm.GetDisplayTime((DateTime)row["timestamp"]);

            return text;
        }

        private string GetStatus(int rowIndex, int colIndex)
        {
            string text = "";
            DataRow row = _sys_ai.DefaultView[rowIndex].Row;

            if ((_sys_ai != null) && (rowIndex >= 0) && (row != null) && (_sys_ai.Rows.Count > rowIndex))
            {
                // A "*" prefix marks rows whose scanenable is null or false. The status text is
                // common text 60 minus status, so status 2 selects text 58. A null status gives an
                // empty cell.
                string prefix = "*";

                if (!row.IsNull("scanenable") && ((bool)row["scanenable"] == true))
                    prefix = "";

                if (!row.IsNull("status"))
                    text = prefix + HMIForm.HMIText.GetScreenText(ScreenID.Common, 60 - (int)row["status"]);
            }

            return text;
        }

        private string GetHrdwrId(int rowIndex, int colIndex)
        {
            string text = "";
            DataRow row = _sys_ai.DefaultView[rowIndex].Row;

            if ((_sys_ai != null) && (rowIndex >= 0) && (_sys_ai.Rows.Count > rowIndex) && (row != null))
            {
                // The decoded form comes from the form's DecodeHrdwrID and needs hrdwr_id to hold
                // a string, since the value is cast.
                text = row["hrdwr_id"].ToString();

                if (_decode)
                    text = HMIForm.DecodeHrdwrID((string)row["hrdwr_id"]);
            }

            return text;
        }

    }
}
