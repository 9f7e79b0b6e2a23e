/*
 * Shows the analyzer list as a table screen and lets the operator switch the HMI between the local
 * analyzer and a remote one. The constructor loads the analyzer table and adds an in-memory isopen
 * column. It seeds that column from open remote_service rows, then subscribes to remote_service
 * row changes so the flag keeps following them. Cell text is derived by callbacks that read the
 * table's default view. Selection and typed numbers keep the form's CurrentTableRowKey holding the
 * selected row's primary key. Release unsubscribes, disposes both tables and clears that key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace Siemens.Analyzer.GC.HMI
{
	internal class SelectAnalyzerTableScreen : TableScreenBase
	{
		/// <summary>
		/// Analyzer rows plus the added isopen column; bound to the grid and disposed in Release.
		/// </summary>
		private DataTable _analyzer = null;
		/// <summary>
		/// Source of the open flags; kept so its RowChanged events can update isopen in _analyzer.
		/// </summary>
		private DataTable _remote_service = null;

		public SelectAnalyzerTableScreen(LocalHMIForm frmHMI)
			: base(frmHMI)
		{

			// Set while the grid is built, and cleared just before the initial selection is
			// applied below.
			_ignoreSelectionChange = true;
			_screenID = ScreenID.AnalyzerTableScreen;
			//
			string query = "select anlz_id, anlz_name, ip_address, last_broadcast, loop, remref, status, type, unit, version from analyzer order by anlz_id";
			_analyzer = LocalHMIForm._dbConnection.CreateActiveTable(query);
			// The isopen column exists only in this in-memory table. It starts null for every row,
			// which GetIsOpen shows as a blank.
			DataColumn isOpenCol = new DataColumn("isopen", Type.GetType("System.Boolean"));
			DataColumnCollection col = _analyzer.Columns;
			col.Add(isOpenCol);
			query = "select name,isopen,lastpoll,anlz_id  from remote_service";
			_remote_service = LocalHMIForm._dbConnection.CreateActiveTable(query);
			foreach (DataRow dr in _remote_service.Rows)
			{
				// Only services whose isopen is true and that name an analyzer are copied. An
				// anlz_id with no analyzer row makes Find return null, and that service is
				// skipped.
				if (!dr.IsNull("isopen") && !dr.IsNull("anlz_id") && ((bool)dr["isopen"]))
				{
					DataRow remRow = _analyzer.Rows.Find(new object[] { (int)dr["anlz_id"] });
					if (remRow != null) remRow["isopen"] = dr["isopen"];
				}
			}
			// Subscribed after seeding so later service changes are mirrored; Release removes this
			// handler.
			_remote_service.RowChanged += new System.Data.DataRowChangeEventHandler(OnRowChanged);
			SetupTableDataGrid();

			Update();

			// The cell callbacks below read rows through this view by grid row index.
			_analyzer.DefaultView.Sort = "anlz_id";

			_ignoreSelectionChange = false;
			// Preselects the local analyzer's row, or row 0, and runs the selection handler once
			// so CurrentTableRowKey is filled at startup.
			HMIForm.TableDataGrid.CurrentTableRowIndex = GetLocalAnalyzerIndex();
			OnSelectionChanged(this.HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));

		}
		public override void Update()
		{
			// Hides every text, then shows only top text 1 before the base refresh.
			ShowAllTexts(false);
			SetTopText1(1);
			ShowTopText1(true);

			base.Update();
		}

		/// <summary>
		/// Key 1 is always hidden. F3, F4 and F6 get labels only when the table has rows. F6 uses
		/// text 28 while remote and 27 otherwise, and ShowConnectKey decides whether it is visible.
		/// </summary>
		protected override void UpdateFunctionKeys()
		{
			base.UpdateFunctionKeys();
			ShowFunctionKey1(false);
			if (_analyzer != null && _analyzer.Rows.Count > 0)
			{
				SetFunctionKeyText(Keys.F3, 29);
				SetFunctionKeyText(Keys.F4, 30);
				if (HMIForm.IsRemoteAnalyzer)
				{
					SetFunctionKeyText(Keys.F6, 28);
				}
				else
				{
					SetFunctionKeyText(Keys.F6, 27);
				}
				ShowFunctionKey3(true);
				ShowFunctionKey4(true);
				ShowConnectKey();

			}
		}
		protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
		{
			base.OnSelectionChanged(sender, e);
			if (_analyzer != null && _analyzer.Rows.Count > 0)
			{
				// The key is rebuilt on each change, and stays empty when no row is current (index
				// below 0). Deleted rows add nothing, since reading their values throws.
				DataColumn[] keys = _analyzer.PrimaryKey;
				_frmHMI.CurrentTableRowKey.Clear();
				if (_frmHMI.TableDataGrid.CurrentTableRowIndex >= 0)
				{
					foreach (DataColumn col in keys)
					{
						DataRow row = _analyzer.Rows[_frmHMI.TableDataGrid.CurrentTableRowIndex];
						if (row.RowState != DataRowState.Deleted) _frmHMI.CurrentTableRowKey.Add(row[col.ColumnName]);
					}
				}
			}
		}
		/// <summary>
		/// Copies a changed service row's isopen to every analyzer whose remref text equals the
		/// service name. A change with null isopen is ignored, so an existing flag is left as it
		/// is.
		/// </summary>
		protected void OnRowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
			DataRow row = e.Row;
			if (!row.IsNull("isopen") && _analyzer != null)
			{
				foreach (DataRow ar in _analyzer.Rows)
				{
					if (!ar.IsNull("remref") && ar["remref"].ToString() == row["name"].ToString())
					{
						ar["isopen"] = row["isopen"];
					}
				}
			}
		}
		/// <summary>
		/// F3 and F4 switch to the Modbus and OPC states. F6 acts only when its button is visible
		/// and enabled, but it counts as handled either way. Unhandled keys, F5 included, fall
		/// through to the base class.
		/// </summary>
		public override bool ProcessKey(Keys key)
		{
			bool keyProcessed = false;
			switch (key)
			{
				case Keys.F3:
					HMIForm.ChangeUIState(UIState.Modbus);
					keyProcessed = true;
					break;
				case Keys.F4:
					HMIForm.ChangeUIState(UIState.Opc);
					keyProcessed = true;
					break;
				case Keys.F6:
					if (HMIForm._btnF6.Visible && HMIForm._btnF6.Enabled)
					{
						// Going from remote back to local: the flag is cleared before reconnecting
						// to the local address and port, and the analyzer label returns to black
						// on white.
						if (HMIForm.IsRemoteAnalyzer)
						{
							//Switch GUI to local analyzer.
							HMIForm.IsRemoteAnalyzer = false;
							HMIForm.Connect(HMIForm.LocalAnalyzerIPAddress, HMIForm.LocalAnalyzerPort);
							HMIForm._lblAnlz.BackColor = Color.White;
							HMIForm._lblAnlz.ForeColor = Color.Black;
						}
						else
						{
							if (HMIForm.TableDataGrid.CurrentDataRow != null)
							{
								// An Advance Optichrom row is not connected to. Instead its
								// anlz_id becomes the screen context and the UI moves to the
								// Advance state. Any other type, or a null type, connects
								// remotely.
								if (!HMIForm.TableDataGrid.CurrentDataRow.IsNull("type") && (AnalyzerType)HMIForm.TableDataGrid.CurrentDataRow["type"] == AnalyzerType.AdvanceOptichrom)
								{
									HMIForm.ScreenContext = HMIForm.TableDataGrid.CurrentDataRow["anlz_id"].ToString();
									HMIForm.ChangeUIState(UIState.Advance);
								}
								else
								{
									ConnectToRemoteAnalyzer();
								}
							}
						}
					}
					keyProcessed = true;
					break;

				// In table view and not editing, Decimal or Delete works as enter for a typed
				// analyzer number. The buffer is parsed, that analyzer's row is selected and the
				// buffer is cleared. An empty or non-numeric buffer makes int.Parse throw; the
				// exception is swallowed, the buffer is kept and the key still counts as handled.
				case Keys.Decimal:
				case Keys.Delete:
					if ((HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table) && (HMIForm.TableDataGrid.Editing == false))
					{
						try
						{
							int keyInAsInt = int.Parse(_numkeyin);
							HMIForm.TableDataGrid.CurrentTableRowIndex = GetAnalyzerIndex(keyInAsInt);
							_numkeyin = String.Empty;
							HMIForm.TableDataGrid.Refresh();
						}
						catch
						{
						}
						keyProcessed = true;
					}
					break;
				case Keys.F5:
					break;

				default:
					break;
			}

			if (!keyProcessed)
			{
				keyProcessed = base.ProcessKey(key);
			}

			return keyProcessed;
		}
		private void SetupTableDataGrid()
		{
			List<ColumnStyle> colStyles = new List<ColumnStyle>();
			// Each width is a base width times the LCD scaling factor; with factor 2 the name
			// column is 200. Headers are this screen's texts 11, 12, 13, 14, 16 and 20, and the
			// isopen column's header is a single space.
			int scale = HMIForm._lcdScalingFactor;
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11), "", "anlz_id", 25 * scale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetAnlzStatusforTableView)));
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12), "", "anlz_name", 100 * scale, HMIEditType.NotEditable, true));
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 13), "", "type", 35 * scale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetAnlzTypeforTableView)));
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 14), "Loop", "loop", 20 * scale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetLoopUnitforTableView)));
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 16), "IP Address", "ip_address", 60 * scale, HMIEditType.NotEditable, true));
			colStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 20), "IP Address", "last_broadcast", 50 * scale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetBroadcastTime)));
			colStyles.Add(new ColumnStyle(" ", "", "isopen", 10 * scale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetIsOpen)));

			HMIForm.TableDataGrid.ColumnStyles = colStyles;
			HMIForm.TableDataGrid.DataTable = _analyzer;
			ShowTable(true);
		}

		protected override void Release()
		{
			if (_analyzer != null)
			{
				_analyzer.Dispose();
				_analyzer = null;
				_frmHMI.CurrentTableRowKey.Clear();
			}
			if (_remote_service != null)
			{
				// A new delegate for the same method and target compares equal, so this removes
				// the handler added in the constructor.
				_remote_service.RowChanged -= new System.Data.DataRowChangeEventHandler(OnRowChanged);
				_remote_service.Dispose();
				_remote_service = null;
			}
			base.Release();
		}

		/// <summary>
		/// The prefix is "!" when status equals Down and a space otherwise. The analyzer whose id
		/// matches system control lid also gets "&gt;" before its id, and a null lid marks none. A
		/// down local analyzer 3 shows "!&gt;3"; a healthy other analyzer 5 shows "  5".
		/// </summary>
		private string GetAnlzStatusforTableView(int rowIndex, int colIndex)
		{
			DataRow anlzRow = _analyzer.DefaultView[rowIndex].Row;
			string anlzStatus = "";

			DataRow sysCtrlRow = HMIForm.HMITables.SystemControlRow;
			int localAnlz = sysCtrlRow.IsNull("lid") ? 0 : int.Parse(sysCtrlRow["lid"].ToString());
			if (!anlzRow.IsNull("status") && (int)anlzRow["status"] == (int)AnalyzerStatus.Down)
			{
				anlzStatus = "!";
			}
			else
			{
				anlzStatus = " ";
			}
			if (localAnlz > 0 && (int)anlzRow["anlz_id"] == localAnlz)
			{
				anlzStatus = anlzStatus + ">" + anlzRow["anlz_id"].ToString();
			}
			else
			{
				anlzStatus = anlzStatus + " " + anlzRow["anlz_id"].ToString();
			}
			return anlzStatus;
		}

		/// <summary>
		/// Gives a one-letter type code: a null type gives a space and unlisted types give "U".
		/// </summary>
		private string GetAnlzTypeforOperateTableView(int rowIndex, int colIndex)
		{
			DataRow anlzRow = _analyzer.DefaultView[rowIndex].Row;
			string anlzStatus = " ";
			if (!anlzRow.IsNull("type"))
			{
				AnalyzerType type = (AnalyzerType)anlzRow["type"];
				switch (type)
				{
					case AnalyzerType.Maxum:
						anlzStatus = "M";
						break;
					case AnalyzerType.NAU:
						anlzStatus = "N";
						break;
					case AnalyzerType.MicroSAM:
						anlzStatus = "S";
						break;
					case AnalyzerType.AdvanceOptichrom:
						anlzStatus = "A";
						break;
					default:
						anlzStatus = "U";
						break;
				}
			}
			return anlzStatus;
		}

		/// <summary>
		/// A null last_broadcast shows a blank; otherwise the time is formatted by the form.
		/// </summary>
		private string GetBroadcastTime(int rowIndex, int colIndex)
		{
			DataRow anlzRow = _analyzer.DefaultView[rowIndex].Row;
			string anlzStatus = " ";
			if (!anlzRow.IsNull("last_broadcast"))
			{
				object broadcast = anlzRow["last_broadcast"];
				if (broadcast != null)
				{
					anlzStatus = HMIForm.GetDisplayTime((DateTime)broadcast);
				}
			}
			return anlzStatus;
		}
		/// <summary>
		/// Gives the full type name: a null type gives a space and unlisted types give "Unknown".
		/// </summary>
		private string GetAnlzTypeforTableView(int rowIndex, int colIndex)
		{
			DataRow anlzRow = _analyzer.DefaultView[rowIndex].Row;
			string anlzStatus = " ";
			if (!anlzRow.IsNull("type"))
			{
				AnalyzerType type = (AnalyzerType)anlzRow["type"];
				switch (type)
				{
					case AnalyzerType.Maxum:
						anlzStatus = "Maxum";
						break;
					case AnalyzerType.NAU:
						anlzStatus = "NAU";
						break;
					case AnalyzerType.MicroSAM:
						anlzStatus = "MicroSAM";
						break;
					case AnalyzerType.AdvanceOptichrom:
						anlzStatus = "Advance";
						break;
					default:
						anlzStatus = "Unknown";
						break;
				}
			}
			return anlzStatus;
		}

		/// <summary>
		/// Joins loop and unit with a slash, so 2 and 7 give "2/7". The cell is empty unless both
		/// are set.
		/// </summary>
		private string GetLoopUnitforTableView(int rowIndex, int colIndex)
		{
			DataRow anlzRow = _analyzer.DefaultView[rowIndex].Row;
			string lu = "";
			if (!anlzRow.IsNull("loop") && !anlzRow.IsNull("unit"))
			{
				lu = anlzRow["loop"].ToString() + @"/" + anlzRow["unit"].ToString();
			}
			return lu;
		}

		/// <summary>
		/// "C" marks an analyzer whose remote service is open; false and null both show a space.
		/// </summary>
		private string GetIsOpen(int rowIndex, int colIndex)
		{
			DataRow anlzRow = _analyzer.DefaultView[rowIndex].Row;
			string result = " ";
			if (!anlzRow.IsNull("isopen"))
			{
				if ((bool)anlzRow["isopen"] == true)
				{
					result = "C";
				}
				else
				{
					result = " ";
				}
			}
			return result;
		}
		/// <summary>
		/// Tries the selected row's IP with port -1. On success the HMI is marked remote and the
		/// analyzer label turns white on black. On failure the previous IP is restored and
		/// connected to again with the same port value.
		/// </summary>
		private void ConnectToRemoteAnalyzer()
		{
			//Switch GUI to remote analyzer selected in the table
			DataRow remote = HMIForm.TableDataGrid.CurrentDataRow;
			if (remote != null)
			{
				string existingIPAddress = HMIForm.IPAddress;
				HMIForm.IPAddress = remote["ip_address"].ToString();
				int port = -1;
				if (HMIForm.Connect(HMIForm.IPAddress, port))
				{
					HMIForm.IsRemoteAnalyzer = true;
					HMIForm._lblAnlz.BackColor = Color.Black;
					HMIForm._lblAnlz.ForeColor = Color.White;
				}
				else
				{
					HMIForm.IPAddress = existingIPAddress;
					HMIForm.Connect(HMIForm.IPAddress, port);
				}
			}
		}

		/// <summary>
		/// Returns the row index of the analyzer whose id is the system control lid, and stores
		/// that row's key in CurrentTableRowKey. An empty table or a null lid returns 0 with the
		/// key left empty. An unknown id makes Find return null, so IndexOf gives -1 and row 0 is
		/// used instead.
		/// </summary>
		private int GetLocalAnalyzerIndex()
		{
			int localAnlz = 0;
			DataRow sysCtrlRow = HMIForm.HMITables.SystemControlRow;
			_frmHMI.CurrentTableRowKey.Clear();
			if (_analyzer != null && _analyzer.Rows.Count > 0 && !sysCtrlRow.IsNull("lid"))
			{
				try
				{
					int localId = int.Parse(sysCtrlRow["lid"].ToString());
					localAnlz = _analyzer.Rows.IndexOf(_analyzer.Rows.Find(localId));
				}
				catch
				{
				}
				if (localAnlz < 0)
				{
					localAnlz = 0; //set to the first row
				}
				//set the global key for the selected row.
				foreach (DataColumn col in _analyzer.PrimaryKey)
				{
					DataRow row = _analyzer.Rows[localAnlz];
					_frmHMI.CurrentTableRowKey.Add(row[col.ColumnName]);
				}
			}
			return localAnlz;
		}

		/// <summary>
		/// Uses the same lookup for a typed number. A keyin of 0 or less returns 0 and leaves the
		/// key empty. An unknown number falls back to row 0 and stores that row's key.
		/// </summary>
		private int GetAnalyzerIndex(int keyin)
		{
			int anlzIndex = 0;
			_frmHMI.CurrentTableRowKey.Clear();
			if (keyin > 0)
			{
				try
				{
					anlzIndex = _analyzer.Rows.IndexOf(_analyzer.Rows.Find(keyin));
				}
				catch
				{
				}
				if (anlzIndex < 0)
				{
					anlzIndex = 0; //set to the first row
				}
				//set the global key for the selected row.
				foreach (DataColumn col in _analyzer.PrimaryKey)
				{
					DataRow row = _analyzer.Rows[anlzIndex];
					_frmHMI.CurrentTableRowKey.Add(row[col.ColumnName]);
				}
			}
			return anlzIndex;
		}

		/// <summary>
		/// While remote, the key is always shown. Locally it is hidden when the selected row's
		/// anlz_id equals the system control lid. It is also hidden when the form's runtime type
		/// name is anything other than LocalHMIForm, and a subclass counts as other.
		/// </summary>
		private void ShowConnectKey()
		{
			if (HMIForm.IsRemoteAnalyzer)
			{
				ShowFunctionKey6(true);
			}
			else
			{
				DataRow sysCtrlRow = HMIForm.HMITables.SystemControlRow;
				DataRow curRow = HMIForm.TableDataGrid.CurrentDataRow;
				if (((sysCtrlRow != null) && (curRow != null) &&
						(!sysCtrlRow.IsNull("lid")) &&
						(curRow.Table.Columns.Contains("anlz_id")) &&
						(int.Parse(curRow["anlz_id"].ToString()) == int.Parse(sysCtrlRow["lid"].ToString()))) ||
						(HMIForm.GetType().ToString() != "Siemens.Analyzer.GC.HMI.LocalHMIForm"))
				{
					ShowFunctionKey6(false);
				}
				else
				{
					ShowFunctionKey6(true);
				}
			}
		}

	}
}
