/*
 * Runs a settings screen that shows one row of system settings as a field/value list in three
 * views (version, time and IP network), chosen by F3, F4 and F5 and tracked in _keymode.
 * SetupTableDataGrid rebuilds the column list for the current view and binds the grid to
 * system_control. Many values are drawn by getter callbacks that read the first row of
 * system_info, or of dvi_syscon_info when system_info is absent. Confirmed edits from the shared
 * modal edit box become SQL update statements sent through HMIForm.ExecuteSQL, or are copied into
 * dm_parameter and system_info rows. ColumnChanged handlers attached in the constructor and
 * removed in Release copy chosen columns into system_control and repaint the grid when
 * dm_parameter changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
	{
	/// <summary>
	/// Screen for the version, time and IP network settings. The position of each field in the
	/// detail list, set by SetupTableDataGrid, is the row index that UpdateFunctionKeys and
	/// ProcessKey test. Reordering or adding columns there shifts those indices.
	/// </summary>
	internal class SystemSetupTableScreen : TableScreenBase
		{
		#region Public Methods

		/// <summary>
		/// Fetches the four tables, attaches the change handlers, then builds the grid and sets
		/// texts and keys. _dm_parameter is subscribed without a null check, so the constructor
		/// needs HMITables.dm_parameter to exist. The first view is the version view, because
		/// _keymode starts as SystemSetupVersionInfo.
		/// </summary>
		public SystemSetupTableScreen(LocalHMIForm frmHMI)
			: base(frmHMI)
			{
			_screenID = ScreenID.SystemSetupTableScreen;

			_system_control = HMIForm.HMITables.system_control;
			_system_info = HMIForm.HMITables.system_info;
			_dvi_syscon_info = HMIForm.HMITables.dvi_syscon_info;
			_dm_parameter = HMIForm.HMITables.dm_parameter;

			if (_system_control != null)
				_system_control.ColumnChanged += new DataColumnChangeEventHandler(OnSystemColumnChanged);
			if (_system_info != null)
				_system_info.ColumnChanged += new DataColumnChangeEventHandler(OnSystemColumnChanged);
			if (_dvi_syscon_info != null)
				_dvi_syscon_info.ColumnChanged += new DataColumnChangeEventHandler(OnSystemColumnChanged);
			// Only the repaint handler is attached here, because the date format, time format and
			// home screen getters read dm_parameter.
			_dm_parameter.ColumnChanged += new DataColumnChangeEventHandler(OnDMParamColumnChanged);

			SetupTableDataGrid();
			// call update will force the button change
			Update();
			}

		/// <summary>
		/// Hides every header text and then shows only top text 1 with text id 1, before the base
		/// refresh runs.
		/// </summary>
		public override void Update()
			{
			ShowAllTexts(false);
			SetTopText1(1);
			ShowTopText1(true);
			base.Update();
			}

		/// <summary>
		/// Sets up keys only while _propertyGrid is null. While the grid is not editing, F3 to F5
		/// switch views and F1 and F2 are hidden. F8 is added only on rows that ProcessKey's F8
		/// branches open in a dialog.
		/// </summary>
		protected override void UpdateFunctionKeys()
			{
			if (_propertyGrid == null)
				{
				base.UpdateFunctionKeys();

				if (!HMIForm.TableDataGrid.Editing)
					{
					SetFunctionKeyText(Keys.F3, 150); // system
					SetFunctionKeyText(Keys.F4, 153); // time
					SetFunctionKeyText(Keys.F5, 155); // ip network

					ShowFunctionKey3(true);
					ShowFunctionKey4(true);
					ShowFunctionKey5(true);
					ShowFunctionKey1(false);
					ShowFunctionKey2(false);


					// In the IP view rows 0 to 3 are IP, mask, gateway and timeserver. In the time
					// view rows 0 to 4 are date, time, timezone, daylight on and daylight off. For
					// example, time view row 5 (date format) gets no F8, because it is a list
					// edited and committed with Return.
					if ((HMIForm.TableDataGrid.CurrentDetailRowIndex < 4 && _keymode == HMIKeyMode.SystemSetupIPInfo) ||
						((HMIForm.TableDataGrid.CurrentDetailRowIndex == 0 ||
						HMIForm.TableDataGrid.CurrentDetailRowIndex == 1 ||
						HMIForm.TableDataGrid.CurrentDetailRowIndex == 2 ||
						HMIForm.TableDataGrid.CurrentDetailRowIndex == 3 ||
						HMIForm.TableDataGrid.CurrentDetailRowIndex == 4) && _keymode == HMIKeyMode.SystemSetupTimeInfo))
						{
						SetFunctionKeyText(Keys.F8, ScreenID.Common, (int)Common.Edit); //change
						ShowFunctionKey8(true);
						}
					}
				}
			}

		/// <summary>
		/// The handler is also attached to _system_control itself, so the write below raises
		/// ColumnChanged again and re-enters it. The test compares the string forms of the values,
		/// so a value already equal to the proposed one is not written again.
		/// </summary>
		public void OnSystemColumnChanged(object sender, DataColumnChangeEventArgs e)
			{
			// Only these column names are copied. Changes to any other column, such as down_date
			// or language_cc, are ignored here.
			if (e.Column.ColumnName == "osversion" ||
				e.Column.ColumnName == "biosversion" ||
				e.Column.ColumnName == "softwaredate" ||
				e.Column.ColumnName == "daylighton" ||
				e.Column.ColumnName == "user_timeout" ||
				e.Column.ColumnName == "daylightoff" ||
				e.Column.ColumnName == "ip_address" ||
				e.Column.ColumnName == "ip_address_mask" ||
				e.Column.ColumnName == "ip_address_gateway" ||
				e.Column.ColumnName == "syslog" ||
				e.Column.ColumnName == "timeserver_usedhcp" ||
				e.Column.ColumnName == "timeserver_usedhcp" ||
				e.Column.ColumnName == "timeserver" ||
				e.Column.ColumnName == "system_special" ||
				e.Column.ColumnName == "cmd_file" ||
				e.Column.ColumnName == "host_ip" ||
				e.Column.ColumnName == "start_mode" ||
				e.Column.ColumnName == "boot" ||
				e.Column.ColumnName == "tzminuteswest" ||
				e.Column.ColumnName == "options" ||
				e.Column.ColumnName == "dateformat" ||
				e.Column.ColumnName == "cycleformat" ||
				e.Column.ColumnName == "ip_lan2_mask" ||
				e.Column.ColumnName == "ip_lan2" ||
				e.Column.ColumnName == "HomeScreen"
				)
				{
				// The value is written to every row of system_control, as a string.
				foreach (DataRow row in _system_control.Rows)
					{
					// A null ProposedValue skips the write. DBNull.Value is not null, and its
					// string form is empty. For example, a proposed user_timeout of 30 overwrites
					// a row holding "15", but leaves a row that already holds "30" alone. That is
					// what ends the re-entry through this handler.
					if (e.ProposedValue != null && row[e.Column.ColumnName].ToString() != e.ProposedValue.ToString())
						{
						row[e.Column.ColumnName] = e.ProposedValue.ToString();
						}
					}
				}
			}

		/// <summary>
		/// Repaints the grid so the getters that read dm_parameter show the new value.
		/// </summary>
		public void OnDMParamColumnChanged(object sender, DataColumnChangeEventArgs e)
			{
			HMIForm.TableDataGrid.Invalidate();
			}

		/// <summary>
		/// Returns true when this screen consumed the key. Otherwise it hands the key to
		/// base.ProcessKey. View switches and leaving the screen are refused while the grid is
		/// editing. F8 branches, however, do not test Editing.
		/// </summary>
		public override bool ProcessKey(Keys key)
			{
			bool handled = false;
			switch (key)
				{
				case Keys.F3:     // System
					if (!HMIForm.TableDataGrid.Editing)
						{
						// Switching the view rebuilds the column list, so the detail row indices
						// then refer to the new view's fields.
						_keymode = HMIKeyMode.SystemSetupVersionInfo;
						SetupTableDataGrid();
						handled = true;
						}
					break;

				// Return shares this case with F4. F4 while not editing switches to the time view.
				// Return, or F4 while editing, falls to the else branch and commits list edits.
				case Keys.Return:
				case Keys.F4:     // Time
					if (!HMIForm.TableDataGrid.Editing && key != Keys.Return)
						{
						_keymode = HMIKeyMode.SystemSetupTimeInfo;
						SetupTableDataGrid();
						handled = true;
						}
					else
						{
						// The current grid row, which comes from system_control, the table bound
						// in SetupTableDataGrid.
						DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
						if (_keymode == HMIKeyMode.SystemSetupTimeInfo)
							{
							// Row 5 is the date format list. After the edit is accepted, the value
							// is copied into dm_parameter row 1, the row GetDateFormat reads. A
							// null value cancels the edit instead.
							if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 5) //dateformat change
								{
								HMIForm.AcceptEdit();
								if (!row.IsNull("dateformat"))
									{
									string valueDateFormat = row["dateformat"].ToString();
									_dm_parameter.Rows[1]["value"] = valueDateFormat;
									}
								else
									{
									HMIForm.CancelEdit();
									}
								handled = true;
								}
							else if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 6) //cycleformat change
								{
								// Row 6 commits the time format into dm_parameter row 0, which
								// GetTimeFormat reads.
								HMIForm.AcceptEdit();
								if (!row.IsNull("cycleformat"))
									{
									string valueCycleFormat = row["cycleformat"].ToString();
									_dm_parameter.Rows[0]["value"] = valueCycleFormat;
									}
								else
									{
									HMIForm.CancelEdit();
									}
								handled = true;
								}					
							else if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 8) //HomeScreen change
								{
								// Row 8 commits the home screen choice into dm_parameter row 5,
								// which GetHomeScreen reads. Row 7 (language) has no branch here,
								// so handled stays false and the key goes on to base.ProcessKey.
								HMIForm.AcceptEdit();
								if (!row.IsNull("HomeScreen"))
									{
									string valueHomeScreen = row["HomeScreen"].ToString();
									_dm_parameter.Rows[5]["value"] = valueHomeScreen;
									}
								else
									{
									HMIForm.CancelEdit();
									}
								handled = true;
								}
							// if after doing an update the F8 disapear, have to get it back
							UpdateFunctionKeys();
							}
						else if (_keymode == HMIKeyMode.SystemSetupIPInfo) //enable/disable dhcp
							{
							// IP view row 4 is the timeserver DHCP row. It exists only while
							// system_info's timeserver_usedhcp is 1.
							if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 4)
								{
								HMIForm.AcceptEdit();
								string valueTSDhcp = row["timeserver_usedhcp"].ToString();
								if (_system_info != null)
									{
									if (_system_info != null)
										{
										// Copies the committed value back into system_info row 0.
										_system_info.Rows[0]["timeserver_usedhcp"] = valueTSDhcp;
										}
									}
								// Rebuilds the grid, because that value decides whether the DHCP
								// row is shown. For example, committing 0 drops the row, and the
								// MAC address moves up to row 4.
								SetupTableDataGrid();
								handled = true;
								}
							UpdateFunctionKeys();
							}
						}
					break;

				case Keys.F5:     // IP Network
					if (!HMIForm.TableDataGrid.Editing)
						{
						_keymode = HMIKeyMode.SystemSetupIPInfo;
						SetupTableDataGrid();
						handled = true;
						}
					break;

				case Keys.F8:     //change
					// IP, mask and gateway are edited together in one dialog, whichever of rows 0
					// to 2 is selected.
					if (_keymode == HMIKeyMode.SystemSetupIPInfo && HMIForm.TableDataGrid.CurrentDetailRowIndex < 3) //in all cases ip, mask & gateway
						{
						DataRow rowIp = null;
						// system_info is used when present, and dvi_syscon_info otherwise. The
						// same choice recurs in each F8 branch.
						if (_system_info != null)
							{
							rowIp = _system_info.Rows[0];
							}
						else
							{
							rowIp = _dvi_syscon_info.Rows[0];
							}

						_frmHMI._editBox.SetupTitle("");
						// Each attribute is a label, a start value and an input type. All three
						// use "IP".
						_frmHMI._editBox.SetupAttributes(
							HMIForm.HMIText.GetScreenText(_screenID, 112),  // IP
							rowIp["ip_address"],
							"IP",

							HMIForm.HMIText.GetScreenText(_screenID, 113),  // Subnet Mask
							rowIp["ip_address_mask"],
							"IP",

							HMIForm.HMIText.GetScreenText(_screenID, 116),  // Default Gateway
							rowIp["ip_address_gateway"],
							"IP");

						if (_frmHMI._editBox.DoModal() == DialogResult.OK)
							{
							string sql1 = string.Empty;
							if ((_frmHMI._editBox.GetAttribute1asString() != "0.0.0.0") && (_frmHMI._editBox.GetAttribute1asString().Length > 0))
								{
								// The statement has no WHERE clause, so it sets these columns in
								// every row of the named table. EscapeSqlValue doubles quote
								// characters inside the quoted values.
								sql1 = "update " + rowIp.Table.TableName + " set ip_address = '" + EscapeSqlValue(_frmHMI._editBox.GetAttribute1asString()) + "', ip_address_mask = '" + EscapeSqlValue(_frmHMI._editBox.GetAttribute2asString()) + "', ip_address_gateway = '" + EscapeSqlValue(_frmHMI._editBox.GetAttribute3asString()) + "', ip_usedhcp =  0";
								}
							HMIForm.ExecuteSQL(sql1);
							}
						HMIForm.Invalidate();
						handled = true;
						}
					else if (_keymode == HMIKeyMode.SystemSetupIPInfo && HMIForm.TableDataGrid.CurrentDetailRowIndex == 3) // timeserver IP
						{
						DataRow rowTimeserver = null;
						if (_system_info != null)
							{
							rowTimeserver = _system_info.Rows[0];
							}
						else
							{
							rowTimeserver = _dvi_syscon_info.Rows[0];
							}

						_frmHMI._editBox.SetupTitle("");
						_frmHMI._editBox.SetupAttributes(
							HMIForm.HMIText.GetScreenText(_screenID, 118),  // Timeserver
							rowTimeserver["timeserver"],
							"IP",
							null, null,
							null,
							null, null,
							null);
						if (_frmHMI._editBox.DoModal() == DialogResult.OK)
							{
							string sql2 = "update " + rowTimeserver.Table.TableName + " set timeserver = '" + EscapeSqlValue(_frmHMI._editBox.GetAttribute1asString()) + "'";
							HMIForm.ExecuteSQL(sql2);
							}
						handled = true;
						HMIForm.Invalidate();
						}
					else if (_keymode == HMIKeyMode.SystemSetupIPInfo && HMIForm.TableDataGrid.CurrentDetailRowIndex == 4) // enable/disable Timeserver DHCP
						{
						DataRow rowTSdhcp = null;
						if (_system_info != null)
							{
							rowTSdhcp = _system_info.Rows[0];
							}
						else
							{
							rowTSdhcp = _dvi_syscon_info.Rows[0];
							}
						_frmHMI._editBox.SetupTitle("");
						_frmHMI._editBox.SetupAttributes(
							"timeserver dhcp",
							rowTSdhcp["timeserver_usedhcp"],
							"",
							null, null,
							null,
							null, null,
							null);
						if (_frmHMI._editBox.DoModal() == DialogResult.OK)
							{
							string sql2 = "update " + rowTSdhcp.Table.TableName + " set timeserver_usedhcp = " + _frmHMI._editBox.GetAttribute1();
							HMIForm.ExecuteSQL(sql2);
							}
						handled = true;
						HMIForm.Invalidate();
						}
					else if (_keymode == HMIKeyMode.SystemSetupTimeInfo && HMIForm.TableDataGrid.CurrentDetailRowIndex == 9) //Timout
						{
						DataRow rowSystemInfo = null;
						if (_system_info != null)
							{
							rowSystemInfo = _system_info.Rows[0];
							}
						_frmHMI._editBox.SetupTitle("");
						_frmHMI._editBox.SetupAttributes(
							HMIForm.HMIText.GetScreenText(_screenID, 118),  // Timeserver
							rowSystemInfo["user_timeout"],
							"F0",
							null, null,
							null,
							null, null,
							null);
						if (_frmHMI._editBox.DoModal() == DialogResult.OK)
							{
							// The edited text is stored first, and the label and expiry are then
							// read back from the row.
							_system_info.Rows[0]["user_timeout"] = _frmHMI._editBox.GetAttribute1asString();
							// The label and CurrentUserExpiry are refreshed only while the label
							// shows some text. int.Parse needs the stored value to be an integer
							// string.
							if(_frmHMI._lblusertimeout.Text != "")
								{
								_frmHMI._lblusertimeout.Text = _system_info.Rows[0]["user_timeout"].ToString();
								_frmHMI.CurrentUserExpiry = int.Parse(_system_info.Rows[0]["user_timeout"].ToString());
								} 
							}
						handled = true;
						HMIForm.Invalidate();
						}

					// This and the following block are separate ifs, not part of the chain above,
					// so they are checked after it on every F8.
					if (_keymode == HMIKeyMode.SystemSetupTimeInfo)
						{
						// Rows 2 to 4 (timezone, daylight on, daylight off) all open the same
						// three-field dialog.
						if (HMIForm.TableDataGrid.CurrentDetailRowIndex == 2 ||
							HMIForm.TableDataGrid.CurrentDetailRowIndex == 3 ||
							HMIForm.TableDataGrid.CurrentDetailRowIndex == 4)
							{
							DataRow row = null;
							if (_system_info != null)
								{
								row = _system_info.Rows[0];
								}
							else
								{
								row = _dvi_syscon_info.Rows[0];
								}
							// timezone
							_frmHMI._editBox.SetupTitle("");
							_frmHMI._editBox.SetupAttributes(
								HMIForm.HMIText.GetScreenText(_screenID, 108),  // Timezone
								row["tzminuteswest"],
								"",

								HMIForm.HMIText.GetScreenText(_screenID, 109),  //Daylight On
								row["daylighton"],
								"STR",

								HMIForm.HMIText.GetScreenText(_screenID, 110),  //Daylight Off
								row["daylightoff"],
								"STR");

							if (_frmHMI._editBox.DoModal() == DialogResult.OK)
								{
								// tzminuteswest goes in unquoted. The two daylight values are
								// quoted and escaped.
								string sql0 = "update " + row.Table.TableName + " set tzminuteswest = " + _frmHMI._editBox.GetAttribute1() + ", daylighton = '" + EscapeSqlValue(_frmHMI._editBox.GetAttribute2asString()) + "', daylightoff = '" + EscapeSqlValue(_frmHMI._editBox.GetAttribute3asString()) + "'";
								HMIForm.ExecuteSQL(sql0);
								}

							HMIForm.Invalidate();
							handled = true;
							}
						}

					// date and time
					if (_keymode == HMIKeyMode.SystemSetupTimeInfo && HMIForm.TableDataGrid.CurrentDetailRowIndex < 2)
						{
						DataRow row = null;
						if (_system_info != null)
							{
							row = _system_info.Rows[0];
							}
						else
							{
							row = _dvi_syscon_info.Rows[0];
							}

						_frmHMI._editBox.SetupTitle("");

						// current system down date
						DataRow controlRow = _system_control.DefaultView[0].Row;

						// The fields are prefilled from system_control's down_date in local time,
						// with dots as separators. The cast needs down_date to hold a DateTime.
						_frmHMI._editBox.SetupAttributes(
							HMIForm.HMIText.GetScreenText(_screenID, 106),  // Date
							ToDotDateString((DateTime)controlRow["down_date"]),
							"DATETIME",

							HMIForm.HMIText.GetScreenText(_screenID, 107),  // Time
							ToDotTimeString((DateTime)controlRow["down_date"]),
							"DATETIME",
							null, null, null);

						if (_frmHMI._editBox.DoModal() == DialogResult.OK)
							{
							// save
							string sql3 = "update " + row.Table.TableName + " set date = '" + EscapeSqlValue(_frmHMI._editBox.GetAttribute1asString()) + "', time = '" + EscapeSqlValue(_frmHMI._editBox.GetAttribute2asString()) + "'";
							HMIForm.ExecuteSQL(sql3);
							}

						HMIForm.Invalidate();
						handled = true;
						}

					// Runs after every F8, whether or not a branch matched.
					HMIForm.Update();
					break;

				case Keys.Back:
				case Keys.Left:

					if (!HMIForm.TableDataGrid.Editing)
						{
						// Back and Left return to the configure menu, but only while not editing.
						HMIForm.ChangeUIState(UIState.ConfigureMenu);
						handled = true;
						}
					break;
				}

			if (!handled)
				handled = base.ProcessKey(key);

			return handled;
			}
		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Makes a value fit for use inside single quotes by doubling each quote. For example, a'b
		/// becomes a''b. Null is returned unchanged.
		/// </summary>
		private static string EscapeSqlValue(string value)
			{
			if (value == null)
				return value;
			return value.Replace("'", "''");
			}

		/// <summary>
		/// Builds the column list for the current view. Each ColumnStyle takes a label, a column
		/// name, a width, an edit type, a visibility flag and optional display and list getters.
		/// Widths are multiplied by the LCD scaling factor and truncated. For example, a scale of
		/// 1.25 turns 30 into 37, and 100 into 125. The order of the entries is the detail row
		/// order used by ProcessKey.
		/// </summary>
		private void SetupTableDataGrid()
			{
			List<ColumnStyle> columnStyleList = new List<ColumnStyle>();

			float scale = _frmHMI._lcdScalingFactor; // need scaling for lcd screen
			if (_keymode == HMIKeyMode.SystemSetupVersionInfo)
				{
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 101), "osversion", (int)(30 * scale), HMIEditType.NotEditable, true, GetOSVersion));
					columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 102), "version", (int)(30 * scale), HMIEditType.NotEditable, true, GetDatabaseVersion));
				columnStyleList.Add(new ColumnStyle("", "HMI Version", "dm_version", (int)(30 * scale), HMIEditType.NotEditable, true));
				// The BIOS row is added only when system_info has a bios_version column, which is
				// the column GetBiosVersion reads.
				if (_system_info != null && _system_info.Columns.Contains("bios_version"))
					{
					columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 163), "biosversion", (int)(100 * scale), HMIEditType.NotEditable, true, GetBiosVersion));
					}
				columnStyleList.Add(new ColumnStyle("", "Text Version", "textVersion", (int)(100 * scale), HMIEditType.NotEditable, true, GetTextVersion));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 138), "lid", (int)(100 * scale), HMIEditType.PositiveInt16, true));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 137), "name", (int)(100 * scale), HMIEditType.NotEditable, true));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 135), "loop", (int)(100 * scale), HMIEditType.PositiveIntLoop, true));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 136), "unit", (int)(100 * scale), HMIEditType.PositiveIntUnit, true));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 139), "device_type", (int)(100 * scale), HMIEditType.List, true, GetTypeForTableView, GetTypeList));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 140), "adh_application", (int)(100 * scale), HMIEditType.PositiveInteger, true));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 141), "modbus_setting", (int)(100 * scale), HMIEditType.NotEditable, true));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 142), "serial_number", (int)(100 * scale), HMIEditType.NotEditable, true));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 164), "carriermode", (int)(100 * scale), HMIEditType.NotEditable, true, GetCarrierMode));
				}
			else if (_keymode == HMIKeyMode.SystemSetupTimeInfo)
				{
				// Date and time both bind down_date. The two rows differ only in their display
				// getters.
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 106), "down_date", (int)(100 * scale), HMIEditType.NotEditable, true, GetDate));     // Date
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 107), "down_date", (int)(100 * scale), HMIEditType.NotEditable, true, GetTime));     // Time
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 108), "tzminuteswest", (int)(100 * scale), HMIEditType.NotEditable, true, GetZone));    // Timezone
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 109), "daylighton", (int)(100 * scale), HMIEditType.NotEditable, true, GetDayLightOn));     // Daylight On
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 110), "daylightoff", (int)(100 * scale), HMIEditType.NotEditable, true, GetDayLightOff));    // Daylight Off
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 131), "dateformat", (int)(100 * scale), HMIEditType.List, true, GetDateFormat, GetDateFormatList)); // Date Format
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 133), "cycleformat", (int)(100 * scale), HMIEditType.List, true, GetTimeFormat, GetTimeFormatList));    // Time Format
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 134), "language_cc", (int)(100 * scale), HMIEditType.List, true, GetLanguage, GetLanguageList));    // Language
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 144), "HomeScreen", (int)(100 * scale), HMIEditType.List, true, GetHomeScreen, GetHomeScreenList));    // Default Screen
				// if the column is there for the user timeout variable then it can be edited  currently called auto screen wakeup
				if (_system_info != null && _system_info.Columns.Contains("user_timeout"))
					{
					columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 167), "user_timeout", (int)(100 * scale), HMIEditType.Integer, true));
					}
				}
			else if (_keymode == HMIKeyMode.SystemSetupIPInfo)
				{
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 112), "ip_address", (int)(100 * scale), HMIEditType.NotEditable, true, GetIP));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 113), "ip_address_mask", (int)(100 * scale), HMIEditType.NotEditable, true, GetIPMask));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 116), "ip_address_gateway", (int)(100 * scale), HMIEditType.NotEditable, true, GetIPGateway));
				columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 118), "timeserver", (int)(100 * scale), HMIEditType.NotEditable, true, GetTimeserver)); //timeserver
				// The DHCP row is added only when system_info exists and timeserver_usedhcp is not
				// null and parses to 1. int.Parse needs that value to be an integer string.
				if (_system_info != null && !_system_info.Rows[0].IsNull("timeserver_usedhcp")) //timeserver DHCP
					{
					if(int.Parse(_system_info.Rows[0]["timeserver_usedhcp"].ToString()) == 1)
						{
						columnStyleList.Add(new ColumnStyle("", "timeserver DHCP", "timeserver_usedhcp", (int)(100 * scale), HMIEditType.Integer, true, GetTSdhcp));
						}
					}
					// The MAC address row is row 5 when the DHCP row is present, and row 4
					// otherwise.
					columnStyleList.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 115), "ethernet_address", (int)(100 * scale), HMIEditType.NotEditable, true, GetMacAddress));
				}

			// Every view binds system_control as the grid table. Values kept in other tables are
			// shown through the getters.
			_frmHMI.TableDataGrid.ColumnStyles = columnStyleList;
			_frmHMI.TableDataGrid.SetCurrentRowDetailColumns("Field", (int)(100 * scale), "Value", (int)(140 * scale));    // Field    Value
			_frmHMI.TableDataGrid.DataTable = _system_control;
			ShowTable(true);
			_frmHMI.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.CurrentRowDetails;
			}

		/// <summary>
		/// Detaches every handler attached in the constructor. New delegates for the same method
		/// and instance compare equal, so the subscriptions are removed and the screen stops
		/// receiving table events.
		/// </summary>
		protected override void Release()
			{
			if (_system_control != null)
				_system_control.ColumnChanged -= new DataColumnChangeEventHandler(OnSystemColumnChanged);
			if (_system_info != null)
				_system_info.ColumnChanged -= new DataColumnChangeEventHandler(OnSystemColumnChanged);
			if (_dvi_syscon_info != null)
				_dvi_syscon_info.ColumnChanged -= new DataColumnChangeEventHandler(OnSystemColumnChanged);
			_dm_parameter.ColumnChanged -= new DataColumnChangeEventHandler(OnDMParamColumnChanged);

			base.Release();
			}

		/// <summary>
		/// Joins version and revision with a dash. For example, version 4.2 with revision 7 gives
		/// "4.2-7", and a null version with revision 7 gives "-7". The row and column arguments of
		/// this and the other getters are not used; each getter reads the first row of its table's
		/// DefaultView.
		/// </summary>
		private string GetDatabaseVersion(int rowIndex, int colIndex)
			{
			DataRow row = _system_control.DefaultView[0].Row;
			string dbVersion = "";
			if (!row.IsNull("version"))
				dbVersion = row["version"].ToString();
			if (!row.IsNull("revision"))
				dbVersion = dbVersion + "-" + row["revision"];
			return dbVersion;
			}

		/// <summary>
		/// Reads os_version from system_info. Without system_info it reads software_version from
		/// dvi_syscon_info. It returns "Unknown" when the chosen column is null.
		/// </summary>
		private string GetOSVersion(int rowIndex, int colIndex)
			{
			string osVersion = "Unknown";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("os_version"))
					osVersion = row["os_version"].ToString();
				}
			else
				{
				// EIB
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("software_version"))
					osVersion = row["software_version"].ToString();
				}
			return osVersion;
			}

		/// <summary>
		/// Only system_info is consulted, so "Unknown" is returned whenever that table is absent or
		/// the column is null.
		/// </summary>
		private string GetBiosVersion(int rowIndex, int colIndex)
			{
			string biosVersion = "Unknown";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("bios_version"))
					biosVersion = row["bios_version"].ToString();
				}
			return biosVersion;
			}

		/// <summary>
		/// Returns common text 0. The "Unknown" start value is replaced at once.
		/// </summary>
		private string GetTextVersion(int rowIndex, int colIndex)
			{
			string textVersion = "Unknown";
			textVersion = HMIForm.HMIText.GetCommonText(0);

			return textVersion;
			}

		/// <summary>
		/// Reads from system_info if present, else from dvi_syscon_info, and keeps the default when
		/// the column is null. The daylight, IP, mask, gateway, syslog, timeserver, second LAN and
		/// MAC getters below follow the same pattern.
		/// </summary>
		private string GetZone(int rowIndex, int colIndex)
			{
			string zone = "Unknown";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("tzminuteswest"))
					zone = row["tzminuteswest"].ToString();
				}
			else
				{
				// EIB
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("tzminuteswest"))
					zone = row["tzminuteswest"].ToString();
				}
			return zone;
			}

		private string GetDayLightOn(int rowIndex, int colIndex)
			{
			string dayLightOn = "Unknown";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("daylighton"))
					dayLightOn = row["daylighton"].ToString();
				}
			else
				{
				// EIB
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("daylighton"))
					dayLightOn = row["daylighton"].ToString();
				}
			return dayLightOn;
			}

		/// <summary>
		/// Same as GetDayLightOn, but reads daylightoff.
		/// </summary>
		private string GetDayLightOff(int rowIndex, int colIndex)
			{
			string dayLightOn = "Unknown";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("daylightoff"))
					dayLightOn = row["daylightoff"].ToString();
				}
			else
				{
				// EIB				
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("daylightoff"))
					dayLightOn = row["daylightoff"].ToString();
				}
			return dayLightOn;
			}

		/// <summary>
		/// Returns an empty string rather than "Unknown" when no value is stored.
		/// </summary>
		private string GetIP(int rowIndex, int colIndex)
			{
			string ipaddr = "";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("ip_address"))
					ipaddr = row["ip_address"].ToString();
				}
			else
				{
				// EIB
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("ip_address"))
					ipaddr = row["ip_address"].ToString();
				}

			return ipaddr;
			}
		/// <summary>
		/// Reads ip_usedhcp from system_info only, and returns "0" when that table is absent or the
		/// value is null.
		/// </summary>
		private string Getdhcp(int rowIndex, int colIndex) 
			{
			string dhcp = "0";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("ip_usedhcp"))
					dhcp = row["ip_usedhcp"].ToString();
				}
			return dhcp;
			}
		/// <summary>
		/// Reads timeserver_usedhcp from system_info only, with "0" as the default. This is the
		/// DHCP row's display getter.
		/// </summary>
		private string GetTSdhcp(int rowIndex, int colIndex)
			{
			string tsdhcp = "0";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("timeserver_usedhcp"))
					tsdhcp = row["timeserver_usedhcp"].ToString();
				}
			return tsdhcp;
			}
		private string GetIPMask(int rowIndex, int colIndex)
			{
			string ipMask = "";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("ip_address_mask"))
					ipMask = row["ip_address_mask"].ToString();
				}
			else
				{
				// EIB
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("ip_address_mask"))
					ipMask = row["ip_address_mask"].ToString();
				}

			return ipMask;
			}

		/// <summary>
		/// Same pattern for ip_address_gateway, with an empty-string default.
		/// </summary>
		private string GetIPGateway(int rowIndex, int colIndex)
			{
			string ipMask = "";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("ip_address_gateway"))
					ipMask = row["ip_address_gateway"].ToString();
				}
			else
				{
				// EIB
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("ip_address_gateway"))
					ipMask = row["ip_address_gateway"].ToString();
				}

			return ipMask;
			}

		/// <summary>
		/// Same pattern for syslog, with an empty-string default.
		/// </summary>
		private string GetSyslog(int rowIndex, int colIndex)
			{
			string sysLog = "";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("syslog"))
					sysLog = row["syslog"].ToString();
				}
			else
				{
				// EIB
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("syslog"))
					sysLog = row["syslog"].ToString();
				}
			return sysLog;
			}

		/// <summary>
		/// Same pattern for timeserver, with an empty-string default.
		/// </summary>
		private string GetTimeserver(int rowIndex, int colIndex)
			{
			string ts = "";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("timeserver"))
					ts = row["timeserver"].ToString();
				}
			else
				{
				// EIB
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("timeserver"))
					ts = row["timeserver"].ToString();
				}
			return ts;
			}

		/// <summary>
		/// Same pattern for ip_lan2, with an empty-string default.
		/// </summary>
		private string GetLan2Address(int rowIndex, int colIndex)
			{
			string lan2 = "";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("ip_lan2"))
					lan2 = row["ip_lan2"].ToString();
				}
			else
				{
				// EIB
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("ip_lan2"))
					lan2 = row["ip_lan2"].ToString();
				}

			return lan2;
			}
		/// <summary>
		/// Same pattern for ip_lan2_mask, with an empty-string default.
		/// </summary>
		private string GetLan2Mask(int rowIndex, int colIndex)
			{
			string lan2 = "";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("ip_lan2_mask"))
					lan2 = row["ip_lan2_mask"].ToString();
				}
			else
				{
				// EIB
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("ip_lan2_mask"))
					lan2 = row["ip_lan2_mask"].ToString();
				}

			return lan2;
			}

		/// <summary>
		/// Same pattern for ethernet_address, with an empty-string default.
		/// </summary>
		private string GetMacAddress(int rowIndex, int colIndex)
			{
			string ethernetAddress = "";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (!row.IsNull("ethernet_address"))
					ethernetAddress = row["ethernet_address"].ToString();
				}
			else
				{
				// EIB
				DataRow row = _dvi_syscon_info.DefaultView[0].Row;
				if (!row.IsNull("ethernet_address"))
					ethernetAddress = row["ethernet_address"].ToString();
				}
			return ethernetAddress;
			}

		/// <summary>
		/// Maps carriermode "2" to screen text 165, "1" or "0" to common text 2, and any other
		/// stored value to screen text 166. It returns "none" when system_info is absent, or when
		/// the column is missing or null.
		/// </summary>
		private string GetCarrierMode(int rowIndex, int colIndex)
			{
			string carrierMode = "none";
			if (_system_info != null)
				{
				DataRow row = _system_info.DefaultView[0].Row;
				if (_system_info.Columns.Contains("carriermode") && !row.IsNull("carriermode"))
					{
						
					if (row["carriermode"].ToString() == "2")
						{
						carrierMode = HMIForm.HMIText.GetScreenText(_screenID, 165); //Carrier+
						}
					else if (row["carriermode"].ToString() == "1" || row["carriermode"].ToString() == "0")
						{
						carrierMode = HMIForm.HMIText.GetScreenText(ScreenID.Common, 2); //Enabled
						}
					else
						{
						carrierMode = HMIForm.HMIText.GetScreenText(_screenID, 166); //No Carrier
						}
					}
				}
			return carrierMode;
			}

		private string GetDate(int rowIndex, int colIndex)
			{
			// get the date from the system control table because it will be getting updated on a writer resync
			// the system info table does not change on a resync
			DataRow row = _system_control.DefaultView[0].Row;
			string stationDate = "";
			if (!row.IsNull("down_date"))
				stationDate = HMIForm.ToLocalDateString((DateTime)row["down_date"]);
			return stationDate;
			}

		/// <summary>
		/// Uses dm_parameter row 1 as a 1-based index into the comma-separated screen text 20. For
		/// example, a stored value of 2 selects the second entry. An empty string is returned when
		/// the value is null.
		/// </summary>
		private string GetDateFormat(int rowIndex, int colIndex)
			{
			DataRow row = _dm_parameter.DefaultView[1].Row;
			string dateFormat = "";
			if (!row.IsNull("value"))
				{
				dateFormat = HMIForm.HMIText.GetScreenText(_screenID, 20);
				string[] stringDateFormat = dateFormat.Split(',');
				dateFormat = stringDateFormat[(int)row["value"]-1];
				}
			return dateFormat;
			}

		/// <summary>
		/// Same as GetDateFormat, but uses row 0 and screen text 22.
		/// </summary>
		private string GetTimeFormat(int rowIndex, int colIndex)
			{
			DataRow row = _dm_parameter.DefaultView[0].Row;
			string timeFormat = "";
			if (!row.IsNull("value"))
				{
				timeFormat = HMIForm.HMIText.GetScreenText(_screenID, 22);
				string[] stringTimeFormat = timeFormat.Split(',');
				timeFormat = stringTimeFormat[(int)row["value"]-1];
				}
			return timeFormat;
			}

		/// <summary>
		/// Unlike the format getters, the stored value in row 5 is used as a 0-based index. A value
		/// of 0 selects the first entry of screen text 21.
		/// </summary>
		private string GetHomeScreen(int rowIndex, int colIndex)
			{
			DataRow row = _dm_parameter.DefaultView[5].Row;
			string homeScreen = "";
			if (!row.IsNull("value"))
				{
				homeScreen = HMIForm.HMIText.GetScreenText(_screenID, 21);
				string[] stringHomeScreen = homeScreen.Split(',');
				homeScreen = stringHomeScreen[(int)row["value"]];
				}
			return homeScreen;
			}

		/// <summary>
		/// Screen text 23 holds comma-separated entries that begin with a two-digit code. The entry
		/// whose code equals language_cc is returned, and the last match wins. If no entry matches,
		/// language still holds the whole unsplit text.
		/// </summary>
		private string GetLanguage(int rowIndex, int colIndex)
			{
			DataRow row = _system_control.DefaultView[0].Row;
			string language = "";
			if (!row.IsNull("language_cc"))
				{
				language = HMIForm.HMIText.GetScreenText(_screenID, 23);
				string[] stringLanguges = language.Split(',');
				for (int i = 0; i < stringLanguges.Length; i++)
					{
					if ((int)row["language_cc"] == int.Parse(stringLanguges[i].Substring(0, 2)))
						{
						language = stringLanguges[i];
						}
					}
				}
			return language;
			}

		/// <summary>
		/// Converts down_date through ToLocalTimeString, and returns an empty string when it is
		/// null.
		/// </summary>
		private string GetTime(int rowIndex, int colIndex)
			{
			// get the time from the system control table because it will be getting updated on a writer resync
			// the system info table does not change on a resync
			DataRow row = _system_control.DefaultView[0].Row;
			string stationTime = "";
			if (!row.IsNull("down_date"))
				stationTime = HMIForm.ToLocalTimeString((DateTime)row["down_date"]);
			return stationTime;
			}

		/// <summary>
		/// Maps the six codes 16, 32, 48, 64, 96 and 128 to fixed names, and any other code to
		/// "Unknown". A null device_type gives a single space.
		/// </summary>
		private string GetTypeForTableView(int rowIndex, int colIndex)
			{
			DataRow row = _system_control.DefaultView[0].Row;
			string deviceType = " ";
			if (!row.IsNull("device_type"))
				{
				switch ((int)row["device_type"])
					{
					case 16:
						deviceType = "Maxum";
						break;
					case 32:
						deviceType = "Gateway";
						break;
					case 48:
						deviceType = "Advance";
						break;
					case 64:
						deviceType = "NAU";
						break;
					case 96:
						deviceType = "MicroSAM";
						break;
					case 128:
						deviceType = "Quantra";
						break;
					default:
						deviceType = "Unknown";
						break;
					}
				}
			return deviceType;
			}

		/// <summary>
		/// Builds the device type choices from common text 160, which needs at least six
		/// comma-separated entries. The first five take their value from two leading characters.
		/// The sixth takes three, so a three-digit code can be parsed.
		/// </summary>
		private List<NamedValue> GetTypeList(int rowIndex, int colIndex)
			{
			List<NamedValue> namedValues = new List<NamedValue>();

			string deviceTypes = HMIForm.HMIText.GetScreenText(ScreenID.Common, 160);
			string[] stringDeviceTypes = deviceTypes.Split(',');
			namedValues.Add(new NamedValue(stringDeviceTypes[0], int.Parse(stringDeviceTypes[0].Substring(0, 2))));
			namedValues.Add(new NamedValue(stringDeviceTypes[1], int.Parse(stringDeviceTypes[1].Substring(0, 2))));
			namedValues.Add(new NamedValue(stringDeviceTypes[2], int.Parse(stringDeviceTypes[2].Substring(0, 2))));
			namedValues.Add(new NamedValue(stringDeviceTypes[3], int.Parse(stringDeviceTypes[3].Substring(0, 2))));
			namedValues.Add(new NamedValue(stringDeviceTypes[4], int.Parse(stringDeviceTypes[4].Substring(0, 2))));
			namedValues.Add(new NamedValue(stringDeviceTypes[5], int.Parse(stringDeviceTypes[5].Substring(0, 3))));

			return namedValues;
			}

		/// <summary>
		/// Offers the first two entries of screen text 20, each valued by its first two characters
		/// parsed as an integer.
		/// </summary>
		private List<NamedValue> GetDateFormatList(int rowIndex, int colIndex)
			{
			List<NamedValue> namedValues = new List<NamedValue>();

			string dateFormat = HMIForm.HMIText.GetScreenText(_screenID, 20);
			string[] stringDateFormat = dateFormat.Split(',');
			namedValues.Add(new NamedValue(stringDateFormat[0], int.Parse(stringDateFormat[0].Substring(0, 2))));
			namedValues.Add(new NamedValue(stringDateFormat[1], int.Parse(stringDateFormat[1].Substring(0, 2))));

			return namedValues;
			}

		/// <summary>
		/// Offers the first two entries of screen text 22, valued by their first character only.
		/// </summary>
		private List<NamedValue> GetTimeFormatList(int rowIndex, int colIndex)
			{
			List<NamedValue> namedValues = new List<NamedValue>();

			string timeFormat = HMIForm.HMIText.GetScreenText(_screenID, 22);
			string[] stringDateFormat = timeFormat.Split(',');
			namedValues.Add(new NamedValue(stringDateFormat[0], int.Parse(stringDateFormat[0].Substring(0, 1))));
			namedValues.Add(new NamedValue(stringDateFormat[1], int.Parse(stringDateFormat[1].Substring(0, 1))));

			return namedValues;
			}

		/// <summary>
		/// Offers every entry of screen text 23. Each entry must begin with a two-digit number,
		/// which becomes its value and is matched against language_cc by GetLanguage.
		/// </summary>
		private List<NamedValue> GetLanguageList(int rowIndex, int colIndex)
			{
			List<NamedValue> namedValues = new List<NamedValue>();

			string language = HMIForm.HMIText.GetScreenText(_screenID, 23);
			string[] stringLanguage = language.Split(',');

			for (int i = 0; i < stringLanguage.Length; i++)
				{
				namedValues.Add(new NamedValue(stringLanguage[i], int.Parse(stringLanguage[i].Substring(0, 2))));
				}
			return namedValues;
			}

		/// <summary>
		/// Offers every entry of screen text 21, valued by its first two characters.
		/// </summary>
		private List<NamedValue> GetHomeScreenList(int rowIndex, int colIndex)
			{
			List<NamedValue> namedValues = new List<NamedValue>();

			string homeScreen = HMIForm.HMIText.GetScreenText(_screenID, 21);
			string[] stringHomeScreen = homeScreen.Split(',');
	
			for (int i = 0; i < stringHomeScreen.Length; i++)
				{
				namedValues.Add(new NamedValue(stringHomeScreen[i], int.Parse(stringHomeScreen[i].Substring(0, 2))));
				}
			return namedValues;
			}

		/// <summary>
		/// Converts to local time, then prints day.month.year when DateDisplayFormat is DayMonth,
		/// and month.day.year otherwise.
		/// </summary>
		public string ToDotDateString(DateTime dateTime)
			{
			DateTime date = _frmHMI.ToLocalDateTime(dateTime);
			if (_frmHMI.DateDisplayFormat == DateFormat.DayMonth)
				return date.ToString("dd.MM.yyyy");
			return date.ToString("MM.dd.yyyy");
			}

		/// <summary>
		/// Converts to local time and prints a 24-hour time with dots. For example, 14:05:09
		/// becomes "14.05.09".
		/// </summary>
		public string ToDotTimeString(DateTime dateTime)
			{
			DateTime date = _frmHMI.ToLocalDateTime(dateTime);
			return date.ToString("HH.mm.ss");
			}

		#endregion Private Methods

		#region Private Members
		/// <summary>
		/// While non-null, UpdateFunctionKeys sets up no keys.
		/// </summary>
		private PropertyGrid _propertyGrid;
		/// <summary>
		/// The table bound to the grid in every view, and the table that OnSystemColumnChanged
		/// writes into.
		/// </summary>
		private DataTable _system_control;
		/// <summary>
		/// Preferred source for system values. When null, the getters and the F8 branches fall back
		/// to _dvi_syscon_info.
		/// </summary>
		private DataTable _system_info;
		private DataTable _dvi_syscon_info;
		/// <summary>
		/// Rows 0, 1 and 5 hold the time format, date format and home screen values that the
		/// getters and the Return commits use.
		/// </summary>
		private DataTable _dm_parameter;
		private DataTable _origDataTable;
		private DataRow _origDataRow;
		/// <summary>
		/// The current view. It selects the column set in SetupTableDataGrid and the meaning of
		/// each row index in ProcessKey.
		/// </summary>
		private HMIKeyMode _keymode = HMIKeyMode.SystemSetupVersionInfo;
		#endregion Private Members
		}
	}
