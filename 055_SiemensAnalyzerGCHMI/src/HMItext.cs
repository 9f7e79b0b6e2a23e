using System;
using System.Windows.Forms;
using Neo.ApplicationFramework;

namespace Siemens.Analyzer.GC.HMI
{
	internal class HMIText
	{
		private LocalHMIForm _hmiForm = null;

		public HMIText(LocalHMIForm hmiForm)
		{
			_hmiForm = hmiForm;
		}

		/// <summary>
		/// Only the four arrow keys get a glyph; any other soft key yields an empty string.
		/// </summary>
		public string GetText(FunctionKeyText softKeyText)
		{
			string text = "";
			switch (softKeyText)
			{
				case FunctionKeyText.UP:
					text = "▲";
					break;
				case FunctionKeyText.DOWN:
					text = "▼";
					break;
				case FunctionKeyText.LEFT:
					text = "◄";
					break;
				case FunctionKeyText.RIGHT:
					text = "►";
					break;
				default:
					break;
			}
			return text;
		}

		/// <summary>
		/// Keys are screen name, underscore and number, e.g. AnalyzerTableScreen with 11 gives
		/// "AnalyzerTableScreen_11"; shared texts use the "Common_" prefix.
		/// </summary>
		public string GetScreenText(ScreenID screen, int textid)
		{
			return _hmiForm.ScreenTextLocalizer.GetText(screen.ToString() + "_" + textid);
		}
		public string GetScreenText(string screen, int textid)
		{
			return _hmiForm.ScreenTextLocalizer.GetText(screen + "_" + textid);
		}
		public string GetCommonText(int textid)
		{
			return _hmiForm.ScreenTextLocalizer.GetText("Common_" + textid);
		}


	}
}
