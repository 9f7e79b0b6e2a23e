/*
 * Shows the entries of one stream sequence of the current analyzer application in a grid, and
 * turns function keys into database updates and "send" commands for that sequence. Two tables come
 * from the database connection: sequence rows (name and type) and sequence_entry rows, whose
 * DefaultView is filtered to the current application and sequence. CurrentSequence is the shared
 * state. Changing it, or a change of application, runs ShowSequence, which refilters the view,
 * re-reads the sequence type and rewrites the header and key labels. The grid's cell delegates and
 * key handlers all index that filtered view, so its filter must be set before the grid reads rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Siemens.Analyzer.GC.HMI
{
    class StreamSequenceTableScreen : TableScreenBase
    {
        /// <summary>
        /// Id of the sequence being shown, starting at 0 until SetCurrent or the F1 key assigns
        /// one; write it through CurrentSequence so the view is refreshed.
        /// </summary>
        int _currentSequence;
        /// <summary>
        /// One row per sequence. Rows.Find with two values relies on a two-column primary key,
        /// matched as application_id then id.
        /// </summary>
        DataTable _sequence;
        /// <summary>
        /// Entries of every sequence. Only its DefaultView, filtered by ShowSequence, is shown, and
        /// grid row indexes are positions in that view.
        /// </summary>
        DataTable _sequence_entry;
        /// <summary>
        /// Type of the last sequence row ShowSequence found. If no row is found it keeps its old
        /// value, Normal at the start. It decides which of F4, F5 and F6 appear.
        /// </summary>
        SequenceType _currSequenceType = SequenceType.Normal;
        public StreamSequenceTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Held true while the tables, filter and grid are built, and cleared just before the
            // selection handler is called once by hand for the grid's current row.
            _ignoreSelectionChange = true;
            _screenID = ScreenID.StreamSequenceTableScreen;
            string sql = "select application_id, id, name, type from sequence order by application_id,id";
            _sequence = LocalHMIForm._dbConnection.CreateActiveTable(sql);
            sql = "select application_id, curr_cal, enable, id, interrupt, method_id, run_type, screenstatus,  smapp, smmethod, smstream,sqid, state, stream_app, stream_id, stream_state from sequence_entry order by application_id, id, sqid";
            _sequence_entry = LocalHMIForm._dbConnection.CreateActiveTable(sql);
            _sequence_entry.ColumnChanged += OnSequenceEntryColumnChanged;
            // The application table is shared by the form and outlives this screen, so Release
            // must remove this handler again.
            HMIForm.HMITables.application.ColumnChanged += OnApplicationColumnChanged;
            _sequence_entry.DefaultView.ListChanged += DataView_ListChanged;
            // SetCurrent must run before ShowSequence, because the filter and header are built
            // from CurrentSequence.
            SetCurrent();
            ShowSequence();
            // The grid is bound after the view is already filtered, so its first row index 0 is an
            // entry of the shown sequence.
            SetupTableDataGrid();
            Update();
            _ignoreSelectionChange = false;
            OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));
        }

        public override void Update()
        {
            // Hides all texts, and ShowSequence then shows top text 1 again when the sequence row
            // is found.
            ShowAllTexts(false);
            ShowSequence();
            base.Update();

        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            // With no sequences, or outside table view, only the base keys and, in detail view,
            // the hiding of F1 apply.
            if (_sequence != null && _sequence.Rows.Count > 0)
            {
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    SetFunctionKeyText(Keys.F1, 11);
                    ShowFunctionKey1(true);
                    if (_sequence_entry.DefaultView.Count > 0)
                    {
                        // if sequence isnt active give option to make is
                        if (HMIForm.HMITables.CurrentApplicationRow.IsNull("active_sequence") ||
                            _currSequenceType != SequenceType.Calibrate && 
                            _currSequenceType != SequenceType.Validate && 
                                CurrentSequence != int.Parse(HMIForm.HMITables.CurrentApplicationRow["active_sequence"].ToString()))
                        {
                            SetFunctionKeyText(Keys.F5, 14);
                            ShowFunctionKey5(true);
                        }
                        if (_currSequenceType == SequenceType.Calibrate)
                        {
                            SetFunctionKeyText(Keys.F6, 32);
                            ShowFunctionKey6(true);
                        }
                        if (_currSequenceType == SequenceType.Validate)
                        {
                            SetFunctionKeyText(Keys.F6, 34);
                            ShowFunctionKey6(true);
                        }
                        // F2 reads Enable or Disable from the selected entry's enable flag.
                        ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                        SetFunctionKeyText(Keys.F3, 15);
                        ShowFunctionKey3(true);
                        if (_sequence_entry.DefaultView.Count > 0)
                            ShowAlwaysResumeKey(HMIForm.TableDataGrid.CurrentTableRowIndex);
                        
                        SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                        ShowFunctionKey7(true);
                        // Supervisors keep F1 and F2 and everything set above. Lower levels keep
                        // F1 and F2 but lose F3 to F8, so they can browse sequences and toggle
                        // entries only.
                        if (HMIForm.ScreenAccessLevel > HMIAccessLevel.Operate) // supervisor accessible
                        {
                            ShowFunctionKey1(true);
                            ShowFunctionKey2(true);
                        }
                        else // operator and cscientist
                        {
                            ShowFunctionKey3(false);
                            ShowFunctionKey4(false);
                            ShowFunctionKey5(false);
                            ShowFunctionKey6(false);
                            ShowFunctionKey7(false);
                            ShowFunctionKey8(false);
                        }
                    }
                }
                else
                {
                    ShowFunctionKey1(false);
                }
            }
        }
        public override void CurrentApplicationChanged(Object sender, EventArgs e)
        {
            // SetCurrent may leave CurrentSequence unchanged, and then its setter does not
            // refresh; the explicit ShowSequence refilters for the new application id.
            SetCurrent();
            ShowSequence();
        }
        public void OnSequenceEntryColumnChanged(Object sender, DataColumnChangeEventArgs e)
        {
            // Any column change refreshes the keys, for example the F2 label after enable is
            // toggled.
            UpdateFunctionKeys();
            // Only these two columns trigger a repaint, as they feed the "*" mark and the status
            // cell.
            if (e.Column.ColumnName == "enable" || e.Column.ColumnName == "screenstatus")
                HMIForm.TableDataGrid.Invalidate();
        }
        void OnApplicationColumnChanged(Object sender, DataColumnChangeEventArgs e)
        {
            // Both columns only trigger a redraw of the header and keys; CurrentSequence itself is
            // not changed here.
            if (e.Column.ColumnName == "curr_seq")
                ShowSequence();
            if (e.Column.ColumnName == "active_sequence")
                ShowSequence();
        }

        protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(sender, e);
        }

        public override bool ProcessKey(Keys key)
        {
            // Every screen key acts only in table view; in detail view, and for keys not listed,
            // handling passes to the base class.
            bool returnValue = false;
            switch (key)
            {
                case Keys.F1:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        DoNextSequence();
                        returnValue = true;
                    }
                    break;
                case Keys.F2:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        DoEnableStream();
                        UpdateFunctionKeys();
                        returnValue = true;
                    }
                    break;
                case Keys.F3:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        DoStreamStep();
                        returnValue = true;
                    }
                    break;
                case Keys.F4:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        DoAlways();
                        UpdateFunctionKeys();
                        returnValue = true;
                    }
                    break;
                case Keys.F5:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        DoSetActive();
                        returnValue = true;
                    }
                    break;
                case Keys.F6:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        // Any sequence type other than Calibrate leads to the validation sequences
                        // state, though F6 is only labelled for Calibrate and Validate.
                        if ( _currSequenceType == SequenceType.Calibrate)
                            HMIForm.ChangeUIState(UIState.CalibrationSequences);
                        else
                            HMIForm.ChangeUIState(UIState.ValidationSequences);
                        returnValue = true;
                    }
                    break;
                case Keys.F7:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        // Opens the details of the selected entry at its first field; the
                        // following UpdateFunctionKeys then hides F1, since the grid is no longer
                        // in table view.
                        HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.CurrentRowDetails;
                        HMIForm.TableDataGrid.CurrentDetailRowIndex = 0;
                        UpdateFunctionKeys();
                        returnValue = true;
                    }
                    break;
            }
            if (!returnValue)
                returnValue = base.ProcessKey(key);
            return returnValue;
        }
        public int CurrentSequence
        {
            get
            {
                return _currentSequence;
            }
            set
            {
                // Setting the same value does nothing, so callers that need a refresh without an
                // id change call ShowSequence themselves.
                if (value != _currentSequence)
                {
                    _currentSequence = value;
                    ShowSequence();
                }
            }
        }
        /// <summary>
        /// Builds twelve column styles, binds the grid to the entry table and shows the table view.
        /// </summary>
        void SetupTableDataGrid()
        {
            List<ColumnStyle> _columnStyles = new List<ColumnStyle>();
            // Widths are fixed pixel counts times this factor; a factor of 2 makes the stream
            // column 280 wide.
            int _scalingFactor = HMIForm._lcdScalingFactor;
            
            ColumnStyle.CellTextDelegate d1 = GetEnableforTableView;
            List<string> colnames = new List<string>();
            colnames.Add("screenstatus");
            colnames.Add("stream_state");
            // These three column names go with the status column, whose text GetStatusforTableView
            // derives from enable, screenstatus and stream_state.
            colnames.Add("state");
            _columnStyles.Add(new ColumnStyle
                (" ", HMIForm.HMIText.GetScreenText(_screenID, 43), "enable", 5 * _scalingFactor,
                HMIEditType.NotEditable, true, d1));

            ColumnStyle.CellTextDelegate d2 = GetStreamNameforTableView;
            _columnStyles.Add(new ColumnStyle
            (HMIForm.HMIText.GetScreenText(_screenID, 41), HMIForm.HMIText.GetScreenText(_screenID, 41), "stream_id", 140 * _scalingFactor, HMIEditType.NotEditable, true, d2));

            ColumnStyle.CellTextDelegate d3 = GetMethodNameforTableView;
            _columnStyles.Add(new ColumnStyle
            (HMIForm.HMIText.GetScreenText(_screenID, 42), HMIForm.HMIText.GetScreenText(_screenID, 42), "method_id", 100 * _scalingFactor, HMIEditType.NotEditable, true, d3));

            ColumnStyle.CellTextDelegate d4 = GetStatusforTableView;
            _columnStyles.Add(new ColumnStyle
            (HMIForm.HMIText.GetScreenText(_screenID, 21), HMIForm.HMIText.GetScreenText(_screenID, 21), "screenstatus", 40 * _scalingFactor, HMIEditType.NotEditable, true, d4, colnames));


            // The next eight styles pass an empty first text, and all bind run_type, each with its
            // own delegate testing a different bit combination.
            ColumnStyle.CellTextDelegate d5 = GetRunforDetailView;
            _columnStyles.Add(new ColumnStyle
            ("", HMIForm.HMIText.GetScreenText(_screenID, 46), "run_type", 70 * _scalingFactor, HMIEditType.NotEditable, true, d5));
            ColumnStyle.CellTextDelegate d6 = GetCalforDetailView;
            _columnStyles.Add(new ColumnStyle
            ("", HMIForm.HMIText.GetScreenText(_screenID, 47), "run_type", 70 * _scalingFactor, HMIEditType.NotEditable, true, d6));
            ColumnStyle.CellTextDelegate d7 = GetClearAllforDetailView;
            _columnStyles.Add(new ColumnStyle
            ("", HMIForm.HMIText.GetScreenText(_screenID, 48), "run_type", 70 * _scalingFactor, HMIEditType.NotEditable, true, d7));
            ColumnStyle.CellTextDelegate d8 = GetClearLevelforDetailView;
            _columnStyles.Add(new ColumnStyle
            ("", HMIForm.HMIText.GetScreenText(_screenID, 49), "run_type", 70 * _scalingFactor, HMIEditType.NotEditable, true, d8));
            ColumnStyle.CellTextDelegate d9 = GetAvgRepsforDetailView;
            _columnStyles.Add(new ColumnStyle
            ("", HMIForm.HMIText.GetScreenText(_screenID, 50), "run_type", 70 * _scalingFactor, HMIEditType.NotEditable, true, d9));
            ColumnStyle.CellTextDelegate d10 = GetClearRepsforDetailView;
            _columnStyles.Add(new ColumnStyle
            ("", HMIForm.HMIText.GetScreenText(_screenID, 51), "run_type", 70 * _scalingFactor, HMIEditType.NotEditable, true, d10));
            ColumnStyle.CellTextDelegate d11 = GetSavedChromforDetailView;
            _columnStyles.Add(new ColumnStyle
            ("", HMIForm.HMIText.GetScreenText(_screenID, 52), "run_type", 70 * _scalingFactor, HMIEditType.NotEditable, true, d11));
            ColumnStyle.CellTextDelegate d12 = GetBaselineforDetailView;
            _columnStyles.Add(new ColumnStyle
            ("", HMIForm.HMIText.GetScreenText(_screenID, 53), "run_type", 70 * _scalingFactor, HMIEditType.NotEditable, true, d12));
            
            HMIForm.TableDataGrid.ColumnStyles = _columnStyles;

            // Cell delegates index _sequence_entry.DefaultView, so the row numbers the grid passes
            // them are positions in the filtered, sorted view.
            HMIForm.TableDataGrid.DataTable = _sequence_entry;
            HMIForm.TableDataGrid.CurrentTableRowIndex = 0;
            // Labels and widths of the two columns used when one entry is shown as field/value
            // pairs.
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * _scalingFactor, "Value", 200 * _scalingFactor);
            ShowTable(true);
        }

        protected override void Release()
        {
            // Handlers are removed before the tables are disposed, so a disposed table or the
            // shared application table no longer calls into this screen.
            _sequence_entry.DefaultView.ListChanged -= DataView_ListChanged;
            if (_sequence != null)
            {
                _sequence.Dispose();
                _sequence = null;
            }
            if (_sequence_entry != null)
            {
                _sequence_entry.ColumnChanged -= OnSequenceEntryColumnChanged;
                _sequence_entry.Dispose();
                _sequence_entry = null;
            }
            HMIForm.HMITables.application.ColumnChanged -= OnApplicationColumnChanged;
            base.Release();
        }
        void SetCurrent()
        {
            // With a current stream chosen, the sequence is taken from an entry of that stream in
            // the current application. The loop does not stop, so with several matches the last
            // row in table order wins. With no match, CurrentSequence is unchanged.
            if (HMIForm.CurrentStreamID > 0)
            {
                foreach (DataRow cur in _sequence_entry.Rows)
                {
                    if (!cur.IsNull("stream_id") && !cur.IsNull("application_id"))
                        if (HMIForm.CurrentStreamID == (int)cur["stream_id"] &&
                            HMIForm.CurrentApplicationID == (int)cur["application_id"])
                        {
                            CurrentSequence = (int)cur["id"];
                        }
                }
            }
            else
            {
                // Without a current stream, the application's active sequence is used; if that is
                // null, the previous id (0 at first) stays.
                DataRow app = HMIForm.HMITables.CurrentApplicationRow;
                if (!app.IsNull("active_sequence"))
                    CurrentSequence = (int)app["active_sequence"];
            }
        }
        void ShowSequence()
        {
            DataTable table = _sequence_entry;
            DataView view = table.DefaultView;
            // Example: application 2 and sequence 4 give "application_id = 2 and id = 4". Setting
            // the filter and sort raises ListChanged on the view, which reaches
            // DataView_ListChanged.
            view.RowFilter = "application_id = " + HMIForm.CurrentApplicationID + " and id = " + CurrentSequence;
            view.Sort = "application_id , sqid ASC";

            object[] findValues = { HMIForm.CurrentApplicationID, CurrentSequence };
            // If no sequence row matches, the type, header and keys keep their previous state
            // while the view is still refiltered.
            DataRow seqrow = _sequence.Rows.Find(findValues);
            if (seqrow != null)
            {
                string calValidmsg = "";

                _currSequenceType = (SequenceType)seqrow["type"];
                if (_currSequenceType == SequenceType.Calibrate)
                {
                    // A Calibrate sequence is tagged with text 5 when manualcalrun is true or
                    // autocal is false, otherwise with text 6. DoSetActive sets manualcalrun,
                    // which moves the tag to text 5.
                    if ( (!HMIForm.HMITables.CurrentApplicationRow.IsNull("manualcalrun") && (bool)HMIForm.HMITables.CurrentApplicationRow["manualcalrun"]) ||
                         (!HMIForm.HMITables.CurrentApplicationRow.IsNull("autocal") && !(bool)HMIForm.HMITables.CurrentApplicationRow["autocal"]) )
                        calValidmsg = "(" + HMIForm.HMIText.GetScreenText(_screenID, 5) + ")";
                    else
                        calValidmsg = "(" + HMIForm.HMIText.GetScreenText(_screenID, 6) + ")";
                }

                // The active sequence gets text 2 appended. Example: an active Normal sequence
                // shows its name, a space and then " (" + text 2 + ")".
                if (!HMIForm.HMITables.CurrentApplicationRow.IsNull("active_sequence") &&
                    (int)HMIForm.HMITables.CurrentApplicationRow["active_sequence"] == CurrentSequence)
                        calValidmsg += " (" + HMIForm.HMIText.GetScreenText(_screenID, 2) + ")";

                SetTopText1Combined(54, seqrow["name"].ToString()+ " " + calValidmsg);
                ShowTopText1(true);
                UpdateFunctionKeys();
            }
        }
        String GetStreamNameforTableView(int rowIndex, int colIndex)
        {
            // Shows the stream as "id:name"; stream 3 gives "3:" followed by the name the tables
            // return. A null stream_id gives an empty cell.
            DataRow streamSeqRow = _sequence_entry.DefaultView[rowIndex].Row;
            string streamName = "";
            if (!streamSeqRow.IsNull("stream_id"))
            {
                streamName = streamSeqRow["stream_id"] + ":" +
                HMIForm.HMITables.GetStreamName(HMIForm.CurrentApplicationID, (int)streamSeqRow["stream_id"]);
            }
            return streamName;
        }
        String GetMethodNameforTableView(int rowIndex, int colIndex)
        {
            DataRow streamSeqRow = _sequence_entry.DefaultView[rowIndex].Row;
            string methodName = "";
            if (!streamSeqRow.IsNull("method_id") )
            {
                methodName = HMIForm.HMITables.getMethodName(HMIForm.CurrentApplicationID, (int)streamSeqRow["method_id"]);
            }
            return methodName;
        }
        String GetEnableforTableView(int rowIndex, int colIndex)
        {
            String s = "";
            // The only cell delegate that checks the row index and table; out of range or null
            // enable gives an empty cell. A disabled entry is marked "*", an enabled one a space.
            if (_sequence_entry != null && rowIndex >= 0 &&
                rowIndex < _sequence_entry.DefaultView.Count)
            {
                DataRow streamSeq = _sequence_entry.DefaultView[rowIndex].Row;
                if (!streamSeq.IsNull("enable"))
                {
                    if (!(bool)streamSeq["enable"])
                        s = "*";
                    else
                        s = " ";
                }
            }
            return s;
        }
        /// <summary>
        /// Status is chosen in three tiers. Disabled or null enable gives "Disabled". Outside the
        /// active sequence only Curr, C,N and C,S map to a text. In the active sequence,
        /// stream_state decides between the two switch tables below.
        /// </summary>
        String GetStatusforTableView(int rowIndex, int colIndex)
        {
            DataRow streamSeq = _sequence_entry.DefaultView[rowIndex].Row;
            DataRow app = HMIForm.HMITables.CurrentApplicationRow;
            String s = "------";
            if (streamSeq.IsNull("enable") || !((bool)streamSeq["enable"]))
                s = "Disabled";
            else
            {
                // The active id is parsed from its text form, so an int stored as 7 compares as 7.
                if (app.IsNull("active_sequence") || CurrentSequence != int.Parse(app["active_sequence"].ToString())) // not active
                {
                    if (!streamSeq.IsNull("screenstatus"))
                    {
                        switch (streamSeq["screenstatus"].ToString())
                        {
                            case "Curr":
                                s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 9); // Next;
                                break;
                            case "C,N":
                                s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 9);// Next;
                                break;
                            case "C,S":
                                s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 9);// Next;
                                break;
                            default:
                                s = "------";
                                break;
                        }
                    }
                }
                else // active sequence
                {
                    // A null stream_state in the active sequence matches neither branch and leaves
                    // "------".
                    if (!streamSeq.IsNull("stream_state") && (int)streamSeq["stream_state"] == (int)StreamStates.NOT_ACTIVE)
                    {
                        if (!streamSeq.IsNull("screenstatus"))
                        {
                            switch (streamSeq["screenstatus"].ToString())
                            {
                                case "Curr":
                                    s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 9); // Next;
                                    break;
                                case "C,N":
                                    s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 9);// Next;
                                    break;
                                case "C,S":
                                    s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 9);// Next;
                                    break;
                                case "Step":
                                    s = "------";
                                    break;
                                case "Once":
                                    s = "------";
                                    break;
                                case "Alwy":
                                    s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 8);// Always;
                                    break;
                                default:
                                    s = "------";
                                    break;
                            }
                        }
                    }
                    else if (!streamSeq.IsNull("stream_state") && (int)streamSeq["stream_state"] != (int)StreamStates.NOT_ACTIVE)
                    {
                        // For a running stream, Curr, C,N and C,S show text 11, Step and Once text
                        // 10, and Alwy text 8.
                        switch (streamSeq["screenstatus"].ToString())
                        {
                            case "Curr":
                                s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 11);// Curr;
                                break;
                            case "C,N":
                                s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 11);// Curr;
                                break;
                            case "C,S":
                                s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 11);// Curr;
                                break;
                            case "Step":
                                s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 10);// Stop;
                                break;
                            case "Once":
                                s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 10);// Stop;
                                break;
                            case "Alwy":
                                s = HMIForm.HMIText.GetScreenText(ScreenID.Common, 8);// Always;
                                break;
                            default:
                                s = "------";
                                break;

                        }
                    }
                }
            }
            return s;
        }
        String GetRunforDetailView(int rowIndex, int colIndex)
        {
            DataRow streamSeq = _sequence_entry.DefaultView[rowIndex].Row;
            String s = "";
            if (!streamSeq.IsNull("run_type"))
            {
                // Each detail delegate answers Yes only when all bits of its mask are set in
                // run_type, and No when they are not; a null run_type gives an empty cell.
                // Example: 6 & 2 = 2 gives Yes, 5 & 2 = 0 gives No.
                if (((int)streamSeq["run_type"] & 2) == 2)
                    s = "Yes";
                else
                    s = "No";
            }
            return s;
        }
        String GetCalforDetailView(int rowIndex, int colIndex)
        {
            DataRow streamSeq = _sequence_entry.DefaultView[rowIndex].Row;
            String s = "";
            if (!streamSeq.IsNull("run_type"))
            {
                // Mask 3 needs both low bits: run_type 3 gives Yes, run_type 2 gives 2 & 3 = 2 and
                // so No.
                if (((int)streamSeq["run_type"] & 3) == 3)
                    s = "Yes";
                else
                    s = "No";
            }
            return s;
        }
        String GetClearAllforDetailView(int rowIndex, int colIndex)
        {
            DataRow streamSeq = _sequence_entry.DefaultView[rowIndex].Row;
            String s = "";
            if (!streamSeq.IsNull("run_type"))
            {
                // Mask 17 is 16 + 1: run_type 17 or 19 give Yes, 16 gives No.
                if (((int)streamSeq["run_type"] & 17) == 17)
                    s = "Yes";
                else
                    s = "No";
            }
            return s;
        }
        String GetClearLevelforDetailView(int rowIndex, int colIndex)
        {
            DataRow streamSeq = _sequence_entry.DefaultView[rowIndex].Row;
            String s = "";
            if (!streamSeq.IsNull("run_type"))
            {
                // Mask 22 is 16 + 4 + 2, so all three bits must be set.
                if (((int)streamSeq["run_type"] & 22) == 22)
                    s = "Yes";
                else
                    s = "No";
            }
            return s;
        }
        String GetAvgRepsforDetailView(int rowIndex, int colIndex)
        {
            DataRow streamSeq = _sequence_entry.DefaultView[rowIndex].Row;
            String s = "";
            if (!streamSeq.IsNull("run_type"))
            {
                // Mask 20 is 16 + 4: run_type 20 or 22 give Yes, 18 gives No.
                if (((int)streamSeq["run_type"] & 20) == 20)
                    s = "Yes";
                else
                    s = "No";
            }
            return s;
        }
        String GetClearRepsforDetailView(int rowIndex, int colIndex)
        {
            DataRow streamSeq = _sequence_entry.DefaultView[rowIndex].Row;
            String s = "";
            if (!streamSeq.IsNull("run_type"))
            {
                // Mask 21 is 16 + 4 + 1: run_type 21 gives Yes, 20 gives No.
                if (((int)streamSeq["run_type"] & 21) == 21)
                    s = "Yes";
                else
                    s = "No";
            }
            return s;
        }
        String GetSavedChromforDetailView(int rowIndex, int colIndex)
        {
            DataRow streamSeq = _sequence_entry.DefaultView[rowIndex].Row;
            String s = "";
            if (!streamSeq.IsNull("run_type"))
            {
                // Mask 28 is 16 + 8 + 4, so 28 or 31 give Yes and 24 gives No.
                if (((int)streamSeq["run_type"] & 28) == 28)
                    s = "Yes";
                else
                    s = "No";
            }
            return s;
        }
        String GetBaselineforDetailView(int rowIndex, int colIndex)
        {
            DataRow streamSeq = _sequence_entry.DefaultView[rowIndex].Row;
            String s = "";
            if (!streamSeq.IsNull("run_type"))
            {
                // Mask 31 needs all five low bits; a run_type with 31 set answers Yes in every
                // other detail column too.
                if (((int)streamSeq["run_type"] & 31) == 31)
                    s = "Yes";
                else
                    s = "No";
            }
            return s;
        }
       
        void DoAlways()
        {
            String sql = "";
            DataRow currow = HMIForm.TableDataGrid.CurrentDataRow;
            // An interrupted entry gets a resume command and an enabled one a setalways command,
            // each aimed at one entry by application, sequence and sqid. ShowAlwaysResumeKey
            // labels F4 to match.
            if (!currow.IsNull("interrupt") && (int)currow["interrupt"] > (int)InterruptValues.NONE)
            {
                sql = "send 'resume' to sequence_entry where application_id =" + HMIForm.CurrentApplicationID + " and id=" + CurrentSequence + " and sqid=" + currow["sqid"];
            }
            else if ((bool)currow["enable"])
            {
                sql = "send 'setalways' to sequence_entry where application_id =" + HMIForm.CurrentApplicationID + " and id=" + CurrentSequence + " and sqid=" + currow["sqid"];
            }

            HMIForm.ExecuteSQL(sql);
        }
        void DoStreamStep()
        {
            String sql = "";
            // Addresses the whole application, not the selected entry or the shown sequence.
            sql = "send 'next_stream' to application where application_id =" + HMIForm.CurrentApplicationID;
            HMIForm.ExecuteSQL(sql);
        }
        void DoSetActive()
        {
            // Example: application 2 and sequence 5 give "update application set active_app =
            // 2,active_sequence = 5 where application_id =2".
            String sql = "update application set active_app = " + HMIForm.CurrentApplicationID + ",active_sequence = " + 
                CurrentSequence + " where application_id =" + HMIForm.CurrentApplicationID;
            HMIForm.ExecuteSQL(sql);
            object[] findValues = { HMIForm.CurrentApplicationID, CurrentSequence };
            DataRow seqrow = _sequence.Rows.Find(findValues);
            // Only for Calibrate sequences, manualcalrun is also set and next_stream sent for the
            // application.
            if (!seqrow.IsNull("type") && (int)seqrow["type"] == (int)SequenceType.Calibrate )
            {
                sql = "update application set manualcalrun = true where application_id =" + HMIForm.CurrentApplicationID;
                HMIForm.ExecuteSQL(sql);
                sql = "send 'next_stream' to application where application_id =" + HMIForm.CurrentApplicationID;
                HMIForm.ExecuteSQL(sql);
            }
        }
        void DoEnableStream()
        {
            DataRow currow = HMIForm.TableDataGrid.CurrentDataRow;
            // A null enable counts as false, so the first toggle sets it true. The write raises
            // ColumnChanged, which refreshes keys and repaints the grid.
            bool en = false;
            if (!currow.IsNull("enable"))
                en = (bool)currow["enable"];
            currow["enable"] = !en;
        }

        void DoNextSequence()
        {
            if (_sequence != null)
            {
                object[] findValues = { HMIForm.CurrentApplicationID, CurrentSequence };
                DataTable table = _sequence;
                DataRow currentRow = table.Rows.Find(findValues);
                // IndexOf returns -1 when Find gave no row, so the sequence stays unchanged.
                // Stepping follows the table order (application_id, id) and wraps within the
                // current application: at its last sequence, its first sequence is selected.
                int currIndex = table.Rows.IndexOf(currentRow);
                if (currIndex != -1)
                {
                    if (currIndex  < (table.Rows.Count - 1) &&
                        table.Rows[currIndex + 1]["application_id"].Equals(currentRow["application_id"]))
                    {
                        CurrentSequence =  (int)table.Rows[currIndex + 1]["id"]; // call property handler
                    }
                    else
                    {
                        // Example with rows (1,1), (1,2), (2,1), (2,4): current (2,4) is at index
                        // 3, the last row, so the loop walks back to index 2 and sequence 1 is
                        // chosen. An application with one sequence wraps to itself, and the setter
                        // then does not refresh.
                        int firstIndex = currIndex;
                        while (firstIndex > 0 &&
                            table.Rows[firstIndex - 1]["application_id"].Equals(currentRow["application_id"]))
                            firstIndex--;
                        CurrentSequence = (int)table.Rows[firstIndex]["id"]; // call property handler
                    }
                }
            }
        }
        void ShowEnableKey(int rowIndex)
        {
            // The row index must be inside the filtered view; a negative index leaves F2 as it
            // was.
            if (rowIndex > -1)
            {
                DataRow currRow = _sequence_entry.DefaultView[rowIndex].Row;

                bool enable = false;
                if (!currRow.IsNull("enable"))
                    enable = (bool)currRow["enable"];

                // The label shows the action a press would take, using text 32 or 31 of the
                // calibration sequence screen.
                if (enable)
                {
                    SetFunctionKeyText(Keys.F2, ScreenID.CalibrationSequenceScreen, 32);//Disable
                }
                else
                {
                    SetFunctionKeyText(Keys.F2, ScreenID.CalibrationSequenceScreen, 31);//Enable
                }

                ShowFunctionKey2(true);
            }
        }

        void ShowAlwaysResumeKey(int rowIndex)
        {
            if (rowIndex > -1)
            {
                DataRow currRow = _sequence_entry.DefaultView[rowIndex].Row;

                // F4 is offered only for Normal-type sequences. An interrupt above 0 makes it
                // Resume, otherwise Always.
                if (_currSequenceType != SequenceType.Calibrate &&
                    _currSequenceType != SequenceType.Validate)
                {
                    if (!currRow.IsNull("interrupt") && (int)currRow["interrupt"] > 0)
                    {
                        SetFunctionKeyText(Keys.F4, 18); // Resume
                    }
                    else
                    {
                        SetFunctionKeyText(Keys.F4, 13); // Always
                    }

                    ShowFunctionKey4(true);
                }
            }
        }
    }
}
