/*
 * Lists rows of the parameter table in the shared table grid, optionally limited to the parameter
 * ids carried in HMIForm.ScreenContext. The constructor turns that comma-separated context into an
 * id list, builds and runs the select, hooks DataView_ListChanged on the table's default view,
 * binds the grid and calls Update. Value, qualifier type and qualifier id appear both as read-only
 * columns and as editable ones. qtype is shown and picked through GetQtype and GetQtypeList, which
 * both read the same screen text. Release unhooks the handler before disposing the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace Siemens.Analyzer.GC.HMI
{
    internal class ParameterTableScreen : TableScreenBase
    {
        /// <summary>
        /// Result of the constructor's query; null after Release, which UpdateFunctionKeys checks
        /// for.
        /// </summary>
        private DataTable _parameter;
		

        public ParameterTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.ParameterTableScreen;

            string gid = "";
            try
            {
                // Example: a context of "3, 7,V2" gives gid "3,7,". Entries whose first character
                // is V are skipped, and the rest are trimmed and parsed, with non-numbers dropped.
                if (HMIForm.ScreenContext != "")
                {
                    string[] gids = HMIForm.ScreenContext.Split(',');

                    foreach (string gs in gids)
                    {
                        int pid;
                        if (gs.Substring(0,1).ToUpper() != "V" && int.TryParse(gs.Trim(), out pid))
                        {
                            gid = gid + pid + ",";
                        }
                    }
                }
            }
            catch
            {
                // An empty entry, as in "3,,7", makes Substring throw, and clearing gid here means
                // the query below runs without any id filter.
                gid = "";
            }

            string SQLquery = "select appcontext, streamcontext, parameter_id, parameter_name, qid, qtype, value from parameter ";

            // Without ids there is no where clause, so rows of every application are loaded. With
            // ids, only rows whose appcontext is -1 or the current application are kept.
            if (gid != "")
            {
                SQLquery = SQLquery + " where parameter_id in (" + gid.TrimEnd(',') + ") and appcontext in(-1," + this.HMIForm.CurrentApplicationID + ")" ;
            }

            SQLquery = SQLquery + " order by appcontext,streamcontext,parameter_id";

            this._parameter = LocalHMIForm._dbConnection.CreateActiveTable(SQLquery);
			// Release removes this handler again before the table is disposed.
			this._parameter.DefaultView.ListChanged += new ListChangedEventHandler(this.DataView_ListChanged) ;

            this.SetupTableDataGrid();
            this.Update();
        }
	
        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);
            // The second top line shows the raw ScreenContext string, including entries that were
            // skipped when building the id list.
            this.HMIForm._lbl2.Text = HMIForm.ScreenContext;
            ShowTopText2(true);
			base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            // F7 is offered only in table view with at least one row; F1 stays visible only while
            // the grid is editing.
            if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && this._parameter != null && this._parameter.Rows.Count > 0)
            {
                SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                ShowFunctionKey7(true);
            }

            if (!this.HMIForm.TableDataGrid.Editing)
            {
                ShowFunctionKey1(false);
            }
        }
	
        public override bool ProcessKey(Keys key)
		{
			// handled is still false at this point, so every key goes to base.ProcessKey.
			bool handled = false;

			if (!handled)
			{
				handled = base.ProcessKey(key);
			}
			return handled;
		}
	
		
		private void SetupTableDataGrid()
        {
            List<ColumnStyle> cols = new List<ColumnStyle>();

			int f = this.HMIForm._lcdScalingFactor;

			// The identification columns pass the same header in both text slots.
			cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 11), this.HMIForm.HMIText.GetScreenText(this._screenID, 11), "appcontext", 20 * f, HMIEditType.NotEditable, true));
			cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 12), this.HMIForm.HMIText.GetScreenText(this._screenID, 12), "streamcontext", 20 * f, HMIEditType.NotEditable, true));
			cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 13), this.HMIForm.HMIText.GetScreenText(this._screenID, 13), "parameter_id", 25 * f, HMIEditType.NotEditable, true));
			cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 14), this.HMIForm.HMIText.GetScreenText(this._screenID, 14), "parameter_name", 80 * f, HMIEditType.NotEditable, true));
			// value, qtype and qid each get two styles: a read-only one with the header in the
			// first slot, and one with an empty first slot, the header in the second slot and an
			// edit type of String, List or PositiveInteger.
			cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 15), "", "value", 60 * f, HMIEditType.NotEditable, true));
			cols.Add(new ColumnStyle("", this.HMIForm.HMIText.GetScreenText(this._screenID, 15), "value", 60 * f, HMIEditType.String, true));
			cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 16), "", "qtype", 60 * f, HMIEditType.NotEditable, true, this.GetQtype));
			cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 17), "", "qid", 40 * f, HMIEditType.NotEditable, true));
			cols.Add(new ColumnStyle("", this.HMIForm.HMIText.GetScreenText(this._screenID, 16), "qtype", 60 * f, HMIEditType.List, true, this.GetQtype, this.GetQtypeList));
			cols.Add(new ColumnStyle("", this.HMIForm.HMIText.GetScreenText(this._screenID, 17), "qid", 40 * f, HMIEditType.PositiveInteger, true));

            this.HMIForm.TableDataGrid.ColumnStyles = cols;
			// Headings and widths for the current-row detail columns, scaled by the same LCD
			// factor as the grid columns.
			this.HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * f, "Value", 120 * f);
            this.HMIForm.TableDataGrid.DataTable = this._parameter;
            this.ShowTable(true);
        }

        protected override void Release()
        {
			if (this._parameter != null)
			{
				this._parameter.DefaultView.ListChanged  -= new ListChangedEventHandler(this.DataView_ListChanged) ;
				this._parameter.Dispose();
				this._parameter = null;
			}

            base.Release();
        }

        private string GetQtype(int rowIndex, int colIndex)
        {
            // Screen text 4 is read as comma-separated "number name" pairs, and the name whose
            // number equals qtype is returned. For pairs "0 a, 1 b" and qtype 1 the result is "b".
            // A null qtype gives "none", and an unmatched value returns the whole text.
            DataRow dr = _parameter.DefaultView[rowIndex].Row;
            string str = "none";

            if (!dr.IsNull("qtype"))
            {
                str = this.HMIForm.HMIText.GetScreenText(ScreenID.ParameterTableScreen, 4);
                // The cell is unboxed directly, so qtype must hold an int.
                int val = (int)dr["qtype"];

                string[] qs = str.Split(',');
                foreach(string s in qs)
                {
                    string[] sx = s.Trim().Split(' ');
                    if (int.Parse(sx[0]) == val)
                    {
                        str = sx[1];
                    }
                }
            }

            return str;
        }
		
		private List<NamedValue> GetQtypeList(int rowIndex, int colIndex)
		{
			// Adds one NamedValue per pair of screen text 4, with the untrimmed pair text as its
			// name and the leading number as its value; these are the same numbers that GetQtype
			// matches.
			List<NamedValue> namedValues = new List<NamedValue>();

			string str = this.HMIForm.HMIText.GetScreenText(ScreenID.ParameterTableScreen, 4);

			string[] qs = str.Split(',');
			foreach(string s in qs)
			{
				string[] sx = s.Trim().Split(' ');
				namedValues.Add(new NamedValue(s,int.Parse(sx[0])));
			}
 
			return namedValues;
		}
    }
}
