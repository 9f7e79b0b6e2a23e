/*
 * Shows the limit table in the HMI table grid, filtered to the current application and sorted by
 * application id and limit id. The constructor loads an active table and adds a viewreferences
 * column that the query does not return. It then filters, sets up the grid and draws the screen,
 * in that order. Cells for the four thresholds (hihi, hi, lo, lolo) are drawn by callbacks that
 * turn a row's use flag, limit value and alarm pair into text, and they look up alarm details in
 * the alarmhandler table. The references column builds, on demand, a list of the results, external
 * results, I/O entries and statmon rules that point at the selected limit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;
using System.Globalization;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// _limit and its default view dvlimit are shared by every cell callback, which index the view
    /// so that a grid row number matches the filtered, sorted order on screen.
    /// </summary>
    internal class LimitTableScreen : TableScreenBase
    {
        #region Private Fields
        /// <summary>
        /// Active table holding the limit rows plus the added viewreferences column; Release
        /// disposes it and sets it to null.
        /// </summary>
        private DataTable _limit;
        /// <summary>
        /// Default view of _limit, assigned in SetFilter; its filter and sort decide which limit
        /// row each grid index refers to, and its sort columns are the key used by Find in
        /// SetupTableDataGrid.
        /// </summary>
        private DataView dvlimit;
        #endregion

        #region Constructor
        public LimitTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.LimitTableScreen;

            // The select lists every column the threshold and alarm callbacks read, so a column
            // dropped here would make those callbacks fail on the row indexer.
            string selectAllSQL = "select application_id, limit_id, " +
                "hialarmapp, hialarmref, hihialarmapp, hihialarmref," +
                "hihivalue, hivalue, loalarmapp, loalarmref, loloalarmapp, loloalarmref, " +
                "lolovalue, lovalue,  name, usehi, usehihi, uselolo, uselo " +
                "from limit";

            _limit = LocalHMIForm._dbConnection.CreateActiveTable(selectAllSQL);

            // The references style binds to this extra string column, and the entries it shows
            // come from GetReferencesList rather than from stored values.
            DataColumn column = new DataColumn("viewreferences", System.Type.GetType("System.String"));
            _limit.Columns.Add(column);

            //for filtering
            _limit.DefaultView.ListChanged += new ListChangedEventHandler(DataView_ListChanged);

            // SetFilter must run before SetupTableDataGrid, because SetupTableDataGrid calls
            // dvlimit.Find, which needs dvlimit assigned and sorted on application_id and
            // limit_id.
            SetFilter();
            SetupTableDataGrid();
            // Texts and function keys are drawn only after the grid is bound, because
            // UpdateFunctionKeys reads the grid's edit state and view mode.
            Update();
        }
        #endregion

        #region Event Handlers

        #endregion

        #region Public Methods
        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);

            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();

            // Hiding all eight keys first means that only the keys chosen below for the current
            // state stay visible.
            ShowFunctionKeys(false, false, false, false, false, false, false, false);


            // With no limit rows, every function key stays hidden.
            if (_limit != null && _limit.Rows.Count > 0)
            {
                // While editing, only cancel on F5 is offered, and F1, F3 and F4 are hidden
                // explicitly.
                if (HMIForm.TableDataGrid.Editing)
                {
                    SetFunctionKeyText(Keys.F5, ScreenID.Common, 28); //cancel
                    ShowFunctionKey5(true);
                    ShowFunctionKey4(false);
                    ShowFunctionKey3(false);
                    ShowFunctionKey1(false);
                }
                else if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails
                    && HMIForm.TableDataGrid.CurrentRowIndex == 2)
                {
                    // Index 2 is the position of the viewreferences style in the list built by
                    // SetupTableDataGrid, so edit is offered only at that index.
                    SetFunctionKeyText(Keys.F6, 49); //edit
                    ShowFunctionKey6(true);
                    ShowFunctionKey8(false);
                }
                else if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                {
                    // In table view, F7 is labelled for details and the base handler processes it.
                    SetFunctionKeyText(Keys.F7, ScreenID.Common, 26); //details
                    ShowFunctionKey7(true);
                }
            }
        }

        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            // Switching application reapplies the view filter, so the grid shows that
            // application's limits.
            SetFilter();
        }

        public override bool ProcessKey(Keys key)
        {
            bool foundKey = false;

            switch (key)
            {
                case Keys.F5:
                    // F5 cancels only while editing; otherwise it falls through to the base
                    // handler.
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        HMIForm.CancelEdit();
                        UpdateFunctionKeys();
                        foundKey = true;
                    }
                    break;
                case Keys.F6:
                    // In details view F6 always counts as handled, even when Edit returns false,
                    // so the key never reaches the base handler there.
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
                    {
                        // Edit receives the selected table row and the selected detail row, and
                        // the detail row is used as an index into the current view's column
                        // styles.
                        foundKey = Edit(HMIForm.TableDataGrid.CurrentTableRowIndex, HMIForm.TableDataGrid.CurrentDetailRowIndex);
                        if (foundKey)
                        {
                            int rowIndex = HMIForm.TableDataGrid.CurrentDetailRowIndex;
                            HMIEditType editType = HMIForm.TableDataGrid.GetCurrentViewColumnStyles()[rowIndex].EditType;
                        }
                        // Refreshing the keys makes F5 cancel appear once editing has started.
                        UpdateFunctionKeys();
                        foundKey = true;
                    }
                    break;
                case Keys.Return:
                    // Return ends an edit the same way as F5.
                    if (HMIForm.TableDataGrid.Editing)
                    {
                        HMIForm.CancelEdit();
                        UpdateFunctionKeys();
                        foundKey = true;
                    }
                    break;
            }

            // Keys not taken here, including F7 and F5 or Return outside editing, go to
            // TableScreenBase.
            if (!foundKey)
            {
                foundKey = base.ProcessKey(key);
            }

            return foundKey;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Restricts dvlimit to the current application, e.g. application 3 gives the RowFilter
        /// "application_id = 3". With an id of zero or less the RowFilter is not touched, so the
        /// view keeps any filter already set, or none on the first call.
        /// </summary>
        private void SetFilter()
        {
            if (_limit != null)
            {
                dvlimit = _limit.DefaultView;

                int filterId = 0;

                if (HMIForm.CurrentApplicationID > 0)
                {
                    filterId = HMIForm.CurrentApplicationID;
                }
                else
                {
                    filterId = HMIForm.CurrentApplicationID;
                }

                if (filterId > 0)
                {
                    dvlimit.RowFilter = "application_id = " + filterId;
                }
                // The sort is set on every call because Find in SetupTableDataGrid searches on
                // exactly these two columns, in this order.
                dvlimit.Sort = "application_id, limit_id ASC";
            }
        }

        private void SetupTableDataGrid()
        {
            // Column widths are base pixel widths times the LCD scaling factor, e.g. the name
            // column is 150 * 2 = 300 with a factor of 2.
            List<ColumnStyle> styles = new List<ColumnStyle>();
            int lcdScalingFactor = HMIForm._lcdScalingFactor;


            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 21),
                HMIForm.HMIText.GetScreenText(_screenID, 21), "limit_id", 30 * lcdScalingFactor,
                HMIEditType.NotEditable, true));
            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 52),
                HMIForm.HMIText.GetScreenText(_screenID, 52), "name", 150 * lcdScalingFactor,
                HMIEditType.NotEditable, true));
            // This is the only List-type style; its entries come from GetReferencesList, so the
            // grid can open a list of everything that refers to the selected limit.
            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 50),
                "viewreferences", 100 * lcdScalingFactor,
                HMIEditType.List, true, null, new ColumnStyle.CellListDelegate(GetReferencesList)));
            // Each threshold gets two columns: the use-flag column, whose text GetHihi and its
            // siblings build from the flag, the value and the alarm reference, and the alarm
            // reference column, whose text the matching alarm callback builds from alarmhandler.
            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 22),
                "usehihi", 25 * lcdScalingFactor,
                HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetHihi)));
            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 23),
                "hihialarmref", 40 * lcdScalingFactor,
                HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetHihiAlarm)));
            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 24),
                "usehi", 25 * lcdScalingFactor,
                HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetHi)));
            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 25),
                "hialarmref", 40 * lcdScalingFactor,
                HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetHiAlarm)));
            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 26),
                "uselo", 25 * lcdScalingFactor,
                HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetLo)));
            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 27),
                "loalarmref", 40 * lcdScalingFactor,
                HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetLoAlarm)));
            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 28),
                "uselolo", 25 * lcdScalingFactor,
                HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetLolo)));
            styles.Add(new ColumnStyle("", HMIForm.HMIText.GetScreenText(_screenID, 29),
                "loloalarmref", 40 * lcdScalingFactor,
                HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetLoloAlarm)));

            HMIForm.TableDataGrid.ColumnStyles = styles;
            // The styles are assigned before the table is bound, and details view shows two
            // columns, Field and Value.
            HMIForm.TableDataGrid.DataTable = _limit;
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 100 * lcdScalingFactor,
                "Value", 200 * lcdScalingFactor);

            // When another screen has set a limit context, the matching row is selected and opened
            // in details view. The key holds the current application id, then the context limit,
            // to match the sort set in SetFilter. If no row matches, Find returns -1 and the view
            // mode is left unchanged.
            if (HMIForm.ScreenContextLimit != "")
            {
                object[] findKey = { HMIForm.CurrentApplicationID, HMIForm.ScreenContextLimit };
                int rowIndex = dvlimit.Find(findKey);
                if (rowIndex >= 0)
                {
                    // Find returns an index into the filtered, sorted view, so the row is taken
                    // from dvlimit rather than from _limit.Rows.
                    HMIForm.TableDataGrid.SetCurrentDataRow(dvlimit[rowIndex].Row, true);
                    HMIForm.TableDataGrid.ViewMode = HMIDataGrid.DataViewMode.CurrentRowDetails;
                }
            }
            ShowTable(true);
        }

        protected override void Release()
        {
            // Removes the ListChanged handler and disposes the table before the base release runs.
            _limit.DefaultView.ListChanged -= new ListChangedEventHandler(DataView_ListChanged);
            if (_limit != null) { _limit.Dispose(); _limit = null; }

            base.Release();
        }

        /// <summary>
        /// Formats the row's application as its id, a colon and the name from HMITables.
        /// </summary>
        private string GetAppName(int rowIndex, int colIndex)
        {
            DataRow row = dvlimit[rowIndex].Row;

            return row["application_id"] + ":" + HMIForm.HMITables.GetApplicationName((int)row["application_id"]);
        }

        /// <summary>
        /// Returns empty when usehihi is null or false or hihivalue is null. Otherwise it returns
        /// "if value &gt;", the limit with three decimals and a period separator, " Alarm: " and
        /// the hihi alarm reference, e.g. a limit of 12.5 with reference 7 gives "if value
        /// &gt;12.500 Alarm: 7".
        /// </summary>
        private string GetHihi(int rowIndex, int colIndex)
        {
            DataRow row = dvlimit[rowIndex].Row;
            string hihi = "";
            if (!row.IsNull("usehihi"))
            {
                if((bool)row["usehihi"] && !row.IsNull("hihivalue"))
                {

                    if (!row.IsNull("hihialarmapp") && !row.IsNull("hihialarmref"))
                    {
                        hihi = "if value >" + MathEx.RoundToFloat(row["hihivalue"]).ToString("F3", CultureInfo.InvariantCulture) + " Alarm: " +
                             ((int)row["hihialarmref"]);
                    }
                    else
                    {
                        // When either the alarm application or the alarm reference is null, the
                        // fixed number 673 is shown; GetHihiAlarm falls back to the same number,
                        // so both columns agree.
                        hihi = "if value >" + MathEx.RoundToFloat(row["hihivalue"]).ToString("F3", CultureInfo.InvariantCulture) + " Alarm: " +
                             (673);
                    }
                }
            }
            return hihi;
        }

        /// <summary>
        /// Empty unless usehihi is true; otherwise it returns the alarm details for the row's alarm
        /// application and reference. Unlike GetHihi it does not check hihivalue, so alarm text can
        /// appear next to an empty limit cell.
        /// </summary>
        private string GetHihiAlarm(int rowIndex, int colIndex)
        {
            DataRow row = dvlimit[rowIndex].Row;
            string hihiAlarm = "";
            if (!row.IsNull("usehihi"))
            {
                if ((bool)row["usehihi"])
                {
                    if (!row.IsNull("hihialarmapp") && !row.IsNull("hihialarmref"))
                    {
                        hihiAlarm = GetAlarmHandlerInfo((int)row["hihialarmapp"], (int)row["hihialarmref"]);
                    }
                    else
                    {
                        // An incomplete alarm pair shows the alarm text for the same fixed number
                        // 673 that GetHihi prints.
                        hihiAlarm = HMIForm.GetAlarmText(673);
                    }
                }
            }
            return hihiAlarm;
        }

        /// <summary>
        /// Applies the same rules as GetHihi to the hi level, with fallback number 694. It reads
        /// _limit.DefaultView, which is the same view as dvlimit once SetFilter has run.
        /// </summary>
        private string GetHi(int rowIndex, int colIndex)
        {
            DataRow row = _limit.DefaultView[rowIndex].Row;
            string hi = "";
            if (!row.IsNull("usehi"))
            {
                if ((bool)row["usehi"] && !row.IsNull("hivalue"))
                {
                    if (!row.IsNull("hialarmapp") && !row.IsNull("hialarmref"))
                    {
                        hi = "if value >" + MathEx.RoundToFloat(row["hivalue"]).ToString("F3", CultureInfo.InvariantCulture) + " Alarm: " +
                            ((int)row["hialarmref"]);
                    }
                    else
                    {
                        hi = "if value >" + MathEx.RoundToFloat(row["hivalue"]).ToString("F3", CultureInfo.InvariantCulture) + " Alarm: " +
                            (694);
                    }
                }
            }
            return hi;
        }

        /// <summary>
        /// Hi-level counterpart of GetHihiAlarm, falling back to alarm text 694 when the alarm pair
        /// is incomplete.
        /// </summary>
        private string GetHiAlarm(int rowIndex, int colIndex)
        {
            DataRow row = _limit.DefaultView[rowIndex].Row;
            string hialarm = "";
            if (!row.IsNull("usehi"))
            {
                if ((bool)row["usehi"])
                {
                    if (!row.IsNull("hialarmapp") && !row.IsNull("hialarmref"))
                    {
                        hialarm = GetAlarmHandlerInfo((int)row["hialarmapp"], (int)row["hialarmref"]);
                    }
                    else
                    {
                        hialarm = HMIForm.GetAlarmText(694);
                    }
                }
            }
            return hialarm;
        }

        /// <summary>
        /// Low-low limit text uses "&lt;" instead of "&gt;", e.g. "if value &lt;0.250 Alarm: 4",
        /// and falls back to number 674 when the alarm pair is incomplete.
        /// </summary>
        private string GetLolo(int rowIndex, int colIndex)
        {
            DataRow row = dvlimit[rowIndex].Row;
            string lolo = "";
            if (!row.IsNull("uselolo"))
            {
                if ((bool)row["uselolo"] && !row.IsNull("lolovalue"))
                {
                    if (!row.IsNull("loloalarmapp") && !row.IsNull("loloalarmref"))
                    {
                        lolo = "if value <" + MathEx.RoundToFloat(row["lolovalue"]).ToString("F3", CultureInfo.InvariantCulture) + " Alarm: " +
                             ((int)row["loloalarmref"]);
                    }
                    else
                    {
                        lolo = "if value <" + MathEx.RoundToFloat(row["lolovalue"]).ToString("F3", CultureInfo.InvariantCulture) + " Alarm: " +
                            (674);
                    }
                }
            }
            return lolo;
        }

        /// <summary>
        /// Low-low counterpart of GetHihiAlarm, falling back to alarm text 674.
        /// </summary>
        private string GetLoloAlarm(int rowIndex, int colIndex)
        {
            DataRow row = dvlimit[rowIndex].Row;
            string loloAlarm = "";
            if (!row.IsNull("uselolo"))
            {
                if ((bool)row["uselolo"])
                {
                    if (!row.IsNull("loloalarmapp") && !row.IsNull("loloalarmref"))
                    {
                        loloAlarm = GetAlarmHandlerInfo((int)row["loloalarmapp"], (int)row["loloalarmref"]);
                    }
                    else
                    {
                        loloAlarm = HMIForm.GetAlarmText(674);
                    }
                }
            }
            return loloAlarm;
        }

        /// <summary>
        /// Low limit text with "&lt;" and fallback number 695, following the same null rules as
        /// GetHihi.
        /// </summary>
        private string GetLo(int rowIndex, int colIndex)
        {
            DataRow row = dvlimit[rowIndex].Row;
            string lo = "";
            if (!row.IsNull("uselo"))
            {
                if ((bool)row["uselo"] && !row.IsNull("lovalue"))
                {
                    if (!row.IsNull("loalarmapp") && !row.IsNull("loalarmref"))
                    {
                        lo = "if value <" + MathEx.RoundToFloat(row["lovalue"]).ToString("F3", CultureInfo.InvariantCulture) + " Alarm: " +
                            ((int)row["loalarmref"]);
                    }
                    else
                    {
                        lo = "if value <" + MathEx.RoundToFloat(row["lovalue"]).ToString("F3", CultureInfo.InvariantCulture) + " Alarm: " +
                            (695);
                    }
                }
            }
            return lo;
        }

        /// <summary>
        /// Low counterpart of GetHihiAlarm, falling back to alarm text 695.
        /// </summary>
        private string GetLoAlarm(int rowIndex, int colIndex)
        {
            DataRow row = dvlimit[rowIndex].Row;
            string loAlarm = "";
            if (!row.IsNull("uselo"))
            {
                if ((bool)row["uselo"])
                {
                    if (!row.IsNull("loalarmapp") && !row.IsNull("loalarmref"))
                    {
                        loAlarm = GetAlarmHandlerInfo((int)row["loalarmapp"], (int)row["loalarmref"]);
                    }
                    else
                    {
                        loAlarm = HMIForm.GetAlarmText(695);
                    }
                }
            }
            return loAlarm;
        }

        /// <summary>
        /// Describes the alarmhandler row for one alarm application and alarm code, and returns an
        /// empty string when no row matches. The whole alarmhandler table is read again on every
        /// call, which happens once for each alarm cell drawn.
        /// </summary>
        private string GetAlarmHandlerInfo(int alarmapp, int alarmcode)
        {
            string alarm = "";
            bool IsEnabled = false;

            string query = "select * from alarmhandler";
            DataTable dtAlarmDefs = LocalHMIForm._dbConnection.CreateStaticTable(query);

            // The lookup uses the limit's alarm application, not the current application.
            object[] keys = { alarmapp, alarmcode };

            // Rows.Find matches against the table's primary key columns in order, so it relies on
            // CreateStaticTable giving alarmhandler a two-column key in the order application,
            // then code.
            DataRow row = dtAlarmDefs.Rows.Find(keys);

            if (row != null)
            {
                // A null enable flag counts as disabled.
                if (!row.IsNull("enable"))
                {
                    IsEnabled = (bool)row["enable"];
                }

                if (!IsEnabled)
                {
                    alarm = "Disabled";
                }
                else
                {
                    // The text, program id and digital output are appended in that order, each
                    // only when present, e.g. text "High flow", programid 3 and a null doref give
                    // "High flow PGM:3".
                    if (!row.IsNull("text"))
                    {
                        alarm = row["text"].ToString();
                    }

                    if (!row.IsNull("programid"))
                    {
                        alarm = alarm + " PGM:" + row["programid"].ToString();
                    }

                    if (!row.IsNull("doref"))
                    {
                        alarm = alarm + " DO:" + row["doref"].ToString();
                    }
                }
            }

            return alarm;
        }

        /// <summary>
        /// Collects the entries that point at the selected limit, in this order: results, external
        /// results, appao, appai, appdi, appdo, then statmon rules. Each NamedValue pairs a display
        /// label with a short value. With no table, or with rowIndex outside dvlimit, the list is
        /// empty.
        /// </summary>
        private List<NamedValue> GetReferencesList(int rowIndex, int colIndex)
        {
            List<NamedValue> references = new List<NamedValue>();

            if (_limit != null && rowIndex >= 0 && dvlimit.Count > rowIndex)
            {
                // The limit comes from the grid's current data row, not from rowIndex; rowIndex
                // only takes part in the bounds check.
                DataRow row = HMIForm.TableDataGrid.CurrentDataRow;

               
                    // Results are linked to a limit by limitapp and limitref, which are matched to
                    // the limit's application_id and limit_id.
                    string query = "select * from result where limitapp =  " + row["application_id"].ToString()
                    + " and limitref = " + row["limit_id"].ToString();
                    DataTable dtResults = LocalHMIForm._dbConnection.CreateStaticTable(query);

                    foreach (DataRow resultrow in dtResults.Rows)
                    {
                        if (!resultrow.IsNull("result_name"))
                        {
                            // The label is "Result: ", then the stream id, ":", the stream name,
                            // "/" and the result name, e.g. "Result: 1:<stream name>/C1"; unnamed
                            // results use result_index instead.
                            references.Add(new NamedValue("Result: " + (int)resultrow["stream_id"] + ":" +
                            HMIForm.HMITables.GetStreamName((int)row["application_id"],
                            (int)resultrow["stream_id"]) + "/" + resultrow["result_name"].ToString(),
                                resultrow["result_name"].ToString()));
                        }
                        else
                        {
                            references.Add(new NamedValue("Result: " + (int)resultrow["stream_id"] + ":" +
                           HMIForm.HMITables.GetStreamName((int)row["application_id"],
                           (int)resultrow["stream_id"]) + "/" + resultrow["result_index"].ToString(),
                                resultrow["result_index"].ToString()));
                        }
                    }

                    query = "select * from extresult where limitapp =  " + row["application_id"].ToString()
                    + " and limitref = " + row["limit_id"].ToString();
                    dtResults = LocalHMIForm._dbConnection.CreateStaticTable(query);

                    foreach (DataRow resultrow in dtResults.Rows)
                    {
                        // External results are labelled by analyzer id, remote application, remote
                        // stream and result number, separated by slashes, and the value is the
                        // result number.
                        references.Add(new NamedValue("ExtResult: " + resultrow["anlz_id"].ToString() + "/" +
                            resultrow["remapp"].ToString() + "/" + resultrow["remstr"].ToString()
                            + "/" + resultrow["resnum"].ToString(),
                                resultrow["resnum"].ToString()));
                    }

                    query = "select * from appao where limitapp =  " + row["application_id"].ToString()
                    + " and limitref = " + row["limit_id"].ToString();
                    dtResults = LocalHMIForm._dbConnection.CreateStaticTable(query);

                    foreach (DataRow resultrow in dtResults.Rows)
                    {
                        // Named appao entries are listed by name; unnamed ones fall back to their
                        // id.
                        if (!resultrow.IsNull("name"))
                        {
                            references.Add(new NamedValue("Appao: " + resultrow["name"].ToString(),
                                                resultrow["name"].ToString()));
                        }
                        else
                        {
                            references.Add(new NamedValue("Appao: " + resultrow["id"].ToString(),
                                                resultrow["id"].ToString()));
                        }
                    }

                    query = "select * from appai where limitapp =  " + row["application_id"].ToString()
                    + " and limitref = " + row["limit_id"].ToString();
                    dtResults = LocalHMIForm._dbConnection.CreateStaticTable(query);

                    foreach (DataRow resultrow in dtResults.Rows)
                    {
                        if (!resultrow.IsNull("name"))
                        {
                            references.Add(new NamedValue("Appai: " + resultrow["name"].ToString(),
                                                resultrow["name"].ToString()));
                        }
                        else
                        {
                            references.Add(new NamedValue("Appai: " + resultrow["id"].ToString(),
                                                resultrow["id"].ToString()));
                        }
                    }

                    query = "select * from appdi where limitapp =  " + row["application_id"].ToString()
                    + " and limitref = " + row["limit_id"].ToString();
                    dtResults = LocalHMIForm._dbConnection.CreateStaticTable(query);

                    foreach (DataRow resultrow in dtResults.Rows)
                    {
                        if (!resultrow.IsNull("name"))
                        {
                            references.Add(new NamedValue("Appdi: " + resultrow["name"].ToString(),
                                                resultrow["name"].ToString()));
                        }
                        else
                        {
                            references.Add(new NamedValue("Appdi: " + resultrow["id"].ToString(),
                                                resultrow["id"].ToString()));
                        }
                    }

                    query = "select * from appdo where limitapp =  " + row["application_id"].ToString()
                    + " and limitref = " + row["limit_id"].ToString();
                    dtResults = LocalHMIForm._dbConnection.CreateStaticTable(query);

                    foreach (DataRow resultrow in dtResults.Rows)
                    {
                        if (!resultrow.IsNull("name"))
                        {
                            references.Add(new NamedValue("Appdo: " + resultrow["name"].ToString(),
                                                resultrow["name"].ToString()));
                        }
                        else
                        {
                            references.Add(new NamedValue("Appdo: " + resultrow["id"].ToString(),
                                                resultrow["id"].ToString()));
                        }
                    }

                    // Statmon rules of type 4 are matched by comparing factor1 with limit_id
                    // alone, without the application id.
                    query = "select * from statmon_rule where ruletype= " + 4
                    + " and factor1 =  " + row["limit_id"].ToString();
                    dtResults = LocalHMIForm._dbConnection.CreateStaticTable(query);

                    foreach (DataRow resultrow in dtResults.Rows)
                    {
                        references.Add(new NamedValue("Statmon: " + resultrow["id"].ToString(),
                                            resultrow["id"].ToString()));
                    }
            }

            return references;
        }
        #endregion
    }
}
