/*
 * Shows the CAN module list in the HMI table grid, reading either the io_backup table or the
 * can_module table depending on the database version. The constructor fills only one of the two
 * table fields, and every later method tests which field is non-null to know which schema it is
 * working with. F3 either inserts a new module row or edits the current row's serial number, and
 * F4, after an OK/Cancel prompt, marks the current node for execution or blanks its serial. The
 * decimal and Delete keys jump the selection to a typed node number, and Release disposes
 * whichever table was created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace Siemens.Analyzer.GC.HMI
{
    class CANModuleTableScreen : TableScreenBase
    {
        public CANModuleTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // The screen ID keys every GetScreenText lookup below, including column headers and
            // editor labels.
            _screenID = ScreenID.CANModule;
           
            // The threshold picks the schema, so a version of 4.5 reads io_backup and 4.99 or
            // above reads can_module; the field left null is the only record of that choice.
            if (HMIForm.DatabaseVersion < 4.99)   //3.0 database  
            {
                string sqlCommand = "select devicename, deviceaddress, nodenumber, networkname, mymodule, mod_status, initialized, configure, xecute from io_backup order by nodenumber";
                _io_backup = LocalHMIForm._dbConnection.CreateActiveTable(sqlCommand);
            }
            else       //4.99 database
            {
                string sqlCommand = "select node, serial_number, status from can_module order by node";
                _can_module = LocalHMIForm._dbConnection.CreateActiveTable(sqlCommand);
            }

            // The table must exist before SetupTableDataGrid, because that method binds the grid
            // to whichever field is non-null.
            SetupTableDataGrid();

            Update();
        }

        public override void Update()
        {
            // Everything is hidden first so that only top text 1 remains visible.
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            // F1 is hidden outside edit mode.
            if (!HMIForm.TableDataGrid.Editing)
            {
                ShowFunctionKey1(false);
            }
            // For io_backup, F3 and F4 appear even when the table is empty; for can_module they
            // need at least one row.
            if ((_can_module != null && _can_module.Rows.Count > 0) || _io_backup != null)
            {
                if ( !HMIForm.TableDataGrid.Editing)
                {
                    SetFunctionKeyText(Keys.F3, 5);
                    ShowFunctionKey3(true);
                    SetFunctionKeyText(Keys.F4, 6);
                    ShowFunctionKey4(true);
                }
            }
        }

        public override bool ProcessKey(Keys key)
        {
            bool handled = false;
            string sqlCommand = string.Empty;

            switch (key)
            {
                case Keys.F3:
                    // Acts only in table view outside edit mode; otherwise handled stays false and
                    // the key goes to base.ProcessKey.
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !HMIForm.TableDataGrid.Editing)
                    {
                        if (_io_backup != null)
                        {
                            _frmHMI._editBox.SetupTitle("");
                            // Opens a two-field editor for module number and serial number, each
                            // with its own default value and type "STR".
                            _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID, 2), "?", "STR",
                                HMIForm.HMIText.GetScreenText(_screenID, 3), "00?00000??????", "STR", null, null, null);
                            if (_frmHMI._editBox.DoModal() == DialogResult.OK)
                            {
                                string moduleName = _frmHMI._editBox.GetAttribute1asString();
                                string serialNum = _frmHMI._editBox.GetAttribute2asString();

                                int moduleNumber;
                                // A module number that does not parse is dropped without any
                                // database change. Reformatting through ToString normalises the
                                // text, so "007" becomes "7".
                                if (int.TryParse(moduleName, out moduleNumber))
                                {
                                    moduleName = moduleNumber.ToString();
                                    // Doubling single quotes keeps an apostrophe in the serial
                                    // from ending the SQL string literal.
                                    serialNum = (serialNum ?? string.Empty).Replace("'", "''");

                                    // For module 7 and serial ABC this inserts devicename
                                    // "device7", deviceaddress "ABC-7" and nodenumber 7.
                                    sqlCommand = "insert into io_backup(devicename, networkname, deviceaddress, nodenumber) values ('device" + moduleName
                                                + "','network1','" + serialNum + "-" + moduleName + "'," + moduleName + ")";
                                    HMIForm.ExecuteSQL(sqlCommand);

                                    // The second statement finds the row just inserted by its
                                    // devicename and sets its configure flag.
                                    sqlCommand = "update io_backup set configure = true where devicename='device" + moduleName + "'";
                                    HMIForm.ExecuteSQL(sqlCommand);
                                }
                            }
                        }
                        else
                        {
                            _frmHMI._editBox.SetupTitle("");
                            // In the can_module schema the serial number is edited directly in the
                            // grid's current DataRow, and no SQL is issued here.
                            _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID, 3), HMIForm.TableDataGrid.CurrentDataRow["serial_number"],
                                "STR", null, null, null, null, null, null);
                            if (_frmHMI._editBox.DoModal() == DialogResult.OK)
                            {
                                HMIForm.TableDataGrid.CurrentDataRow["serial_number"] = _frmHMI._editBox.GetAttribute1asString();
                            }
                        }
                        // F3 counts as handled even when the dialog is cancelled, so base
                        // processing never sees it in table view.
                        handled = true;
                    }
                    break;
                case Keys.F4:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !HMIForm.TableDataGrid.Editing)
                    {
                        // Only rows whose node number is above zero can be cleared.
                        if ((_io_backup != null && int.Parse(HMIForm.TableDataGrid.CurrentDataRow["nodenumber"].ToString()) > 0) ||
                            (_can_module != null && int.Parse(HMIForm.TableDataGrid.CurrentDataRow["node"].ToString()) > 0))
                        {
                            HMIForm._messageBox.Text = HMIForm.HMIText.GetScreenText(ScreenID.CANModule, 11);
                            HMIForm._messageBox.Buttons = HMIMessageBox.HMIMessageBoxButtons.OKCancel;
                            if (HMIForm._messageBox.DoModal() == DialogResult.OK)
                            {
                                if (_io_backup != null)
                                {
                                    // Sets xecute to 2 for the selected node. If the prompt is
                                    // cancelled, handled stays false and F4 falls through to the
                                    // base class.
                                    sqlCommand = "update io_backup set xecute =2 where nodenumber = " + HMIForm.TableDataGrid.CurrentDataRow["nodenumber"].ToString();
                                    HMIForm.ExecuteSQL(sqlCommand);
                                }
                                else
                                {
                                    // Blanks the serial number of the selected node but keeps its
                                    // row.
                                    sqlCommand = "update can_module set serial_number = '' where node = " + HMIForm.TableDataGrid.CurrentDataRow["node"].ToString();
                                    HMIForm.ExecuteSQL(sqlCommand);
                                }
                                handled = true;
                            }
                        }
                    }
                    break;
                    
                case Keys.Decimal:
                case Keys.Delete:   //the same key as "." on keyboard
                    // Find row of CAN module
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !HMIForm.TableDataGrid.Editing &&
                        int.Parse(HMIForm.TableDataGrid.CurrentDataRow[_io_backup != null ? "nodenumber" : "node"].ToString()) > 0)
                    {
                        try
                        {
                            // The digits collected in _numkeyin are clamped to the range 1 to 20
                            // and mapped to a row index. For example, "25" selects row 19 and "0"
                            // selects row 0, which matches node order because both queries sort by
                            // node.
                            int node = int.Parse(_numkeyin);
                            if (node > 20)
                            {
                                node = 20; 
                            }
                            else if (node < 1)
                            {
                                node = 1; 
                            }

                            HMIForm.TableDataGrid.CurrentTableRowIndex = node - 1;

                            // The digit buffer is cleared only after a successful parse; on a
                            // parse failure the catch leaves it unchanged.
                            _numkeyin = string.Empty;
                            HMIForm.TableDataGrid.Refresh();
                        }
                        catch
                        {
                        }
                    }
                    // These keys are always marked handled, so base.ProcessKey never receives
                    // them, even when the conditions above fail.
                    handled = true;
                    break;
            }

            if (!handled)
            {
                handled = base.ProcessKey(key);
            }

            return handled;  
        }


        private void SetupTableDataGrid()
        {
            List<ColumnStyle> columnStyles = new List<ColumnStyle>();
            // Column widths scale with the LCD factor; with a factor of 2 the widths become 60,
            // 240 and 180 or 100.
            int factor = HMIForm._lcdScalingFactor;

            if( _io_backup != null )
            {
                columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 2), "", "nodenumber", 30 * factor, HMIEditType.NotEditable, true));
                // The serial column is filled by GetSerialforIOBackup, which shows only the part
                // of deviceaddress before the dash.
                columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 3), "", "deviceaddress", 120 * factor, HMIEditType.NotEditable, true, GetSerialforIOBackup));
                columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 4), "", "initialized", 90 * factor, HMIEditType.NotEditable, true, GetStatus));
                HMIForm.TableDataGrid.DataTable = _io_backup;
            }

            else
            {
                columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 2), "", "node", 30 * factor, HMIEditType.NotEditable, true));
                columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 3), "", "serial_number", 120 * factor, HMIEditType.NotEditable, true));
                columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 4), "", "status", 50 * factor, HMIEditType.NotEditable, true, GetStatus));
                HMIForm.TableDataGrid.DataTable = _can_module; 
            }

            
            // Column styles are assigned after the DataTable has been bound.
            HMIForm.TableDataGrid.ColumnStyles = columnStyles;
            ShowTable(true);
        }

        protected override void Release()
        {
            // Both tables are disposed and set to null before base.Release, so later calls see
            // neither schema.
            if (_can_module != null)
            {
                _can_module.Dispose();
                _can_module = null;
            }

            if (_io_backup != null)
            {
                _io_backup.Dispose();
                _io_backup = null;
            }
            base.Release();
        }

        /// <summary>
        /// Returns the text before the first "-" in deviceaddress, so "ABC-7" gives "ABC". It
        /// returns an empty string for an out-of-range row or a null address.
        /// </summary>
        private string GetSerialforIOBackup(int rowIndex, int colIndex)
        {
            string serialNum = "";
            if (_io_backup != null && rowIndex >= 0 && _io_backup.Rows.Count > rowIndex)
            {
                DataRow row = _io_backup.Rows[rowIndex];
                if (!row.IsNull("deviceaddress"))
                {
                    serialNum = row["deviceaddress"].ToString();
                    serialNum = serialNum.Substring(0, serialNum.IndexOf("-"));
                }
            }
            return serialNum;
        }

        /// <summary>
        /// The can_module table is checked first. In that schema, NotUsed gives "NotUsed",
        /// CommError gives "Error" and any other status gives "OK". For io_backup, only an
        /// initialized value whose text is "1" gives "OK". Every other case returns "?".
        /// </summary>
        private string GetStatus(int rowIndex, int colIndex)
        {
            string mod_status = "?";
            if (_can_module != null && rowIndex >= 0 && _can_module.Rows.Count > rowIndex)
            {
                DataRow row = _can_module.Rows[rowIndex];
                if (!row.IsNull("status"))
                {
                    if ( (CANStatus)row["status"] == CANStatus.NotUsed)
                    {
                        mod_status = "NotUsed";
                    }
                    else if ((CANStatus)row["status"] == CANStatus.CommError)
                    {
                        mod_status = "Error";
                    }
                    else
                    {
                        mod_status = "OK";
                    }
                }
            }

            else if (_io_backup != null && rowIndex >= 0 && _io_backup.Rows.Count > rowIndex)
            {
                DataRow row = _io_backup.Rows[rowIndex];
                if (!row.IsNull("initialized"))
                {
                    if (row["initialized"].ToString() == "1")
                    {
                        mod_status = "OK";
                    }
                }
            }
            return mod_status;
        }

        /// <summary>
        /// Only one of these two fields is set by the constructor; the other stays null for the
        /// life of the screen.
        /// </summary>
        private DataTable _can_module;
        private DataTable _io_backup;

    }
}
