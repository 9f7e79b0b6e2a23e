using System;
using System.Data.SqlClient;
using M=Siemens.MelveTra.GC;
using Siemens.MelveTra.GC.DataAccess.Maxum;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
	/// <summary>Table gc_program_schedule.</summary>
	/// <state>Proposal</state>
	internal class DaoGcProgramSchedule:DaoGcBase {
		/// <summary>
		/// These columns start at 0 without being marked used. A field counts as set only once its
		/// setter runs, because each setter calls AddUsedField with the lower-case column name,
		/// even when the value is unchanged.
		/// </summary>
		private int _appcontext;
		private int _id;
		private int _programref;
		private int _sched_num;
		private string _schedule_time;
		/// <summary>
		/// Nullable columns start as null and are likewise unmarked. Assigning null through the
		/// setter still records the column as used.
		/// </summary>
		private int? _schedule_day=null;
		private int? _freq_amt=null;
		private int? _freq_unit=null;
		private DateTime? _nextruntime=null;
		private int? _timerref=null;
		///<summary>Debug string for tracing and debugging</summary>
		public override string ToString() {
			// Only the four integer columns appear in this trace. Schedule time, day, frequency,
			// next run and timer are left out.
			return "DaoGcProgramSchedule: appcontext="+_appcontext+", id="+_id+", programref="+_programref+", sched_num="+_sched_num+", ";
		}
		/// <summary>appcontext field in table gc_program_schedule</summary>
		public int Appcontext { get {return this._appcontext;} set{this._appcontext=value;AddUsedField("appcontext");} }
		/// <summary>id field in table gc_program_schedule</summary>
		public int Id { get {return this._id;} set{this._id=value;AddUsedField("id");} }
		/// <summary>programref field in table gc_program_schedule</summary>
		public int Programref { get {return this._programref;} set{this._programref=value;AddUsedField("programref");} }
		/// <summary>sched_num field in table gc_program_schedule</summary>
		public int Sched_num { get {return this._sched_num;} set{this._sched_num=value;AddUsedField("sched_num");} }
		/// <summary>schedule_time field in table gc_program_schedule</summary>
		public string Schedule_time { get {return this._schedule_time;} set{this._schedule_time=value;AddUsedField("schedule_time");} }
		/// <summary>schedule_day field in table gc_program_schedule</summary>
		public int? Schedule_day { get {return this._schedule_day;} set{this._schedule_day=value;AddUsedField("schedule_day");} }
		/// <summary>freq_amt field in table gc_program_schedule</summary>
		public int? Freq_amt { get {return this._freq_amt;} set{this._freq_amt=value;AddUsedField("freq_amt");} }
		/// <summary>freq_unit field in table gc_program_schedule</summary>
		public int? Freq_unit { get {return this._freq_unit;} set{this._freq_unit=value;AddUsedField("freq_unit");} }
		/// <summary>nextruntime field in table gc_program_schedule</summary>
		public DateTime? Nextruntime { get {return this._nextruntime;} set{this._nextruntime=value;AddUsedField("nextruntime");} }
		/// <summary>timerref field in table gc_program_schedule</summary>
		public int? Timerref { get {return this._timerref;} set{this._timerref=value;AddUsedField("timerref");} }
	}
}
