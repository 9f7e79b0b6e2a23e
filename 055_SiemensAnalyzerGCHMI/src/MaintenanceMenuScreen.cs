/*
 * Builds the maintenance menu and maps digit keys to the other screens. Update fills menu entries
 * 1–9 under top text 35. The constructor then restores the menu selection saved in the form under
 * this class's name. ProcessKey sends D0–D8 to UI states and D9 to SaveToFlash. In help mode any
 * key shows help instead, and GetHelp turns the key name into a help key.
 */
using System;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    class MaintenanceMenuScreen : MenuScreenBase
    {
        #region Constructor

        public MaintenanceMenuScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Uses the MainMenuScreen id, so screen texts and help for this menu are read under
            // that id.
            _screenID = ScreenID.MainMenuScreen;
            // The menu list is built before the saved selection is applied to it.
            this.Update(); 
            if (frmHMI._menuIndex.ContainsKey(GetType().ToString()))
            {
                MenuIndex = frmHMI._menuIndex[GetType().ToString()];
            }
        }

        #endregion

        #region Method Implementations
        public override void Update()       //updates screen controls based on their values
        {
            ShowAllTexts(false);
            SetTopText1(35);
            ShowTopText1(true);
            ShowScreenKeys(true, true, true);
            RemoveAllMenus();
            AddMenu(1);
            AddMenu(2);
            AddMenu(3);
            AddMenu(4);
            AddMenu(5);
            AddMenu(6);
            AddMenu(7);
            AddMenu(8);
            AddMenu(9);
            
            base.Update();
        }
        protected override void Release()
        {
            base.Release();
        }
        protected override void UpdateFunctionKeys()
        {
        base.UpdateFunctionKeys();
		}
        public override bool ProcessKey(Keys key)
        {
            bool r = false;

            // In help mode the key only shows its help entry and is not passed on.
            if (_frmHMI._helpmode) //help was pressed
            {
                _frmHMI.DisplayHelp(key.ToString());
                r = true;
            }
            else
            {
                switch (key)
                {
                    case Keys.D0:
                        HMIForm.ChangeUIState(UIState.Programs);
                        r = true;
                        break;
                    case Keys.D1:
                        HMIForm.ChangeUIState(UIState.SelectAnalyzer);
                        r = true;
                        break;
                    case Keys.D2:
                        HMIForm.ChangeUIState(UIState.Alarms);
                        r = true;
                        break;
                    case Keys.D3:
                        HMIForm.ChangeUIState(UIState.Applications);
                        r = true;
                        break;
                    case Keys.D4:
                        HMIForm.ChangeUIState(UIState.StreamSequences);
                        r = true;
                        break;
                    case Keys.D5:       //display list of detectors for real time chromatogram
                        HMIForm.ChangeUIState(UIState.DetectorsRealtimeChroms);
                        r = true;
                        break;
                    case Keys.D6:
                        HMIForm.ChangeUIState(UIState.StreamResults);
                        r = true;
                        break;
                    case Keys.D7:
                        HMIForm.ChangeUIState(UIState.CalibrationMenu);
                        r = true;
                        break;
                    case Keys.D8:       //application io
                        HMIForm.ChangeUIState(UIState.AppIOMenu);
                        r = true;
                        break;
                    case Keys.D9:
                        // D9 saves through SaveToFlash instead of changing screens.
                        SaveToFlash();
                        r = true;
                        break;
                }
            }
            // Keys not matched above are passed to the menu base class.
            if (!r)
            {
                r = base.ProcessKey(key);
            }
            return r;

        }

        public override string GetHelp(string _name)
        {
            string _help = string.Empty;
            int _menuitem;

            // Digit keys map one lower: "D3" looks up "Maintenance2" and "D0" looks up
            // "Maintenance-1". Names such as "Decimal" fail the number parse and use
            // "MaintenanceDecimal".
            if (_name.Contains("D") && int.TryParse(_name.Substring(1), out _menuitem))
            {
                _menuitem = _menuitem - 1;
                _help = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, "Maintenance" + _menuitem.ToString());
            }
            else
            {
                _help = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, "Maintenance" + _name);
            }
            return _help;
        }

        #endregion


    }
}
