/*
 * Logs in a user from a table of users whose level exceeds a threshold chosen from the screen
 * context that opened this screen. For an ordinary user, F8 asks for the password of the selected
 * row. On a match it makes that row the current user, sets the session expiry and returns to the
 * screen the context names. For a Super user, F8 edits the row's password instead, F3 makes the
 * row the default user, and passwords are shown in the table. Back, Home and Escape leave for the
 * maintenance or monitor menu according to the default user's level.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
	#region UsersLoginTableScreen

	/// <summary>
	/// Derived from TableScreenBase, UsersLoginTableScreen is used to login
	/// HMI users. Screen behavior is pretty much default.
	/// </summary>
	internal class UsersLoginTableScreen : TableScreenBase
	{
		System.Data.DataTable _users = null;

		public UsersLoginTableScreen(LocalHMIForm frmHMI)
			: base(frmHMI)
		{
		    _screenID = ScreenID.LoginScreen;
			
			string sql = String.Empty;
			// Minimum level, exclusive, of users listed. Example: context "ConfigureMenu" gives 3,
			// so the query returns users with level above 3. Any unlisted context leaves 0.
			int userLevel = 0;
			
			if( frmHMI.ScreenContext != String.Empty)
			{
				if( HMIForm.ScreenContext == "MaintenanceMenu" )
				{
					userLevel = 2;
				}
				else if( HMIForm.ScreenContext == "ConfigureMenu" )
				{
					userLevel = 3;
				}
				else if ( HMIForm.ScreenContext == "ValidationSequence" )
				{
					userLevel = 1;
				}
				else if ( HMIForm.ScreenContext == "CalibrationSequence" )
				{
					userLevel = 1;
				}
                else if ( HMIForm.ScreenContext == "Users" )
				{
					userLevel = 98;
				}
			}

			sql = "select * from users where level > " + userLevel.ToString() + " order by level ";

			// Live users table sorted by level; the grid rows index its DefaultView.
			_users = LocalHMIForm._dbConnection.CreateActiveTable(sql);
			
			//Register for updates to upper right part of screen
			_users.ColumnChanged +=
				new System.Data.DataColumnChangeEventHandler(OnUsersColumnChanged);

			// Add the temporary "default" column etc.
			DataColumn defaultColumn = new DataColumn( "default", System.Type.GetType("System.String"));
			// Client-side string columns added to the loaded table; "default" backs the Default
			// column of the grid.
			DataColumn currentColumn = new DataColumn( "current", System.Type.GetType("System.String"));
			DataColumn requiredColumn = new DataColumn( "required", System.Type.GetType("System.String"));

			DataColumnCollection columns;
			columns = _users.Columns;
			columns.Add(defaultColumn);
			columns.Add(currentColumn);
			columns.Add(requiredColumn);

			SetupTableDataGrid();
			Update();
        }

        #region public methods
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
            // F1 is never offered here.
            ShowFunctionKey1(false);

            if (!HMIForm.TableDataGrid.Editing)
            {
                HMIAccessLevel level = HMIForm.HMITables.GetUserLevel(HMIForm.CurrentUserName);
                if (level == HMIAccessLevel.Super)
                {
                    // A Super user gets the default-user key F3; everyone else gets F8 labelled
                    // Cancel and no F3.
                    SetFunctionKeyText(Keys.F8, ScreenID.Common, 21); // "Case Sensitive"
                    SetFunctionKeyText(Keys.F3, ScreenID.UsersTableScreen, 12); // Screen Specific "Default User"
                  
                    ShowFunctionKey3(true);
                }
                else
                {
                    SetFunctionKeyText(Keys.F8, 27); // "Cancel"
                }

                ShowFunctionKey8(true);
            }


        }
        #endregion

		/// <summary>
		/// Any change to a user row repaints the grid so derived cells such as Default stay
		/// current.
		/// </summary>
		public void OnUsersColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			HMIForm.TableDataGrid.Invalidate();
		}

		public override bool ProcessKey(Keys key)
		{
			bool handledKey = false;

			switch (key)
			{
				#region case Keys.F3 // make next user to appear on screen default
				case Keys.F3:
					{
						DataRow rw = HMIForm.TableDataGrid.CurrentDataRow;
						// No where clause, so every user row receives the same default_user;
						// single quotes in the name are doubled to keep the SQL literal intact.
						string sql = "update users set default_user = '" +
							rw["name"].ToString().Replace("'", "''") + "'";
						HMIForm.ExecuteSQL(sql);
						//Also update that current user name
						HMIForm.CurrentUserName = rw["name"].ToString();

						// The user timeout display is cleared and its timer stopped once a default
						// user is chosen.
						HMIForm._lblusertimeout.Text = "";
						HMIForm._userTimer.Enabled = false;


					    // Users above Calibrate level go to the maintenance menu, others to the
					    // monitor menu.
					    if (HMIForm.HMITables.GetUserLevel(HMIForm.CurrentUserName) > HMIAccessLevel.Calibrate)
						{
							HMIForm.ChangeUIState(UIState.MaintenanceMenu);
						}
						else
						{
							HMIForm.ChangeUIState(UIState.MonitorMenu);
						}
						handledKey = true;
					}
					break;
				#endregion
				#region case Keys.F8 // select user
				case Keys.F8:
					{
						string defaultPasswordText = HMIForm.HMIText.GetScreenText(_screenID, 11); 
						string password = HMIForm.TableDataGrid.CurrentDataRow["Password"].ToString();

						string EnterPasswordText = null;
						HMIAccessLevel level = HMIForm.HMITables.GetUserLevel(HMIForm.CurrentUserName);
						// EnterPasswordText stays null only for a Super user, and it decides below
						// whether the dialog sets or checks a password.
						if (level != HMIAccessLevel.Super)
						{
							EnterPasswordText = HMIForm.HMIText.GetScreenText(_screenID, 12); // "Enter Password"
						}

						// Non-Super users start from an empty password field instead of the stored
						// one.
						if (level != HMIAccessLevel.Super)
						{
							password = "";
						}

						if (EnterPasswordText != null)
						{
							_frmHMI._editBox.SetupTitle(HMIForm.HMIText.GetScreenText(_screenID, 27) + " " + HMIForm.TableDataGrid.CurrentDataRow["name"]);
						}
						else
						{
							_frmHMI._editBox.SetupTitle(HMIForm.HMIText.GetCommonText(22) + " " + HMIForm.TableDataGrid.CurrentDataRow["name"]);
						}

						_frmHMI._editBox.SetupAttributes(defaultPasswordText, password, "PSWD",
							null, null, null, null, null, null);

						if (_frmHMI._editBox.DoModal() == DialogResult.OK)
						{
							if (EnterPasswordText == null)
							{
								// A Super user's entry replaces the row's password in the live
								// table.
								HMIForm.TableDataGrid.CurrentDataRow["password"] = _frmHMI._editBox.GetAttribute1asString();
							}
							else
							{
								DataRow rw = HMIForm.TableDataGrid.CurrentDataRow;
								String uPassword = rw["password"].ToString();
								String enteredPassword = _frmHMI._editBox.GetAttribute1asString();

								// Plain string comparison against the stored password; on a
								// mismatch the current user is unchanged and the screen leaves
								// according to that user's level.
								if (uPassword == enteredPassword)
								{
									HMIForm.CurrentUserName = HMIForm.TableDataGrid.CurrentDataRow["name"].ToString();

									String timeOutVal = "";

									
									// The session expiry comes from system_info.user_timeout in
									// its first row. A missing column, an empty value or "0" all
									// fall back to 30.
									if (_frmHMI.HMITables.system_info.Columns.Contains("user_timeout"))
									{
										timeOutVal = _frmHMI.HMITables.system_info.Rows[0]["user_timeout"].ToString();
										if (timeOutVal == "" || timeOutVal == "0")
											timeOutVal = "30";
									}
									else
										timeOutVal = "30";

									HMIForm.CurrentUserExpiry = int.Parse(timeOutVal);
									ActivateScreen();
								}
							    else if (HMIForm.HMITables.GetUserLevel(HMIForm.CurrentUserName) > HMIAccessLevel.Calibrate)
								{
									HMIForm.ChangeUIState(UIState.MaintenanceMenu);
								}
								else
								{
									HMIForm.ChangeUIState(UIState.MonitorMenu);
								}
							}
						}
						handledKey = true;
					}
					break;
				#endregion
				#region case Keys.Back or Keys.Home
				case Keys.Back:
				case Keys.Home:
					if (!HMIForm.TableDataGrid.Editing)
					{
						// Leaving is decided by the default user's level, not the current user's.
						if (HMIForm.HMITables.GetUserLevel(HMIForm.HMITables.GetDefaultUser()) > HMIAccessLevel.Calibrate)
						{
							HMIForm.ChangeUIState(UIState.MaintenanceMenu);
						}
						else
						{
							HMIForm.ChangeUIState(UIState.MonitorMenu);
						}
						handledKey = true;
					}
					break;
				#endregion
				#region case Keys.Escape
				case Keys.Escape:
					// Escape leaves even while the grid is editing, unlike Back and Home.
					if (HMIForm.HMITables.GetUserLevel(HMIForm.HMITables.GetDefaultUser()) > HMIAccessLevel.Calibrate)
					{
						HMIForm.ChangeUIState(UIState.MaintenanceMenu);
					}
					else
					{
						HMIForm.ChangeUIState(UIState.MonitorMenu);
					}
					handledKey = true;
					break;
				#endregion
			}

			if (!handledKey)
			{
				handledKey = base.ProcessKey(key);
			}

			return handledKey;
		}
		//===============================================
		// Private methods
		//===============================================
		#region private methods		
		private void SetupTableDataGrid()
		{
			List<ColumnStyle> colStyles = new List<ColumnStyle>();

			int widthScale = _frmHMI._lcdScalingFactor;
			
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 14), "",  "name", 100*widthScale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetNameForTableView)));
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11), "", "Password", 60*widthScale, HMIEditType.String, true, new ColumnStyle.CellTextDelegate(GetPasswordForTableView)));
			colStyles.Add(new ColumnStyle("Default", "", "default", 30*widthScale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetDefaultForTableView)));
			
			_frmHMI.TableDataGrid.ColumnStyles = colStyles;
            _frmHMI.TableDataGrid.DataTable = _users;
			// Cells are not edited in place; password changes go through the F8 dialog.
			AllowInPlaceEditing = false;
			ShowTable(true);
		}

		protected override void Release()
		{
			if( _users != null)
			{
				_users.Dispose();
			}
			_users.ColumnChanged -=
				new System.Data.DataColumnChangeEventHandler(OnUsersColumnChanged);
			base.Release();
		}

		#region private methods for table view
		/// <summary>
		/// Shows "name (Level)" using GetLevelName. Example: a Calibrate user named op1 shows "op1
		/// (" + text 1001 + ")".
		/// </summary>
		private string GetNameForTableView(int rowIndex, int colIndex)
		{
			DataRow rw = _users.DefaultView[rowIndex].Row;

			String levelName = rw["name"].ToString() + " (";
		    if(!rw.IsNull("level"))
		    {
				levelName = levelName + GetLevelName((HMIAccessLevel)rw["level"]) + ")";
			}
			return levelName;
		}

		/// <summary>
		/// Each access level maps to a common text from 1000 to 1004; any other value uses common
		/// text 59.
		/// </summary>
		private string GetLevelName(HMIAccessLevel accessLevel)
		{
			String levelName = "";
			switch (accessLevel)
			{
				case HMIAccessLevel.Operate:
					levelName = HMIForm.HMIText.GetScreenText(ScreenID.Common, 1000);
					break;
				case HMIAccessLevel.Calibrate:
					levelName = HMIForm.HMIText.GetScreenText(ScreenID.Common, 1001);
					break;
				case HMIAccessLevel.Maintain:
					levelName = HMIForm.HMIText.GetScreenText(ScreenID.Common, 1002);
					break;
				case HMIAccessLevel.Configure:
					levelName = HMIForm.HMIText.GetScreenText(ScreenID.Common, 1003);
					break;
				case HMIAccessLevel.Super:
					levelName = HMIForm.HMIText.GetScreenText(ScreenID.Common, 1004);
					break;
				default:
					levelName = HMIForm.HMIText.GetScreenText(ScreenID.Common, 59);
					break;
			}
			return levelName;
        }

		/// <summary>
		/// Passwords are shown only while the current user is Super; otherwise the cell is blank.
		/// </summary>
		private string GetPasswordForTableView(int rowIndex, int colIndex)
		{
			string val = "";

			DataRow rw = _users.DefaultView[rowIndex].Row;

			if (HMIForm.HMITables.GetUserLevel(HMIForm.CurrentUserName) == HMIAccessLevel.Super)
			{
				val = rw["password"].ToString();
			}
			return val;
        }

		/// <summary>
		/// F3 writes the same default_user into every row, so the first row of the table is enough
		/// to compare against. The default user's row shows "X" and others a space.
		/// </summary>
		private string GetDefaultForTableView(int rowIndex, int colIndex)
		{
			string val = "";

			if (rowIndex >= 0 && _users.DefaultView.Count > rowIndex)
			{
				DataRow rw = _users.DefaultView[rowIndex].Row;
				// Rows[0] is the first loaded row, not the first row of the view.
				DataRow firstrw = _users.Rows[0];

				if (firstrw["default_user"].ToString() == rw["name"].ToString())
				{
					val = "X";
				}
				else
				{
					val = " ";
				}
			}
			return val;
        }

        #endregion
		
		/// <summary>
		/// Routes a successful login back to the menu the context names. Singular and plural
		/// calibration and validation contexts are both accepted, "Users" returns to the configure
		/// menu and anything else goes to the monitor menu.
		/// </summary>
		private void ActivateScreen()
		{
			if( HMIForm.ScreenContext == "MaintenanceMenu")
			{
				HMIForm.ChangeUIState(UIState.MaintenanceMenu);
			}
			else if( HMIForm.ScreenContext == "ConfigureMenu")
			{
				HMIForm.ChangeUIState(UIState.ConfigureMenu);
			}
			else if ( HMIForm.ScreenContext == "CalibrationSequences" || HMIForm.ScreenContext == "CalibrationSequence" )
			{
				HMIForm.ChangeUIState(UIState.CalibrationSequences );
			}
			else if ( HMIForm.ScreenContext == "ValidationSequences" || HMIForm.ScreenContext == "ValidationSequence" )
			{
				HMIForm.ChangeUIState(UIState.ValidationSequences );
			}
			else if ( HMIForm.ScreenContext == "Users" )
			{
				HMIForm.ChangeUIState(UIState.ConfigureMenu );
			}
			else
			{
				HMIForm.ChangeUIState(UIState.MonitorMenu);
			}
		}
		#endregion
	}
	#endregion
}
