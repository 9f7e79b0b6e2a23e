using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// The alignment of a text.
	/// </summary>
	public enum HorizontalAlign
	{
		/// <summary>
		/// Left alignment.
		/// </summary>
		Left,
		/// <summary>
		/// Middle alignment.
		/// </summary>
		Center,
		/// <summary>
		/// Right alignment.
		/// </summary>
		Right
	}
}
