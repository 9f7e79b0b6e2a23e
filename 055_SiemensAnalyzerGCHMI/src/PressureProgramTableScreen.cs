/*
 * Edits the pressure program steps of the current application and method. It loads
 * pressure_program and app_pressctl, adds four string columns to the program table for values
 * typed into dialogs, filters both default views and binds the program table to
 * HMIForm.TableDataGrid. Steps find their controller row in app_pressctl by current application id
 * and pressctlid, which supplies names, units and the setwrite target. Setpoints are stored in kPa
 * and shown in the controller's units. F6 edits hold time and setpoint and retimes the
 * controller's steps, F4 takes a pressure from the flow dialog, F3 toggles enable, and digit keys
 * drive the two horizontal list boxes; each accepted setpoint change calls WriteMethod.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Globalization;

namespace Siemens.Analyzer.GC.HMI
{
    internal class PressureProgramTableScreen : TableScreenBase
    {
        /// <summary>
        /// Program steps, extended after loading with the in-memory columns measuredflow,
        /// desiredflow, newsetpoint and newpressure.
        /// </summary>
        private DataTable           _pressure_program;
        /// <summary>
        /// Pressure controllers. They are looked up with Rows.Find, so the table needs a two-column
        /// primary key matching the (application id, pressctlid) pairs passed in.
        /// </summary>
        private DataTable           _app_pressctl;
        private DataView			dvppgm;
        private DataView    		dvpctl;
        /// <summary>
        /// injection_lag of the current method, read once in the constructor; F6 uses it as the
        /// first start time when it retimes steps.
        /// </summary>
        private float               inject;

        public PressureProgramTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Set before the grid is bound, so selection events raised during SetupTableDataGrid
            // skip ShowEnableKey; SetupTableDataGrid clears it again once binding is done.
            _ignoreSelectionChange = true;
            _screenID = ScreenID.TempPressProgramScreen;
            HMIForm._pnlMethodKey.Visible = true;

            string SQLquery = "select application_id, method_id, pressctlid, step_id, mode, start_time, stop_time, hold_time, enable, setpoint from pressure_program order by pressctlid, start_time";
            
            this._pressure_program = LocalHMIForm._dbConnection.CreateActiveTable(SQLquery);

            SQLquery = "select application_id, id, hrdwr_id, name, unitstype, meas , setwrite from app_pressctl ";
            this._app_pressctl = LocalHMIForm._dbConnection.CreateActiveTable(SQLquery);

            // These columns exist only in this table and hold dialog entries. newsetpoint is the
            // column the grid binds for the setpoint display.
            DataColumn	dcmf = new DataColumn("measuredflow", System.Type.GetType("System.String"));
			this._pressure_program.Columns.Add(dcmf);
			DataColumn	dcdf = new DataColumn("desiredflow", System.Type.GetType("System.String"));
			this._pressure_program.Columns.Add(dcdf);
			DataColumn	dcsp = new DataColumn("newsetpoint", System.Type.GetType("System.String"));
			this._pressure_program.Columns.Add(dcsp);
            DataColumn	dcnp = new DataColumn("newpressure", System.Type.GetType("System.String"));
			this._pressure_program.Columns.Add(dcnp);

            // The value is parsed from its string form; if it does not parse, this throws and the
            // screen is not built.
            this.inject = float.Parse(this.HMIForm.HMITables.CurrentMethodRow["injection_lag"].ToString());

            // The filter is applied before binding so the grid's first rows already belong to the
            // current application and method.
            this.SetFilter();
            this.SetupTableDataGrid();
            this.Update();

            // The handler is hooked only after Update. OnSelectionChanged is then called directly
            // so the F3 label matches the grid's current row from the start.
            this._pressure_program.ColumnChanged += new DataColumnChangeEventHandler(this.OnPressure_ColumnChanged);
            OnSelectionChanged(this.HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(this.HMIForm.TableDataGrid.CurrentTableRowIndex));
        }

        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(30);
            ShowTopText1(true);
            // Both list boxes are started on each Update, but Release stops only the bottom one.
            this.HMIForm.BottomHorizontalListBox.Start();
            this.HMIForm.TopHorizontalListBox.Start();
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            // With rows present and no edit in progress, F6, F3, F4 and F2 are offered. F2 reads
            // common text 40 when Valves is on and 39 when it is off, matching the toggle in
            // ProcessKey.
            if (this._pressure_program != null && this._pressure_program.Rows.Count > 0)
            {
                if (!this.HMIForm.TableDataGrid.Editing)
                {
                    ShowFunctionKey1(false);
                    SetFunctionKeyText(Keys.F6, ScreenID.Common, (int)Common.Edit);
                    ShowFunctionKey6(true);
                    ShowEnableKey(this.HMIForm.TableDataGrid.CurrentDataRow);
                    SetFunctionKeyText(Keys.F4, 28);
                    ShowFunctionKey4(true);
                    if (this.HMIForm.Valves)
                    {
                        SetFunctionKeyText(Keys.F2, ScreenID.Common, 40);
                    }
                    else
                    {
                        SetFunctionKeyText(Keys.F2, ScreenID.Common, 39);
                    }
                    ShowFunctionKey2(true);
                }
            }
            else
            {
                ShowFunctionKey1(false);
            }
        }

        /// <summary>
        /// A new application changes both filters, so both list boxes are cleared and restarted; a
        /// method change only refilters.
        /// </summary>
        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            this.SetFilter();
            this.HMIForm.TopHorizontalListBox.Clear();
            this.HMIForm.BottomHorizontalListBox.Clear();
            this.HMIForm.TopHorizontalListBox.Start();
            this.HMIForm.BottomHorizontalListBox.Start();
        }

        public override void CurrentMethodChanged(object sender, EventArgs e)
        {
            this.SetFilter();
        }

        private void OnPressure_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // The grid shows newsetpoint through GetDisplaySetpoint, which reads setpoint, so a
            // change to setpoint needs a repaint.
            if (e.Column.ColumnName == "setpoint")
            {
                HMIForm.TableDataGrid.Invalidate();
            }
        }

        protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            // Skipped while binding, outside table view, or when there are no rows.
            if (!_ignoreSelectionChange && this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && this._pressure_program != null && this._pressure_program.Rows.Count > 0)
            {
                ShowEnableKey(this.HMIForm.TableDataGrid.CurrentDataRow);
            }

            base.OnSelectionChanged(sender, e);
        }

        public override bool ProcessKey(Keys key)
        {
            bool handled = false;

            GetFunctionKeyTag(key);

            switch (key)
            {
                case Keys.F2:
                    if (!this.HMIForm.TableDataGrid.Editing) {
                        // Valves gates the D1–D5 keys below. F2 is marked handled even while
                        // editing, so it never reaches base.
                        this.HMIForm.Valves = !this.HMIForm.Valves;
                        if (this.HMIForm.Valves) {
                            SetFunctionKeyText(Keys.F2, ScreenID.Common, 40);
                        } else {
                            SetFunctionKeyText(Keys.F2, ScreenID.Common, 39);
                        }
                    }
                    handled = true;
                    break;
                case Keys.F3:
                    if (!this.HMIForm.TableDataGrid.Editing && this.HMIForm.TableDataGrid.CurrentDataRow != null) {
                        DataRow ClistRow = HMIForm.TableDataGrid.CurrentDataRow;
                        bool enabled = false;
                        // A null enable counts as false, so the first F3 on such a step sets it to
                        // true.
                        if (!ClistRow.IsNull("enable")) {
                            enabled = (bool)ClistRow["enable"];
                        }
                        ClistRow["enable"] = !enabled;

                        ShowEnableKey(this.HMIForm.TableDataGrid.CurrentDataRow);
                        handled = true;
                    }
                    break;
                case Keys.F4:
                    if (!this.HMIForm.TableDataGrid.Editing && this.HMIForm.TableDataGrid.CurrentDataRow != null)
                    {
                        string xx = "(" + this.HMIForm.TableDataGrid.CurrentDataRow["pressctlid"].ToString() + ")";
                        object[] values2find = {this.HMIForm.CurrentApplicationID, (int)this.HMIForm.TableDataGrid.CurrentDataRow["pressctlid"]};
                        // A step with no controller row for the current application is swallowed
                        // here: the key counts as handled and nothing changes.
                        DataRow AppPressCtl = _app_pressctl.Rows.Find(values2find);
                        if (AppPressCtl == null)
                        {
                            handled = true;
                            break;
                        }

                        // Both flows are reset to 0.00 before being passed to the dialog as its
                        // first two attributes.
                        this.HMIForm.TableDataGrid.CurrentDataRow["measuredflow"]="0.00";
                        this.HMIForm.TableDataGrid.CurrentDataRow["desiredflow"]="0.00";
                        
                        _frmHMI._flowBox.SetupTitle(this.HMIForm.HMIText.GetScreenText(this._screenID, 22) + AppPressCtl["name"].ToString());
                        _frmHMI._flowBox.SetupAttributes(this.HMIForm.HMIText.GetScreenText(this._screenID, 32), this.HMIForm.TableDataGrid.CurrentDataRow["measuredflow"], "F2",
                            this.HMIForm.HMIText.GetScreenText(_screenID, 33), this.HMIForm.TableDataGrid.CurrentDataRow["desiredflow"], "F2", (PressureUnits)AppPressCtl["unitstype"],float.Parse(AppPressCtl["meas"].ToString()),
                            this.HMIForm.HMIText.GetScreenText(_screenID, 34));
                             
                        if (_frmHMI._flowBox.DoModal() == DialogResult.OK)
                        {
                            DataRow NED = this.HMIForm.TableDataGrid.CurrentDataRow;
                            // Attribute 3 is stored twice. newpressure goes unconverted to the
                            // controller's setwrite, and newsetpoint is converted from display
                            // units to kPa into the step's setpoint.
                            NED["newpressure"] = _frmHMI._flowBox.GetAttribute3();
                            NED["newsetpoint"] = _frmHMI._flowBox.GetAttribute3();

                            //put newsetpoint into setwrite in ap_pressctl and into setpoint in pressure program

                            this.PutSetwrite(NED);
                            this.PutProgramSetpoint(NED);
                        }

                        handled = true;
                    }
                    break;
                case Keys.F6:
                    if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !this.HMIForm.TableDataGrid.Editing && this.HMIForm.TableDataGrid.CurrentDataRow != null)
                    {
                       
                        string xx = "(" + this.HMIForm.TableDataGrid.CurrentDataRow["pressctlid"].ToString() + ")";
                        object[] values2find = {this.HMIForm.CurrentApplicationID, (int)this.HMIForm.TableDataGrid.CurrentDataRow["pressctlid"]};
                        DataRow AppPressCtl = _app_pressctl.Rows.Find(values2find);
                        // Defaults to PSIG when the controller has no unit set, as in
                        // PutProgramSetpoint.
                        PressureUnits displayunits = PressureUnits.PSIG;

                        // Without a controller row, the units stay PSIG and the title falls back
                        // to "(pressctlid)".
                        if (AppPressCtl != null && !AppPressCtl.IsNull("unitstype"))
                        {
                            displayunits = (PressureUnits)AppPressCtl["unitstype"];
                        }
                        _frmHMI._editBox.SetupTitle(AppPressCtl != null ? AppPressCtl["name"].ToString() : xx);
                        // setpoint is stored in kPa and converted for display. The dialog returns
                        // the hold time as attribute 1 and the new setpoint, in those display
                        // units, as attribute 2.
                        _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID, 13), HMIForm.TableDataGrid.CurrentDataRow["hold_time"], "F1",
                            HMIForm.HMIText.GetScreenText(this._screenID, 14), GetDisplayPressure(float.Parse(HMIForm.TableDataGrid.CurrentDataRow["setpoint"].ToString()),displayunits), "F2", null, null, null);

                        if (_frmHMI._editBox.DoModal() == DialogResult.OK)
                        {
                            float time = this.inject;
                            DataRow NED = this.HMIForm.TableDataGrid.CurrentDataRow;
                            NED["hold_time"] = _frmHMI._editBox.GetAttribute1();
                            // Retimes every step of the same application, method and controller in
                            // table row order, which is the load query's pressctlid, start_time
                            // order. Each step starts where the previous one ends, and the first
                            // starts at inject. With inject 0.5 and holds 1.0 and 2.0, the steps
                            // become 0.5 to 1.5 and 1.5 to 3.5.
                            foreach (DataRow Row in _pressure_program.Rows) {
                                if (int.Parse(Row["application_id"].ToString()) == int.Parse(HMIForm.TableDataGrid.CurrentDataRow["application_id"].ToString()) &&
                                    int.Parse(Row["method_id"].ToString()) == int.Parse(HMIForm.TableDataGrid.CurrentDataRow["method_id"].ToString()) &&
                                    int.Parse(Row["pressctlid"].ToString()) == int.Parse(HMIForm.TableDataGrid.CurrentDataRow["pressctlid"].ToString()))                                 {
                                    Row["start_time"] = time;
                                    time += float.Parse(Row["hold_time"].ToString());
                                    Row["stop_time"] = time;       
                                }
                            }

                            // The setpoint is written only after the retiming, so the single
                            // WriteMethod call in PutProgramSetpoint comes after both changes.
                            NED["newsetpoint"] = _frmHMI._editBox.GetAttribute2();

                            this.PutProgramSetpoint(NED);
                        }

                        handled = true;
                    }
                    break;

                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:

                    // Digits 1–5 go to the bottom list box only while Valves is on; otherwise they
                    // fall through to base.
                    if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !this.HMIForm.TableDataGrid.Editing && this.HMIForm.Valves == true)
                    {
                        this.HMIForm.BottomHorizontalListBox.ProcessKey(key);
                        handled = true;
                    }
                    break;

                case Keys.D8:
                    // D8 and D9 scroll the top list box, and Delete and Insert scroll the bottom
                    // one, only in table view and outside editing.
                    if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !this.HMIForm.TableDataGrid.Editing)
                    {
                        this.HMIForm.TopHorizontalListBox.ScrollLeft();
                        handled = true;
                    }
                    break;

                case Keys.D9:
                    if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !this.HMIForm.TableDataGrid.Editing)
                    {
                        this.HMIForm.TopHorizontalListBox.ScrollRight();
                        handled = true;
                    }
                    break;

                case Keys.Delete:
                    if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !this.HMIForm.TableDataGrid.Editing)
                    {
                        this.HMIForm.BottomHorizontalListBox.ScrollLeft();
                        handled = true;
                    }
                    break;

                case Keys.Insert:
                    if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !this.HMIForm.TableDataGrid.Editing)
                    {
                        this.HMIForm.BottomHorizontalListBox.ScrollRight();
                        handled = true;
                    }
                    break;
            }

            if (!handled)
            {
                handled = base.ProcessKey(key);
            }
            return handled;
        }

        public override string GetHelp(string _name)
        {

            string helpstring = string.Empty;

            // Function key buttons and the first top label use a help key with "pressure"
            // appended, so "_btnF3" looks up "_btnF3pressure". The length test keeps Substring(0,
            // 5) in range.
            if ((_name.Length > 4 && _name.Substring(0, 5) == "_btnF") || _name == "_lbl1")
            {
                helpstring = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name + "pressure");
            }
            else
            {
                helpstring = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name);
            }

            return helpstring;
        }

        private void WriteMethod()
        {
            string cmdstring;

            // Called after each setpoint write. It sends zip_bin_cyc to the current method row and
            // then marks that row for download, both keyed by the current application and method
            // ids.
            cmdstring = "send 'zip_bin_cyc' to method where application_id = " + this.HMIForm.CurrentApplicationID + " and method_id = " + this.HMIForm.CurrentMethodID;
            this.HMIForm.ExecuteSQL(cmdstring);
            cmdstring = "update method set flagged_for_download = true where application_id = " + this.HMIForm.CurrentApplicationID + " and method_id = " + this.HMIForm.CurrentMethodID;
            this.HMIForm.ExecuteSQL(cmdstring);
        }

        private void SetFilter()
        {
            if (_pressure_program != null)
            {
            dvppgm = _pressure_program.DefaultView;
            // Only the default views are filtered; Rows.Find elsewhere searches the whole table
            // regardless of this filter.
            dvppgm.RowFilter = "application_id = " + HMIForm.CurrentApplicationID + " and method_id = " + HMIForm.CurrentMethodID + "";
            dvppgm.Sort = "application_id, Method_id, pressctlid, start_time ASC";
            }
            if (_app_pressctl != null)
            {
            dvpctl = _app_pressctl.DefaultView;
            dvpctl.RowFilter = "application_id = " + HMIForm.CurrentApplicationID;
            dvpctl.Sort = "application_id, id ASC";
            }
        }

        private void SetupTableDataGrid()
        {
            System.Collections.Generic.List<ColumnStyle> cols = new System.Collections.Generic.List<ColumnStyle>();

			int f = this.HMIForm._lcdScalingFactor;

            System.Collections.Generic.List<string> fields = new System.Collections.Generic.List<string>();
            fields.Add("enable");
			// GetID builds the text of this column, and it also reads enable, the field listed
			// alongside it.
			cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 10), "", "pressctlid", 80 * f, HMIEditType.NotEditable, true, GetID, fields));
            cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 12), "", "mode", 40 * f, HMIEditType.NotEditable, true, GetMode));
			cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 13), "", "hold_time", 40 * f, "F2", HMIEditType.NotEditable, true));
            cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 16), "", "start_time", 70 * f, HMIEditType.NotEditable, true, GetTimes));
            // This column is bound to newsetpoint, but the text that GetDisplaySetpoint returns is
            // computed from setpoint.
            cols.Add(new ColumnStyle(this.HMIForm.HMIText.GetScreenText(this._screenID, 14), "", "newsetpoint", 50 * f, HMIEditType.NotEditable, true, GetDisplaySetpoint));

            this.HMIForm.TableDataGrid.ColumnStyles = cols;
            this.HMIForm.TableDataGrid.DataTable = _pressure_program;
            // Selection handling resumes only after the grid has its columns and its table.
            _ignoreSelectionChange = false;
            this.ShowTable(true);
	    }

        protected override void Release()
        {
            if (_pressure_program != null)
            {
                // The handler comes off before disposal. The bottom list box is then stopped and
                // the key tags cleared before base.Release.
                _pressure_program.ColumnChanged -= new DataColumnChangeEventHandler(this.OnPressure_ColumnChanged);
                this._pressure_program.Dispose();
                this._pressure_program = null;
            }

            if (this._app_pressctl != null)
            {
                this._app_pressctl.Dispose();
                this._app_pressctl = null;
            }

            HMIForm.BottomHorizontalListBox.Stop();

            this.ClearAllFunctionKeyTags();

            base.Release();
        }

        private string GetID(int rowIndex, int colIndex)
        {
            DataRow dr = _pressure_program.DefaultView[rowIndex].Row;
            // Gives name(id), with a * prefix when the step is not enabled. A controller named P1
            // with pressctlid 2 shows "P1(2)" or "*P1(2)"; with no controller row, only "(2)" is
            // shown, without a star.
            string xx = "(" + dr["pressctlid"].ToString() + ")";
            DataRow AppPressCtl = null;

            if (dr != null)
            {
                object[] values2find = {this.HMIForm.CurrentApplicationID, (int)dr["pressctlid"]};
                AppPressCtl = _app_pressctl.Rows.Find(values2find);
            }

            string blank = "*";

            if (!dr.IsNull("enable") && (bool)dr["enable"])
            {
                blank = "";
            }

            if (AppPressCtl != null && !AppPressCtl.IsNull("name"))
            {
                xx = blank + AppPressCtl["name"].ToString() + xx;
            }

            return xx;
        }

        private string GetTimes(int rowIndex, int colIndex)
        {

            DataRow dr = _pressure_program.DefaultView[rowIndex].Row;
       
            string timestr = "";

            // Shows start=>stop with one decimal in invariant culture, such as "0.5=>1.5"; the
            // text is empty if either time is null.
            if (!dr.IsNull("start_time") && !dr.IsNull("stop_time"))
            {
                float f = 0f;
                f = MathEx.RoundToFloat(dr["start_time"]);
                timestr = f.ToString("F1", NumberFormatInfo.InvariantInfo) + "=>" + MathEx.RoundToFloat(dr["stop_time"]).ToString("F1", NumberFormatInfo.InvariantInfo);
            }

            return timestr;
        }

        private string GetMode(int rowIndex, int colIndex)
        {

            DataRow dr = _pressure_program.DefaultView[rowIndex].Row;

            // Null, or any mode other than Hold, Wait and Ramp, shows "Unknown"; the mode texts
            // are borrowed from EventSummaryScreen.
            string modestr = "Unknown";

            if (!dr.IsNull("mode"))
            {
                if ((TempPressMode)dr["mode"] == TempPressMode.Hold)
                {
                    modestr = this.HMIForm.HMIText.GetScreenText(ScreenID.EventSummaryScreen, 9);        //Hold
                }
                else if ((TempPressMode)dr["mode"] == TempPressMode.Wait)
                {
                    modestr = this.HMIForm.HMIText.GetScreenText(ScreenID.EventSummaryScreen, 10);       //Wait
                }
                else if ((TempPressMode)dr["mode"] == TempPressMode.Ramp)
                {
                    modestr = this.HMIForm.HMIText.GetScreenText(ScreenID.EventSummaryScreen, 11);       //Ramp
                }
            }

            return modestr;
        }

        private string GetDisplaySetpoint(int rowIndex, int colIndex)
        {
            string text = "";

            // Falls back to the grid's current row when rowIndex is outside the filtered view.
            DataRow dr = this.HMIForm.TableDataGrid.CurrentDataRow;
            if (_pressure_program != null && rowIndex >= 0 && _pressure_program.DefaultView.Count > rowIndex)
            {
                dr = _pressure_program.DefaultView[rowIndex].Row;
            }
            DataRow AppPressCtl = null;
            PressureUnits displayunits = PressureUnits.PSIG;

            if (dr != null)
            {
                object[] values2find = {this.HMIForm.CurrentApplicationID, (int)dr["pressctlid"]};
                AppPressCtl = _app_pressctl.Rows.Find(values2find);
                if (AppPressCtl != null && !AppPressCtl.IsNull("unitstype"))
                {
                    displayunits = (PressureUnits)AppPressCtl["unitstype"];
                }
            }

            // Empty when there is no setpoint or no controller row. Otherwise the kPa value is
            // converted to the controller's units and shown with three decimals, so 100 kPa in
            // PSIG shows 14.504.
            if (!dr.IsNull("setpoint") && AppPressCtl != null) 
            {
                text = MathEx.RoundToFloat(GetDisplayPressure(float.Parse(dr["setpoint"].ToString()),displayunits)).ToString("F3", NumberFormatInfo.InvariantInfo);
            }

            return text;
        }

  
        /// <summary>
        /// Converts a kPa value to display units by multiplication: 100 kPa gives 14.50383 PSIG, 1
        /// BAR or about 1.0197 KG. KPA, and any unit not listed, returns the value unchanged.
        /// </summary>
        private float GetDisplayPressure(float kpavalue, PressureUnits displayunits)
        {
            float pvalue = kpavalue;
            float PSI_Convert = 0.1450383f;
            float BAR_Convert = 0.01f;
            float KG_Convert = 0.010197162f;

            switch (displayunits)
            {
                case PressureUnits.PSIG:
                    pvalue = kpavalue * PSI_Convert; break;
                case PressureUnits.BAR:
                    pvalue = kpavalue * BAR_Convert; break;
                case PressureUnits.KG:
                    pvalue = kpavalue * KG_Convert; break;
            }

            return pvalue;
        }

        private void PutSetwrite(DataRow row)
        {
            // Copies newpressure as entered, without unit conversion, into setwrite of the step's
            // controller row.
            DataRow AppPressCtl = null ;
            if (row != null)
            {
                object[] values2find = {this.HMIForm.CurrentApplicationID, (int)row["pressctlid"]};
                AppPressCtl = _app_pressctl.Rows.Find(values2find);
            }        
            AppPressCtl["setwrite"] = row["newpressure"].ToString();
        }

        private void PutProgramSetpoint(DataRow row)
        {
            // Inverse of GetDisplayPressure: it divides newsetpoint by the unit factor to get kPa,
            // so 14.50383 PSIG stores 100. Text that fails to parse counts as 0, and a unit
            // outside the four cases leaves val at 0.
            float val = 0f;
            float newpressure = 0f;
            float PSI_Convert = 0.1450383f;
            float BAR_Convert = 0.01f;
            float KG_Convert = 0.010197162f;

            DataRow AppPressCtl = null ;
            if (row != null)
            {
                try
                {
                newpressure = float.Parse(row["newsetpoint"].ToString());
                }
                catch
                {
                }
                object[] values2find = {this.HMIForm.CurrentApplicationID, (int)row["pressctlid"]};
                AppPressCtl = _app_pressctl.Rows.Find(values2find);
            }

            // Defaults to PSIG when there is no controller row or unit, the same default the
            // display path uses.
            PressureUnits displayunits = PressureUnits.PSIG;
            if (AppPressCtl != null && !AppPressCtl.IsNull("unitstype"))
            {
                displayunits = (PressureUnits)AppPressCtl["unitstype"];
            }

            switch (displayunits)
            {
                case PressureUnits.PSIG:
                    val = newpressure / PSI_Convert; break;
                case PressureUnits.BAR:
                    val = newpressure / BAR_Convert; break;
                case PressureUnits.KG:
                    val = newpressure / KG_Convert; break;
                case PressureUnits.KPA:
                    val = newpressure; break;
            }

            // The setpoint is stored as text, and WriteMethod then flags the current method.
            row["setpoint"] = val.ToString();
            WriteMethod();
        }

        private void ShowEnableKey(DataRow row)
        {
            // The F3 label shows common text 245 for an enabled step, and 244 for a disabled step,
            // a null enable or no row; F3 is made visible in every case.
            bool enabled = false;

            if (row != null && !row.IsNull("enable"))
            {
                enabled = (bool)row["enable"];
            }

            if (enabled)
            {
                SetFunctionKeyText(Keys.F3, ScreenID.Common, 245);
            } 
            else
            {
                SetFunctionKeyText(Keys.F3, ScreenID.Common, 244);
            }
            ShowFunctionKey3(true);
        }
    }
}
