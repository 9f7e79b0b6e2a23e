/*
 * Shows the remote_service table as a read-only grid with analyzer id, name, an optional IP
 * address and the open state. The table is loaded once in the constructor and disposed in Release.
 * Key handling and layout come from TableScreenBase, with the F1 key hidden.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    internal class RemoteServiceTableScreen : TableScreenBase
    {
        private DataTable _remote_service;

        public RemoteServiceTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Selection events raised while the grid is bound and laid out are ignored, so
            // UpdateFunctionKeys does not run before construction finishes; the flag is cleared
            // after the first Update.
            _ignoreSelectionChange = true;

            _screenID = ScreenID.RemoteServiceTableScreen;

            _remote_service = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("remote_service"));

            SetupTableDataGrid();

            Update();

            _ignoreSelectionChange = false;
        }

        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);
            
            base.Update();
        }

        protected override void  UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();

            ShowFunctionKey1(false);
        }

        public override bool ProcessKey(Keys key)
        {
            bool handled = false;

            if (handled == false)
            {
                handled = base.ProcessKey(key);
            }

            return handled;
        }

        private void SetupTableDataGrid()
        {
            List<ColumnStyle> colStyles = new List<ColumnStyle>();
            // Column widths are multiplied by the LCD scaling factor, so with a factor of 2 the
            // name column is 200 wide.
            int scale = HMIForm._lcdScalingFactor;

            colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 5),
                "", "anlz_id", 30 * scale, HMIEditType.NotEditable, true));
            colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 2),
                "", "name", 100 * scale, HMIEditType.NotEditable, true));

            // The IP address column is added only when the loaded table has one, so a table
            // without pb_ipaddress gets three columns instead of four.
            if (_remote_service.Columns.Contains("pb_ipaddress"))
            {
                colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 6),
                    "", "pb_ipaddress", 100 * scale, HMIEditType.NotEditable, true));
            }

            colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 4),
                "", "isopen", 40 * scale, HMIEditType.NotEditable, true));

            HMIForm.TableDataGrid.ColumnStyles = colStyles;
            HMIForm.TableDataGrid.DataTable = _remote_service;
            ShowTable(true);
        }

        protected override void Release()
        {
            // The null check and reset keep a second Release from disposing the table twice.
            if (_remote_service != null)
            {
                _remote_service.Dispose();
                _remote_service = null;
            }
            base.Release();
        }
    }
}
