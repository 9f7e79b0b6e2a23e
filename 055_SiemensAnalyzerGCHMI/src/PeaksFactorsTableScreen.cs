/*
 * Shows the calibration levels of the current application and method in a table grid, one row per
 * level of each peak or group, with columns for measured value, response factor, new response
 * factor and percent change. SetQuery loads calgroup, calpeak and calibration_level, adds
 * display-only columns to calibration_level, fills them from the matching peak or group row, then
 * binds the grid; it runs again whenever the application or method changes. Cell text delegates
 * look up the peak or group row by a five-value key on each paint, and a manual response factor
 * overrides or blanks the computed values. Function keys sort the levels, edit or clear the manual
 * RF, send accept and reprocess commands, and switch between the Times, Blends and Factors
 * screens. Edits to name or manual_rf in calpeak or calgroup are copied into calibration_level by
 * OnCalColumnChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
	/// <summary>
	/// Display used to edit Peak and Group attributes
	/// </summary>

	internal class PeaksFactorsTableScreen:TableScreenBase
	{
		/// <summary>
		/// Toggled by F3: true means the view is ordered by level first, false means by channel,
		/// ref_type, cal_id and then level.
		/// </summary>
		private bool			_sorted;
		/// <summary>
		/// Looked up with Rows.Find on application_id, method_id, channel, ref_type and cal_id, so
		/// the tables built by CreateActiveTable need that five-column primary key for lookups to
		/// work.
		/// </summary>
		private DataTable		_calgroup;
		private DataTable		_calpeak;
		private DataTable		_calibration_level;
		/// <summary>
		/// Scratch rows that each lookup overwrites; no value in them carries from one call to the
		/// next.
		/// </summary>
		private DataRow			_calgrouprow;
		private DataRow			_calpeakrow;

		private HMIKeyMode		_displayMode = HMIKeyMode.PeakTimes;

		public PeaksFactorsTableScreen(LocalHMIForm frmHMI): base(frmHMI)
		{
			// The constructor sets up the key panel, icons and button texts before SetQuery binds
			// the grid, and clears function key tags last so F6 starts in reprocess mode, not
			// clear mode.
			_screenID = ScreenID.PeaksGroupsTableScreen;

			HMIForm._pnlMethodKey.Visible = true;
			ShowScreenKeys(true, true, true);

			// Need to customize icons depending on LocalHMI display size
			onresize();
			HMIForm._screenbtn1.Text = HMIForm.HMIText.GetScreenText(ScreenID.Common, (int)CommonTextField.TIMES);
			HMIForm._screenbtn2.Text = HMIForm.HMIText.GetScreenText(ScreenID.Common, (int)CommonTextField.BLENDS);
			HMIForm._screenbtn3.Text = HMIForm.HMIText.GetScreenText(ScreenID.Common, (int)CommonTextField.FACTORS);
			SetQuery();
			ClearAllFunctionKeyTags();
		}
		/// <summary>
		/// Loads calgroup, calpeak and calibration_level for the current application and method
		/// </summary>
		private void SetQuery()
		{
			// Reused for each of the three queries; the current application and method IDs are
			// concatenated into the text.
			string sql;

			// Get a new copy of calgroup
			if (_calgroup != null)
			{
				// The old table is disposed and its handler removed before the replacement is
				// loaded, so OnCalColumnChanged is only attached to the table in use.
				_calgroup.Dispose();
				_calgroup.ColumnChanged -= new DataColumnChangeEventHandler(OnCalColumnChanged);
			}

			sql = "select application_id, method_id, channel, ref_type, cal_id, name,  manual_rf_used, manual_rf " +
				"from calgroup where application_id = " + HMIForm.CurrentApplicationID.ToString() +
				" and method_id = " + HMIForm.CurrentMethodID.ToString() +
				" order by channel, ref_type, cal_id ";

			_calgroup = LocalHMIForm._dbConnection.CreateActiveTable(sql);

			// Get a new copy of calpeak
			if (_calpeak != null)
			{
				_calpeak.Dispose();
				_calpeak.ColumnChanged -= new DataColumnChangeEventHandler(OnCalColumnChanged);
			}

			sql = "select application_id, method_id, channel, ref_type, cal_id, name,manual_rf_used, manual_rf, " +
				"exp_ret_time, ret_time_win, meas_ret_time " +
				"from calpeak where application_id = " + HMIForm.CurrentApplicationID +
				" and method_id = " + HMIForm.CurrentMethodID +
				" order by channel, ref_type, cal_id ";

			_calpeak = LocalHMIForm._dbConnection.CreateActiveTable(sql);

			// Get a new copy of calibration_level
			if (_calibration_level != null)
				_calibration_level.Dispose();

			// Ordered by channel, ref_type, cal_id and level, which is the same order F3 returns
			// to when it clears _sorted.
			sql = "select application_id, method_id, channel, ref_type, cal_id, level, known_conc, measured_value, new_blend, new_response_factor, old_measured_value, " +
				" response_factor from calibration_level where application_id = " + HMIForm.CurrentApplicationID +
				" and method_id = " + HMIForm.CurrentMethodID +
				" order by channel, ref_type, cal_id,level ";

			_calibration_level = LocalHMIForm._dbConnection.CreateActiveTable(sql);

			//add new columns
			DataColumn col1 = new DataColumn("name",System.Type.GetType("System.String"));//COLUMN CREATED BECAUSE SQL STATEMENT HAS TOO MANY CHARACTERS
			// These three string columns are not in the query; they only hold text for the grid
			// and are filled locally.
			_calibration_level.Columns.Add(col1);

			// Holds the peak or group manual RF as text with two decimals, for example 1.5 becomes
			// "1.50".
			DataColumn col2 = new DataColumn("manual_rf",System.Type.GetType("System.String"));//COLUMN CREATED TO STORE MANUAL RF (from calpeak or calgroup)
			_calibration_level.Columns.Add(col2);

			// Nothing writes this column here; its cell text comes from GetChange.
			DataColumn col3 = new DataColumn("change%",System.Type.GetType("System.String"));//COLUMN CREATED TO STORE change %
			_calibration_level.Columns.Add(col3);

			// hook up peak name updates

			_calgroup.ColumnChanged += new DataColumnChangeEventHandler(OnCalColumnChanged);
			// From here on, a change to name or manual_rf in either source table is copied into
			// the matching calibration_level rows.
			_calpeak.ColumnChanged += new DataColumnChangeEventHandler(OnCalColumnChanged);

			// The added columns are filled before the grid is bound, so the first paint already
			// shows names and manual RF.
			GetNamesandManual();
			SetupTableDataGrid();
			Update();

			ShowTable(true);
		}
		
		public override void Update()
		{
			// Hides all top texts, then shows only the Levels caption.
			ShowAllTexts(false);
			SetTopText1((int)CalibrationDetailScreenText.LEVELS);
			ShowTopText1(true);
			base.Update();
		}
		protected override void UpdateFunctionKeys()
		{
			// F3 to F6 are shown only when level rows exist; with no rows only the base keys
			// remain.
			base.UpdateFunctionKeys();

			if ((_calibration_level != null) && (_calibration_level.Rows.Count >0 ))
			{
				if (!HMIForm.TableDataGrid.Editing)
				{
					SetFunctionKeyText(Keys.F3, ScreenID.Common, (int)CommonTextField.SORT);
					ShowFunctionKey3(true);
					SetFunctionKeyText(Keys.F4, (int)PeaksGroupsTableScreenText.FUNC_RF);
					ShowFunctionKey4(true);
					SetFunctionKeyText(Keys.F5, (int)PeaksGroupsTableScreenText.FUNC_ACCEPT);
					ShowFunctionKey5(true);
					SetFunctionKeyText(Keys.F6, (int)PeaksGroupsTableScreenText.FUNC_REP);
					ShowFunctionKey6(true);
					// Outside edit mode F1 is hidden and F3 to F6 offer sort, manual RF, accept
					// and reprocess.
					ShowFunctionKey1(false);
				}
				else
				{

					DataRow currentRow = HMIForm.TableDataGrid.CurrentDataRow;
					Object[] pkey = new Object[] {(int)currentRow["application_id"],
													(int)currentRow["method_id"],
													(int)currentRow["channel"], 
													(int)currentRow["ref_type"],
													(int)currentRow["cal_id"]  };
					// Only calpeak is searched here, so for a group row _calpeakrow is null and F6
					// keeps its reprocess label.
					_calpeakrow = _calpeak.Rows.Find(pkey);

					//HIDE REPROCESS KEY IF USER HAS MANUALLY EDITED A VALUE
					if (GetFunctionKeyTag(Keys.F4) == "manual_rf" && _calpeakrow!=null && 
						!_calpeakrow.IsNull("manual_rf_used") && !_calpeakrow.IsNull("manual_rf") &&
						(bool) _calpeakrow["manual_rf_used"])
					{ 
						// While the manual RF edit is active and the peak has a manual RF in use,
						// F6 is relabelled Clear; ProcessKey uses the same F4 tag test to choose
						// clearing over reprocessing.
						SetFunctionKeyText(Keys.F6, (int)PeaksGroupsTableScreenText.FUNC_CLEAR);
						ShowFunctionKey6(true);
					}
				}
			}
		}
		/// <summary>
		/// Set the icons according to the screen resolution.
		/// </summary>
		public override void onresize()
		{
			// Panels less than 500 pixels high get the small icon set; taller panels get the
			// full-size icons.
			if (HMIForm._pnlLocalHMI.Height < 500)
			{
				HMIForm._screenbtn1.NormalImage = HMIForm._TimesIcon_sm;
				HMIForm._screenbtn2.NormalImage = HMIForm._BlendsIcon_sm;
				HMIForm._screenbtn3.NormalImage = HMIForm._FactorsIcon_sm;
			}
			else
			{
				HMIForm._screenbtn1.NormalImage = HMIForm._TimesIcon;
				HMIForm._screenbtn2.NormalImage = HMIForm._BlendsIcon;
				HMIForm._screenbtn3.NormalImage = HMIForm._FactorsIcon;
			}
		}
		/// <summary>
		/// Recalculate the levels for the newly changed app
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void CurrentApplicationChanged(System.Object sender, System.EventArgs e)
		{
			// All three queries filter on the current application and method, so every table is
			// reloaded and the grid rebound.
			SetQuery();
		}
		public override void CurrentMethodChanged(System.Object sender, System.EventArgs e)
		{
			SetQuery();
		}

		/// <summary>
		/// Update name if name of peak/group or manual_rf has changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnCalColumnChanged(object sender, DataColumnChangeEventArgs e)
		{

			// Only name and manual_rf changes are copied; changes to other columns are ignored.
			if (e.Column.ColumnName == "name" || e.Column.ColumnName == "manual_rf")
			{
				if (_calibration_level.Rows.Count > 0)
				{
					foreach(DataRow row in _calibration_level.Rows)
					{
						// A level row matches when all five key values agree as strings, so every
						// level of the edited peak or group is updated.
						if(row["application_id"].ToString()==e.Row["application_id"].ToString() &&
							row["method_id"].ToString()==e.Row["method_id"].ToString() &&
							row["channel"].ToString()==e.Row["channel"].ToString()   &&
							row["ref_type"].ToString()==e.Row["ref_type"].ToString() &&
							row["cal_id"].ToString()==e.Row["cal_id"].ToString() )
						{
							// The name is rebuilt with the same suffix as GetNamesandManual, e.g.
							// proposed "Methane" for peak cal_id 3, channel 1, level 0 gives
							// "Methane(P3/1/1)"; manual_rf is copied as given, without the
							// two-decimal formatting.
							if (e.Column.ColumnName == "name")
								row["name"] = e.ProposedValue.ToString() +
									(((int)row["ref_type"]==(int)CalibrationRefType.Peak) ? "(P" : "(G") +
									(int)row["cal_id"] + "/" + (int)row["channel"] + "/" + ((int)row["level"]+1) + ")";
							else
								row[e.Column.ColumnName] = e.ProposedValue;
						}
						// Repaints the grid so the delegate columns recompute from the changed
						// source rows.
						HMIForm.TableDataGrid.Invalidate();
					}
				}
			}
		}
		/// <summary>
		/// SORT BY PEAK/GROUP OR BY LEVEL
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public override bool ProcessKey(Keys key)
		{
			bool bAccept = false;

			// Read before the switch; F4, F5 and F6 build their five-value lookup key from this
			// row.
			DataRow currentRow = HMIForm.TableDataGrid.CurrentDataRow;

			switch(key)
			{
				case Keys.F3:
					if(!HMIForm.TableDataGrid.Editing)
					{
						// The sort is applied to DefaultView, and the cell delegates index
						// DefaultView by rowIndex, so every column follows the new order.
						DataView view = _calibration_level.DefaultView;
						if(_sorted)
						{
							view.Sort = "channel, ref_type, cal_id,level"; 
							_sorted = false;
						}
						else
						{
							view.Sort = "level,channel, ref_type, cal_id"; 
							_sorted = true;
						}
					}
					break;
				//Manual rf edit box F4
				case Keys.F4:
					if(!HMIForm.TableDataGrid.Editing)
					{
						Object[] pkey = new Object[] {(int)currentRow["application_id"],
													 (int)currentRow["method_id"],
													 (int)currentRow["channel"], 
													 (int)currentRow["ref_type"],
													 (int)currentRow["cal_id"]  };
						_calpeakrow = _calpeak.Rows.Find(pkey);
						_calgrouprow = _calgroup.Rows.Find(pkey);
					
						DataRow rf_peak_group_row = null;

						// The peak row is preferred; the group row is used only when no peak
						// matches the key.
						if(_calpeakrow!=null)
							rf_peak_group_row = _calpeakrow;
						else
							rf_peak_group_row = _calgrouprow;

						_frmHMI._editBox.SetupTitle("Edit Peak/Group:  " + HMIForm.TableDataGrid.CurrentDataRow["name"].ToString());
						// The edit box starts from the current manual_rf value with two decimals.
						_frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID,(int)EditBoxScreenText.MANUAL_RF),
							rf_peak_group_row["manual_rf"], "F2", null,null,null,null,null,null);


						if(_frmHMI._editBox.DoModal() == DialogResult.OK)
						{
							rf_peak_group_row["manual_rf"] = _frmHMI._editBox.GetAttribute1();

							// Entering 0 turns manual RF off; any other value turns it on, e.g.
							// 1.25 stores 1.25 with manual_rf_used true, and the manual_rf change
							// fires OnCalColumnChanged.
							if(_frmHMI._editBox.GetAttribute1() == 0)
								rf_peak_group_row["manual_rf_used"] = false;
							else
								rf_peak_group_row["manual_rf_used"] = true;
						}

						bAccept = true;
					}
					break;
				//accept cal F5 and configure normal and remote HMI messages
				case Keys.F5:
					if(!HMIForm.TableDataGrid.Editing)
					{
						Object[] pkey = new Object[] {(int)currentRow["application_id"],
													 (int)currentRow["method_id"],
													 (int)currentRow["channel"], 
													 (int)currentRow["ref_type"],
													 (int)currentRow["cal_id"]  };
						_calpeakrow = _calpeak.Rows.Find(pkey);
						_calgrouprow = _calgroup.Rows.Find(pkey);

						//config message
						HMIForm._messageBox.Text = HMIForm.HMIText.GetScreenText(ScreenID.CalibrationDetailScreen,(int)CalibrationDetailScreenText.ACCEPTCALIB); 
						HMIForm._messageBox.Buttons = HMIMessageBox.HMIMessageBoxButtons.OKCancel;

						// In any application mode above Hold the user must confirm with OK or
						// Cancel; in other modes accept_cal is sent straight away.
						if((int)HMIForm.HMITables.CurrentApplicationRow["mode"] > (int)ApplicationMode.Hold)
						{
							if(HMIForm._messageBox.DoModal() == DialogResult.OK)  
							{
								// The accept_cal command goes to the method row of the current
								// application and method through ExecuteSQL.
								string sql = "send 'accept_cal' to method where application_id=" + HMIForm.CurrentApplicationID.ToString() +
									" and method_id=" +HMIForm.CurrentMethodID.ToString();
								HMIForm.ExecuteSQL(sql);

								bAccept = true;
							}
						}
						else
						{
							string sql = "send 'accept_cal' to method where application_id=" + HMIForm.CurrentApplicationID.ToString() +
								" and method_id=" +HMIForm.CurrentMethodID.ToString();
							HMIForm.ExecuteSQL(sql);

							bAccept = true;
						}
						bAccept = true;
					}
					break;
				//Reprocess or Clear F6
				case Keys.F6:

					//If F4 brought user to manual_rf edit box, F6 says CLEAR and will clear all manually set RF...
					if(GetFunctionKeyTag(Keys.F4) == "manual_rf")//if F6 says clear ...
					{
						// Leaves edit mode before the manual RF is cleared.
						HMIForm.CancelEdit();

						Object[] pkey = new Object[] {(int)currentRow["application_id"],
													 (int)currentRow["method_id"],
													 (int)currentRow["channel"], 
													 (int)currentRow["ref_type"],
													 (int)currentRow["cal_id"]  };

						_calpeakrow = _calpeak.Rows.Find(pkey);
						// Falls back to the group row when no peak row matches, as in the F4 case.
						DataRow clearRow = (_calpeakrow != null) ? _calpeakrow : _calgroup.Rows.Find(pkey);

						//clear manual rf
						clearRow["manual_rf_used"]=false;
						// Flag false and value 0.0 make the cell delegates treat the row as having
						// no manual RF, so the computed values show again.
						clearRow["manual_rf"]= 0.0;
						// Clearing the tags removes the "manual_rf" F4 tag, so the refreshed keys
						// offer reprocess on F6 again.
						ClearAllFunctionKeyTags();
						UpdateFunctionKeys();
						bAccept = true;
					}
					else
					{
						// Sends reprocess to sequence entries of the current row's application and
						// method and the current stream whose run_type exceeds 1073741824.
						string sql = "send 'reprocess' to sequence_entry where " +
									" application_id= " + currentRow["application_id"] + 
									" and method_id= " +  currentRow["method_id"] +
									" and stream_id = " + HMIForm.CurrentStreamID +
									" and run_type > 1073741824";
						HMIForm.ExecuteSQL(sql);
					}
						// F6 always counts as handled, whichever branch ran.
						bAccept = true;
						break;
				// D0, D1 and F9 open the Times screen, D2 and F10 the Blends screen, D3 and F11
				// the Factors screen, each only outside edit mode.
				case Keys.D0:
				case Keys.D1:
				case Keys.F9:
					if(!HMIForm.TableDataGrid.Editing)
					{
						HMIForm.ChangeUIState(UIState.PeaksTimes);
						bAccept = true;
					}
					break;
				case Keys.D2:
				case Keys.F10:
					if(!HMIForm.TableDataGrid.Editing)
					{
						HMIForm.ChangeUIState(UIState.PeaksBlends);
						bAccept = true;
					}
					break;
				case Keys.D3:
				case Keys.F11:
					if(!HMIForm.TableDataGrid.Editing)
					{
						HMIForm.ChangeUIState(UIState.PeaksFactors);
						bAccept = true;
					}
					break;
				// Right is consumed here and never reaches base.ProcessKey.
				case Keys.Right:
					bAccept = true;
					break;
				// F7 and F8 leave bAccept false, so they are passed on to base.ProcessKey.
				case Keys.F7:
					break;
				case Keys.F8:
					break;
			}

			if(!bAccept)
				bAccept = base.ProcessKey(key);
			
			return bAccept;
		}

		public override string GetHelp(string _name)
		{

			string _helptext = string.Empty;

			// Function key button names get "factors" appended, e.g. "_btnF4" looks up
			// "_btnF4factors"; the length check keeps Substring(0,5) in range.
			if(_name.Length>4 && _name.Substring(0,5)=="_btnF") 
				_helptext = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name + "factors");
			else
				_helptext = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name);

			return _helptext;
		}
		/// <summary>
		/// Use fields from calpeak and calgroup because names don't fit into column width
		/// </summary>
		private void GetNamesandManual()
		{
			int						deviceLevel;

			// Each level row gets a display name and a formatted manual RF taken from its peak or
			// group row.
			foreach(DataRow drow in _calibration_level.Rows)
			{
				// Levels are stored from 0 and shown from 1, e.g. level 2 shows as 3.
				deviceLevel = (int)drow["level"]+1;

				if ((int)drow["ref_type"]==(int)CalibrationRefType.Peak)
				{
					//peak
					Object[] pkey = new Object[] {(int)drow["application_id"],
													(int)drow["method_id"],
													(int)drow["channel"], 
													(int)drow["ref_type"],
													(int)drow["cal_id"]  };
					_calpeakrow = _calpeak.Rows.Find(pkey);
					// Group "Total" with cal_id 2, channel 1 and level 2 would show as
					// "Total(G2/1/3)"; peaks use "P" instead of "G".
					drow["name"] = _calpeakrow["name"].ToString()+ "(P" + (int)drow["cal_id"] + "/" +
						(int)drow["channel"] + "/" + deviceLevel + ")";
					// The manual RF is rounded through MathEx.RoundToFloat and written with two
					// decimals in invariant format, so the decimal separator is always a dot.
					if(drow["manual_rf"]!=null)
						drow["manual_rf"] = MathEx.RoundToFloat(_calpeakrow["manual_rf"]).ToString("F2",System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				else
				{
					//group
					Object[] pkey = new Object[] {(int)drow["application_id"],
													(int)drow["method_id"],
													(int)drow["channel"], 
													(int)drow["ref_type"],
													(int)drow["cal_id"]  };
					_calgrouprow = _calgroup.Rows.Find(pkey);
					drow["name"] = _calgrouprow["name"].ToString()+ "(G" + (int)drow["cal_id"] + "/" +
						(int)drow["channel"] + "/" + deviceLevel + ")";
					if(drow["manual_rf"]!=null)
						drow["manual_rf"] = MathEx.RoundToFloat(_calgrouprow["manual_rf"]).ToString("F2",System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				
			}
		}
		/// <summary>
		/// Configures columns of table grid
		/// </summary>
		private void SetupTableDataGrid()
		{
			List<ColumnStyle> cstylelist = new List<ColumnStyle>();

			// Every width is multiplied by the LCD scaling factor, e.g. factor 2 makes the name
			// column 200 wide, the three value columns 110 and change% 40.
			int multiply = HMIForm._lcdScalingFactor;
			cstylelist.Add(new ColumnStyle(
				HMIForm.HMIText.GetScreenText(_screenID,(int)PeaksGroupsTableScreenText.COL_NAME)
				+ "/" + HMIForm.HMIText.GetScreenText(_screenID,(int)PeaksGroupsTableScreenText.COL_LEVEL),
				"", //footer for last column
				"name",
				100*multiply,HMIEditType.NotEditable, true));

			// These columns draw through delegates called with row and column index, so their text
			// is computed on each paint rather than read from the bound field.
			cstylelist.Add(new ColumnStyle(
				HMIForm.HMIText.GetScreenText(_screenID,(int)PeaksGroupsTableScreenText.COL_MEAS),
				"", //footer for last column
				"measured_value",
				55*multiply,HMIEditType.NotEditable, true,
				new ColumnStyle.CellTextDelegate(GetMeas)));

			cstylelist.Add(new ColumnStyle(
				HMIForm.HMIText.GetScreenText(_screenID,(int)PeaksGroupsTableScreenText.COL_RF),
				"", //footer for last column
				"response_factor",
				55*multiply,HMIEditType.NotEditable, true,
				new ColumnStyle.CellTextDelegate(GetResponseFactor)));

			cstylelist.Add(new ColumnStyle(
				HMIForm.HMIText.GetScreenText(_screenID,(int)PeaksGroupsTableScreenText.COL_NEWRF),
				"", //footer for last column
				"new_response_factor",
				55*multiply,HMIEditType.NotEditable, true,
				new ColumnStyle.CellTextDelegate(GetNewResponseFactor)));

			cstylelist.Add(new ColumnStyle(
				HMIForm.HMIText.GetScreenText(_screenID,(int)PeaksGroupsTableScreenText.COL_CHANGE),
				"", //footer for last column
				"change%",
				20*multiply,HMIEditType.NotEditable, true,
				new ColumnStyle.CellTextDelegate(GetChange)));

			HMIForm.TableDataGrid.ColumnStyles = cstylelist;

			HMIForm.TableDataGrid.DataTable = _calibration_level; //new dataview

			//point to the correct row in case there is another screen being display while on calibration results
			//without this, the edit box will have outdated information
			HMIForm.TableDataGrid.CurrentTableRowIndex = 0;
		}

		protected override void Release()
		{
			// Handlers are removed and all three tables disposed before the base class releases
			// its own resources.
			if (_calibration_level!=null)
				_calibration_level.Dispose();

			if (_calpeak!=null)
			{
				_calpeak.ColumnChanged -= new DataColumnChangeEventHandler(OnCalColumnChanged);
				_calpeak.Dispose();
			}

			if (_calgroup!=null)
			{
				_calgroup.ColumnChanged -= new DataColumnChangeEventHandler(OnCalColumnChanged);
				_calgroup.Dispose();
			}

			base.Release ();
		}

		#region data grid column handler methods

		/// <summary>
		/// Returns a response factor on the display taking into account any manual rf
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="colIndex"></param>
		/// <returns></returns>
		private string GetResponseFactor(int rowIndex, int colIndex)
		{

			// rowIndex indexes DefaultView, so the row matches what is displayed after an F3 sort.
			DataRow drow = _calibration_level.DefaultView[rowIndex].Row;
			string result = "";
			double rf=0;

			if ((int)drow["ref_type"]==(int)CalibrationRefType.Peak)
			{
				Object[] pkey = new Object[] {(int)drow["application_id"],
											  (int)drow["method_id"],
											  (int)drow["channel"], 
											  (int)drow["ref_type"],
											  (int)drow["cal_id"]  };
				_calpeakrow = _calpeak.Rows.Find(pkey);
				// A manual RF counts only when manual_rf_used and manual_rf are both non-null and
				// the flag is true.
				if(_calpeakrow!=null && !_calpeakrow.IsNull("manual_rf_used") && !_calpeakrow.IsNull("manual_rf") &&
					(bool?)_calpeakrow["manual_rf_used"] == true)
					rf = (double)_calpeakrow["manual_rf"];
			}
			else
			{
				Object[] pkey = new Object[] {(int)drow["application_id"],
											 	(int)drow["method_id"],
												(int)drow["channel"], 
												(int)drow["ref_type"],
												(int)drow["cal_id"]  };
				_calgrouprow = _calgroup.Rows.Find(pkey);
				if(_calgrouprow!=null && !_calgrouprow.IsNull("manual_rf_used") && !_calgrouprow.IsNull("manual_rf") &&
					(bool?)_calgrouprow["manual_rf_used"] == true)
					rf = (double)_calgrouprow["manual_rf"];
			}

			// Missing or zero computed RF shows "*"; a nonzero manual RF shows "*" followed by it,
			// e.g. "*1.50"; otherwise the computed RF shows with two decimals.
			if(drow.IsNull("response_factor")|| (double)drow["response_factor"]==0)
				result = "*";
			else if(rf!=0)
				result = "*" + MathEx.RoundToFloat(rf).ToString("F2",System.Globalization.NumberFormatInfo.InvariantInfo);
			else
				result = MathEx.RoundToFloat(drow["response_factor"]).ToString("F2",System.Globalization.NumberFormatInfo.InvariantInfo);
			
			return result;
		}

		private string GetNewResponseFactor(int rowIndex, int colIndex)
		{
			DataRow drow = _calibration_level.DefaultView[rowIndex].Row;
			// Stays "0.0" when there is no manual RF and new_response_factor is null.
			string result = "0.0";
			double rf=0;

			if ((int)drow["ref_type"]==(int)CalibrationRefType.Peak)
			{
				Object[] pkey = new Object[] {(int)drow["application_id"],
												(int)drow["method_id"],
												(int)drow["channel"], 
												(int)drow["ref_type"],
												(int)drow["cal_id"]  };
				_calpeakrow = _calpeak.Rows.Find(pkey);
				if(_calpeakrow!=null && !_calpeakrow.IsNull("manual_rf_used") &&
									!_calpeakrow.IsNull("manual_rf") && (bool?)_calpeakrow["manual_rf_used"]==true)
					rf = (double)_calpeakrow["manual_rf"];
			}
			else
			{
				Object[] pkey = new Object[] {(int)drow["application_id"],
												(int)drow["method_id"],
												(int)drow["channel"], 
												(int)drow["ref_type"],
												(int)drow["cal_id"]  };
				_calgrouprow = _calgroup.Rows.Find(pkey);
				if(_calgrouprow!=null &&  !_calgrouprow.IsNull("manual_rf_used") && 
					!_calgrouprow.IsNull("manual_rf") && (bool?)_calgrouprow["manual_rf_used"] == true)
					rf = (double)_calgrouprow["manual_rf"];
			}
			// do not show RF if user has manually entered RF
			if(rf != 0)
				result = "";
			else if(!drow.IsNull("new_response_factor"))
				result = MathEx.RoundToFloat(drow["new_response_factor"]).ToString("F2",System.Globalization.NumberFormatInfo.InvariantInfo);

			return result;
		}

		private string GetMeas(int rowIndex, int colIndex)
		{
			double result;

			DataRow drow = _calibration_level.DefaultView[rowIndex].Row;
			string cellText = "";

			double rf=0.0;

			if ((int)drow["ref_type"]==(int)CalibrationRefType.Peak)
			{
				Object[] pkey = new Object[] {(int)drow["application_id"],
												(int)drow["method_id"],
												(int)drow["channel"], 
												(int)drow["ref_type"],
												(int)drow["cal_id"]  };
				_calpeakrow = _calpeak.Rows.Find(pkey);
				if(_calpeakrow!=null &&  !_calpeakrow.IsNull("manual_rf_used") && 
					!_calpeakrow.IsNull("manual_rf") && (bool?)_calpeakrow["manual_rf_used"]==true)
					rf = (double)_calpeakrow["manual_rf"];
			}
			else
			{
				Object[] pkey = new Object[] {(int)drow["application_id"],
												(int)drow["method_id"],
												(int)drow["channel"], 
												(int)drow["ref_type"],
												(int)drow["cal_id"]  };
				_calgrouprow = _calgroup.Rows.Find(pkey);
				if(_calgrouprow!=null &&  !_calgrouprow.IsNull("manual_rf_used") && 
					!_calgrouprow.IsNull("manual_rf") && (bool?)_calgrouprow["manual_rf_used"]==true)
					rf = (double)_calgrouprow["manual_rf"];
			}
			double resp;
			// Blank when a manual RF is set; otherwise old_measured_value is divided by
			// new_response_factor if positive, else by response_factor if positive, else 0, e.g.
			// 300 / 150 shows "2.00".
			if(rf != 0)
				cellText = "";
			else
			{
				if(!drow.IsNull("new_response_factor") && !drow.IsNull("old_measured_value") &&
										(double)drow["new_response_factor"]>0)
					resp = (double)drow["old_measured_value"] / 
										(double)drow["new_response_factor"];
				else if(!drow.IsNull("response_factor") && !drow.IsNull("old_measured_value") && 
									(double)drow["response_factor"]>0)
					resp = (double)drow["old_measured_value"] / (double)drow["response_factor"];
				else
					resp = 0;
			
				result = resp;

				cellText = MathEx.RoundToFloat(result).ToString("F2",System.Globalization.NumberFormatInfo.InvariantInfo);
			}
			return cellText;
		}

		private string GetChange(int rowIndex, int colIndex)
		{
			double result;

			DataRow drow = _calibration_level.DefaultView[rowIndex].Row;
			string cellText="";

			// do not show change if user has manually entered RF
			bool manualRfUsed=false;

			if ((int)drow["ref_type"]==(int)CalibrationRefType.Peak)
			{
				Object[] pkey = new Object[] {(int)drow["application_id"],
												(int)drow["method_id"],
												(int)drow["channel"], 
												(int)drow["ref_type"],
												(int)drow["cal_id"]  };
				_calpeakrow = _calpeak.Rows.Find(pkey);
				// Unlike the other delegates, only the manual_rf_used flag is checked here; the
				// manual_rf value is not needed to blank the cell.
				if(_calpeakrow!=null && !_calpeakrow.IsNull("manual_rf_used") &&
											(bool?)_calpeakrow["manual_rf_used"]==true)
					manualRfUsed = true;
			}
			else
			{
				Object[] pkey = new Object[] {(int)drow["application_id"],
												(int)drow["method_id"],
												(int)drow["channel"], 
												(int)drow["ref_type"],
												(int)drow["cal_id"]}  ;
				_calgrouprow = _calgroup.Rows.Find(pkey);
				if(_calgrouprow!=null && !_calgrouprow.IsNull("manual_rf_used") &&
											(bool?)_calgrouprow["manual_rf_used"]==true)
					manualRfUsed = true;
			}

			if(manualRfUsed)
				cellText = "";
			else if(!drow.IsNull("new_response_factor") && !drow.IsNull("response_factor") &&
									(double)drow["new_response_factor"]>0 && (double)drow["response_factor"] > 0)
			{
				// Percent change from the current to the new RF, e.g. RF 2.0 and new RF 2.5 give
				// (2.5 - 2.0) / 2.0 * 100 = 25, shown as "25.00"; the cell stays empty unless both
				// are present and positive.
				result = ((double)drow["new_response_factor"] - (double)drow["response_factor"]) /
					(double)drow["response_factor"] * 100.0;

				cellText = MathEx.RoundToFloat(result).ToString("F2",System.Globalization.NumberFormatInfo.InvariantInfo);
			}
			return cellText;
		}

		#endregion
	}
}
