/*
 * Shows the analyzer's serial_settings rows as a read-only grid sorted by port number. The grid
 * has three columns, whose headings are this screen's texts 11 to 13. The constructor loads the
 * table, sets the grid's column styles and then its data, and shows the screen through Update.
 * Release disposes the table before the base class releases the rest.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Lists the analyzer's serial ports (serial_settings); the system I/O menu reaches it.
    /// </summary>
    internal class SerialSettingsTableScreen : TableScreenBase
    {
        private DataTable _serial_settings;

        public SerialSettingsTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.SerialSettingsTableScreen;
            _serial_settings = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("serial_settings"));
            _serial_settings.DefaultView.Sort = "portnum";

            // Widths are multiplied by the LCD scaling factor: with a factor of 2, the columns are
            // 60, 240 and 120 wide.
            int f = HMIForm._lcdScalingFactor;
            List<ColumnStyle> columnStyles = new List<ColumnStyle>();
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11), HMIForm.HMIText.GetScreenText(_screenID, 11), "portnum", 30 * f, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12), HMIForm.HMIText.GetScreenText(_screenID, 12), "configuration", 120 * f, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 13), HMIForm.HMIText.GetScreenText(_screenID, 13), "default_use", 60 * f, HMIEditType.NotEditable, true));
            HMIForm.TableDataGrid.ColumnStyles = columnStyles;
            HMIForm.TableDataGrid.DataTable = _serial_settings;
            // Update runs only once the grid has both its columns and its data.
            ShowTable(true);
            Update();
        }

        public override void Update()
        {
            // Every text is hidden first, so only top text 1 stays visible.
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);
            base.Update();
        }

        protected override void Release()
        {
            // Setting the field to null after disposal makes a second Release skip the table.
            if (_serial_settings != null)
            {
                _serial_settings.Dispose();
                _serial_settings = null;
            }
            base.Release();
        }
    }
}
