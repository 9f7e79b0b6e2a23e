using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// GDI mix modes (SetROP2): NOT inverts the screen, so drawing twice restores it.
	/// </summary>
	public enum RasterOperation
	{
		NOT = 6,
		COPYPEN = 13
	}
}
