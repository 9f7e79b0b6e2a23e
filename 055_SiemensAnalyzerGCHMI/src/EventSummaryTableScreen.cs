/*
 * Builds a read-only list of method timing events from three sources: cycle events, pressure
 * program steps and temperature program steps. The constructor reads all three tables in full and
 * copies every row into one in-memory table with a shared shape: application, method, channel, id,
 * start time, type label and info text. The grid shows only the rows of the form's current
 * application and method, ordered by start time. SetFilter sets that filter and sort on the
 * table's default view during construction and again whenever the current application or method
 * changes. Release drops the source tables and disposes the merged one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.DbAccess;
using System.Windows.Forms;
namespace Siemens.Analyzer.GC.HMI
{
    class EventSummaryTableScreen : TableScreenBase
    {
        #region _data fields
        /// <summary>
        /// Created at field initialisation. The constructor adds its columns and rows, and it is
        /// the only table bound to the grid.
        /// </summary>
        private DataTable _events = new System.Data.DataTable();
        private DataTable _pressure_program;
        private DataTable _temperature_program;
        private DataTable _cycle_event;
        /// <summary>
        /// Refers to the merged table's default view, which holds the filter and sort the grid
        /// displays.
        /// </summary>
        private DataView dvevents;
        #endregion
        public EventSummaryTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.EventSummaryScreen;
            // Makes the method key panel visible while this screen is built.
            HMIForm._pnlMethodKey.Visible = true;
            #region Create Data Table
            string strsql = "select * from cycle_event";
            // All rows of every application and method are read here. Narrowing to the current
            // pair happens later through the view filter.
            _cycle_event = LocalHMIForm._dbConnection.CreateStaticTable(strsql);
            strsql = "select * from temperature_program";
            _temperature_program = LocalHMIForm._dbConnection.CreateStaticTable(strsql);
            strsql = "select * from pressure_program";
            _pressure_program = LocalHMIForm._dbConnection.CreateStaticTable(strsql);

            DataColumn App = new DataColumn("application_id", System.Type.GetType("System.Int32"));
            _events.Columns.Add(App);
            DataColumn Met = new DataColumn("method_id", System.Type.GetType("System.Int32"));
            _events.Columns.Add(Met);
            DataColumn Chn = new DataColumn("channel", System.Type.GetType("System.Int32"));
            _events.Columns.Add(Chn);
            DataColumn Id = new DataColumn("id", System.Type.GetType("System.Int32"));
            _events.Columns.Add(Id);
            DataColumn StartTime = new DataColumn("start_time", System.Type.GetType("System.Single"));
            _events.Columns.Add(StartTime);
            DataColumn eventtype = new DataColumn("eventtype", System.Type.GetType("System.String"));
            _events.Columns.Add(eventtype);
            DataColumn info = new DataColumn("info", System.Type.GetType("System.String"));
            _events.Columns.Add(info);
            foreach (DataRow row in _cycle_event.Rows)
            {
                DataRow newRow = _events.NewRow();
                // Cycle events have no controller channel, so they get -1. Pressure and
                // temperature rows take their controller id instead.
                newRow["channel"] = -1;
                newRow["id"] = (Int32)row["id"];
                newRow["start_time"] = row["start_time"];
                newRow["eventtype"] = _frmHMI.HMIText.GetScreenText(_screenID, 5);
                // If name, type or enable is null, the row is still added, but info,
                // application_id and method_id stay unset. A filter on application_id and
                // method_id then does not select that row.
                if ((!row.IsNull("name")) && (!row.IsNull("type")) && (!row.IsNull("enable")))
                {
                    // The event name is the default info text. The program and valve cases below
                    // may replace it.
                    newRow["info"] =  row["name"].ToString();
                    if ((CycleEventType)row["type"] == CycleEventType.Program)
                    {
                        if ((!row.IsNull("program")) && ((Int32)row["program"] > 0))
                        {
                            // A program event with a program number greater than 0 reads "Run
                            // Program <name>". Otherwise the plain name stays.
                            newRow["info"] = "Run Program " + row["name"].ToString();
                        }
                    }
                    else if ((CycleEventType)row["type"] == CycleEventType.Valve)
                    {
                        if ((!row.IsNull("valveon")) && (!row.IsNull("appdo")))
                        {
                            // Screen text 106 is used only when valveon is true and appdo is
                            // greater than 0. Every other case uses text 107, so valveon true with
                            // appdo 0 gives text 107.
                            if (((bool)row["valveon"]) && ((Int32)row["appdo"] > 0))
                            {
                                newRow["info"] = row["name"].ToString() + ": " + _frmHMI.HMIText.GetScreenText(ScreenID.Common, 106);
                            }
                            else
                            {
                                newRow["info"] = row["name"].ToString() + ": " + _frmHMI.HMIText.GetScreenText(ScreenID.Common, 107);
                            }
                        }
                    }
                    // Disabled events get a "* " prefix on whatever info text was chosen above.
                    if (((bool)row["enable"]) == false)
                    {
                        newRow["info"] = "* " + newRow["info"];
                    }
                    newRow["application_id"] = row["application_id"];
                    newRow["method_id"] = row["method_id"];
                }
                _events.Rows.Add(newRow);
            }
            foreach (DataRow row in _pressure_program.Rows)
            {
                DataRow newRow = _events.NewRow();
                // For pressure steps, channel is the pressure controller id and id is the step id.
                // The type label is screen text 8.
                newRow["channel"] = (Int32)row["pressctlid"];
                newRow["id"] = (Int32)(row["step_id"]);
                newRow["start_time"] = row["start_time"];
                newRow["eventtype"] = _frmHMI.HMIText.GetScreenText(_screenID, 8);
                // "??" remains when mode, enable or setpoint is null, or when the mode is not
                // Hold, Ramp or Wait.
                newRow["info"] = "??";
                newRow["application_id"] = row["application_id"];
                newRow["method_id"] = row["method_id"];
                if ((!row.IsNull("mode")) && (!row.IsNull("enable")) && (!row.IsNull("setpoint")))
                {                    
                    // Hold and Wait show the setpoint, and Ramp shows the ramp rate. The labels
                    // are common text 50, screen text 11 and common text 56. A ramp rate of 5
                    // shows "<text 11>: 5".
                    if ((TempPressMode)row["mode"] == TempPressMode.Hold)
                    {
                        newRow["info"] = _frmHMI.HMIText.GetScreenText(ScreenID.Common, 50) + ": " + row["setpoint"].ToString();
                    }
                    else if ((TempPressMode)row["mode"] == TempPressMode.Ramp)
                    {
                        newRow["info"] = _frmHMI.HMIText.GetScreenText(_screenID, 11) + ": " + row["ramp_rate"].ToString();
                    }
                    else if ((TempPressMode)row["mode"] == TempPressMode.Wait)
                    {
                        newRow["info"] = _frmHMI.HMIText.GetScreenText(ScreenID.Common, 56)+ ": " + row["setpoint"].ToString();
                    }
                }
                _events.Rows.Add(newRow);
            }
            foreach (DataRow row in _temperature_program.Rows)
            {
                DataRow newRow = _events.NewRow();
                // Temperature steps follow the same rules as pressure steps, using the temperature
                // controller id as channel and screen text 7 as the type label.
                newRow["channel"] = (Int32)row["tempctlid"];
                newRow["id"] = (Int32)(row["step_id"]);
                newRow["start_time"] = row["start_time"];
                newRow["eventtype"] = _frmHMI.HMIText.GetScreenText(_screenID, 7);
                newRow["info"] = "??";
                newRow["application_id"] = row["application_id"];
                newRow["method_id"] = row["method_id"];
                if ((!row.IsNull("mode")) && (!row.IsNull("enable")) && (!row.IsNull("setpoint")))
                {
                    if ((TempPressMode)row["mode"] == TempPressMode.Hold)
                    {
                        newRow["info"] = _frmHMI.HMIText.GetScreenText(ScreenID.Common, 50) + ": " + row["setpoint"].ToString();
                    }
                    else if ((TempPressMode)row["mode"] == TempPressMode.Ramp)
                    {
                        newRow["info"] = _frmHMI.HMIText.GetScreenText(_screenID, 11) + ": " + row["ramp_rate"].ToString();
                    }
                    else if ((TempPressMode)row["mode"] == TempPressMode.Wait)
                    {
                        newRow["info"] = _frmHMI.HMIText.GetScreenText(ScreenID.Common, 56) + ": " + row["setpoint"].ToString();
                    }
                }
                _events.Rows.Add(newRow);
            }
            #endregion
            // The LCD scaling factor sets the column widths: 40, 60 and 150 units for start time,
            // type and info.
            int _unitHorizontalPixels = _frmHMI._lcdScalingFactor;
            #region Show Data
            // The filter and sort are set on the default view before the table is bound to the
            // grid.
            SetFilter();
            List<ColumnStyle> styles = new List<ColumnStyle>();
            styles.Add(new ColumnStyle(_frmHMI.HMIText.GetScreenText(this._screenID, 2), "", "start_time", 40 * _unitHorizontalPixels, HMIEditType.NotEditable, true));
            styles.Add(new ColumnStyle(_frmHMI.HMIText.GetScreenText(this._screenID, 3), "", "eventtype", 60 * _unitHorizontalPixels, HMIEditType.NotEditable, true));
            styles.Add(new ColumnStyle(_frmHMI.HMIText.GetScreenText(this._screenID, 4), "", "info", 150 * _unitHorizontalPixels, HMIEditType.NotEditable, true));

            _frmHMI.TableDataGrid.ColumnStyles = styles;
            this._frmHMI.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.Table;
            _frmHMI.TableDataGrid.DataTable = _events;
            ShowTable(true);
            Update();
            #endregion
        }
        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);
            base.Update();
        }
        #region Overrided Methods
        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            ShowFunctionKey1(false);
        }
        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            SetFilter();
        }
        public override void CurrentMethodChanged(object sender, EventArgs e)
        {
            SetFilter();
        }
        private void SetFilter()
        {
            if (_events != null)
            {
                dvevents = _events.DefaultView;
                // The filter is built from the form's current ids. Application 2 and method 1 give
                // "application_id = 2 and method_id = 1".
                dvevents.RowFilter = "application_id = " + HMIForm.CurrentApplicationID + " and method_id = " + HMIForm.CurrentMethodID;
                // Events from all three sources are interleaved by start time, earliest first.
                dvevents.Sort = "start_time ASC";
            }
        }
        protected override void Release()
        {
            if (_pressure_program != null)
            {
                _pressure_program = null;
            }
            if (_temperature_program != null)
            {
                _temperature_program = null;
            }
            if (_cycle_event != null)
            {
                _cycle_event = null;
            }
            // The source table references are dropped and the merged table is disposed and
            // cleared, all before the base cleanup.
            _events.Dispose();
            this._events = null;               
            base.Release();
        }
        #endregion
    }
}
