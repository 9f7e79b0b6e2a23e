using System;
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
	/// <summary>
	/// Defines an alarm which occured at runtime
	/// </summary>
	public interface IDtoGcAlarmInfo
	{
		/// <summary>
		/// Id of the application the alarm is associated with
		/// </summary>
		int ApplicationId { get; }

		/// <summary>
		/// Stream ContextId
		/// </summary>
		int StreamContext { get; }

		/// <summary>
		/// The alarm code
		/// </summary>
		int AlarmCode { get; }

		/// <summary>
		/// Time the alarm was triggered
		/// </summary>
		DateTime PostTime { get; }

		/// <summary>
		/// Null when the alarm has been posted only once.
		/// </summary>
		DateTime? LatestPostTime { get; }

		GcAlarmType AlarmType { get; }
		string UserId { get; }

		double? CycleTime { get; }

		bool Acknowledged { get; }

		int? Status { get; }
		int? AlarmCount { get; }
		DateTime? CheckTime { get; }

		string Param3 { get; }
		string Param4 { get; }
		string Param5 { get; }
		string Param6 { get; }
		string Param7 { get; }
		string Param8 { get; }
		string Param9 { get; }

		/// <summary>
		/// Returns the value id used to compare alarm occurrences.
		/// </summary>
		DtoGcAlarmInfoId GetId();
	}
}
