/*
 * Supplies display text for the HMI. Directional function keys get arrow glyphs. Localized texts
 * come from the form's screen-text localizer, under keys "<screen>_<number>" for a screen or
 * "Common_<number>" for shared texts. Every localized lookup goes through the form passed to the
 * constructor.
 */
using System;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
	internal class HMIText
	{
		private LocalHMIForm _hmiForm = null;

		/// <summary>Title text of the monitor menu (MainMenuScreen).</summary>
		public const int SCREEN_MONITOR = 34;

		/// <summary>Text numbers of the stream results screen and the texts it borrows.</summary>
		public static class HMIScreenID
		{
			public const int SCR_STREAMRESULTS_TOP = 1;
			public const int SCR_STREAMRESULTS_TABLE = 2;
			public const int SCR_STREAMSEQUENCES_F3 = 3;
			public const int SCR_STREAMSEQUENCES_F4 = 4;
			public const int SCR_STREAMSEQUENCES_F5 = 5;
			public const int SCR_STREAMSEQUENCES_F6 = 6;
			public const int SCR_STREAM_F7 = 7;
			public const int SCR_STREAM_F8 = 8;
			public const int SCR_COMMON_FADEOFSTREAM = 540;
			public const int SCR_COMMON_STREAM = 541;
			public const int SCR_APPLICATIONDETAIL_NAME = 1;
		}

		public HMIText(LocalHMIForm hmiForm)
		{
			_hmiForm = hmiForm;
		}

		/// <summary>
		/// Returns an arrow only for UP, DOWN, LEFT and RIGHT; every other key text yields an empty
		/// string.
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
		/// The enum name is joined to the number, so screen AnalyzerTableScreen with text 11 looks
		/// up "AnalyzerTableScreen_11".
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
