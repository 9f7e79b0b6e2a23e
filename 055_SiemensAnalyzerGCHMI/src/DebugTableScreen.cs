/*
 * Lists the debug-level parameters of the shared dm_parameter table in the grid. F6 edits the
 * current row's value and F5 resets all of them to zero in the database. The constructor filters
 * the table's DefaultView to an id range chosen by database version, and GetName picks each row's
 * label from screen text with an offset based on the same version test. Release clears the filter
 * and sort again because the view belongs to the shared table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;
using System.Diagnostics;
using System.Data;

namespace Siemens.Analyzer.GC.HMI
{
    internal class DebugTableScreen : TableScreenBase
    {
        public DebugTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.DebugScreen;
            DataView dv = HMIForm.HMITables.dm_parameter.DefaultView;
            // Versions above 4.3 other than 5 show ids 101 to 112 (12 rows); any other version,
            // such as 4.3 or 5, shows ids 101 to 123.
            if (HMIForm.DatabaseVersion > (float)4.3 && HMIForm.DatabaseVersion != 5)
            {
                dv.RowFilter = " id >= 101 and id < 113 ";
            }
            else
            {
                dv.RowFilter = " id >= 101 and id < 124 ";
            }
            dv.Sort = "id";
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
            if (!HMIForm.TableDataGrid.Editing)
            {
                this.ShowFunctionKey1(false);
            }

            if (!HMIForm.TableDataGrid.Editing)
            {
                SetFunctionKeyText(Keys.F5, 3);
                ShowFunctionKey5(true);
                SetFunctionKeyText(Keys.F6, ScreenID.Common, (int)Common.Edit);
                this.ShowFunctionKey6(true);
            }
        }
        #region UI Handling
        public override bool ProcessKey(Keys key)
        {
            bool handled = false;
            string sqlstatement = "";
            switch (key)
            {
                case Keys.F5:
                    {
                        // The reset covers ids 101 to 123 whatever range the filter shows, and it
                        // goes straight to the database through ExecuteSQL instead of through the
                        // grid's rows.
                        sqlstatement = "update dm_parameter set value = 0 where id < 124 and id >=101";
                        HMIForm.ExecuteSQL(sqlstatement);
                        handled = true;
                    }
                    break;
                case Keys.F6:
                    _frmHMI._editBox.SetupTitle(
                                           "Edit Debug level:  ");
                    // Only one field is offered, formatted "F0", so the value is shown as a whole
                    // number.
                    _frmHMI._editBox.SetupAttributes(
                    HMIForm.HMIText.GetScreenText(ScreenID.Common, ((int)Common.Value)),
                    HMIForm.TableDataGrid.CurrentDataRow["value"], "F0", null, null, null, null, null, null);
                    // The new value reaches the current row only when the dialog ends with OK.
                    if (_frmHMI._editBox.DoModal() == DialogResult.OK)
                    {
                        HMIForm.TableDataGrid.CurrentDataRow["value"] = _frmHMI._editBox.GetAttribute1();
                    }
                    handled = true;
                    break;
            }
            if (!handled)
            {
                handled = base.ProcessKey(key);
            }
            return handled;
        }
        #endregion

        #region HMI Tables Implementaion
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> columnStyles = new List<ColumnStyle>();
            int lcd_scale = HMIForm._lcdScalingFactor;
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(
                ScreenID.Common, ((int)(Common.No))),
                "",
                "id",
                30 * lcd_scale,
                HMIEditType.NotEditable,
                true));

            // This column binds id as well, but GetName replaces the number with a text label.
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, ((int)Common.Name)),
                "",
                "id",
                100 * lcd_scale,
                HMIEditType.NotEditable,
                true,
                new ColumnStyle.CellTextDelegate(GetName)));

            columnStyles.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(ScreenID.Common, ((int)Common.Value)),
                "",
                "value",
                30 * lcd_scale,
                HMIEditType.NotEditable,
                true));
            HMIForm.TableDataGrid.ColumnStyles = columnStyles;
            HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.Table;
            HMIForm.TableDataGrid.DataTable = HMIForm.HMITables.dm_parameter;
            ShowTable(true);
        }

        private string GetName(int rowIndex, int colIndex)
        {
            string Name = "";
            // rowIndex is a position in the filtered DefaultView sorted by id.
            DataRow row = HMIForm.HMITables.dm_parameter.DefaultView[rowIndex].Row;
            if (row != null)
            {
                if (row["id"] != null)
                {
                    // Example: id 101 reads screen text 110 when this version test passes and text
                    // 10 otherwise.
                    if (HMIForm.DatabaseVersion > (float)4.3 && HMIForm.DatabaseVersion != 5)
                    {
                        Name = HMIForm.HMIText.GetScreenText(_screenID, ((int)row["id"]) + 9);
                    }
                    else
                    { // Database is less than version 6
                        Name = HMIForm.HMIText.GetScreenText(_screenID, ((int)row["id"]) - 91);
                    }
                }
            }
            return Name;
        }

        protected override void Release()
        {
            // Clearing filter and sort returns the shared view to all rows in table order for the
            // next code that reads it.
            DataView dv = HMIForm.HMITables.dm_parameter.DefaultView;
            dv.RowFilter = "";
            dv.Sort = "";
            base.Release();
        }

        #endregion
    }
}
