/*
 * Shows the monitor menu: seven numbered entries that, on digit keys 1 to 7, switch the form's UI
 * state to analyzer selection, alarms, sequences, realtime chromatograms, results, validations or
 * calibrations. Update rebuilds the texts and the menu list, and the constructor runs it before
 * restoring a remembered menu index. In help mode, keys are not acted on and their names go to the
 * form's help display instead. GetHelp turns those names into help keys under this screen's ID.
 */
using System;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
	/// <summary>
	/// Menu to display reports, validations and sequences
	/// </summary>
	class MonitorMenuScreen : MenuScreenBase
	{
		// Text numbers of the menu items (MainMenuScreen).
		public const int MMENU_SELECTANALYZER = 19;
		public const int MMENU_ALARMS = 20;
		public const int MMENU_SEQUENCES = 21;
		public const int MMENU_RTCD = 22;
		public const int MMENU_RESULTS = 23;
		public const int MMENU_VALIBRATIONS = 24;
		public const int MMENU_CALIBRATIONS = 25;

		public MonitorMenuScreen(LocalHMIForm frmHMI): base(frmHMI)
		{
			// GetHelp looks up help under this screen ID, so this value decides which help texts
			// apply.
			_screenID = ScreenID.MainMenuScreen;
			Update();
			// A menu index stored under this type's full name is restored only after Update has
			// built the menu list; with no stored entry the base default stays.
			if (frmHMI._menuIndex.ContainsKey(this.GetType().ToString()))
			{
				this.MenuIndex = frmHMI._menuIndex[this.GetType().ToString()];
			}
		}

		public override void Update()
		{
			ShowAllTexts(false);
			SetTopText1(HMIText.SCREEN_MONITOR);
			ShowTopText1(true);
			ShowScreenKeys(true, true, true);
			RemoveAllMenus();

			// These calls follow the same order as the D1 to D7 cases in ProcessKey, so reordering
			// one list means reordering the other.
			AddMenu(MonitorMenuScreen.MMENU_SELECTANALYZER);
			AddMenu(MonitorMenuScreen.MMENU_ALARMS);
			AddMenu(MonitorMenuScreen.MMENU_SEQUENCES);
			AddMenu(MonitorMenuScreen.MMENU_RTCD);
			AddMenu(MonitorMenuScreen.MMENU_RESULTS);
			AddMenu(MonitorMenuScreen.MMENU_VALIBRATIONS);
			AddMenu(MonitorMenuScreen.MMENU_CALIBRATIONS);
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
			bool accepted = false;

			if (_frmHMI._helpmode == true)
			{
				_frmHMI.DisplayHelp(key.ToString()); //Sanitized
				accepted = true;
			}
			else
			{
				switch (key)
				{
					case Keys.D1: //Select Analyzer
						HMIForm.ChangeUIState(UIState.SelectAnalyzer);
						accepted = true;
						break;
					case Keys.D2: //Alarms
						HMIForm.ChangeUIState(UIState.Alarms);
						accepted = true;
						break;
					case Keys.D3: //Sequences
						HMIForm.ChangeUIState(UIState.StreamSequences);
						accepted = true;
						break;
					case Keys.D4: //Realtime Chromatogram
						HMIForm.ChangeUIState(UIState.DetectorsRealtimeChroms);
						accepted = true;
						break;
					case Keys.D5: //Results
						HMIForm.ChangeUIState(UIState.StreamResults);
						accepted = true;
						break;
					case Keys.D6: //Validations
						HMIForm.ChangeUIState(UIState.ValidationSequences);
						accepted = true;
						break;
					case Keys.D7: //Calibrations
						HMIForm.ChangeUIState(UIState.CalibrationSequences);
						accepted = true;
						break;
				}

				// Keys not handled above, such as function keys, go to the base menu handling.
				if (accepted == false)
				{
					accepted = base.ProcessKey(key);
				}
			}
			return accepted;
		}

		public override string GetHelp(string _name)
		{
			string help = string.Empty;

			// Only two-character names made of D and one digit count as menu keys; any other name
			// is looked up as given.
			if (_name.Length == 2 && _name[0] == 'D' && char.IsDigit(_name[1]))
			{
				//its a digit, take off the 'D' is there for sanitizing
				int tempInt = (int.Parse(_name.Substring(1))) - 1;

				// The digit is made zero-based: D3 gives 2 and the key Monitor2, while a function
				// key name such as F1 gives MonitorF1 below.
				help = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, "Monitor" + tempInt);
			}
			else //function key?
			{
				help = _frmHMI.HMIHelpText.GetScreenHelp(_screenID, "Monitor" + _name);
			}

			return help;
		}
	}
}
