/*
 * Shows a nine-entry menu of application I/O and control screens and turns a digit key into a
 * change of UI state. The constructor builds the menu through Update and then restores a saved
 * selection. ProcessKey either shows help for the pressed key while the form is in help mode or
 * switches state for D1 through D9, and hands every other key to the base screen. GetHelp turns a
 * key name into the help key looked up for this screen.
 */
using System;


namespace Siemens.Analyzer.GC.HMI
{
    class AppIOMenuScreen : MenuScreenBase
    {
        public AppIOMenuScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.IOMenuScreen;
            // The menu is built before MenuIndex is restored, so the saved index applies to the
            // entries just added. The lookup key is the class's full type name.
            Update();
            if (frmHMI._menuIndex.ContainsKey(this.GetType().ToString()))
            {
                MenuIndex = frmHMI._menuIndex[this.GetType().ToString()];
            }

        }

        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);

            // Entries are cleared and re-added on each Update, so repeated calls don't pile up
            // duplicates.
            RemoveAllMenus();
            AddMenu(1, 2);
            AddMenu(2, 3);
            AddMenu(3, 4);
            AddMenu(4, 5);
            AddMenu(5, 6);
            AddMenu(6, 7);
            AddMenu(7, 14);
            AddMenu(8, 15);
            AddMenu(9, 16);

            base.Update();
        }

        public override bool ProcessKey(System.Windows.Forms.Keys key)
        {
            bool handled = false;
            // In help mode every key is consumed here, so the base class never sees it.
            if (_frmHMI._helpmode)
            {
                _frmHMI.DisplayHelp(key.ToString());
                handled = true;
            }
            else
            {
                switch (key)
                {
                    case System.Windows.Forms.Keys.D1:
                        HMIForm.ChangeUIState(UIState.AppAIs);
                        handled = true;
                        break;
                    case System.Windows.Forms.Keys.D2:
                        HMIForm.ChangeUIState(UIState.AppAOs);
                        handled = true;
                        break;
                    case System.Windows.Forms.Keys.D3:
                        HMIForm.ChangeUIState(UIState.AppDIs);
                        handled = true;
                        break;
                    case System.Windows.Forms.Keys.D4:
                        HMIForm.ChangeUIState(UIState.AppDOs);
                        handled = true;
                        break;
                    case System.Windows.Forms.Keys.D5:
                        HMIForm.ChangeUIState(UIState.TemperatureCtls);
                        handled = true;
                        break;
                    case System.Windows.Forms.Keys.D6:
                        HMIForm.ChangeUIState(UIState.PressureCtls);
                        handled = true;
                        break;
                    case System.Windows.Forms.Keys.D7:
                        HMIForm.ChangeUIState(UIState.Limits);
                        handled = true;
                        break;
                    case System.Windows.Forms.Keys.D8:
                        HMIForm.ChangeUIState(UIState.Extresults);
                        handled = true;
                        break;
                    case System.Windows.Forms.Keys.D9:
                        HMIForm.ChangeUIState(UIState.Statmon);
                        handled = true;
                        break;
                    default:
                        break;
                }
            }

            // Anything other than D1 through D9 falls through to the base screen.
            if (!handled) handled = base.ProcessKey(key);

            return handled;
        }
        public override string GetHelp(string _name)
        {
            string _help = string.Empty;
            // A digit key name maps to a zero-based help key: "D3" gives 3 - 1 = 2 and looks up
            // "appio2". Any other name is appended as it is, so "F7" looks up "appioF7".
            if (_name.Length == 2 && _name[0] == 'D' && Char.IsDigit(_name[1]))
            {
                Int32 _ID = Int32.Parse( _name.Substring(1))-1;
                _help = this._frmHMI.HMIHelpText.GetScreenHelp(this._screenID, "appio" + _ID.ToString());
            }
            else
            {
                _help = this._frmHMI.HMIHelpText.GetScreenHelp(this._screenID, "appio" + _name);
            }
            return _help;
        }

    }
}
