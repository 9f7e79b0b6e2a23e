using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// The vertical alignment of a text or point marker on its anchor.
	/// </summary>
	public enum VerticalAlign
	{
		Top,
		Center,
		Bottom
	}
}
