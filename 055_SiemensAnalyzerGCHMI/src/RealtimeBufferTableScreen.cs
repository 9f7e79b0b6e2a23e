/*
 * Shows the Y offset and full-scale values of the realtime_buffer row with id 12, and lets the
 * operator rescale the chart or switch it on and off. The constructor loads that row into an
 * active table, listens for detectorref changes on it and binds the grid. F8 opens the edit box to
 * change both scale values, and F3 sends chart_on or chart_off depending on whether detectorref is
 * null. Each detectorref change recomputes the function keys, so the F3 label follows the table's
 * state. Release detaches the column listener and disposes the table.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// TableScreen to set the scaling of the realtime chart and to start or stop it
    /// </summary>
    class RealtimeBufferTableScreen : TableScreenBase
    {
        #region Local Attributes
        /// <summary>
        /// Active table holding the realtime_buffer row with id 12; UpdateFunctionKeys and DoChart
        /// read its detectorref, and F8 writes the scale values into it.
        /// </summary>
        private DataTable _realtime_buffer;
        #endregion
        #region Public Interface
        public RealtimeBufferTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Set for the span of construction and cleared in SetupTableDataGrid right after the
            // table is bound to the grid.
            _ignoreSelectionChange = true;

            _screenID = ScreenID.DetectorTableScreen;
            string sqlStatement = "select id, detectorapp, detectorref, y_offset, y_full_scale from realtime_buffer " + " where id = " + 12;
            _realtime_buffer = LocalHMIForm._dbConnection.CreateActiveTable(sqlStatement);

            _realtime_buffer.ColumnChanged += new DataColumnChangeEventHandler(this.OnRealtimeBufferColumnChanged);
            SetupTableDataGrid();
            Update();
        }

        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(19);
            ShowTopText1(true);
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            // The keys are set only when at least one row exists and no edit is in progress; F8 is
            // labelled with the common Edit text.
            if (_realtime_buffer != null && _realtime_buffer.Rows.Count > 0 && !HMIForm.TableDataGrid.Editing)
            {
                SetFunctionKeyText(Keys.F8, ScreenID.Common, (int)Common.Edit);
                ShowFunctionKey8(true);
                // F3's label follows detectorref of the first row: common text 41 when it is null,
                // 42 otherwise. This mirrors DoChart's choice between chart_on and chart_off.
                if (_realtime_buffer.Rows[0].IsNull("detectorref"))
                {
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, 41);
                    ShowFunctionKey3(true);
                }
                else
                {
                    SetFunctionKeyText(Keys.F3, ScreenID.Common, 42);
                    ShowFunctionKey3(true);
                }
                ShowFunctionKey1(false);
            }
        }

        public override string GetHelp(string _name)
        {
            string helpText = string.Empty;
            // Length > 4 guards Substring(0,5). In row-detail mode "_btnF3" becomes "_btnF3det",
            // so help is looked up under the detail-form entry.
            if (_name.Length > 4 && _name.Substring(0, 5) == "_btnF" && HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.CurrentRowDetails)
            {
                _name = _name + "det"; // special case for the row detail form
            }
            helpText = _frmHMI.HMIHelpText.GetScreenHelp("RealtimeBuffer", _name);
            return helpText;
        }

        public void OnRealtimeBufferColumnChanged(Object sender, DataColumnChangeEventArgs e)
        {
            // Only detectorref is checked, because it decides both the F3 label and the command
            // DoChart sends; changes to the scale columns do not touch the keys.
            if (e.Column.ColumnName == "detectorref")
            {
                UpdateFunctionKeys();
            }
        }

        public override bool ProcessKey(Keys key)
        {
            bool success = false;
            switch (key)
            {
                case Keys.F3: // StartChart or StopChart
                    // While an edit is in progress, success stays false and F3 goes to
                    // base.ProcessKey instead.
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        DoChart();
                        UpdateFunctionKeys();
                        success = true;
                    }
                    break;
                case Keys.F8: // Scale
                    // Acts only in table mode with no edit in progress; otherwise the key falls
                    // through to the base class.
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table && !HMIForm.TableDataGrid.Editing)
                    {
                        _frmHMI._editBox.SetupTitle("");
                        // Both current values are shown with format F2, labelled with screen texts
                        // 66 and 24; the last three arguments are null.
                        _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID, 66), HMIForm.TableDataGrid.CurrentDataRow["y_offset"], "F2", HMIForm.HMIText.GetScreenText(_screenID, 24), HMIForm.TableDataGrid.CurrentDataRow["y_full_scale"], "F2", null, null, null);
                        if (_frmHMI._editBox.DoModal() == DialogResult.OK)
                        {
                            // The values are written back to the grid's current row only on OK;
                            // any other result leaves the row unchanged.
                            HMIForm.TableDataGrid.CurrentDataRow["y_offset"] = _frmHMI._editBox.GetAttribute1();
                            HMIForm.TableDataGrid.CurrentDataRow["y_full_scale"] = _frmHMI._editBox.GetAttribute2();
                        }
                        success = true;
                    }
                    break;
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

            // Both columns are NotEditable, so the F8 dialog is the only way to change the scale
            // on this screen.
            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 66),
                "",
                "y_offset",
                 60 * scaleFactor,
                 "F2",
                 HMIEditType.NotEditable,
                 true));

            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 65),
                "",
                "y_full_scale",
                90 * scaleFactor,
                "F2",
                HMIEditType.NotEditable,
                true));

            HMIForm.TableDataGrid.ColumnStyles = columnList;

            HMIForm.TableDataGrid.DataTable = _realtime_buffer;
            _ignoreSelectionChange = false;
            ShowTable(true);
        }

        protected override void Release()
        {
            if (_realtime_buffer != null)
            {
                // Detaches before Dispose; removing with a new delegate works because delegates
                // match by target and method.
                _realtime_buffer.ColumnChanged -= new DataColumnChangeEventHandler(this.OnRealtimeBufferColumnChanged);
                _realtime_buffer.Dispose();
                _realtime_buffer = null;
            }
            base.Release();
        }
        private void DoChart()
        {
            string sqlStatement = "";
            // Looks the row up by primary key value 12. If the row is missing, Find returns null
            // and the IsNull call below throws.
            DataRow dataRow = _realtime_buffer.Rows.Find(12);

            // A non-null detectorref takes the chart_off branch and a null one takes chart_on;
            // both target app_detector for the current application id and HMIForm.ScreenContextId.
            if (!dataRow.IsNull("detectorref"))
            {
                sqlStatement = "send 'chart_off' to app_detector where application_id=" + HMIForm.CurrentApplicationID + " and id=" + HMIForm.ScreenContextId;
                HMIForm.ExecuteSQL(sqlStatement);
            }
            else
            {
                sqlStatement = "send 'chart_on' to app_detector where application_id=" + HMIForm.CurrentApplicationID + " and id=" + HMIForm.ScreenContextId;
                HMIForm.ExecuteSQL(sqlStatement);
            }
        }
        #endregion
    }
}
