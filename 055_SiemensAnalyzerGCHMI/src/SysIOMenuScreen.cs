/*
 * Builds the system I/O menu and maps digit keys to screens for system inputs and outputs,
 * controllers, hardware and CAN modules. Update fills menu slots 1–7 with text ids, plus slot 8
 * for serial ports when DatabaseVersion is above 4.5. ProcessKey applies the same version check to
 * D8, so on older databases that key goes on to the base class. GetHelp turns key names into help
 * keys that start with "sysio".
 */
using System;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
	class SysIOMenuScreen:MenuScreenBase
	{
		#region Constructor

		public SysIOMenuScreen(LocalHMIForm frmHMI)
			: base(frmHMI)
		{
			_screenID = ScreenID.IOMenuScreen;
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
			SetTopText1(9);//System periferal I/O
			ShowTopText1(true);
			RemoveAllMenus();
		    // The first argument is the menu slot and the second is the screen text id shown for
		    // it.
		    AddMenu(1, 2);
            AddMenu(2, 3);
            AddMenu(3, 4);
            AddMenu(4, 5);
            AddMenu(5, 10);
            AddMenu(6, 11);
            AddMenu(7, 13);
		 // The serial port entry and its D8 key depend on the same version check, so the menu
		 // never offers a key that does nothing.
		 if (HMIForm.DatabaseVersion > 4.5)
		 {
		     AddMenu(8, 17);
		 }
		 base.Update();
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
					case Keys.D1:       //display system AI
							HMIForm.ChangeUIState(UIState.SysAIs);	
							r = true;
					break;
					case Keys.D2:       //display system AO
							HMIForm.ChangeUIState(UIState.SysAOs);
							r = true;
					break;
					case Keys.D3:       //display system DI
							HMIForm.ChangeUIState(UIState.SysDIs);
							r = true;
					break;
					case Keys.D4:       //display system DO
							HMIForm.ChangeUIState(UIState.SysDOs);
							r = true;
					break;
					case Keys.D5:       //display IO controllers
							HMIForm.ChangeUIState(UIState.SNECtls);
							r = true;
					break;
					case Keys.D6:       //display Hardware
							HMIForm.ChangeUIState(UIState.SNEHardware);
							r = true;
					break;
					case Keys.D7:       //display CAN modules
							HMIForm.ChangeUIState(UIState.CANModule);
							r = true;
					break;
					case Keys.D8:       //display serial ports
                        if (HMIForm.DatabaseVersion > 4.5)
                        {
                            HMIForm.ChangeUIState(UIState.SerialSettings);
                            r = true;
                        }
                    break;
					
				}
			}
			// Unmatched keys, and D8 on older databases, are passed to the menu base class.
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
			// "D4" looks up "sysio3"; other names are appended as they are, so "Escape" looks up
			// "sysioEscape".
			if (_name.StartsWith("D") && int.TryParse(_name.Substring(1), out _menuitem))
			{
				_menuitem = _menuitem - 1;
				_help = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, "sysio" + _menuitem.ToString());
			}
			else
			{
				_help = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, "sysio" + _name);
			}
			return _help;
		}

		#endregion
	}
}
