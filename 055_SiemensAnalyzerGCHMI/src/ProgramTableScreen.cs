/*
 * Shows the rows of the program table in the shared table grid, sorted by appcontext, id and
 * instance. From the grid the operator can toggle a program's enable flag, send it a run or cancel
 * request, or open its schedule or parameter screen. The constructor loads the table, adds a
 * description column, builds the column styles and binds the grid. Only after that does it attach
 * the view's change handler and clear _ignoreSelectionChange, then raise one selection event by
 * hand. Function-key captions depend on the view mode, the editing state and the current row's
 * enable and status values. Every cell formatter reads its row through _program.DefaultView by
 * grid row index, so grid row order and view sort order must stay the same.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Program list screen: it registers itself as ScreenID.ProgramTableScreen, but column headers,
    /// status texts and function texts come from the ProgramDetailScreen text set.
    /// </summary>
    internal class ProgramTableScreen : TableScreenBase
    {
        /// <summary>
        /// Live table loaded in the constructor and shared by every formatter and key handler;
        /// Release disposes it and sets it to null.
        /// </summary>
        private DataTable _program;
        /// <summary>
        /// Used only for the description column's header text.
        /// </summary>
        private ScreenID _pgmscreen = ScreenID.ProgramScheduleScreen;
        public ProgramTableScreen(Siemens.Analyzer.GC.HMI.LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Selection events are ignored while the grid is rebuilt; the flag is cleared again
            // just before the explicit OnSelectionChanged call at the end of the constructor.
            _ignoreSelectionChange = true;

            _screenID = ScreenID.ProgramTableScreen;
            _detailscreenID = ScreenID.ProgramDetailScreen;

            _program = LocalHMIForm._dbConnection.CreateActiveTable(
           LocalHMIForm._dbConnection.GetSelectAllSqlStatement("program")); 
            
            // Adding "description" column for Demo purpose.
            DataColumn dc = new DataColumn("description",
                System.Type.GetType("System.String"));
            // No shown code stores values in this column; the grid takes its cell text from the
            // GetDescription callback.
            _program.Columns.Add(dc);
             
            // This sort also fixes the key order for DefaultView.Find in SetupTableDataGrid, so
            // the find key must list appcontext, id and instance in that order.
            _program.DefaultView.Sort = "appcontext, id, instance";

 

            // The grid must be bound and sorted before Update sets texts and function keys that
            // read the current row.
            SetupTableDataGrid();
            Update();
            // The handler is attached only after binding, so loading and sorting the table do not
            // invoke it.
            _program.DefaultView.ListChanged += new ListChangedEventHandler
                (DataView_ListChanged);

            _ignoreSelectionChange = false;

            // One selection event is raised for the row that is current after setup, so
            // selection-dependent handling also runs for the initial row.
            OnSelectionChanged(HMIForm.TableDataGrid,
                new Siemens.Analyzer.GC.HMI.HMIDataGrid.SelectionChangedEventArgs(
                     HMIForm.TableDataGrid.CurrentTableRowIndex));

        }

        /// <summary>
        /// Hides every text line, then shows top text 1 with text number 1 before the base refresh.
        /// </summary>
        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);
            base.Update();
        }

            /// <summary>
            /// Nothing beyond the base keys is set up when the table is missing or empty. In table
            /// mode without editing, F5 and F7 are offered and F1 is hidden. In row-detail mode, F5
            /// appears only when detail row 7 or 8 is selected and the row has a non-empty iargs or
            /// rargs. ShowSpecialKeys then adds F3 and F4, but only in table mode.
            /// </summary>
            protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();

            if (_program != null && _program.Rows.Count > 0)
            {
                if (HMIForm.TableDataGrid.ViewMode ==
                    HMIDataGrid.DataViewMode.Table &&
                    !HMIForm.TableDataGrid.Editing)
                {
                    SetFunctionKeyText(Keys.F5, 34);
                    SetFunctionKeyText(Keys.F7, 33);
                    ShowFunctionKey7(true);
                    ShowFunctionKey5(true);

                    ShowFunctionKey1(false);
                }
                else if (HMIForm.TableDataGrid.ViewMode ==
                    HMIDataGrid.DataViewMode.CurrentRowDetails &&
                    !HMIForm.TableDataGrid.Editing)
                {
                    ShowFunctionKey1(false);
                    if (HMIForm.TableDataGrid.CurrentRowIndex == 7 || HMIForm.TableDataGrid.CurrentRowIndex==8)
                    {
                        if (HMIForm.TableDataGrid.CurrentDataRow["iargs"].ToString().Length > 0 ||
                            HMIForm.TableDataGrid.CurrentDataRow["rargs"].ToString().Length > 0)
                        {
                            SetFunctionKeyText(Keys.F5, _detailscreenID, 25);
                            ShowFunctionKey5(true);
                            ShowFunctionKey1(false);
                        }
                    }
                }
                ShowSpecialKeys(HMIForm.TableDataGrid.CurrentRowIndex);
            }
        }

        /// <summary>
        /// Only delegates to the base; the override adds no behaviour of its own.
        /// </summary>
        protected override void OnSelectionChanged(object sender,
         HMIDataGrid.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(sender, e);
        }

        /// <summary>
        /// Keys this screen does not mark as handled, including F4 and F5 while editing, go to the
        /// base ProcessKey.
        /// </summary>
        public override bool ProcessKey(Keys key)
        {
            bool bHandled = false;
            DataRow dr;
            DataRow dr1;
            switch (key)
            {
                // F3 is handled in every view, even while editing. F4 and F5 are ignored while
                // editing. F3 and F4 change nothing without a current row.
                case Keys.F3:
                    if (HMIForm.TableDataGrid.CurrentDataRow != null)
                        DoEnableProgram();
                    UpdateFunctionKeys();
                    bHandled = true;
                    break;
                case Keys.F4:
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        if (HMIForm.TableDataGrid.CurrentDataRow != null)
                            DoRunCancelProgram();
                        UpdateFunctionKeys();
                        bHandled = true;
                    }
                    break;
                  
                case Keys.F5:
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        if (HMIForm.TableDataGrid.ViewMode ==
                            HMIDataGrid.DataViewMode.Table)
                        {
                            // Program schedule screen processing
                            dr = HMIForm.TableDataGrid.CurrentDataRow;
                            if (dr != null)
                            {
                                // The three context values are read by the schedule screen. For
                                // example, instance 2 with name ABC gives the context string
                                // "2,ABC".
                                HMIForm.CurrentApplicationID = (int)dr["appcontext"];
                                HMIForm.ScreenContextId = (int)dr["id"];
                                HMIForm.ScreenContext = dr["instance"].ToString() + "," +
                                    dr["name"].ToString();

                                HMIForm.ChangeUIState(UIState.ProgramSchedule);
                            }
                        }
                        else
                        {
                            // Parameters screen processing
                            HMIForm.ScreenContext = "";
                            dr1 = HMIForm.TableDataGrid.CurrentDataRow;
                            if (dr1 != null)
                            {
                                HMIForm.CurrentApplicationID = (int)dr1["appcontext"];
                                HMIForm.ScreenContextId = (int)dr1["id"];
                                // The joined text always contains the comma, so whenever a current
                                // row exists the following check passes, even if iargs and rargs
                                // are both empty.
                                HMIForm.ScreenContext = dr1["iargs"].ToString() + "," +
                                    dr1["rargs"].ToString();
                                if (HMIForm.ScreenContext != "")
                                {
                                    HMIForm.ChangeUIState(UIState.Parameters);
                                }
                            }
                        }
                        // F5 is consumed whenever the grid is not editing, even when no row is
                        // selected and nothing changes.
                        bHandled = true;
                    }
                    break;
            }

            if (!bHandled)
                bHandled = base.ProcessKey(key);

            return bHandled;
        }

        /// <summary>
        /// Builds the column styles in display order and binds _program to the grid. Widths are
        /// multiples of the LCD scaling factor: with a factor of 2, the appcontext column is 40
        /// wide. Columns with a formatter callback show its text instead of the raw value, and list
        /// columns also get a callback that supplies the selectable values. If a screen context is
        /// pending, it then tries to reselect the row it names.
        /// </summary>
        private void SetupTableDataGrid()
        {
            // set up columns
            List<ColumnStyle> colStyle = new List<ColumnStyle>();

            int nSF = HMIForm._lcdScalingFactor;
            colStyle.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(_detailscreenID, 12),
                HMIForm.HMIText.GetScreenText(_detailscreenID, 12), "appcontext",
                20 * nSF,
                HMIEditType.NotEditable, true));

            colStyle.Add(new ColumnStyle("#",
                HMIForm.HMIText.GetScreenText(_detailscreenID, 11), "id",
                25 * nSF,
                HMIEditType.NotEditable, true));

            colStyle.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(_detailscreenID, 14),
                HMIForm.HMIText.GetScreenText(_detailscreenID, 14), "streamcontext",
                30 * nSF, HMIEditType.NotEditable, true));

            colStyle.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_detailscreenID, 13), "instance",
                40 * nSF, HMIEditType.NotEditable, true));

            List<string> detail = new List<string>();
            detail.Add("enable");
            // The extra list ties the enable field to the name column, whose text GetName builds
            // from the enable flag.
            colStyle.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(_detailscreenID, 15),
                HMIForm.HMIText.GetScreenText(_detailscreenID, 15),
                "name",
                80 * nSF, HMIEditType.NotEditable, true, GetName,
                detail));

            colStyle.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_detailscreenID, 24), "enable",
                100 * nSF, HMIEditType.Boolean, true));

            colStyle.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(
                _detailscreenID, 16),
                HMIForm.HMIText.GetScreenText(
                _detailscreenID, 16),
                "status",
                25 * nSF, HMIEditType.NotEditable, true,
                GetStatus));



            colStyle.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(_pgmscreen, 17), "",
                "description",
                60 * nSF,
                HMIEditType.NotEditable, true, GetDescription));

            colStyle.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_detailscreenID, 17), "iargs",
                60 * nSF,
                HMIEditType.NotEditable, true));

            colStyle.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_detailscreenID, 18), "rargs",
                40 * nSF,
                HMIEditType.NotEditable, true));

            colStyle.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_detailscreenID, 19), "runstream",
                60 * nSF,
                HMIEditType.String, true));

      
            colStyle.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_detailscreenID, 20), "max_exec_time",
                40 * nSF,
                HMIEditType.NotEditable, true));


            colStyle.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_detailscreenID, 21), "pgmfunction",
                100 * nSF,
                HMIEditType.List, true, GetPgmfunction, GetPgmfunctionList));

            // Optional columns are added only when the loaded table has them, so the same screen
            // works with or without dbfunction and timestamp.
            if (_program.Columns.Contains("dbfunction"))
            {
                colStyle.Add(new ColumnStyle("",
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 26), "dbfunction",
                    50 * nSF,
                    HMIEditType.List, true, GetDbfunction, GetDbfunctionList));
            }
            if (_program.Columns.Contains("timestamp"))
            {
                colStyle.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(ScreenID.Common, 87),
                HMIForm.HMIText.GetScreenText(ScreenID.Common, 87), "timestamp",
                60 * nSF,
                HMIEditType.NotEditable, true, GetTime));

            }

            colStyle.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_detailscreenID, 22), "debug_option",
                50 * nSF,
                HMIEditType.List, true, GetDebug,GetDebugList));

            colStyle.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_detailscreenID, 23), "overrun_option",
                50 * nSF,
                HMIEditType.PositiveInteger, true));

            HMIForm.TableDataGrid.ColumnStyles = colStyle;
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 
                100 * nSF, "Value", 120 * nSF);

            HMIForm.TableDataGrid.DataTable = _program;
            if (HMIForm.ScreenContextId > 0 && HMIForm.ScreenContext != string.Empty)
            {
                // The key follows the view sort order, with the instance fixed at 1. Find returns
                // -1 when nothing matches, and the current row is then left unchanged.
                object[] key = new object[] 
                    { HMIForm.CurrentApplicationID, HMIForm.ScreenContextId, 1 };
                int pos = _program.DefaultView.Find(key); 

                DataRow row = pos >= 0 ? _program.DefaultView[pos].Row : null;
                if (row != null)
                {
                    HMIForm.TableDataGrid.SetCurrentDataRow(row, true);
                }

                // Contexts are cleared whether or not the row was found, so reselection happens
                // only once after returning from another screen.
                HMIForm.ClearContexts(true, true, true, true,
                    true, true, true);
            }
            ShowTable(true);
        }

        /// <summary>
        /// Removing the handler through a new delegate instance works because delegate equality
        /// compares target and method. The table is disposed before the base release runs.
        /// </summary>
        protected override void Release()
        {
            _program.DefaultView.ListChanged -= new ListChangedEventHandler(DataView_ListChanged);
            if (_program != null)
            {
                _program.Dispose();
                _program = null;
            }
            base.Release();
        }

        /// <summary>
        /// Runs only in table mode with a valid row index. A null status counts as Success and a
        /// null enable as false. F3 shows caption 245 when the program is enabled and 244
        /// otherwise; F4 shows 32 when it is Running and 35 otherwise. For example, enable null
        /// with status Running gives F3 caption 244 and F4 caption 32.
        /// </summary>
        private void ShowSpecialKeys(int rowIndex)
        {
            if (rowIndex > -1 &&
                HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                DataRow r = _program.DefaultView[rowIndex].Row;

                ProgramStatus status = ProgramStatus.Success;
                bool bEnable = false;
                if (!r.IsNull("Status"))
                {
                    status = (ProgramStatus)r["status"];
                       
                }
                if (!r.IsNull("enable"))
                {
                    bEnable = (bool)r["enable"];
                }

                if (bEnable)
                {
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, 245);

                }
                else
                {
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, 244);
                }

                ShowFunctionKey3(true);

                if (status == ProgramStatus.Running)
                {
                    SetFunctionKeyText(Keys.F4, 32);
                }
                else                
                {
                    SetFunctionKeyText(Keys.F4, 35);

                }
                ShowFunctionKey4(true);
            }
        }

        /// <summary>
        /// Prefixes the name with a space when enabled and with an asterisk when disabled or null.
        /// For example, enable false with name P1 gives "*P1"; a null name leaves just the prefix.
        /// </summary>
        private string GetName(int rowIndex, int colIndex)
        {
            DataRow r = _program.DefaultView[rowIndex].Row;
            string name = "";
            bool bEnable = false;
            if (!r.IsNull("enable"))
            {
                bEnable = (bool)r["enable"];
            }
            if (bEnable)
            {
                name = " ";
            }
            else
            {
                name = "*";
            }
            if (!r.IsNull("name"))
            {
                name += r["name"].ToString();
            }
            return name;
        }

        /// <summary>
        /// Returns "?" for a null timestamp; otherwise the value goes through
        /// HMIForm.GetDisplayTime.
        /// </summary>
        private string GetTime(int rowIndex, int colIndex)
        {
            DataRow r = _program.DefaultView[rowIndex].Row;
            if (!r.IsNull("timestamp"))
            {
                return HMIForm.GetDisplayTime((DateTime)r["timestamp"]);
            }
            return "?";
        }

        /// <summary>
        /// A null runstream gives an empty string.
        /// </summary>
        private string GetRunstream(int rowIndex, int colIndex)
        {
            DataRow r = _program.DefaultView[rowIndex].Row;
            string runstream = "";
            if (!r.IsNull("runstream"))
            {
                runstream = r["runstream"].ToString();
            }
            return runstream;
        }

        /// <summary>
        /// The status value is offset by 200 to pick a detail-screen text; status 2 reads text 202.
        /// A null status gives an empty string.
        /// </summary>
        private string GetStatus(int rowIndex, int colIndex)
        {
            DataRow r = _program.DefaultView[rowIndex].Row;
            string status = "";
            if (!r.IsNull("status"))
            {
                status = HMIForm.HMIText.GetScreenText(
                    _detailscreenID, 200 + (int)r["status"]);
            }
            return status;
        }

        /// <summary>
        /// Values below 3, and 99, map to detail texts at 300 plus the value, so 1 reads text 301
        /// and 99 reads text 399. The value 98 gives the literal "Startup". Any other value gives
        /// common text 58 followed by the value minus 100, so 105 shows that text plus " 5".
        /// </summary>
        private string GetPgmfunction(int rowIndex, int colIndex)
        {
            DataRow r = _program.DefaultView[rowIndex].Row;
            string name = "";
            if (!r.IsNull("pgmfunction"))
            {
                if ((int)r["pgmfunction"] == 99 ||
                    (int)r["pgmfunction"] < 3)
                {
                    name = HMIForm.HMIText.GetScreenText(
                        _detailscreenID, 300 + (int)r["pgmfunction"]);
                }
                else if ((int)r["pgmfunction"] == 98) // startup program
                {
                    name = "Startup";
                }
                else
                {
                    name = HMIForm.HMIText.GetCommonText(58) + " " +
                        ((int)r["pgmfunction"] - 100).ToString();
                }
            }
            return name;
        }

        /// <summary>
        /// Offers only the values 1, 2, 99 and 98, each labelled with its number and the same text
        /// GetPgmfunction shows for it.
        /// </summary>
        private List<NamedValue> GetPgmfunctionList(int rowIndex, int colIndex)
        {
            return new List<NamedValue> { 
                new NamedValue("1 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 301), 1),
                new NamedValue("2 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 302), 2),
                new NamedValue("99 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 399), 99),
                new NamedValue("98 Startup", 98)};
        }

        /// <summary>
        /// Fixed choices labelled only by their number; GetDebug shows the stored value as plain
        /// text.
        /// </summary>
        private List<NamedValue> GetDebugList(int rowIndex, int colIndex)
        {

            return new List<NamedValue> { 
                new NamedValue("0 ", 0),
                new NamedValue("1 ", 1),
                new NamedValue("8 ", 8),
                new NamedValue("16 ", 16),
                new NamedValue("-1 ", -1)};

        }

        private string GetDebug(int rowIndex, int colIndex)
        {
            DataRow r = _program.DefaultView[rowIndex].Row;
            string name = "";
            if (!r.IsNull("debug_option"))
            {
                name = r["debug_option"].ToString();
            }
            return name;
        }
        /// <summary>
        /// The value is offset by 100 to pick a detail text; 3 reads text 103, the same text
        /// GetDbfunctionList uses for that choice.
        /// </summary>
        private string GetDbfunction(int rowIndex, int colIndex)
        {
            DataRow r = _program.DefaultView[rowIndex].Row;
            string name = "";
            if (!r.IsNull("dbfunction"))
            {
                name = HMIForm.HMIText.GetScreenText(
                    _detailscreenID, (int)r["dbfunction"] + 100);
            }
            return name;
        }

        /// <summary>
        /// Offers 1 to 9, 12 to 18, and 32; each label is the number plus detail text at value plus
        /// 100.
        /// </summary>
        private List<NamedValue> GetDbfunctionList(int rowIndex, int colIndex)
        {
            return new List<NamedValue> { 
                new NamedValue("1 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 101), 1),
                new NamedValue("2 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 102), 2),
                new NamedValue("3 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 103), 3),
                new NamedValue("4 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 104), 4),
                new NamedValue("5 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 105), 5),
                new NamedValue("6 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 106), 6),
                new NamedValue("7 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 107), 7),
                new NamedValue("8 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 108), 8),
                new NamedValue("9 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 109), 9),
                new NamedValue("12 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 112), 12),
                new NamedValue("13 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 113), 13),
                new NamedValue("14 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 114), 14),
                new NamedValue("15 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 115), 15),
                new NamedValue("16 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 116), 16),
                new NamedValue("17 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 117), 17),
                new NamedValue("18 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 118), 18),
                new NamedValue("32 "+
                    HMIForm.HMIText.GetScreenText(_detailscreenID, 132), 32)};
        }
 
        /// <summary>
        /// Queries program_schedule every time it is called, filtered by the row's appcontext and
        /// id and ordered by programref and sched_num. The first schedule row's description becomes
        /// the result, and each further row adds a "+" in front. For example, three schedule rows
        /// give "++" followed by the first description. With no schedule rows the result is "none".
        /// </summary>
        private string GetDescription(int rowIndex, int colIndex)
        {
            string name = "none";
            DataRow r = _program.DefaultView[rowIndex].Row;
            if (_program != null &&
                    rowIndex >= 0 &&
                    _program.Rows.Count > rowIndex)
            {
                string cmd = @"select * from program_schedule" +
                    " where appcontext = " + r["appcontext"].ToString() +
                    " and id =" + r["id"].ToString() + " order by programref,sched_num";

                DataTable dt = 
                    LocalHMIForm._dbConnection.CreateStaticTable(cmd);
 
                foreach (DataRow row in dt.Rows)
                {
                    if (name == "none")
                    {
                        name = HMIForm.GetProgramScheduleDescription(row);
                    }
                    else
                    {
                        name = "+" +  name;
                    }

                }
            }
            return name;
        }

        /// <summary>
        /// Flips the enable value of the current grid row; a null value counts as false, so it
        /// becomes true.
        /// </summary>
        private void DoEnableProgram()
        {
            DataRow r = HMIForm.TableDataGrid.CurrentDataRow;
            bool bEnable = false;
            if (!r.IsNull("enable"))
            {
                bEnable = (bool)r["enable"];
            }
            r["enable"] = !bEnable;
        }

        /// <summary>
        /// Sends cancel when the status is Running and runforce for any other status, addressed by
        /// appcontext, id and instance. A null status sends nothing.
        /// </summary>
        private void DoRunCancelProgram()
        {
            DataRow r = HMIForm.TableDataGrid.CurrentDataRow;
            string cmd = "";
            if (!r.IsNull("status"))
            {
                if ((ProgramStatus)r["status"] == ProgramStatus.Running)
                {
                    cmd =
                        "send 'cancel' to program " +
                        "where appcontext = " + r["appcontext"].ToString() +
                        " and id = " + r["id"].ToString() +
                        " and instance = " + r["instance"].ToString();
                }
                else
                {
                    cmd =
                    "send 'runforce' to program " +
                    "where appcontext = " + r["appcontext"].ToString() +
                    " and id = " + r["id"].ToString() +
                    " and instance = " + r["instance"].ToString();
                }
                HMIForm.ExecuteSQL(cmd);
               }
        }
    }
}
