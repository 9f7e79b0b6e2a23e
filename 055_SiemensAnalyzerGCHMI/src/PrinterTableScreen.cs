/*
 * Shows the printer table with a list view and a per-row detail view where single fields can be
 * edited. The constructor loads every printer row into an active table, hooks its view's change
 * event, builds the columns and refreshes the screen. Release undoes the hook and disposes the
 * table. In the list, the printer id is tagged with letters for its enabled output flags. The type
 * column maps a number to a name from a comma-separated screen text. F6 edits only in the
 * current-row detail view, and other keys go to the base class.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    internal class PrinterTableScreen : TableScreenBase
    {
        /// <summary>
        /// Every printer row. Its DefaultView gives the row order that the cell callbacks index
        /// into. Release disposes it and sets it to null.
        /// </summary>
        private DataTable _printer;

        public PrinterTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.PrinterTableScreen;

            _printer = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("printer"));
            _printer.DefaultView.ListChanged += new ListChangedEventHandler(DataView_ListChanged);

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

            // Not editing/in progress
            if (!HMIForm.TableDataGrid.Editing)
                ShowFunctionKey1(false);

            // F7 is shown only when at least one printer exists and the grid is in table view, so
            // an empty table hides it.
            if (_printer != null && _printer.Rows.Count > 0 && HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                ShowFunctionKey7(true);
            }
        }

        public override bool ProcessKey(Keys key)
        {
            bool found = false;
            int orgEdit;

            switch (key)
            {
                case Keys.F6:   // Edit
                    // In any other view, F6 is left to the base handler. In the detail view, the
                    // key counts as handled whether or not Edit succeeds.
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
                    {
                        // Edit receives the current table row and the current detail row, which is
                        // the field being edited.
                        found = Edit(HMIForm.TableDataGrid.CurrentTableRowIndex, HMIForm.TableDataGrid.CurrentDetailRowIndex);
                        if (found)
                        {
                            orgEdit = HMIForm.TableDataGrid.CurrentDetailRowIndex;
                            HMIEditType orgAccess = HMIForm.TableDataGrid.GetCurrentViewColumnStyles()[orgEdit].EditType;
                        }
                        found = true;
                    }
                    break;

                case Keys.F5:
                    break;
            }

            if (!found)
                found = base.ProcessKey(key);

            return found;
        }

        private void SetupTableDataGrid()
        {
            // printer_id is styled twice below. The list entry formats it through GetPrinterID,
            // and the detail entry shows the stored value.
            List<ColumnStyle> viewColumnStyles = new List<ColumnStyle>();
            int scalingFactor = HMIForm._lcdScalingFactor;

            // List view
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11), "", "printer_id", 30 * scalingFactor, HMIEditType.NotEditable, true, GetPrinterID));

            // Detail view
            viewColumnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 11), "printer_id", 30 * scalingFactor, HMIEditType.NotEditable, true));
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12), HMIForm.HMIText.GetScreenText(_screenID, 12), "printer_name", 80 * scalingFactor, HMIEditType.NotEditable, true));
            // loop and unit are edited as positive 8-bit integers, type through the GetTypeList
            // pick list, and the three *_def flags as booleans.
            viewColumnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 13), "loop", 20 * scalingFactor, HMIEditType.PositiveInt8, true));
            viewColumnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 14), "unit", 20 * scalingFactor, HMIEditType.PositiveInt8, true));
            viewColumnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 16), "type", 60 * scalingFactor, HMIEditType.List, true, GetType, GetTypeList));
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 16), "", "type", 80 * scalingFactor, HMIEditType.NotEditable, true, GetType));
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 15), HMIForm.HMIText.GetScreenText(_screenID, 15), "address", 70 * scalingFactor, HMIEditType.NotEditable, true));
            viewColumnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 17), "alarms_def", 40 * scalingFactor, HMIEditType.Boolean, true));
            viewColumnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 18), "results_def", 100 * scalingFactor, HMIEditType.Boolean, true));
            viewColumnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 19), "calibration_def", 100 * scalingFactor, HMIEditType.Boolean, true));

            // The last-used column is added only when the loaded table has one.
            if (_printer.Columns.Contains("lastused"))
                viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, 87), HMIForm.HMIText.GetScreenText(ScreenID.Common, 87), "lastused", 50 * scalingFactor, HMIEditType.NotEditable, true, GetTime));

            HMIForm.TableDataGrid.ColumnStyles = viewColumnStyles;
            HMIForm.TableDataGrid.DataTable = _printer;
            // The detail view has two columns, Field and Value, with base widths of 100 and 120
            // before scaling.
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * scalingFactor, "Value", 120 * scalingFactor);
            
            ShowTable(true);
        }

        protected override void Release()
        {
            // Removes the handler added in the constructor.
            _printer.DefaultView.ListChanged -= new ListChangedEventHandler(DataView_ListChanged);

            if (_printer != null)
            {
                _printer.Dispose();
                _printer = null;
            }

            base.Release();
        }

        private string GetTime(int rowIndex, int colIndex)
        {
            DataRow row = _printer.DefaultView[rowIndex].Row;

            if (!row.IsNull("lastused"))
                return HMIForm.GetDisplayTime((DateTime)row["lastused"]);
            else
                return "?";
        }

        private string GetPrinterID(int rowIndex, int colIndex)
        {
            DataRow row = _printer.DefaultView[rowIndex].Row;    
            // True flags add letters after the id, always in the order A, R, C, for alarms,
            // results and calibration. For example, printer 2 with alarms and calibration set
            // shows "2AC". Null or false flags add nothing.
            string text = row["printer_id"].ToString();

            // Append alarm status
            if ((!row.IsNull("alarms_def")) && ((bool)row["alarms_def"] == true))
                text += "A"; 

            // Append results status
            if ((!row.IsNull("results_def")) && ((bool)row["results_def"] == true))
                text += "R";

            // Append calibration status
            if ((!row.IsNull("calibration_def")) && ((bool)row["Calibration_def"] == true))
                text += "C";

            return text;
        }

        private string GetType(int rowIndex, int colIndex)
        {
            DataRow row = _printer.DefaultView[rowIndex].Row;
            string text = "";

            // A null type gives an empty cell. A type of zero or below, or above the entry count,
            // leaves the whole of screen text 3 as the cell text.
            if (!row.IsNull("type"))
            {
                text = HMIForm.HMIText.GetScreenText(_screenID, 3);
                string[] crits = text.Split(new char[] { ',' });

                if (((int)row["type"] > 0) && ((int)row["type"] <= crits.Length))
                    text = crits[(int)row["type"] - 1];
            }

            return text;
        }

        private List<NamedValue> GetTypeList(int rowIndex, int colIndex)
        {
            List<NamedValue> list = new List<NamedValue>();
            string text = HMIForm.HMIText.GetScreenText(_screenID, 3);
            // Each entry is shown whole, and its value is the integer of its first character.
            // Every entry must therefore start with a digit, or int.Parse throws.
            string[] crits = text.Split(new char[] { ',' });

            for (int i = 0; i < crits.Length; i++)
                list.Add(new NamedValue(crits[i], int.Parse(crits[i].Substring(0, 1))));

            return list;
        }
    }
}
