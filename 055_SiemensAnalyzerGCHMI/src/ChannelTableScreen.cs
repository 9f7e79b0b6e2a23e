/*
 * Displays the channel rows for the current application and method in a grid, with detector names
 * looked up from a detector table. The constructor loads the channel and detector tables and
 * filters both by the current IDs. It also finds the matching method row, attaches column-change
 * handlers and binds the grid. Function keys do three jobs: F3 and F5 toggle per-channel flags, F4
 * edits three timing values of the selected row in a modal box, and F6 edits the method's
 * injection lag and cycle length. Method values are copied into added channel columns by
 * FillInMethodInfo, and Release unhooks the handlers and disposes the tables loaded here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Anything not handled here is left to TableScreenBase's Update, ProcessKey,
    /// OnSelectionChanged and Release.
    /// </summary>
    class ChannelTableScreen : TableScreenBase
    {
        /// <summary>
        /// Channel rows with every stored column, plus the three string columns added in the
        /// constructor; the grid binds to this table.
        /// </summary>
        private DataTable _channel;
        /// <summary>
        /// Shared method table taken from HMIForm.HMITables, so Release only detaches the handler
        /// and does not dispose it.
        /// </summary>
        private DataTable _method;
        /// <summary>
        /// Detector rows (application_id, id, name) that GetName searches with a two-part key.
        /// </summary>
        private DataTable _app_detector;

        /// <summary>
        /// Method row matching the current application and method, or null when none matches;
        /// Update and F6 then skip the method values.
        /// </summary>
        private DataRow _methodRow;

        /// <summary>
        /// Default views of the two loaded tables; GetName and GetID index grid rows through
        /// dvchan, so it must be set before the grid draws.
        /// </summary>
        private DataView dvchan = null;
        private DataView dvdet = null;

        #region -- Construction and data set up --
        public ChannelTableScreen(
            LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Keeps OnSelectionChanged from touching keys until SetupTableDataGrid has bound the
            // table and clears this flag.
            _ignoreSelectionChange = true;

            _screenID = ScreenID.ChannelTableScreen;
            HMIForm._pnlMethodKey.Visible = true;

            _channel = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement("channel"));

            string query = "select application_id, id, name from app_detector "
                                 + " order by id";
            _app_detector = LocalHMIForm._dbConnection.CreateActiveTable(query);

            _method = HMIForm.HMITables.method;

            // Runs before the extra columns exist; it also calls UpdateFunctionKeys, which reads
            // dvchan.Count.
            SetFilter();

            _method.ColumnChanged += new DataColumnChangeEventHandler(OnMethodColumnChange);
            _channel.ColumnChanged += new DataColumnChangeEventHandler(OnChannelColumnChange);


            // In-memory columns that hold values copied from the method row, so each channel row
            // carries them; they are typed as strings.
            DataColumn dcName = new DataColumn("name", Type.GetType("System.String"));
            _channel.Columns.Add(dcName);

            DataColumn dcInjectionLag = new DataColumn("injection_lag", Type.GetType("System.String"));
            _channel.Columns.Add(dcInjectionLag);

            DataColumn dcCycleLength = new DataColumn("cycle_length", Type.GetType("System.String"));
            _channel.Columns.Add(dcCycleLength);

            // Must follow the column additions, because FillInMethodInfo inside it writes into
            // those columns.
            SetupTableDataGrid();

            Update();

            // Runs selection handling once for the starting row now that the suppress flag is
            // cleared.
            OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));
        }


        private void SetFilter()
        {

            if (_channel != null)
            {
                dvchan = _channel.DefaultView;
                // The filter is built by concatenation, e.g. application 2 and method 5 gives
                // "application_id = 2 and method_id = 5".
                dvchan.RowFilter = "application_id = " + HMIForm.CurrentApplicationID + " and method_id = " + HMIForm.CurrentMethodID;
                dvchan.Sort = "application_id, Method_id, channel ASC";
            }
            if (_app_detector != null)
            {
                dvdet = _app_detector.DefaultView;
                dvdet.RowFilter = "application_id = " + HMIForm.CurrentApplicationID;
                dvdet.Sort = "application_id, id ASC";

            }



            object[] keyValues = new object[2];
            keyValues[0] = HMIForm.CurrentApplicationID;
            keyValues[1] = HMIForm.CurrentMethodID;
            // Rows.Find needs a primary key on _method of application ID then method ID; it
            // returns null when no row matches.
            _methodRow = _method.Rows.Find(keyValues);

            // Key states are refreshed because the new filter can change how many rows are
            // visible.
            UpdateFunctionKeys();
        }
        #endregion

        #region -- Overrides Update, UpdateFunctionKeys, and CurrentApplicationChanged --
        public override void Update()
        {
            // Every text is hidden first, so only the ones shown below remain after a change of
            // method.
            ShowAllTexts(false);
            // show data
            SetTopText1(1);
            ShowTopText1(true);

            // show columns labels
            if (_methodRow != null)
            {
                // Builds one header line of the form label:value for injection lag and cycle
                // length, reusing screen texts 23 and 24.
                string tst = HMIForm.HMIText.GetScreenText(_screenID, 23) + ":" + _methodRow["injection_lag"].ToString()
                             + "  " + HMIForm.HMIText.GetScreenText(_screenID, 24) + ":" + _methodRow["cycle_length"].ToString();
                SetTopText2Combined(3, tst);
                ShowTopText2(true);
            }

            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            // All eight keys are hidden, then the base class shows its own, then this screen adds
            // the row-dependent ones.
            ShowFunctionKeys(false, false, false, false, false, false, false, false);

            base.UpdateFunctionKeys();

            // The F3 to F6 keys appear only when the filtered view has rows and no cell is being
            // edited.
            if (_channel != null && dvchan.Count > 0 && HMIForm.TableDataGrid.Editing == false)
            {
                ShowEnableKeys(HMIForm.TableDataGrid.CurrentDataRow);

                SetFunctionKeyText(Keys.F4, 12);
                SetFunctionKeyText(Keys.F6, 13);

                ShowFunctionKey4(true);
                ShowFunctionKey6(true);
                ShowFunctionKey1(false);
                
            }
            // F1 is hidden in every case, overriding anything the base class showed.
            ShowFunctionKey1(false);
        }

        public override void CurrentApplicationChanged(object sender, EventArgs e)
        { // just reset the filter
            // SetFilter must run first, because FillInMethodInfo and Update read the _methodRow it
            // sets.
            SetFilter();  
            FillInMethodInfo();
            Update();
        }
        public override void CurrentMethodChanged(object sender, EventArgs e)
        { // just reset the filter
            SetFilter();
            FillInMethodInfo();
            Update();
        }
        /// <summary>
        /// Fires on any column change of the shared method table, such as the F6 writes, so the
        /// copied values and header stay in step.
        /// </summary>
        public void OnMethodColumnChange(object sender, DataColumnChangeEventArgs e)
        {
            FillInMethodInfo();
            Update();
        }

        protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            // Checks the unfiltered _channel row count, not dvchan, before relabelling F3 and F5.
            if (!_ignoreSelectionChange)
                if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    if (_channel != null && _channel.Rows.Count > 0)
                    {
                        ShowEnableKeys(HMIForm.TableDataGrid.CurrentDataRow);
                    }
                }
            base.OnSelectionChanged(sender, e);
        }

        private void OnChannelColumnChange(object sender, DataColumnChangeEventArgs e)
        {
            // Only edits to "enable" relabel the keys, so F3 text follows the flag however it
            // changes.
            if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                if (e.Column.ColumnName == "enable")
                    ShowEnableKeys(HMIForm.TableDataGrid.CurrentDataRow);
        }

        public override bool ProcessKey(Keys key)
        {
            // A key left unused here is passed to the base class.
            bool used = false;

            switch (key)
            {
                case Keys.F3: // enable disable
                    if (HMIForm.TableDataGrid.Editing == false && HMIForm.TableDataGrid.CurrentDataRow != null)
                    {
                        DataRow currentRow = HMIForm.TableDataGrid.CurrentDataRow;
                        bool enable = false;
                        // A null flag counts as false, so the first press on such a row sets it
                        // true.
                        if (currentRow.IsNull("enable") == false)
                            enable = (bool)currentRow["enable"];
                        currentRow["enable"] = !enable;

                        ShowEnableKeys(HMIForm.TableDataGrid.CurrentDataRow);
                        used = true;
                    }

                    break;
                case Keys.F4:
                    // F4 shows the selected row's acquisition delay, run duration and sample rate
                    // with "F2" format and writes all three back only on OK; a cancel still counts
                    // as handled.
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table
                                && HMIForm.TableDataGrid.Editing == false)
                    {
                        _frmHMI._editBox.SetupTitle(" ");
                        _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID, 23),
                            HMIForm.TableDataGrid.CurrentDataRow["acquisition_delay"], "F2",
                            HMIForm.HMIText.GetScreenText(_screenID, 24),
                            HMIForm.TableDataGrid.CurrentDataRow["run_duration"], "F2",
                            HMIForm.HMIText.GetScreenText(_screenID, 25),
                            HMIForm.TableDataGrid.CurrentDataRow["sample_rate"], "F2");

                        // Centres the box on the form: a form 800 wide and a box 300 wide gives an
                        // offset of 250 added to the form's X.
                        int lx = (_frmHMI.Size.Width - _frmHMI._editBox.Size.Width) / 2;
                        int ly = (_frmHMI.Size.Height - _frmHMI._editBox.Size.Height) / 2;
                        _frmHMI._editBox.Location = new Point(_frmHMI.Location.X + lx, _frmHMI.Location.Y + ly);
                        if (_frmHMI._editBox.DoModal() == DialogResult.OK)
                        {
                            HMIForm.TableDataGrid.CurrentDataRow["acquisition_delay"] = _frmHMI._editBox.GetAttribute1();
                            HMIForm.TableDataGrid.CurrentDataRow["run_duration"] = _frmHMI._editBox.GetAttribute2();
                            HMIForm.TableDataGrid.CurrentDataRow["sample_rate"] = _frmHMI._editBox.GetAttribute3();
                        }
                        used = true;
                    }
                    break;
                case Keys.F5: // apply baseline
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table
                                && HMIForm.TableDataGrid.Editing == false)
                    {
                        DataRow currentRow = HMIForm.TableDataGrid.CurrentDataRow;
                        bool apply = false;
                        // Same null-as-false toggle as F3, applied to apply_baseline.
                        if (currentRow.IsNull("apply_baseline") == false)
                            apply = (bool)currentRow["apply_baseline"];
                        currentRow["apply_baseline"] = !apply;

                        ShowEnableKeys(HMIForm.TableDataGrid.CurrentDataRow);
                        used = true;
                    }
                break;
                case Keys.F6: // injection lag and cycle length
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table
                                && HMIForm.TableDataGrid.Editing == false)
                    {
                        _frmHMI._editBox.SetupTitle("  ");
                        // Only two of the box's three attributes are used; the third is passed as
                        // null.
                        _frmHMI._editBox.SetupAttributes(" Injection lag", HMIForm.TableDataGrid.CurrentDataRow["injection_lag"], "F2",
                            " Cycle length", HMIForm.TableDataGrid.CurrentDataRow["cycle_length"], "F2",
                            null, null, null);
                        int lx = (_frmHMI.Size.Width - _frmHMI._editBox.Size.Width) / 2;
                        int ly = (_frmHMI.Size.Height - _frmHMI._editBox.Size.Height) / 2;
                        _frmHMI._editBox.Location = new Point(_frmHMI.Location.X + lx, _frmHMI.Location.Y + ly);
                        // The values go to the method row, not the channel row, which raises
                        // OnMethodColumnChange and copies them into every channel row.
                        if (_frmHMI._editBox.DoModal() == DialogResult.OK && _methodRow != null)
                        {
                            _methodRow["injection_lag"] = _frmHMI._editBox.GetAttribute1();
                            _methodRow["cycle_length"] = _frmHMI._editBox.GetAttribute2();

                        }
                    }
                    // Set outside the condition, so F6 is consumed even while editing or outside
                    // table view.
                    used = true;
                    break;
            }

            if (!used)
            {
                used = base.ProcessKey(key);
            }


            return used;
        }

        #endregion

        #region -- Functions and Callbacks --

        /// <summary>
        /// Builds the six column styles, runs a first copy of the method values, binds _channel and
        /// enables selection handling.
        /// </summary>
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> ColumnStyles = new List<ColumnStyle>();




            // Widths scale with the LCD factor; with factor 2 the channel column becomes 40 wide.
            int scale = HMIForm._lcdScalingFactor;


            List<string> disableEditColumns = new List<string>();
            // This list naming "enable" is passed only to the channel column's style.
            disableEditColumns.Add("enable");

            // Channel and name cells get their text from the GetID and GetName callbacks instead
            // of raw column values.
            ColumnStyles.Add(new ColumnStyle("#", "", "channel", 20*scale, HMIEditType.NotEditable, true, GetID, disableEditColumns));       

            ColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 22), "", "name", 60*scale, HMIEditType.NotEditable, true, GetName));

            ColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 23), "", "acquisition_delay", 40*scale, "F1", HMIEditType.NotEditable, true));
            ColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 24), "", "run_duration", 40*scale, "F1", HMIEditType.NotEditable, true));
            ColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 25), "", "sample_rate", 40*scale, HMIEditType.NotEditable, true));
            ColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 33), "", "apply_baseline", 40*scale, HMIEditType.NotEditable, true));
            
            HMIForm.TableDataGrid.ColumnStyles = ColumnStyles;


            // Copies method values before binding, so the first paint already has them.
            FillInMethodInfo();

            HMIForm.TableDataGrid.DataTable = _channel;
            _ignoreSelectionChange = false;
            ShowTable(true);
        }

        protected override void Release()
        {
            if (_channel != null)
            {
                // _channel is set to null afterwards so later null checks in this class skip it.
                _channel.Dispose();
                _channel.ColumnChanged -= new DataColumnChangeEventHandler(OnChannelColumnChange);
                _channel = null;
            }

            if (_app_detector != null)
            {
                _app_detector.Dispose();
                _app_detector = null;
            }

            if (_method != null)
            {
                // Only the handler is removed, since this table is shared with other screens.
                _method.ColumnChanged -= new DataColumnChangeEventHandler(OnMethodColumnChange);
            }
            ClearAllFunctionKeyTags();

            base.Release();
        }

        /// <summary>
        /// Maps a grid row index through dvchan to its channel row, then finds the detector by
        /// detectorapp and detectorref as strings. Returns an empty string for an out-of-range
        /// index, a null reference, no matching detector or a null name.
        /// </summary>
        private string GetName(int rowIndex, int colIndex)
        {
            string rtn = "";
            if (_channel != null && rowIndex >= 0 && dvchan.Count >  rowIndex)
            {
                DataRow chanRow = dvchan[rowIndex].Row;
                if (chanRow.IsNull("detectorref") == false)
                {
                    object[] keyValues = new object[2];
                    keyValues[0] = chanRow["detectorapp"].ToString();
                    keyValues[1] = chanRow["detectorref"].ToString();
                    // Find requires _app_detector to have a two-column primary key in this order.
                    DataRow detRow = _app_detector.Rows.Find(keyValues);

                    if (detRow != null && detRow.IsNull("name") == false)
                        rtn = detRow["name"].ToString();
                }
            }
            return rtn;
        }



        /// <summary>
        /// Unlike GetName, there is no range check on rowIndex here; a disabled channel or a null
        /// flag gets a "*" prefix, so channel 3 shows as "*3".
        /// </summary>
        private string GetID(int rowIndex, int colIndex)
        {
           DataRow chanRow = dvchan[rowIndex].Row;
           string rtn = "";

            bool enable = false;
            if (chanRow.IsNull("enable") == false)
                if ((bool)chanRow["enable"])
                    enable = true;
            if (enable)
                rtn = chanRow["channel"].ToString();
            else
                rtn = "*" + chanRow["channel"].ToString();

            return rtn;
        }

        /// <summary>
        /// Copies into every row of _channel, not only the filtered ones, and does nothing when
        /// _methodRow is null.
        /// </summary>
        private void FillInMethodInfo()
        {

            if (_methodRow != null)
            {
                foreach (DataRow row in _channel.Rows)
                {
                    row["injection_lag"] = _methodRow["injection_lag"];
                    row["cycle_length"] = _methodRow["cycle_length"];
                }
            }
        }

        /// <summary>
        /// Labels F3 with the opposite of the current enable state and F5 by apply_baseline. A null
        /// row counts both flags as false, giving the Enable text and the Baseline_Edit_No text.
        /// </summary>
        private void ShowEnableKeys(DataRow row)
        {
            bool enable = false;
            if (row != null && row.IsNull("enable") == false)
                enable = (bool)row["enable"];
            if (enable)
            {
                // F3 Disable channel.
                SetFunctionKeyText(Keys.F3, ScreenID.Common, (int)CommonTextID.F_Disable_Channel);
            }
            else
            {
                // F3 Enable channel.
                SetFunctionKeyText(Keys.F3, ScreenID.Common, (int)CommonTextID.F_Enable_Channel);
            }
            // F3 and F5 are shown whenever this runs, whatever the row holds.
            ShowFunctionKey3(true);

            bool baseline = false;
            if (row != null && row.IsNull("apply_baseline") == false)
                baseline = (bool)row["apply_baseline"];
            if (baseline)
            {
                SetFunctionKeyText(Keys.F5, (int)ChannelScreenTextID.F_Baseline_Edit);
            }
            else
            {
                SetFunctionKeyText(Keys.F5, (int)ChannelScreenTextID.F_Baseline_Edit_No);
            }
            ShowFunctionKey5(true);
        }

        #endregion
    }
}
