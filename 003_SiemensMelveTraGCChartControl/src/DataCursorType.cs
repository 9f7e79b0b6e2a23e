using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// Possible DataCursorTypes.
	/// </summary>
	public enum DataCursorType
	{
		/// <summary>
		/// The type can be a single DataSeries with 
		/// locked X value (the vertical line moves).
		/// </summary>
		X,
		/// <summary>
		/// The type can be a single DataSeries with 
		/// locked Y value (the horizontal line moves).
		/// </summary>
		Y,
		/// <summary>
		/// The type can be a single DataSeries moving freely (One point moves).
		/// </summary>
		Both,
		/// <summary>
		/// The type couldn't be determined.
		/// </summary>
		None
	}
}
