/*
 * Defines two data-access types for stream and rule records. DaoGcStatmonRulePrimaryKey builds a
 * selection key: each setter passes a literal column name and the value to the inherited
 * AddProperty, so a caller describes a match by setting only the columns it needs. DaoGcStream
 * holds one stream row: each setter stores the value in a private backing field and then reports
 * the lowercase column name through AddUsedField, so assigned columns are recorded apart from ones
 * left at their defaults. No setter in either type checks its input, and the setters can be called
 * in any order.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;

	using DbAccess;
	
	/// <summary>
	/// The properties are write-only, so a key cannot be read back from this object; whatever a
	/// setter assigns exists only in what AddProperty was given.
	/// </summary>
	internal class DaoGcStatmonRulePrimaryKey : SelectionKeyBase
	{
        
		public int Id
		{
			// The literal passed here is the column name the key is built from, so renaming the
			// property does not change the key, but changing the string does.
			set { AddProperty("Id", value); }
		}
        
		public int Rulenum
		{
			set { AddProperty("Rulenum", value); }
		}
        
		/// <summary>
		/// From here on the key properties are nullable, and assigning null still calls AddProperty
		/// with a null value rather than skipping the column.
		/// </summary>
		public System.Nullable<int> Ruletype
		{
			set { AddProperty("Ruletype", value); }
		}
        
		public System.Nullable<double> Factor1
		{
			set { AddProperty("Factor1", value); }
		}
        
		public System.Nullable<double> Factor2
		{
			set { AddProperty("Factor2", value); }
		}
        
		public System.Nullable<double> Factor3
		{
			set { AddProperty("Factor3", value); }
		}
        
		public System.Nullable<double> Factor4
		{
			set { AddProperty("Factor4", value); }
		}
        
		public System.Nullable<int> Almapp
		{
			set { AddProperty("Almapp", value); }
		}
        
		public System.Nullable<int> Almref
		{
			set { AddProperty("Almref", value); }
		}
	}
	#region DaoGcStream
	
	#pragma warning disable 1591
    
	/// <summary>
	/// Non-nullable fields start at the type default (0 for the two ints), nullable fields start at
	/// null and strings at null, and every getter simply returns its field whether or not the
	/// setter ever ran.
	/// </summary>
	internal class DaoGcStream : DaoGcBase
	{
        private int _application_id;
        
        private int _stream_id;
        
        /// <summary>
        /// The sv fields form six app/id pairs, and each half has its own setter, so nothing ties a
        /// pair together or requires both halves to be assigned.
        /// </summary>
        private int? _sv_app = null;
        
        private int? _sv_id = null;
        
        private int? _sv2_app = null;
        
        private int? _sv2_id = null;
        
        private int? _sv3_app = null;
        
        private int? _sv3_id = null;
        
        private int? _sv4_app = null;
        
        private int? _sv4_id = null;
        
        private int? _sv5_app = null;
        
        private int? _sv5_id = null;
        
        private int? _sv6_app = null;
        
        private int? _sv6_id = null;
        
        private string _stream_name;
        
        private bool? _calibrate = null;
        
        private double? _purge_time = null;
        
        private int? _curr_error = null;
        
        private int? _prev_error = null;
        
        private int? _curr_warning = null;
        
        private int? _prev_warning = null;
        
        private string _curr_error_type;
        
        private string _prev_error_type;
        
        private bool? _clear_results = null;
        
        private DateTime? _current_cyctime = null;
        
        private DateTime? _previous_cyctime = null;
        
        private bool? _complete_flag = null;
        
        private DateTime? _complete_time = null;
        
        private int? _stream_status = null;
        
        private string _stream_status_msg;
        
        private bool? _eoc_readme = null;
        
        private int? _readme_sec = null;
        
        private int? _runevent = null;
        
        private int? _setalarm = null;
        
		/// <summary>
		/// An unassigned Application_id reads as 0 with no AddUsedField call, while explicitly
		/// assigning 0 reads the same but records the column; only the used-field record tells the
		/// two cases apart.
		/// </summary>
		public int Application_id 
		{
			get { return _application_id;}
			set
			{
				_application_id = value;
				// The field is written before the column is recorded, and the name passed is the
				// lowercase column form, not the property name, so it must stay in step with the
				// stored column.
				AddUsedField("application_id");
			}
		}
        
		public int Stream_id 
		{
			get { return _stream_id;}
			set
			{
				_stream_id = value;
				AddUsedField("stream_id");
			}
		}
        
		/// <summary>
		/// Assigning null still records "sv_app" as used, so a deliberate null and a never-set
		/// value differ only in the used-field record.
		/// </summary>
		public int? Sv_app 
		{
			get { return _sv_app;}
			set
			{
				_sv_app = value;
				AddUsedField("sv_app");
			}
		}
        
		public int? Sv_id 
		{
			get { return _sv_id;}
			set
			{
				_sv_id = value;
				AddUsedField("sv_id");
			}
		}
        
		public int? Sv2_app 
		{
			get { return _sv2_app;}
			set
			{
				_sv2_app = value;
				AddUsedField("sv2_app");
			}
		}
        
		public int? Sv2_id 
		{
			get { return _sv2_id;}
			set
			{
				_sv2_id = value;
				AddUsedField("sv2_id");
			}
		}
        
		public int? Sv3_app 
		{
			get { return _sv3_app;}
			set
			{
				_sv3_app = value;
				AddUsedField("sv3_app");
			}
		}
        
		public int? Sv3_id 
		{
			get { return _sv3_id;}
			set
			{
				_sv3_id = value;
				AddUsedField("sv3_id");
			}
		}
        
		public int? Sv4_app 
		{
			get { return _sv4_app;}
			set
			{
				_sv4_app = value;
				AddUsedField("sv4_app");
			}
		}
        
		public int? Sv4_id 
		{
			get { return _sv4_id;}
			set
			{
				_sv4_id = value;
				AddUsedField("sv4_id");
			}
		}
        
		public int? Sv5_app 
		{
			get { return _sv5_app;}
			set
			{
				_sv5_app = value;
				AddUsedField("sv5_app");
			}
		}
        
		public int? Sv5_id 
		{
			get { return _sv5_id;}
			set
			{
				_sv5_id = value;
				AddUsedField("sv5_id");
			}
		}
        
		public int? Sv6_app 
		{
			get { return _sv6_app;}
			set
			{
				_sv6_app = value;
				AddUsedField("sv6_app");
			}
		}
        
		public int? Sv6_id 
		{
			get { return _sv6_id;}
			set
			{
				_sv6_id = value;
				AddUsedField("sv6_id");
			}
		}
        
		/// <summary>
		/// No null or length check is made on the name; a null string is stored and recorded as
		/// assigned.
		/// </summary>
		public string Stream_name 
		{
			get { return _stream_name;}
			set
			{
				_stream_name = value;
				AddUsedField("stream_name");
			}
		}
        
		public bool? Calibrate 
		{
			get { return _calibrate;}
			set
			{
				_calibrate = value;
				AddUsedField("calibrate");
			}
		}
        
		public double? Purge_time 
		{
			get { return _purge_time;}
			set
			{
				_purge_time = value;
				AddUsedField("purge_time");
			}
		}
        
		public int? Curr_error 
		{
			get { return _curr_error;}
			set
			{
				_curr_error = value;
				AddUsedField("curr_error");
			}
		}
        
		public int? Prev_error 
		{
			get { return _prev_error;}
			set
			{
				_prev_error = value;
				AddUsedField("prev_error");
			}
		}
        
		public int? Curr_warning 
		{
			get { return _curr_warning;}
			set
			{
				_curr_warning = value;
				AddUsedField("curr_warning");
			}
		}
        
		public int? Prev_warning 
		{
			get { return _prev_warning;}
			set
			{
				_prev_warning = value;
				AddUsedField("prev_warning");
			}
		}
        
		public string Curr_error_type 
		{
			get { return _curr_error_type;}
			set
			{
				_curr_error_type = value;
				AddUsedField("curr_error_type");
			}
		}
        
		public string Prev_error_type 
		{
			get { return _prev_error_type;}
			set
			{
				_prev_error_type = value;
				AddUsedField("prev_error_type");
			}
		}
        
		public bool? Clear_results 
		{
			get { return _clear_results;}
			set
			{
				_clear_results = value;
				AddUsedField("clear_results");
			}
		}
        
		/// <summary>
		/// Assigning to a DateTime? stores it as given, and clearing it with null still counts as a
		/// use of current_cyctime.
		/// </summary>
		public DateTime? Current_cyctime 
		{
			get { return _current_cyctime;}
			set
			{
				_current_cyctime = value;
				AddUsedField("current_cyctime");
			}
		}
        
		public DateTime? Previous_cyctime 
		{
			get { return _previous_cyctime;}
			set
			{
				_previous_cyctime = value;
				AddUsedField("previous_cyctime");
			}
		}
        
		public bool? Complete_flag 
		{
			get { return _complete_flag;}
			set
			{
				_complete_flag = value;
				AddUsedField("complete_flag");
			}
		}
        
		public DateTime? Complete_time 
		{
			get { return _complete_time;}
			set
			{
				_complete_time = value;
				AddUsedField("complete_time");
			}
		}
        
		public int? Stream_status 
		{
			get { return _stream_status;}
			set
			{
				_stream_status = value;
				AddUsedField("stream_status");
			}
		}
        
		public string Stream_status_msg 
		{
			get { return _stream_status_msg;}
			set
			{
				_stream_status_msg = value;
				AddUsedField("stream_status_msg");
			}
		}
        
		public bool? Eoc_readme 
		{
			get { return _eoc_readme;}
			set
			{
				_eoc_readme = value;
				AddUsedField("eoc_readme");
			}
		}
        
		public int? Readme_sec 
		{
			get { return _readme_sec;}
			set
			{
				_readme_sec = value;
				AddUsedField("readme_sec");
			}
		}
        
		public int? Runevent 
		{
			get { return _runevent;}
			set
			{
				_runevent = value;
				AddUsedField("runevent");
			}
		}
        
		public int? Setalarm 
		{
			get { return _setalarm;}
			set
			{
				_setalarm = value;
				AddUsedField("setalarm");
			}
		}
        
		/// <summary>
		/// Only the two int key fields appear: with application_id 3 and stream_id 7 the result is
		/// "DaoGcStream: application_id=3, stream_id=7, ", each part keeping its trailing separator
		/// before the final empty string.
		/// </summary>
		public override string ToString()
		{
			return "DaoGcStream: " +
				"application_id=" + (_application_id).ToString() + ", " +
				"stream_id=" + (_stream_id).ToString() + ", " +
			"";
		}
	}
	
	#pragma warning restore 1591
	
	#endregion
}
