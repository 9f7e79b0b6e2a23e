/*
 * Shows the system digital input table in the HMI grid, sorted by hardware id, with status, value
 * and, when present, timestamp columns. Callbacks read the view row at each grid index to draw the
 * hardware id, status and time. F3 toggles between raw and decoded hardware ids by flipping
 * Decode, which repaints the grid. Delete or the keypad decimal key moves forward by the number
 * typed earlier into _numkeyin, wrapping to the first row when the jump would pass the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;


namespace Siemens.Analyzer.GC.HMI
{
    internal class SysDITableScreen : TableScreenBase
    {
        #region Private Fields
        /// <summary>
        /// When true, GetHrdwrId shows ids through DecodeHrdwrID; only the Decode setter changes
        /// it.
        /// </summary>
        private bool _decode;
        /// <summary>
        /// Active sys_di table whose default view is sorted by hrdwr_id; Release disposes it and
        /// sets it to null.
        /// </summary>
        private DataTable _sys_di;
        #endregion

        #region Constructor
        public SysDITableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.SNEDITableScreen;

            _sys_di = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("sys_di"));
            // The sort is set before the grid is set up, so callback row indexes follow hardware
            // id order.
            _sys_di.DefaultView.Sort = "hrdwr_id";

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
        #endregion

        #region Protected Methods
        protected override void UpdateFunctionKeys()
        {
           base.UpdateFunctionKeys();


            // F1 is hidden outside editing, and F3 is labelled and shown once the table has rows.
            if (!HMIForm.TableDataGrid.Editing)
            {
                ShowFunctionKey1(false);
            }

            if (_sys_di != null && _sys_di.Rows.Count > 0)
            {
                SetFunctionKeyText(Keys.F3, ScreenID.Common, 30);
                ShowFunctionKey3(true);
            }
        }
        #endregion

        #region PublicProperties

        public bool Decode
        {
            get { return _decode; }
            // Invalidate makes the grid redraw, which runs GetHrdwrId again with the new flag.
            set { _decode = value; HMIForm.TableDataGrid.Invalidate(); }
        }
        #endregion

        #region Public Methods
       
        public override bool ProcessKey(Keys key)
        {
            bool foundKey = false;

            switch (key)
            {
                case Keys.F3:
                    Decode = !Decode;
                    foundKey = true;
                    break;

                case Keys.Delete:
                case Keys.Decimal:
                    // Only in table view and outside editing, the typed number is added to the
                    // current row, e.g. row 3 plus 5 with 10 rows gives row 8, while 3 plus 9
                    // exceeds 10 and wraps to row 0. An empty or non-numeric entry makes int.Parse
                    // throw, and the catch leaves _numkeyin as typed while the key still counts as
                    // handled.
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

            List<string> scaleparams = new List<string>();
            scaleparams.Add("scanenable");
            // The status style gets GetStatus and a list holding scanenable, the column GetStatus
            // also reads.
            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 4),
                "", "status", 40 * lcdScalingFactor,
                HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetStatus), scaleparams));

            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 5),
                "", "value", 40 * lcdScalingFactor,
                HMIEditType.NotEditable, true));

            // The timestamp column is added only when the loaded table has one.
            if (_sys_di.Columns.Contains("timestamp"))
            {
                styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, 87),
                    HMIForm.HMIText.GetScreenText(ScreenID.Common, 87),
                    "timestamp", 50 * lcdScalingFactor,
                    HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetTime)));
            }

            HMIForm.TableDataGrid.ColumnStyles = styles;
            HMIForm.TableDataGrid.DataTable = _sys_di;

            ShowTable(true);
        }

        protected override void Release()
        {
            if (_sys_di != null) { _sys_di.Dispose(); _sys_di = null; }

            base.Release();
        }

        /// <summary>
        /// Formats the row's timestamp with GetDisplayTime, and gives an empty cell for a null
        /// timestamp or an index outside the view.
        /// </summary>
        private string GetTime(int rowIndex, int colIndex)
        {
            string timestamp = "";

            if (_sys_di != null && rowIndex >= 0 && _sys_di.DefaultView.Count > rowIndex)
            {
                DataRow row = _sys_di.DefaultView[rowIndex].Row;
                if (!row.IsNull("timestamp"))
                {
                    timestamp = HMIForm.GetDisplayTime((DateTime)row["timestamp"]);
                }
            }
            return timestamp;
        }

        /// <summary>
        /// The status text is common screen text number 60 minus the status value, e.g. status 1
        /// gives text 59. A "*" prefix marks rows whose scanenable is null or false, and a null
        /// status gives an empty cell.
        /// </summary>
        private string GetStatus(int rowIndex, int colIndex)
        {
            string status = "";

            if (_sys_di != null && rowIndex >= 0 && _sys_di.Rows.Count > rowIndex)
            {
                DataRow row = _sys_di.DefaultView[rowIndex].Row;
                string enabled = "*";
                if (!row.IsNull("scanenable") && (bool)row["scanenable"])
                {
                      enabled = "";
                }

                if (!row.IsNull("status"))
                {
                    status = enabled + HMIForm.HMIText.GetScreenText(ScreenID.Common, 60 - (int)row["status"]);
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

            if (_sys_di != null && rowIndex >= 0 && _sys_di.Rows.Count > rowIndex)
            {
                DataRow row = _sys_di.DefaultView[rowIndex].Row;
                hrdwrId = row["hrdwr_id"].ToString();
                if (_decode)
                    hrdwrId = HMIForm.DecodeHrdwrID((string)row["hrdwr_id"]);
            }
            return hrdwrId;
        }



        #endregion
    }
}
