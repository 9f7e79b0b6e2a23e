using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// Possible coordinate types.
	/// </summary>
	public enum CoordinateType
	{
		/// <summary>
		/// Data coordinates.
		/// X : the XAxis' DataAxisMin and DataAxisMax.
		/// Y : the YAxis' DataAxisMin and DataAxisMax.
		/// </summary>
		Data,
		/// <summary>
		/// Screen coordinates.
		/// X : the XAxis' ScreenAxisMin and ScreenAxisMax.
		/// Y : the YAxis' ScreenAxisMin and ScreenAxisMax.
		/// </summary>
		Screen,
		/// <summary>
		/// Viewport percentage.
		/// X : 0 to 100%.
		/// Y : 0 to 100%.
		/// </summary>
		View
	}
}
