using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// How a point marker gets its Size: Screen keeps the set pixel size; AutoWithoutTextOverlap lets the chart stretch a vertical line above the labels of earlier ones.
	/// </summary>
	public enum SizeMode
	{
		Screen,
		AutoWithoutTextOverlap
	}
}
