/*
 * Builds a help-text key from the screen name, an underscore and the text id (AnalyzerTableScreen
 * and "3" give "AnalyzerTableScreen_3"), then reads it from the form's help localizer.
 */
using System;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
	internal class HMIHelpText
	{
		private LocalHMIForm _hmiForm = null;

		public HMIHelpText(LocalHMIForm hmiForm)
		{
			_hmiForm = hmiForm;
		}

		public string GetScreenHelp(ScreenID screen, string textid)
		{
			return _hmiForm.ScreenHelpLocalizer.GetText(screen.ToString() + "_" + textid);
		}
		public string GetScreenHelp(string screen, string textid)
		{
			return _hmiForm.ScreenHelpLocalizer.GetText(screen + "_" + textid);
		}
	}

}
