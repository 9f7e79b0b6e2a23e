using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// The custom control location.
	/// </summary>
	public enum CustomControlLocation
	{
		/// <summary>
		/// The custom control is located at axis top right.
		/// </summary>
		AxisTopRight,
		/// <summary>
		/// The custom control is located at chart top right.
		/// </summary>
		ChartTopRight,
		/// <summary>
		/// The custom control is located at chart bottom left.
		/// </summary>
		ChartBottomLeft,
		/// <summary>
		/// The custom control is located at chart top left.
		/// </summary>
		ChartTopLeft,
		/// <summary>
		/// The custom control is centred on the chart.
		/// </summary>
		ChartCenter
	}
}
