using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// The part of an annotation that a point hits, which also tells Offset what a drag moves.
	/// </summary>
	public enum LocationOnAnnotation
	{
		NotOnAnnotation,
		Middle,
		Left,
		Right,
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
