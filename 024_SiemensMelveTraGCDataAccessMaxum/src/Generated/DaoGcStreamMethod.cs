/////////////////////////////////////////////////////////////////////////////
//                                                                         //
// =>  GENERATED SOURCE FILE!     DO NOT TOUCH!                            //
//                                                                         //
///////////////////////////////////////////////////////////////////////////// 

using System;
using System.Data.Common;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Holds one stream-method record as typed properties: three integer ids, then nullable flags,
    /// numbers and a status string. Every setter stores its value in a backing field and then
    /// passes that field's lower-case column name to AddUsedField from DaoGcBase, so assigning a
    /// property is what marks it as used, while reading a property has no side effect. Fields that
    /// are never assigned keep their defaults and are never marked.
    /// </summary>
    internal class DaoGcStreamMethod : DaoGcBase
    { 
		/// <summary>
		/// The three ids are plain ints, so an id that was never set reads as 0 and cannot be told
		/// apart from an explicit 0.
		/// </summary>
		private int _application_id;
		public int Application_id 
        {
            get 
            {
                return _application_id;
            }
            set 
            {
                _application_id = value;	
                // Runs on every assignment, so assigning the same value twice passes the name to
                // AddUsedField twice.
                this.AddUsedField("application_id");
            }
        }
		private int _stream_id;
		public int Stream_id 
        {
            get 
            {
                return _stream_id;
            }
            set 
            {
                _stream_id = value;	
                this.AddUsedField("stream_id");
            }
        }
		private int _method_id;
		public int Method_id 
        {
            get 
            {
                return _method_id;
            }
            set 
            {
                _method_id = value;	
                this.AddUsedField("method_id");
            }
        }
		/// <summary>
		/// The nullable type lets null stand apart from false, and assigning null still marks
		/// "enable" as used.
		/// </summary>
		private bool? _enable;
		public bool? Enable 
        {
            get 
            {
                return _enable;
            }
            set 
            {
                _enable = value;	
                this.AddUsedField("enable");
            }
        }
		private bool? _automvr;
		public bool? Automvr 
        {
            get 
            {
                return _automvr;
            }
            set 
            {
                _automvr = value;	
                this.AddUsedField("automvr");
            }
        }
		private bool? _autolog;
		public bool? Autolog 
        {
            get 
            {
                return _autolog;
            }
            set 
            {
                _autolog = value;	
                this.AddUsedField("autolog");
            }
        }
		/// <summary>
		/// Nullable int, so null and 0 are distinct values here, and both mark "mvrpgm" when
		/// assigned.
		/// </summary>
		private int? _mvrpgm;
		public int? Mvrpgm 
        {
            get 
            {
                return _mvrpgm;
            }
            set 
            {
                _mvrpgm = value;	
                this.AddUsedField("mvrpgm");
            }
        }
		/// <summary>
		/// The string setter accepts null or empty text unchanged and still marks "status".
		/// </summary>
		private string _status;
		public string Status 
        {
            get 
            {
                return _status;
            }
            set 
            {
                _status = value;	
                this.AddUsedField("status");
            }
        }
		private bool? _autotrt;
		public bool? Autotrt 
        {
            get 
            {
                return _autotrt;
            }
            set 
            {
                _autotrt = value;	
                this.AddUsedField("autotrt");
            }
        }
		private bool? _lognow;
		public bool? Lognow 
        {
            get 
            {
                return _lognow;
            }
            set 
            {
                _lognow = value;	
                this.AddUsedField("lognow");
            }
        }
		private int? _mvrnow;
		public int? Mvrnow 
        {
            get 
            {
                return _mvrnow;
            }
            set 
            {
                _mvrnow = value;	
                this.AddUsedField("mvrnow");
            }
        }
		private bool? _trtnow;
		public bool? Trtnow 
        {
            get 
            {
                return _trtnow;
            }
            set 
            {
                _trtnow = value;	
                this.AddUsedField("trtnow");
            }
        }
		/// <summary>
		/// Follows the same pattern as the other nullable fields: an unassigned value stays null
		/// and is never marked.
		/// </summary>
		private int? _hostref;
		public int? Hostref 
        {
            get 
            {
                return _hostref;
            }
            set 
            {
                _hostref = value;	
                this.AddUsedField("hostref");
            }
        }
		
		/// <summary>
		/// Assigns nothing itself, so no setter runs here and none of this class's column names are
		/// marked at construction.
		/// </summary>
		public DaoGcStreamMethod()
			
		{
        }

  public override string ToString()
  {
    // Reads the backing fields and includes only the three ids, leaving a trailing separator; for
    // ids 1, 2 and 3 the result is "DaoGcStreamMethod: application_id=1, stream_id=2, method_id=3,
    // ".
    return "DaoGcStreamMethod: application_id=" + _application_id.ToString() + ", stream_id=" + _stream_id.ToString() + ", method_id=" + _method_id.ToString() + ", " ;
  }
    }
}
