/*
 * Lists every statmon entry sorted by id and leads to one entry's rules. F7 first expands the
 * selected row into the row-detail view. Pressed again there, it stores the row's id and name in
 * HMIForm.ScreenContextId and HMIForm.ScreenContext and switches to the Statmon_rule UI state,
 * whose screen reads those values. When the grid is built with a positive ScreenContextId, the
 * matching row is selected and then ClearContexts is called. The name and source attribute cells
 * come from delegates, the latter parsing screen text 22.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Table screen over the whole statmon table; F7 moves between its table view, its row-detail
    /// view and the rule screen.
    /// </summary>
    class StatmonTableScreen : TableScreenBase
    {
        #region Local Attributes
        /// <summary>
        /// Active table of all statmon rows; its DefaultView is sorted by id and is what the cell
        /// delegates index.
        /// </summary>
        private DataTable _statmon;
        #endregion
        #region Public Interface
        public StatmonTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.StatmonTableScreen;
            // GetSelectAllSqlStatement supplies the select for the whole table, so no context
            // filter applies here.
            _statmon = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("statmon"));
            _statmon.DefaultView.ListChanged += new ListChangedEventHandler(this.DataView_ListChanged);
            // The sort is set before binding, so the view positions passed to GetName and
            // GetAttribute follow id order rather than load order.
            _statmon.DefaultView.Sort = "id";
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
            // F1 is hidden on each refresh, whatever the view mode.
            ShowFunctionKey1(false);
            if (_statmon != null && _statmon.Rows.Count > 0)
            {
                // F7's label matches ProcessKey: common text 26 in table view, and screen text 67
                // in row-detail view when no edit is in progress. While editing in detail view, F7
                // keeps the base state.
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                    ShowFunctionKey7(true);
                }
                else if (!HMIForm.TableDataGrid.Editing)
                {
                    SetFunctionKeyText(Keys.F7, 67);
                    ShowFunctionKey7(true);
                }
            }
        }

        public override bool ProcessKey(Keys key)
        {
            bool success = false;
            switch (key)
            {
                case Keys.F7: // Expand or Rules
                    // From table view, F7 only changes the view mode and refreshes; it does not
                    // navigate.
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.CurrentRowDetails;
                        Update();
                        success = true;
                    }
                    else if (!HMIForm.TableDataGrid.Editing)
                    {
                        // The id must be a boxed Int32 for the cast. Both context values are set
                        // before ChangeUIState, so the rule screen can build its query and header
                        // from them.
                        HMIForm.ScreenContextId = (int)HMIForm.TableDataGrid.CurrentDataRow["id"];
                        HMIForm.ScreenContext = HMIForm.TableDataGrid.CurrentDataRow["name"].ToString();
                        HMIForm.ChangeUIState(UIState.Statmon_rule);
                        success = true;
                    }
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
            int scaleFactor = HMIForm._lcdScalingFactor;

            // The name column shows GetName's "id:name" text instead of the raw name.
            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11),
                HMIForm.HMIText.GetScreenText(_screenID, 11),
                "name", 120 * scaleFactor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetName)));

            // The numeric formats show current_value with three decimals (F3), and mean, stdev and
            // the range columns with four (F4).
            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12),
                HMIForm.HMIText.GetScreenText(_screenID, 12),
                "current_value", 30 * scaleFactor, "F3", HMIEditType.NotEditable, true));

            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 13),
                HMIForm.HMIText.GetScreenText(_screenID, 13),
                "current_time", 50 * scaleFactor, HMIEditType.NotEditable, true));

            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 10),
                HMIForm.HMIText.GetScreenText(_screenID, 10),
                "current_status", 30 * scaleFactor, HMIEditType.NotEditable, true));

            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 14),
                HMIForm.HMIText.GetScreenText(_screenID, 14),
                "mean", 40 * scaleFactor, "F4", HMIEditType.NotEditable, true));

            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 15),
                HMIForm.HMIText.GetScreenText(_screenID, 15),
                "stdev", 40 * scaleFactor, "F4", HMIEditType.NotEditable, true));

            columnList.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_screenID, 16),
                "sourcekey", 40 * scaleFactor,
                 HMIEditType.NotEditable, true));

            // sourceattribute is edited as a list from GetAttributeList and shown through
            // GetAttribute; both parse screen text 22.
            columnList.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_screenID, 17),
                "sourceattribute",
                100 * scaleFactor,
                HMIEditType.List,
                 true, new ColumnStyle.CellTextDelegate(GetAttribute), new ColumnStyle.CellListDelegate(GetAttributeList)));

            columnList.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_screenID, 18),
                "scan_option",
                 50 * scaleFactor,
                 HMIEditType.Integer,
                 true));

            columnList.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_screenID, 19),
                "max_values",
                50 * scaleFactor,
                HMIEditType.Integer,
                true));

            columnList.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_screenID, 20),
                "rangehi", 50 * scaleFactor, "F4",
                HMIEditType.NotEditable,
                 true));

            columnList.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_screenID, 21),
                 "rangelo", 
                 50 * scaleFactor,
                 "F4",
                 HMIEditType.NotEditable,
                 true));

            columnList.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_screenID, 68),
                "action",
                50 * scaleFactor, "F4",
                HMIEditType.Integer,
                true));

            HMIForm.TableDataGrid.ColumnStyles = columnList;
            // The view mode is reset to table before binding, so each new instance of this screen
            // opens in table view.
            HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.Table;
            HMIForm.TableDataGrid.DataTable = _statmon;
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * scaleFactor, "Value", 120 * scaleFactor);
            // A positive ScreenContextId is used to preselect a row; zero or a negative id skips
            // both the selection and the ClearContexts call.
            if (HMIForm.ScreenContextId > 0)
            {
                // Find looks up by primary key; a missing id returns null and selects nothing, but
                // ClearContexts still runs.
                DataRow selectRow = _statmon.Rows.Find(new Object[] { HMIForm.ScreenContextId });
                if (selectRow != null)
                {
                    HMIForm.TableDataGrid.SetCurrentDataRow(selectRow, true);
                }
                // ClearContexts is called only after the lookup has used ScreenContextId, with all
                // seven flags true.
                HMIForm.ClearContexts(true, true, true, true, true, true, true);
            }
            ShowTable(true);
        }

        protected override void Release()
        {
            _statmon.DefaultView.ListChanged -= new ListChangedEventHandler(this.DataView_ListChanged);
            if (_statmon != null)
            {
                _statmon.Dispose();
                _statmon = null;
            }
            base.Release();
        }

        #region TableViewer Functions

        private string GetName(int rowIndex, int colIndex)
        {
            // rowIndex is a view position. A null id gives empty text; otherwise id 4 with name
            // "X" gives "4:X".
            DataRow dataRow = _statmon.DefaultView[rowIndex].Row;
            string rowText = "";
            if (!dataRow.IsNull("id"))
            {
                rowText = dataRow["id"].ToString() + ":" + dataRow["name"].ToString();
            }
            return rowText;
        }

        private string GetAttribute(int rowIndex, int colIndex)
        {
            // Returns an empty string for an out-of-range index, a released table or a null
            // sourceattribute, and "unknown" when the value matches no entry of screen text 22.
            string attribute = "";
            if (_statmon != null && rowIndex >= 0 && rowIndex < _statmon.DefaultView.Count)
            {
                DataRow dataRow = _statmon.DefaultView[rowIndex].Row;
                if (!dataRow.IsNull("sourceattribute"))
                {
                    attribute = "unknown";
                    // Screen text 22 is a comma-separated list of "code label" entries, so an
                    // entry "2 abc" maps sourceattribute 2 to "abc". The comparison is on strings,
                    // and if codes repeat the last matching entry wins.
                    String attributesString = HMIForm.HMIText.GetScreenText(_screenID, 22);
                    String[] attributes = attributesString.Split(',');
                    foreach (string item in attributes)
                    {
                        String[] pair = item.Split(' ');
                        // Each entry needs a blank after its code: Split always returns at least
                        // one element, so an entry without a blank throws on pair[1] when its code
                        // matches.
                        if (pair.Length > 0 && dataRow["sourceattribute"].ToString() == pair[0])
                        {
                            attribute = pair[1];
                        }
                    }
                }
            }  
            return attribute;
        }

        private List<NamedValue> GetAttributeList(int rowIndex, int colIndex)
        {
            List<NamedValue> namedValues = new List<NamedValue>();
            // Each choice's label is the whole entry, such as "2 abc", and its value is the parsed
            // code. int.Parse throws if an entry does not start with an integer, including when a
            // blank follows the comma.
            String[] attributes = HMIForm.HMIText.GetScreenText(_screenID, 22).Split(',');
            foreach (string item in attributes)
            {
                String[] pair = item.Split(' ');
                namedValues.Add(new NamedValue(item, int.Parse(pair[0])));
            }
            return namedValues;
        }
        #endregion
        #endregion
    }
}
