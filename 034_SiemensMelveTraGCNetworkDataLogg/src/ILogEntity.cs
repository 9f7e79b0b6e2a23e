using System;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	/// <summary>
	/// What every logged row carries: the archive is picked by LogTime, and the rows are queried by
	/// analyzer serial number.
	/// </summary>
	public interface ILogEntity
	{
		int Id { get; }
		DateTime LogTime { get; }
		string SerialNumber { get; }
	}
}
