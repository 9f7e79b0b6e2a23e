/*
 * Shows every row of the sne_ctrl table as a read-only grid sorted by sne_name. Two extra string
 * columns, configstr and simulstr, are added to the loaded table and filled for each row from
 * sne_config and simulation before the table is bound to the form's shared grid. Function keys
 * follow the grid's view mode: table view offers Details on F7, and the single-row details view
 * offers a confirmed reset on F6, which sends a command through HMIForm.ExecuteSQL. The Bus and
 * Status cells get their text from delegates that look rows up by position in the sorted
 * DefaultView. Release disposes the table and sets the field to null, and both delegates return
 * empty text when it is null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    class SNECtlTableScreen : TableScreenBase
    {
        /// <summary>
        /// Loaded table plus the two computed columns; shared by the grid binding, the cell
        /// delegates and the F6 handler.
        /// </summary>
        private DataTable _sne_ctrl = null;

        //--------------------------------------------------------------

        public SNECtlTableScreen (LocalHMIForm frmHMI) : base(frmHMI)
        {
            _screenID = ScreenID.SNECtlTableScreen;

            _sne_ctrl = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("sne_ctrl"));
            
            // These columns exist only in memory; SetupTableDataGrid writes them, so they must be
            // added before it runs or the writes would fail on a missing column.
            DataColumn newColumn = new DataColumn("configstr", Type.GetType("System.String"));
            _sne_ctrl.Columns.Add(newColumn);

            DataColumn newColumn2 = new DataColumn("simulstr", Type.GetType("System.String"));
            _sne_ctrl.Columns.Add(newColumn2);

            // The cell delegates index DefaultView, so a grid row index is read as a position in
            // sne_name order.
            _sne_ctrl.DefaultView.Sort = "sne_name";

            SetupTableDataGrid();

            Update();
        }

        //--------------------------------------------

        public override void Update ()
        {
            // Hides every header text and then shows only top text 1, set to screen text 1.
            ShowAllTexts(false);

            SetTopText1(1);
            ShowTopText1(true);

            base.Update();
        }

        //--------------------------------------------

        protected override void UpdateFunctionKeys ()
        {
            base.UpdateFunctionKeys();

            // F1 is hidden unless the grid is in editing mode.
            if (!(HMIForm.TableDataGrid.Editing))
            {
                ShowFunctionKey1(false);
            }

            // With no rows, neither F6 nor F7 is changed here.
            if (_sne_ctrl != null && _sne_ctrl.Rows.Count > 0)
            {
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);		//	"Details"
                    ShowFunctionKey7(true);
                    ShowFunctionKey6(false);
                }
                else
                {
                    SetFunctionKeyText(Keys.F6, 31);		// "Reset SNE"
                    ShowFunctionKey6(true);
                    ShowFunctionKey7(false);
                }
            }
        }

        public override bool ProcessKey(Keys key)
        {
            string sqlCmd = string.Empty;
            bool keyProcessed = false;
            DataRow updateRow;

            switch (key)
            {
                case Keys.F6:   // Reset SNE 
                    updateRow = HMIForm.TableDataGrid.CurrentDataRow;
                    // Reset needs the details view, a current row and a non-null id; otherwise,
                    // and also on Cancel, the key falls through to the base class.
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails && updateRow != null && !updateRow.IsNull("id"))
                    {
                        HMIForm._messageBox.Text = HMIForm.HMIText.GetScreenText(ScreenID.HiddenMenuScreen, 20); //Do you want to reset?
                        HMIForm._messageBox.Buttons = HMIMessageBox.HMIMessageBoxButtons.OKCancel;
                        if (HMIForm._messageBox.DoModal() == DialogResult.OK)
                        {
                            // The id is appended as is; id 3 gives "send 'write_reset' to
                            // sneconnection where id=3".
                            sqlCmd = "send 'write_reset' to sneconnection where id=" + updateRow["id"];
                            HMIForm.ExecuteSQL(sqlCmd);

                            keyProcessed = true;
                        }
                    }
                    
                    break;
            }

            // Any key not consumed above, F6 included when it did nothing, goes to the base
            // handling.
            if (!keyProcessed)
            {
                keyProcessed = base.ProcessKey(key);
            }
            return keyProcessed;
        }

        //--------------------------------------------

        private void SetupTableDataGrid()
        {
            List<ColumnStyle> colStyles = new List<ColumnStyle>();

            // Every column width is scaled by the LCD factor; with factor 2, sne_name gets 50.
            int factor = HMIForm._lcdScalingFactor;

            colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11), HMIForm.HMIText.GetScreenText(_screenID, 11), "sne_name", 25 * factor, HMIEditType.NotEditable, true));//SNE
            // The Bus column has a blank short header, and its cell text comes from GetBusMaster;
            // Status uses GetStatus the same way.
            colStyles.Add(new ColumnStyle(" ", HMIForm.HMIText.GetScreenText(_screenID, 12), "bus_master", 10 * factor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetBusMaster)));//Bus
            colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 13), HMIForm.HMIText.GetScreenText(_screenID, 13), "serial_number", 40 * factor, HMIEditType.NotEditable, true));//Serial number
            colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 14), HMIForm.HMIText.GetScreenText(_screenID, 14), "sne_version", 40 * factor, HMIEditType.NotEditable, true));//SNE version
            colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 15), HMIForm.HMIText.GetScreenText(_screenID, 15), "os_version", 40 * factor, HMIEditType.NotEditable, true));//OS Version
            colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 16), HMIForm.HMIText.GetScreenText(_screenID, 16), "sne_type", 25 * factor, HMIEditType.NotEditable, true));//SNE type
            colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 17), HMIForm.HMIText.GetScreenText(_screenID, 17), "status", 40 * factor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetStatus)));//Status
            colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 18), HMIForm.HMIText.GetScreenText(_screenID, 18), "configstr", 90 * factor, HMIEditType.NotEditable, true));//Configuration
            colStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 19), "boot_cnt", 40 * factor, HMIEditType.NotEditable, true));//Boot count
            colStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 20), "boot_date", 100 * factor, HMIEditType.NotEditable, true));//Boot Date
            colStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 23), "load_option", 50 * factor, HMIEditType.NotEditable, true));//Load option
            colStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 24), "load_status", 50 * factor, HMIEditType.NotEditable, true));//Load status
            colStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 25), "sim_method", 50 * factor, HMIEditType.NotEditable, true));//Simulate method
            colStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 26), "simulstr", 50 * factor, HMIEditType.NotEditable, true));//Simulation

            // Computes the derived strings once per loaded row, so they reflect sne_config and
            // simulation as they were at this point.
            foreach (DataRow drow in _sne_ctrl.Rows)
            {
                drow["configstr"] = GetConfig(drow);
                drow["simulstr"] = GetSimulation(drow);
            } 
            HMIForm.TableDataGrid.TableViewTextLines = 3;
            HMIForm.TableDataGrid.ColumnStyles = colStyles;
            HMIForm.TableDataGrid.DataTable = _sne_ctrl;
            // The details view shows Field and Value columns, 100 and 120 times the scaling factor
            // wide.
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * factor, "Value", 120 * factor);
            ShowTable(true);
        }

        //--------------------------------------------
        protected override void Release()
        {
            // Setting the field to null makes the null checks in GetStatus and GetBusMaster return
            // empty text after release.
            if (_sne_ctrl != null)
            {
                _sne_ctrl.Dispose();
				_sne_ctrl = null;
            }
            base.Release();
        }

        //--------------------------------------------
        private string GetConfig(DataRow row)
        {
            string config = "";
            if (!row.IsNull("sne_config"))
            {
                // sne_config packs four bytes, lowest first: flags, CPU, RAM, then hardware. For
                // 0x21406401 this gives flags 0x01, CPU 0x64 (100), RAM 0x40 (64) and hardware
                // 0x21, which splits into hwRev 2 and fpgaRev 1. The cast requires the column
                // value to be a boxed int.
                int x = (int)row["sne_config"];
                int flags = (x & 0xFF);
                x /= 256;
                int cpu = (x & 0xFF);
                x /= 256;
                int ram = (x & 0xFF);
                x /= 256;
                int hw = x;
                int hwRev = ((hw & 0xF0) >> 4);
                int fpgaRev = (hw & 0x0F);
                // With a zero upper nibble, the lower nibble is shown as the hardware revision, so
                // hardware 0x03 gives "Rev 3.0".
                if (hwRev == 0)
                {
                    hwRev = fpgaRev;
                    fpgaRev = 0;
                }
                // sne_type is read through its string form, so a non-numeric value throws a
                // FormatException here.
                if (int.Parse(row["sne_type"].ToString()) == (int)SNEType.SSSIConnectionServer)
                {
                    config = "Rev " + hwRev + "." + fpgaRev;
                    // Bus 0 uses two flag bits and bus 1 uses one. Flags 0x30 give SSSI, 0x00
                    // gives Internal I2C, and only one of the two bits, such as 0x10, gives "?".
                    // For bus 1, bit 0x08 alone chooses SSSI.
                    int bus0flags = (flags & 0x30);
                    int bus1flags = (flags & 0x08);
                    if (bus0flags == 0)
                    {
                        config += " Bus 0: Internal I2C ";
                    }
                    else if (bus0flags == 0x30)
                    {
                        config += " Bus 0: SSSI ";
                    }
                    else
                    {
                        config += " Bus 0: ?";
                    }

                    if (bus1flags == 0)
                    {
                        config += " Bus 1: Internal I2C ";
                    }
                    else
                    {
                        config += " Bus 1: SSSI";
                    }
                }
                else
                {
                    // For a non-server type, the earlier example renders as "Rev 2.1 RAM 64MB CPU
                    // 100Mhz".
                    config = "Rev " + hwRev + "." + fpgaRev + " RAM " + ram + "MB CPU " + cpu + "Mhz";
                }
            }
            return config;
        }
        //--------------------------------------------
        private string GetSimulation(DataRow row)
        {
            string simulation = "";
            if (!row.IsNull("simulation"))
            {
                simulation = row["simulation"].ToString();
            }
            return simulation;
        }

        //--------------------------------------------
        private string GetType(int rowIndex, int colIndex)
        {
            // Maps type n to the nth entry of comma-separated screen text 3; with text "A,B,C",
            // type 2 gives "B". A type of 0 or past the list keeps the whole unsplit text.
            DataRow row = _sne_ctrl.DefaultView[rowIndex].Row;
            string typeStr = "";

            if (!row.IsNull("type"))
            {
                typeStr = HMIForm.HMIText.GetScreenText(_screenID, 3);		
                string[] typeArray = typeStr.Split(',');
                if ((int)row["type"] > 0 && (int)row["type"] <= typeArray.Length)
                {
                    typeStr = typeArray[(int)row["type"] - 1];
                }
            }
            return typeStr;
        }
        //--------------------------------------------
        private string GetStatus(int rowIndex, int colIndex)
        {
            string statusStr = "";

            // A negative index or one past the row count yields empty text instead of an
            // exception.
            if (_sne_ctrl != null && rowIndex >= 0 && _sne_ctrl.Rows.Count > rowIndex)
            {
                DataRow row = _sne_ctrl.DefaultView[rowIndex].Row;

                if (!row.IsNull("status"))
                {
                    // Status selects a common text by counting down from 60; status 2 reads common
                    // text 58.
                    statusStr = HMIForm.HMIText.GetScreenText(ScreenID.Common, 60 - (int)row["status"]);
                }
            }
            return statusStr;
        }
        //--------------------------------------------
        private string GetBusMaster(int rowIndex, int colIndex)
        {
            string masterStr = "";

            if (_sne_ctrl != null && rowIndex >= 0 && _sne_ctrl.Rows.Count > rowIndex)
            {
                DataRow row = _sne_ctrl.DefaultView[rowIndex].Row;
                if (!row.IsNull("bus_master"))
                {
                    // Only the string "1" gives M; any other non-null value gives S, and null
                    // gives empty text.
                    if (row["bus_master"].ToString() == "1")
                    {
                        masterStr = "M";
                    }
                    else
                    {
                        masterStr = "S";
                    }
                }
            }
            return masterStr;
        }
    }
}
