/*
 * Shows the analyzer's sys_ao rows as a read-only grid sorted by hardware ID. The grid has four
 * columns, whose headings are this screen's texts 11 to 14. The hardware ID column gets its cell
 * text from GetHrdwrId, which decodes the stored value. The other columns show their fields as
 * stored. The constructor loads the table, sets up the grid, then calls Update. Release disposes
 * the table.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Lists the analyzer's system analog outputs (sys_ao); the system I/O menu reaches it.
    /// </summary>
    internal class SysAOTableScreen : TableScreenBase
    {
        private DataTable _sys_ao;

        public SysAOTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Headings and the top text are looked up under SNEAOTableScreen, not under a screen
            // ID named for this class.
            _screenID = ScreenID.SNEAOTableScreen;
            _sys_ao = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("sys_ao"));
            _sys_ao.DefaultView.Sort = "hrdwr_id";

            int f = HMIForm._lcdScalingFactor;
            List<ColumnStyle> columnStyles = new List<ColumnStyle>();
            // The last argument supplies this column's cell text in place of the raw field. Widths
            // are 90, 50, 40 and 40, each times the scaling factor.
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11), HMIForm.HMIText.GetScreenText(_screenID, 11), "hrdwr_id", 90 * f, HMIEditType.NotEditable, true, GetHrdwrId));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12), HMIForm.HMIText.GetScreenText(_screenID, 12), "rawvalue", 50 * f, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 13), HMIForm.HMIText.GetScreenText(_screenID, 13), "status", 40 * f, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 14), HMIForm.HMIText.GetScreenText(_screenID, 14), "chanformat", 40 * f, HMIEditType.NotEditable, true));
            HMIForm.TableDataGrid.ColumnStyles = columnStyles;
            HMIForm.TableDataGrid.DataTable = _sys_ao;
            ShowTable(true);
            Update();
        }

        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);
            base.Update();
        }

        private string GetHrdwrId(int rowIndex, int colIndex)
        {
            // rowIndex counts rows of the default view, which is sorted by hrdwr_id, so index 0 is
            // the row with the lowest ID.
            DataRow row = _sys_ao.DefaultView[rowIndex].Row;
            // A null hrdwr_id gives an empty cell; any other value is decoded from its string
            // form.
            return row.IsNull("hrdwr_id") ? "" : HMIForm.DecodeHrdwrID(row["hrdwr_id"].ToString());
        }

        protected override void Release()
        {
            // The null check and reset make a repeated Release skip disposal.
            if (_sys_ao != null)
            {
                _sys_ao.Dispose();
                _sys_ao = null;
            }
            base.Release();
        }
    }
}
