/*
 * Shows the system digital output table in the HMI grid, sorted by hardware id, and lets the
 * operator toggle an output. Callbacks draw the hardware id, status and time. F3 switches ids
 * between raw and decoded form, and Delete or the keypad decimal key jumps rows by the typed
 * count. F6 inverts the selected row's value in the local table, then sends a setvaldevd command
 * for that hardware id through ExecuteSQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;


namespace Siemens.Analyzer.GC.HMI
{
    internal class SysDOTableScreen : TableScreenBase
    {
        #region Private Fields
        /// <summary>
        /// When true, GetHrdwrId shows ids through DecodeHrdwrID; only the Decode setter changes
        /// it.
        /// </summary>
        private bool _decode;
        /// <summary>
        /// Active sys_do table whose default view is sorted by hrdwr_id; Release disposes it and
        /// sets it to null.
        /// </summary>
        private DataTable _sys_do;
        #endregion

        #region Constructor
        public SysDOTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.SNEDOTableScreen;

            _sys_do = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("sys_do"));
            _sys_do.DefaultView.Sort = "hrdwr_id";

            SetupTableDataGrid();
            Update();
        }
        #endregion

        #region Event Handlers
        #endregion

        #region Public Methods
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


            // F1 is hidden outside editing; F3 (decode) and F6 (toggle) are labelled and shown
            // only when the table has rows.
            if (!HMIForm.TableDataGrid.Editing)
            {
                ShowFunctionKey1(false);
            }

            if (_sys_do != null && _sys_do.Rows.Count > 0)
            {
                SetFunctionKeyText(Keys.F3, ScreenID.Common, 30);
                SetFunctionKeyText(Keys.F6, ScreenID.Common, (int)Common.Edit); //SNE procedure
                ShowFunctionKey3(true);
                ShowFunctionKey6(true);
            }
        }

        public bool Decode
        {
            get { return _decode; }
            // Invalidate makes the grid redraw, so GetHrdwrId runs again with the new flag.
            set { _decode = value; HMIForm.TableDataGrid.Invalidate(); }
        }

        public override bool ProcessKey(Keys key)
        {
            bool foundKey = false;
            DataRow row;

            switch (key)
            {
                case Keys.F3:
                    // Here the decode toggle is ignored while editing, so F3 then passes to the
                    // base handler.
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        Decode = !Decode;
                        foundKey = true;
                    }
                    break;

                case Keys.F6: //SNE procedure test button

                    // The value is inverted in the local row first, with a null value counting as
                    // false so that it becomes true; the command that follows names the row only
                    // by hrdwr_id.
                    row = HMIForm.TableDataGrid.CurrentDataRow;

                    bool val = false;

                    if (!row.IsNull("value"))
                    {
                        val = (bool)row["value"];
                    }

                    row["value"] = !val;

                    // Single quotes in the hardware id are doubled so the id stays one quoted
                    // literal in the command text, e.g. a'b becomes 'a''b'.
                    string strSQL = "send 'setvaldevd' to sys_do where hrdwr_id='" + row["hrdwr_id"].ToString().Replace("'", "''") + "'";

                    HMIForm.ExecuteSQL(strSQL);

                    UpdateFunctionKeys();
                    foundKey = true;
                    break;


                case Keys.Delete:
                case Keys.Decimal:
                    // The typed number is added to the current row, e.g. row 2 plus 4 with 10 rows
                    // gives row 6, and a jump past the row count wraps to row 0. Invalid input is
                    // swallowed by the catch and the key still counts as handled.
                    if ((HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table) && !HMIForm.TableDataGrid.Editing)
                    {
                        try
                        {
                            int moveTo = int.Parse(_numkeyin);
                            if (HMIForm.TableDataGrid.CurrentTableRowIndex + moveTo > HMIForm.TableDataGrid.DataTable.Rows.Count)
                                HMIForm.TableDataGrid.CurrentTableRowIndex = 0;
                            else
                                HMIForm.TableDataGrid.CurrentTableRowIndex += moveTo;
                            _numkeyin = string.Empty;
                            HMIForm.TableDataGrid.Refresh();
                        }
                        catch
                        {
                            //ignore invalid inputs or no key in for moving to a row
                        }
                        foundKey = true;
                    }
                    break;
            }

            if (!foundKey)
            {
                foundKey = base.ProcessKey(key);
            }

            return foundKey;
        }
        #endregion

        #region Private Methods
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> styles = new List<ColumnStyle>();

            int lcdScalingFactor = HMIForm._lcdScalingFactor;
            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 2),
                "", "hrdwr_id", 150 * lcdScalingFactor,
                HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetHrdwrId)));

            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 4),
                "", "status", 40 * lcdScalingFactor,
                HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetStatus)));

            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 5),
                "", "value", 40 * lcdScalingFactor,
                HMIEditType.NotEditable, true));

            // The timestamp column is added only when the loaded table has one.
            if (_sys_do.Columns.Contains("timestamp"))
            {
                styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, 87),
                    HMIForm.HMIText.GetScreenText(ScreenID.Common, 87),
                    "timestamp", 50 * lcdScalingFactor,
                    HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetTime)));
            }

            HMIForm.TableDataGrid.ColumnStyles = styles;
            HMIForm.TableDataGrid.DataTable = _sys_do;

            ShowTable(true);
        }

        protected override void Release()
        {
            if (_sys_do != null) { _sys_do.Dispose(); _sys_do = null; }

            base.Release();
        }

        /// <summary>
        /// Formats the row's timestamp with GetDisplayTime, and gives an empty cell for a null
        /// timestamp or an index outside the view.
        /// </summary>
        private string GetTime(int rowIndex, int colIndex)
        {
            string timestamp = "";

            if (_sys_do != null && rowIndex >= 0 && _sys_do.DefaultView.Count > rowIndex)
            {
                DataRow row = _sys_do.DefaultView[rowIndex].Row;
                if (!row.IsNull("timestamp"))
                {
                    timestamp = HMIForm.GetDisplayTime((DateTime)row["timestamp"]);
                }
            }
            return timestamp;
        }

        /// <summary>
        /// The status text is common screen text number 60 minus the status value, e.g. status 0
        /// gives text 60; there is no scan-enable prefix on this screen.
        /// </summary>
        private string GetStatus(int rowIndex, int colIndex)
        {
            string status = "";

            if (_sys_do != null && rowIndex >= 0 && _sys_do.Rows.Count > rowIndex)
            {
                DataRow row = _sys_do.DefaultView[rowIndex].Row;
                if (!row.IsNull("status"))
                {
                    status = HMIForm.HMIText.GetScreenText(ScreenID.Common, 60 - (int)row["status"]);
                }
            }
            return status;
        }

        /// <summary>
        /// Shows the raw hardware id unless _decode is set; DecodeHrdwrID needs the column to hold
        /// a string, because it is cast directly.
        /// </summary>
        private string GetHrdwrId(int rowIndex, int colIndex)
        {
            string hrdwrId = "";

            if (_sys_do != null && rowIndex >= 0 && _sys_do.Rows.Count > rowIndex)
            {
                DataRow row = _sys_do.DefaultView[rowIndex].Row;
                hrdwrId = row["hrdwr_id"].ToString();
                if (_decode)
                    hrdwrId = HMIForm.DecodeHrdwrID((string)row["hrdwr_id"]);
            }
            return hrdwrId;
        }



        #endregion
    }
}
