/*
 * Lists the sne_module rows in a read-only grid, ordered by hrdwr_id. Name, serial number and
 * revision are shown as stored, while the status and hrdwr_id cells come from delegates. Status is
 * mapped to a common text, and hrdwr_id is shown raw or passed through HMIForm.DecodeHrdwrID
 * depending on the Decode flag. F3 flips that flag, and the flag's setter invalidates the grid so
 * the hrdwr_id cells are redrawn in the new form. Release disposes the module table.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// TableScreen to show the SNE hardware modules
    /// </summary>
    class SNEHardwareTableScreen : TableScreenBase
    {
        #region Local Attributes
        /// <summary>
        /// Backing field of Decode; it starts false, so hrdwr_id is first shown raw.
        /// </summary>
        private bool _decode;
        /// <summary>
        /// Active table bound to the grid; both cell delegates index its Rows collection directly,
        /// not its default view.
        /// </summary>
        private DataTable _sne_module;
        #endregion
        #region Public Interface
        public SNEHardwareTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.SNEHardwareTableScreen;
            string sqlStatement = "select hrdwr_id, name, status, serial_number, revision, type from sne_module order by hrdwr_id";
            _sne_module = LocalHMIForm._dbConnection.CreateActiveTable(sqlStatement);
            SetupTableDataGrid();
            Update();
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

            // F1 is hidden outside edit mode, and F3 (common text 30) appears only when at least
            // one module row exists.
            if (!HMIForm.TableDataGrid.Editing)
            {
                ShowFunctionKey1(false);
            }
            if (_sne_module != null && _sne_module.Rows.Count > 0)
            {
                SetFunctionKeyText(Keys.F3, ScreenID.Common, 30);
                ShowFunctionKey3(true);
            }
        }

        public override string GetHelp(string _name)
        {
            string helpText = string.Empty;
            // In row-detail mode, button names such as "_btnF3" are looked up as "_btnF3det";
            // Length > 4 guards the Substring.
            if (_name.Length > 4 && _name.Substring(0, 5) == "_btnF" && HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
            {
                _name = _name + "det"; // special case for the row detail form
            }
            helpText = _frmHMI.HMIHelpText.GetScreenHelp("SNEHardwareTableScreen", _name);
            return helpText;
        }

        public bool Decode
        {
            // Invalidating even when the value is unchanged makes the grid repaint, so its
            // hrdwr_id cells are redrawn under the current setting.
            set
            {
                _decode = value;
                HMIForm.TableDataGrid.Invalidate();
            }
            get { return _decode; }
        }

        public override bool ProcessKey(Keys key)
        {
            bool success = false;
            switch (key)
            {
                case Keys.F3: // Toggle decoding of the hrdwr_id
                    // Toggles whether or not F3 is currently shown, and always reports the key as
                    // handled.
                    Decode = !Decode;
                    success = true;
                    break;
                default:
                    break;
            }
            if (!success)
            {
                success = base.ProcessKey(key);
            }
            return success;
        }
        #endregion

        #region Local Methods
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> columnList = new List<ColumnStyle>();
            // The column texts are looked up by this string key rather than by _screenID.
            string screenID = "SNEHardwareTableScreen";
            int scaleFactor = HMIForm._lcdScalingFactor;

            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(screenID, 2),
                "",
                "name",
                50 * scaleFactor, HMIEditType.NotEditable,
                true));

            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(screenID, 3),
                "",
                "hrdwr_id",
                100 * scaleFactor,
                HMIEditType.NotEditable,
                true, new ColumnStyle.CellTextDelegate(GetHrdwrId)));

            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(screenID, 5),
                "",
                "status",
                40 * scaleFactor,
                HMIEditType.NotEditable,
                true, new ColumnStyle.CellTextDelegate(GetStatus)));

            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(screenID, 6),
                "",
                "serial_number",
                 50 * scaleFactor,
                 HMIEditType.NotEditable,
                 true));

            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(screenID, 7),
                "",
                "revision",
                50 * scaleFactor,
                HMIEditType.NotEditable,
                true));

            HMIForm.TableDataGrid.ColumnStyles = columnList;

            HMIForm.TableDataGrid.DataTable = _sne_module;
            ShowTable(true);
        }

        protected override void Release()
        {
            if (_sne_module != null)
            {
                // No event handler was attached to this table, so disposing and nulling it is all
                // Release needs before base.Release.
                _sne_module.Dispose();
                _sne_module = null;
            }

            base.Release();
        }

        #region TableViewer functions

        private string GetStatus(int rowIndex, int colIndex)
        {
            string statusText = "";

            // rowIndex is treated as a position in table row order, which follows the query's
            // hrdwr_id order. An index outside the table or a released table gives an empty
            // string.
            if (_sne_module != null && rowIndex >= 0 && _sne_module.Rows.Count > rowIndex)
            {
                DataRow dataRow = _sne_module.Rows[rowIndex];

                if (!dataRow.IsNull("status"))
                {
                    // Status values map to common texts counted down from 60: status 0 gives text
                    // 60 and status 2 gives text 58. The (int) cast requires an Int32 in the
                    // column.
                    statusText = HMIForm.HMIText.GetScreenText(ScreenID.Common, 60 - (int)dataRow["status"]);
                }
            }
            return statusText;
        }

        private string GetHrdwrId(int rowIndex, int colIndex)
        {
            string hrdwrIdText = "";

            if (_sne_module != null && rowIndex >= 0 && _sne_module.Rows.Count > rowIndex)
            {
                DataRow dataRow = _sne_module.Rows[rowIndex];
                
                // In decode mode hrdwr_id must be a non-null string, because the (string) cast
                // throws on DBNull. The raw branch uses ToString, which shows a null as an empty
                // string.
                if(Decode)
                {
                    hrdwrIdText = HMIForm.DecodeHrdwrID((string)dataRow["hrdwr_id"]);
                }
                else
                {
                    hrdwrIdText = dataRow["hrdwr_id"].ToString();
                }
            }
            return hrdwrIdText;
        }

        #endregion
        #endregion
    }
}
