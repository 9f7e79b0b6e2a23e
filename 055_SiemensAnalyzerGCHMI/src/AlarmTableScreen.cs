/*
 * Lists every row of alarm_log in a grid, with the view sorted by post_time newest first. Two
 * columns are computed by callbacks that read the row at the grid's index through that sorted
 * view: alarm code to text, and post time to display time. Help for the selected row combines the
 * alarm's help and action texts. Release disposes the table, so the screen must not be updated
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Lists the analyzer's alarms (alarm_log), newest first: application, stream, code with its
    /// text, type, post time and count. The monitor, maintenance and configure menus reach it.
    /// </summary>
    internal class AlarmTableScreen : TableScreenBase
    {
        /// <summary>
        /// Holds all alarm rows; the grid binds to it, and the callbacks and the function keys use
        /// its DefaultView.
        /// </summary>
        private DataTable _alarm_log;

        public AlarmTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.AlarmTableScreen;
            _alarm_log = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("alarm_log"));
            // The callbacks index DefaultView, so rowIndex counts in this order: rowIndex 0 is the
            // alarm with the latest post_time.
            _alarm_log.DefaultView.Sort = "post_time DESC";
            SetupTableDataGrid();
            Update();
        }

        public override void Update()
        {
            // Hides every text line and then shows only top text 1, set to screen text 1.
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            // The up/down keys and F7 appear only outside editing and when at least one alarm
            // exists; F7 shows only in table view mode.
            if (!HMIForm.TableDataGrid.Editing && _alarm_log.DefaultView.Count > 0)
            {
                ShowUpDownFunctionKeys();
                SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                ShowFunctionKey7(HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table);
            }
        }

        private void SetupTableDataGrid()
        {
            // Column widths scale with the LCD factor; with factor 2 the alarm text column is 80 *
            // 2 = 160.
            int f = HMIForm._lcdScalingFactor;
            List<ColumnStyle> columnStyles = new List<ColumnStyle>();
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11), HMIForm.HMIText.GetScreenText(_screenID, 11), "appcontext", 15 * f, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12), HMIForm.HMIText.GetScreenText(_screenID, 12), "streamcontext", 15 * f, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 13), HMIForm.HMIText.GetScreenText(_screenID, 13), "alarm_code", 20 * f, HMIEditType.NotEditable, true));
            // The alarm_code column is bound a second time here, and GetAlarmText replaces the
            // number with its text.
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 14), HMIForm.HMIText.GetScreenText(_screenID, 14), "alarm_code", 80 * f, HMIEditType.NotEditable, true, GetAlarmText));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 15), HMIForm.HMIText.GetScreenText(_screenID, 15), "alarm_type", 12 * f, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 16), HMIForm.HMIText.GetScreenText(_screenID, 16), "post_time", 58 * f, HMIEditType.NotEditable, true, GetPostTime));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 17), HMIForm.HMIText.GetScreenText(_screenID, 17), "alarmcount", 15 * f, HMIEditType.NotEditable, true));
            HMIForm.TableDataGrid.ColumnStyles = columnStyles;
            HMIForm.TableDataGrid.DataTable = _alarm_log;
            ShowTable(true);
        }

        private string GetAlarmText(int rowIndex, int colIndex)
        {
            DataRow row = _alarm_log.DefaultView[rowIndex].Row;
            // A null code shows as empty text instead of being looked up.
            return row.IsNull("alarm_code") ? "" : HMIForm.GetAlarmText(Convert.ToInt32(row["alarm_code"]));
        }

        private string GetPostTime(int rowIndex, int colIndex)
        {
            DataRow row = _alarm_log.DefaultView[rowIndex].Row;
            // The cast expects post_time to hold a DateTime; null shows as empty.
            return row.IsNull("post_time") ? "" : HMIForm.GetDisplayTime((DateTime)row["post_time"]);
        }

        public override string GetHelp(string name)
        {
            DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
            if (row != null && !row.IsNull("alarm_code"))
            {
                int code = Convert.ToInt32(row["alarm_code"]);
                // The help text and the action text are separated by a blank line.
                return HMIForm.AlarmHelp.GetAlarmHelp(code) + "\r\n\r\n" + HMIForm.AlarmHelp.GetAlarmAction(code);
            }
            // Without a current row or with a null code, the base screen's help is used.
            return base.GetHelp(name);
        }

        protected override void Release()
        {
            // The null check and the reset to null keep a second Release from disposing the table
            // twice.
            if (_alarm_log != null)
            {
                _alarm_log.Dispose();
                _alarm_log = null;
            }
            base.Release();
        }
    }
}
