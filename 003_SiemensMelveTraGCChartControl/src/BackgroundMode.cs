using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// GDI background modes (SetBkMode).
	/// </summary>
	public enum BackgroundMode
	{
		TRANSPARENT = 1
	}
}
