/*
 * Lets the operator write a test entry into the alarm log. The constructor builds a one-row
 * in-memory table with string columns for application context, stream context and alarm code. It
 * binds that table to the form's shared table grid and then refreshes the screen. F8 opens the
 * edit box on the current row's three values and writes the confirmed values back into the row. F3
 * reads the same three values, and if each one parses as an integer it inserts an alarm_log row
 * stamped with the database's current time. Keys not handled here fall through to the base screen.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Analyzer.GC.HMI
{
    class AlarmGeneratorScreen : TableScreenBase
    {
        #region _data fields
        /// <summary>
        /// Backing table for the grid. Code here only ever fills it with the single row seeded in
        /// the constructor, so the grid's current row is that row.
        /// </summary>
        private System.Data.DataTable dt;
        #endregion
        public AlarmGeneratorScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.AlarmGeneratorScreen;
            dt = new System.Data.DataTable("AlarmGen");
            System.Data.DataColumn appcontext = new System.Data.DataColumn("appcontext", System.Type.GetType("System.String"));
            dt.Columns.Add(appcontext);
            System.Data.DataColumn streamcontext = new System.Data.DataColumn("streamcontext", System.Type.GetType("System.String"));
            dt.Columns.Add(streamcontext);
            System.Data.DataColumn alarm = new System.Data.DataColumn("alarm", System.Type.GetType("System.String"));
            dt.Columns.Add(alarm);

            // Seeds the default values so F3 works before any edit: application context 1, stream
            // context 1, alarm code 999, all stored as strings.
            System.Data.DataRow row1 = dt.NewRow();
            row1["appcontext"] = "1";
            row1["streamcontext"] = "1";
            row1["alarm"] = "999";
            dt.Rows.Add(row1);
            // Column styles and the data table are set on the grid before the first Update, so the
            // first refresh draws the seeded row.
            SetupTableDataGrid();
            Update();
        }
        public override void Update()
        {
            // Hides every text field, then shows only top text 1, filled with screen text 1,
            // before the base refresh.
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);
            base.Update();
        }
        protected override void UpdateFunctionKeys()
        {
            // After the base keys are set, F1 is hidden. F3 is labelled with screen text 31 and
            // shown only while the grid is not in edit mode.
            base.UpdateFunctionKeys();
            ShowFunctionKey1(false);
            if (!HMIForm.TableDataGrid.Editing)
            {
                SetFunctionKeyText(System.Windows.Forms.Keys.F3, 31);
                ShowFunctionKey3(true);
            }
        }
        public override bool ProcessKey(System.Windows.Forms.Keys key)
        {
            bool folded = false;
            switch (key)
            {
                case System.Windows.Forms.Keys.F3:
                    string insertsql = "";
                    int appContext;
                    int streamContext;
                    int alarmCode;
                    // The cells hold strings, so each is converted with Convert.ToString and
                    // parsed. If any one is empty or not an integer, for example an alarm of
                    // "12a", no SQL is run.
                    if (int.TryParse(Convert.ToString(HMIForm.TableDataGrid.CurrentDataRow["appcontext"]), out appContext)
                        && int.TryParse(Convert.ToString(HMIForm.TableDataGrid.CurrentDataRow["streamcontext"]), out streamContext)
                        && int.TryParse(Convert.ToString(HMIForm.TableDataGrid.CurrentDataRow["alarm"]), out alarmCode))
                    {
                        // The numbers are formatted with the invariant culture, so the SQL text
                        // has no group separators or locale digits. The values 1, 1 and 999 give
                        // "values(1,1,now(),999,'Test Alarm')".
                        insertsql = "insert into alarm_log (appcontext, streamcontext, post_time, alarm_code, param3) values(" + appContext.ToString(System.Globalization.CultureInfo.InvariantCulture)
                            + "," + streamContext.ToString(System.Globalization.CultureInfo.InvariantCulture)
                            + ",now(),"
                            + alarmCode.ToString(System.Globalization.CultureInfo.InvariantCulture)
                            + ",'Test Alarm')";
                        HMIForm.ExecuteSQL(insertsql);
                    }
                    // F3 leaves folded false, so the base ProcessKey still receives F3 after the
                    // insert.
                    break;
                case System.Windows.Forms.Keys.F8:
                    // F8 is handled here only in table view and outside edit mode. In any other
                    // case it falls through to the base screen.
                    if (HMIForm.TableDataGrid.ViewMode == HMIDataGrid.DataViewMode.Table)
                    {
                        if (!HMIForm.TableDataGrid.Editing)
                        {
                            _frmHMI._editBox.SetupTitle("");
                            // The three labels are screen texts 12, 13 and 11, the same as the
                            // column headers. Each label is paired with the current cell value and
                            // the format "F0".
                            _frmHMI._editBox.SetupAttributes(this._frmHMI.HMIText.GetScreenText(this._screenID, 12), HMIForm.TableDataGrid.CurrentDataRow["appcontext"], "F0", this._frmHMI.HMIText.GetScreenText(this._screenID, 13), HMIForm.TableDataGrid.CurrentDataRow["streamcontext"], "F0", this._frmHMI.HMIText.GetScreenText(this._screenID, 11), HMIForm.TableDataGrid.CurrentDataRow["alarm"], "F0");
                            if (this._frmHMI._editBox.DoModal() == System.Windows.Forms.DialogResult.OK)
                            {
                                // Values from the edit box are stored back into the string columns
                                // only when the dialog returns OK.
                                HMIForm.TableDataGrid.CurrentDataRow["appcontext"]   = this._frmHMI._editBox.GetAttribute1();
                                HMIForm.TableDataGrid.CurrentDataRow["streamcontext"] = this._frmHMI._editBox.GetAttribute2();
                                HMIForm.TableDataGrid.CurrentDataRow["alarm"] = this._frmHMI._editBox.GetAttribute3();
                            }
                            // folded is set even when the dialog is cancelled, so the base screen
                            // never sees this F8.
                            folded = true;
                        }
                    }
                    break;
            }
            if (!folded)
            {
                folded = base.ProcessKey(key);
            }
            return folded;
        }
        #region Private Helper Mehods
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> styles = new List<ColumnStyle>();
            // Column widths scale with the form's LCD factor. A factor of 2 gives widths of 80, 80
            // and 200.
            int LCDScalingFactor = HMIForm._lcdScalingFactor;
            // All three columns are declared as HMIEditType.Integer and given header texts 12, 13
            // and 11.
            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(this._screenID, 12), "", "appcontext", 40 * LCDScalingFactor, HMIEditType.Integer, true));
            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(this._screenID, 13), "", "streamcontext", 40 * LCDScalingFactor, HMIEditType.Integer, true));
            styles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(this._screenID, 11), "", "alarm", 100 * LCDScalingFactor, HMIEditType.Integer, true));
            HMIForm.TableDataGrid.ColumnStyles = styles;

            HMIForm.TableDataGrid.DataTable = dt;            
            ShowTable(true);
        }
        /// <summary>
        /// Has nothing of its own to release, so it only calls the base cleanup.
        /// </summary>
        protected override void Release()
        {
            base.Release();
        }
        #endregion
    }
}
