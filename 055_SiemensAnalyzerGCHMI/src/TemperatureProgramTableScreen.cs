/*
 * Shows and edits the temperature program of the currently selected application and method as a
 * table, one row per step of each temperature zone. The temperature_program rows are loaded once,
 * filtered by SetFilter through the table's DefaultView, and drawn by cell delegates that index
 * that view. The app_tempctl rows supply each zone's name and unit type. F3 toggles a step's
 * enable flag. F6 opens an edit box for hold time, setpoint and ramp rate, then re-chains the
 * zone's start and stop times from the injection lag. The setpoint is converted back to Centigrade
 * and the method is flagged for download.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

namespace Siemens.Analyzer.GC.HMI
{
	#region TemperaturProgramTableScreen
	/// <summary>
	/// Derived from TableScrenBase, TemperatureProgramTableScreen is used to
	/// change temperature program during a method.
	/// </summary>
	/// 
	internal class TemperatureProgramTableScreen : TableScreenBase
	{
		#region private data
		/// <summary>
		/// Live table of program steps, extended in the constructor with a client-side string
		/// column "newsetpoint" that carries the setpoint as typed in the zone's display unit.
		/// </summary>
		private DataTable _temperature_program = null;
		/// <summary>
		/// Static zone table looked up by the key (application id, zone id) to get a zone's name
		/// and unitstype.
		/// </summary>
		private DataTable _app_tempctl = null;
		private DataView dvtpgm;
		private DataView dvtctl;
		/// <summary>
		/// Injection lag of the current method, read once in the constructor; it is the start time
		/// of the first step of every zone when F6 re-chains the times.
		/// </summary>
		private float inject;
		#endregion

		public TemperatureProgramTableScreen(LocalHMIForm frmHMI)
			: base(frmHMI)
		{
			// Selection events are suppressed while the grid is being built, then
			// OnSelectionChanged is called explicitly at the end so the F3 Enable/Disable label
			// matches the initial row.
			_ignoreSelectionChange = true;
			_screenID = ScreenID.TempPressProgramScreen;

			HMIForm._pnlMethodKey.Visible = true;

			string sql = "select application_id, method_id, tempctlid, step_id," +
				"devtype, enable, hold_time, limit, maxdev, mode, ramp_rate, setpoint," +
				" start_time, stop_time, usemaxdev  from temperature_program order by tempctlid,start_time";

			_temperature_program = LocalHMIForm._dbConnection.CreateActiveTable(sql);

			sql = "select application_id, id, unitstype, name from app_tempctl";

			_app_tempctl = LocalHMIForm._dbConnection.CreateStaticTable(sql);

			//Column to accept the newsetpoint (use current unit type not DB)
			System.Data.DataColumn calcSetPoint = new System.Data.DataColumn(
				"newsetpoint", System.Type.GetType("System.String"));
			_temperature_program.Columns.Add(calcSetPoint);

			_temperature_program.ColumnChanged +=
				new DataColumnChangeEventHandler(OnTemp_ColumnChanged);
			
			// float.Parse throws if injection_lag is null or not numeric, so construction needs a
			// current method row with a value.
			inject = float.Parse(HMIForm.HMITables.CurrentMethodRow["injection_lag"].ToString());		

			// The filter must be set before the grid is bound, because the cell delegates
			// translate grid row indices through the filtered, sorted DefaultView.
			SetFilter();
			SetupTableDataGrid();
			Update();
			_ignoreSelectionChange = false;

			OnSelectionChanged(HMIForm.TableDataGrid, 
				new HMIDataGrid.SelectionChangedEventArgs(
				HMIForm.TableDataGrid.CurrentTableRowIndex));
		}

        #region public methods

        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(31); // "Temperature Program"
            ShowTopText1(true);
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();

            // With no program rows only F1 is hidden and no Edit key is offered.
            if (_temperature_program != null && _temperature_program.Rows.Count > 0)
            {
                if (!HMIForm.TableDataGrid.Editing)
                {
                    ShowFunctionKey1(false);
                    SetFunctionKeyText(Keys.F6, ScreenID.Common, (int)Common.Edit);//Edit
                    ShowFunctionKey6(true);
                    ShowEnableKey(HMIForm.TableDataGrid.CurrentDataRow);
                }
            }
            else
            {
                ShowFunctionKey1(false);
            }
        }

        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            SetFilter();
        }

        public override void CurrentMethodChanged(object sender, EventArgs e)
        {
            SetFilter();
        }

        /// <summary>
        /// Only setpoint changes force a repaint, since the displayed setpoint column is derived
        /// from setpoint by GetDisplaySetpoint rather than bound to it.
        /// </summary>
        private void OnTemp_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "setpoint")
            {
                HMIForm.TableDataGrid.Invalidate();
            }
        }
        #endregion

        protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            if (!_ignoreSelectionChange)
            {
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    if (_temperature_program != null && _temperature_program.Rows.Count > 0)
                    {
                        ShowEnableKey(HMIForm.TableDataGrid.CurrentDataRow);
                    }
                }
            }
            base.OnSelectionChanged(sender, e);
        }

        public override bool ProcessKey(Keys key)
		{
			bool handledKey = false;

			switch (key)
			{
				#region case keys.f3
				case Keys.F3:
					if (!HMIForm.TableDataGrid.Editing && HMIForm.TableDataGrid.CurrentDataRow != null)
					{
						DataRow rw = HMIForm.TableDataGrid.CurrentDataRow;
						bool enable = false;
						// A null enable counts as disabled, so the first press sets it to true.
						if (!rw.IsNull("enable"))
						{
							enable = (bool)rw["enable"];
						}
						rw["enable"] = !enable;

						ShowEnableKey(HMIForm.TableDataGrid.CurrentDataRow);
						handledKey = true;
					}
					break;
				#endregion
				#region case Keys.f6
				case Keys.F6:
					if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table
						&& !HMIForm.TableDataGrid.Editing && HMIForm.TableDataGrid.CurrentDataRow != null)
					{
						//get ert of this zone
						object[] key_array = new object[2];
						key_array[0] = HMIForm.CurrentApplicationID;
						key_array[1] = HMIForm.TableDataGrid.CurrentDataRow["tempctlid"];						
						// A zone missing from app_tempctl leaves the edit box with an empty title
						// rather than failing.
						DataRow rw = _app_tempctl.Rows.Find(key_array);
						_frmHMI._editBox.SetupTitle(rw != null ? rw["name"].ToString() : "");

						// The setpoint is offered in the zone's display unit through GetSetpoint,
						// not as stored.
						_frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID, 13),
							HMIForm.TableDataGrid.CurrentDataRow["hold_time"], "F1",
							HMIForm.HMIText.GetScreenText(_screenID, 14), GetSetpoint(), "F2",
							HMIForm.HMIText.GetScreenText(_screenID, 15),
							HMIForm.TableDataGrid.CurrentDataRow["ramp_rate"], "F2");

						if (_frmHMI._editBox.DoModal() == DialogResult.OK)
						{
							float start = inject;

							// The new hold time is written before the loop so the re-chained times
							// already use it.
							HMIForm.TableDataGrid.CurrentDataRow["hold_time"] = _frmHMI._editBox.GetAttribute1();

							// Walks every step of the same application, method and zone in the
							// order of the table's Rows collection. The select sorts that
							// collection by zone, then start time. Each start is the previous
							// stop. Example: inject 2.0 and hold times 1.5 then 3.0 give 2.0=>3.5
							// and 3.5=>6.5.
							foreach (DataRow row in _temperature_program.Rows)
							{
								if (Int32.Parse(row["application_id"].ToString()) ==
									Int32.Parse(HMIForm.TableDataGrid.CurrentDataRow[
									"application_id"].ToString()) &&
									Int32.Parse(row["method_id"].ToString()) ==
									Int32.Parse(HMIForm.TableDataGrid.CurrentDataRow[
									"method_id"].ToString()) &&
									Int32.Parse(row["tempctlid"].ToString()) ==
									Int32.Parse(HMIForm.TableDataGrid.CurrentDataRow[
									"tempctlid"].ToString()))
								{
									row["start_time"] = start;
									start += float.Parse(row["hold_time"].ToString());
									row["stop_time"] = start;
								}
							}

							// The typed setpoint is parked in newsetpoint; PutProgramSetpoint
							// parses it, converts it to Centigrade and writes the method.
							HMIForm.TableDataGrid.CurrentDataRow["newsetpoint"] = _frmHMI._editBox.GetAttribute2();
							HMIForm.TableDataGrid.CurrentDataRow["ramp_rate"] =
								_frmHMI._editBox.GetAttribute3();
							PutProgramSetpoint(HMIForm.TableDataGrid.CurrentDataRow);
						}
						handledKey = true;
					}
					break;
				#endregion
			}

			if (!handledKey)
			{
				handledKey = base.ProcessKey(key);
			}

			return handledKey;
		}

		public override string GetHelp(string _name)
		{
			string key;
			// && binds tighter than ||, so the test is a "_btnF" prefix or exactly "_lbl1".
			// Example: "_btnF3" looks up help key "_btnF3temperature".
			if (_name.Length > 4 && _name.Substring(0, 5) == "_btnF"
				|| _name == "_lbl1")
			{
				key = _name + "temperature";
			}
			else
			{
				key = _name;
			}

			return _frmHMI.HMIHelpText.GetScreenHelp(_screenID, key);
		}

		//===============================================
		// Private methods
		//===============================================
		#region private methods

		private void SetFilter()
		{
			if (_temperature_program != null)
			{
				dvtpgm = _temperature_program.DefaultView;
				dvtpgm.RowFilter = "application_id = " + HMIForm.CurrentApplicationID +
					" and method_id = " + HMIForm.CurrentMethodID;
				dvtpgm.Sort = "application_id, Method_id,tempctlid,start_time ASC";
			}

			if (_app_tempctl != null)
			{
				dvtctl = _app_tempctl.DefaultView;
				dvtctl.RowFilter = "application_id = " + HMIForm.CurrentApplicationID;
				dvtctl.Sort = "application_id, id ASC";
			}
		}

		private void SetupTableDataGrid()
		{
			List<ColumnStyle> colStyles  = new List<ColumnStyle>();

			// Column widths are scaled by the display's LCD factor.
			int widthScale = HMIForm._lcdScalingFactor;
			
			List<string> reformatOnly = new List<string>();
			reformatOnly.Add("enable");
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11), "", "tempctlid",
				 80*widthScale, HMIEditType.NotEditable,true, new ColumnStyle.CellTextDelegate(GetID), reformatOnly));
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12), "", "mode",
				 40*widthScale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetMode)));
			colStyles.Add(new ColumnStyle( HMIForm.HMIText.GetScreenText(_screenID, 13), "", "hold_time",
				 40*widthScale, "F2", HMIEditType.NotEditable, true));
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 16), "", "start_time",
				 70*widthScale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetTimes)));
			// The setpoint column is bound to newsetpoint, but its text always comes from
			// GetDisplaySetpoint.
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 14), "", "newsetpoint",
				 50*widthScale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetDisplaySetpoint)));

			HMIForm.TableDataGrid.ColumnStyles = colStyles;
			HMIForm.TableDataGrid.DataTable = _temperature_program;
			ShowTable(true);
		}

		protected override void Release()
		{
			// Handlers are detached before the table is dropped so no events reach this released
			// screen.
			_temperature_program.DefaultView.ListChanged -= new ListChangedEventHandler(this.DataView_ListChanged);

			if (_temperature_program != null)
			{
				_temperature_program.Dispose();
				_temperature_program.ColumnChanged -=
					new DataColumnChangeEventHandler(OnTemp_ColumnChanged);
				_temperature_program = null;
			}
			if (_app_tempctl != null)
			{
				//Don't seem to need to kill the table.
				_app_tempctl = null;
			}

			base.Release();
		}
#region private methods for table view
		/// <summary>
		/// Builds "name(id)" for the zone column, prefixed with "*" when the step is disabled.
		/// Example: a disabled step of zone 2 named Oven shows "*Oven(2)". When the zone has no
		/// name only "(2)" is shown, without the star.
		/// </summary>
		private string GetID(int rowIndex, int colIndex)
		{
			DataRow rw = _temperature_program.DefaultView[rowIndex].Row;
			string val = "(" + rw["tempctlid"].ToString() + ")";

			//get ert of this zone
			object[] key_array = new object[2];
			key_array[0] = HMIForm.CurrentApplicationID;
			key_array[1] = rw["tempctlid"];
			DataRow RW1 = null;
			if( rw != null )
			{
				RW1 = _app_tempctl.Rows.Find(key_array);
			}
			string simList = "*";
			if (!rw.IsNull("enable") && (bool)rw["enable"])
			{
				simList = "";
			}

			if (RW1 != null && !RW1.IsNull("name"))
			{
				val = simList + RW1["name"].ToString() + val;
			}

			return val;
		}

		/// <summary>
		/// Formats the step's time span as "start=&gt;stop" with one decimal in invariant culture,
		/// for example "2.0=&gt;3.5". It returns an empty string if either time is null.
		/// </summary>
		private string GetTimes(int rowIndex, int colIndex)
		{
			DataRow rw = _temperature_program.DefaultView[rowIndex].Row;
			string val = "";
			if (!rw.IsNull("start_time") && !rw.IsNull("stop_time"))
			{
				float x = MathEx.RoundToFloat(rw["start_time"]);
				val = x.ToString("F1", NumberFormatInfo.InvariantInfo) + 
					"=>" + MathEx.RoundToFloat(rw["stop_time"]).ToString("F1",
					NumberFormatInfo.InvariantInfo);
			}
			return val;
		}

		/// <summary>
		/// Maps the mode value to texts borrowed from the event summary screen; null or any other
		/// mode shows "Unknown".
		/// </summary>
		private string GetMode(int rowIndex, int colIndex)
		{
			DataRow rw = _temperature_program.DefaultView[rowIndex].Row;
			string mode = "Unknown";
			if (!rw.IsNull("mode"))
			{
				if ((TempPressMode)rw["mode"] == TempPressMode.Hold)
				{
					mode = HMIForm.HMIText.GetScreenText(ScreenID.EventSummaryScreen, 9);
				}
				else if ((TempPressMode)rw["mode"] ==TempPressMode.Wait)
				{
					mode = HMIForm.HMIText.GetScreenText(ScreenID.EventSummaryScreen, 10);
				}
				else if ((TempPressMode)rw["mode"] == TempPressMode.Ramp)
				{
					mode = HMIForm.HMIText.GetScreenText(ScreenID.EventSummaryScreen, 11);
				}
			}
			return mode;
		}

		/// <summary>
		/// Converts the stored Centigrade setpoint into the zone's unit for display. It falls back
		/// to the grid's current row when rowIndex is outside the view. Example: 100 stored for a
		/// Fahrenheit zone shows 100*1.8+32 = 212.0.
		/// </summary>
		private string GetDisplaySetpoint(int rowIndex, int colIndex)
		{
			DataRow rw = HMIForm.TableDataGrid.CurrentDataRow;
			if (_temperature_program != null && rowIndex >= 0 && _temperature_program.DefaultView.Count > rowIndex)
			{
				
				rw = _temperature_program.DefaultView[rowIndex].Row;
			}
		
			double setpoint = 0;
			DataRow rw1 = null;
			TemperatureUnits unitType = TemperatureUnits.Centigrade;
			if (rw != null)
			{
				//get ert of this zone
				object[] key_array = new object[2];
				key_array[0] = HMIForm.CurrentApplicationID;
				key_array[1] = rw["tempctlid"];
				rw1 = _app_tempctl.Rows.Find(key_array);
				if (rw1 != null && !rw1.IsNull("unitstype"))
				{
					unitType = (TemperatureUnits)rw1["unitstype"];
				}
			}

			// Without a zone row the result stays 0, so an unknown zone shows 0.0.
			if (!rw.IsNull("setpoint") && rw1 != null)
			{
				if (unitType == TemperatureUnits.Fahrenheit)
				{
					setpoint = (double)rw["setpoint"] * 1.8 + 32;
				}
				else
				{
					setpoint = (double)rw["setpoint"];
				}
			}

			return MathEx.RoundToFloat(setpoint).ToString("F1", NumberFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Same conversion as GetDisplaySetpoint, but always for the grid's current row; it feeds
		/// the edit box's initial setpoint.
		/// </summary>
		private string GetSetpoint()
		{
			DataRow rw = HMIForm.TableDataGrid.CurrentDataRow;
			double setpoint = 0;
			DataRow rw1 = null;
			TemperatureUnits unitType = TemperatureUnits.Centigrade;

			if (rw != null)
			{
				//get ert of this zone
				object[] key_array = new object[2];
				key_array[0] = HMIForm.CurrentApplicationID;
				key_array[1] = rw["tempctlid"];
				rw1 = _app_tempctl.Rows.Find(key_array);
				if (rw1 != null && !rw1.IsNull("unitstype"))
				{
					unitType = (TemperatureUnits)rw1["unitstype"];
				}
			}

			if( !rw.IsNull("setpoint") && rw1 != null )
			{
				if (unitType == TemperatureUnits.Fahrenheit)
				{
					setpoint = (double)rw["setpoint"] * 1.8 + 32;
				}
				else
				{
					setpoint = (double)rw["setpoint"];
				}
			}

			return MathEx.RoundToFloat(setpoint).ToString("F1", NumberFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Inverse of the display conversion. Example: 212 typed for a Fahrenheit zone is stored as
		/// (212-32)/1.8 = 100. Units other than Fahrenheit and Centigrade store 0.
		/// </summary>
		private void PutProgramSetpoint(DataRow row)
		{
			double setpoint = 0;
			double getpoint = 0;
			DataRow zone = null;

			if (row != null)
			{
				getpoint = (double)Double.Parse(row["newsetpoint"].ToString());
				//get ert of this zone
				object[] key_array = new object[2];
				key_array[0] = HMIForm.CurrentApplicationID;
				key_array[1] = row["tempctlid"];
				zone = _app_tempctl.Rows.Find(key_array);
			}

			// A zone without a unit type is treated as Centigrade, matching the display
			// conversion.
			TemperatureUnits unitType = TemperatureUnits.Centigrade; ;
			if (zone != null && !zone.IsNull("unitstype"))
			{
				unitType = (TemperatureUnits)zone["unitstype"];
			}

			switch (unitType)
			{
				case TemperatureUnits.Fahrenheit:
					setpoint = ((double)getpoint - 32) / 1.8;
					break;
				case TemperatureUnits.Centigrade:
					setpoint = (double)getpoint;
					break;
				default:
					break;
			}

			row["setpoint"] = setpoint.ToString();
			// Writing the method after every setpoint edit also pushes the hold time and ramp rate
			// changes made in the same F6 step.
			WriteMethod();
		}

		/// <summary>
		/// Labels F3 with the action it would perform: "Disable" for an enabled step, "Enable" for
		/// a disabled or null one.
		/// </summary>
		private void ShowEnableKey(DataRow row)
		{
			bool y = false;

			if (row != null && !row.IsNull("enable"))
			{
				y = (bool)row["enable"];
			}

			if (y)
			{
				SetFunctionKeyText(Keys.F3, ScreenID.Common, 245); // "Disable"
			}
			else
			{
				SetFunctionKeyText(Keys.F3, ScreenID.Common, 244); // "Enable"
			}
			ShowFunctionKey3(true);
		}

		/// <summary>
		/// Issues the command string to the current method and then sets its flagged_for_download
		/// flag, both through HMIForm.ExecuteSQL.
		/// </summary>
		private void WriteMethod()
		{
			string sqlstr = "send 'zip_bin_cyc' to method where application_id = " +
				HMIForm.CurrentApplicationID + " and method_id = " +
				HMIForm.CurrentMethodID;

			HMIForm.ExecuteSQL(sqlstr);

			sqlstr = "update method set flagged_for_download = true " +
				"where application_id = " + HMIForm.CurrentApplicationID +
				" and method_id = " + HMIForm.CurrentMethodID;

			HMIForm.ExecuteSQL(sqlstr);
		}

		#endregion
		#endregion
	}
	#endregion
}
