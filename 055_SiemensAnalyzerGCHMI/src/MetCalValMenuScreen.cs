/*
 * Runs the calibration and validation menu for the current application and stream. The constructor
 * loads the stream's sequence entries, adopts the form's current method, filters the form's shared
 * method DefaultView to the current application and restores a saved menu position. ProcessKey
 * sends number and function keys either to other UI states or, when the form's Valves mode is on,
 * to the bottom and top horizontal list boxes. F4 steps MethodIndex through the filtered view.
 * Release stops the list boxes and clears the filter and sort this screen placed on that shared
 * view.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace Siemens.Analyzer.GC.HMI
{
    internal class MetCalValMenuScreen : MenuScreenBase
    {
        private int _methodIndex;
        private int _methodID;

        private DataTable _sequence_entry;

        public MetCalValMenuScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.CalibrateMenuScreen;
            string sql = "select application_id, curr_cal, enable, id, interrupt, method_id, run_type, screenstatus,  smapp, smmethod, smstream,sqid, state, stream_app, stream_id, stream_state from sequence_entry " +
                " where application_id = " + HMIForm.CurrentApplicationID + " and stream_id = " + HMIForm.CurrentStreamID;
            _sequence_entry = LocalHMIForm._dbConnection.CreateActiveTable(sql);
            // Setting the value through the property also writes it back to the form, so the form
            // and this screen start in agreement.
            MethodID = HMIForm.CurrentMethodID;
            HMIForm._pnlMethodKey.Visible = true;
            HMIForm._methodbtn.Visible = true;
            HMIForm._lblMethod.Visible = true;
            SetFilter();
            this.Update();

            // A menu position is restored only if the form holds one under this screen's full type
            // name.
            if (frmHMI._menuIndex.ContainsKey(this.GetType().ToString()))
            {
                this.MenuIndex = frmHMI._menuIndex[this.GetType().ToString()];
            }
        }


        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);

            RemoveAllMenus();
            // Menu slots 1 to 9 are each given the value one above the slot, 2 to 10.
            AddMenu(1, 2);
            AddMenu(2, 3);
            AddMenu(3, 4);
            AddMenu(4, 5);
            AddMenu(5, 6);
            AddMenu(6, 7);
            AddMenu(7, 8);
            AddMenu(8, 9);
            AddMenu(9, 10);
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();

            // The F2 label shows text 40 while valve mode is on and 39 otherwise, matching the
            // toggle in ProcessKey.
            if (HMIForm.Valves)
            {
                SetFunctionKeyText(Keys.F2, ScreenID.Common, 40);
            }
            else
            {
                SetFunctionKeyText(Keys.F2, ScreenID.Common, 39);
            }
            ShowFunctionKey2(true);
        }

        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            SetFilter();
        }

        public override bool ProcessKey(Keys key)
        {
            bool ret = false;
            // In help mode every key is consumed to show its help, and nothing else runs,
            // including the base class handling.
            if (_frmHMI._helpmode)
            {
                _frmHMI.DisplayHelp(key.ToString());
                ret = true;
            }
            else
            {
                switch (key)
                {
                    case Keys.Delete:
                    case Keys.Decimal:
                    case Keys.OemPeriod:
                        // These scroll keys act only outside valve mode. In valve mode ret stays
                        // false and the key goes to the base class.
                        if (HMIForm.Valves == false)
                        {
                            HMIForm.BottomHorizontalListBox.ScrollLeft();
                            ret = true;
                        }
                        break;
                    case Keys.Insert:
                    case Keys.OemMinus:
                    case Keys.Subtract:
                        if (HMIForm.Valves == false)
                        {
                            HMIForm.BottomHorizontalListBox.ScrollRight();
                            ret = true;
                        }
                        break;

                    // Help and F1 are left unhandled here so the base class deals with them.
                    case Keys.Help:
                        break;
                    case Keys.F1:
                        break;
                    case Keys.F2:
                        // This flips the form-wide Valves flag, which changes how the number and
                        // scroll keys behave on the next press.
                        HMIForm.Valves = !HMIForm.Valves;
                        if (HMIForm.Valves)
                        {
                            SetFunctionKeyText(Keys.F2, ScreenID.Common, 40);
                        }
                        else
                        {
                            SetFunctionKeyText(Keys.F2, ScreenID.Common, 39);
                        }
                        ret = true;
                        break;
                    case Keys.F3:
                        HMIForm.RunOrHoldCurrentApplication();
                        ret = true;
                        break;
                    case Keys.F4:
                            NextMethod();
                            ret = true;
                        break;

                    case Keys.D1:
                        // D1 to D5 are always consumed. Outside valve mode they switch screens; in
                        // valve mode the key is handed to the bottom list box.
                        if (HMIForm.Valves == false)
                        {
                            // Only D1 sets ScreenContext, and it does so before ChangeUIState
                            // runs.
                            HMIForm.ScreenContext = "CalVal";
                            HMIForm.ChangeUIState(UIState.CalibrationValidation);
                        }
                        else
                        {
                            HMIForm.BottomHorizontalListBox.ProcessKey(key);
                        }
                        ret = true;
                        break;
                    case Keys.D2:
                        if (HMIForm.Valves == false)
                        {
                            HMIForm.ChangeUIState(UIState.StreamResults);
                        }
                        else
                        {
                            HMIForm.BottomHorizontalListBox.ProcessKey(key);
                        }
                        ret = true;
                        break;
                    case Keys.D3:
                        if (HMIForm.Valves == false)
                        {
                            HMIForm.ChangeUIState(UIState.PeaksTimes);
                        }
                        else
                        {
                            HMIForm.BottomHorizontalListBox.ProcessKey(key);
                        }
                        ret = true;
                        break;
                    case Keys.D4:
                        if (HMIForm.Valves == false)
                        {
                            HMIForm.ChangeUIState(UIState.CycleEvents);
                        }
                        else
                        {
                            HMIForm.BottomHorizontalListBox.ProcessKey(key);
                        }
                        ret = true;
                        break;
                    case Keys.D5:
                        if (HMIForm.Valves == false)
                        {
                            HMIForm.ChangeUIState(UIState.PressureProgram);
                        }
                        else
                        {
                            HMIForm.BottomHorizontalListBox.ProcessKey(key);
                        }
                        ret = true;
                        break;
                    case Keys.D6:
                        // D6 and D7 open screens only outside valve mode. In valve mode they are
                        // not consumed and reach the base class.
                        if (HMIForm.Valves == false)
                        {
                            HMIForm.ChangeUIState(UIState.IntegrationEvents);
                            ret = true;
                        }
                        break;
                    case Keys.D7:
                        if (HMIForm.Valves == false)
                        {
                            HMIForm.ChangeUIState(UIState.TemperatureProgram);
                            ret = true;
                        }
                        break;
                    case Keys.D8:
                        // In valve mode, D8 and D9 scroll the top list box left and right instead
                        // of opening a screen.
                        if (HMIForm.Valves == false)
                        {
                            HMIForm.ChangeUIState(UIState.Channels);
                        }
                        else
                        {
                            HMIForm.TopHorizontalListBox.ScrollLeft();
                        }
                        ret = true;
                        break;
                    case Keys.D9:
                        if (HMIForm.Valves == false)
                        {
                            HMIForm.ChangeUIState(UIState.EventSummary);
                        }
                        else
                        {
                            HMIForm.TopHorizontalListBox.ScrollRight();
                        }
                        ret = true;
                        break;

                }
            }

            if (!ret)
            {
                ret = base.ProcessKey(key);
            }
            return ret;

        }

        public int MethodIndex
        {
            get { return _methodIndex; }
            set { _methodIndex = value; }
        }

        public int MethodID
        {
            get { return _methodID; }
            // Setting the id also sets the form's CurrentMethodID, so anything that reads the form
            // sees the method chosen here.
            set
            {
                _methodID = value;
                HMIForm.CurrentMethodID = _methodID;
            }
        }


        public override string GetHelp(string _name)
        {
            string helpkey = string.Empty;
            // Number keys arrive as names like D3 and become zero-based ids, so D3 looks up help
            // under 2. Any other key name is looked up unchanged.
            if (_name.Length == 2 && _name[0] == 'D' && char.IsDigit(_name[1]))
            {
                int keyid = Int32.Parse(_name.Substring(1)) - 1;
                helpkey = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, keyid.ToString());
            }
            else
            {
                helpkey = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, _name);
            }

            return helpkey;
        }


        private void SetFilter()
        {
            HMIForm.TopHorizontalListBox.Clear();
            HMIForm.BottomHorizontalListBox.Clear();
            // The filter and sort are placed on the table's DefaultView, so any other code reading
            // that view also sees them until Release clears them.
            if (HMIForm.HMITables.method != null)
            {
                DataView dv = HMIForm.HMITables.method.DefaultView;
                dv.RowFilter = "application_id = " + HMIForm.CurrentApplicationID.ToString();
                dv.Sort = "method_id ASC";
                // DataView.Find searches the sort column, method_id, and returns -1 when the
                // current method is not in this application.
                MethodIndex = dv.Find(HMIForm.CurrentMethodID);
            }

            HMIForm.TopHorizontalListBox.Start();
            HMIForm.BottomHorizontalListBox.Start();
        }

        private void ShowModeKey()
        {
            // F3 is labelled with text 50 when the application's mode is above 0 and with 51
            // otherwise. With no current row or a null mode, the key is left unchanged.
            DataRow r = _frmHMI.HMITables.CurrentApplicationRow;
            if (r != null)
            {
                if (r["mode"] != System.DBNull.Value)
                {
                    if ((int)r["mode"] > 0)
                    {
                        SetFunctionKeyText(Keys.F3, ScreenID.Common, 50);
                    }
                    else
                    {
                        SetFunctionKeyText(Keys.F3, ScreenID.Common, 51);
                    }
                    ShowFunctionKey3(true);
                }
            }
        }


        protected void NextMethod()
        {
            DataView dv = HMIForm.HMITables.method.DefaultView;
            if (dv.Count > 0)
            {
                // The index wraps to 0 past the last method; for example, with three methods index
                // 2 goes to 0. A Find result of -1 also moves to 0, since -1 plus one is 0.
                if (MethodIndex >= dv.Count - 1)
                {
                    MethodIndex = 0;
                }
                else
                {
                    MethodIndex++;
                }
                // This relies on SetFilter having limited the view to the current application. The
                // chosen id reaches the form through MethodID.
                MethodID = (int)dv[MethodIndex]["method_id"];
            }
        }

        protected override void Release()
        {
            base.Release();

            if (_sequence_entry != null)
            {
                _sequence_entry.Dispose();
                _sequence_entry = null;
            }

            HMIForm.TopHorizontalListBox.Stop();
            HMIForm.BottomHorizontalListBox.Stop();
            // Clearing RowFilter and Sort returns the shared DefaultView to showing every method
            // row in table order.
            DataView dv = HMIForm.HMITables.method.DefaultView;
            dv.RowFilter = "";
            dv.Sort = "";
        }
    }
}
