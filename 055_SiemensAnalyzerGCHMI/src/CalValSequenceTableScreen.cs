/*
 * Shows the calibration and validation sequences of the current application, and the stream
 * entries of one chosen sequence, in the shared table grid. It also turns function keys into
 * commands that start, hold, run or stop those sequences by sending statements through
 * HMIForm.ExecuteSQL. The constructor loads the sequence rows for the screen context and every
 * sequence_entry row, and hooks column-change events on sequence_entry and on the application
 * table. It then calls SetFilter, which narrows both views to the current application and
 * sequence, rebuilds the grid, refreshes the header through ShowSequence and recomputes the keys.
 * UpdateFunctionKeys picks each key's label and tag from the application's status columns, mode
 * and database version, and ProcessKey acts on the key together with that tag. The _updatedisabled
 * flag stops key refreshes while a modal choice is open, or for good when the application table
 * has no cal_status column.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// CalValSequenceTableScreen
    /// </summary>
    /// 
    internal class CalValSequenceTableScreen : TableScreenBase
    {
        #region Members
        /// <summary>
        /// Id of the sequence being shown. Zero means none is chosen yet, and SetFilter replaces
        /// zero with the first sequence id of the current application.
        /// </summary>
        private int _currentSequence;
        /// <summary>
        /// While true, UpdateFunctionKeys returns at once. It is set for good when the screen
        /// cannot work, and only for the span of a modal choice in DoStartManual and DoStartAuto.
        /// </summary>
        private bool _updatedisabled;
        /// <summary>
        /// Last calibration or validation state read by ShowSequence. It is a field, so when the
        /// status column holds null the state from the previous call is shown again.
        /// </summary>
        private CalValState cvstatus;

        /// <summary>
        /// Sequence rows (application_id, id, name, type) of every application, already restricted
        /// by type for the screen context. dvSequence narrows them to one application.
        /// </summary>
        private System.Data.DataTable _sequence;
        /// <summary>
        /// Entry rows of every application and sequence. dvSequenceEntry narrows them to the shown
        /// sequence.
        /// </summary>
        private System.Data.DataTable _sequence_entry;

        /// <summary>
        /// Row of dvSequence whose id equals CurrentSequence, set by ShowSequence. It stays null
        /// until a match is found, and the key and stop logic read its "type" column.
        /// </summary>
        private DataRow _currentSequenceRow;

        /// <summary>
        /// DefaultView of _sequence_entry, filtered to one application and sequence. The grid
        /// cell-text delegates index it by grid row.
        /// </summary>
        private System.Data.DataView dvSequenceEntry;
        /// <summary>
        /// DefaultView of _sequence, filtered to one application and sorted by id so that Find
        /// works on sequence ids.
        /// </summary>
        private System.Data.DataView dvSequence;
        #endregion // Members

        #region Construction
        /// <summary>
        /// CalValSequenceTableScreen
        /// </summary>
        /// <param name="frmHMI"></param>
        public CalValSequenceTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Screen id used for every text and help lookup made by this screen.
            _screenID = ScreenID.CalibrationSequenceScreen;

            // only display this screen if this is an NGA type release
            if (HMIForm.HMITables.application.Columns.Contains("cal_status") == true)
            {
                // Hidden here and shown again only in the mixed context further down, where both
                // sequence types are listed.
                HMIForm._pnlMethodKey.Visible = false;

                // Base query. The type filter and ordering for the current context are appended
                // below.
                string createSQLstring = "select application_id, id, name, type from sequence ";

                if (HMIForm.ScreenContext == "Validation")
                {
                    // Validation context lists only type 4 sequences.
                    createSQLstring = createSQLstring + " where type in (4) order by id";
                }
                else if (HMIForm.ScreenContext == "Calibration")
                {
                    // Calibration context lists only type 2 sequences.
                    createSQLstring = createSQLstring + " where type in (2) order by id";
                }
                else
                {
                    // Any other context lists both types.
                    createSQLstring = createSQLstring + " where type in (2,4) order by id";
                    HMIForm._pnlMethodKey.Visible = true;
                }

                // Holds sequences of all applications. SetFilter applies the application filter,
                // so switching application needs no new query.
                _sequence = LocalHMIForm._dbConnection.CreateActiveTable(createSQLstring);

                _sequence_entry = LocalHMIForm._dbConnection.CreateActiveTable
                    (LocalHMIForm._dbConnection.GetSelectAllSqlStatement("sequence_entry"));
                // SetFilter later replaces this sort on the same DefaultView with "application_id
                // , sqid ASC".
                _sequence_entry.DefaultView.Sort = "id,sqid";
                // Every column change on any entry row, in any application, refreshes the keys.
                // Enable and screenstatus changes also repaint the grid.
                _sequence_entry.ColumnChanged += new DataColumnChangeEventHandler(OnSequenceEntryColumnChanged);

                // The application table belongs to HMIForm, so status and mode changes made
                // elsewhere reach this screen through this handler. Release must detach it.
                HMIForm.HMITables.application.ColumnChanged += new DataColumnChangeEventHandler(OnApplicationColumnChanged);

                // set filter
                SetFilter();

                // Update reads dvSequence.Count, so it must come after SetFilter, which is the
                // only place that assigns dvSequence.
                Update();
            }
            else
            {
                // Without cal_status the views are never built. All eight keys are hidden, and
                // _updatedisabled keeps UpdateFunctionKeys from reading the views.
                ShowFunctionKeys(false, false, false, false, false, false, false, false);

                _updatedisabled = true;

                // Screen text 51 is shown with only an OK button. The screen then stays empty.
                HMIForm._messageBox.Text = HMIForm.HMIText.GetScreenText(_screenID, 51); // maintenance format error
                HMIForm._messageBox.Buttons = HMIMessageBox.HMIMessageBoxButtons.OK;
                HMIForm._messageBox.DoModal();
            }
        }
        #endregion // Construction

        #region Methods
        /// <summary>
        /// Update
        /// </summary>
        public override void Update()
        {
            // All top texts are hidden first, so only the banner and header set below remain
            // visible.
            ShowAllTexts(false);

            //set text
            if (HMIForm.ScreenContext == "Validation")
            {
                // The banner line follows the same three-way context split as the constructor's
                // type filter.
                HMIForm._lbl2.Text = "This screen is for VALIDATION activities only";
                ShowTopText2(true);
            }
            else
            {
                if (HMIForm.ScreenContext == "Calibration")
                {
                    HMIForm._lbl2.Text = "This screen is for CALIBRATION activities only";
                    ShowTopText2(true);
                }
                else
                {
                    HMIForm._lbl2.Text = "This screen is for CALIBRATION/VALIDATION activities only";
                    ShowTopText2(true);
                }
            }

            // display sequence
            if (dvSequence.Count == 0)
            {
                // With no sequence for this application, a fixed message replaces the sequence
                // header and ShowSequence is skipped.
                SetTopText1((int)CalibrationValidationText.NoCalibrationOrValidationSequencesConfigured);
                ShowTopText1(true);
            }
            else
            {
                ShowSequence();
            }

            // The base update runs after the texts are set.
            base.Update();
        }


        /// <summary>
        /// UpdateFunctionKeys
        /// </summary>
        protected override void UpdateFunctionKeys()
        {
            // The whole refresh is skipped while a dialog is open or the screen could not be
            // built.
            if (!_updatedisabled)
            {
                // call base
                base.UpdateFunctionKeys();

                // Tags are cleared first so each pass sets only the tags that apply now.
                // ProcessKey decides what F4 to F8 do from these tags.
                ClearAllFunctionKeyTags();

                // Next Sequence is offered only when the application has more than one sequence.
                // For example, with ids 3, 5 and 9, F1 steps 3 to 5 to 9 and back to 3.
                if (dvSequence.Count > 1)
                {
                    SetFunctionKeyText(System.Windows.Forms.Keys.F1, (int)CalibrationValidationText.NextSequence);
                    ShowFunctionKey1(true);
                }
                else
                {
                    ShowFunctionKey1(false);
                }
                
                // The remaining keys need a sequence row with a known type and at least one
                // visible entry.
                if (_currentSequenceRow != null && _currentSequenceRow.IsNull("type") == false && dvSequenceEntry.Count > 0)
                {
                    // The revision text from system_control, parsed as a number. Together with
                    // DatabaseVersion it chooses which start-key rule applies below.
                    float tversion = float.Parse(GetDatabaseRevision());
                    float dbversion = HMIForm.DatabaseVersion;

                    // F2 is labelled from the entry under the grid cursor.
                    ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);

                    // A null status counts as 0 in the comparisons below.
                    int calstate = 0;
                    int valstate = 0;
                    if (HMIForm.HMITables.CurrentApplicationRow.IsNull("cal_status") == false)
                    {
                        calstate = int.Parse(HMIForm.HMITables.CurrentApplicationRow["cal_status"].ToString());
                    }
                    if (HMIForm.HMITables.CurrentApplicationRow.IsNull("val_status") == false)
                    {
                        valstate = int.Parse(HMIForm.HMITables.CurrentApplicationRow["val_status"].ToString());
                    }
                    // check if calibrate/validate run in progress, i.e. CalModeRun
                    if (((SequenceType)_currentSequenceRow["type"] == SequenceType.Calibrate && calstate == (int)CalValState.Wait) ||
                        ((SequenceType)_currentSequenceRow["type"] == SequenceType.Validate && valstate == (int)CalValState.Wait))
                    {
                        // Reaching here means the shown sequence's own status (cal_status for
                        // Calibrate, val_status for Validate) is Wait. A manual run then gets an
                        // F4 that toggles Hold or Run, and Stop is added whether the run is manual
                        // or not.
                        if (HMIForm.HMITables.CurrentApplicationRow.IsNull("manualcalrun") == false && (bool)HMIForm.HMITables.CurrentApplicationRow["manualcalrun"] == true)
                        {
                            // While mode is above Hold the run is going, so F4 offers Hold. At
                            // Hold or below, F4 offers Run or RunStream instead.
                            if ((int)HMIForm.HMITables.CurrentApplicationRow["mode"] > (int)ApplicationMode.Hold)
                            {
                                SetFunctionKeyText(System.Windows.Forms.Keys.F4, ScreenID.Common, (int)CommonText.Hold);
                                TagFunctionKey(System.Windows.Forms.Keys.F4, FunctionKeyTags.Hold);
                                ShowFunctionKey4(true);
                            }
                            else
                            {
                                // The application and sequence id are both compared, because the loop
                                // scans the table rows, not the filtered view. Any entry marked "Alwy" in
                                // the current sequence turns F4 into RunStream instead of Run.
                                bool ItemsAlwaysOn = false;
                                foreach (DataRow dr in _sequence_entry.Rows)
                                {
                                    if (dr["screenstatus"].ToString() == "Alwy" && (int)dr["id"] == CurrentSequence &&
                                        dr["application_id"].ToString() == HMIForm.CurrentApplicationID.ToString())
                                    {
                                        ItemsAlwaysOn = true;
                                    }
                                }
                                if (ItemsAlwaysOn)
                                {
                                    SetFunctionKeyText(System.Windows.Forms.Keys.F4, (int)CalibrationValidationText.RunStream);
                                    TagFunctionKey(System.Windows.Forms.Keys.F4, FunctionKeyTags.RunStream);
                                    ShowFunctionKey4(true);
                                }
                                else
                                {
                                    SetFunctionKeyText(System.Windows.Forms.Keys.F4, ScreenID.Common, (int)CommonText.Run);
                                    TagFunctionKey(System.Windows.Forms.Keys.F4, FunctionKeyTags.Run);
                                    ShowFunctionKey4(true);
                                }
                            }
                        }
                        // Stop is offered for every run in Wait, including automatic ones without
                        // an F4 key.
                        SetFunctionKeyText(System.Windows.Forms.Keys.F8, ScreenID.Common, (int)CommonText.Stop);
                        TagFunctionKey(System.Windows.Forms.Keys.F8, FunctionKeyTags.Stop);
                        ShowFunctionKey8(true);
                    }
                    else
                    if (valstate != (int)CalValState.Reset && 
                        calstate != (int)CalValState.Reset &&
                        HMIForm.HMITables.CurrentApplicationRow.IsNull("curr_seq") == false &&
                        (int)HMIForm.HMITables.CurrentApplicationRow["curr_seq"] == (int)_currentSequenceRow["id"] &&
                        valstate != (int)CalValState.Unknown &&
                        calstate != (int)CalValState.Unknown)
                    {
                        // Reached when this sequence is the application's curr_seq and neither
                        // status is Reset or Unknown. Only Stop is offered and no start keys
                        // appear.
                        SetFunctionKeyText(System.Windows.Forms.Keys.F8, ScreenID.Common, (int)CommonText.Stop);
                        TagFunctionKey(System.Windows.Forms.Keys.F8, FunctionKeyTags.Stop);
                        ShowFunctionKey8(true);
                    }
                    else
                    {
                        // Records whether a start rule matched. If none did, only the first two
                        // keys are shown.
                        bool startKeysShown = false;

                        // && binds tighter than ||, so the newer rule applies when
                        // (DatabaseVersion is 5.2 and revision is above 17) or DatabaseVersion is
                        // above 5.2. For example, 5.2 with revision 18.0 uses this rule, while 5.2
                        // with 17.0 uses the one below.
                        if (dbversion == 5.2f && tversion > 17.00f || dbversion > 5.2f) // allow validation mixed seq with val files and calibration unknowns
                        {
                            // Newer rule: starting is allowed while neither status is Wait or
                            // Reset. Which sequence is in curr_seq does not matter.
                            if (valstate != (int)CalValState.Wait &&
                                calstate != (int)CalValState.Wait &&
                                valstate != (int)CalValState.Reset &&
                                calstate != (int)CalValState.Reset)
                            {
                                // The automatic start is offered only when autocal is set for the
                                // application.
                                if (HMIForm.HMITables.CurrentApplicationRow.IsNull("autocal") == false && (bool)HMIForm.HMITables.CurrentApplicationRow["autocal"] == true)
                                {
                                    SetFunctionKeyText(System.Windows.Forms.Keys.F4, (int)CalibrationValidationText.StartAutoSeqText);
                                    TagFunctionKey(System.Windows.Forms.Keys.F4, FunctionKeyTags.StartAuto);
                                    ShowFunctionKey4(true);
                                }
                                // The manual start needs an access level above Public.
                                if (HMIForm.ScreenAccessLevel > HMIAccessLevel.Public)
                                {
                                    SetFunctionKeyText(System.Windows.Forms.Keys.F5, (int)CalibrationValidationText.StartManualSeqText);
                                    TagFunctionKey(System.Windows.Forms.Keys.F5, FunctionKeyTags.StartManual);
                                    ShowFunctionKey5(true);
                                }
                                // Set even when neither key qualified, for example autocal off at
                                // Public access. The fallback below then does not run.
                                startKeysShown = true;
                            }
                        }
                         
                        // The older rule is the exact complement of the newer one, so only one of
                        // the two blocks can run.
                        if ((dbversion == 5.2f && tversion <= 17.00f) || (dbversion < 5.2f))
                        {
                            // Older rule: besides neither status being Wait, curr_seq must equal
                            // next_seq. Reset is not checked here.
                            if (valstate != (int)CalValState.Wait && calstate != (int)CalValState.Wait &&
                                (int)HMIForm.HMITables.CurrentApplicationRow["curr_seq"] == (int)HMIForm.HMITables.CurrentApplicationRow["next_seq"])
                            {
                                if (HMIForm.HMITables.CurrentApplicationRow.IsNull("autocal") == false && (bool)HMIForm.HMITables.CurrentApplicationRow["autocal"] == true)
                                {
                                    SetFunctionKeyText(System.Windows.Forms.Keys.F4, (int)CalibrationValidationText.StartAutoSeqText);
                                    TagFunctionKey(System.Windows.Forms.Keys.F4, FunctionKeyTags.StartAuto);
                                    ShowFunctionKey4(true);
                                }
                                if (HMIForm.ScreenAccessLevel > HMIAccessLevel.Public)
                                {
                                    SetFunctionKeyText(System.Windows.Forms.Keys.F5, (int)CalibrationValidationText.StartManualSeqText);
                                    TagFunctionKey(System.Windows.Forms.Keys.F5, FunctionKeyTags.StartManual);
                                    ShowFunctionKey5(true);
                                }
                                startKeysShown = true;
                            }
                        }

                        if (!startKeysShown)
                        {
                            // Fallback when no start rule matched: true is passed for the first
                            // two keys only.
                            ShowFunctionKeys(true, true, false, false, false, false, false, false);
                        }
                    }

                    // These keys are added after any of the branches above, based only on access
                    // level and sequence type. Other sequence types get neither F6 nor F7.
                    if (HMIForm.ScreenAccessLevel > HMIAccessLevel.Public)
                    {
                        if ((SequenceType)_currentSequenceRow["type"] == SequenceType.Calibrate)
                        {
                            // For calibration, F6 opens the response factors of the selected
                            // entry's method.
                            SetFunctionKeyText(System.Windows.Forms.Keys.F6, (int)CalibrationValidationText.ResponseFactorsText);
                            TagFunctionKey(System.Windows.Forms.Keys.F6, FunctionKeyTags.ReponseFactors);
                            ShowFunctionKey6(true);
                        }
                        if ((SequenceType)_currentSequenceRow["type"] == SequenceType.Validate)
                        {
                            // For validation, F6 views results and F7 checks them for the selected
                            // entry's stream.
                            SetFunctionKeyText(System.Windows.Forms.Keys.F6, (int)CalibrationValidationText.ViewValResults);
                            TagFunctionKey(System.Windows.Forms.Keys.F6, FunctionKeyTags.ViewResults);

                            ShowFunctionKey6(true);
                            SetFunctionKeyText(System.Windows.Forms.Keys.F7, (int)CalibrationValidationText.CheckValResults);
                            TagFunctionKey(System.Windows.Forms.Keys.F7, FunctionKeyTags.CheckResults);

                            ShowFunctionKey7(true);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Get Help
        /// </summary>
        /// <param name="_name">_name</param>
        /// <returns></returns>
        public override string GetHelp(string _name)
        {
            string sHelp = string.Empty;
            // For F3 to F7 the help key becomes the tag on that key, so help follows the key's
            // current role. Other names, including F1, F2 and F8, are looked up by button name.
            if (_name == "_btnF3" ||
                _name == "_btnF4" ||
                _name == "_btnF5" ||
                _name == "_btnF6" ||
                _name == "_btnF7")
            {
                if (_name == "_btnF3")
                {
                    _name = GetFunctionKeyTag(Keys.F3);
                }
                else if (_name == "_btnF4")
                {
                    _name = GetFunctionKeyTag(Keys.F4);
                }
                else if (_name == "_btnF5")
                {
                    _name = GetFunctionKeyTag(Keys.F5);
                }
                else if (_name == "_btnF6")
                {
                    _name = GetFunctionKeyTag(Keys.F6);
                }
                else if (_name == "_btnF7")
                {
                    _name = GetFunctionKeyTag(Keys.F7);
                }
            }
            // Looked up under this screen's id with either the tag or the original name.
            sHelp = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name);
            return sHelp;
        }

        /// <summary>
        /// OnTableStateEntryColumnChanged for sequence_entry table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnSequenceEntryColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // The event is on the whole table, so changes to rows outside the shown sequence also
            // refresh the keys.
            UpdateFunctionKeys();
            // Enable and screenstatus feed the Enable and Status cell texts, so only these repaint
            // the grid.
            if (e.Column.ColumnName == "enable" || e.Column.ColumnName == "screenstatus")
            {
                HMIForm.TableDataGrid.Invalidate();
            }
        }
        /// <summary>
        /// CurrentApplicationChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            // An id from the previous application would not match the new filter. Zero makes
            // SetFilter take the new application's first sequence.
            CurrentSequence = 0;        // reset to first sequence
            SetFilter();
        }
        /// <summary>
        /// OnApplicationColumnChanged 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnApplicationColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // These columns change the header state text and the start or stop keys, so both are
            // redone.
            if (e.Column.ColumnName == "cal_status" || e.Column.ColumnName == "val_status" || e.Column.ColumnName == "calval_status" || e.Column.ColumnName == "mode")
            {
                ShowSequence();
                UpdateFunctionKeys();
            }
            else
            {
                // autocal only affects whether the F4 automatic start is offered, so only the keys
                // are refreshed.
                if (e.Column.ColumnName == "autocal")
                {
                    UpdateFunctionKeys();
                }
            }
        }
        /// <summary>
        /// ProcessKey override
        /// </summary>
        /// <param name="key">Keys</param>
        /// <returns></returns>
        public override bool ProcessKey(Keys key)
        {
            bool processed = false;
            // F4 to F8 act according to the tag set by the last UpdateFunctionKeys, not by the key
            // alone.
            string tag = GetFunctionKeyTag(key);
            switch (key)
            {
                case Keys.F1: // Next Sequence
                    {
                        // F1 cycles the sequence even if its key is hidden.
                        DoNextSequence();
                        processed = true;
                    }
                    break;
                case Keys.F2: // Enable
                    {
                        // Toggles enable on the selected entry, then refreshes the keys so F2's
                        // label flips.
                        DoEnableStream();
                        UpdateFunctionKeys();
                        processed = true;
                    }
                    break;

                case Keys.F4:
                    {
                        // The four tags exclude one another, so at most one action runs. An
                        // untagged F4 leaves processed false and goes to the base screen.
                        if (tag == FunctionKeyTags.Hold)
                        {
                            processed = true;
                            DoHold();
                        }
                        if (tag == FunctionKeyTags.RunStream)
                        {
                            processed = true;
                            DoRunStream();
                        }
                        if (tag == FunctionKeyTags.Run)
                        {
                            processed = true;
                            DoRun();
                        }
                        else if (tag == FunctionKeyTags.StartAuto)
                        {
                            DoStartAuto();
                            processed = true;
                        }
                    }
                    break;
                case Keys.F5: // Start Manual Seq
                    {
                        // An untagged F5 falls through to the base screen.
                        if (tag == FunctionKeyTags.StartManual)
                        {
                            processed = true;
                            DoStartManual();
                        }
                    }
                    break;
                case Keys.F6: // Resp Factors/View Results
                    {
                        if (tag == FunctionKeyTags.ReponseFactors)
                        {
                            processed = true;
                            // Needs a selected entry with a method. The method id and the
                            // "factors" context are set before the UI state change that opens the
                            // factors screen.
                            if (HMIForm.TableDataGrid.CurrentDataRow != null && HMIForm.TableDataGrid.CurrentDataRow.IsNull("method_id") == false)
                            {
                                HMIForm.CurrentMethodID = (int)HMIForm.TableDataGrid.CurrentDataRow["method_id"];
                                HMIForm.ScreenContext = "factors";
                                HMIForm.ChangeUIState(UIState.PeaksFactors);
                            }
                        }
                        else if (tag == FunctionKeyTags.ViewResults)
                        {
                            // Without a stream on the selected entry nothing happens, but the key
                            // is still counted as handled.
                            if (HMIForm.TableDataGrid.CurrentDataRow != null && HMIForm.TableDataGrid.CurrentDataRow.IsNull("stream_id") == false)
                            {
                                HMIForm.CurrentStreamID = (int)HMIForm.TableDataGrid.CurrentDataRow["stream_id"];
                                HMIForm.ChangeUIState(UIState.ValidationResults);
                            }
                            processed = true;
                        }
                        else
                        {
                            // F6 is always consumed here and never reaches the base screen.
                            processed = true;
                        }
                    }
                    break;
                case Keys.F7:
                    {
                        if (tag == FunctionKeyTags.CheckResults)
                        {
                            if (HMIForm.TableDataGrid.CurrentDataRow != null && HMIForm.TableDataGrid.CurrentDataRow.IsNull("stream_id") == false)
                            {
                                HMIForm.CurrentStreamID = (int)HMIForm.TableDataGrid.CurrentDataRow["stream_id"];

                                // The check is sent for the one selected entry, identified by
                                // application, sequence and sqid, before the results screen is
                                // opened.
                                string s = "send 'DoValidationCheckforStream' to sequence_entry where application_id="
                                              + HMIForm.CurrentApplicationID +
                                              " and id=" + CurrentSequence.ToString() +
                                              " and sqid = " + HMIForm.TableDataGrid.CurrentDataRow["sqid"].ToString();

                                HMIForm.ExecuteSQL(s);

                                HMIForm.ChangeUIState(UIState.ValidationResults);
                            }
                            processed = true;
                        }
                        else
                        {
                            // F7 is always consumed here and never reaches the base screen.
                            processed = true;
                        }
                    }
                    break;
                case Keys.F8:
                    {
                        if (tag == FunctionKeyTags.Stop)
                        {
                            processed = true;

                            // check if calibrate to get confirmation
                            if ((SequenceType)_currentSequenceRow["type"] == SequenceType.Calibrate)
                            {
                                // Stopping a calibration needs confirmation with text 33. Cancel
                                // leaves the run going.
                                HMIForm._messageBox.Text = HMIForm.HMIText.GetScreenText(_screenID, 33);    // stop calibrate cal?
                                HMIForm._messageBox.Buttons = HMIMessageBox.HMIMessageBoxButtons.OKCancel;
                                if (HMIForm._messageBox.DoModal() == DialogResult.OK)
                                {
                                    // Updates are re-enabled before stopping so later key
                                    // refreshes are not suppressed.
                                    _updatedisabled = false;
                                    DoStop();
                                }
                            }
                            else
                            {
                                // Non-calibration sequences stop without confirmation.
                                _updatedisabled = false;
                                DoStop();
                            }
                        }
                        else
                        {
                            processed = true;
                        }
                    }
                    break;
                case Keys.Right:
                    // The Right key is swallowed and never reaches the base screen.
                    processed = true;
                    break;
                case Keys.F3:
                    // F3 leaves processed false and so is handled by the base screen.
                    break;
            }
            if (!processed)
            {
                // Any key not handled above is given to the base screen.
                processed = base.ProcessKey(key);
            }

            return processed;
        }


        #region Functionkeys
        /// <summary>
        /// This function will do a hold.
        /// </summary>
        private void DoHold()
        {
            // Sets mode to Hold for the current application. F4 offers Hold only while mode is
            // above Hold.
            string sStatement = "update application set mode=" + ((int)ApplicationMode.Hold).ToString() + " where application_id = " + HMIForm.CurrentApplicationID;
            HMIForm.ExecuteSQL(sStatement);
        }
        /// <summary>
        /// This function will start cal/val from hold state
        /// </summary>
        private void DoRun()
        {
            // Sets mode to Run, used by F4 when a manual run sits at or below Hold.
            string sStatement = "update application set mode=" + ((int)ApplicationMode.Run).ToString() + " where application_id = " + HMIForm.CurrentApplicationID;
            HMIForm.ExecuteSQL(sStatement);
        }
        /// <summary>
        /// This function will process auto slave run sequence
        /// </summary>
        private void DoMasterSlave()
        {
            // Addresses every application whose master column equals the current id, not just this
            // one.
            string sStatement = "";
            if ((SequenceType)_currentSequenceRow["type"] == SequenceType.Calibrate)
            {
                // Databases above 3.21 get autocalibrate_run. For example, 3.21 itself still gets
                // autocalibrate.
                if (HMIForm.DatabaseVersion > 3.21f)
                {
                    sStatement = "send 'autocalibrate_run' to application where master = " + HMIForm.CurrentApplicationID;
                }
                else
                {
                    sStatement = "send 'autocalibrate' to application where master = " + HMIForm.CurrentApplicationID;
                }

                HMIForm.ExecuteSQL(sStatement);
            }
            else
            {
                // set active sequence/app
                sStatement = "update application set active_sequence = " + CurrentSequence.ToString() +
                             ",active_app = " + HMIForm.CurrentApplicationID.ToString() +
                             " where application_id = " + HMIForm.CurrentApplicationID;

                // The active sequence and application are stored before validate_run is sent to
                // the group.
                HMIForm.ExecuteSQL(sStatement);

                sStatement = "send 'validate_run' to application where master = " + HMIForm.CurrentApplicationID;
                HMIForm.ExecuteSQL(sStatement);
            }
        }
        /// <summary>
        /// This function will process auto master run sequence
        /// </summary>
        private void DoMasterOnly()
        {
            // Same commands as DoMasterSlave, addressed only to the current application.
            string sStatement = "";
            if ((SequenceType)_currentSequenceRow["type"] == SequenceType.Calibrate)
            {
                if (HMIForm.DatabaseVersion > 3.21f)
                {
                    sStatement = "send 'autocalibrate_run' to application where application_id =" + HMIForm.CurrentApplicationID;
                }
                else
                {
                    sStatement = "send 'autocalibrate' to application where application_id =" + HMIForm.CurrentApplicationID;
                }

                HMIForm.ExecuteSQL(sStatement);
            }
            else
            {
                // set active sequence/app
                sStatement = "update application set active_sequence = " + CurrentSequence.ToString() +
                             ",active_app = " + HMIForm.CurrentApplicationID.ToString() +
                             " where application_id = " + HMIForm.CurrentApplicationID;

                // active_sequence is written before validate_run, and the status column uses it to
                // decide which sequence is active.
                HMIForm.ExecuteSQL(sStatement);

                sStatement = "send 'validate_run' to application where application_id = " + HMIForm.CurrentApplicationID;
                HMIForm.ExecuteSQL(sStatement);
            }

        }
        /// <summary>
        /// This function stops the cal/val sequence
        /// </summary>
        private void DoStop()
        {
            string sStatement = "";

            // Resume goes to every entry of the current sequence, since no sqid is given, before
            // the stop command.
            sStatement = "send 'resume' to sequence_entry where application_id="
                                              + HMIForm.CurrentApplicationID +
                                              " and id=" + CurrentSequence.ToString();

            HMIForm.ExecuteSQL(sStatement);

            // Only Calibrate gets stopcalibrate. Every other type gets stopvalidate.
            if ((SequenceType)_currentSequenceRow["type"] == SequenceType.Calibrate)
            {
                sStatement = "send 'stopcalibrate' to application where application_id =" + HMIForm.CurrentApplicationID;
            }
            else
            {
                sStatement = "send 'stopvalidate' to application where application_id =" + HMIForm.CurrentApplicationID;
            }

            HMIForm.ExecuteSQL(sStatement);
        }
        /// <summary>
        /// This function starts the manual cal/val sequence
        /// </summary>
        private void DoStartManual()
        {
            string sStatement = "";

            // mode to HOLD
            sStatement = "update application set mode = 0 where application_id = " + HMIForm.CurrentApplicationID;
            HMIForm.ExecuteSQL(sStatement);

            // Calibration records the sequence and application as the autocal target, then sets
            // the results of the selected entry to wait before asking how to run.
            if ((SequenceType)_currentSequenceRow["type"] == SequenceType.Calibrate)
            {
                sStatement = "update application set autocal_seq = " + CurrentSequence.ToString() +
                             ", autocal_app = " + HMIForm.CurrentApplicationID.ToString() +
                             " where application_id = " + HMIForm.CurrentApplicationID;

                HMIForm.ExecuteSQL(sStatement);

                sStatement = "send 'SetStateOfResultsToWait' to sequence_entry where application_id="
                                  + HMIForm.CurrentApplicationID +
                                  " and id = " + CurrentSequence.ToString() +
                                  " and sqid = " + HMIForm.TableDataGrid.CurrentDataRow["sqid"].ToString();

                HMIForm.ExecuteSQL(sStatement);

                HMIForm._messageBox.Text = HMIForm.HMIText.GetScreenText(_screenID, 48);    // run sequence or stream?
                HMIForm._messageBox.Buttons = HMIMessageBox.HMIMessageBoxButtons.Choice;
                HMIForm._messageBox._btnChoice1.Text = HMIForm.HMIText.GetScreenText(_screenID, 46);    // seq
                HMIForm._messageBox._btnChoice2.Text = HMIForm.HMIText.GetScreenText(_screenID, 47);    // stream
                // Updates are blocked while the choice is open, so column changes during the
                // dialog do not redraw the keys.
                _updatedisabled = true;
                // OK leads to DoRunStream and any other result to DoRunSequence. Updates are
                // re-enabled before either runs.
                if (HMIForm._messageBox.DoModal() == DialogResult.OK)
                {
                    _updatedisabled = false;
                    DoRunStream();
                }
                else
                {
                    _updatedisabled = false;
                    DoRunSequence();
                }
            }
            else
            {
                // Validation records the autoval target only. No results are reset here.
                sStatement = "update application set autoval_seq = " + CurrentSequence.ToString() +
                    ", autoval_app = " + HMIForm.CurrentApplicationID.ToString() +
                    " where application_id = " + HMIForm.CurrentApplicationID;

                HMIForm.ExecuteSQL(sStatement);

                // only allow this when 4.40 or in a mixed sequence
                if(HMIForm.DatabaseVersion > 4.39f)
                {
                    HMIForm._messageBox.Text = HMIForm.HMIText.GetScreenText(_screenID, 48);    // run sequence or stream?
                    HMIForm._messageBox.Buttons = HMIMessageBox.HMIMessageBoxButtons.Choice;
                    HMIForm._messageBox._btnChoice1.Text = HMIForm.HMIText.GetScreenText(_screenID, 46);  // seq
                    HMIForm._messageBox._btnChoice2.Text = HMIForm.HMIText.GetScreenText(_screenID, 47);  // stream
                    _updatedisabled = true;
                    if (HMIForm._messageBox.DoModal() == DialogResult.OK)
                    {
                        _updatedisabled = false;
                        DoRunStream();
                    }
                    else
                    {
                        _updatedisabled = false;
                        DoRunSequence();
                    }
                }
                else
                {
                    _updatedisabled = false;
                    DoRunSequence();
                }
            }
        }
        /// <summary>
        /// This function will do a run stream.
        /// </summary>
        private void DoRunStream()
        {
            // A disabled entry runs only after the operator confirms with text 52. Cancel returns
            // before anything is sent.
            string sStatement = "";

            // check for a disable
            if ((bool)HMIForm.TableDataGrid.CurrentDataRow["enable"] == false)
            {
                // display message asking if you really want to run a disabled stream
                HMIForm._messageBox.Text = HMIForm.HMIText.GetScreenText(_screenID, 52); // run setup on streams box
                HMIForm._messageBox.Buttons = HMIMessageBox.HMIMessageBoxButtons.OKCancel;
                if (HMIForm._messageBox.DoModal() == DialogResult.OK)
                {
                    _updatedisabled = false;
                }
                else
                {
                    return;
                }
            }

            // resume current stream
            sStatement = "send 'resume' to sequence_entry where application_id="
                                          + HMIForm.CurrentApplicationID +
                                          " and id=" + CurrentSequence.ToString() +
                                          " and sqid = " + HMIForm.TableDataGrid.CurrentDataRow["sqid"].ToString() +
                                          ";send 'setalways' to sequence_entry where application_id="
                                          + HMIForm.CurrentApplicationID +
                                          " and id=" + CurrentSequence.ToString() +
                                          " and sqid = " + HMIForm.TableDataGrid.CurrentDataRow["sqid"].ToString();

            // Resume and setalways for the selected entry go as two statements joined by ";" in
            // one call.
            HMIForm.ExecuteSQL(sStatement);

            // send back to idle
            if ((SequenceType)_currentSequenceRow["type"] == SequenceType.Calibrate)
            {
                sStatement = "send 'manualcalibrate' to application where application_id =" + HMIForm.CurrentApplicationID;
                HMIForm.ExecuteSQL(sStatement);
            }
            else
            {
                sStatement = "send 'validate_manual' to application where application_id =" + HMIForm.CurrentApplicationID;
                HMIForm.ExecuteSQL(sStatement);
            }

            // Analysis is restarted only from Hold or ReprocessHold. Any other mode is left as it
            // is.
            if ((int)HMIForm.HMITables.CurrentApplicationRow["mode"] == (int)ApplicationMode.Hold ||
                (ApplicationMode)HMIForm.HMITables.CurrentApplicationRow["mode"] == ApplicationMode.ReprocessHold)
            {
                // start analysis
                sStatement = "update application set mode = " + ((int)ApplicationMode.Run).ToString() +
                             " where application_id = " + HMIForm.CurrentApplicationID;

                HMIForm.ExecuteSQL(sStatement);
            }
        }
       /// <summary>
       /// This function will do a run sequence.
       /// </summary>
        private void DoRunSequence()
        {
            // Same as DoRunStream, but with no enable check and no setalways, so only the selected
            // entry is resumed.
            string sStatement = "";

            // resume current stream
            sStatement = "send 'resume' to sequence_entry where application_id="
                                          + HMIForm.CurrentApplicationID +
                                          " and id=" + CurrentSequence.ToString() +
                                          " and sqid = " + HMIForm.TableDataGrid.CurrentDataRow["sqid"].ToString();

            HMIForm.ExecuteSQL(sStatement);

            // send back to idle
            if ((SequenceType)_currentSequenceRow["type"] == SequenceType.Calibrate)
            {
                sStatement = "send 'manualcalibrate' to application where application_id =" + HMIForm.CurrentApplicationID;
                HMIForm.ExecuteSQL(sStatement);
            }
            else
            {
                sStatement = "send 'validate_manual' to application where application_id =" + HMIForm.CurrentApplicationID;
                HMIForm.ExecuteSQL(sStatement);
            }

            if ((int)HMIForm.HMITables.CurrentApplicationRow["mode"] == (int)ApplicationMode.Hold ||
                (ApplicationMode)HMIForm.HMITables.CurrentApplicationRow["mode"] == ApplicationMode.ReprocessHold)
            {
                // start analysis
                sStatement = "update application set mode = " + ((int)ApplicationMode.Run).ToString() +
                             " where application_id = " + HMIForm.CurrentApplicationID;

                // Mode is set to Run only when the locally held mode is Hold or ReprocessHold.
                HMIForm.ExecuteSQL(sStatement);
            }
        }
        /// <summary>
        /// This function will process auto sequence run.
        /// </summary>
        private void DoStartAuto()
        {
            // Read before the update so the master check below uses the row as currently held.
            DataRow appRow = HMIForm.HMITables.CurrentApplicationRow;

            if ((SequenceType)_currentSequenceRow["type"] == SequenceType.Calibrate)
            {
                string sql = "update application set autocal_seq = " + CurrentSequence.ToString() +
                             ", autocal_app = " + HMIForm.CurrentApplicationID.ToString() +
                             " where application_id = " + HMIForm.CurrentApplicationID;

                // Calibration stores the sequence and application in the autocal columns.
                HMIForm.ExecuteSQL(sql);
            }
            else
            {
                string sql = "update application set autoval_seq = " + CurrentSequence.ToString() +
                             ", autoval_app = " + HMIForm.CurrentApplicationID.ToString() +
                             " where application_id = " + HMIForm.CurrentApplicationID;

                // Every other type stores them in the autoval columns.
                HMIForm.ExecuteSQL(sql);
            }

            
            // check if master or slave if more than one connected
            if (appRow.IsNull("master") == false && (int)appRow["master"] == HMIForm.CurrentApplicationID)
            {
                // Only an application whose master column holds its own id gets the choice. OK
                // runs it alone, and any other result also sends the command to every application
                // naming it as master.
                HMIForm._messageBox.Text = HMIForm.HMIText.GetScreenText(_screenID, 48); // run sequence or stream?
                HMIForm._messageBox.Buttons = HMIMessageBox.HMIMessageBoxButtons.Choice;
                HMIForm._messageBox._btnChoice1.Text = HMIForm.HMIText.GetScreenText(_screenID, 40);    // master only
                HMIForm._messageBox._btnChoice2.Text = HMIForm.HMIText.GetScreenText(_screenID, 41);    // master + slaves
                _updatedisabled = true;
                if (HMIForm._messageBox.DoModal() == DialogResult.OK)
                {
                    _updatedisabled = false;
                    DoMasterOnly();
                }
                else
                {
                    _updatedisabled = false;
                    DoMasterSlave();
                }
            }
            else
            {
                // An application that is not its own master, or has a null master, runs alone.
                DoMasterOnly();
            }
        }

        #endregion


        #endregion // Methods

        #region Properties
        /// <summary>
        /// CurrentSequence
        /// </summary>
        public int CurrentSequence
        {
            get { return _currentSequence; }
            // Setting the id does not re-filter the views. Callers follow it with SetFilter.
            set { _currentSequence = value; }
        }
        #endregion // Properties

        #region Helpers
        /// <summary>
        /// SetupTableDataGrid
        /// </summary>
        private void SetupTableDataGrid()
        {
            // Columns are built only when the application has sequences. Otherwise the table and
            // all eight keys are hidden.
            if (dvSequence.Count > 0)
            {
                List<ColumnStyle> columnStyles = new List<ColumnStyle>();
                // Column widths are multiplied by this factor. For example, a factor of 2 gives
                // widths of 20, 140, 140 and 140.
                int scale = HMIForm._lcdScalingFactor;

                System.Collections.Generic.List<string> ffDataDecodeList = new System.Collections.Generic.List<string>(); //Create List<string>  
                // Column names passed together with the Status column below.
                ffDataDecodeList.Add("screenstatus");
                ffDataDecodeList.Add("stream_state");
                ffDataDecodeList.Add("state");

                // Each column's text comes from a delegate that reads the dvSequenceEntry row at
                // the grid row index.
                columnStyles.Add(new ColumnStyle(" ", "", "enable", 10 * scale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetEnableforTableView)));
                columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, 123), "", "stream_id", 70 * scale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetStreamNameforTableView)));
                columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, 122), "", "method_id", 70 * scale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetMethodNameforTableView)));
                columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 7), "", "screenstatus", 70 * scale, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetStatusforTableView), ffDataDecodeList));

                HMIForm.TableDataGrid.ColumnStyles = columnStyles;

                // The grid is given the whole table. The delegates index that table's DefaultView,
                // which is dvSequenceEntry, by grid row.
                HMIForm.TableDataGrid.DataTable = _sequence_entry;
                // The cursor starts on the first entry, which ShowEnableKey then labels F2 from.
                HMIForm.TableDataGrid.CurrentTableRowIndex = 0;             // set cursor to first row
                HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * scale, "Value", 200 * scale);

                ShowTable(true);
            }
            else
            {
                ShowTable(false);

                ShowFunctionKeys(false, false, false, false, false, false, false, false);
            }
        }
        /// <summary>
        /// Release Resources used by this class.
        /// </summary>
        protected override void Release()
        {
            // Both tables are disposed and cleared so a second Release skips them.
            if (_sequence != null)
            {
                _sequence.Dispose();
                _sequence = null;
            }
            if (_sequence_entry != null)
            {
                // Removing a new delegate for the same method and instance removes the one added
                // in the constructor.
                _sequence_entry.ColumnChanged -= new DataColumnChangeEventHandler(OnSequenceEntryColumnChanged);
                _sequence_entry.Dispose();
                _sequence_entry = null;
            }
            // The application table is not disposed here. Without this removal it would keep
            // calling a released screen.
            HMIForm.HMITables.application.ColumnChanged -= new DataColumnChangeEventHandler(OnApplicationColumnChanged);

            base.Release();
        }

        private string GetStreamNameforTableView(int rowIndex, int colIndex)
        {
            // rowIndex counts rows of the filtered, sorted entry view, not of the table.
            System.Data.DataRow row = this.dvSequenceEntry[rowIndex].Row;
            string streamName = "";

            if (row.IsNull("stream_id") == false)
            {
                // Shows id and name, for example "3:" followed by the name of stream 3. A null
                // stream_id gives an empty cell.
                streamName = row["stream_id"] + ":" + HMIForm.HMITables.GetStreamName(HMIForm.CurrentApplicationID, (int)row["stream_id"]);
            }

            return streamName;
        }

        private string GetMethodNameforTableView(int rowIndex, int colIndex)
        {
            System.Data.DataRow row = this.dvSequenceEntry[rowIndex].Row;
            string methodName = "";

            if (row.IsNull("method_id") == false)
            {
                // A null method_id gives an empty cell.
                methodName = HMIForm.HMITables.getMethodName(HMIForm.CurrentApplicationID, (int)row["method_id"]);
            }

            return methodName;
        }

        private string GetEnableforTableView(int rowIndex, int colIndex)
        {
            System.Data.DataRow row = this.dvSequenceEntry[rowIndex].Row;
            string enable = "";

            if (row.IsNull("enable") == false)
            {
                // A star marks a disabled entry and a blank marks an enabled one. A null enable
                // gives an empty string.
                if ((bool)row["enable"] == false)
                {
                    enable = "*";
                }
                else
                {
                    enable = " ";
                }
            }

            return enable;
        }

        private string GetStatusforTableView(int rowIndex, int colIndex)
        {
            System.Data.DataRow row = this.dvSequenceEntry[rowIndex].Row;
            // Dashes are shown when no case below sets a text.
            string state = "------";

            if (row != null)
            {
                // Disabled overrides every other state.
                if (row.IsNull("enable") == false && (bool)row["enable"] == false)
                {
                    state = "Disabled";
                }
                else if (this.CurrentSequence != int.Parse(HMIForm.HMITables.CurrentApplicationRow["active_sequence"].ToString()))
                {
                    // For a sequence other than the application's active_sequence, only the
                    // current markers Curr, C,N and C,S show Skip. Everything else shows dashes.
                    if (row.IsNull("screenstatus") == false)
                    {
                        switch (row["screenstatus"].ToString())
                        {
                            case "Curr":
                            case "C,N":
                            case "C,S":
                                state = HMIForm.HMIText.GetScreenText(ScreenID.Common, 9); // Skip
                                break;
                            default:
                                state = "------";
                                break;
                        }
                    }
                }
                else
                {
                    // In the active sequence, while the stream is in RUN state, current markers
                    // show Skip and Alwy shows On.
                    if (row.IsNull("stream_state") == false && (int)row["stream_state"] == (int)StreamStates.RUN)
                    {
                        if (row.IsNull("screenstatus") == false)
                        {
                            switch (row["screenstatus"].ToString())
                            {
                                case "Curr":
                                case "C,N":
                                case "C,S":
                                    state = HMIForm.HMIText.GetScreenText(ScreenID.Common, 9); // Skip
                                    break;
                                case "Alwy":
                                    state = HMIForm.HMIText.GetScreenText(ScreenID.Common, 8); // On
                                    break;
                                default:
                                    state = "------";
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // In the active sequence, when the stream is not in RUN state, current
                        // markers show Running, Step and Once show Off, and Alwy shows On.
                        switch (row["screenstatus"].ToString())
                        {
                            case "Curr":
                            case "C,N":
                            case "C,S":
                                state = HMIForm.HMIText.GetScreenText(ScreenID.Common, 11); // Running
                                break;
                            case "Step":
                            case "Once":
                                state = HMIForm.HMIText.GetScreenText(ScreenID.Common, 10); // Off
                                break;
                            case "Alwy":
                                state = HMIForm.HMIText.GetScreenText(ScreenID.Common, 8); // On
                                break;
                            default:
                                state = "------";
                                break;
                        }
                    }
                }

                // REPR check
                if (row.IsNull("run_type") == false
                    && ((int)row["run_type"] & (int)SeqLineRunType.ReprocessSequence) == (int)SeqLineRunType.ReprocessSequence)
                {
                    state = "REPR:" + state;
                }
            }
            return state;
        }

        /// <summary>
        /// Get the database revision.
        /// </summary>
        private string GetDatabaseRevision()
        {
            string sRev = string.Empty;
            // The revision comes from the first row of system_control's default view. Null gives
            // an empty string.
            DataRow dbverrow = HMIForm.HMITables.system_control.DefaultView[0].Row;
            if (dbverrow.IsNull("revision") == false)
            {
                sRev = dbverrow["revision"].ToString();
            }
            return sRev;
        }

        /// <summary>
        /// SetFilter
        /// </summary>
        private void SetFilter()
        {
            // With no sequence table the views stay as they are and nothing is redrawn.
            if (this._sequence != null)
            {
                dvSequence = this._sequence.DefaultView;
                // Sorting by id lets Find in ShowSequence and DoNextSequence look up sequence ids.
                dvSequence.RowFilter = "application_id = " + HMIForm.CurrentApplicationID;
                dvSequence.Sort = "id";
            }
            else
            {
                return;
            }

            // Only a zero id is replaced, with the lowest id of this application. A nonzero id is
            // kept as given.
            if (dvSequence.Count > 0 && CurrentSequence == 0)
            {
                CurrentSequence = (int)dvSequence[0].Row["id"];
            }

            if (this._sequence_entry != null)
            {
                dvSequenceEntry = this._sequence_entry.DefaultView;
                // For example, application 1 and sequence 5 give "application_id = 1 and id = 5".
                // The sort replaces the constructor's "id,sqid".
                dvSequenceEntry.RowFilter = "application_id = " + HMIForm.CurrentApplicationID + " and id = " + CurrentSequence;
                dvSequenceEntry.Sort = "application_id , sqid ASC";
            }

            // Order matters: ShowSequence sets _currentSequenceRow, which UpdateFunctionKeys then
            // reads.
            SetupTableDataGrid();
            ShowSequence();
            UpdateFunctionKeys();
        }
        /// <summary>
        /// DoNextSequence
        /// </summary>
        private void DoNextSequence()
        {
            if (dvSequence != null && dvSequence.Count > 0)
            {
                // Find returns the position of CurrentSequence in the id-sorted view, or -1 if it
                // is absent.
                int index = dvSequence.Find(CurrentSequence);
                DataRow dataRow = null;
                // The last position wraps to the first. For example, ids 3, 5, 9 with current 9
                // give index 2, which equals Count-1, so 3 is chosen. An index of -1 picks
                // position 0. A single sequence picks itself.
                if (index < dvSequence.Count - 1)
                {
                    dataRow = dvSequence[index + 1].Row;
                }
                else
                {
                    dataRow = dvSequence[0].Row;
                }
                CurrentSequence = (int)dataRow["id"];
                SetFilter();
            }
        }
        /// <summary>
        /// Return type of current sequence.
        /// </summary>
        private SequenceType GetCurrentSeqType()
        {
            // The key is (current application id, curr_seq from the application row). Rows.Find
            // needs the returned table to have a primary key on those two columns.
            object[] objs = new object[] { HMIForm.CurrentApplicationID, int.Parse(HMIForm.HMITables.CurrentApplicationRow["curr_seq"].ToString()) };
            System.Data.DataTable CheckType = LocalHMIForm._dbConnection.CreateActiveTable("select application_id, id, name, type from sequence ");

            System.Data.DataRow rowCheck = CheckType.Rows.Find(objs);

            return (SequenceType)rowCheck["type"];
        }
        /// <summary>
        /// Clear Status
        /// </summary>
        private void ClearStatus()
        {
            // Status is cleared only when the application's curr_seq is of type Normal or Mixed.
            if (GetCurrentSeqType() == SequenceType.Normal || GetCurrentSeqType() == SequenceType.Mixed)
            {
                string sStatement;
                // Each status column is zeroed only if the application table has it.
                if (HMIForm.HMITables.application.Columns.Contains("cal_status"))
                {
                    sStatement = "update application set cal_status=0 where application_id = " + HMIForm.CurrentApplicationID;
                    HMIForm.ExecuteSQL(sStatement);
                }
                if (HMIForm.HMITables.application.Columns.Contains("val_status"))
                {
                    sStatement = "update application set val_status= 0 where application_id = " + HMIForm.CurrentApplicationID;
                    HMIForm.ExecuteSQL(sStatement);
                }
                if (HMIForm.HMITables.application.Columns.Contains("calval_status"))
                {
                    sStatement = "update application set calval_status=0 where application_id = " + HMIForm.CurrentApplicationID;
                    HMIForm.ExecuteSQL(sStatement);
                }
            }
        }
        /// <summary>
        /// Show Sequence. 
        /// <remarks>Sets the current sequence and the test text to indicate the state.
        /// </remarks>
        /// </summary>
        private void ShowSequence()
        {
            object[] objs = new object[] { CurrentSequence };
            // Find works because dvSequence is sorted by id. An id that is not found leaves
            // _currentSequenceRow and the header unchanged.
            int index = dvSequence.Find(objs);
            if (index >= 0)
            {
                _currentSequenceRow = dvSequence[index].Row;
                string state = string.Empty;
                
                // The header is written only for a row with both a type and a name.
                if (_currentSequenceRow.IsNull("type") == false && _currentSequenceRow.IsNull("name") == false)
                {
                    if ((SequenceType)_currentSequenceRow["type"] == SequenceType.Calibrate)
                    {
                        // Calibration reads cal_status, or calval_status when the table has no
                        // cal_status column. A null value leaves cvstatus as it was.
                        if (HMIForm.HMITables.application.Columns.Contains("cal_status"))
                        {
                            if (HMIForm.HMITables.CurrentApplicationRow.IsNull("cal_status") == false)
                            {
                                cvstatus = (CalValState)HMIForm.HMITables.CurrentApplicationRow["cal_status"]; // valState from application
                            }
                        }
                        else
                        {
                            if (HMIForm.HMITables.CurrentApplicationRow.IsNull("calval_status") == false)
                            {
                                cvstatus = (CalValState)HMIForm.HMITables.CurrentApplicationRow["calval_status"]; // valState from application
                            }
                        }
                        switch (cvstatus)
                        {
                            case CalValState.Unknown:
                                {
                                    state = HMIForm.HMIText.GetScreenText(ScreenID.Common, 60);
                                }
                                break;
                            case CalValState.Wait:
                                {
                                     state = HMIForm.HMIText.GetScreenText(ScreenID.CalibrationSequenceScreen, 29); // wait
                                }
                                break;
                            case CalValState.Pass:
                            case CalValState.Accepted:
                                {
                                    state = HMIForm.HMIText.GetScreenText(ScreenID.CalibrationSequenceScreen, 44); // Cal complete with passing stream.
                                }
                                break;
                            case CalValState.Fail:
                                {
                                    // Fail shows the enum name as it is, with no screen text.
                                    state = cvstatus.ToString();
                                }
                                break;
                            case CalValState.Stop:
                                {
                                    state = HMIForm.HMIText.GetScreenText(ScreenID.CalibrationSequenceScreen, 53); // Sequence stopped.
                                }
                                break;
                            default:
                                {
                                    state = HMIForm.HMIText.GetScreenText(ScreenID.Common, 60);
                                }
                                break;
                        }
                        // The header is the CalibrationSequence text followed by ": ", the
                        // sequence name, a space and the state text.
                        SetTopText1Combined((int)TableScreenText.CalibrationSequence, ": " + _currentSequenceRow["name"].ToString() + " " + state);
                    }
                    else
                    {
                        // Every type other than Calibrate reads val_status, or calval_status when
                        // val_status is missing.
                        if (HMIForm.HMITables.application.Columns.Contains("val_status"))
                        {
                            if (HMIForm.HMITables.CurrentApplicationRow.IsNull("val_status") == false)
                            {
                                cvstatus = (CalValState)HMIForm.HMITables.CurrentApplicationRow["val_status"]; // valState from application
                            }
                        }
                        else
                        {
                            if (HMIForm.HMITables.CurrentApplicationRow.IsNull("calval_status") == false)
                            {
                                cvstatus = (CalValState)HMIForm.HMITables.CurrentApplicationRow["calval_status"]; // valState from application
                            }
                        }
                        switch (cvstatus)
                        {
                            case CalValState.Unknown:
                                {
                                    state = HMIForm.HMIText.GetScreenText(ScreenID.Common, 60);
                                }
                                break;
                            case CalValState.Wait:
                                {
                                    state = HMIForm.HMIText.GetScreenText(ScreenID.CalibrationSequenceScreen, 34); // wait
                                }
                                break;
                            case CalValState.Accepted:
                            case CalValState.Pass:
                                {
                                    state = HMIForm.HMIText.GetScreenText(ScreenID.CalibrationSequenceScreen, 43); // validate complete
                                }
                                break;
                            case CalValState.Fail:
                                {
                                    state = cvstatus.ToString();
                                }
                                break;
                            case CalValState.Stop:
                                {
                                    state = HMIForm.HMIText.GetScreenText(ScreenID.CalibrationSequenceScreen, 53); // Stop
                                }
                                break;
                            default:
                                {
                                    state = HMIForm.HMIText.GetScreenText(ScreenID.Common, 60);
                                }
                                break;
                        }
                        // Same layout as the calibration header, under the ValidationSequence
                        // text.
                        SetTopText1Combined((int)TableScreenText.ValidationSequence, ": " + _currentSequenceRow["name"].ToString() + " " + state);
                    }
                    ShowTopText1(true);
                }
            }

        }
        /// <summary>
        /// Show enable/disable.
        /// </summary>
        /// <param name="rowIndex"></param>
        private void ShowEnableKey(int rowIndex)
        {
            // A row index of -1 means no cursor row, and then F2 is left as it is.
            if (rowIndex > -1 && dvSequenceEntry.Count > 0)
            {
                DataRow row = dvSequenceEntry[rowIndex].Row;
                if (row != null)
                {
                    bool stenable = false;
                    if (row.IsNull("enable") == false)
                    {
                        stenable = (bool)row["enable"];
                    }
                    // The label names the action a press would take: Disable for an enabled entry,
                    // and Enable for a disabled or null one.
                    if (stenable)
                    {
                        this.SetFunctionKeyText(Keys.F2, ScreenID.CalibrationSequenceScreen, (int)CalibrationValidationText.DisableText);
                    }
                    else
                    {
                        this.SetFunctionKeyText(Keys.F2, ScreenID.CalibrationSequenceScreen, (int)CalibrationValidationText.EnableText);
                    }
                    this.TagFunctionKey(Keys.F2, FunctionKeyTags.Enable);
                    this.ShowFunctionKey2(true);
                }
            }
        }        
        /// <summary>
        /// Toggle enable for current stream.
        /// </summary>
        private void DoEnableStream()
        {
            // Works on the row under the grid cursor.
            DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
            bool stenable = false;
            if (row.IsNull("enable") == false)
            {
                stenable = (bool)row["enable"];
            }
            // A null enable counts as false, so the first press sets it to true. The change raises
            // ColumnChanged, which refreshes the keys and repaints the grid.
            row["enable"] = !stenable;
        }

       

        #endregion // Helpers
    }
}
