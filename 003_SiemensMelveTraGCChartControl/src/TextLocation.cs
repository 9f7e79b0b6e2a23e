using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// Where the chart title or the cursor coordinates are placed relative to the plot area.
	/// </summary>
	public enum TextLocation
	{
		AboveTopLeft,
		AboveTopCenter,
		AboveTopRight,
		BelowTopLeft,
		BelowTopCenter,
		BelowTopRight,
		CenterLeft,
		CenterRight
	}
}
