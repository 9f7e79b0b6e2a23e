/*
 * Loads the schedule rows of one program into the shared table grid and shows computed text for
 * some of their cells. The constructor builds its query from the current application id,
 * HMIForm.ScreenContextId and a program number taken from the first comma-separated part of
 * HMIForm.ScreenContext. It then adds a local description column, binds the grid and calls Update,
 * which puts the second part of the same context string into the header. Cell text for the
 * description, next run time and frequency unit comes from delegates that read the row at the
 * grid's view index. Every key falls through to the base class, and Release detaches the view
 * listener and disposes the schedule table.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// TableScreen to show the schedule entries of the program in HMIForm.ScreenContext
    /// </summary>
    class ProgramScheduleTableScreen : TableScreenBase
    {
        #region Local Attributes
        /// <summary>
        /// Active table of the schedule rows for the program in context, plus a local "description"
        /// column; the grid binds to it and each cell delegate reads it through its DefaultView.
        /// </summary>
        private DataTable _program_schedule;
        /// <summary>
        /// GetName reads only the first row of this table's view.
        /// </summary>
        private DataTable _program; // static table for program name and enable state
        #endregion
        #region Public Interface
        public ProgramScheduleTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.ProgramScheduleScreen;

            // ScreenContext is read as a comma-separated pair: the first part is parsed as the
            // program number, and Update shows the second part in the header. For example,
            // "5,Main" gives programRef 5 and the header text ": Main".
            string[] screenContext = HMIForm.ScreenContext.Split(',');
            int programRef;
            // If the first part is not an integer, TryParse leaves programRef at 0 and the query
            // then selects programref = 0.
            int.TryParse(screenContext[0], out programRef);
            string sqlStatement = "select appcontext, id, programref, sched_num,freq_amt, freq_unit, nextruntime, schedule_day, schedule_time from program_schedule where appcontext = " + HMIForm.CurrentApplicationID + " and id = " + HMIForm.ScreenContextId + " and programref = " + programRef + " order by sched_num";
            _program_schedule = LocalHMIForm._dbConnection.CreateActiveTable(sqlStatement);
            // The query does not fill this column; it gives the grid a column to bind, and
            // GetDescription produces its cell text.
            DataColumn newColumn = new DataColumn("description", Type.GetType("System.String"));
            _program_schedule.Columns.Add(newColumn);

            _program = LocalHMIForm._dbConnection.CreateStaticTable("select * from program where appcontext = " + HMIForm.CurrentApplicationID + " and id = " + HMIForm.ScreenContextId);

            // Hooks the base-class DataView_ListChanged handler to the schedule view. Release
            // detaches it with a new delegate instance, which matches because delegates compare
            // equal by target and method.
            _program_schedule.DefaultView.ListChanged += new ListChangedEventHandler(this.DataView_ListChanged);
            SetupTableDataGrid();
            Update();
        }

        public override void Update()
        {
            ShowAllTexts(false);
            // context[1] requires ScreenContext to contain a comma; with no comma this index
            // throws.
            string[] context = HMIForm.ScreenContext.Split(',');
            SetTopText1(1);
            ShowTopText1(true);
            // The header is screen text 17 followed by ": " and the second context part.
            SetTopText2Combined(17, ": " + context[1]);
            ShowTopText2(true);
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            // F7 gets common text 26 only when rows exist and the grid is in table mode; in
            // row-detail mode the key keeps whatever base.UpdateFunctionKeys set.
            if (_program_schedule != null && _program_schedule.Rows.Count > 0)
            {
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                    ShowFunctionKey7(true);
                }
            }
            // F1 is hidden outside edit mode, after the base has set up its keys.
            if (!HMIForm.TableDataGrid.Editing)
            {
                ShowFunctionKey1(false);
            }
        }

        public override bool ProcessKey(Keys key)
        {
            bool success = false;
            // This switch handles no key, so every key, including the F7 labelled above, goes to
            // base.ProcessKey.
            switch (key)
            {
                default:
                    break;
            }
            if (!success)
            {
                success = base.ProcessKey(key);
            }
            return success;
        }
        #endregion

        #region Local Methods
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> columnList = new List<ColumnStyle>();
            int scaleFactor = HMIForm._lcdScalingFactor;

            // The description column is labelled with screen text 17, takes its cells from
            // GetDescription and is not editable.
            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 17),
                HMIForm.HMIText.GetScreenText(_screenID, 17),
                "description", 100 * scaleFactor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetDescription)));

            // Rendered through GetNextruntime, so this column stays blank for rows without a
            // positive schedule_day.
            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 18),
                HMIForm.HMIText.GetScreenText(_screenID, 18),
                "nextruntime",
                100 * scaleFactor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetNextruntime)));
                       
            columnList.Add(new ColumnStyle("",
                 HMIForm.HMIText.GetScreenText(_screenID, 49),
                 "freq_amt",
                 30 * scaleFactor,
                 HMIEditType.PositiveInteger,
                 true));

            // freq_unit is edited as a list whose choices come from GetUnitList and whose shown
            // text comes from GetUnit; both parse the same screen text 100.
            columnList.Add(new ColumnStyle("",
                 HMIForm.HMIText.GetScreenText(_screenID, 48),
                 "freq_unit", 
                 40 * scaleFactor, 
                 HMIEditType.List, 
                 true, new ColumnStyle.CellTextDelegate(GetUnit), new ColumnStyle.CellListDelegate(GetUnitList)));

            columnList.Add(new ColumnStyle("",
                 HMIForm.HMIText.GetScreenText(_screenID, 47),
                 "schedule_day", 
                 100 * scaleFactor,
                 HMIEditType.PositiveInteger,
                 true));
            
            columnList.Add(new ColumnStyle("",
                 HMIForm.HMIText.GetScreenText(_screenID, 46),
                 "schedule_time", 
                 100 * scaleFactor,
                 HMIEditType.String, 
                 true));

            HMIForm.TableDataGrid.ColumnStyles = columnList;
            // Row-detail view shows two columns labelled Field and Value, with widths scaled like
            // the table columns.
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * scaleFactor, "Value", 120 * scaleFactor);

            HMIForm.TableDataGrid.DataTable = _program_schedule;
            ShowTable(true);
        }

        protected override void Release()
        {
            // The null check lets Release run more than once; a second call skips the table and
            // only calls base.Release.
            if (_program_schedule != null)
            {
                _program_schedule.DefaultView.ListChanged -= new ListChangedEventHandler(this.DataView_ListChanged);
                _program_schedule.Dispose();
                _program_schedule = null;
            }
            base.Release();
        }

        #region TableViewer functions
        private string GetName(int rowIndex, int colIndex)
        {
            // Ignores rowIndex and reads the first program row, building a one-character enable
            // flag followed by the name. For example, enable false with name "P1" gives "*P1",
            // enable true gives " P1", and a null enable counts as disabled.
            DataRow dataRow = _program.DefaultView[0].Row;
            string rowText = "";
            Boolean bEnable = false;

            if (!dataRow.IsNull("enable"))
            {
                bEnable = (Boolean)dataRow["enable"];
            }
            if (bEnable)
            {
                rowText = " ";
            }
            else
            {
                rowText = "*";
            }

            if (!dataRow.IsNull("name"))
            {
                rowText = rowText + dataRow["name"].ToString();
            }

            return rowText;
        }

        private string GetDescription(int rowIndex, int colIndex)
        {
            string description = "";
            // Returns an empty string for a negative index, an index past the view's end, or a
            // table that Release has nulled.
            if (_program_schedule != null && rowIndex >= 0 && _program_schedule.DefaultView.Count > rowIndex)
            {
                DataRow dataRow = _program_schedule.DefaultView[rowIndex].Row;
                // Building the text is left to HMIForm.GetProgramScheduleDescription, which
                // receives the whole row.
                description = HMIForm.GetProgramScheduleDescription(dataRow);

            }
            return description;
        }

        private List<NamedValue> GetUnitList(int rowIndex, int colIndex)
        {
            List<NamedValue> namedValues = new List<NamedValue>();
            // Screen text 100 is a comma-separated list whose entries start with a one-digit unit
            // code. An entry "3 abc" becomes a choice with value 3 and the whole entry as its
            // label. int.Parse throws if an entry does not start with a digit.
            string unitsString = HMIForm.HMIText.GetScreenText(_screenID, 100);
            string[] values = unitsString.Split(',');
            foreach (string item in values)
            {
                namedValues.Add(new NamedValue(item, int.Parse(item.Substring(0, 1))));
            }

            return namedValues;
        }

        private string GetUnit(int rowIndex, int colIndex)
        {
            // "none" is kept for a null or non-positive freq_unit, and also for a code that
            // matches no entry of screen text 100.
            string unit = "none";

            if( _program_schedule != null && rowIndex >= 0 && _program_schedule.DefaultView.Count > rowIndex )
            {
                DataRow dataRow = _program_schedule.DefaultView[rowIndex].Row;
                // The (int) cast requires freq_unit to hold a boxed Int32; any other numeric type
                // throws InvalidCastException.
                if (!dataRow.IsNull("freq_unit") && (int)dataRow["freq_unit"] > 0)
                {

                    string unitsString = HMIForm.HMIText.GetScreenText(_screenID, 100);
                    string[] values = unitsString.Split(',');
                    foreach (string item in values)
                    {
                        // Each entry's first character is compared with the code, and if several
                        // entries share a code the last one wins. The shown text skips the first
                        // two characters, so the entry "3 abc" shows "abc".
                        if ((int)dataRow["freq_unit"] == int.Parse(item.Substring(0, 1)))
                        {
                            unit = item.Substring(2);
                        }
                    }
                }
            }
            return unit;
        }

        private string GetNextruntime(int rowIndex, int colIndex)
        {
            // An out-of-range index or a released table gives a null row and therefore a blank
            // cell.
            DataRow dataRow = (_program_schedule != null && rowIndex >= 0 && _program_schedule.DefaultView.Count > rowIndex) ? _program_schedule.DefaultView[rowIndex].Row : null;
            string time = "";
            if (dataRow != null && !dataRow.IsNull("schedule_day"))
            {
                // schedule_day is parsed from its string form, so any numeric column type works. A
                // day of 0 or less leaves the cell blank, while a day of 2 shows the formatted
                // nextruntime.
                if (int.Parse(dataRow["schedule_day"].ToString()) > 0)
                {
                    // nextruntime must be non-null whenever schedule_day is positive, because
                    // casting DBNull to DateTime throws.
                    time = HMIForm.GetDisplayTime((DateTime)_program_schedule.DefaultView[rowIndex].Row["nextruntime"]);
                }
            }
            return time;
        }
        #endregion
        #endregion
    }

}
