using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// Shape of a point marker or data symbol.
	/// </summary>
	public enum PointShape
	{
		Diamond,
		HorizontalLine,
		VerticalLine
	}
}
