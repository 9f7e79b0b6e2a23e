/*
 * Lists the streams in the shared table grid, sorted by application and stream, and filtered to
 * the current application unless the form's show-all flag is set, which F1 toggles. Moving the
 * selection writes the row's stream and application into the form's current IDs. The function keys
 * open chart, results, archive, sequence and calibration screens for that selection, or send an
 * archive command for it. The stream column marks each application's current stream, and a handler
 * on the application table repaints the grid when that changes. Release undoes the filter, the
 * sort and the handler, because the DefaultView and the table event outlive this screen.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace Siemens.Analyzer.GC.HMI
{
	/// <summary>
	/// Screen lists streams to select to get results
	/// </summary>
	internal class StreamResultsTableScreen : TableScreenBase
	{
		/// <summary>
		/// This is the stream table's DefaultView, shared with anything else that uses it, so
		/// filter and sort changes made here are seen there too until Release clears them.
		/// </summary>
		private DataView dvStream;
		private int _currentstream;
		private int _currentapp;
		/// <summary>
		/// Set just before switching screens, so selection changes raised while leaving do not
		/// overwrite the form's current stream and application.
		/// </summary>
		private bool isClosing = false;

		public StreamResultsTableScreen(LocalHMIForm frmHMI): base(frmHMI)
		{
			_screenID = ScreenID.StreamResultsTableScreen;
			// Selection events are ignored while the grid is bound and the previous selection is
			// restored, so setup cannot overwrite the form's current IDs; the flag is cleared only
			// at the end.
			_ignoreSelectionChange = true;
			// The filter and sort are set before the grid is bound, so the first display already
			// shows the filtered, ordered rows.
			SetFilter();
			SetupTableDataGrid();
			SetSelection();
			HMIForm.HMITables.application.ColumnChanged += new DataColumnChangeEventHandler(OnApplicationColumnChanged);
			Update();
			_ignoreSelectionChange = false;
		}

		public override void Update()
		{
			ShowAllTexts(false);
            SetTopText1(HMIText.HMIScreenID.SCR_STREAMRESULTS_TOP);
			ShowTopText1(true);
			base.Update();
		}

        protected override void UpdateFunctionKeys()
		{
			base.UpdateFunctionKeys();
            // With no stream rows visible, none of the keys from F2 on are set here, and only what
            // the base set up stays.
            if (HMIForm.HMITables.stream.DefaultView.Count > 0)
            {
                SetFunctionKeyText(Keys.F2, ScreenID.Common, HMIText.HMIScreenID.SCR_COMMON_FADEOFSTREAM);   //Done
                ShowFunctionKey2(true);

                SetFunctionKeyText(Keys.F3, HMIText.HMIScreenID.SCR_STREAMSEQUENCES_F3);   //Chart
                SetFunctionKeyText(Keys.F4, HMIText.HMIScreenID.SCR_STREAMSEQUENCES_F4);   //Results
                ShowFunctionKey3(true);
                ShowFunctionKey4(true);

                SetFunctionKeyText(Keys.F5, HMIText.HMIScreenID.SCR_STREAMSEQUENCES_F5);    //Index
                SetFunctionKeyText(Keys.F6, HMIText.HMIScreenID.SCR_STREAMSEQUENCES_F6);    //Archive
                ShowFunctionKey5(true);
                ShowFunctionKey6(true);

                SetFunctionKeyText(Keys.F7, HMIText.HMIScreenID.SCR_STREAM_F7);   //Sequence
                SetFunctionKeyText(Keys.F8, HMIText.HMIScreenID.SCR_STREAM_F8);   //Calibrations
                ShowFunctionKey7(true);
                ShowFunctionKey8(true);

                // F5 to F8 are shown above and then hidden again below Operate access, so lower
                // levels keep only F2 to F4.
                if (HMIForm.ScreenAccessLevel >= HMIAccessLevel.Operate)
                {
                    ShowFunctionKey5(true);
                    ShowFunctionKey6(true);
                    ShowFunctionKey7(true);
                    ShowFunctionKey8(true);
                }
                else
                {
                    ShowFunctionKey5(false);
                    ShowFunctionKey6(false);
                    ShowFunctionKey7(false);
                    ShowFunctionKey8(false);
                }
            }
		}

		public override void CurrentApplicationChanged(object sender, System.EventArgs e)
		{
			// When show-all is on, SetFilter leaves the empty RowFilter set by F1 in place and
			// only resets the sort.
			SetFilter();
		}

		private void OnApplicationColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			// Only changes to an application's current stream repaint the grid, which redraws the
			// > marker from GetStreamForTableView.
			if (e.Column.ColumnName == "curr_stream_id")
			{
				HMIForm.TableDataGrid.Invalidate();
			}
		}

		protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
		{
			if ((_ignoreSelectionChange == false) && (isClosing == false) &&
				(HMIForm.TableDataGrid != null) && (HMIForm.TableDataGrid.CurrentDataRow != null))
			{
				HMIForm.CurrentStreamID = (int)HMIForm.TableDataGrid.CurrentDataRow["stream_id"];
				HMIForm.CurrentApplicationID = (int)HMIForm.TableDataGrid.CurrentDataRow["application_id"];
			}
		}

		public override bool ProcessKey(Keys key)
		{
			bool accepted = false;
            string sql;
			switch (key)
			{
				case Keys.F1:
					HMIForm._showall = !HMIForm._showall;
					if (HMIForm._showall)
					{
						dvStream.RowFilter = "";
					}
					else
					{
						dvStream.RowFilter = "application_id = " + HMIForm.CurrentApplicationID.ToString();
					}
					UpdateFunctionKeys();
					accepted = true;
					break;

				case Keys.F2: //Done
                    // Users above Operate go back to the maintenance menu; users at Operate or
                    // below go back to the monitor menu.
                    if (HMIForm.HMITables.GetUserLevel(HMIForm.CurrentUserName) > HMIAccessLevel.Operate)
                    {
                        HMIForm.ChangeUIState(UIState.MaintenanceMenu);
                    }
                    else
                    {
                        HMIForm.ChangeUIState(UIState.MonitorMenu);
                    }
					accepted = true;
					break;

				case Keys.F3: //Chart
					isClosing = true;
					HMIForm.ChangeUIState(UIState.Chromatogram);
					accepted = true;
					break;

				case Keys.F4: //Results
					isClosing = true;
					HMIForm.ChangeUIState(UIState.Results);
					accepted = true;
					break;

				case Keys.F5: //Index
					// Sends the archive command for the selected row's application and stream;
					// accepted stays false here, so the key is then also passed to
					// base.ProcessKey.
					sql = "send 'archive' to stream where application_id = " + _frmHMI.TableDataGrid.CurrentDataRow["application_id"] +
						" and stream_id = " + _frmHMI.TableDataGrid.CurrentDataRow["stream_id"];
					HMIForm.ExecuteSQL(sql);
					break;

				case Keys.F6: //Archive
					isClosing = true;
					HMIForm.ChangeUIState(UIState.Archive);
					accepted = true;
					break;

				case Keys.F7: //Sequence
                    isClosing = true;
                    HMIForm.ChangeUIState(UIState.StreamSequences);
					accepted = true;
					break;

                case Keys.F8:
                    isClosing = true;
                    HMIForm.ChangeUIState(UIState.CalibrationMenu);
                    accepted = true;
                    break;
            }

            if (accepted == false)
			{
				accepted = base.ProcessKey(key);
			}
			return accepted;
		}

		private void SetFilter()
		{
			if (HMIForm.HMITables.stream != null)
			{
				dvStream = HMIForm.HMITables.stream.DefaultView;
				if (HMIForm._showall == false)
				{
					dvStream.RowFilter = "application_id = " + HMIForm.CurrentApplicationID.ToString();
				}
				dvStream.Sort = "application_id, stream_id ASC";
			}
		}

		private void SetSelection()
		{
			_currentapp = HMIForm.CurrentApplicationID;
			_currentstream = HMIForm.CurrentStreamID;

			//if we have a new stream select it
			if ((_currentapp != 0) && (_currentstream != 0))
			{
				// Rows.Find uses the table's primary key, given here in application-then-stream
				// order; a zero in either ID means nothing is chosen, and no row is selected.
				object[] key = new object[] { _currentapp, _currentstream };
				DataRow dr = HMIForm.HMITables.stream.Rows.Find(key);
				if (dr != null)
				{
					HMIForm.TableDataGrid.SetCurrentDataRow(dr, true);
				}
			}
		}

		private void SetupTableDataGrid()
		{
			List<ColumnStyle> cs = new List<ColumnStyle>();
			int ratio = _frmHMI._lcdScalingFactor;
			// Widths scale with the LCD factor: with a factor of 2 the columns are 200, 260 and
			// 150 wide. Each cell's text comes from a delegate instead of the raw column value.
			cs.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.ApplicationDetailScreen, HMIText.HMIScreenID.SCR_APPLICATIONDETAIL_NAME), "", "application_id", 100 * ratio, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetAppName)));
			cs.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, HMIText.HMIScreenID.SCR_COMMON_STREAM), "", "stream_id", 130 * ratio, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetStreamForTableView)));
			cs.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, HMIText.HMIScreenID.SCR_STREAMRESULTS_TABLE), "", "current_cyctime", 75 * ratio, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(ToLocalTime)));

			_frmHMI.TableDataGrid.ColumnStyles = cs;
			_frmHMI.TableDataGrid.DataTable = HMIForm.HMITables.stream; //Has to be after we set IAS customizations

			ShowTable(true);
		}

		protected override void Release()
		{
			// Filter and sort are cleared on the shared DefaultView with selection events ignored,
			// which returns the stream view to its unfiltered state for its next user.
			DataView dv = HMIForm.HMITables.stream.DefaultView;
			_ignoreSelectionChange = true;
			dv.RowFilter = "";
			dv.Sort = "";
			// The application table outlives this screen, so the handler must be removed; a new
			// delegate on the same method removes the one added in the constructor.
			HMIForm.HMITables.application.ColumnChanged -= new DataColumnChangeEventHandler(OnApplicationColumnChanged);
			base.Release();
		}

		private string GetStreamForTableView(int rowIndex, int colIndex)
		{
			// rowIndex is read as a position in the filtered, sorted DefaultView, so it follows
			// SetFilter.
			DataRow dr = HMIForm.HMITables.stream.DefaultView[rowIndex].Row;
			DataRow drappl = HMIForm.HMITables.application.Rows[HMIForm.GetApplicationIndex((int)dr["application_id"])];
			string name = "";
			// Example: if application 1 has curr_stream_id 3, its stream 3 shows as > plus the
			// name and the other streams get a leading space, keeping names aligned; a null
			// curr_stream_id marks no stream.
			if ((!drappl.IsNull("curr_stream_id")) && ((int)drappl["curr_stream_id"] == (int)dr["stream_id"]))
			{
				name = ">";
			}
			else
			{
				name = " ";
			}
			name += HMIForm.HMITables.GetStreamName((int)dr["application_id"], (int)dr["stream_id"]);
			return name;
		}

		private string GetAppName(int rowIndex, int colIndex)
		{
			DataRow dr = HMIForm.HMITables.stream.DefaultView[rowIndex].Row;
			// Shows the ID, a colon and the name, such as 2: followed by the application name.
			return dr["application_id"] + ":" + HMIForm.HMITables.GetApplicationName((int)dr["application_id"]);
		}

		private string ToLocalTime(int rowIndex, int colIndex)
		{
			string sTimeOfDay = string.Empty;
			DataRow dr = HMIForm.HMITables.stream.DefaultView[rowIndex].Row;
			// A null cycle time shows as an empty cell; otherwise the form's GetDisplayTime
			// formats it.
			if (!dr.IsNull("current_cyctime"))
			{
				sTimeOfDay = HMIForm.GetDisplayTime((System.DateTime)dr["current_cyctime"]);
			}
			return sTimeOfDay;
		}
	}
}
