/*
 * Provides shared behaviour for menu screens that show the form's HmiMenu list instead of the
 * table grid. Subclasses fill the menu with AddMenu and handle the digit keys. ProcessKey here
 * moves the selection, switches between the top-level menus, and turns Return, Right or F8 into
 * the digit key of the selected entry. Release stores the selected entry for each screen type so a
 * later instance of the same screen can restore it. SaveToFlash asks for confirmation, sends the
 * save command, and keeps a message box open until system_info reports that the flash write has
 * finished.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace Siemens.Analyzer.GC.HMI
{
    public abstract class MenuScreenBase : ScreenBase
    {
        public MenuScreenBase(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            // Clears the title and entries left by the previous screen, because HmiMenu is a
            // single control reached through the form.
            HMIForm.HmiMenu.Title = "";
            HMIForm.HmiMenu.Clear();
        }

        public override void Update()
        {
            UpdateFunctionKeys();

            ShowMenu(true);
        }

        public override void onresize()
        {
            // Panels shorter than 500 pixels get the small icon set for the three screen buttons.
            if (HMIForm._pnlLocalHMI.Height < 500)
            {
                HMIForm._screenbtn1.NormalImage = HMIForm._MonitorIcon_sm;
                HMIForm._screenbtn2.NormalImage = HMIForm._MaintenanceIcon_sm;
                HMIForm._screenbtn3.NormalImage = HMIForm._ConfigureIcon_sm;
            }
            else
            {
                HMIForm._screenbtn1.NormalImage = HMIForm._MonitorIcon;
                HMIForm._screenbtn2.NormalImage = HMIForm._MaintenanceIcon;
                HMIForm._screenbtn3.NormalImage = HMIForm._ConfigureIcon;
            }
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
        }

        protected override void Release()
        {
            string screen = this.GetType().ToString();
            // The key is the full type name, so each menu screen class keeps its own remembered
            // selection, which subclass constructors read back.
            _frmHMI._menuIndex[screen] = _frmHMI.HmiMenu.SelectedIndex;

            base.Release();
        }

        public int MenuIndex
        {
            get
            {
                if (_frmHMI != null)
                {
                    return _frmHMI.HmiMenu.SelectedIndex;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                if (_frmHMI != null)
                {
                     _frmHMI.HmiMenu.SelectedIndex = value;
                }
            }
        }

        public override bool ProcessKey(Keys key)
        {
            bool handled = false;

            switch (key)
            {
                case Keys.F1:
                case Keys.Up:
                    handled = HMIForm.HmiMenu.ProcessKey(Keys.Up);
                    break;
                case Keys.F2:
                case Keys.Down:
                    handled = HMIForm.HmiMenu.ProcessKey(Keys.Down);
                    break;
                case Keys.F3:
                    // F3 moves to the next application and rebuilds the menu.
                    HMIForm.HMITables.NextApplication();
                    Update();
                    handled = true;
                    break;

                case Keys.F9:
                    HMIForm.ChangeUIState(UIState.MonitorMenu);
                    handled = true;
                    break;
                case Keys.F10:
                    HMIForm.ChangeUIState(UIState.MaintenanceMenu);
                    handled = true;
                    break;
                case Keys.F11:
                    HMIForm.ChangeUIState(UIState.ConfigureMenu);
                    handled = true;
                    break;
                case Keys.F12:
                    HMIForm.ChangeUIState(UIState.MonitorMenu);
                    handled = true;
                    break;

                case Keys.F8:
                case Keys.Return:
                case Keys.Right:
                    // The tenth entry (index 9) is mapped to D0 because Keys.D1 + 9 would step
                    // past D9. Every other entry maps by offset, so index 3 gives Keys.D4, and the
                    // virtual call reaches the subclass's handler for that digit.
                    if (HMIForm.HmiMenu.SelectedIndex == 9)
                    {
                        handled = ProcessKey(Keys.D0);
                    }
                    else
                    {
                       handled = ProcessKey(Keys.D1 + HMIForm.HmiMenu.SelectedIndex);
                    }
                    break;
                // F4 to F7 are left unhandled and return false.
                case Keys.F4:
                    break;
                case Keys.F5:
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
            }

            return handled;
        }

        private void OnFlashComplete(object sender, DataColumnChangeEventArgs e)
        {
            // Only changes to flash_status matter. On Complete or Unknown the handler removes
            // itself and closes the waiting message box by giving it an OK result with no button
            // delay.
            if (e.Column.ColumnName == "flash_status")
            {
                if ((((FlashStatus)e.Row["flash_status"]) == FlashStatus.Complete) || (((FlashStatus)e.Row["flash_status"]) == FlashStatus.Unknown))
                {
                    HMIForm.HMITables.system_info.ColumnChanged -= new DataColumnChangeEventHandler(OnFlashComplete);
                    HMIForm._messageBox.ButtonEnableDelay = 0;
                    HMIForm._messageBox.DialogResult = DialogResult.OK;
                }
            }
        }

        protected void ShowMenu(bool show)
        {
            if (show)
            {
                int menuTop = ScreenTop();
                int menuBottom = ScreenBottom();

                HMIForm.TableDataGrid.Visible = false;
                HMIForm.TableDataGrid.Enabled = false;
                HMIForm.HmiMenu.Visible = true;
                HMIForm.HmiMenu.Left = ScreenLeft();
                // The menu spans from the screen's left offset up to the navigation key panel and
                // fills the height between ScreenTop and ScreenBottom.
                HMIForm.HmiMenu.Width = HMIForm.ClientSize.Width - HMIForm._pnlNavigationKey.Width - HMIForm.HmiMenu.Left;
                HMIForm.HmiMenu.Top = menuTop;
                HMIForm.HmiMenu.Height = menuBottom - menuTop;
                HMIForm.HmiMenu.Enabled = true;
            }
            else
            {
                HMIForm.HmiMenu.Visible = false;
                HMIForm.HmiMenu.Enabled = false;
            }
        }

        protected void AddMenu(int textID)
        {
            HMIForm.HmiMenu.AddMenuText(HMIForm.HMIText.GetScreenText(_screenID, textID));
        }

        protected void AddMenu(int menuIndex, int textID)
        {
            // Numbered entries are prefixed as "N. ", so AddMenu(3, id) yields "3. " followed by
            // the screen text.
            HMIForm.HmiMenu.AddMenuText(menuIndex.ToString() + ". " + HMIForm.HMIText.GetScreenText(_screenID, textID));

        }

        protected void AddMenu(string menuText)
        {
            HMIForm.HmiMenu.AddMenuText(menuText);
        }

        protected void AddMenu(int menuIndex, string menuText)
        {
            HMIForm.HmiMenu.AddMenuText(menuIndex.ToString() + ". " + menuText);
        }

        protected void RemoveAllMenus()
        {
            HMIForm.HmiMenu.Clear();
        }


        protected void SaveToFlash()
        {
            // The confirmation text is screen text 9 without its first two characters, followed by
            // a question mark.
            HMIForm._messageBox.Text = HMIForm.HMIText.GetScreenText(_screenID, 9).Substring(2) + "?";
            HMIForm._messageBox.Buttons = HMIMessageBox.HMIMessageBoxButtons.OKCancel;

            if (HMIForm._messageBox.DoModal() == DialogResult.OK)
            {
                string text = HMIForm.HMIText.GetScreenText(_screenID, 33);

                // Text 33 is split into two lines by replacing the character at position 15 with a
                // line break, so the text must be at least 16 characters long or Substring throws.
                HMIForm._messageBox.Text = text.Substring(0, 15) + "\n" + text.Substring(16);
                HMIForm._messageBox.Buttons = HMIMessageBox.HMIMessageBoxButtons.OK;
                // send 'save_rtrdb' to system_control
                string sql = "send 'save_rtrdb' to system_control";
                HMIForm.ExecuteSQL(sql);

                if (HMIForm.HMITables.system_info != null)
                {
                    // The handler is attached before the blocking DoModal so the completion status
                    // can close the box. Without system_info there is no status to wait for, and
                    // the box is not shown.
                    HMIForm.HMITables.system_info.ColumnChanged += new DataColumnChangeEventHandler(OnFlashComplete);

                    HMIForm._messageBox.DoModal();
                }
            }
        }
    }
}
