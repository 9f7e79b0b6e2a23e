using System;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// What the values of a data series stand for. DateTime values are OLE Automation dates
	/// (days, with the time of day as the fraction).
	/// </summary>
	public enum ChartDataType
	{
		Number,
		DateTime
	}
}
