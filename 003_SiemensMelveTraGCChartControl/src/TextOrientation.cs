using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// The reading direction of a text annotation; Vertical text is turned 90 degrees and reads bottom to top.
	/// </summary>
	public enum TextOrientation
	{
		Horizontal,
		Vertical
	}
}
