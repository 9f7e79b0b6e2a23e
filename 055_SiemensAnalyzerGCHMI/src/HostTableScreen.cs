/*
 * Shows the host table as a grid on the local HMI. The constructor loads every host row into an
 * active DataTable and sorts its default view by host_id. It then hooks the view's change event,
 * defines the grid columns and refreshes the screen. The grid calls the Get* methods back with a
 * row index into that sorted view, so each cell is formatted from the row the grid shows. Type
 * names for both display and the edit pick list come from one comma-separated screen text. Release
 * unhooks the event and disposes the table before the base class releases its own state.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Siemens.Analyzer.GC.HMI
{
    internal class HostTableScreen : TableScreenBase
    {
        /// <summary>
        /// Every host row. Its DefaultView, sorted by host_id, gives the row order that all cell
        /// callbacks index into. Release disposes it and sets it to null.
        /// </summary>
        private DataTable _host;

        public HostTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.HostTableScreen;

            _host = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("host"));
            // The sort is set before the grid is bound, so the row indexes passed to the callbacks
            // already follow host_id order.
            _host.DefaultView.Sort = "host_id";
            // Lets the base class react when rows in the view change. Release removes this same
            // handler.
            _host.DefaultView.ListChanged += new ListChangedEventHandler(DataView_ListChanged);

            // Columns and data binding must exist before Update refreshes the texts and function
            // keys for the bound grid.
            SetupTableDataGrid();
            Update();
        }

        // Update is called after the individual item is modified.
        public override void Update()
        {
            // Hides all header texts first, then shows only top text 1, filled from screen text 1.
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);

            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            // The base class sets the common keys first, so the lines below override only its
            // choices for F1 and F7.
            base.UpdateFunctionKeys();

            // Not editing/in progress
            if (!HMIForm.TableDataGrid.Editing)
                ShowFunctionKey1(false);

            if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                // F7 is labelled with common screen text 26. It is offered only in the table view,
                // not in other grid views.
                SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                ShowFunctionKey7(true);
            }
        }

        public override bool ProcessKey(Keys key)
        {
            // This screen has no keys of its own, so every key goes to the base class handler.
            return base.ProcessKey(key);
        }

        private void SetupTableDataGrid()
        {
            List<ColumnStyle> viewColumnStyles = new List<ColumnStyle>();
            // Every column width below is a base width times the LCD scaling factor. For example,
            // 20 becomes 40 at a factor of 2.
            int scalingFactor = HMIForm._lcdScalingFactor;

            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11), "", "host_id", 20 * scalingFactor, HMIEditType.NotEditable, true, GetHostID));
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12), HMIForm.HMIText.GetScreenText(_screenID, 12), "host_name", 60 * scalingFactor, HMIEditType.NotEditable, true));
            // The type column is added twice. One entry has an empty first title, a List edit type
            // and GetTypeList for choices. The other has an empty second title and is not
            // editable. Both show text through GetType.
            viewColumnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 16), "type", 60 * scalingFactor, HMIEditType.List, true, GetType, GetTypeList));
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 16), "", "type", 60 * scalingFactor, HMIEditType.NotEditable, true, GetType));
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 15), HMIForm.HMIText.GetScreenText(_screenID, 15), "address", 100 * scalingFactor, HMIEditType.NotEditable, true, GetAddress));
            viewColumnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 19), "host_def", 100 * scalingFactor, HMIEditType.Boolean, true));

            // The last-used column is added only when the loaded table has one, so tables without
            // it still bind.
            if (_host.Columns.Contains("lastused"))
                viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, 87), HMIForm.HMIText.GetScreenText(ScreenID.Common, 87), "lastused", 70 * scalingFactor, HMIEditType.NotEditable, true, GetTime));

            // Styles are assigned before the DataTable, and ShowTable then displays the bound
            // grid.
            HMIForm.TableDataGrid.ColumnStyles = viewColumnStyles;
            HMIForm.TableDataGrid.DataTable = _host;

            ShowTable(true);
        }

        protected override void Release()
        {
            // Removes the handler added in the constructor before the table is disposed.
            _host.DefaultView.ListChanged -= new ListChangedEventHandler(DataView_ListChanged);

            if (_host != null)
            {
                _host.Dispose();
                _host = null;
            }

            base.Release();
        }

        private string GetTime(int rowIndex, int colIndex)
        {
            // rowIndex is a position in the sorted DefaultView, not in Rows, so the underlying row
            // is taken from the view.
            DataRow row = _host.DefaultView[rowIndex].Row;

            // A null lastused shows as "?" rather than as an empty cell.
            if (!row.IsNull("lastused"))
                return HMIForm.GetDisplayTime((DateTime)row["lastused"]);
            else
                return "?";
        }

        private string GetHostID(int rowIndex, int colIndex)
        {
            DataRow row = _host.DefaultView[rowIndex].Row;
            // When host_def is true, ".X" is appended to the id. For example, host 3 shows as
            // "3.X". A null or false host_def leaves the plain id.
            string text = row["host_id"].ToString();

            // Append alarm status/definition
            if ((!row.IsNull("host_def")) && ((bool)row["host_def"] == true))
                text += ".X";

            return text;
        }

        private string GetAddress(int rowIndex, int colIndex)
        {
            DataRow row = _host.DefaultView[rowIndex].Row;
            string text = "";

            // A null address gives an empty cell. Otherwise the first matching case wins. If
            // anlzref is set, the text is anlzref@address. Else, if loop is above zero, it is
            // loop/unit@address, so loop 2, unit 5 and address 10 give "2/5@10". Else it is the
            // address alone.
            if (!row.IsNull("address"))
            {
                if (!row.IsNull("anlzref"))
                    text = row["anlzref"].ToString() + "@" + row["address"].ToString();
                else if ((!row.IsNull("loop")) && ((int)row["loop"] > 0))
                    text = row["loop"].ToString() + "/" + row["unit"].ToString() + "@" + row["address"].ToString();
                else
                    text = row["address"].ToString();
            }

            return text;
        }

        private string GetType(int rowIndex, int colIndex)
        {
            DataRow row = _host.DefaultView[rowIndex].Row;
            string text = "";

            if (!row.IsNull("type"))
            {
                // Screen text 3 is split on commas, and type n (1-based) picks entry n-1. A type
                // of zero or below, or above the entry count, shows "??". A null type gives an
                // empty cell.
                text = HMIForm.HMIText.GetScreenText(_screenID, 3);
                string[] crits = text.Split(new char[] { ',' });

                if (((int)row["type"] > 0) && ((int)row["type"] <= crits.Length))
                    text = crits[(int)row["type"] - 1];
                else
                    text = "??";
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
