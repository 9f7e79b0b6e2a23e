/*
 * Shows the cycle_event rows of the current application and method in the shared table grid. F3
 * flips a row's enable flag and F6 edits its start time and duration. The constructor loads the
 * whole table through CreateActiveTable, narrows its DefaultView with SetFilter, binds the grid
 * columns and hooks the change handlers. Application or method change events only reapply the
 * filter. The F3 label follows the current row's enable value through selection changes, column
 * changes and the toggle itself, while GetID and GetType read rows by position in the filtered
 * view. Release unhooks the handlers and disposes the table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;
using System.Data;
using System.ComponentModel;

namespace Siemens.Analyzer.GC.HMI
{
    internal class CycleEventTableScreen : TableScreenBase
    {
        private DataTable _method = null;
        private DataTable _cycle_event = null;
        /// <summary>
        /// Once SetFilter has run, this is the same object as _cycle_event.DefaultView. The cell
        /// text callbacks index it, so a row index is a position among the filtered, sorted rows.
        /// </summary>
        private DataView dvcycle = null;
        public CycleEventTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Stays true until SetupTableDataGrid has bound the grid, so OnSelectionChanged does
            // not touch the F3 key while the screen is still being built.
            _ignoreSelectionChange = true;
            _screenID = ScreenID.CycleEventTableScreen;
            HMIForm._pnlMethodKey.Visible = true;
            QueryandSetup();
            // Subscribed only after QueryandSetup, because _cycle_event stays null until the query
            // there has run.
            _cycle_event.ColumnChanged += new DataColumnChangeEventHandler(OnCycle_eventColumnChanged);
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

            // Rows.Count counts every row of the table, not only those passing the filter. While a
            // cell is being edited, the keys are left as the base set them.
            if (_cycle_event.Rows.Count > 0 && !HMIForm.TableDataGrid.Editing)
            {
                SetFunctionKeyText(Keys.F6, ScreenID.Common, (int)Common.Edit);
                this.ShowFunctionKey6(true);
                ShowEnableKey(HMIForm.TableDataGrid.CurrentDataRow);
                this.ShowFunctionKey1(false);
            }
        }
        #region Subscribed Events

        /// <summary>
        /// Both selection events rebuild the row filter from the form's current IDs, so the grid
        /// follows the chosen application and method without a new query.
        /// </summary>
        public override void CurrentApplicationChanged(object sender, System.EventArgs e)
        {

            SetFilter();

        }
        public override void CurrentMethodChanged(object sender, System.EventArgs e)
        {

            SetFilter();
        }
        protected override void OnSelectionChanged(Object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            // Skipped during construction and when the table has no rows. In table view, the F3
            // label is refreshed for the newly selected row before the base handles the change.
            if (!_ignoreSelectionChange && _cycle_event.Rows.Count > 0)
            {
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    ShowEnableKey(HMIForm.TableDataGrid.CurrentDataRow);
                }
            }
            base.OnSelectionChanged(sender, e);
        }
        private void OnCycle_eventColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Only edits to the enable column matter here, since only that value decides whether
            // F3 reads Enable or Disable.
            if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && e.Column.ColumnName == "enable")
            {
                ShowEnableKey(HMIForm.TableDataGrid.CurrentDataRow);
            }
        }
        #endregion Subscribed Events

        #region UI Handling
        public override bool ProcessKey(Keys key)
        {
            bool handled = false;
            switch (key)
            {
                case Keys.F3:
                    if (!HMIForm.TableDataGrid.Editing && HMIForm.TableDataGrid.CurrentDataRow != null)
                    {
                        DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
                        bool enable = false;
                        // A null enable counts as disabled, so the first press on such a row
                        // stores true.
                        if (!row.IsNull("enable"))
                        {
                            enable = (bool)row["enable"];
                        }
                        row["enable"] = !enable;
                        ShowEnableKey(HMIForm.TableDataGrid.CurrentDataRow);
                        handled = true;
                    }
                    break;
                case Keys.F6:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !HMIForm.TableDataGrid.Editing && HMIForm.TableDataGrid.CurrentDataRow != null)
                    {
                        // The edit box gets the event name as its title and two fields, start time
                        // and duration, both offered with four decimals although the grid shows
                        // one.
                        _frmHMI._editBox.SetupTitle(
                                        HMIForm.TableDataGrid.CurrentDataRow["name"].ToString());

                        _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(
                                       _screenID,
                                       ((int)CycleEvents.StartTime)),
                                       HMIForm.TableDataGrid.CurrentDataRow["start_time"],
                                       "F4",
                                       HMIForm.HMIText.GetScreenText(_screenID, ((int)CycleEvents.Duration)),
                                       HMIForm.TableDataGrid.CurrentDataRow["duration"],
                                       "F4",
                                       null,
                                       null,
                                       null);

                        // Values are written back only when the dialog ends with OK; cancelling
                        // leaves the row unchanged.
                        if (_frmHMI._editBox.DoModal() == DialogResult.OK)
                        {
                            HMIForm.TableDataGrid.CurrentDataRow["start_time"] = _frmHMI._editBox.GetAttribute1();
                            HMIForm.TableDataGrid.CurrentDataRow["duration"] = _frmHMI._editBox.GetAttribute2();
                        }
                        handled = true;
                    }
                    break;
            }
            // Other keys, and F3 or F6 pressed with no current row or during editing, fall through
            // to the base screen.
            if (!handled)
            {
                handled = base.ProcessKey(key);
            }
            return handled;
        }
        #endregion
        #region HMI Table Implementation
        private void SetFilter()
        {
            if (_cycle_event != null)
            {
                dvcycle = _cycle_event.DefaultView;
                // Example: application 2 and method 3 give "application_id = 2 and method_id = 3".
                // Because the filter fixes both IDs, the sort in effect orders the visible events
                // by start_time.
                dvcycle.RowFilter = "application_id = " + HMIForm.CurrentApplicationID + " and method_id = " + HMIForm.CurrentMethodID;
                dvcycle.Sort = "application_id, Method_id, start_time ASC";
            }
        }
        private void QueryandSetup()
        {
            // All applications and methods are loaded at once; SetFilter narrows the view instead
            // of querying again when the selection changes.
            string query = "select application_id, method_id, id, name, start_time, duration, program, detname, enable, type, valveon"
            + " from cycle_event order by start_time";

            _cycle_event = LocalHMIForm._dbConnection.CreateActiveTable(query);
            SetFilter();

            SetupTableDataGrid();
            Update();
            // The list handler is hooked after the first grid setup and Update. The final
            // OnSelectionChanged call sets the F3 label for the row the grid starts on, since
            // _ignoreSelectionChange is false by then.
            _cycle_event.DefaultView.ListChanged += new ListChangedEventHandler(DataView_ListChanged);
            SetupTableDataGrid();
            OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));
        }
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> columnStyles = new List<ColumnStyle>();
            int lcd_scale = HMIForm._lcdScalingFactor;

            List<string> fontElement = new List<string>();
            fontElement.Add("enable"); // we only want the font affected by the enable column - not the editbox.

            // The "#" column shows the id through GetID, which marks disabled events, and
            // fontElement ties its font to the enable column.
            columnStyles.Add(new ColumnStyle(
                "#",
                "",
                "id",
                30 * lcd_scale,
                HMIEditType.NotEditable,
                true,
                new ColumnStyle.CellTextDelegate(GetID),
                fontElement));

            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, ((int)CycleEvents.Name)),
                "",
                "name",
                80 * lcd_scale,
                HMIEditType.NotEditable,
                true));

            // Start time and duration show one decimal and cannot be edited in the grid; changes
            // go through the F6 dialog.
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 9),
                HMIForm.HMIText.GetScreenText(_screenID, ((int)(CycleEvents.StartTime))),
                "start_time",
                60 * lcd_scale,
                "F1",
            HMIEditType.NotEditable,
            true));
            columnStyles.Add(new ColumnStyle(
                "",
                HMIForm.HMIText.GetScreenText(_screenID, ((int)CycleEvents.Duration)),
                "duration",
                60 * lcd_scale,
                "F1",
            HMIEditType.NotEditable,
            true));
            // GetType builds this column's text from type, valveon, duration, program and detname
            // rather than showing the raw type value.
            columnStyles.Add(new ColumnStyle(
            "  ",
            "",
            "type",
            100 * lcd_scale,
            HMIEditType.NotEditable,
            true,
            new ColumnStyle.CellTextDelegate(GetType)));

            HMIForm.TableDataGrid.ColumnStyles = columnStyles;
            HMIForm.TableDataGrid.DataTable = _cycle_event;
            // From here on, selection changes update the F3 key.
            _ignoreSelectionChange = false;
            ShowTable(true);
        }
        protected override void Release()
        {
            // Both handlers attached during construction are removed before the table is dropped
            // and the base releases the screen.
            _cycle_event.DefaultView.ListChanged -= new ListChangedEventHandler(DataView_ListChanged);
           if (_cycle_event != null)
            {
                _cycle_event.Dispose();
                _cycle_event.ColumnChanged -= new DataColumnChangeEventHandler(OnCycle_eventColumnChanged);


                _cycle_event = null;
            }
            base.Release();
        }
        private string GetID(int rowIndex, int colIndex)
        {
            // rowIndex is a position in the filtered view, not an index into _cycle_event.Rows.
            DataRow row = dvcycle[rowIndex].Row;
            string id = "";
            bool enable = false;
            // A null enable counts as disabled, so such rows get the mark too. Example: id 7
            // enabled shows "7", while disabled or null shows "*7".
            if (!row.IsNull("enable") && (bool)row["enable"] == true)
            {
                enable = true;
            }
            
            if(enable == true)
            {
               id = row["id"].ToString();
            }
            else
            {
                id = "*" + row["id"].ToString();
            }

            return id;
        }
        private string GetType(int rowIndex, int colIndex)
        {
            DataRow row = dvcycle[rowIndex].Row;
            string type = "";
            if (!row.IsNull("type"))
            {
                // For a valve event with a known valveon, the text is the common On or Off text.
                // When duration is set, it is followed by a space, the Duration label, ": " and
                // the duration value.
                if (((CycleEventType)((int)row["type"])) == CycleEventType.Valve && !row.IsNull("valveon"))
                {
                    if ((bool)row["valveon"])
                    {
                        type = HMIForm.HMIText.GetScreenText(ScreenID.Common, ((int)Common.On));
                    }
                    else
                    {
                        type = HMIForm.HMIText.GetScreenText(ScreenID.Common, ((int)Common.Off));
                    }
                    if (!row.IsNull("duration"))
                    {
                        type = type + " " + HMIForm.HMIText.GetScreenText(_screenID, ((int)CycleEvents.Duration)) + ": ";
                        type += row["duration"].ToString();
                    }

                }
                else if (!row.IsNull("program") && (CycleEventProgram)row["program"] == CycleEventProgram.Balance && !row.IsNull("detname"))
                {
                    // Otherwise only a Balance program with a detector name shows text, namely
                    // that name; every other case returns an empty string.
                    type = row["detname"].ToString();
                }
            }
            return type;
        }
        void ShowEnableKey(DataRow row)
        {
            bool enable = false;
            // Nothing happens for a null or deleted row, because reading fields of a deleted
            // DataRow throws. F3 keeps its previous text and visibility.
            if (row != null && row.RowState != DataRowState.Deleted)
            {
                if (row != null && !row.IsNull("enable"))
                {
                    enable = (bool)row["enable"];
                }
                if (enable == true)
                {
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, (int)Common.Disable);
                }
                else
                {
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, (int)Common.Enable);
                }
                ShowFunctionKey3(true);
            }
        }
        #endregion
    }
}
