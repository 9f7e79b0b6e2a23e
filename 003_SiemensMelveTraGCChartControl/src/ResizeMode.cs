using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// How dragging a rectangle edge resizes it: X0 moves only the dragged edge; Center moves the opposite edge the other way, so the centre stays.
	/// </summary>
	public enum ResizeMode
	{
		X0,
		Center
	}
}
