/*
 * Shows the pressure controller rows of the current application in the shared table grid, where
 * the operator can edit setpoints, toggle each controller's PWM enable and pick hardware and unit
 * types. The constructor loads app_pressctl into the shared HMI data set and links it by named
 * relations to the analog-input, analog-output and digital-output tables. It then filters the
 * table's DefaultView to the current application and installs column styles whose getter callbacks
 * format each cell. The getters, ShowEnableKey and ProcessKey all index that same filtered, sorted
 * DefaultView, so a grid row index is a view position. Release must run before another instance is
 * built, because it removes the named relations and the table that the constructor adds.
 */
using System;
using System.Data;
using System.Windows;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;

using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI {
	// ========================================================================
	// PressureCtlTableScreen
	// ========================================================================
	internal class PressureCtlTableScreen : TableScreenBase {

		// Fields
		private DataTable _app_pressctl = null;
		/// <summary>
		/// Shared tables from HMIForm.HMITables; the constructor uses _appai, _appao and _appdo as
		/// the parent sides of the named relations.
		/// </summary>
		private DataTable _appai = null;
		private DataTable _appdi = null;
		private DataTable _appao = null;
		private DataTable _appdo = null;

		/// <summary>
		/// Holds the DefaultView of _app_pressctl once SetFilter has set its filter and sort order.
		/// </summary>
		private DataView dvPress;

		// ----------------------------------------------------------------------
		// PressureCtlTableScreen
		// ----------------------------------------------------------------------
		// Constructor
		// ----------------------------------------------------------------------
		public PressureCtlTableScreen (LocalHMIForm frmHMI) : base (frmHMI) {
			// Keeps OnSelectionChanged from calling ShowEnableKey while the table, grid and filter
			// are still being built; the flag is cleared near the end of the constructor.
			_ignoreSelectionChange = true;
			_screenID = ScreenID.PressureCtlTableScreen;
			_app_pressctl = LocalHMIForm._dbConnection.CreateActiveTable (LocalHMIForm._dbConnection.GetSelectAllSqlStatement ("app_pressctl"));
			// The table must be in the same DataSet as appai, appao and appdo before the relations
			// below can be added, since a DataRelation only links tables of one data set.
			HMIForm.HMITables.DataSet.Tables.Add (_app_pressctl);
			_appai = HMIForm.HMITables.appai;
			_appao = HMIForm.HMITables.appao;
			_appdi = HMIForm.HMITables.appdi;
			_appdo = HMIForm.HMITables.appdo;
			// Each relation pairs the parent's (application_id, id) with a pair of app and ref
			// columns in app_pressctl, and passes false so no constraints are created. The getters
			// look these relations up by name, and adding a name that already exists throws, which
			// is why Release removes them.
			HMIForm.HMITables.DataSet.Relations.Add ("MeasRelation", new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] }, new DataColumn[] { _app_pressctl.Columns["measapp"], _app_pressctl.Columns["measref"] }, false);
			HMIForm.HMITables.DataSet.Relations.Add ("PwmAIRelation", new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] }, new DataColumn[] { _app_pressctl.Columns["pwmaiapp"], _app_pressctl.Columns["pwmairef"] }, false);
			HMIForm.HMITables.DataSet.Relations.Add ("TargetAIRelation", new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] }, new DataColumn[] { _app_pressctl.Columns["targetaiapp"], _app_pressctl.Columns["targetairef"] }, false);
			HMIForm.HMITables.DataSet.Relations.Add ("DevAIRelation", new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] }, new DataColumn[] { _app_pressctl.Columns["devaiapp"], _app_pressctl.Columns["devairef"] }, false);
			HMIForm.HMITables.DataSet.Relations.Add ("SetAORelation", new DataColumn[] { _appao.Columns["application_id"], _appao.Columns["id"] }, new DataColumn[] { _app_pressctl.Columns["setaoapp"], _app_pressctl.Columns["setaoref"] }, false);
			HMIForm.HMITables.DataSet.Relations.Add ("DevAORelation", new DataColumn[] { _appao.Columns["application_id"], _appao.Columns["id"] }, new DataColumn[] { _app_pressctl.Columns["devaoapp"], _app_pressctl.Columns["devaoref"] }, false);
			HMIForm.HMITables.DataSet.Relations.Add ("MaxAORelation", new DataColumn[] { _appao.Columns["application_id"], _appao.Columns["id"] }, new DataColumn[] { _app_pressctl.Columns["maxaoapp"], _app_pressctl.Columns["maxaoref"] }, false);
			HMIForm.HMITables.DataSet.Relations.Add ("EnableDORelation", new DataColumn[] { _appdo.Columns["application_id"], _appdo.Columns["id"] }, new DataColumn[] { _app_pressctl.Columns["pwmendoapp"], _app_pressctl.Columns["pwmendoref"] }, false);


			// Lets a change to pwmenread on any row relabel the F3 key for the current row.
			_app_pressctl.ColumnChanged += new DataColumnChangeEventHandler (OnApp_pressctlColumnChanged);
			// The filter must be set before the grid is set up so the grid's row indexes match the
			// filtered view from the start.
			SetFilter();
			SetupTableDataGrid ();

			Update ();
			_ignoreSelectionChange = false;
			// Raised by hand once the flag is cleared, so the F3 label matches whichever row the
			// grid already has selected.
			OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));
		}

		// ----------------------------------------------------------------------
		// Update
		// Inherited from ScreenBase
		// ----------------------------------------------------------------------
		public override void Update () {
			// Table view shows top text 1 and the other view mode shows top text 2; the base
			// Update runs last.
			ShowAllTexts (false);
			if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table) {
				SetTopText1 (1);
				ShowTopText1 (true);
			}
			else {
				SetTopText1 (2);
				ShowTopText1 (true);
			}
			base.Update ();
		}

		// ----------------------------------------------------------------------
		// UpdateFunctionKeys
		// ----------------------------------------------------------------------
		protected override void UpdateFunctionKeys () {
			base.UpdateFunctionKeys ();
			// Extra keys appear only if the table holds rows and no cell is being edited.
			// Rows.Count counts every row of the table, not only those of the filtered
			// application.
			if (_app_pressctl != null && _app_pressctl.Rows.Count > 0 && ! HMIForm.TableDataGrid.Editing) {
				ShowFunctionKey1 (false);
				if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table) {
					ShowEnableKey (HMIForm.TableDataGrid.CurrentRowIndex);
					SetFunctionKeyText (Keys.F7, ScreenID.Common, 26);
					ShowFunctionKey7 (true);
					// The F6 label is taken from the TemperatureCtlTableScreen text set, while its
					// action is the setpoint edit in ProcessKey.
					SetFunctionKeyText (Keys.F6, ScreenID.TemperatureCtlTableScreen, 48);
					ShowFunctionKey6 (true);
					// The F2 label follows the shared HMIForm.Valves flag, which ProcessKey
					// toggles.
					if (HMIForm.Valves) {
						SetFunctionKeyText (Keys.F2, ScreenID.Common, 40); // Open
					}
					else {
						SetFunctionKeyText (Keys.F2, ScreenID.Common, 39); // Closed
					}
					ShowFunctionKey2 (true);
				}
			}
		}

		// ----------------------------------------------------------------------
		// CurrentApplicationChanged
		// Inherited from ScreenBase
		// ----------------------------------------------------------------------
		public override void CurrentApplicationChanged (Object sender, EventArgs e) {
			// Reapplies the row filter so the grid shows only the newly selected application's
			// controllers.
			SetFilter();
		}

		// ----------------------------------------------------------------------
		// OnSelectionChanged
		// Inherited from ScreenBase
		// ----------------------------------------------------------------------
		protected override void OnSelectionChanged (Object sender, HMIDataGrid.SelectionChangedEventArgs e) {
			// While the flag is set (during construction) only the base handling runs.
			if (! _ignoreSelectionChange) {
				if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table) {				
					if (_app_pressctl != null && _app_pressctl.Rows.Count > 0) {
						// e.SelectionIndex is used as a position in the filtered DefaultView,
						// which ShowEnableKey indexes.
						ShowEnableKey (e.SelectionIndex);
					}
				}
			}
			base.OnSelectionChanged (sender, e);
		}

		// ----------------------------------------------------------------------
		// OnApp_pressctlColumnChanged
		// ----------------------------------------------------------------------
		private void OnApp_pressctlColumnChanged (Object source, DataColumnChangeEventArgs e) {
			// This handler fires for a change in any row, but always relabels F3 from the grid's
			// current row.
			if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table) {				
				if (e.Column.ColumnName == "pwmenread") {
					ShowEnableKey (HMIForm.TableDataGrid.CurrentTableRowIndex);
				}
			}
		}
	
		// ================================================================================
		// ProcessKey
		// ================================================================================
		public override Boolean ProcessKey (Keys key) {
			Boolean keyHandled = false;
			switch (key) {
				case Keys.F2:
					if (! HMIForm.TableDataGrid.Editing) {
						// F2 is marked handled even while editing, so the base class never
						// receives it on this screen; it only toggles the flag when not editing.
						HMIForm.Valves = ! HMIForm.Valves;
						if (HMIForm.Valves) {
							SetFunctionKeyText (Keys.F2, ScreenID.Common, 40); // Open
						}
						else {
							SetFunctionKeyText (Keys.F2, ScreenID.Common, 39); // Closed
						}
					}
					keyHandled = true;
					break;

				case Keys.F3:
					// While editing, outside table view or without a current row, F3 is not handled
					// here and goes on to base.ProcessKey.
					if (! HMIForm.TableDataGrid.Editing && HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table
						&& HMIForm.TableDataGrid.CurrentDataRow != null) {
						DataRow currentRow = HMIForm.TableDataGrid.CurrentDataRow;
						bool enableValue = false;
						// A null pwmenread counts as disabled, so the write below sets true. For
						// example a read value of true writes false to pwmenwrite.
						if (! currentRow.IsNull ("pwmenread")) {
							enableValue = (bool) currentRow["pwmenread"];
						}
						currentRow["pwmenwrite"] = ! enableValue;
						// The command is built from the current application id and the row's
						// integer id, for example application 3 and row 7 give "... where
						// application_id=3 and id=7".
						string sSQL = "send 'forcewrite_runhold' to app_pressctl " +
								" where application_id=" + HMIForm.CurrentApplicationID + " and " +
								" id=" + ((int) currentRow["id"]).ToString ();
						HMIForm.ExecuteSQL (sSQL);
						// ShowEnableKey reads pwmenread, not the pwmenwrite value just set, so the
						// label follows the value read back.
						ShowEnableKey (HMIForm.TableDataGrid.CurrentTableRowIndex);
						keyHandled = true;
					}
					break;

				case Keys.F6:
					// Outside table view F6 falls through to the base class; in table view it is
					// marked handled even when there is no row or no setpoint output to edit.
					if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table) {
						DataRow currentRow = HMIForm.TableDataGrid.CurrentDataRow;
						// Only rows with a linked set analog output (setaoref not null) can have
						// their setwrite value edited.
						if (currentRow != null && ! currentRow.IsNull ("setaoref")) {
							_frmHMI._editBox.SetupTitle (currentRow["name"].ToString ());
							// The dialog gets text 15 as its label, the current setwrite value and
							// the "F1" format; the new value is written back only when the dialog
							// returns OK.
							_frmHMI._editBox.SetupAttributes (HMIForm.HMIText.GetScreenText (_screenID, 15), currentRow["setwrite"], "F1");
							if (_frmHMI._editBox.DoModal () == DialogResult.OK) {
								HMIForm.TableDataGrid.CurrentDataRow["setwrite"] = _frmHMI._editBox.GetAttribute1();
								HMIForm.TableDataGrid.Invalidate();
							}
						}
						keyHandled = true;
					}
					break;

				case Keys.D1:
				case Keys.D2:
				case Keys.D3:
				case Keys.D4:
				case Keys.D5:
					// Digit keys 1 to 5 go to the bottom list box unless a cell is being edited,
					// in which case the base class gets them.
					if (! HMIForm.TableDataGrid.Editing) {
						HMIForm.BottomHorizontalListBox.ProcessKey (key);
						keyHandled = true;
					}
					break;

				case Keys.Delete:
				case Keys.Decimal:
				case Keys.OemPeriod:
					// These keys scroll the bottom list box left; the Insert, Subtract and
					// OemMinus group below scrolls it right. Both groups are left to the base
					// class while editing.
					if (! HMIForm.TableDataGrid.Editing) {
						HMIForm.BottomHorizontalListBox.ScrollLeft ();
						keyHandled = true;
					}
					break;

				case Keys.Insert:
				case Keys.Subtract:
				case Keys.OemMinus:
					if (! HMIForm.TableDataGrid.Editing) {
						HMIForm.BottomHorizontalListBox.ScrollRight ();
						keyHandled = true;
					}
					break;
			}
			// Any key not marked handled above, including F3 and F6 when their conditions fail,
			// goes to the base class.
			if (! keyHandled) {
				keyHandled = base.ProcessKey (key);
			}
			return keyHandled;
		}


		// ----------------------------------------------------------------------
		// SetFilter
		// ----------------------------------------------------------------------
		private void SetFilter () {
			// The bottom list box is stopped and restarted each time the filter changes, on
			// construction and on every application change.
			HMIForm.BottomHorizontalListBox.Stop ();
			HMIForm.BottomHorizontalListBox.StartAll();
			if (_app_pressctl != null) {
				dvPress = _app_pressctl.DefaultView;
				// Keeps only the current application's rows; for application 3 the filter is
				// "application_id = 3". The sort by id fixes the row order that all index-based
				// getters rely on.
				dvPress.RowFilter = "application_id = " + HMIForm.CurrentApplicationID.ToString();
				dvPress.Sort = "application_id, id ASC";

				// Function keys depend on rows and the current row, so they are refreshed after
				// the view changes.
				UpdateFunctionKeys();
				HMIForm.TableDataGrid.Invalidate();
			}
		}

		// ----------------------------------------------------------------------
		// SetupTableDataGrid
		// ----------------------------------------------------------------------
		private void SetupTableDataGrid () {
			List<ColumnStyle> column_styles = new List<ColumnStyle> ();
			// Every column width is multiplied by the LCD scaling factor; with a factor of 2 the
			// 40-pixel id column becomes 80.
			int iHeight = HMIForm._lcdScalingFactor;

			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 11), "id", 40 * iHeight, HMIEditType.NotEditable, true));
			List<String> depFieldList = new List<string> ();
			// pwmenread is given as a dependent field of the name column, whose text from GetName
			// changes with pwmenread.
			depFieldList.Add ("pwmenread");
			column_styles.Add (new ColumnStyle (HMIForm.HMIText.GetScreenText (_screenID, 12), "", "name", 100 * iHeight, HMIEditType.NotEditable, true, GetName, depFieldList));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 12), "name", 75 * iHeight, HMIEditType.NotEditable, true));
			column_styles.Add (new ColumnStyle (HMIForm.HMIText.GetScreenText (_screenID, 13), HMIForm.HMIText.GetScreenText (_screenID, 13), "status", 50 * iHeight, HMIEditType.NotEditable, true, GetStatus));
			// The hardware id is chosen from a list that GetListPressctl builds by querying the
			// database.
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 28), "hrdwr_id", 75 * iHeight, HMIEditType.List, true, null, GetListPressctl));
			column_styles.Add (new ColumnStyle (HMIForm.HMIText.GetScreenText (_screenID, 14), HMIForm.HMIText.GetScreenText (_screenID, 14), "meas", 40 * iHeight, HMIEditType.NotEditable, true, GetMeas));
			// unitstype is shown in several columns; all of them display through GetUnitstype and
			// list choices through GetUnitstypeList, so the stored value is the choice's index.
			column_styles.Add (new ColumnStyle (HMIForm.HMIText.GetScreenText (_screenID, 27), "", "unitstype", 30 * iHeight, HMIEditType.NotEditable, true, GetUnitstype, GetUnitstypeList));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 27), "unitstype", 70 * iHeight, HMIEditType.List, true, GetUnitstype, GetUnitstypeList));
			// Two styles bind setwrite: this one shows setwrite through GetSetwrite, the next
			// shows setread through GetSetreadplain.
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 15), "setwrite", 70 * iHeight, HMIEditType.Float, true, GetSetwrite));
			column_styles.Add (new ColumnStyle (HMIForm.HMIText.GetScreenText (_screenID, 15), "", "setwrite", 70 * iHeight, HMIEditType.Float, true, GetSetreadplain));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 16), "setread", 40 * iHeight, HMIEditType.NotEditable, true, GetSetread));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 17), "targetai", 70 * iHeight, HMIEditType.NotEditable, true, GetTarget));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 19), "devwrite", 70 * iHeight, HMIEditType.Float, true, GetDev));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 18), "maxwrite", 70 * iHeight, HMIEditType.Float, true, GetMax));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 20), "dev", 70 * iHeight, HMIEditType.NotEditable, true, GetMaxdev));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 21), "pwmenwrite", 70 * iHeight, HMIEditType.Boolean, true, GetPwmen));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 23), "maxwait", 70 * iHeight, HMIEditType.Integer, true));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 24), "waitdelta", 70 * iHeight, "F2", HMIEditType.Float, true));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 25), "equilibrate", 70 * iHeight, HMIEditType.Boolean, true));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 26), "epctype", 70 * iHeight, HMIEditType.Integer, true));
			column_styles.Add (new ColumnStyle ("", HMIForm.HMIText.GetScreenText (_screenID, 27), "unitstype", 70 * iHeight, HMIEditType.List, true, GetUnitstype, GetUnitstypeList));

			// Column styles are assigned before the data table so the grid renders the table with
			// these styles.
			HMIForm.TableDataGrid.ColumnStyles = column_styles;
			HMIForm.TableDataGrid.SetCurrentRowDetailColumns ("Field", 100 * iHeight, "Value", 200 * iHeight);
			HMIForm.TableDataGrid.DataTable = _app_pressctl;
			ShowTable (true);
		}

		// ----------------------------------------------------------------------
		// Release
		// Inherited from Screen
		// ----------------------------------------------------------------------
		protected override void Release() {
			// The named relations must be removed before the table, since a DataSet will not
			// remove a table that is still part of a relation.
			HMIForm.HMITables.DataSet.Tables["app_pressctl"].DefaultView.ListChanged -= new ListChangedEventHandler (this.DataView_ListChanged);
			// Each removal is guarded by Contains, so a relation that is not present is skipped
			// instead of throwing.
			if (HMIForm.HMITables.DataSet.Relations.Contains ("MeasRelation")) {
				HMIForm.HMITables.DataSet.Relations.Remove ("MeasRelation");
			}
			if (HMIForm.HMITables.DataSet.Relations.Contains ("PwmAIRelation")) {
				HMIForm.HMITables.DataSet.Relations.Remove ("PwmAIRelation");
			}
			if (HMIForm.HMITables.DataSet.Relations.Contains ("TargetAIRelation")) {
				HMIForm.HMITables.DataSet.Relations.Remove ("TargetAIRelation");
			}
			if (HMIForm.HMITables.DataSet.Relations.Contains ("DevAIRelation")) {
				HMIForm.HMITables.DataSet.Relations.Remove ("DevAIRelation");
			}
			if (HMIForm.HMITables.DataSet.Relations.Contains ("SetAORelation")) {
				HMIForm.HMITables.DataSet.Relations.Remove ("SetAORelation");
			}
			if (HMIForm.HMITables.DataSet.Relations.Contains ("DevAORelation")) {
				HMIForm.HMITables.DataSet.Relations.Remove ("DevAORelation");
			}
			if (HMIForm.HMITables.DataSet.Relations.Contains ("GainAORelation")) {
				HMIForm.HMITables.DataSet.Relations.Remove ("GainAORelation");
			}
			if (HMIForm.HMITables.DataSet.Relations.Contains ("MaxAORelation")) {
				HMIForm.HMITables.DataSet.Relations.Remove ("MaxAORelation");
			}
			if (HMIForm.HMITables.DataSet.Relations.Contains ("EnableDORelation")) {
				HMIForm.HMITables.DataSet.Relations.Remove ("EnableDORelation");
			}
			if (_app_pressctl != null) {
				HMIForm.HMITables.DataSet.Tables.Remove (_app_pressctl);
				_app_pressctl.ColumnChanged -= new DataColumnChangeEventHandler (this.OnApp_pressctlColumnChanged);
				// After this the field is null, so any grid callback that still arrives takes the
				// getters' null check and returns an empty string.
				_app_pressctl.Dispose ();
				_app_pressctl = null;
			}

			HMIForm.BottomHorizontalListBox.Stop ();

			base.Release();
		}

		// ----------------------------------------------------------------------
		// GetName
		// ----------------------------------------------------------------------
		private string GetName (int rowIndex, int colIndex) {
			// Returns an empty string for a bad index, a released table or a null name.
			string nameValue = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				bool enableValue = false;
				if (! currentRow.IsNull ("pwmenread")) {
					enableValue = (bool) currentRow["pwmenread"];
				}
				if (! currentRow.IsNull ("name")) {
					// The name is prefixed with a space when pwmenread is true and with "*" when
					// it is false or null, so both forms keep the same width.
					if (enableValue) {
						nameValue = " " + currentRow["name"].ToString ();
					}
					else {
						nameValue = "*" + currentRow["name"].ToString ();
					}
				}
			}
			return nameValue;
		}

		// ----------------------------------------------------------------------
		// GetStatus
		// ----------------------------------------------------------------------
		private string GetStatus (int rowIndex, int colIndex) {
			string statusValue = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				if (! currentRow.IsNull ("status")) {
					// The text index counts down from 60, so a status of 0 shows common text 60
					// and a status of 2 shows common text 58.
					statusValue +=  HMIForm.HMIText.GetScreenText (ScreenID.Common, 60 - (int) currentRow["status"]);
				}
			}
			return statusValue;
		}

		// ----------------------------------------------------------------------
		// GetMeas
		// ----------------------------------------------------------------------
		private string GetMeas (int rowIndex, int colIndex) {
			string meas = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				// GetMeas and the getters below follow one pattern: a value is shown only if a
				// linked parent row exists and the ref column is not null, and "*" is prefixed
				// when the parent's enable flag is false.
				DataRow[] parentRows = currentRow.GetParentRows ("MeasRelation");
				if (parentRows.Length > 0 && ! currentRow.IsNull ("measref")) {
					if (! (bool) parentRows[0]["enable"]) {
						meas = "*";
					}
					// The value is passed through MathEx.RoundToFloat and formatted with three
					// decimals in the invariant culture, so the separator is always a dot; a value
					// of 2.5 with a disabled input shows "*2.500".
					meas += MathEx.RoundToFloat(currentRow["meas"]).ToString ("F3", CultureInfo.InvariantCulture);
				}
			}
			return meas;
		}

		// ----------------------------------------------------------------------
		// GetPwmen
		// ----------------------------------------------------------------------
		private string GetPwmen (int rowIndex, int colIndex) {
			string pwmenValue = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				DataRow[] parentRows = currentRow.GetParentRows ("EnableDORelation");
				// The enable value is shown as the boolean's ToString text rather than a formatted
				// number.
				if (parentRows.Length > 0 && ! currentRow.IsNull ("pwmenDOref")) {
					if (! (bool) parentRows[0]["enable"]) {
						pwmenValue = "*";
					}
					pwmenValue += currentRow["pwmenread"].ToString ();
				}
			}
			return pwmenValue;
		}

		// ----------------------------------------------------------------------
		// GetMaxdev
		// ----------------------------------------------------------------------
		private string GetMaxdev (int rowIndex, int colIndex) {
			string maxdev = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				DataRow[] parentRows = currentRow.GetParentRows ("DevAIRelation");
				if (parentRows.Length > 0 && ! currentRow.IsNull ("devairef")) {
					if (! (bool) parentRows[0]["enable"]) {
						maxdev = "*";
					}
					// Same formatting with a percent sign appended, so a deviation of 1.5 shows
					// "1.500%".
					maxdev += MathEx.RoundToFloat(currentRow["dev"]).ToString ("F3", CultureInfo.InvariantCulture) + "%";
				}
			}
			return maxdev;
		}

		// ----------------------------------------------------------------------
		// GetTarget
		// ----------------------------------------------------------------------
		private string GetTarget (int rowIndex, int colIndex) {
			string targetValue = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				DataRow[] parentRows = currentRow.GetParentRows ("TargetAIRelation");
				if (parentRows.Length > 0 && ! currentRow.IsNull ("targetairef")) {
					if (! (bool) parentRows[0]["enable"]) {
						targetValue = "*";
					}
					targetValue += MathEx.RoundToFloat(currentRow["targetai"]).ToString ("F3", CultureInfo.InvariantCulture);
				}
			}
			return targetValue;
		}

		// ----------------------------------------------------------------------
		// GetSetwrite
		// ----------------------------------------------------------------------
		private string GetSetwrite (int rowIndex, int colIndex) {
			string setwriteValue = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				DataRow[] parentRows = currentRow.GetParentRows ("SetAORelation");
				if (parentRows.Length > 0 && ! currentRow.IsNull ("setaoref")) {
					if (! (bool) parentRows[0]["enable"]) {
						setwriteValue = "*";
					}
					// GetSetwrite shows setwrite, while GetSetread below shows setread; both are
					// gated by the same SetAORelation and setaoref.
					setwriteValue += MathEx.RoundToFloat(currentRow["setwrite"]).ToString ("F3", CultureInfo.InvariantCulture);
				}
			}
			return setwriteValue;
		}

		// ----------------------------------------------------------------------
		// GetSetread
		// ----------------------------------------------------------------------
		private string GetSetread (int rowIndex, int colIndex) {
			string setwriteValue = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				DataRow[] parentRows = currentRow.GetParentRows ("SetAORelation");
				if (parentRows.Length > 0 && ! currentRow.IsNull ("setaoref")) {
					if (! (bool) parentRows[0]["enable"]) {
						setwriteValue = "*";
					}
					setwriteValue += MathEx.RoundToFloat(currentRow["setread"]).ToString ("F3", CultureInfo.InvariantCulture);
				}
			}
			return setwriteValue;
		}

		// ----------------------------------------------------------------------
		// GetSetreadplain
		// ----------------------------------------------------------------------
		private string GetSetreadplain (int rowIndex, int colIndex) {
			string setreadValue = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				// Unlike the other getters this one checks no relation, reference column or null,
				// and shows setread even when no output is linked.
				setreadValue += MathEx.RoundToFloat(currentRow["setread"]).ToString ("F3", CultureInfo.InvariantCulture);
			}
			return setreadValue;
		}

		// ----------------------------------------------------------------------
		// GetDev
		// ----------------------------------------------------------------------
		private string GetDev (int rowIndex, int colIndex) {
			string devValue = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				DataRow[] parentRows = currentRow.GetParentRows ("DevAORelation");
				if (parentRows.Length > 0 && ! currentRow.IsNull ("devaoref")) {
					if (! (bool) parentRows[0]["enable"]) {
						devValue = "*";
					}
					// Gated by DevAORelation and devaoref but formats devread, the value read
					// back.
					devValue += MathEx.RoundToFloat(currentRow["devread"]).ToString ("F3", CultureInfo.InvariantCulture);
				}
			}
			return devValue;
		}

		// ----------------------------------------------------------------------
		// GetMax
		// ----------------------------------------------------------------------
		private string GetMax (int rowIndex, int colIndex) {
			string maxValue = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				DataRow[] parentRows = currentRow.GetParentRows ("MaxAORelation");
				if (parentRows.Length > 0 && ! currentRow.IsNull ("maxaoref")) {
					if (! (bool) parentRows[0]["enable"]) {
						maxValue = "*";
					}
					// Gated by MaxAORelation and maxaoref but formats maxread, the value read
					// back.
					maxValue += MathEx.RoundToFloat(currentRow["maxread"]).ToString ("F3", CultureInfo.InvariantCulture);
				}
			}
			return maxValue;
		}

		// ----------------------------------------------------------------------
		// GetListPressctl
		// ----------------------------------------------------------------------
		private List<NamedValue> GetListPressctl (int rowIndex, int colIndex) {
			List<NamedValue> list = new List<NamedValue> ();
			// The database is queried each time the list is requested; an empty result gives an
			// empty list.
			string sqlStr = "select hrdwr_id from sys_hardware where type = " + ((int) SNEIOType.Pressure).ToString ();
			DataTable DT = LocalHMIForm._dbConnection.CreateStaticTable (sqlStr);
			DataRowCollection dataRows = DT.Rows;
			foreach (DataRow row in dataRows) {
				// Each hardware id serves as both the shown text and the stored value.
				list.Add (new NamedValue (row["hrdwr_id"].ToString (), row["hrdwr_id"].ToString ()));
			}
			return list;
		}

		// ----------------------------------------------------------------------
		// ShowEnableKey
		// ----------------------------------------------------------------------
		private void ShowEnableKey (Int32 rowIndex) {
			if (rowIndex > -1) {
				// Looks the table up by name in the shared data set and indexes its DefaultView,
				// so rowIndex must be a position in the filtered view; -1 means no selection and
				// leaves the key unchanged.
				DataRow currentRow = HMIForm.HMITables.DataSet.Tables["app_pressctl"].DefaultView[rowIndex].Row;
				bool enableValue = false;
				if (! currentRow.IsNull ("pwmenread")) {
					enableValue = (bool) currentRow["pwmenread"];
				}
				// The F3 label is text 245 when pwmenread is true and text 244 when it is false or
				// null.
				if (enableValue) {
					SetFunctionKeyText (Keys.F3, ScreenID.Common, 245);
				}
				else {
					SetFunctionKeyText (Keys.F3, ScreenID.Common, 244);
				}
				ShowFunctionKey3 (true);
			}
		}

		// ----------------------------------------------------------------------
		// GetUnitstype
		// ----------------------------------------------------------------------
		private string GetUnitstype (int rowIndex, int colIndex) {
			string unitstypeValue = "";
			if (_app_pressctl != null && rowIndex >= 0 && _app_pressctl.DefaultView.Count > rowIndex) {
				DataRow currentRow = _app_pressctl.DefaultView[rowIndex].Row;
				if (! currentRow.IsNull ("unitstype")) {
					// Common text 141 is a comma-separated list, and unitstype is an index into
					// it; for a list "a,b,c" a value of 1 shows "b". A value outside the list
					// throws.
					unitstypeValue = HMIForm.HMIText.GetScreenText (ScreenID.Common, 141);
					string[] unitsTypes = unitstypeValue.Split (new Char[] { ',' });
					unitstypeValue = unitsTypes[(int) currentRow["unitstype"]];
				}
			}
			return unitstypeValue;
		}

		// ----------------------------------------------------------------------
		// GetUnitstypeList
		// ----------------------------------------------------------------------
		private List<NamedValue> GetUnitstypeList (int rowIndex, int colIndex) {
			List<NamedValue> list = new List<NamedValue> ();
			string unitsTypesStr = HMIForm.HMIText.GetScreenText (ScreenID.Common, 141);
			string[] unitsTypes = unitsTypesStr.Split (new Char[] { ',' });
			for (int i = 0; i < unitsTypes.Length; i++) {
				// Each entry stores its position as the value, matching the indexing in
				// GetUnitstype.
				list.Add (new NamedValue (unitsTypes[i], (Object) i));
			}
			return list;
		}
	}
}
