/*
 * Shows the integration_event rows of the current application and method, ordered by channel. F3
 * flips an event's enable flag and F6 edits its start time, stop time and value. The constructor
 * loads all rows through CreateActiveTable, filters the DefaultView, hooks the column and list
 * handlers and binds the grid. It then clears the selection guard and replays the selection once,
 * so the F3 label matches the starting row. Application, method and CurrentChannel changes all
 * reapply the same filter. The channel cell is turned into a detector name by two database
 * queries, and the event cell shows a localized type with "*" for disabled events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;
using System.Data;
using System.ComponentModel;

namespace Siemens.Analyzer.GC.HMI
{
    internal class IntegrationEventTableScreen : TableScreenBase
    {
        private DataTable _integration_event = null;
        private DataView dvIntegrationEvent = null;
        /// <summary>
        /// Starts at -1 until CurrentChannel is assigned.
        /// </summary>
        private int _currentChannel = -1;

        public IntegrationEventTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Keeps OnSelectionChanged from touching the F3 key while the table and grid are still
            // being set up.
            _ignoreSelectionChange = true;
            HMIForm._pnlMethodKey.Visible = true;
            _screenID = ScreenID.IntegrationEventTableScreen;

            // Every application and method is loaded; switching the selection only changes the
            // view's filter.
            string query = "select application_id, method_id, intevent_id, channel, enable, event_type,start_time, stop_time, value from integration_event  order by start_time";
            _integration_event = LocalHMIForm._dbConnection.CreateActiveTable(query);
            SetFilter();


            // Hooked after the query, since _integration_event is null before it.
            _integration_event.ColumnChanged += new DataColumnChangeEventHandler(OnIntegration_eventColumnChanged);
            _integration_event.DefaultView.ListChanged += new ListChangedEventHandler(DataView_ListChanged);
            SetupTableDataGrid();
            Update();
            _ignoreSelectionChange = false;
            // With the guard cleared, this call sets the F3 label for the row the grid starts on.
            OnSelectionChanged(HMIForm.TableDataGrid, new HMIDataGrid.SelectionChangedEventArgs(HMIForm.TableDataGrid.CurrentTableRowIndex));
        }

        private void SetFilter()
        {
            if (_integration_event != null)
            {
                dvIntegrationEvent = _integration_event.DefaultView;
                dvIntegrationEvent = _integration_event.DefaultView;
                // Example: application 2 and method 3 give "application_id = 2 and method_id = 3",
                // and the view orders those events by channel.
                dvIntegrationEvent.RowFilter = "application_id = " + HMIForm.CurrentApplicationID + " and method_id = " + HMIForm.CurrentMethodID;
                dvIntegrationEvent.Sort = "channel ASC";
            }
        }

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
            // F1 is hidden whether or not there are rows. F3 and F6 appear only when the table has
            // rows (counted over the whole table, not the filter) and no cell is being edited.
            this.ShowFunctionKey1(false);

            if (_integration_event != null && _integration_event.Rows.Count > 0 && !HMIForm.TableDataGrid.Editing)
            {
                ShowEnableKey(HMIForm.TableDataGrid.CurrentDataRow);
                SetFunctionKeyText(Keys.F6, ScreenID.Common, (int)Common.Edit);
                this.ShowFunctionKey6(true);
            }
        }

        #region Subscribed Events

        /// <summary>
        /// Both selection events rebuild the filter from the form's current IDs.
        /// </summary>
        public override void CurrentApplicationChanged(object sender, System.EventArgs e)
        {

            SetFilter();

        }
        public override void CurrentMethodChanged(object sender, System.EventArgs e)
        {

            SetFilter();
        }

        protected override void OnSelectionChanged(Object sender, HMIDataGrid.SelectionChangedEventArgs e)
        {
            // Skipped while the guard is set, outside table view, or when there are no rows; the
            // base handler still runs in every case.
            if (!_ignoreSelectionChange && HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && _integration_event != null && _integration_event.Rows.Count > 0)
            {
                ShowEnableKey(HMIForm.TableDataGrid.CurrentDataRow);
            }
            base.OnSelectionChanged(sender, e);
        }
        private void OnIntegration_eventColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Reacts only to enable edits, since that value flips F3 between Enable and Disable.
            if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && e.Column.ColumnName == "enable")
            {
                ShowEnableKey(HMIForm.TableDataGrid.CurrentDataRow);
            }
        }

        public int CurrentChannel
        {
            get { return _currentChannel; }
            set
            {
                // Setting the channel stores it and reapplies the application/method filter.
                _currentChannel = value;
                SetFilter();
            }
        }
        #endregion Subscribed Events

        #region UI Handling
        public override bool ProcessKey(Keys key)
        {
            bool handled = false;
            switch (key)
            {
                case Keys.F3:

                    if (!HMIForm.TableDataGrid.Editing && HMIForm.TableDataGrid.CurrentDataRow != null)
                    {
                        DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
                        bool enable = false;
                        // A null enable is read as disabled, so F3 on such a row stores true.
                        if (!row.IsNull("enable"))
                        {
                            enable = (bool)row["enable"];
                        }
                        row["enable"] = !enable;
                        ShowEnableKey(HMIForm.TableDataGrid.CurrentDataRow);
                        handled = true;
                    }
                    break;
                case Keys.F6:
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !HMIForm.TableDataGrid.Editing && HMIForm.TableDataGrid.CurrentDataRow != null)
                    {
                        // Three fields with two decimals are offered (start time, stop time and
                        // value), and the title is left empty.
                        _frmHMI._editBox.SetupTitle("");
                        _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(
                                      _screenID,
                                      ((int)IntegrationEvents.StartTime)),
                                      HMIForm.TableDataGrid.CurrentDataRow["start_time"],
                                      "F2",
                                      HMIForm.HMIText.GetScreenText(_screenID, ((int)IntegrationEvents.StopTime)),
                                      HMIForm.TableDataGrid.CurrentDataRow["stop_time"],
                                      "F2",
                                      HMIForm.HMIText.GetScreenText(ScreenID.Common, ((int)Common.Value)),
                                      HMIForm.TableDataGrid.CurrentDataRow["value"],
                                      "F2");
                        // Only OK writes the three values back. The grid's own columns show start
                        // and stop with one decimal and the value with three.
                        if (_frmHMI._editBox.DoModal() == DialogResult.OK)
                        {
                            HMIForm.TableDataGrid.CurrentDataRow["start_time"] = _frmHMI._editBox.GetAttribute1();
                            HMIForm.TableDataGrid.CurrentDataRow["stop_time"] = _frmHMI._editBox.GetAttribute2();
                            HMIForm.TableDataGrid.CurrentDataRow["value"] = _frmHMI._editBox.GetAttribute3();
                        }
                        handled = true;
                    }
                    break;
            }
            // Other keys, and F3/F6 pressed while the grid is editing or with no current row, go to the base screen.
            if (!handled)
            {
                handled = base.ProcessKey(key);
            }
            return handled;
        }
        #endregion


        #region HMI Tables Implementaion
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> columnStyles = new List<ColumnStyle>();
            int lcd_scale = HMIForm._lcdScalingFactor;

            List<string> fontElement = new List<string>();
            fontElement.Add("enable");

            // The column binds channel, but GetChannel replaces the number with the detector name
            // found through the channel and app_detector tables.
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(
                ScreenID.ChannelTableScreen, ((int)Channels.Detector)),
                "",
                "channel",
                60 * lcd_scale,
                HMIEditType.NotEditable,
                true,
                new ColumnStyle.CellTextDelegate(GetChannel)));

            // The event column takes its font from the enable column through fontElement and its
            // text from GetType.
            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, ((int)IntegrationEvents.Event)),
                "",
                "event_type",
                100 * lcd_scale,
                HMIEditType.NotEditable,
                true,
                new ColumnStyle.CellTextDelegate(GetType),
                fontElement));

            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, ((int)IntegrationEvents.StartTime)),
                "",
                "start_time",
                40 * lcd_scale,
                "F1",
                HMIEditType.NotEditable,
                true));

            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, ((int)IntegrationEvents.StopTime)),
             "",
             "stop_time",
             40 * lcd_scale,
             "F1",
             HMIEditType.NotEditable,
             true));

            columnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(ScreenID.Common, ((int)Common.Value)),
            "",
            "value",
            40 * lcd_scale,
            "F3",
            HMIEditType.NotEditable,
            true));
            HMIForm.TableDataGrid.ColumnStyles = columnStyles;
            HMIForm.TableDataGrid.DataTable = _integration_event;
            ShowTable(true);
        }
        protected override void Release()
        {
            // Both handlers added in the constructor are removed, and the table is disposed and
            // dropped before the base release.
            _integration_event.DefaultView.ListChanged -= new ListChangedEventHandler(DataView_ListChanged);
            if (_integration_event != null)
            {

                _integration_event.Dispose();
                _integration_event.ColumnChanged -= new DataColumnChangeEventHandler(OnIntegration_eventColumnChanged);
                _integration_event = null;
            }

            base.Release();
        }
        private string GetType(int rowIndex, int colIndex)
        {

            // rowIndex is a position in the filtered view sorted by channel.
            DataRow row = _integration_event.DefaultView[rowIndex].Row;
            string integrationEventType = "";
            bool enable = false;
            if (!row.IsNull("enable"))
            {
                enable = (bool)row["enable"];
            }
            if (!row.IsNull("event_type"))
            {
                // event_type is shifted by one to pick the text; for example, type 0 reads
                // IntegrationEventTypes text 1.
                integrationEventType = HMIForm.HMIText.GetScreenText(ScreenID.IntegrationEventTypes, ((int)row["event_type"]) + 1);

            }
            // Disabled includes a null enable. With a null event_type, a disabled row shows just
            // "*" and an enabled one shows nothing.
            if (!enable)  // Event Disabled
            {
                integrationEventType = "*" + integrationEventType;
            }
            return integrationEventType;
        }
        private string GetChannel(int rowIndex, int colIndex)
        {
            DataRow row = _integration_event.DefaultView[rowIndex].Row;
            // First finds the current method's channel row for this channel number, then looks up
            // the detector that its detectorapp and detectorref name. Both queries run each time
            // the cell text is requested, and only the first row of each result is read.
            string query = "select application_id, method_id, channel,detectorapp, detectorref  from channel "
            + "where application_id = " + HMIForm.CurrentApplicationID + " and " + "method_id = " + HMIForm.CurrentMethodID + " and " +
              "channel = " + row["channel"].ToString();
            DataTable c = LocalHMIForm._dbConnection.CreateStaticTable(query);
            query = "select application_id, id, name from app_detector where application_id = " +
                c.Rows[0]["detectorapp"].ToString() + " and id = " + c.Rows[0]["detectorref"].ToString();
            DataTable detTable = LocalHMIForm._dbConnection.CreateStaticTable(query);
            DataRow detName = detTable.Rows[0];
            string detNameStr = detName["name"].ToString();
            return detNameStr;
        }
        /// <summary>
        /// A null row or a null enable shows "Enable". Otherwise the enable column is cast
        /// directly to bool.
        /// </summary>
        void ShowEnableKey(DataRow row)
        {
            bool enable = false;
            if (row != null && !row.IsNull("enable"))
            {
                enable = (bool)(row["enable"]);
            }
            if (enable == true)
            {
                SetFunctionKeyText(Keys.F3, ScreenID.Common, ((int)Common.Disable));
            }
            else
            {
                SetFunctionKeyText(Keys.F3, ScreenID.Common, ((int)Common.Enable));
            }
            // F3 is shown in every case, including when there is no current row.
            ShowFunctionKey3(true);
        }
        #endregion



    }
}
