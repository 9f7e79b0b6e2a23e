using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// Possible styles of the end of a line.
	/// </summary>
	public enum LineCap
	{
		/// <summary>
		/// No line cap.
		/// </summary>
		None,
		/// <summary>
		/// Simple line between the two ends.
		/// </summary>
		Line
	}
}
