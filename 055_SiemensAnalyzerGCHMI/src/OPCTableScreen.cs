/*
 * Shows the rows of the "opc" database table in the HMI's shared data grid, first as a table and
 * then, after F8, as a field/value view of the current row. The constructor loads the table, adds
 * a local column, subscribes to its view's ListChanged event, configures the grid and then calls
 * Update, which sets the title and lets the base class refresh the screen. UpdateFunctionKeys and
 * ProcessKey both branch on the grid's view mode and editing state, so the keys shown match the
 * keys acted on. Release undoes the subscription and disposes the table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Siemens.Analyzer.GC;

namespace Siemens.Analyzer.GC.HMI
{
	internal class OPCTableScreen : TableScreenBase
	{
		private DataTable _opc;
		public OPCTableScreen(LocalHMIForm frmHMI)
			: base(frmHMI)
		{
			_screenID = ScreenID.OPCTableScreen;

			// select 	from OPC table
			_opc = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("opc"));

			// The column exists only in the in-memory DataTable; it backs the list-type column set
			// up in SetupTableDataGrid, whose choices come from GetResultList.
			DataColumn colr = new DataColumn("viewresults", typeof(string));	// local column for selecting constant or variable viewing
			_opc.Columns.Add(colr);
			// Release detaches this same handler before disposing the table, so the subscription
			// here must stay paired with that removal.
			_opc.DefaultView.ListChanged += this.DataView_ListChanged;
			SetupTableDataGrid();

			// Runs last so the title and keys reflect the grid that SetupTableDataGrid has just
			// bound.
			Update();
		}

		public override void Update()
		{
			ShowAllTexts(false);
			SetTopText1(1);	// "OPC Interface"
			ShowTopText1(true);

			base.Update();
		}

		protected override void UpdateFunctionKeys()
		{
			base.UpdateFunctionKeys();
			// Every key is hidden first; the branches below re-show only those that are valid for
			// the current mode, and none when the table is missing or empty.
			ShowFunctionKeys(false, false, false, false, false, false, false, false);
			if (_opc != null && _opc.Rows.Count > 0)
			{
				// In detail view, editing offers F1, F2 and F5 Cancel; otherwise F8 is offered
				// only when the current row index is 6.
				if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
				{
					if (HMIForm.TableDataGrid.Editing)
					{
						SetFunctionKeyText(Keys.F5, ScreenID.Common, 28);	// F5 - "Cancel"
						ShowFunctionKey5(true);
						ShowFunctionKey1(true);
						ShowFunctionKey2(true);
					}
					else if (HMIForm.TableDataGrid.CurrentRowIndex == 6)
					{
						SetFunctionKeyText(Keys.F8, 38);	// "View Constant/Variable"
						ShowFunctionKey8(true);
					}
				}
				else
				{
					SetFunctionKeyText(Keys.F8, ScreenID.Common, 26);	// F8 - "Details"
					ShowFunctionKey8(true);
				}
			}
		}

		public override bool ProcessKey(Keys key)
		{
			bool handled = false;
			int editcol;
			switch (key)
			{
				case Keys.F5:	// Cancel edit
					// Only claimed while editing, so outside editing the key falls through to the
					// base class.
					if (HMIForm.TableDataGrid.Editing)
					{
						HMIForm.CancelEdit();
						Update();
						handled = true;
					}
					break;
				case Keys.F8:	// View Details (tableview) or Edit entry (detailsview)
					if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
					{	// table view - switch to details view
						HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.CurrentRowDetails;
						Update();
					}
					else if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
					{	// details view - edit entry
						// Edit receives both the table row and the detail row, and its result
						// decides whether an edit began.
						handled = Edit(HMIForm.TableDataGrid.CurrentTableRowIndex, HMIForm.TableDataGrid.CurrentDetailRowIndex);
						if (handled)
						{
							editcol = HMIForm.TableDataGrid.CurrentDetailRowIndex;
							if (HMIForm.TableDataGrid.GetCurrentViewColumnStyles()[editcol].EditType == HMIEditType.List)
							{
							}
						}
					}
					// F8 is always marked handled, even when Edit returns false or the view mode
					// matches neither branch, so the base class never receives F8.
					handled = true;
					break;
				case Keys.Return:	// Return --> leave editing
					if (HMIForm.TableDataGrid.Editing)
					{
						HMIForm.CancelEdit();
						Update();
						handled = true;
					}
					break;
			}

			// Keys not consumed above, including F5 and Return when not editing, go to the base
			// screen.
			if (!handled) handled = base.ProcessKey(key);

			return handled;
		}

		private void SetupTableDataGrid()
		{
			List<ColumnStyle> columns = new List<ColumnStyle>();
			// Each width is a base value times this factor, e.g. 30 with a factor of 2 gives 60.
			int scale = HMIForm._lcdScalingFactor;

			// Column headers from Analyzer Configuration
			//              text1        text2    objectname       columnwidth               dialogtype    editable  GetCellTextMethod    GetListTextMethod
			columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 20), HMIForm.HMIText.GetScreenText(_screenID, 20), "anlz", 30 * scale,
				HMIEditType.NotEditable, true));	// "Anlz" "Anlz"
			columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 21), HMIForm.HMIText.GetScreenText(_screenID, 21), "application", 30 * scale,
				HMIEditType.NotEditable, true));	// "App"	"App"
			columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 22), "", "stream", 30 * scale,
				HMIEditType.NotEditable, true));	// "Strm" ""
			columns.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 32), "streamname", 25 * scale,
				HMIEditType.NotEditable, true));	// "" "Name"
			columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 23), HMIForm.HMIText.GetScreenText(_screenID, 23), "runstatus", 40 * scale,
				HMIEditType.NotEditable, true, this.GetStatusForTableView));	// "Run Status"	"Run Status"
			columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 24), HMIForm.HMIText.GetScreenText(_screenID, 24), "lastreceived", 75 * scale,
				HMIEditType.NotEditable, true));	// "Send Time"	"Send Time"
			columns.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 25), HMIForm.HMIText.GetScreenText(_screenID, 25), "numresults", 40 * scale,
				HMIEditType.NotEditable, true));	// "Num"	"Num"
			// This is the only column with the List edit type; it has no cell-text delegate, and
			// GetResultList supplies its choices.
			columns.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 38), "viewresults", 100 * scale,
				HMIEditType.List, true, (ColumnStyle.CellTextDelegate)null, this.GetResultList));	// "" "View Constant/Variable"
			columns.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 37), "xmit_count", 50 * scale,
				HMIEditType.NotEditable, true));	// "" "Xmit Count"
			columns.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 33), "enable", 50 * scale,
				HMIEditType.NotEditable, true));	// "" "Enabled"
			columns.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 34), "force", 50 * scale,
				HMIEditType.NotEditable, true));	// "" "Always Send"
			columns.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 35), "nextstream", 50 * scale,
				HMIEditType.NotEditable, true));	// "" "Cycle Next"
			HMIForm.TableDataGrid.ColumnStyles = columns;
			HMIForm.TableDataGrid.TableViewTextLines = 2;

			HMIForm.TableDataGrid.DataTable = _opc;
			// The detail view uses two columns, labelled "Field" and "Value", 100 and 120 units
			// wide before scaling.
			HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * scale, "Value", 120 * scale);

			ShowTable(true);
		}

		protected override void Release()
		{
			if (_opc != null)
			{
				_opc.DefaultView.ListChanged -= this.DataView_ListChanged;
				// Setting the field to null afterwards makes the null checks in UpdateFunctionKeys
				// and GetResultList skip the released table.
				_opc.Dispose();
				_opc = null;
			}
			base.Release();
		}

		/// <summary>
		/// Used for getting the string for the runstatus cell
		/// </summary>
		private string GetStatusForTableView(int rowIndex, int colIndex)
		{
			// rowIndex is a position in DefaultView, so it is mapped through the view to reach the
			// underlying row.
			DataRow dr = _opc.DefaultView[rowIndex].Row;
			// Returned unchanged when the row's runstatus is null.
			string runstatus = "Local";
			if (dr != null && !dr.IsNull("runstatus"))
			{
				// The stored value is cast to int; any code not listed gets the "Unknown" text.
				switch ((int)dr["runstatus"])
				{
					case MethodData.ServiceState.LOADED:
						runstatus = HMIForm.HMIText.GetScreenText(ScreenID.Common, 50);	// "Loaded"
						break;
					case MethodData.ServiceState.EXECUTING:
						runstatus = HMIForm.HMIText.GetScreenText(ScreenID.Common, 51);	// "Running"
						break;
					case MethodData.ServiceState.PAUSED:
						runstatus = HMIForm.HMIText.GetScreenText(ScreenID.Common, 53);	// "Paused"
						break;
					case MethodData.ServiceState.IDLE:
						runstatus = HMIForm.HMIText.GetScreenText(ScreenID.Common, 48);	// "Idle"
						break;
					case MethodData.ServiceState.CYCLE_NEXT:
						runstatus = HMIForm.HMIText.GetScreenText(ScreenID.Common, 63);	// "Cycle Next"
						break;
					default:
						runstatus = HMIForm.HMIText.GetScreenText(ScreenID.Common, 59);	// "Unknown"
						break;
				}
			}
			return runstatus;
		}

		private List<NamedValue> GetResultList(int rowIndex, int colIndex)
		{
			List<NamedValue> valuelist = new List<NamedValue>();
			// Yields an empty list if the table has been released, the index is negative or past
			// the last row, or the results field is null.
			if (_opc != null && rowIndex >= 0 && _opc.Rows.Count > rowIndex)
			{
				DataRow dr = _opc.Rows[rowIndex];
				if (!dr.IsNull("results"))
				{
					byte[] resval = (byte[])dr["results"];
					// The blob is read as consecutive 4-byte floats in the machine's byte order;
					// leftover bytes are ignored, so 10 bytes give 2 values, from offsets 0 and 4.
					for (int n = 0; n < resval.Length / 4; n++)
					{
						float val = BitConverter.ToSingle(resval, n * 4);
						// Each entry uses the float's string form as both its name and its value.
						valuelist.Add(new NamedValue(val.ToString(), val.ToString()));
					}
				}
			}
			return valuelist;
		}

	}
}
