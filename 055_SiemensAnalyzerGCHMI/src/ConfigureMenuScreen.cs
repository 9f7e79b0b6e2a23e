/*
 * Builds the configuration menu with nine entries and routes digit keys to the matching screens.
 * The constructor fills the menu through Update before restoring the last selected entry, which
 * MenuScreenBase.Release saved in _frmHMI._menuIndex under this type's name. The base class turns
 * Return, Right and F8 into digit keys, so choosing an entry and pressing its number both go
 * through ProcessKey. Users at Super level or above can also open a hidden screen with the 0 key
 * or by double-clicking the third screen button.
 */
using System;
using System.Windows.Forms;
using Siemens.Analyzer.GC.DAL;

namespace Siemens.Analyzer.GC.HMI
{
    // Configure Menu
    internal class ConfigureMenuScreen : MenuScreenBase
    {
        public ConfigureMenuScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.MainMenuScreen;

            // The menu must be filled first so that the restored index points at an existing
            // entry.
            Update();
            if (frmHMI._menuIndex.ContainsKey(this.GetType().ToString()))
            {
                MenuIndex = frmHMI._menuIndex[this.GetType().ToString()];
            }
        }

        public override void Update()
        {
            ShowAllTexts(false);
            SetTopText1(36);
            ShowTopText1(true);
            ShowScreenKeys(true, true, true);

            // Entries are added in digit order, so the first entry is key 1; selecting the third
            // entry and pressing Return sends Keys.D3 and opens Printers.
            RemoveAllMenus();
            AddMenu(Schema.HMIText.Id.SYSTEM_SETUP);    // 10
            AddMenu(Schema.HMIText.Id.ALARMS);          // 11
            AddMenu(Schema.HMIText.Id.PRINTERS);        // 12
            AddMenu(Schema.HMIText.Id.COMM_HOSTS);      // 13
            AddMenu(Schema.HMIText.Id.PROGRAMS);        // 14
            AddMenu(Schema.HMIText.Id.PARAM);           // 15
            AddMenu(Schema.HMIText.Id.SYSIO);           // 16
            AddMenu(Schema.HMIText.Id.USERS);           // 17
            AddMenu(Schema.HMIText.Id.WRITE_TO_FLASH);  // 18

            if (_frmHMI.ScreenAccessLevel >= HMIAccessLevel.Super)
            {
                // Removing the handler before adding it keeps a single subscription even when
                // Update runs more than once, for example after F3 switches application.
                HMIForm._screenbtn3.DoubleClick -= new EventHandler(_screenbtn3_DoubleClick);
                HMIForm._screenbtn3.DoubleClick += new EventHandler(_screenbtn3_DoubleClick);
            }

            base.Update();
        }

        private void _screenbtn3_DoubleClick(object sender, EventArgs e)
        {
            // hidden menu 
            if (_frmHMI.ScreenAccessLevel >= HMIAccessLevel.Super)
            {
                HMIForm.ChangeUIState(UIState.Hidden);
            }
        }

        private void _screenbtn3_DoubleClick(object sender, MouseEventArgs e)
        {
            // hidden menu 
            if (_frmHMI.ScreenAccessLevel >= HMIAccessLevel.Super)
            {
                HMIForm.ChangeUIState(UIState.Hidden);
            }
        }

        protected override void Release()
        {
            // Removing the handler stops double-clicks reaching this screen after release; the
            // removal does nothing if Update never subscribed because the level was below Super.
            base.Release();
            HMIForm._screenbtn3.DoubleClick -= new EventHandler(_screenbtn3_DoubleClick);
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
        }

        public override bool ProcessKey(Keys key)
        {
            bool handled = false;

            // In help mode every key, digits included, shows its help text instead of acting, and
            // it is reported handled so the base class never sees it.
            if (_frmHMI._helpmode == false)
            {
                switch (key)
                {
                    case Keys.D1:
                        HMIForm.ChangeUIState(UIState.SystemSetup);
                        handled = true;
                        break;
                    case Keys.D2:
                        HMIForm.ChangeUIState(UIState.Alarms);
                        handled = true;
                        break;
                    case Keys.D3:
                        HMIForm.ChangeUIState(UIState.Printers);
                        handled = true;
                        break;
                    case Keys.D4:
                        HMIForm.ChangeUIState(UIState.Hosts);
                        handled = true;
                        break;
                    case Keys.D5:
                        HMIForm.ChangeUIState(UIState.Programs);
                        handled = true;
                        break;
                    case Keys.D6:
                        HMIForm.ChangeUIState(UIState.Parameters);
                        handled = true;
                        break;
                    case Keys.D7:
                        HMIForm.ChangeUIState(UIState.SysIOMenu);
                        handled = true;
                        break;
                    case Keys.D8:
                        HMIForm.ScreenContext = "users";
                        HMIForm.ChangeUIState(UIState.Users);
                        handled = true;
                        break;
                    case Keys.D9:
                        SaveToFlash();
                        handled = true;
                        break;
                    // The 0 key is consumed even below Super level, so it never falls through to
                    // the base class.
                    case Keys.D0:
                        if (_frmHMI.ScreenAccessLevel >= HMIAccessLevel.Super)
                        {
                            HMIForm.ChangeUIState(UIState.Hidden);
                        }
                        handled = true;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                _frmHMI.DisplayHelp(key.ToString());
                handled = true;
            }

            // Keys not matched here, such as arrows and function keys, go to MenuScreenBase for
            // menu movement and screen switching.
            if (handled == false)
            {
                handled = base.ProcessKey(key);
            }

            return handled;
        }

        public override string GetHelp(string _name)
        {
            string ret = string.Empty;

            int digit;
            if (_name.Contains("D") && int.TryParse(_name.Substring(1), out digit))
            {
                // A name containing "D" followed by a number is read as a digit key name, and help ids are zero-based:
                // "D3" looks up "Configure2".
                int index = (digit - 1);
                ret = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, "Configure" + index.ToString());
            }
            else
            {
                // Any other name, for example one whose text after the first character is not a
                // number, is looked up as "Configure" followed by the whole name.
                ret = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, "Configure" + _name);
            }
            return ret;
        }
    }
}
