using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// GDI text alignment flags (SetTextAlign).
	/// </summary>
	public enum TextAlignOptions
	{
		TA_BOTTOM = 8
	}
}
