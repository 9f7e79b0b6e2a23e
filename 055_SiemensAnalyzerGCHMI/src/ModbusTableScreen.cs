/*
 * Shows the rows of the modbus_addmap table read-only in the shared table grid and lets the F3, F4
 * and F5 keys reorder them. The constructor loads the whole table, sorts its default view by
 * Modbus address, binds the table to HMIForm.TableDataGrid through SetupTableDataGrid and then
 * calls Update. Sorting always acts on that same DefaultView, so the grid and
 * GetApplicationforTableView share one row order, and a row index means the same row in both.
 * Release disposes the table and nulls the field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    internal class ModbusTableScreen : TableScreenBase
    {
        /// <summary>
        /// Live table behind the grid; it is null after Release, which is why UpdateFunctionKeys
        /// checks it before counting rows.
        /// </summary>
        private DataTable _modbus_addmap;

        public ModbusTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.ModbusTableScreen;

            this._modbus_addmap = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("modbus_addmap"));
            DataView dv = _modbus_addmap.DefaultView;
            // An empty filter shows every row, and the address sort is the same order that F3
            // restores later.
            dv.RowFilter = "";
            dv.Sort = "modbus_address ASC";

            this.SetupTableDataGrid();
            this.Update();
        }
	

        public override void Update()
        {
            ShowAllTexts(false);
            
			base.Update();
        }
	
        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            ShowFunctionKey1(false);
            // The three sort keys are offered only when there is at least one row, while F1 is
            // hidden in every case.
            if (this._modbus_addmap != null && this._modbus_addmap.Rows.Count > 0)
            {
                SetFunctionKeyText(Keys.F3, 27);
                SetFunctionKeyText(Keys.F4, 28);
                SetFunctionKeyText(Keys.F5, 29);
                ShowFunctionKey3(true);
                ShowFunctionKey4(true);
                ShowFunctionKey5(true);
            }
        }

        public override bool ProcessKey(Keys key)
        {
            bool handled = false;

            // Changing the sort of this default view reorders what the grid shows, because
            // GetApplicationforTableView indexes the same view by the grid's row index; Invalidate
            // then repaints with the new order.
            DataView dv = _modbus_addmap.DefaultView;

            switch (key)
            {
                case Keys.F3:
                    dv.Sort = "modbus_address ASC";
                    HMIForm.TableDataGrid.Invalidate();
                    handled = true;
                    break;

                case Keys.F4:
                    // Only the last key carries ASC, but a DataView sorts each key ascending
                    // unless DESC is given, so every key here is ascending.
                    dv.Sort = "value_type, anlz, application, stream,result ASC";
                    HMIForm.TableDataGrid.Invalidate();
                    handled = true;
                    break;

                case Keys.F5:
                    dv.Sort = "anlz, application, stream, result ASC";
                    HMIForm.TableDataGrid.Invalidate();
                    handled = true;
                    break;

                // F6 is left unhandled, so it passes to base.ProcessKey like any key not listed.
                case Keys.F6:
                    break;
            }

            if (!handled)
            {
                handled = base.ProcessKey(key);
            }
            return handled;
        }
		

        private void SetupTableDataGrid()
        {
            List<ColumnStyle> cols = new List<ColumnStyle>();

			int f = this.HMIForm._lcdScalingFactor;

            cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 20), "", "anlz", 25 * f, HMIEditType.NotEditable, true));
            cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 24), "", "value", 40 * f, HMIEditType.NotEditable, true));
            cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 25), "", "value_type", 70 * f, HMIEditType.NotEditable, true));
            cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 13), "", "modbus_address", 55 * f, HMIEditType.NotEditable, true));
            // This column is bound to application, but its text comes from
            // GetApplicationforTableView, which also appends stream and result.
            cols.Add(new ColumnStyle("app/str/res", "", "application", 40 * f, HMIEditType.NotEditable, true, GetApplicationforTableView));
            // lastreceived is shown only when the loaded table has that column; its header reuses
            // a DataConnectionTableScreen text.
            if (this._modbus_addmap.Columns.Contains("lastreceived"))
            {
                cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(ScreenID.DataConnectionTableScreen, 5), "", "lastreceived", 75 * f, HMIEditType.NotEditable, true));
            }

            this.HMIForm.TableDataGrid.ColumnStyles = cols;
            this.HMIForm.TableDataGrid.DataTable = _modbus_addmap;
            ShowTable(true);
        }

        protected override void Release()
        {
            if (this._modbus_addmap != null)
            {
                this._modbus_addmap.Dispose();
                this._modbus_addmap = null;
            }

            base.Release();
        }

        private string GetApplicationforTableView(int rowIndex, int colIndex)
        {
            // Builds "application/stream/result" and skips null parts: application 1, stream 2 and
            // result 3 give "1/2/3"; a null application gives " 2/3"; a null result leaves "1/2/".
            DataRow dr = _modbus_addmap.DefaultView[rowIndex].Row;
            string astr = "";

            if (!dr.IsNull("application"))
            {
                astr = dr["application"].ToString() + "/";
            }
            else
            {
                astr = " ";
            }

            if (!dr.IsNull("stream"))
            {
                astr = astr + dr["stream"].ToString() + "/";
            }

            if (!dr.IsNull("result"))
            {
                astr = astr + dr["result"].ToString();
            }

            return astr;
        }
    }
}
