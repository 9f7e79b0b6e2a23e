/*
 * Shows the result rows of the current application and stream in an editable grid and keeps them
 * tied to the database and to the stream table the form shares. SetQuery loads the rows and the
 * limit names, sets the title from the stream row and wires the change handlers, then
 * SetupTableDataGrid builds the columns and hands the table to the grid. Key presses either write
 * flags or links back with SQL or edit the selected row in place. Release must undo the handlers
 * and the stream view filter that SetQuery installs, because both live on tables other screens
 * also use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
	internal class ResultsTableScreen : TableScreenBase
	{
		#region Data members

		/// <summary>
		/// Result rows loaded by SetQuery, plus four unbound string columns (limit, ao, do, info)
		/// added after loading; disposed and replaced on each SetQuery.
		/// </summary>
		private DataTable		_result;
		/// <summary>
		/// Limit ids and names of the current application; GetLimit looks rows up in it by
		/// (application_id, limit_id).
		/// </summary>
		private DataTable      _limit;
		/// <summary>
		/// Stream id taken at the last SetQuery; used for the stream view filter and for the key
		/// built in GetResultIndex.
		/// </summary>
		private int				_currentstream;
		private int				_currentapp;
		#endregion

		#region Construction/destruction

		/// <summary>
		/// Suppressing selection handling while SetQuery rebuilds the grid keeps OnSelectionChanged
		/// from acting on a half-built table; once the flag is cleared, the handler is run once by
		/// hand so the row key and function keys match the row the grid ends on.
		/// </summary>
		public ResultsTableScreen(LocalHMIForm frmHMI) : base(frmHMI)
		{
			_ignoreSelectionChange = true;
			_screenID = ScreenID.ResultsScreen;

			_currentapp    = HMIForm.CurrentApplicationID;
            _currentstream = HMIForm.CurrentStreamID;

			if( _currentapp == 0 )
			{
				_currentapp = HMIForm.CurrentApplicationID;
			}

			if( _currentstream == 0 )
			{
				_currentstream = HMIForm.CurrentStreamID;
			}

			SetQuery();

			_ignoreSelectionChange = false;
			OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));
		}
		#endregion

		#region Message handlers

		/// <summary>
		/// Builds the top line as "application: stream time" from a stream table row, e.g. "App1:
		/// Stream2 12:00:05"; if current_cyctime is DBNull the cast throws, the catch leaves the
		/// time empty and the title is still set.
		/// </summary>
		private void SetTitle(DataRow dr)
		{
			string app = "";
			string time = "";

			// With no result rows or no stream row the title keeps its old text, but the function
			// keys are still refreshed below.
			if(_result.Rows.Count > 0  && dr != null)
			{
				app = HMIForm.HMITables.GetApplicationName((int)dr["application_id"]);
				string name = dr["stream_name"].ToString();
				try
				{
					time = HMIForm.GetDisplayTime((DateTime)dr["current_cyctime"]);
				}
				catch
				{
				}
				SetTopText1Combined(1, app + ": " + name +" " + time);   
			}
			UpdateFunctionKeys();
		}

		public override void Update()
		{
			ShowAllTexts(false);
            ShowTopText1(true);

			base.Update();
		}

		/// <summary>
		/// Function keys are only set up when there are rows and no edit is open; otherwise only
		/// the base layout applies.
		/// </summary>
		protected override void UpdateFunctionKeys()
		{
			base.UpdateFunctionKeys();
			if(_result != null && _result.Rows.Count > 0 && HMIForm.TableDataGrid.Editing == false)
			{
				ShowFunctionKey1(false);

				// Table view offers F3, F4, F7 and F8. Their texts are always set, but the keys
				// stay visible only above Operate access; at Operate and below they are hidden
				// again.
				if(HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
				{
                    SetFunctionKeyText(Keys.F3, 24); // Start/Done
                    SetFunctionKeyText(Keys.F4, 25); // Save/LogNow

                    ShowFunctionKey3(true);
                    ShowFunctionKey4(true);
                    SetFunctionKeyText(Keys.F7, ScreenID.Common, 26); // Sort Rows
                    ShowFunctionKey7(true);
                    SetFunctionKeyText(Keys.F8, ScreenID.Common, (int)Common.Edit); // Details
                    ShowFunctionKey8(true);
					
					if(HMIForm.ScreenAccessLevel > HMIAccessLevel.Operate)
					{
						ShowFunctionKey3(true);
						ShowFunctionKey4(true);
						ShowFunctionKey7(true);
						ShowFunctionKey8(true);
					}
					else
					{
                        ShowFunctionKey3(false);
                        ShowFunctionKey4(false);
                        ShowFunctionKey7(false);
						ShowFunctionKey8(false);
					}
				}
				else
				{
					// In row details view the F5 limit key depends on the current detail row, and
					// F8 stays available.
					ShowLimitKey(HMIForm.TableDataGrid.CurrentDetailRowIndex);
					ShowFunctionKey8(true);
				}
			}
		}

		/// <summary>
		/// Both a new application and a new stream need a full reload, since every query and filter
		/// uses the current ids.
		/// </summary>
		public override void CurrentApplicationChanged(object sender, EventArgs e)
		{
			SetQuery();
		}

		public override void CurrentStreamChanged(object sender, EventArgs e)
		{
			SetQuery();
		}

		/// <summary>
		/// Rebuilds the form's CurrentTableRowKey from the primary key values of the selected row,
		/// so other screens can find the same result row again.
		/// </summary>
		protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
		{
			if(_ignoreSelectionChange == false)
			{
				// The limit key is only reconsidered in row details view and only when selection
				// handling is not suppressed.
				if(HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
				{
					if(_result != null && _result.Rows.Count > 0)
					{
						ShowLimitKey(HMIForm.TableDataGrid.CurrentTableRowIndex);			
					}
				}
			}

			if(_result != null && _result.Rows.Count > 0)
			{
				DataColumn[] colarray = _result.PrimaryKey;
		
				// The key is cleared first, so a negative row index or a deleted row leaves it
				// empty rather than stale.
				_frmHMI.CurrentTableRowKey.Clear();
				if(_frmHMI.TableDataGrid.CurrentTableRowIndex >= 0)
				{
					foreach(DataColumn key in colarray)
					{
						// CurrentTableRowIndex indexes _result.Rows directly, not the sorted
						// DefaultView.
						DataRow dr = _result.Rows[_frmHMI.TableDataGrid.CurrentTableRowIndex];
						if(dr.RowState != DataRowState.Deleted)
						{
							_frmHMI.CurrentTableRowKey.Add(dr[key.ColumnName]);
						}
                    }
				}
			}	

			base.OnSelectionChanged(sender, e);
		}

		/// <summary>
		/// Subscribed to the shared stream table, so it fires for every stream row; only a new
		/// cycle time of the stream on show refreshes the title.
		/// </summary>
		public void OnStreamColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if ( ((int)e.Row["application_id"] == HMIForm.CurrentApplicationID) &&
				 ((int)e.Row["stream_id"] == HMIForm.CurrentStreamID) &&
				 (e.Column.ColumnName == "current_cyctime") &&
				 (e.ProposedValue != null) )
			{
               SetTitle(e.Row);
			}
		}
		#endregion

		#region Function keypress handling

		/// <summary>
		/// Keys not handled here, or handled only under conditions that are not met, fall through
		/// to the base screen.
		/// </summary>
		public override bool ProcessKey(Keys key)
		{
			bool handled = false;
			string	sql = "";
			switch(key)
			{
				case Keys.F3:
					if(HMIForm.TableDataGrid.Editing == false)
					{
						// F3 outside editing sets the trtnow flag on this stream's stream_method
						// row; the database side acts on the flag.
						sql = "update stream_method set trtnow = true where application_id = " + HMIForm.CurrentApplicationID + " and stream_id =" + HMIForm.CurrentStreamID; 
						HMIForm.ExecuteSQL(sql);
						UpdateFunctionKeys();
						handled = true;
					}
                    break;
				case Keys.F4:
               //Save Edit
					if(HMIForm.TableDataGrid.Editing == true)
					{
						// F4 while editing commits the edit first, so the list choice is already
						// in the row's limit, ao or do column before it is read.
						HMIForm.AcceptEdit();
                        DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
                        // The detail row index picks which link was edited: 11 for limit, 5 for
                        // ao, 6 for do. The value -1 comes from the "null" entry the list
                        // delegates append and clears both link fields.
                        if(HMIForm.TableDataGrid.CurrentDetailRowIndex == 11 && !row.IsNull("limit"))
                        {
                            if(int.Parse(row["limit"].ToString()) == -1)
                            {
                                sql = "update result set limitapp = null, limitref=null where application_id = " +
                                HMIForm.CurrentApplicationID + " and stream_id = " +
                                row["stream_id"].ToString() + " and result_index = " + row["result_index"].ToString();
                            }
                            else
                            {
                                // Any other id links the result to that item of the current
                                // application, e.g. choosing limit 3 writes limitapp = current
                                // application id and limitref = 3.
                                sql = "update result set limitapp = " +
                                HMIForm.CurrentApplicationID + ",limitref=" + row["limit"].ToString() + " where " +
                                "application_id = " +
                                HMIForm.CurrentApplicationID + " and stream_id = " +
                                row["stream_id"].ToString() + " and result_index = " + row["result_index"].ToString();
                            }
                            HMIForm.ExecuteSQL(sql);
                        }
                        else if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 5 && !row.IsNull("ao"))
                        {
                            // Same rule for the analog output link: -1 clears aoapp and aoref, any
                            // other id stores it with the current application id.
                            if (int.Parse(row["ao"].ToString()) == -1)
                            {
                                sql = "update result set aoapp = null, aoref=null where application_id = " +
                                HMIForm.CurrentApplicationID + " and stream_id = " +
                                row["stream_id"].ToString() + " and result_index = " + row["result_index"].ToString();
                            }
                            else
                            {
                                sql = "update result set aoapp = " +
                                HMIForm.CurrentApplicationID + ",aoref =" + row["ao"].ToString() + " where " +
                                "application_id = " +
                                HMIForm.CurrentApplicationID + " and stream_id = " +
                                row["stream_id"].ToString() + " and result_index = " + row["result_index"].ToString();
                            }
                            HMIForm.ExecuteSQL(sql);
                        }
                        else if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 6 && !row.IsNull("do"))
                        {
                            // Same rule for the digital output link through doapp and doref.
                            if (int.Parse(row["do"].ToString()) == -1)
                            {
                                sql = "update result set doapp = null, doref=null where application_id = " +
                                HMIForm.CurrentApplicationID + " and stream_id = " +
                                row["stream_id"].ToString() + " and result_index = " + row["result_index"].ToString();
                            }
                            else
                            {
                                sql = "update result set doapp = " +
                                HMIForm.CurrentApplicationID + ",doref =" + row["do"].ToString() + " where " +
                                "application_id = " +
                                HMIForm.CurrentApplicationID + " and stream_id = " +
                                row["stream_id"].ToString() + " and result_index = " + row["result_index"].ToString();
                            }
                            HMIForm.ExecuteSQL(sql);
                        }
                        UpdateFunctionKeys();
						// The selection handler is run again so the key and the F5 limit key
						// follow the committed values.
						OnSelectionChanged(this, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentDetailRowIndex));
						handled = true;
					}
					else
					{
						// F4 outside editing sets the lognow flag on this stream's stream_method
						// row.
						sql = "update stream_method set lognow = true where application_id = " + HMIForm.CurrentApplicationID + " and stream_id =" + HMIForm.CurrentStreamID; 
						HMIForm.ExecuteSQL(sql);
						handled = true;
					}
					break;
				case Keys.F5:
               //Show Limit Screen
					if((HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails) &&
						(HMIForm.TableDataGrid.Editing == false) )
					{
						// F5 opens the limit screen only from row details view and only when no
						// edit is open.
						ShowLimitScreen();
						handled = true;
					}
					break;
				case Keys.F8:
					// F8 opens the edit box on the buffered and saved values of the current row,
					// both shown with format F4, and only when the F8 key is visible, which in
					// table view needs access above Operate.
					if((HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table) && HMIForm._btnF8.Visible)
					{
						_frmHMI._editBox.SetupTitle(HMIForm.TableDataGrid.CurrentDataRow["result_name"].ToString());
						_frmHMI._editBox.SetupAttributes(
                        HMIForm.HMIText.GetScreenText(_screenID, 12),
                        HMIForm.TableDataGrid.CurrentDataRow["buffered_value"],
							"F4",
                        HMIForm.HMIText.GetScreenText(_screenID, 13),
							HMIForm.TableDataGrid.CurrentDataRow["saved_value"],
							"F4");

						if(_frmHMI._editBox.DoModal() == DialogResult.OK)
						{
							// Both values are written into the grid row only on OK; cancelling
							// leaves the row untouched.
							HMIForm.TableDataGrid.CurrentDataRow["buffered_value"] = _frmHMI._editBox.GetAttribute1();
							HMIForm.TableDataGrid.CurrentDataRow["saved_value"] = _frmHMI._editBox.GetAttribute2();
						}
						handled = true;
					}
					break;
                case Keys.Decimal:
                case Keys.Delete: // NumPad . key on new kybd
					// The numpad decimal key, which some keyboards send as Delete, jumps to the
					// result whose index was typed as digits into _numkeyin.
					if((HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table) &&
						(HMIForm.TableDataGrid.Editing == false) )
					{
                       int keyin;
						try
						{
                           // Empty or non-numeric input throws here, the catch swallows it, and
                           // the digits and selection stay as they were.
                           keyin = int.Parse(_numkeyin);
                           HMIForm.TableDataGrid.CurrentTableRowIndex = GetResultIndex(keyin);
							_numkeyin = string.Empty;
							HMIForm.TableDataGrid.Refresh();
						}
						catch
						{
                     }
						handled = true;
					}
					break;
			}
			if(handled == false)
			{
				handled = base.ProcessKey(key);
			}

			return handled;
		}

		#endregion

		#region Query related

		/// <summary>
		/// Reloads everything for the current application and stream; the order matters, since the
		/// title, handlers and grid setup all use the new _result.
		/// </summary>
		private void SetQuery()
		{
			_currentapp = HMIForm.CurrentApplicationID;
            _currentstream = HMIForm.CurrentStreamID;
			//Clear out results
			if(_result != null)
			{
				_result.Dispose();
			}

			string sqlstring = string.Empty;
			// Databases newer than 4.1 have a pgmval column in the result table; older ones get
			// the same query without it.
			if(HMIForm.DatabaseVersion > 4.1f)
			{
				sqlstring = "select application_id, stream_id, result_index, aoapp, aoref, " + 
					"buffered_value,result_type,channel, compare_dev_percent, compare_margin, " + 
					"compare_state, compare_value, cycle_runtime,decimal_places, doapp, " + 
					"doref, host_euhi, limitapp, limitref, logval, method_id, pgmval, result_name," +
					"saved_time, saved_value, status, trtval, value_units " +
					"from result where application_id = " + HMIForm.CurrentApplicationID + " and " +
					"stream_id = " + HMIForm.CurrentStreamID + " " +
					"order by result_index";
			}
			else
			{
				sqlstring = "select application_id, stream_id, result_index, aoapp, aoref, " + 
					"buffered_value,result_type,channel, compare_dev_percent, compare_margin, " + 
					"compare_state, compare_value, cycle_runtime,decimal_places, doapp, " + 
					"doref, host_euhi, limitapp, limitref, logval, method_id,result_name," +
					"saved_time, saved_value, status, trtval, value_units " +
					"from result where application_id = " + HMIForm.CurrentApplicationID + " and " +
					"stream_id = " + HMIForm.CurrentStreamID + " " +
					"order by result_index";
			}
			_result	= LocalHMIForm._dbConnection.CreateActiveTable(sqlstring);

            // The limit, ao and do columns hold the choices of the list editors, which F4 turns
            // into SQL; info is filled only by GetInfo for display.
            DataColumn metcol = new DataColumn("limit", System.Type.GetType("System.String"));
            _result.Columns.Add(metcol);

            DataColumn aocol = new DataColumn("ao", System.Type.GetType("System.String"));
			_result.Columns.Add(aocol);

			DataColumn docol = new DataColumn("do", System.Type.GetType("System.String"));
			_result.Columns.Add(docol);

			DataColumn infocol = new DataColumn("info", System.Type.GetType("System.String"));
            _result.Columns.Add(infocol);

			// Limit names are loaded once per query so GetLimit can show them without a query per
			// cell.
			sqlstring = "select application_id, limit_id, name from limit where " +
				"application_id = " + HMIForm.CurrentApplicationID +" " + 
				"order by limit_id";

			if(_limit != null)
			{
				_limit = null;
			}
			_limit	= LocalHMIForm._dbConnection.CreateStaticTable(sqlstring);
			
			// Filtering the shared stream view to the current application and stream lets its
			// first row serve as this screen's title source; Release removes the filter.
			DataView dv = HMIForm.HMITables.stream.DefaultView;
			dv.RowFilter = "application_id = " + _currentapp + " and stream_id = " + _currentstream;

			// Cell delegates get DefaultView row indexes, so they see rows in result_index order.
			_result.DefaultView.Sort = "result_index";
			if(dv.Count > 0)
			{
				SetTitle(dv[0].Row);
			}

			// Removing the handler before adding it keeps repeated SetQuery calls from subscribing
			// it twice.
			HMIForm.HMITables.stream.ColumnChanged -= new DataColumnChangeEventHandler(OnStreamColumnChanged);
			HMIForm.HMITables.stream.ColumnChanged += new DataColumnChangeEventHandler(OnStreamColumnChanged);
			// The ListChanged handler goes on the new table's view; the old table was disposed
			// above.
			_result.DefaultView.ListChanged += new ListChangedEventHandler(DataView_ListChanged);
			SetupTableDataGrid();
			Update();
		}

		/// <summary>
		/// Builds the grid columns in display order and selects the row saved as context on return
		/// from the limit screen.
		/// </summary>
		private void SetupTableDataGrid()
		{
			List<ColumnStyle> columnStyles = new List<ColumnStyle>();

			// Every column width is scaled by the LCD factor, e.g. a factor of 2 turns the
			// 30-pixel index column into 60.
			int ft = HMIForm._lcdScalingFactor;

			ColumnStyle column = new ColumnStyle("#", "", "result_index",30 * ft, HMIEditType.NotEditable, true);
			columnStyles.Add(column);


            column = new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 31), "application_id", 30 * ft, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(this.GetApplication));
			columnStyles.Add(column);


            column = new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11), HMIForm.HMIText.GetScreenText(_screenID, 11), "result_name", 75 * ft, HMIEditType.NotEditable, true);
			columnStyles.Add(column);


            column = new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 39), "cycle_runtime", 1 * ft, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetTime));
			columnStyles.Add(column);


			// The buffered value column is added only above Operate level. At Operate level and
			// below the saved value is shown read-only.
			if(HMIForm.ScreenAccessLevel > HMIAccessLevel.Operate)
			{
				//Let the editable number be editable
						column = new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12), 
						HMIForm.HMIText.GetScreenText(_screenID, 12),
						"buffered_value",
						40 * ft, "F4", HMIEditType.Float, true);
				columnStyles.Add(column);
			}
			//Lock them out
			if(HMIForm.ScreenAccessLevel <= HMIAccessLevel.Operate)
			{
                // At Operate level and below only the saved value is shown, read-only; above it
                // the buffered and saved values are both editable floats.
                column = new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 13),
                HMIForm.HMIText.GetScreenText(_screenID, 13),
						"saved_value",
						40 * ft, "F4", HMIEditType.NotEditable, true);
				columnStyles.Add(column);
			}
			else
			{
                column = new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 13),
                HMIForm.HMIText.GetScreenText(_screenID, 13),
						"saved_value",
						40 * ft, "F4", HMIEditType.Float, true);
				columnStyles.Add(column);
			}

            // List columns take two delegates, one for the cell text and one for the choices
            // offered while editing.
            column = new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 75), "ao", 40 * ft, HMIEditType.List, true, new ColumnStyle.CellTextDelegate(GetAO), new ColumnStyle.CellListDelegate(GetAOList));
			columnStyles.Add(column);


            column = new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 76), "do", 60 * ft, HMIEditType.List, true, new ColumnStyle.CellTextDelegate(GetDO), new ColumnStyle.CellListDelegate(GetDOList));
			columnStyles.Add(column);


            column = new ColumnStyle(" ", HMIForm.HMIText.GetScreenText(_screenID, 77), "value_units", 20 * ft, HMIEditType.NotEditable, true);
			columnStyles.Add(column);


            column = new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 78), "decimal_places", 100 * ft, HMIEditType.Integer, true);
			columnStyles.Add(column);


            column = new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 80), "logval", 50 * ft, HMIEditType.Integer, true);
			columnStyles.Add(column);


            column = new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 81), "trtval", 50 * ft, HMIEditType.Integer, true);
			columnStyles.Add(column);

            column = new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 82), "limit", 50 * ft, HMIEditType.List, true, new ColumnStyle.CellTextDelegate(GetLimit), new ColumnStyle.CellListDelegate(GetLimitList));
            columnStyles.Add(column);

			// The formula column is added only when the loaded table has one, since the queries
			// above do not select it.
			if(_result.Columns.Contains("formula") == true)
			{
                column = new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 48), "formula", 40 * ft, HMIEditType.NotEditable, true);
				columnStyles.Add(column);
			}

            column = new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 79), "host_euhi", 50 * ft, HMIEditType.Float, true);
			columnStyles.Add(column);


            column = new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 49), "", "info", 60 * ft, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetInfo));
            columnStyles.Add(column);


            column = new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 59),
                HMIForm.HMIText.GetScreenText(_screenID, 59), "result_type", 40 * ft, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetResultType));
            columnStyles.Add(column);


			HMIForm.TableDataGrid.ColumnStyles = columnStyles;
			
			HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * ft, "Value", 120 * ft);

			// The columns and detail layout are set before the table is bound, so the grid uses
			// them for the new data.
			HMIForm.TableDataGrid.DataTable = _result;

			// A context id and limit reference are left by ShowLimitScreen; on return the grid is
			// placed back on that result row.
			if(HMIForm.ScreenContextId > 0 && HMIForm.ScreenContextLimit != string.Empty)
			{
				//Try to locate the row in the list
				object[] keyvalues = {HMIForm.CurrentApplicationID, HMIForm.CurrentStreamID, HMIForm.ScreenContextId};
				// Find looks rows up by (application_id, stream_id, result_index); a result that
				// no longer exists leaves the selection unchanged.
				DataRow row = _result.Rows.Find(keyvalues);
				if(row != null)
				{
					HMIForm.TableDataGrid.SetCurrentDataRow(row, true);
				}

        // The contexts are cleared whether or not the row was found, so they are used only once.
        HMIForm.ClearContexts(false, false, true, true, true, true, true);
			}

			ShowTable(true);
		}

		/// <summary>
		/// Undoes what SetQuery set up before the base screen is released: both handlers, the
		/// result table and the filter and sort on the shared stream view.
		/// </summary>
		protected override void Release()
		{
			_result.DefaultView.ListChanged -= new ListChangedEventHandler(DataView_ListChanged);
			HMIForm.HMITables.stream.ColumnChanged -= new DataColumnChangeEventHandler(OnStreamColumnChanged);
			if(_result!=null)
			{
				_result.Dispose();
				_result = null;
			}
			DataView streambackup = HMIForm.HMITables.stream.DefaultView;
			streambackup.RowFilter = "";
			streambackup.Sort = "";

			if(_limit!=null)
			{
				_limit = null;
			}
			base.Release();
		}
		#endregion

		#region Display functions

		/// <summary>
		/// Formats cycle_runtime for display; a null or DBNull runtime shows as an empty cell.
		/// </summary>
		private string GetTime(int rowIndex, int colIndex)
		{
			string time = "";

			DataRow dr = _result.DefaultView[rowIndex].Row;
			object ob = dr["cycle_runtime"];
			if(ob != null && ob != DBNull.Value)
			{
				time = HMIForm.GetDisplayTime((DateTime) ob);
			}
			return time;
		}

		/// <summary>
		/// Lists the links a result has, each with a leading space, e.g. aoref and limitref set
		/// give " AO Limit".
		/// </summary>
		private string GetInfo(int rowIndex, int colIndex)
		{
			DataRow dr = _result.DefaultView[rowIndex].Row;

			string retString = "";

			if(dr.IsNull("aoref")==false)
			{
            retString += " AO";
			}
			if(dr.IsNull("doref")==false)
			{
            retString += " DO";
			}
			if(dr.IsNull("limitref")==false)
			{
            retString += " Limit";
			}
			if(_result.Columns.Contains("formula") == true && dr.IsNull("formula")==false)
			{
				retString += " Formula";
			}
			return retString;
		}

       /// <summary>
       /// Shows the analog output id the result is linked to, or an empty cell.
       /// </summary>
       private string GetAO(int rowIndex, int colIndex)
       {
           DataRow dr = _result.DefaultView[rowIndex].Row;

           string retString = "";    

           if (dr.IsNull("aoref") == false)
           {
               retString = dr["aoref"].ToString();
           }
           return retString;
       }
       /// <summary>
       /// Shows the digital output id the result is linked to, or an empty cell.
       /// </summary>
       private string GetDO(int rowIndex, int colIndex)
       {
           DataRow dr = _result.DefaultView[rowIndex].Row;

           string retString = "";

           if (dr.IsNull("doref") == false)
           {
               retString = dr["doref"].ToString();
           }
           return retString;
       }

       /// <summary>
       /// Shows "limitref name", e.g. "3 Alarm", or only the id when the limit has no name. It
       /// stays "none" for an out-of-range row, a result without limitapp, or a limit not found in
       /// _limit.
       /// </summary>
       private string GetLimit(int rowIndex, int colIndex)
       {
           string retString = "none";    
           if(_result != null && rowIndex >= 0 && _result.DefaultView.Count > rowIndex)
           {
                DataRow dr = _result.DefaultView[rowIndex].Row;

               if (dr.IsNull("limitapp") == false)
               {
                    object[] keyvalues = {(int)dr["limitapp"], (int)dr["limitref"]};
                    DataRow row = _limit.Rows.Find(keyvalues);
                    if(row != null)
                    {
                        if(row.IsNull("name") == false)
                        {
                            retString = dr["limitref"].ToString() + " " + row["name"].ToString();
                        }
                        else
                        {
                            retString = dr["limitref"].ToString();
                        }
                    }
               }
           }
           return retString;
       }

       /// <summary>
       /// Identifies a row as application/stream/result index, e.g. "1/2/5".
       /// </summary>
       private string GetApplication(int rowIndex, int colIndex)
       {
           DataRow dr = _result.DefaultView[rowIndex].Row;

           string retString = "";
           retString = (int)dr["application_id"] + "/" + (int)dr["stream_id"] + "/" + (int)dr["result_index"];
           return retString;
       }

       /// <summary>
       /// Maps result_type to a name in a comma-separated common screen text, e.g. "A,B,C" with
       /// type 2 gives "C"; a type beyond the list leaves index 0 and gives "A", and a null type
       /// gives "none".
       /// </summary>
       private string GetResultType(int rowIndex, int colIndex)
       {
         DataRow dr = _result.DefaultView[rowIndex].Row;
         string text = HMIForm.HMIText.GetScreenText(ScreenID.Common, 162);
         string[] resultTypes = text.Split(',');
         int index = 0;
         if (!dr.IsNull("result_type"))
         {
           if (int.Parse(dr["result_type"].ToString()) < resultTypes.Length)
             index = int.Parse(dr["result_type"].ToString());
           text = resultTypes[index];
         }
         else
            text = "none";
           return text;
       }

       /// <summary>
       /// Queries the analog outputs of the current application each time the list opens. Each
       /// entry shows "id name", or only the id, and carries the id as its value.
       /// </summary>
       private List<NamedValue> GetAOList(int rowIndex, int colIndex)
       {
           List<NamedValue> aos = new List<NamedValue>();
		    string sqlstring = "select id,name,hrdwr_id from appao where " +
			    "application_id = " + HMIForm.CurrentApplicationID + " " + 
				    "order by id";
			DataTable help =  LocalHMIForm._dbConnection.CreateStaticTable(sqlstring);
			DataRowCollection rows = help.Rows;
			foreach(DataRow row in rows)
			{
                if (!row.IsNull("name"))
                {
                    aos.Add(new NamedValue(row["id"].ToString() + " " + row["name"].ToString(), (object)((int)row["id"])));
                }
                else
                {
                    aos.Add(new NamedValue(row["id"].ToString(), (object)((int)row["id"])));
                }
           }

            // The trailing "null" entry with value -1 is what the F4 handler turns into clearing
            // the link.
            aos.Add(new NamedValue("null", (object)(-1)));
           return aos;
       }
       /// <summary>
       /// Same list for the digital outputs, also ending with the -1 "null" entry.
       /// </summary>
       private List<NamedValue> GetDOList(int rowIndex, int colIndex)
       {
           List<NamedValue> dos = new List<NamedValue>();
		    string sqlstring = "select id,name,hrdwr_id from appdo where " +
			    "application_id = " + HMIForm.CurrentApplicationID + " " +
				    "order by id";
			DataTable help =  LocalHMIForm._dbConnection.CreateStaticTable(sqlstring);
			DataRowCollection rows = help.Rows;
			foreach(DataRow row in rows)
			{
              if (!row.IsNull("name"))
              {
                    dos.Add(new NamedValue(row["id"].ToString() + " " + row["name"].ToString(), (object)((int)row["id"])));
              }
              else
              {
                    dos.Add(new NamedValue(row["id"].ToString(), (object)((int)row["id"])));
              }
           }
            dos.Add(new NamedValue("null", (object)(-1)));
           return dos;
       }

       /// <summary>
       /// Same list for the limits of the current application, also ending with the -1 "null"
       /// entry.
       /// </summary>
       private List<NamedValue> GetLimitList(int rowIndex, int colIndex)
       {
           List<NamedValue> limits = new List<NamedValue>();
           string sqlstring = "select limit_id, name from limit where " +
               "application_id = " + HMIForm.CurrentApplicationID + " " + 
               "order by limit_id";
           DataTable help = LocalHMIForm._dbConnection.CreateStaticTable(sqlstring);
           DataRowCollection rows = help.Rows;
           foreach (DataRow row in rows)
           {
               if (!row.IsNull("name"))
               {
                   limits.Add(new NamedValue(row["limit_id"].ToString() + " " + row["name"].ToString(), (object)((int)row["limit_id"])));
               }
               else
               {
                   limits.Add(new NamedValue(row["limit_id"].ToString(), (object)((int)row["limit_id"])));
               }
           }

           limits.Add(new NamedValue("null", (object)(-1)));
           return limits;
       }

       /// <summary>
       /// F5 is offered only when the current row has a limit reference and detail row 11 is
       /// selected.
       /// </summary>
       private void ShowLimitKey(int rowIndex)
       {
            DataRow dr = HMIForm.TableDataGrid.CurrentDataRow;
           if(dr.IsNull("limitref") == false && HMIForm.TableDataGrid.CurrentDetailRowIndex == 11)
           {
               SetFunctionKeyText(Keys.F5, 26); // Show Limits
               ShowFunctionKey5(true);
           }
           else
           {
               ShowFunctionKey5(false);
           }
       }
		#endregion

		#region Context handling

		/// <summary>
		/// Saves the result index and limit reference as context before switching to the limit
		/// screen; SetupTableDataGrid uses them to reselect this row on return.
		/// </summary>
		private void ShowLimitScreen()
		{
			DataRow dr = HMIForm.TableDataGrid.CurrentDataRow;
			HMIForm.ScreenContextId = (int)dr["result_index"];
         HMIForm.ScreenContextLimit = dr["limitref"].ToString();
         HMIForm.ChangeUIState(UIState.Limits);
        }

      /// <summary>
      /// Turns a typed result index into a _result.Rows position and rebuilds CurrentTableRowKey
      /// from that row; an index of zero or less returns 0 with the key left empty.
      /// </summary>
      private int GetResultIndex(int keyin)
      {
         int rowIndex = 0;

         //Clear out current key
         _frmHMI.CurrentTableRowKey.Clear();

         // The key matches the table's primary key order: application, stream, result index, e.g.
         // typing 7 looks up (app, stream, 7).
         object[] keyvalues = { HMIForm.CurrentApplicationID, _currentstream, keyin };
         if (keyin > 0)
         {
            try
            {
               // An index with no matching row ends at position 0, through the negative check
               // below or, if the lookup throws, through the catch.
               rowIndex = _result.Rows.IndexOf(_result.Rows.Find(keyvalues));
            }
            catch
            {

            }
            if (rowIndex < 0)
            {
               rowIndex = 0;
            }
            // The key is rebuilt from the row actually chosen, which is the first row when the
            // typed index was not found.
            DataColumn[] colarray = _result.PrimaryKey;
            foreach (DataColumn key in colarray)
            {
               DataRow dr = _result.Rows[rowIndex];
              _frmHMI.CurrentTableRowKey.Add(dr[key.ColumnName]);
            }
         }
         return rowIndex;
      }
      #endregion
	}
}
