/*
 * Shows the current application's temperature-controller rows in the shared HMI data grid and lets
 * the operator toggle a controller and edit its setpoint. The constructor loads the table into the
 * shared DataSet and links its paired app/ref columns to the analog and digital I/O tables through
 * named relations. It then filters the view to the current application and installs per-column
 * formatter callbacks. Each formatter turns a grid row index into a row of the table's
 * DefaultView, follows one relation to its parent I/O row, and puts '*' in front when that
 * parent's enable flag is false. The F3 label follows the row's runread flag on selection, on
 * column change and on key press. Release removes the relations and the table, and it must run
 * before another instance adds relations with the same fixed names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// In every callback below, row indexes are positions in the filtered and sorted DefaultView of
    /// _app_tempctl, not positions in the table's Rows collection.
    /// </summary>
    class TemperatureCtlTableScreen : TableScreenBase
    {
        /// <summary>
        /// Owned by this screen: created in the constructor, added to the shared DataSet, then
        /// removed, disposed and set to null in Release. The formatters check it for null.
        /// </summary>
        private DataTable _app_tempctl;
        /// <summary>
        /// Shared analog-input table from HMITables, the parent side of the Meas, PwmAI, TargetAI
        /// and DevAI relations, matched on application_id and id.
        /// </summary>
        private DataTable _appai;
        private DataTable _appdi;
        /// <summary>
        /// Shared analog-output table, the parent side of the RampAO, SetAO, DevAO, GainAO and
        /// MaxAO relations.
        /// </summary>
        private DataTable _appao;
        /// <summary>
        /// Shared digital-output table, the parent side of RunDORelation.
        /// </summary>
        private DataTable _appdo;
        /// <summary>
        /// Refers to _app_tempctl.DefaultView and is set by SetFilter.
        /// </summary>
        private DataView dvTemp;

        public TemperatureCtlTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Keeps OnSelectionChanged from relabelling F3 while the grid is being built. The flag
            // is cleared only after setup, and then one selection event is raised by hand.
            this._ignoreSelectionChange = true;
            this._screenID = ScreenID.TemperatureCtlTableScreen;
            _app_tempctl = LocalHMIForm._dbConnection.CreateActiveTable(LocalHMIForm._dbConnection.GetSelectAllSqlStatement(HMIConst.APP_TEMPCTL));
            // The table has to be in the same DataSet as the I/O tables before any relation below
            // can link them.
            HMIForm.HMITables.DataSet.Tables.Add(_app_tempctl);

            //Add relations to other tables
            _appai = this.HMIForm.HMITables.appai;
            _appao = this.HMIForm.HMITables.appao;
            _appdi = this.HMIForm.HMITables.appdi;
            _appdo = this.HMIForm.HMITables.appdo;
            // Each relation pairs a parent's (application_id, id) with one app/ref column pair of
            // this table. The false argument creates no constraints, so a reference with no
            // matching I/O row is accepted and GetParentRows returns an empty array for it.
            // Relation names must be unique in the DataSet, so adding them again before Release
            // has removed them throws.
            this.HMIForm.HMITables.DataSet.Relations.Add("MeasRelation",
               new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] },
               new DataColumn[] { _app_tempctl.Columns["measapp"], _app_tempctl.Columns["measref"] }, false);
            this.HMIForm.HMITables.DataSet.Relations.Add("PwmAIRelation",
               new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] },
               new DataColumn[] { _app_tempctl.Columns["pwmaiapp"], _app_tempctl.Columns["pwmairef"] }, false);
            this.HMIForm.HMITables.DataSet.Relations.Add("TargetAIRelation",
               new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] },
               new DataColumn[] { _app_tempctl.Columns["targetaiapp"], _app_tempctl.Columns["targetairef"] }, false);
            this.HMIForm.HMITables.DataSet.Relations.Add("DevAIRelation",
               new DataColumn[] { _appai.Columns["application_id"], _appai.Columns["id"] },
               new DataColumn[] { _app_tempctl.Columns["devaiapp"], _app_tempctl.Columns["devairef"] }, false);
            this.HMIForm.HMITables.DataSet.Relations.Add("RampAORelation",
               new DataColumn[] { _appao.Columns["application_id"], _appao.Columns["id"] },
               new DataColumn[] { _app_tempctl.Columns["rampaoapp"], _app_tempctl.Columns["rampaoref"] }, false);
            this.HMIForm.HMITables.DataSet.Relations.Add("SetAORelation",
               new DataColumn[] { _appao.Columns["application_id"], _appao.Columns["id"] },
               new DataColumn[] { _app_tempctl.Columns["setaoapp"], _app_tempctl.Columns["setaoref"] }, false);
            this.HMIForm.HMITables.DataSet.Relations.Add("DevAORelation",
               new DataColumn[] { _appao.Columns["application_id"], _appao.Columns["id"] },
               new DataColumn[] { _app_tempctl.Columns["devaoapp"], _app_tempctl.Columns["devaoref"] }, false);
            this.HMIForm.HMITables.DataSet.Relations.Add("RunDORelation",
               new DataColumn[] { _appdo.Columns["application_id"], _appdo.Columns["id"] },
               new DataColumn[] { _app_tempctl.Columns["rundoapp"], _app_tempctl.Columns["rundoref"] }, false);
            this.HMIForm.HMITables.DataSet.Relations.Add("GainAORelation",
               new DataColumn[] { _appao.Columns["application_id"], _appao.Columns["id"] },
               new DataColumn[] { _app_tempctl.Columns["gainaoapp"], _app_tempctl.Columns["gainaoref"] }, false);
            this.HMIForm.HMITables.DataSet.Relations.Add("MaxAORelation",
               new DataColumn[] { _appao.Columns["application_id"], _appao.Columns["id"] },
               new DataColumn[] { _app_tempctl.Columns["maxaoapp"], _app_tempctl.Columns["maxaoref"] }, false);

            //Set column changed for parent and relational checking
            _app_tempctl.ColumnChanged += new DataColumnChangeEventHandler(OnApp_tempctlColumnChanged);

            // This is the same view as _app_tempctl.DefaultView. Release removes the handler with
            // a new delegate of the same target and method, which compares equal to this one.
            this.HMIForm.HMITables.DataSet.Tables[HMIConst.APP_TEMPCTL].DefaultView.ListChanged += new ListChangedEventHandler(DataView_ListChanged);

            // The filter is set before the grid gets its data table, so the first paint shows only
            // the current application's rows.
            this.SetFilter();
            this.SetupTableDataGrid();
            //Display tables
            this.Update();
            this._ignoreSelectionChange = false;
            // Raised by hand once the flag is cleared, so that F3 gets its label for the row that
            // is current when setup ends.
            OnSelectionChanged(this.HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(this.HMIForm.TableDataGrid.CurrentTableRowIndex));
        }

        public override void Update()
        {
            // Both branches show top text; only the text index differs: 1 in table view and 2 in
            // any other view mode.
            ShowAllTexts(false);

            if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                this.SetTopText1(1);
                this.ShowTopText1(true);
            }
            else
            {
                this.SetTopText1(2);
                this.ShowTopText1(true);
            }


            base.Update();
        }

        /// <summary>
        /// Adds this screen's keys on top of the base set, but only when the table is in the
        /// DataSet, has at least one row and no cell is being edited. Rows.Count ignores the view
        /// filter, so rows of other applications count. In any other case the base keys stand
        /// unchanged.
        /// </summary>
        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            if (HMIForm.HMITables.DataSet.Tables.Contains(HMIConst.APP_TEMPCTL) &&
                 HMIForm.HMITables.DataSet.Tables[HMIConst.APP_TEMPCTL].Rows.Count > 0)
            {
                if (this.HMIForm.TableDataGrid.Editing == false)
                {
                    // F1 is hidden. F3, F6 and F7 are shown only in table view, and ShowEnableKey
                    // picks F3's text from the current row.
                    ShowFunctionKey1(false);
                    if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        ShowEnableKey(this.HMIForm.TableDataGrid.CurrentRowIndex);

                        SetFunctionKeyText(Keys.F6, ScreenID.TemperatureCtlTableScreen, 48);
                        ShowFunctionKey6(true);

                        SetFunctionKeyText(Keys.F7, ScreenID.Common, 26);
                        ShowFunctionKey7(true);
                    }
                }
            }
        }

        /// <summary>
        /// Re-filters the view to the newly selected application; SetFilter also refreshes the keys
        /// and repaints the grid.
        /// </summary>
        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            this.SetFilter();
        }

        /// <summary>
        /// Relabels F3 for the newly selected view row, except during construction, outside table
        /// view, or when the table has no rows. The base handler runs in every case.
        /// </summary>
        protected override void OnSelectionChanged(object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            if (this._ignoreSelectionChange == false && this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table
                 && HMIForm.HMITables.DataSet.Tables.Contains(HMIConst.APP_TEMPCTL)
                 && HMIForm.HMITables.DataSet.Tables[HMIConst.APP_TEMPCTL].Rows.Count > 0)
            {
                ShowEnableKey(e.SelectionIndex);
            }
            base.OnSelectionChanged(sender, e);
        }

        /// <summary>
        /// A change to runread in any row relabels F3 from the grid's current row, which need not
        /// be the changed row. Changes to other columns, and any change outside table view, are
        /// ignored.
        /// </summary>
        private void OnApp_tempctlColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
            {
                if (e.Column.ColumnName == "runread")
                {
                    ShowEnableKey(this.HMIForm.TableDataGrid.CurrentTableRowIndex);
                }
            }
        }

        /// <summary>
        /// Handles F3 and F6 itself and returns true when it used the key; any other outcome
        /// returns the base screen's result.
        /// </summary>
        public override bool ProcessKey(Keys key)
        {
            bool keyIsProcessed = false;
            switch (key)
            {
                case Keys.F3:
                    // The toggle needs a current row, table view, and no cell being edited.
                    if (this.HMIForm.TableDataGrid.Editing == false && this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table
                         && this.HMIForm.TableDataGrid.CurrentDataRow != null)
                    {
                        DataRow row = this.HMIForm.TableDataGrid.CurrentDataRow;
                        bool isEnabled = false;
                        // A null runread counts as not running, so the write below sets enable to
                        // true.
                        if (row.IsNull(HMIConst.RUNREAD) == false)
                        {
                            isEnabled = (bool)row[HMIConst.RUNREAD];
                        }
                        // Writes the inverse of the read-back runread, not of the current enable
                        // value: a row whose runread is true gets enable false.
                        row["enable"] = !isEnabled;
                        // The command is built from the current application ID and the row's
                        // integer id and runs after enable has been changed in the local row. For
                        // example, row id 4 of application 2 gives a command ending in 'where
                        // application_id=2 and  id=4'.
                        string statement = "send 'forcewrite_runhold' to " + HMIConst.APP_TEMPCTL + "  where application_id=" + this.HMIForm.CurrentApplicationID + " and  id=" + ((int)row[HMIConst.ID]).ToString() + "";
                        this.HMIForm.ExecuteSQL(statement);
                        // Relabels F3 from runread, which this method does not change, so the
                        // label shows whatever runread holds at this moment.
                        ShowEnableKey(HMIForm.TableDataGrid.CurrentTableRowIndex);

                        keyIsProcessed = true;
                    }
                    break;
                case Keys.F6:
                    if (this.HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        DataRow dataRow = HMIForm.TableDataGrid.CurrentDataRow;
                        // Setpoint editing is offered only for rows with a set AO reference. The
                        // edit box starts from the row's current setwrite and uses the 'F1'
                        // format.
                        if (dataRow != null && dataRow.IsNull(HMIConst.SETAOREF) == false)
                        {
                            _frmHMI._editBox.SetupTitle(dataRow[HMIConst.NAME].ToString());
                            _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID, 15), dataRow[HMIConst.SETWRITE],
                                                "F1", null, null, null, null, null, null);
                            if (_frmHMI._editBox.DoModal() == DialogResult.OK)
                            {
                                // Only OK stores the value; cancelling leaves setwrite untouched.
                                HMIForm.TableDataGrid.CurrentDataRow["setwrite"] = _frmHMI._editBox.GetAttribute1();
                                HMIForm.TableDataGrid.Invalidate();
                            }
                        }
                        // Set whenever the grid is in table view, even with no row, no reference
                        // or a cancelled edit, so F6 in table view never reaches the base screen.
                        keyIsProcessed = true;
                    }
                    break;
            }
            // Keys not handled here, and F3 while a cell is being edited, outside list view or
            // without a current row, fall through to the base screen.
            if (keyIsProcessed == false)
                keyIsProcessed = base.ProcessKey(key);

            return keyIsProcessed;
        }

        /// <summary>
        /// Restricts the view to the current application and sorts it by application_id, then id.
        /// Formatters and ShowEnableKey index the view by position, so changing the filter changes
        /// which row each index reaches. With application ID 3, the filter text ends in ' = 3'.
        /// </summary>
        private void SetFilter()
        {
            // Does nothing once Release has set the table to null.
            if (this._app_tempctl != null)
            {
                this.dvTemp = this._app_tempctl.DefaultView;
                this.dvTemp.RowFilter = HMIConst.APPLICATION_ID + " = " + this.HMIForm.CurrentApplicationID.ToString();
                this.dvTemp.Sort = "application_id, id ASC";
                this.UpdateFunctionKeys();
                this.HMIForm.TableDataGrid.Invalidate();
            }
        }

        /// <summary>
        /// Builds the column styles in display order, binds them and the table to the shared grid,
        /// and shows the table view.
        /// </summary>
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> columnStyles = new List<ColumnStyle>();
            // Every width is a base pixel count times this factor; with a factor of 2, the id
            // column is 60 wide.
            int tgs = HMIForm._lcdScalingFactor;

            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 11), HMIConst.ID, 30 * tgs, HMIEditType.NotEditable, true));

            // GetName takes its prefix from runread, so runread is passed as a column that the
            // name cell depends on.
            List<string> dependentColumns0 = new List<string>();
            dependentColumns0.Add("runread");
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12), "", HMIConst.NAME, 100 * tgs, HMIEditType.NotEditable, true, GetName, dependentColumns0));
            // NAME appears a second time with the two leading text arguments swapped between empty
            // and text, a smaller width and no formatter. SETWRITE and UNITSTYPE are each listed
            // twice in a similar way.
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 12), HMIConst.NAME, 70 * tgs, HMIEditType.NotEditable, true));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 13), HMIForm.HMIText.GetScreenText(_screenID, 13), HMIConst.STATUS, 50 * tgs, HMIEditType.NotEditable, true, GetStatus));

            // The hardware id is chosen from the list GetListTempctl builds, and the cell has no
            // display formatter.
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 33), HMIConst.HRDWR_ID, 75 * tgs, HMIEditType.List, true, null, GetListTempctl));

            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 14), HMIForm.HMIText.GetScreenText(_screenID, 14), HMIConst.MEAS, 40 * tgs, HMIEditType.NotEditable, true, GetMeas));
            columnStyles.Add(new ColumnStyle(" ", "", HMIConst.UNITSTYPE, 15 * tgs, HMIEditType.List, true, GetUnitstype, GetUnitstypeList));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 15), HMIConst.SETWRITE, 40 * tgs, HMIEditType.Float, true, GetSetwrite));
            // This style edits SETWRITE but displays through GetSetreadplain, which formats
            // SETREAD.
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 15), "", HMIConst.SETWRITE, 40 * tgs, HMIEditType.Float, true, GetSetreadplain));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 16), HMIConst.SETREAD, 40 * tgs, HMIEditType.NotEditable, true, GetSetread));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 17), HMIConst.TARGETAI, 70 * tgs, HMIEditType.NotEditable, true, GetTarget));
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 18), HMIForm.HMIText.GetScreenText(_screenID, 18), HMIConst.PWM, 70 * tgs, HMIEditType.NotEditable, true, GetPwm));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 19), HMIConst.RAMPWRITE, 70 * tgs, HMIEditType.Float, true, GetRamp));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 20), HMIConst.DEVWRITE, 70 * tgs, HMIEditType.Float, true, GetDev));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 21), HMIConst.GAINWRITE, 70 * tgs, HMIEditType.Float, true, GetGain));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 22), HMIConst.MAXWRITE, 70 * tgs, HMIEditType.Float, true, GetMax));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 23), HMIConst.DEV, 70 * tgs, HMIEditType.NotEditable, true, GetMaxdev));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 24), HMIConst.ENABLE, 70 * tgs, HMIEditType.Boolean, true, GetRun));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 27), HMIConst.MAXWAIT, 70 * tgs, "F1", HMIEditType.Integer, true));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 28), HMIConst.WAITDELTA, 70 * tgs, "F1", HMIEditType.Float, true));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 29), HMIConst.EQUILIBRATE, 70 * tgs, HMIEditType.Boolean, true));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 30), HMIConst.RAMPABLE, 70 * tgs, HMIEditType.Boolean, true));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 31), HMIConst.TEMPTYPE, 70 * tgs, HMIEditType.List, true, GetTemptype, GetTemptypeList));
            columnStyles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 32), HMIConst.UNITSTYPE, 70 * tgs, HMIEditType.List, true, GetUnitstype, GetUnitstypeList));

            this.HMIForm.TableDataGrid.ColumnStyles = columnStyles;
            // Sets the field and value headers, with widths of 100 and 200 times the scaling
            // factor, for the grid's current-row detail columns.
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * tgs, "Value", 200 * tgs);
            this.HMIForm.TableDataGrid.DataTable = this._app_tempctl;

            this.ShowTable(true);
        }

        /// <summary>
        /// Undoes the constructor in order: the view listener, then every relation, then the table
        /// with its ColumnChanged handler, then the base release.
        /// </summary>
        protected override void Release()
        {
            this._app_tempctl.DefaultView.ListChanged -= new ListChangedEventHandler(DataView_ListChanged);

            // Each removal is guarded with Contains, so a name that is not present is skipped
            // instead of throwing. The relations must be removed before the table, because a
            // DataSet will not remove a table that still takes part in a relation.
            if (this.HMIForm.HMITables.DataSet.Relations.Contains("MeasRelation"))
            {
                this.HMIForm.HMITables.DataSet.Relations.Remove("MeasRelation");
            }
            if (this.HMIForm.HMITables.DataSet.Relations.Contains("PwmAIRelation"))
            {
                this.HMIForm.HMITables.DataSet.Relations.Remove("PwmAIRelation");
            }
            if (this.HMIForm.HMITables.DataSet.Relations.Contains("TargetAIRelation"))
            {
                this.HMIForm.HMITables.DataSet.Relations.Remove("TargetAIRelation");
            }
            if (this.HMIForm.HMITables.DataSet.Relations.Contains("DevAIRelation"))
            {
                this.HMIForm.HMITables.DataSet.Relations.Remove("DevAIRelation");
            }
            if (this.HMIForm.HMITables.DataSet.Relations.Contains("RampAORelation"))
            {
                this.HMIForm.HMITables.DataSet.Relations.Remove("RampAORelation");
            }
            if (this.HMIForm.HMITables.DataSet.Relations.Contains("RunDORelation"))
            {
                this.HMIForm.HMITables.DataSet.Relations.Remove("RunDORelation");
            }
            if (this.HMIForm.HMITables.DataSet.Relations.Contains("GainDORelation"))
            {
                this.HMIForm.HMITables.DataSet.Relations.Remove("GainDORelation");
            }
            if (this.HMIForm.HMITables.DataSet.Relations.Contains("SetAORelation"))
            {
                this.HMIForm.HMITables.DataSet.Relations.Remove("SetAORelation");
            }
            if (this.HMIForm.HMITables.DataSet.Relations.Contains("DevAORelation"))
            {
                this.HMIForm.HMITables.DataSet.Relations.Remove("DevAORelation");
            }
            if (this.HMIForm.HMITables.DataSet.Relations.Contains("GainAORelation"))
            {
                this.HMIForm.HMITables.DataSet.Relations.Remove("GainAORelation");
            }
            if (this.HMIForm.HMITables.DataSet.Relations.Contains("MaxAORelation"))
            {
                this.HMIForm.HMITables.DataSet.Relations.Remove("MaxAORelation");
            }

            if (this._app_tempctl != null)
            {
                HMIForm.HMITables.DataSet.Tables.Remove(_app_tempctl);
                this._app_tempctl.ColumnChanged -= new DataColumnChangeEventHandler(OnApp_tempctlColumnChanged);
                this._app_tempctl.Dispose();
                // From here on the formatters see a null table and return empty strings, and
                // SetFilter does nothing.
                this._app_tempctl = null;
            }
            base.Release();
        }

        /// <summary>
        /// The name cell is the name with a space in front when runread is true, or with '*' in
        /// front when runread is false or null. It is empty for a null name or an index outside the
        /// view. For example, name 'Oven' with runread false shows '*Oven'.
        /// </summary>
        private string GetName(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = _app_tempctl.DefaultView[rowIndex].Row;
                    bool runRead = false;
                    if (row.IsNull(HMIConst.RUNREAD) == false)
                    {
                        runRead = (bool)row[HMIConst.RUNREAD];
                    }
                    if (row.IsNull(HMIConst.NAME) == false)
                    {
                        if (runRead)
                        {
                            stateString = " " + row[HMIConst.NAME].ToString();
                        }
                        else
                        {
                            stateString = "*" + row[HMIConst.NAME].ToString();
                        }
                    }
                }
            }
            return stateString;
        }

        /// <summary>
        /// Maps the numeric status to a common screen text whose index is 60 minus the status, so
        /// status 2 gives text 58. A null status or an index outside the view gives an empty
        /// string.
        /// </summary>
        private string GetStatus(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = _app_tempctl.DefaultView[rowIndex].Row;
                    if (row.IsNull(HMIConst.STATUS) == false)
                    {
                        stateString += this.HMIForm.HMIText.GetScreenText(ScreenID.Common, 60 - (int)row[HMIConst.STATUS]);
                    }
                }
            }
            return stateString;
        }

        /// <summary>
        /// Formats the measured value to three decimals in invariant culture, with '*' in front
        /// when the parent AI row's enable flag is false. Nothing is shown when measref is null or
        /// no AI row matches.
        /// </summary>
        private string GetMeas(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    // GetParentRows follows MeasRelation from this row's measapp/measref pair to
                    // the AI rows with the same application_id and id; only the first match is
                    // checked.
                    DataRow[] aiEnableRow = row.GetParentRows("MeasRelation");
                    if (aiEnableRow.Length > 0 && row.IsNull(HMIConst.MEASREF) == false)
                    {
                        if ((bool)aiEnableRow[0]["enable"] == false)
                        {
                            stateString = "*";
                        }
                        // 'F3' always prints three decimals with a period, so a value of 21.4 from
                        // RoundToFloat prints as '21.400'.
                        stateString += MathEx.RoundToFloat(row[HMIConst.MEAS]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                }
            }
            return stateString;
        }

        /// <summary>
        /// Works like GetMeas through PwmAIRelation and adds a '%' suffix; a disabled AI row with a
        /// value of 12.5 gives '*12.500%'.
        /// </summary>
        private string GetPwm(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    DataRow[] aiEnableRow = row.GetParentRows("PwmAIRelation");
                    if (aiEnableRow.Length > 0 && row.IsNull(HMIConst.PWMAIREF) == false)
                    {
                        if ((bool)aiEnableRow[0]["enable"] == false)
                        {
                            stateString = "*";
                        }
                        stateString = stateString + MathEx.RoundToFloat(row[HMIConst.PWM]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo) + "%";
                    }
                }
            }
            return stateString;
        }

        /// <summary>
        /// Shows runread through ToString, so a bool prints as 'True' or 'False' and a null value
        /// prints nothing, with '*' in front when the run DO row is disabled. It needs a non-null
        /// rundoref and a matching DO row.
        /// </summary>
        private string GetRun(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    DataRow[] doEnableRow = row.GetParentRows("RunDORelation");
                    if (doEnableRow.Length > 0 && row.IsNull("rundoref") == false)
                    {
                        if ((bool)doEnableRow[0]["enable"] == false)
                        {
                            stateString = "*";
                        }
                        stateString += row[HMIConst.RUNREAD].ToString();
                    }
                }
            }
            return stateString;
        }

        /// <summary>
        /// Produces the same kind of text as GetPwm, through DevAIRelation and the DEV column, but
        /// uses an early return: a null table or an out-of-range index returns an empty string.
        /// </summary>
        private string GetMaxdev(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl == null || rowIndex < 0 || this._app_tempctl.DefaultView.Count <= rowIndex)
                return stateString;
            DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
            DataRow[] aiDEVEnableRow = row.GetParentRows("DevAIRelation");
            if (aiDEVEnableRow.Length > 0 && row.IsNull(HMIConst.DEVAIREF) == false)
            {
                if ((bool)aiDEVEnableRow[0]["enable"] == false)
                {
                    stateString = "*";
                }
                stateString = stateString + MathEx.RoundToFloat(row[HMIConst.DEV]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo) + "%";
            }
            return stateString;
        }

        /// <summary>
        /// Shows the target AI value through TargetAIRelation to three decimals, with '*' when that
        /// AI row is disabled.
        /// </summary>
        private string GetTarget(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    DataRow[] aiEnableRow = row.GetParentRows("TargetAIRelation");
                    if (aiEnableRow.Length > 0 && row.IsNull(HMIConst.TARGETAIREF) == false)
                    {
                        if ((bool)aiEnableRow[0]["enable"] == false)
                        {
                            stateString = "*";
                        }
                        stateString += MathEx.RoundToFloat(row[HMIConst.TARGETAI]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                }
            }
            return stateString;
        }

        /// <summary>
        /// Shows the written setpoint, marked by the set AO row's enable flag; it appears only when
        /// setaoref is non-null and a matching AO row exists.
        /// </summary>
        private string GetSetwrite(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    DataRow[] aoEnableRow = row.GetParentRows("SetAORelation");
                    if (aoEnableRow.Length > 0 && row.IsNull(HMIConst.SETAOREF) == false)
                    {
                        if ((bool)aoEnableRow[0]["enable"] == false)
                        {
                            stateString = "*";
                        }
                        stateString += MathEx.RoundToFloat(row[HMIConst.SETWRITE]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                }
            }
            return stateString;
        }

        /// <summary>
        /// Shows the read-back setpoint, gated and marked by the same SetAORelation as GetSetwrite.
        /// </summary>
        private string GetSetread(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    DataRow[] aoEnableRow = row.GetParentRows("SetAORelation");
                    if (aoEnableRow.Length > 0 && row.IsNull(HMIConst.SETAOREF) == false)
                    {
                        if ((bool)aoEnableRow[0]["enable"] == false)
                        {
                            stateString = "*";
                        }
                        stateString += MathEx.RoundToFloat(row[HMIConst.SETREAD]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                }
            }
            return stateString;
        }

        /// <summary>
        /// Formats SETREAD for any row in range, with no relation lookup and no enable mark.
        /// </summary>
        private string GetSetreadplain(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    stateString += MathEx.RoundToFloat(row[HMIConst.SETREAD]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }
            return stateString;
        }

        /// <summary>
        /// Gated and marked by RampAORelation but prints RAMPREAD, while its grid column is bound
        /// to RAMPWRITE.
        /// </summary>
        private string GetRamp(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    DataRow[] aoEnableRow = row.GetParentRows("RampAORelation");
                    if (aoEnableRow.Length > 0 && row.IsNull(HMIConst.RAMPAOREF) == false)
                    {
                        if ((bool)aoEnableRow[0]["enable"] == false)
                        {
                            stateString = "*";
                        }
                        stateString += MathEx.RoundToFloat(row[HMIConst.RAMPREAD]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                }
            }
            return stateString;
        }

        /// <summary>
        /// Gated and marked by DevAORelation and prints DEVREAD; its grid column is bound to
        /// DEVWRITE.
        /// </summary>
        private string GetDev(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    DataRow[] aoEnableRow = row.GetParentRows("DevAORelation");
                    if (aoEnableRow.Length > 0 && row.IsNull(HMIConst.DEVAOREF) == false)
                    {
                        if ((bool)aoEnableRow[0]["enable"] == false)
                        {
                            stateString = "*";
                        }
                        stateString += MathEx.RoundToFloat(row[HMIConst.DEVREAD]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                }
            }
            return stateString;
        }

        /// <summary>
        /// Gated and marked by MaxAORelation and prints MAXREAD; its grid column is bound to
        /// MAXWRITE.
        /// </summary>
        private string GetMax(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    DataRow[] aoEnableRow = row.GetParentRows("MaxAORelation");
                    if (aoEnableRow.Length > 0 && row.IsNull(HMIConst.MAXAOREF) == false)
                    {
                        if ((bool)aoEnableRow[0]["enable"] == false)
                        {
                            stateString = "*";
                        }
                        stateString += MathEx.RoundToFloat(row[HMIConst.MAXREAD]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                }
            }
            return stateString;
        }

        /// <summary>
        /// Gated and marked by GainAORelation and prints GAINREAD; its grid column is bound to
        /// GAINWRITE.
        /// </summary>
        private string GetGain(int rowIndex, int colIndex)
        {
            string stateString = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    DataRow[] aoEnableRow = row.GetParentRows("GainAORelation");
                    if (aoEnableRow.Length > 0 && row.IsNull(HMIConst.GAINAOREF) == false)
                    {
                        if ((bool)aoEnableRow[0]["enable"] == false)
                        {
                            stateString = "*";
                        }
                        stateString += MathEx.RoundToFloat(row[HMIConst.GAINREAD]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                }
            }
            return stateString;
        }

		/// <summary>
		/// Queries, on every call, the hardware ids of all SYS_HARDWARE rows whose type is the
		/// Temperature I/O type. Each id is offered as both the shown text and the stored value, as
		/// a string. A query with no rows gives an empty list.
		/// </summary>
		private List<NamedValue> GetListTempctl(int rowIndex, int colIndex)
		{
			List<NamedValue> contents = new List<NamedValue>();
            string statement = "select " + HMIConst.HRDWR_ID + " from " + HMIConst.SYS_HARDWARE + " where " + HMIConst.TYPE + " = " + ((int)(SNEIOType.Temperature)).ToString();
            DataTable staticTempTable = LocalHMIForm._dbConnection.CreateStaticTable(statement);
			DataRowCollection dataRows = staticTempTable.Rows;
			foreach (DataRow row in dataRows)
			{
				contents.Add(new NamedValue(row[HMIConst.HRDWR_ID].ToString(), row[HMIConst.HRDWR_ID].ToString()));
			}
			return contents;
		}

        /// <summary>
        /// Labels F3 by the running state of the view row at rowIndex: text 245 when runread is
        /// true, 244 when it is false or null, and then shows the key. A negative index leaves F3
        /// as it was.
        /// </summary>
        private void ShowEnableKey(int rowIndex)
        {
            if (rowIndex > -1)
            {
                DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                bool runRead = false;
                if (row.IsNull(HMIConst.RUNREAD) == false)
                {
                    runRead = (bool)row[HMIConst.RUNREAD];
                }
                if (runRead)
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

        /// <summary>
        /// Splits screen text 5 at commas and parses the first two characters of each entry as its
        /// numeric code, returning the whole entry whose code equals the row's temptype. With
        /// entries '01 x,02 y' and temptype 2, the cell shows '02 y'. If no entry matches, the
        /// whole unsplit text is returned; if two entries share a code, the later one wins.
        /// </summary>
        private string GetTemptype(int rowIndex, int colIndex)
        {
            string temptype = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    if (row.IsNull(HMIConst.TEMPTYPE) == false)
                    {
                        temptype = HMIForm.HMIText.GetScreenText(_screenID, 5);
                        string[] currentCond = temptype.Split(new char[] { ',' });
                        for (int ii = 0; ii < currentCond.Length; ii++)
                        {
                            // int.Parse throws if the first two characters do not form an integer,
                            // and Substring throws for an entry shorter than two characters.
                            if ((int)row["temptype"] == int.Parse(currentCond[ii].Substring(0, 2)))
                            {
                                temptype = currentCond[ii];
                            }
                        }
                    }
                }
            }
            return temptype;
        }
        /// <summary>
        /// Offers each entry of the same text as the shown name, with its two-character code as the
        /// value, so a chosen entry stores the code that GetTemptype matches on.
        /// </summary>
        private List<NamedValue> GetTemptypeList(int rowIndex, int colIndex)
        {
            List<NamedValue> contents = new List<NamedValue>();
            string temptype = HMIForm.HMIText.GetScreenText(_screenID, 5);
            string[] currentCond = temptype.Split(new char[] { ',' });
            for (int ii = 0; ii < currentCond.Length; ii++)
            {
                contents.Add(new NamedValue(currentCond[ii], (int.Parse(currentCond[ii].Substring(0, 2)))));
            }
            return contents;
        }

        /// <summary>
        /// Uses the row's unitstype directly as an index into the comma-split common text 140, so
        /// value 1 shows the second entry. A value outside the entries throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string GetUnitstype(int rowIndex, int colIndex)
        {
            string unitstype = "";
            if (this._app_tempctl != null)
            {
                if (rowIndex >= 0 && this._app_tempctl.DefaultView.Count > rowIndex)
                {
                    DataRow row = this._app_tempctl.DefaultView[rowIndex].Row;
                    if (row.IsNull(HMIConst.UNITSTYPE) == false)
                    {
                        unitstype = HMIForm.HMIText.GetScreenText(ScreenID.Common, 140);
                        string[] currentCond = unitstype.Split(new char[] { ',' });
                        unitstype = currentCond[(int)row[HMIConst.UNITSTYPE]];
                    }
                }
            }
            return unitstype;
        }
        /// <summary>
        /// Stores each entry's position as its value, the same index GetUnitstype reads back, so
        /// the order of entries in the text defines the stored numbers.
        /// </summary>
        private List<NamedValue> GetUnitstypeList(int rowIndex, int colIndex)
        {
            List<NamedValue> contents = new List<NamedValue>();
            string unitstype = HMIForm.HMIText.GetScreenText(ScreenID.Common, 140);
            string[] currentCond = unitstype.Split(new char[] { ',' });
            for (int ii = 0; ii < currentCond.Length; ii++)
            {
                contents.Add(new NamedValue(currentCond[ii], ii));
            }
            return contents;
        }
    }
}
