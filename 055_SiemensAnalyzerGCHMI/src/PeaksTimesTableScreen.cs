/*
 * Shows peak retention times for the current application and method. From this screen the operator
 * can copy a measured retention time into the expected one, edit the expected time and window, or
 * switch to the blends and factors peak screens. SetQuery builds the calpeak query from the form's
 * current application and method ids, replaces the table and rebinds the grid. It runs from the
 * constructor and again whenever either id changes. Cells come from callbacks that read rows
 * through the table's default view and format numbers with two decimals in the invariant culture.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

namespace Siemens.Analyzer.GC.HMI
{
    internal class PeaksTimesTableScreen : TableScreenBase
    {
        /// <summary>
        /// Calpeak rows for the current application and method, ordered by channel, ref_type and
        /// cal_id. SetQuery replaces it on each reload, and Release disposes it.
        /// </summary>
        private DataTable _calpeak;

        public PeaksTimesTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // The peaks-groups screen id is used, so this screen's texts and help are looked up
            // under that id.
            _screenID = ScreenID.PeaksGroupsTableScreen;

            // Prepare and show
            HMIForm._pnlMethodKey.Visible = true;
            // Shows the three screen buttons. onresize then picks their icon size, and the labels
            // are set from common texts 417, 418 and 419.
            ShowScreenKeys(true, true, true);
            onresize();

            frmHMI._screenbtn1.Text = frmHMI.HMIText.GetScreenText(ScreenID.Common, 417);
            frmHMI._screenbtn2.Text = frmHMI.HMIText.GetScreenText(ScreenID.Common, 418);
            frmHMI._screenbtn3.Text = frmHMI.HMIText.GetScreenText(ScreenID.Common, 419);

            // SetQuery loads the data and binds the grid before Update refreshes the texts and
            // keys.
            SetQuery();
            Update();
        }

        /// <summary>
        /// Disposes any previous table before replacing it, because this runs again on every
        /// application or method change.
        /// </summary>
        private void SetQuery()
        {
            // Setup data query
            if (_calpeak != null) _calpeak.Dispose();
            // Only rows of the current ids are selected. For example, application 1 and method 2
            // give rows with application_id = 1 and method_id = 2, ordered by channel, ref_type
            // and cal_id.
            string query = "select application_id, method_id, channel, ref_type, cal_id, name, exp_ret_time, ret_time_win, meas_ret_time from calpeak where application_id = " 
                + HMIForm.CurrentApplicationID + " and method_id = " + HMIForm.CurrentMethodID + " order by channel, ref_type, cal_id ";
            
            _calpeak = LocalHMIForm._dbConnection.CreateActiveTable(query);

            SetupTableDataGrid();
            ShowTable(true);
        }

        // Update is called after the individual item is modified.
        public override void Update()
        {
            ShowAllTexts(false);
            // Top text 1 uses screen text 35 under this screen's id.
            SetTopText1(35);
            ShowTopText1(true);

            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();

            // F5 (label 24) and F6 (label 27) are shown only while the grid is not editing, which
            // matches the Editing checks in ProcessKey.
            if (!HMIForm.TableDataGrid.Editing)
            {
                SetFunctionKeyText(Keys.F5, 24);
                ShowFunctionKey5(true);

                SetFunctionKeyText(Keys.F6, 27);
                ShowFunctionKey6(true);

                ShowFunctionKey1(false);    // Clear any color (start)
            }
        }

		public override void onresize()
		{
			// Panels under 500 pixels high get the small icon set. For example, a height of 480
			// picks the _sm images, and a height of 600 picks the full-size ones.
			if (HMIForm._pnlLocalHMI.Height < 500)
			{
				HMIForm._screenbtn1.NormalImage = HMIForm._TimesIcon_sm;
				HMIForm._screenbtn2.NormalImage = HMIForm._BlendsIcon_sm;
				HMIForm._screenbtn3.NormalImage = HMIForm._FactorsIcon_sm;
			}
			else
			{
				HMIForm._screenbtn1.NormalImage = HMIForm._TimesIcon;
				HMIForm._screenbtn2.NormalImage = HMIForm._BlendsIcon;
				HMIForm._screenbtn3.NormalImage = HMIForm._FactorsIcon;
			}
		}

        /// <summary>
        /// Both change handlers call SetQuery, so the grid follows the active application and
        /// method.
        /// </summary>
        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            SetQuery();
        }

        public override void CurrentMethodChanged(object sender, EventArgs e)
        {
            SetQuery();
        }

        public override bool ProcessKey(Keys key)
        {
            bool found = false;
            DataRow dr;
            string query;
            double expRetTime, retTimeWindow;
        
            switch (key)
            {
                // Copy meas ret time to exp ret time
                case Keys.F5: 
                    // Writes meas_ret_time into exp_ret_time in the database for the row matching
                    // application_id, method_id, channel, ref_type and cal_id. Any exception from
                    // building or running the update is caught. F5 counts as handled whenever the
                    // grid is not editing, even when meas_ret_time is null and nothing is written.
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        dr = HMIForm.TableDataGrid.CurrentDataRow;
                        if (!dr.IsNull("meas_ret_time"))
                        {
                            try
                            {
                                query = "update calpeak set exp_ret_time = " + MathEx.RoundToInvariantFloatString(dr["meas_ret_time"]) 
                                    + " where application_id= " + dr["application_id"].ToString() 
                                    + " and method_id= " + dr["method_id"].ToString() 
                                    + " and channel= " + dr["channel"].ToString() 
                                    + " and ref_type= " + dr["ref_type"].ToString() 
                                    + " and cal_id= " + dr["cal_id"].ToString();

                                HMIForm.ExecuteSQL(query);
                            }
                            catch
                            {
                            }
                            found = true;
                        }
                        found = true;
                    }
                    break;

                case Keys.F6:   // Edit
                    // The edit box is titled with the row name and filled with exp_ret_time and
                    // ret_time_win in F2 format.
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        _frmHMI._editBox.SetupTitle(HMIForm.TableDataGrid.CurrentDataRow["name"].ToString());
                        _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID, 22), HMIForm.TableDataGrid.CurrentDataRow["exp_ret_time"], "F2",
                            HMIForm.HMIText.GetScreenText(_screenID, 26), HMIForm.TableDataGrid.CurrentDataRow["ret_time_win"], "F2");
                        // Only OK writes both values into the grid's current row. On cancel, found
                        // stays false and F6 is passed on to the base handler.
                        if (_frmHMI._editBox.DoModal() == DialogResult.OK)
                        {
                            expRetTime = _frmHMI._editBox.GetAttribute1();
                            retTimeWindow = _frmHMI._editBox.GetAttribute2();

                            HMIForm.TableDataGrid.CurrentDataRow["exp_ret_time"] = expRetTime;
                            HMIForm.TableDataGrid.CurrentDataRow["ret_time_win"] = retTimeWindow;
                            found = true;
                        }
                    }
                    break;

                case Keys.D0:
                case Keys.D1:
                case Keys.F9:
                    // Keys 0, 1 and F9 open the times state, 2 and F10 the blends state, and 3 and
                    // F11 the factors state. While the grid is editing, none of these is handled
                    // here, and the key goes to the base class.
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        HMIForm.ChangeUIState(UIState.PeaksTimes);
                        found = true;
                    }
                    break;

                case Keys.D2:
                case Keys.F10:
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        HMIForm.ChangeUIState(UIState.PeaksBlends);
                        found = true;
                    }
                    break;

                case Keys.D3:  
                case Keys.F11:
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        HMIForm.ChangeUIState(UIState.PeaksFactors);
                        found = true;
                    }
                    break;

                case Keys.Right:     // Ignore Right, because this screen is under Local HMI, but not a true Peaks Group screen.
                    found = true;   
                    break;

                // F7 and F8 leave found false, so they go on to the base handler.
                case Keys.F7:
                    break;

                case Keys.F8:
                    break;
            }

            if (!found)
                found = base.ProcessKey(key);

            return found;
        }

        public override string GetHelp(String _name)
        {
            string helpText = string.Empty;

            // The length check makes Substring(0, 5) valid. Names starting with "_btnF" get
            // "times" appended to their help key, so "_btnF5" looks up "_btnF5times". All other
            // names are looked up as given.
            if ((_name.Length > 4) && (_name.Substring(0, 5) == "_btnF"))
                helpText = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name + "times");
            else
                helpText = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name);

            return helpText;
        }

        private void SetupTableDataGrid()
        {
            List<ColumnStyle> viewColumnStyles = new List<ColumnStyle>();
            int scalingFactor = HMIForm._lcdScalingFactor;

            // The first column's header joins screen texts 10 and 4. All four columns are not
            // editable, so retention values change only through F5 and F6.
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 10) + "/" + HMIForm.HMIText.GetScreenText(_screenID, 4), "", "name", 100 * scalingFactor, HMIEditType.NotEditable, true, GetPeakGroup));
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 22), "", "exp_ret_time", 50 * scalingFactor, HMIEditType.NotEditable, true, GetExpRetTime));
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 23), "", "meas_ret_time", 50 * scalingFactor, HMIEditType.NotEditable, true, GetMeasRetTime));
            viewColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 26), "", "ret_time_win", 50 * scalingFactor, HMIEditType.NotEditable, true, GetRetTimeWindow));

            HMIForm.TableDataGrid.ColumnStyles = viewColumnStyles;
            HMIForm.TableDataGrid.DataTable = _calpeak;
            // Selects the first row after each rebind, so a reload starts at the top.
            HMIForm.TableDataGrid.CurrentTableRowIndex = 0;
        }

        protected override void Release()
        {
            if (_calpeak != null)
            {
                _calpeak.Dispose();
                _calpeak = null;
            }

            base.Release();
        }

        private string GetPeakGroup(int rowIndex, int colIndex)
        {
            DataRow row = _calpeak.DefaultView[rowIndex].Row;
            string text = "";
            // For example, name "Ethane" with cal_id 3 and channel 1 gives "Ethane(P3/1)". The
            // casts need cal_id and channel to hold int values.
            text = row["name"].ToString() + "(P" + (int)row["cal_id"] + "/" + (int)row["channel"] + ")";
            return text;
        }

        private string GetRetTimeWindow(int rowIndex, int colIndex)
        {
            DataRow row = _calpeak.DefaultView[rowIndex].Row;
            string text = "";

            // A null value gives an empty cell. Otherwise the value is rounded and formatted "F2",
            // so 12.3456 shows as "12.35". The two getters below follow the same rule.
            if ((row != null) && (!row.IsNull("ret_time_win")))
               text = MathEx.RoundToFloat(row["ret_time_win"]).ToString("F2", NumberFormatInfo.InvariantInfo);

            return text;
        }

        private string GetExpRetTime(int rowIndex, int colIndex)
        {
            string text = "";
            DataRow row = _calpeak.DefaultView[rowIndex].Row;

            if ((row != null) && (!row.IsNull("exp_ret_time")))
                text = MathEx.RoundToFloat(row["exp_ret_time"]).ToString("F2", NumberFormatInfo.InvariantInfo);

            return text;
        }

        private string GetMeasRetTime(int rowIndex, int colIndex)
        {
            string text = "";
            DataRow row = _calpeak.DefaultView[rowIndex].Row;

            if ((row != null) && (!row.IsNull("meas_ret_time")))
                text = MathEx.RoundToFloat(row["meas_ret_time"]).ToString("F2", NumberFormatInfo.InvariantInfo);

            return text;
        }
    }
}
