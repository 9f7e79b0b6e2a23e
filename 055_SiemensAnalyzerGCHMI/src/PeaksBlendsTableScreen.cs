/*
 * Shows one table row per calibration level for the current application and method. Each row is
 * labelled with the name and margin of its calibration peak or calibration group. Three tables are
 * loaded per query: calgroup, calpeak and calibration_level. The level table gets extra name and
 * margin columns, filled by key lookup into the other two, and is bound to the shared grid. Margin
 * edits go to the peak or group row, and a ColumnChanged handler copies them onto every level row
 * with the same five key values. The function keys toggle the sort order, edit a margin, enter a
 * new blend value and switch to the sibling peak screens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using System.Globalization;

namespace Siemens.Analyzer.GC.HMI
{
    class PeaksBlendsTableScreen : TableScreenBase
    {
        /// <summary>
        /// Tracks which of the two sort orders F3 last applied: false means key order (channel,
        /// ref_type, cal_id, level), true means level first.
        /// </summary>
        bool _sorted = false;
        DataTable _calgroup = null;
        DataTable _calpeak = null;
        DataTable _calibration_level = null;
        /// <summary>
        /// Scratch rows reused by GetNamesandMargins and the F6 margin edit to hold the last row
        /// found by key lookup.
        /// </summary>
        DataRow _calgrouprow;
        DataRow _calpeakrow;

		public PeaksBlendsTableScreen( LocalHMIForm frmHMI ) : base (frmHMI)
		{
            _screenID = ScreenID.PeaksGroupsTableScreen;
            //for method key_.Text
            HMIForm._pnlMethodKey.Visible = true;
            
            // The order matters: SetQuery loads the tables and binds the grid before Update and
            // ShowTable, and the screen buttons get their icons and texts first.
            ShowScreenKeys(true,true,true);
            onresize();
            frmHMI._screenbtn1.Text = frmHMI.HMIText.GetScreenText(ScreenID.Common, 417);
            frmHMI._screenbtn2.Text = frmHMI.HMIText.GetScreenText(ScreenID.Common, 418);
            frmHMI._screenbtn3.Text = frmHMI.HMIText.GetScreenText(ScreenID.Common, 419);
            SetQuery();
            Update();
            ShowTable( true );
            ClearAllFunctionKeyTags();
		}

        /// <summary>
        /// Rebuilds all three tables for the current application and method and rebinds the grid;
        /// it is also called when either of them changes. Old tables are disposed and their
        /// handlers detached before they are replaced, so no stale table keeps forwarding edits.
        /// </summary>
        void SetQuery( )
        {
            if (_calgroup != null)
            {
                _calgroup.Dispose();
                _calgroup.ColumnChanged -= OnCalColumnChanged;
            }
            // All three queries are filtered by the current application and method IDs and ordered
            // the same way, so rows with the same key line up across tables.
            string sql = "select application_id, method_id, channel, ref_type, cal_id, name, margin ,  manual_rf_used, manual_rf from calgroup where application_id = " + HMIForm.CurrentApplicationID + " and method_id = " + HMIForm.CurrentMethodID + " order by channel, ref_type, cal_id ";
            _calgroup = LocalHMIForm._dbConnection.CreateActiveTable( sql ) ;

            if (_calpeak != null)
            {
                _calpeak.Dispose();
                _calpeak.ColumnChanged -= OnCalColumnChanged;
            }
            sql = "select application_id, method_id, channel, ref_type, cal_id, name, margin,  exp_ret_time, ret_time_win, meas_ret_time from calpeak where application_id = " + HMIForm.CurrentApplicationID + " and method_id = " + HMIForm.CurrentMethodID + " order by channel, ref_type, cal_id ";
            _calpeak = LocalHMIForm._dbConnection.CreateActiveTable( sql ) ;

            
            if (_calibration_level != null)
            {
                _calibration_level.Dispose();
            }
            sql = "select application_id, method_id, channel, ref_type, cal_id, level, known_conc, measured_value, new_blend from calibration_level where application_id = " + HMIForm.CurrentApplicationID + " and method_id = " + HMIForm.CurrentMethodID + " order by channel, ref_type, cal_id,level " ;
            _calibration_level = LocalHMIForm._dbConnection.CreateActiveTable( sql ) ;

            //add columns for name & margin
            DataColumn margincolm = new DataColumn("margin", System.Type.GetType("System.String"));
            // These string columns do not come from the calibration_level query; they exist only
            // so the grid can show the owning peak or group name and margin, and are filled by
            // GetNamesandMargins.
            _calibration_level.Columns.Add(margincolm);
            DataColumn namecolm = new DataColumn("name", System.Type.GetType("System.String"));
            _calibration_level.Columns.Add(namecolm);

            // The handlers are attached only after loading, so the handler never runs while the
            // tables are being filled.
            _calgroup.ColumnChanged += OnCalColumnChanged;
            _calpeak.ColumnChanged += OnCalColumnChanged;

            GetNamesandMargins();
            SetupTableDataGrid();
            ShowTable( true );
        }

        public override void Update()
		{
            // Hides all top texts, then shows only top text 36 before the base refresh.
            ShowAllTexts(false);
            SetTopText1(36);
            ShowTopText1(true);
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();

            // F3, F5 and F6 are only offered when there is at least one level row and the grid is
            // not in edit mode; in that case F1 is hidden.
            if (_calibration_level != null && _calibration_level.Rows.Count > 0 && !HMIForm.TableDataGrid.Editing)
            {
                SetFunctionKeyText(Keys.F3, ScreenID.Common, 416);
                ShowFunctionKey3(true);
                SetFunctionKeyText(Keys.F6, 32);
                ShowFunctionKey6(true);
                SetFunctionKeyText(Keys.F5, 28);
                ShowFunctionKey5(true);
                ShowFunctionKey1(false);
            }
        }

        public override void onresize()
        {
            // Panels under 500 pixels high get the small icon set; the three buttons lead to the
            // times, blends and factors screens (see ProcessKey D1, D2, D3).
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
                         
        public override void CurrentApplicationChanged( object sender, EventArgs e )
		{
            SetQuery( );
		}

        public override void CurrentMethodChanged( object sender, EventArgs e )
		{
            SetQuery( );
		}

        /// <summary>
        /// Runs when a calgroup or calpeak column changes. For name or margin, it writes the
        /// proposed value into every calibration_level row whose application_id, method_id,
        /// channel, ref_type and cal_id match the edited row. The match compares the values as
        /// strings, so the column types of the two tables do not need to match exactly.
        /// </summary>
        public void OnCalColumnChanged( object sender, DataColumnChangeEventArgs e)
        {
            // if name or margin has been edited, must update the calibration_level table as well
            if (e.Column.ColumnName == "name" || e.Column.ColumnName == "margin")
            {
                if (_calibration_level.Rows.Count > 0)
                {
                    foreach (DataRow row in _calibration_level.Rows)
                    {
                        if (row["application_id"].ToString() == e.Row["application_id"].ToString() && 
                            row["method_id"].ToString() == e.Row["method_id"].ToString() && 
                            row["channel"].ToString() == e.Row["channel"].ToString() && 
                            row["ref_type"].ToString() == e.Row["ref_type"].ToString() && 
                            row["cal_id"].ToString() == e.Row["cal_id"].ToString())
                        {
                            row[e.Column.ColumnName] = e.ProposedValue;
                        }
                    }
                }
            }
        }
        
        public override bool ProcessKey(Keys key)
        {
            bool processed = false;

            switch ( key )
            {
                case Keys.F3: 
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        // Sorting the DefaultView changes only the displayed order; GetNewBlend
                        // reads through the same view, so its row indexes follow the new order.
                        DataView dataView = _calibration_level.DefaultView;
                        if( _sorted )
                        {
                            dataView.Sort = "channel, ref_type, cal_id,level" ;
                            _sorted = false;
                        }
                        else
                        {
                            dataView.Sort = "level,channel, ref_type, cal_id";
                            _sorted = true;
                        }
                    }
                    processed = true;
                    break;
                case Keys.F6: //margin
                    if (!HMIForm.TableDataGrid.Editing)
                    {
                        // The five key columns of the selected level row are used, in the same
                        // order, as key values for Rows.Find on both the calpeak and calgroup
                        // tables.
                        DataRow griddatarow = HMIForm.TableDataGrid.CurrentDataRow;
                        object[] mykey = new object[5];
                        mykey[0] = (int)griddatarow["application_id"];
                        mykey[1] = (int)griddatarow["method_id"];
                        mykey[2] = (int)griddatarow["channel"];
                        mykey[3] = (int)griddatarow["ref_type"];
                        mykey[4] = (int)griddatarow["cal_id"];
                        
                        _calpeakrow = _calpeak.Rows.Find(mykey);
                        _calgrouprow = _calgroup.Rows.Find(mykey);
                        
                        DataRow row = null;

			        	// A level row belongs either to a peak or to a group, so the calpeak match
			        	// is taken when present and the calgroup match otherwise.
			        	if( _calpeakrow != null )
                        {
                            row = _calpeakrow;
                        }
                        else
                        {
                            row = _calgrouprow;
                        }
                        _frmHMI._editBox.SetupTitle( HMIForm.TableDataGrid.CurrentDataRow["name"].ToString() );
                        _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID, 33), row["margin"], "F4", null, null, null, null, null, null);

                        if( _frmHMI._editBox.DoModal() == DialogResult.OK )
                        {
                            // Writing the margin to the peak or group row raises
                            // OnCalColumnChanged, which copies it to all level rows with that key;
                            // the grid's current row is also set directly.
                            row["margin"] = _frmHMI._editBox.GetAttribute1();
                            HMIForm.TableDataGrid.CurrentDataRow["margin"] = _frmHMI._editBox.GetAttribute1();
                        }
                        processed = true;
                    }
                    break;
                case Keys.F5:
                     // F5 prompts with the known concentration as the starting value, and the
                     // accepted value is stored in new_blend, not known_conc. Unlike F3 and F6, it
                     // does not check whether the grid is editing.
                     _frmHMI._editBox.SetupTitle( HMIForm.TableDataGrid.CurrentDataRow["name"].ToString() );
                     _frmHMI._editBox.SetupAttributes(HMIForm.HMIText.GetScreenText(_screenID, 11), HMIForm.TableDataGrid.CurrentDataRow["known_conc"], "F2", null, null, null, null, null, null);

                    if( _frmHMI._editBox.DoModal() == DialogResult.OK )
                    {
                        DataRow row = HMIForm.TableDataGrid.CurrentDataRow;
                        row["new_blend"] = _frmHMI._editBox.GetAttribute1();
                        HMIForm.TableDataGrid.CurrentDataRow["new_blend"] = _frmHMI._editBox.GetAttribute1();
                    }

                    processed = true;

                    break;

                // D0/D1/F9, D2/F10 and D3/F11 map to the times, blends and factors states,
                // matching screen buttons 1 to 3; they are ignored while the grid is editing.
                case Keys.D0:
                case Keys.D1:
                case Keys.F9: 
                    if ( !HMIForm.TableDataGrid.Editing )
                    {
                        HMIForm.ChangeUIState( UIState.PeaksTimes );
                        processed = true;
                    }
                    break;

                case Keys.D2:
                case Keys.F10: 
                    if ( !HMIForm.TableDataGrid.Editing )
                    {
                        HMIForm.ChangeUIState( UIState.PeaksBlends ); 
                        processed = true;
                    }
                    break;

                case Keys.D3:
                case Keys.F11: 
                    if ( !HMIForm.TableDataGrid.Editing )
                    {
                        HMIForm.ChangeUIState( UIState.PeaksFactors ); 
                        processed = true;
                    }
                    break;

                // Right arrow is consumed here so the base class never acts on it.
                case Keys.Right: 
                    processed = true;
                    break;

                case Keys.F4:
                    break;
                case Keys.F7:
                    break;
                case Keys.F8:
                    break;

            }

            // F4, F7, F8 and any key not handled above fall through to the base screen's key
            // handling.
            if ( !processed )
            {
                processed = base.ProcessKey( key );
            }
            return processed;
        }

        public override string GetHelp(string _name)
        {
            string _helpText = string.Empty;
            // Function key names such as "_btnF3" get "blends" appended, giving "_btnF3blends", so
            // their help text is specific to this screen; the length check ensures Substring(0,5)
            // has five characters to read.
            if (_name.Length > 4 && _name.Substring(0,5) == "_btnF")
            {
                _helpText = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name + "blends");
            }
            else
            {
                _helpText = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name);
            }
            return _helpText;
        }

        void SetupTableDataGrid( )
		{
            List<ColumnStyle> _tableColumnStyles = new List<ColumnStyle>();


   			// Column widths scale with the integer LCD scaling factor, e.g. 100 * 2 = 200 pixels
   			// for the name column when the factor is 2.
   			int sf = HMIForm._lcdScalingFactor;
            
            _tableColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 10) + "/" + HMIForm.HMIText.GetScreenText(_screenID, 4) , "", "name", (int)((float)100 * sf), HMIEditType.NotEditable, true));

            _tableColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 11), "", "known_conc", (int)((float)50 * sf), "F2", HMIEditType.NotEditable, true));
            // The new_blend column is shown through the GetNewBlend callback instead of the raw
            // value, so unset entries display as blank.
            _tableColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 12), "", "new_blend", (int)((float)50 * sf), HMIEditType.NotEditable, true, GetNewBlend));

            _tableColumnStyles.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 33), "", "margin", (int)((float)50 * sf), HMIEditType.NotEditable, true));

            HMIForm.TableDataGrid.ColumnStyles = _tableColumnStyles;
            // The grid is bound to the level table with name and margin already filled, and the
            // selection starts at the first row.
            HMIForm.TableDataGrid.DataTable = _calibration_level;
            HMIForm.TableDataGrid.CurrentTableRowIndex = 0;
		}	
     
        /// <summary>
        /// Disposes the three tables and detaches the edit-forwarding handler from calpeak and
        /// calgroup when the screen is released.
        /// </summary>
        protected override void Release()
        {
            base.Release();
            if (_calibration_level != null)
            {
                _calibration_level.Dispose();
            }

            if (_calpeak != null)
            {
                _calpeak.ColumnChanged -= OnCalColumnChanged;
                _calpeak.Dispose();
            }
            if (_calgroup != null)
            {
                _calgroup.ColumnChanged -= OnCalColumnChanged;
                _calgroup.Dispose();
            }
        }


        /// <summary>
        /// Labels each level row as name(P or G cal_id/channel/level+1) from its peak or group and
        /// copies that owner's margin as a two-decimal invariant string. For example, a peak named
        /// "A" with cal_id 3, channel 1 and level 0 gives "A(P3/1/1)", and a margin of 0.5 gives
        /// "0.50".
        /// </summary>
        void GetNamesandMargins()
        {

            foreach( DataRow row in _calibration_level.Rows )
            {
                // Levels are stored from zero but shown from one, so level 0 appears as 1 in the
                // label.
                int levelindex = ((int)row["level"]) + 1;

                // Rows whose ref_type equals the peak value are looked up in calpeak; every other
                // ref_type is looked up in calgroup.
                if( (int)((CalibrationRefType)row["ref_type"])  == (int)CalibrationRefType.Peak )
                {
                    object[] mykey = new object[5];
                    mykey[0] = (int)row["application_id"];
                    mykey[1] = (int)row["method_id"];
                    mykey[2] = (int)row["channel"];
                    mykey[3] = (int)row["ref_type"];
                    mykey[4] = (int)row["cal_id"];

                    _calpeakrow = _calpeak.Rows.Find(mykey);

                    row["name"] = (_calpeakrow["name"].ToString() + "(P" + (int)row["cal_id"] + "/" + (int)row["channel"] + "/" + levelindex + ")");
                    row["margin"] = MathEx.RoundToFloat(_calpeakrow["margin"]).ToString("F2", NumberFormatInfo.InvariantInfo);
                }
                else
                {
                    object[] mykey = new object[5];
                    mykey[0] = (int)row["application_id"];
                    mykey[1] = (int)row["method_id"];
                    mykey[2] = (int)row["channel"];
                    mykey[3] = (int)row["ref_type"];
                    mykey[4] = (int)row["cal_id"];

                    _calgrouprow = _calgroup.Rows.Find(mykey);

                    row["name"] = (_calgrouprow["name"].ToString() + "(G" + (int)row["cal_id"] + "/" + (int)row["channel"] + "/" + levelindex + ")");
                    row["margin"] = MathEx.RoundToFloat(_calgrouprow["margin"]).ToString("F2", NumberFormatInfo.InvariantInfo);
                }
            }

        }


        /// <summary>
        /// Grid callback for the new_blend column: rowIndex is taken in the DefaultView's current
        /// sort order, so it stays correct after F3 re-sorts. Null or -1.0 display as an empty
        /// string; any other value is rounded and shown with two decimals, e.g. 1.234 becomes
        /// "1.23".
        /// </summary>
        private string GetNewBlend(int rowIndex, int colIndex)
        {
            DataRow datarow = _calibration_level.DefaultView[rowIndex].Row;
            
            string _newblend = "";
            if (!datarow.IsNull("new_blend") && (double)datarow["new_blend"] != -1.0)
            {
                _newblend = MathEx.RoundToFloat(datarow["new_blend"]).ToString("F2", NumberFormatInfo.InvariantInfo);
            }
            return _newblend;
        }
    }
}
