/*
 * Shows four numbered service entries and turns digit keys 1 to 4 into state changes on the panel
 * form. Every other key goes to the base menu handling, and the last menu position is restored
 * when the screen is built.
 */
using System;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Service menu behind the configure menu (its item 0, or a double-click on screen key 3):
    /// data connections, remote services, the alarm generator and the debug levels.
    /// </summary>
    internal class HiddenMenuScreen : MenuScreenBase
    {
        public HiddenMenuScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // The screen id is set before Update runs, so the texts and menus are built for this
            // screen.
            _screenID = ScreenID.HiddenMenuScreen;
            Update();
            // The type's full name keys the saved menu position; with no entry, the position the
            // base class chose stays.
            if (frmHMI._menuIndex.ContainsKey(GetType().ToString()))
            {
                MenuIndex = frmHMI._menuIndex[GetType().ToString()];
            }
        }

        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);
            ShowScreenKeys(true, true, true);
            RemoveAllMenus();
            AddMenu(1, 2);
            AddMenu(2, 3);
            AddMenu(3, 4);
            AddMenu(4, 5);
            base.Update();
        }

        public override bool ProcessKey(Keys key)
        {
            bool handled = true;
            // In help mode a key only shows its help (key 1 asks for "D1") and is reported
            // handled, so no state changes.
            if (_frmHMI._helpmode)
            {
                _frmHMI.DisplayHelp(key.ToString());
                return true;
            }
            switch (key)
            {
                case Keys.D1:
                    // ChangeUIState disposes this screen before it builds the next one, so only
                    // the handled flag is used after the switch.
                    HMIForm.ChangeUIState(UIState.DataConnection);
                    break;
                case Keys.D2:
                    HMIForm.ChangeUIState(UIState.RemoteService);
                    break;
                case Keys.D3:
                    HMIForm.ChangeUIState(UIState.AlarmGenerator);
                    break;
                case Keys.D4:
                    HMIForm.ChangeUIState(UIState.Debug);
                    break;
                default:
                    handled = base.ProcessKey(key);
                    break;
            }
            return handled;
        }
    }
}
