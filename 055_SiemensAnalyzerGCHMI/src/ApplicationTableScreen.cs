/*
 * Runs an application list screen over the form's shared application DataTable. The grid switches
 * between a multi-row table view and a single-row detail view. The constructor builds the column
 * layout and subscribes to table and view events. It then positions the grid on the form's current
 * application and replays a selection change, so the current application id, the two horizontal
 * list boxes and the F3 key all follow that row. Later selection changes, inservice column edits
 * and key presses also call ShowInserviceKey, which keeps the F3 label in step with the current
 * application. Release stops the list boxes and removes the handlers the constructor attached.
 */
using Siemens.MelveTra.GC.CustomControl;
using System.Data;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{

    internal class ApplicationTableScreen : TableScreenBase
    {
        /// <summary>
        /// The form's shared application table. Grid cells are read through its DefaultView, and
        /// this screen writes only the inservice and mode columns.
        /// </summary>
        private DataTable _application;


        public ApplicationTableScreen(LocalHMIForm frmHMI) : base(frmHMI)
        {
            // Blocks OnSelectionChanged from updating the form while the grid is built and
            // positioned, so intermediate selection events cannot overwrite the form's current
            // application.
            _ignoreSelectionChange = true;

            _screenID = ScreenID.ApplicationTableSreeen;
            _detailscreenID = ScreenID.ApplicationDetailScreen;

            _application = HMIForm.HMITables.application;
            // Both handlers are removed in Release. Otherwise the shared table would keep calling
            // into a released screen.
            _application.ColumnChanged += OnApplicationColumnChanged;
            _application.DefaultView.ListChanged += DataView_ListChanged;
            // Here the bottom list box is stopped and restarted with StartAll, whereas later
            // selection changes use Start after Clear.
            HMIForm.BottomHorizontalListBox.Stop(); //Stop
            HMIForm.BottomHorizontalListBox.StartAll(); //Start


            SetupTableDataGrid();

            Update();

            // The row is looked up by application id rather than stored index, so the grid lands
            // on the right application whatever the row order.
            HMIForm.TableDataGrid.CurrentTableRowIndex = HMIForm.GetApplicationIndex(HMIForm.CurrentApplicationID);

            // Once suppression is lifted, the selection event is raised by hand for the row just
            // positioned. This sets the current application id, index, list boxes and F3 key
            // through the same path a user selection takes.
            _ignoreSelectionChange = false;
            OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));
        }


        /// <summary>
        /// All top texts are hidden first, so in detail view none stay visible. In table view only
        /// the second top text is shown.
        /// </summary>
        public override void Update()
        {
            ShowAllTexts(false);
            if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                SetTopText2(53);
                ShowTopText2(true);
            }

            base.Update();
        }


        /// <summary>
        /// With an empty table only the base keys, minus F1, remain. Table view adds F7, the F2
        /// toggle labelled by HMIForm.Valves, and the inservice F3. Detail view shows F3 with a
        /// detail-screen label; ProcessKey maps that key to writing the mode column.
        /// </summary>
        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            ShowFunctionKey1(false);

            if (_application.Rows.Count > 0)
            {
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                    ShowFunctionKey7(true);

                    if (HMIForm.Valves)
                        SetFunctionKeyText(Keys.F2, ScreenID.Common, 40); //normal
                    else
                        SetFunctionKeyText(Keys.F2, ScreenID.Common, 39); //expand
                    ShowFunctionKey2(true);

                    ShowInserviceKey();
                }
                else
                {
                    SetFunctionKeyText(Keys.F3, _detailscreenID, 20);
                    ShowFunctionKey3(true);
                }
            }
        }


        /// <summary>
        /// Handles a current-application change made elsewhere. The list boxes are cleared before
        /// the grid moves and restarted after it, so they only show data for the new application.
        /// Invalidate redraws the grid on its new current row.
        /// </summary>
        public override void CurrentApplicationChanged(object sender, System.EventArgs e)
        {

            HMIForm.TopHorizontalListBox.Clear();
            HMIForm.BottomHorizontalListBox.Clear();
            HMIForm.TableDataGrid.CurrentTableRowIndex = HMIForm.GetApplicationIndex(HMIForm.CurrentApplicationID);

            HMIForm.TableDataGrid.Invalidate();
            ShowInserviceKey();

            HMIForm.TopHorizontalListBox.Start();
            HMIForm.BottomHorizontalListBox.Start();
        }


        /// <summary>
        /// Only a selection in table view, on a non-empty table, with an index of 0 or more updates
        /// the form; -1 is ignored. The base handler is called in every case, including while
        /// selection changes are suppressed.
        /// </summary>
        protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            if (!_ignoreSelectionChange)
            {
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && _application.Rows.Count > 0 && e.SelectionIndex > -1)
                {
                    // The selection index is a position in DefaultView, so the id is read from the
                    // view row rather than from Rows[index].
                    HMIForm.CurrentApplicationID = (int)_application.DefaultView[e.SelectionIndex]["application_id"];
                    HMIForm.CurrentApplicationindex = e.SelectionIndex;
                    HMIForm.TopHorizontalListBox.Clear();
                    HMIForm.BottomHorizontalListBox.Clear();
                    ShowInserviceKey();
                    HMIForm.TopHorizontalListBox.Start();
                    HMIForm.BottomHorizontalListBox.Start();
                }
            }
            base.OnSelectionChanged(sender, e);
        }


        /// <summary>
        /// Reacts only to the inservice column, whether DoInservice or other code changed it. The
        /// repaint refreshes the "-" marker that GetApplicationforTableView adds to out-of-service
        /// rows.
        /// </summary>
        private void OnApplicationColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "inservice")
            {
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    ShowInserviceKey();
                HMIForm.TableDataGrid.Invalidate();
            }
        }

        /// <summary>
        /// Keys not consumed here fall through to base.ProcessKey. Keys 1 to 5 are always consumed
        /// but reach the bottom list box only while Valves is on.
        /// </summary>
        public override bool ProcessKey(Keys key)
        {
            bool handled = false;
            int applicationId;

            switch (key)
            {
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                    if (HMIForm.Valves) HMIForm.BottomHorizontalListBox.ProcessKey(key);
                    handled = true;
                    break;

                // Keys 8 and 9 scroll the top list box. The period/Delete and minus/Insert groups
                // scroll the bottom one, covering both main-keyboard and keypad key codes.
                case Keys.D8:
                    HMIForm.TopHorizontalListBox.ScrollLeft();
                    handled = true;
                    break;

                case Keys.D9:
                    HMIForm.TopHorizontalListBox.ScrollRight();
                    handled = true;
                    break;

                case Keys.Delete:
                case Keys.OemPeriod:
                case Keys.Decimal:
                    HMIForm.BottomHorizontalListBox.ScrollLeft();
                    handled = true;
                    break;

                case Keys.Insert:
                case Keys.OemMinus:
                case Keys.Subtract:
                    HMIForm.BottomHorizontalListBox.ScrollRight();
                    handled = true;
                    break;

                // Back is handled only in detail view; in table view it goes to the base class.
                // The application id is captured before the mode switch and Update, so the grid
                // can be put back on the same application.
                case Keys.Back:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
                    {
                        applicationId = HMIForm.CurrentApplicationID;

                        HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.Table;

                        Update();

                        HMIForm.TableDataGrid.CurrentTableRowIndex = HMIForm.GetApplicationIndex(applicationId);
                        handled = true;
                    }
                    break;

                case Keys.F2:
                    // Flips Valves and relabels F2 at once. While Valves is set, keys 1 to 5 are
                    // forwarded to the bottom list box.
                    HMIForm.Valves = !HMIForm.Valves;

                    if (HMIForm.Valves)
                        SetFunctionKeyText(Keys.F2, ScreenID.Common, 40); //normal
                    else
                        SetFunctionKeyText(Keys.F2, ScreenID.Common, 39); //expand

                    handled = true;
                    break;

                // In table view F3 flips inservice on the grid's current row and relabels F3. In
                // detail view it writes 9 to the mode column of the form's current application
                // row.
                case Keys.F3:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        DoInservice();
                        ShowInserviceKey();
                    }

                    else
                        HMIForm.HMITables.CurrentApplicationRow["mode"] = 9;


                    handled = true;
                    break;

            }


            if (!handled)
                handled = base.ProcessKey(key);

            return handled;
        }


        /// <summary>
        /// Builds every column style, then binds the table. Widths scale with _lcdScalingFactor;
        /// with a factor of 2 the name column is 180 wide. Optional columns are added only when the
        /// table has them: enabletrt, master, and either cal_status with val_status or the single
        /// calval_status.
        /// </summary>
        private void SetupTableDataGrid()
        {
            int id = HMIForm.CurrentApplicationID;
            int factor = _frmHMI._lcdScalingFactor;
            // GetClockforTableView reads both clock_time and total_cycle. This list of those two
            // names is passed to the clock column's style.
            var links = new System.Collections.Generic.List<string>();
            links.Add("clock_time");
            links.Add("total_cycle");
            var styles = new System.Collections.Generic.List<ColumnStyle>();


            //Table view columns
            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11),
                "", "application_name", 90 * factor, HMIEditType.NotEditable, true,
                new ColumnStyle.CellTextDelegate(GetApplicationforTableView)));

            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 50),
                "", "mode", 40 * factor, HMIEditType.NotEditable, true,
                new ColumnStyle.CellTextDelegate(GetModeforTableView)));

            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 54),
                "", "curr_stream_id", 120 * factor, HMIEditType.NotEditable, true,
                new ColumnStyle.CellTextDelegate(GetStreamforTableView)));

            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 52),
                "", "clock_time", 60 * factor, HMIEditType.NotEditable, true,
                new ColumnStyle.CellTextDelegate(GetClockforTableView), links));


            //Detail columns
            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 1),
                "application_id", 100 * factor, HMIEditType.NotEditable, true,
                new ColumnStyle.CellTextDelegate(GetApplicationforDetailView)));

            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 2),
                "sne_mode", 75 * factor, HMIEditType.NotEditable, true,
                new ColumnStyle.CellTextDelegate(GetModeforDetailView)));

            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 3),
                "curr_stream_id", 100 * factor, HMIEditType.NotEditable, true,
                new ColumnStyle.CellTextDelegate(GetCurrStreamforDetailView)));

            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 4),
                "next_stream_id", 100 * factor, HMIEditType.NotEditable, true,
                new ColumnStyle.CellTextDelegate(GetNextStreamforDetailView)));

            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 5),
                "injection_lag", 100 * factor, HMIEditType.NotEditable, true));

            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 6),
                "autoclear", 100 * factor, HMIEditType.Boolean, true,
                new ColumnStyle.CellTextDelegate(BooleanCellTextDelegate)));

            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 7),
                "inservice", 100 * factor, HMIEditType.Boolean, true,
                new ColumnStyle.CellTextDelegate(BooleanCellTextDelegate)));

            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 8),
                "enable", 100 * factor, HMIEditType.Boolean, true,
                new ColumnStyle.CellTextDelegate(BooleanCellTextDelegate)));

            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 9),
                "autocal", 100 * factor, HMIEditType.Boolean, true,
                new ColumnStyle.CellTextDelegate(BooleanCellTextDelegate)));

            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 10),
                "sim_clock", 100 * factor, HMIEditType.Boolean, true,
                new ColumnStyle.CellTextDelegate(BooleanCellTextDelegate)));

            if (_application.Columns.Contains("enabletrt"))
                styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 11),
                    "enabletrt", 100 * factor, HMIEditType.Boolean, true,
                    new ColumnStyle.CellTextDelegate(BooleanCellTextDelegate)));

            // When calibration and validation status are separate columns, both get formatted
            // cells. Otherwise calval_status is shown unformatted under the same label.
            if (_application.Columns.Contains("cal_status"))
            {
                styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 12),
                    "cal_status", 100 * factor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetCalStatus)));

                styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 13),
                    "val_status", 100 * factor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetValStatus)));
            }
            else
            {
                styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 12),
                    "calval_status", 100 * factor, HMIEditType.NotEditable, true));
            }

            if (_application.Columns.Contains("master"))
                styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_detailscreenID, 14),
                    "master", 100 * factor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetMaster)));

            // Styles and the row-detail columns are set before the DataTable is assigned.
            _frmHMI.TableDataGrid.ColumnStyles = styles;
            //row detail
            _frmHMI.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * factor, "Value", 200 * factor);
            // set data

            _frmHMI.TableDataGrid.DataTable = _application;
            ShowTable(true);
        }


        private void SelectCurrentApplicationRow()
        {
        }


        /// <summary>
        /// Undoes the constructor: it stops both list boxes, detaches from the shared table and its
        /// view, and shows the form's application button again before the base release.
        /// </summary>
        protected override void Release()
        {
            HMIForm.BottomHorizontalListBox.Stop(); //Stop
            HMIForm.TopHorizontalListBox.Stop(); //Stop
            _application.ColumnChanged -= OnApplicationColumnChanged;
            _application.DefaultView.ListChanged -= DataView_ListChanged;
            HMIForm._appbtn.Visible = true;
            base.Release();
        }



        /// <summary>
        /// Looks up the mode and sne_mode texts at common index 50 plus the code and keeps each
        /// one's first character, as "m(s)". Mode 13 uses index 56 instead of 63. For example, mode
        /// 2 with sne_mode 0 reads texts 52 and 50. A null value or an out-of-range row keeps "???"
        /// and gives "?(?)".
        /// </summary>
        private string GetModeforTableView(int rowIndex, int colIndex)
        {
            string mode1 = "???"; string mode2 = "???";

            // Indexes are positions in DefaultView, while the guard compares against Rows.Count.
            if (rowIndex >= 0 && _application.Rows.Count > rowIndex)
            {
                DataRow dr = _application.DefaultView[rowIndex].Row;
                if (!dr.IsNull("mode"))
                {
                    if ((int)dr["mode"] != 13)
                        mode1 = HMIForm.HMIText.GetScreenText(ScreenID.Common, 50 + (int)dr["mode"]);
                    else
                        mode1 = HMIForm.HMIText.GetScreenText(ScreenID.Common, 56);//Shut Down
                }


                if (!dr.IsNull("sne_mode"))
                {
                    mode2 = HMIForm.HMIText.GetScreenText(ScreenID.Common, 50 + (int)dr["sne_mode"]);
                }

            }

            return mode1.Substring(0, 1) + "(" + mode2.Substring(0, 1) + ")";
        }



        /// <summary>
        /// Uses the same lookup as the table view but keeps the full texts and has no case for mode
        /// 13. The result is "mode text(sne_mode text)".
        /// </summary>
        private string GetModeforDetailView(int rowIndex, int colIndex)
        {
            string mode1 = "???";
            string mode2 = "???";

            if (rowIndex >= 0 && _application.Rows.Count > rowIndex)
            {
                DataRow dr = _application.DefaultView[rowIndex].Row;
                if (!dr.IsNull("mode"))
                {
                    mode1 = HMIForm.HMIText.GetScreenText(ScreenID.Common, 50 + (int)dr["mode"]);
                }

                if (!dr.IsNull("sne_mode"))
                {
                    mode2 = HMIForm.HMIText.GetScreenText(ScreenID.Common, 50 + (int)dr["sne_mode"]);
                }
            }

            return mode1 + "(" + mode2 + ")";
        }


        /// <summary>
        /// Formats current and next stream as "id:name/id:name", with names resolved by application
        /// id and stream id. For example, current 1 and next 2 give "1:name/2:name". A null side
        /// shows "???".
        /// </summary>
        private string GetStreamforTableView(int rowIndex, int colIndex)
        {
            string strm1 = "???"; string strm2 = "???";

            if (rowIndex >= 0 && _application.Rows.Count > rowIndex)
            {
                DataRow dr = _application.DefaultView[rowIndex].Row;
                if (!dr.IsNull("curr_stream_id"))
                {
                    strm1 = dr["curr_stream_id"] + ":" +
                        HMIForm.HMITables.GetStreamName((int)dr["application_id"], (int)dr["curr_stream_id"]);
                }


                if (!dr.IsNull("next_stream_id"))
                {
                    strm2 = dr["next_stream_id"] + ":" +
                        HMIForm.HMITables.GetStreamName((int)dr["application_id"], (int)dr["next_stream_id"]);
                }

            }

            return strm1 + "/" + strm2;
        }


        /// <summary>
        /// Detail-view form of the current stream only, "id:name", or "???" when it is null.
        /// </summary>
        private string GetCurrStreamforDetailView(int rowIndex, int colIndex)
        {
            string strm = "???";

            if (rowIndex >= 0 && _application.Rows.Count > rowIndex)
            {
                DataRow dr = _application.DefaultView[rowIndex].Row;
                if (!dr.IsNull("curr_stream_id"))
                {
                    strm = dr["curr_stream_id"] + ":" +
                        HMIForm.HMITables.GetStreamName((int)dr["application_id"], (int)dr["curr_stream_id"]);
                }
            }

            return strm;
        }

        /// <summary>
        /// Detail-view form of the next stream only, "id:name", or "???" when it is null.
        /// </summary>
        private string GetNextStreamforDetailView(int rowIndex, int colIndex)
        {
            string strm = "???";

            if (rowIndex >= 0 && _application.Rows.Count > rowIndex)
            {
                DataRow dr = _application.DefaultView[rowIndex].Row;
                if (!dr.IsNull("next_stream_id"))
                {
                    strm = dr["next_stream_id"] + ":" +
                        HMIForm.HMITables.GetStreamName((int)dr["application_id"], (int)dr["next_stream_id"]);
                }
            }

            return strm;
        }


        /// <summary>
        /// Shows elapsed clock time against total cycle as "clock &gt; total". Both columns are
        /// cast to double. In seconds format values are rounded. Otherwise they are divided by 60
        /// first, so 125.0 and 600.0 give "2 &gt; 10". If either value is null the cell keeps
        /// "?&gt;?".
        /// </summary>
        private string GetClockforTableView(int rowIndex, int colIndex)
        {
            string time = "?>?";

            if (rowIndex >= 0 && _application.Rows.Count > rowIndex)
            {
                DataRow dr = _application.DefaultView[rowIndex].Row;
                if (!dr.IsNull("total_cycle") && !dr.IsNull("clock_time"))
                {
                    if (HMIForm.CycleDisplayFormat == CycleFormat.Seconds)
                    {
                        int _time1 = (int)System.Math.Round((double)(dr["clock_time"]));
                        time = _time1.ToString() + " > " + ((int)System.Math.Round((double)dr["total_cycle"])).ToString();
                    }
                    else
                    {
                        int _time2 = (int)System.Math.Round((double)(dr["clock_time"]) / 60);
                        time = _time2.ToString() + " > " + ((int)System.Math.Round((double)dr["total_cycle"] / 60)).ToString();
                    }
                }
            }

            return time;
        }

        /// <summary>
        /// Puts "*" before a disabled application and "-" before one not in service, then the id
        /// and name. A disabled, out-of-service id 3 named A gives "*- 3 A". A null name leaves
        /// only the markers.
        /// </summary>
        private string GetApplicationforTableView(int rowIndex, int colIndex)
        {
            string application = "";

            if (rowIndex >= 0 && _application.Rows.Count > rowIndex)
            {
                DataRow dr = _application.DefaultView[rowIndex].Row;

                if (!dr.IsNull("enable") && !(bool)dr["enable"])
                    application = "*";

                if (!dr.IsNull("inservice") && !(bool)dr["inservice"])
                    application += "-";

                if (!dr.IsNull("application_name"))
                    application = application + " " + dr["application_id"] + " " + dr["application_name"];
            }

            return application;
        }

        /// <summary>
        /// Returns "name(id)", or "(id)" when the name is null.
        /// </summary>
        private string GetApplicationforDetailView(int rowIndex, int colIndex)
        {
            string application = "";

            if (rowIndex >= 0 && _application.Rows.Count > rowIndex)
            {
                DataRow dr = _application.DefaultView[rowIndex].Row;

                if (!dr.IsNull("application_name"))
                {
                    application = dr["application_name"].ToString();
                }
                application = application + "(" + dr["application_id"].ToString() + ")";
            }

            return application;
        }


        /// <summary>
        /// Maps the state to text: Unknown, Wait and Accepted use stored screen texts, Fail uses
        /// the enum name, and any other state gives an empty string. The value is unboxed straight
        /// to CalValState.
        /// </summary>
        private string GetCalStatus(int rowIndex, int colIndex)
        {
            string calstatus = "";

            if (rowIndex >= 0 && _application.Rows.Count > rowIndex)
            {
                DataRow dr = _application.DefaultView[rowIndex].Row;
                CalValState state = CalValState.Unknown;
                // Falls back to calval_status. This delegate is registered only when cal_status
                // exists.
                if (_application.Columns.Contains("cal_status"))
                {
                    state = (CalValState)dr["cal_status"];
                }
                else
                {
                    state = (CalValState)dr["calval_status"];
                }

                if (state == CalValState.Unknown)
                {
                    calstatus = HMIForm.HMIText.GetScreenText(ScreenID.Common, 59);
                }
                else if (state == CalValState.Wait)
                {
                    calstatus = HMIForm.HMIText.GetScreenText(ScreenID.CalibrationSequenceScreen, 29);
                }
                else if (state == CalValState.Accepted)
                {
                    calstatus = HMIForm.HMIText.GetScreenText(ScreenID.CalibrationSequenceScreen, 44);
                }
                else if (state == CalValState.Fail)
                {
                    calstatus = state.ToString();
                }
            }

            return calstatus;
        }


        /// <summary>
        /// Same mapping as GetCalStatus, applied to val_status, with calval_status as the fallback.
        /// </summary>
        private string GetValStatus(int rowIndex, int colIndex)
        {
            string valstatus = "";

            if (rowIndex >= 0 && _application.Rows.Count > rowIndex)
            {
                DataRow dr = _application.DefaultView[rowIndex].Row;
                CalValState state = CalValState.Unknown;
                if (_application.Columns.Contains("val_status"))
                {
                    state = (CalValState)dr["val_status"];
                }
                else
                {
                    state = (CalValState)dr["calval_status"];
                }

                if (state == CalValState.Unknown)
                {
                    valstatus = HMIForm.HMIText.GetScreenText(ScreenID.Common, 59);
                }
                else if (state == CalValState.Wait)
                {
                    valstatus = HMIForm.HMIText.GetScreenText(ScreenID.CalibrationSequenceScreen, 29);
                }
                else if (state == CalValState.Accepted)
                {
                    valstatus = HMIForm.HMIText.GetScreenText(ScreenID.CalibrationSequenceScreen, 44);
                }
                else if (state == CalValState.Fail)
                {
                    valstatus = state.ToString();
                }
            }

            return valstatus;
        }

        /// <summary>
        /// Describes the row's master/slave role. A row with rem_anlzref and master gives "remote
        /// master for: ref", which replaces any remote-slave text. A row with master but no
        /// rem_anlzref gives "local master" when master equals its own application id, else "local
        /// slave". The remote-slave text survives only when master is null.
        /// </summary>
        private string GetMaster(int rowIndex, int colIndex)
        {
            string status = "";

            if (rowIndex >= 0 && _application.Rows.Count > rowIndex)
            {
                DataRow dr = _application.DefaultView[rowIndex].Row;

                if (!dr.IsNull("rem_anlzref") && !dr.IsNull("rem_master"))
                {
                    status = "remote slave to: " + dr["rem_anlzref"].ToString() + "/" + dr["rem_master"].ToString();
                }

                if (!dr.IsNull("rem_anlzref") && !dr.IsNull("master"))
                {
                    status = "remote master for: " + dr["rem_anlzref"].ToString();
                }
                else if (!dr.IsNull("master"))
                {
                    // The two values are compared as strings, so the two columns need not share a
                    // data type.
                    if (dr["master"].ToString() == dr["application_id"].ToString())
                    {
                        status = "local master " + status;
                    }
                    else
                    {
                        status = "local slave " + status;
                    }
                }
            }

            return status;
        }



        /// <summary>
        /// Uses the form's current application row, not the grid row. Null inservice counts as not
        /// in service. When there is no current row, F3 is left as it was.
        /// </summary>
        private void ShowInserviceKey()
        {
            DataRow dr = HMIForm.HMITables.CurrentApplicationRow;
            if (dr != null)
            {
                if (!dr.IsNull("inservice") && (bool)dr["inservice"])
                    SetFunctionKeyText(Keys.F3, 56); //non_service
                else
                    SetFunctionKeyText(Keys.F3, 55); //inservice
                ShowFunctionKey3(true);
            }
        }


        /// <summary>
        /// Flips inservice on the grid's current row, treating null as false, so a null becomes
        /// true. The write raises ColumnChanged, which OnApplicationColumnChanged handles.
        /// </summary>
        private void DoInservice()
        {
            DataRow dr = HMIForm.TableDataGrid.CurrentDataRow;
            bool currentInService = false;

            if (!dr.IsNull("inservice"))
                currentInService = (bool)dr["inservice"];

            dr["inservice"] = !currentInService;
        }


    }
}
