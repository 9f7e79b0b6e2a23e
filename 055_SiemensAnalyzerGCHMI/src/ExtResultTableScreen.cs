/*
 * Shows the extresult table in the shared HMI data grid and lets the user assign or clear a limit
 * on each row. The constructor loads extresult as an active table and the limit list as a static
 * table. It appends two computed string columns, hooks change handlers, builds the grid columns
 * and can reselect a row saved in the screen context. In row-detail view, detail row 6 ("limit")
 * is edited from a list: F4 commits the choice and writes limitapp/limitref back with an SQL
 * update, and F5 opens the limits screen after storing the row's keys in the context. Release
 * unhooks the handlers and drops the tables.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using Siemens.MelveTra.GC.DbAccess;
namespace Siemens.Analyzer.GC.HMI
{
	internal class ExtResultTableScreen : TableScreenBase
	{
		/// <summary>
		/// Bound to the grid and read by every cell callback; holds all extresult rows plus the
		/// added "limit" and "result" columns.
		/// </summary>
		private DataTable _extresult;
		/// <summary>
		/// GetLimit calls Rows.Find with (limitapp, limitref), so this table needs a two-column
		/// primary key in that order.
		/// </summary>
		private DataTable _limit;
		/// <summary>
		/// Overwritten on each GetResult call, so it only ever holds the latest lookup.
		/// </summary>
		private DataTable _result;
        public ExtResultTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
		{
			//give screen its correct ID
			_screenID = ScreenID.ExtresultTableScreen;

            string sqlString = string.Empty;
			
			// Database setup
            _extresult = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("extresult"));
            
            sqlString = "select application_id, limit_id, name from limit";
            _limit = LocalHMIForm._dbConnection.CreateStaticTable(sqlString);

            
			// Starts empty for every row; it only receives the value picked in the list editor,
			// which F4 later parses as an int.
			DataColumn c1 = new DataColumn("limit",System.Type.GetType("System.String"));
            _extresult.Columns.Add(c1);

            // Never assigned; the grid shows the text from GetResult for this column instead.
            DataColumn c2 = new DataColumn("result", System.Type.GetType("System.String"));
			_extresult.Columns.Add(c2);

            

            _extresult.DefaultView.ListChanged += new ListChangedEventHandler(DataView_ListChanged);
            // Only changes to limitref are acted on, in OnExtresultColumnChanged.
            _extresult.ColumnChanged += new DataColumnChangeEventHandler(OnExtresultColumnChanged);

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

			// With no rows, only the base keys are set up.
			if (_extresult.Rows.Count > 0)
			{
				if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
				{
					// Table view offers F7 with common text 26 and hides F1.
					SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
					ShowFunctionKey7(true);
					ShowFunctionKey1(false);
				}
				else 
				{						
					// During an edit, F5 keeps its current state until F4 ends the edit.
					if(!HMIForm.TableDataGrid.Editing)
					{
						ShowLimitKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
					}
				}
			}

		}

		protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
		{
			if (!_ignoreSelectionChange && _extresult.Rows.Count > 0)
			{
				if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
				{
					ShowLimitKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
				}
			}
			
			base.OnSelectionChanged(sender, e);
		}

		private void OnExtresultColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			// A new limitref can change both F5's visibility and the text GetLimit returns, so the
			// key is re-evaluated and the grid repainted.
			if (e.Column.ColumnName == "limitref")
			{
				ShowLimitKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
				HMIForm.TableDataGrid.Invalidate();
			}
		}

		public override bool ProcessKey(Keys key)
		{
			bool handled = false;
   
            string sqlString = "";
            DataRow theRow;

			switch(key)
			{
				case Keys.F4:
					if (HMIForm.TableDataGrid.Editing)
					{
                        // The row is captured before AcceptEdit so the committed "limit" value can
                        // be read from it afterwards.
                        theRow = HMIForm.TableDataGrid.CurrentDataRow;
						HMIForm.AcceptEdit();

						// Detail index 6 is the seventh column style, "limit" (anlz_id, remapp,
						// remstr, resnum, result_name and saved_value come before it). Reordering
						// the columns in SetupTableDataGrid breaks this check.
						if (!theRow.IsNull("limit") && HMIForm.TableDataGrid.CurrentDetailRowIndex == 6)
						{
                            // -1 is the "null" entry that GetLimitList appends. Picking it clears
                            // both columns; any other id is stored with CurrentApplicationID, the
                            // same application GetLimitList filtered on. The four key values are
                            // joined into the statement as text.
                            if (int.Parse(theRow["limit"].ToString()) == -1)
                            {
                                sqlString = "update extresult set limitapp = null, limitref=null where anlz_id = " + theRow["anlz_id"].ToString() + " and remapp = " + theRow["remapp"].ToString() + " and remstr = " + theRow["remstr"].ToString() + " and resnum = " + theRow["resnum"].ToString();
                            }
                            else
                            {
                                sqlString = "update extresult set limitapp = " + HMIForm.CurrentApplicationID + ",limitref=" + theRow["limit"].ToString() + " where anlz_id = " + theRow["anlz_id"].ToString() + " and remapp = " + theRow["remapp"].ToString() + " and remstr = " + theRow["remstr"].ToString() + " and resnum = " + theRow["resnum"].ToString();
                            }
                            HMIForm.ExecuteSQL(sqlString);
						// Re-runs selection handling so F5 is shown or hidden for the current
						// row's limit state.
						OnSelectionChanged(this, new Siemens.Analyzer.GC.HMI.HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentDetailRowIndex));
						}

						UpdateFunctionKeys();
						handled = true;
					}
					break;
				case Keys.F5:
					//select limits
					if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails &&	!HMIForm.TableDataGrid.Editing)
					{
						ShowLimitScreen();
						handled = true;
					}
					break;
				// Back clears the context but stays unhandled, so the base class still processes
				// the key.
				case Keys.Back:
					HMIForm.ScreenContext = "";
					break;
			}

			if (!handled)
				handled = base.ProcessKey(key);

			return handled	;
		}


		private void SetupTableDataGrid() 
		{
			List<ColumnStyle> columnStyles = new List<ColumnStyle>();
			// Every column width below is multiplied by the LCD scaling factor.
			int scale = HMIForm._lcdScalingFactor;

            // The first eight styles are always added. Only "limit" is editable, and its list
            // comes from GetLimitList; the rest are read-only.
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 15),
                                                HMIForm.HMIText.GetScreenText(_screenID, 8),
                                                "anlz_id", 25 * scale, HMIEditType.NotEditable, true));

            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12),
                                                HMIForm.HMIText.GetScreenText(_screenID, 2),
                                                "remapp", 25 * scale, HMIEditType.NotEditable, true));

            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 13),
                                                HMIForm.HMIText.GetScreenText(_screenID, 3),"remstr",
                                                25 * scale, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 14),
                                                HMIForm.HMIText.GetScreenText(_screenID, 4), "resnum",
                                                25 * scale, HMIEditType.NotEditable, true));
			columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 7),
                                                HMIForm.HMIText.GetScreenText(_screenID, 7),"result_name",
												100 * scale, HMIEditType.NotEditable, true));
			columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 17),
                                                HMIForm.HMIText.GetScreenText(_screenID, 17),"saved_value",
                                                45 * scale, "F4",HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 18),"limit",
                                                100 * scale, HMIEditType.List, true,
                                                new ColumnStyle.CellTextDelegate(GetLimit),
                                                new ColumnStyle.CellListDelegate(GetLimitList)));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 19),"result",
                                                35 * scale, HMIEditType.NotEditable, true,
                                                new ColumnStyle.CellTextDelegate(GetResult)));

            // The application_id, stream_id and result_index columns appear only when the loaded
            // table contains them.
            if (_extresult.Columns.Contains("application_id"))
            {
                columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 12), "application_id", 25 * scale, HMIEditType.NotEditable, true));
                columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 13), "stream_id", 25 * scale, HMIEditType.NotEditable, true));
                columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 14), "result_index", 25 * scale, HMIEditType.NotEditable, true));
            }

            if (_extresult.Columns.Contains("timestamp"))
            {
                columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, 87),
                    HMIForm.HMIText.GetScreenText(ScreenID.Common, 87), "timestamp",
                    50*scale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetTimestamp)));
            }

			HMIForm.TableDataGrid.ColumnStyles = columnStyles;
			HMIForm.TableDataGrid.DataTable = _extresult;
			HMIForm.TableDataGrid.SetCurrentRowDetailColumns(
				"Field",
                100 * scale, "Value",
				120*scale);

			// Restores the row that ShowLimitScreen left. ScreenContext holds
			// "anlz_id,remapp,remstr" and ScreenContextId holds resnum; for example, "3,1,2" with
			// id 5 gives the key {3,1,2,5}. Rows.Find matches it against the table's primary key
			// in that order.
			if (HMIForm.ScreenContextId > 0 && HMIForm.ScreenContextLimit != string.Empty)
			{
				string[] keyValues = HMIForm.ScreenContext.Split(new char[]{','});
				object[] keys = new object[] {int.Parse(keyValues[0]), int.Parse(keyValues[1]), int.Parse(keyValues[2]),
												 HMIForm.ScreenContextId};

				DataRow currentRow = _extresult.Rows.Find(keys);

				if (currentRow != null)
				{
					HMIForm.TableDataGrid.SetCurrentDataRow(currentRow, true);
				}

				// The contexts are cleared even when no row matched, so the restore is attempted
				// only once.
				HMIForm.ClearContexts(true, true, true, true, true, true, true);
			}

			ShowTable(true);
		}

		protected override void Release()
		{
			_extresult.DefaultView.ListChanged -= new ListChangedEventHandler(DataView_ListChanged);

			// The ListChanged unhook above reads _extresult before this null check.
			if (_extresult != null)
			{
				_extresult.ColumnChanged -= new DataColumnChangeEventHandler(OnExtresultColumnChanged);
				_extresult.Dispose();
				_extresult = null;
			}

			// _result and _limit are dropped without Dispose.
			if (_result != null)
			{
				_result = null;
			}
            if (_limit != null)
            {
                _limit = null;
            }
			base.Release();
		}

        /// <summary>
        /// Returns "none" when rowIndex is outside the default view, limitapp is null or no limit
        /// row matches. A match with limitref 4 and name "High" gives "4 High"; with a null name it
        /// gives just "4".
        /// </summary>
        private string GetLimit(int rowIndex, int colIndex)
        {
            string limitStr = "none";
            if (_extresult != null && rowIndex >= 0 && _extresult.DefaultView.Count > rowIndex)
            {
                DataRow theRow = _extresult.DefaultView[rowIndex].Row;
                if (!theRow.IsNull("limitapp"))
                {
                    object[] keys = new object[] { (int)theRow["limitapp"], (int)theRow["limitref"] };
                    DataRow row = _limit.Rows.Find(keys);
                    if (row != null)
                    {
                        if (!row.IsNull("name"))
                        {
                            limitStr = theRow["limitref"].ToString() + " " + row["name"].ToString();
                        }
                        else
                        {
                            limitStr = theRow["limitref"].ToString();
                        }
                    }

                }
            }
            return limitStr;
        }

        private string GetTimestamp(int rowIndex, int colIndex)
        {
            string timestamp = "";
            // Gives an empty string when the row is out of range or has no timestamp.
            if (_extresult != null && rowIndex >= 0 && _extresult.DefaultView.Count > rowIndex)
            {
                DataRow theRow = _extresult.DefaultView[rowIndex].Row;
                if (theRow != null && !theRow.IsNull("timestamp"))
                {
                    timestamp = HMIForm.ToLocalDateTimeString((DateTime)theRow["timestamp"]);
                }
            }
            return timestamp;
        }
		
		/// <summary>
		/// Runs one database query on every call, keyed on resapp, resstrm and resref. A match with
		/// resref 7 and name "CO2" gives "7 CO2". No match or a null name gives "7", and a null
		/// resapp gives "none".
		/// </summary>
		private string GetResult(int rowIndex, int colIndex)
		{
			string res = "none";
			if (_extresult != null && rowIndex >= 0 && _extresult.DefaultView.Count > rowIndex)
			{
				DataRow theRow = _extresult.DefaultView[rowIndex].Row;
				if (!theRow.IsNull("resapp"))
				{
					
					string sqlString = "select application_id, stream_id, result_index, result_name from result " +
						" where application_id =" + theRow["resapp"].ToString() +  " and stream_id = " + theRow["resstrm"].ToString() +
						" and result_index = " + theRow["resref"].ToString();

                    _result = LocalHMIForm._dbConnection.CreateStaticTable(sqlString);

					if (_result != null && _result.Rows.Count > 0 && !_result.Rows[0].IsNull("result_name"))
					{
						res = theRow["resref"].ToString() + " " + _result.Rows[0]["result_name"].ToString();
					}
					else
					{
						res = theRow["resref"].ToString();
					}
				}
			}
			return res;
		}

		private void ShowLimitKey(int rowIndex)
		{
			// rowIndex is a position in the default view, as the grid reports it.
			DataRow theRow = _extresult.DefaultView[rowIndex].Row;
			// F5 is offered only when the row already has a limit and detail row 6 is selected,
			// which is the condition F5 checks in ProcessKey before ShowLimitScreen runs.
			if (!theRow.IsNull("limitref") && HMIForm.TableDataGrid.CurrentDetailRowIndex == 6)
			{		
				SetFunctionKeyText(Keys.F5, 26);
				ShowFunctionKey5(true);
			}
			else
			{
				ShowFunctionKey5(false);
			}
		}

		private void ShowLimitScreen()
		{
			DataRow theRow = HMIForm.TableDataGrid.CurrentDataRow;
			//set to the limits screen
			//set the context
			HMIForm.ScreenContext = theRow["anlz_id"].ToString() + "," + theRow["remapp"].ToString() + "," + theRow["remstr"].ToString();  
			HMIForm.CurrentApplicationID = (int) theRow["limitapp"];
			HMIForm.ScreenContextId = (int)theRow["resnum"];
			HMIForm.ScreenContextLimit = theRow["limitref"].ToString();
			// The state change comes last, after the context and application id it relies on have
			// been set.
			HMIForm.ChangeUIState(UIState.Limits);
		}

		/// <summary>
		/// Lists only the limits of CurrentApplicationID, as "id name" or just "id" when the name
		/// is null.
		/// </summary>
		private List<NamedValue> GetLimitList(int rowIndex, int colIndex)
		{
			List<NamedValue> limitList = new List<NamedValue>();
			foreach(DataRow row in _limit.Rows)
			{
				if ((int)row["application_id"] != HMIForm.CurrentApplicationID)
				{
					continue;
				}
				if (!row.IsNull("name"))
				{
					limitList.Add(new NamedValue(row["limit_id"].ToString() + " " + row["name"].ToString(), (int)row["limit_id"]));
				}
				else
				{
                    limitList.Add(new NamedValue(row["limit_id"].ToString(), (int)row["limit_id"]));
				}
			}

			// Appended last with value -1, which F4 turns into clearing limitapp and limitref.
			limitList.Add(new NamedValue("null", -1));
			return limitList;
		}

	}

}
