#pragma warning disable 1591

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;

	
	/// <summary>
	/// Primary key of GC_IO_BACKUP
	/// </summary>
	internal class DaoGcIoBackupPrimaryKey : SelectionKeyBase
	{
		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public string Devicename
		{
			// The literal "Devicename" is what AddProperty receives, so renaming the property does
			// not change that name. A property that is never assigned never reaches AddProperty.
			set { AddProperty("Devicename", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public string Networkname
		{
			set { AddProperty("Networkname", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public string Deviceaddress
		{
			set { AddProperty("Deviceaddress", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public int? Nodenumber
		{
			// Assigning null still calls AddProperty and passes null; nothing here skips a null
			// value.
			set { AddProperty("Nodenumber", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public string Mymodule
		{
			set { AddProperty("Mymodule", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public bool? Configure
		{
			set { AddProperty("Configure", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public int? Xecute
		{
			set { AddProperty("Xecute", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public bool? Restore
		{
			set { AddProperty("Restore", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public int? Initialized
		{
			set { AddProperty("Initialized", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public bool? Manual
		{
			set { AddProperty("Manual", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public int? Mod_status
		{
			set { AddProperty("Mod_status", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public int? Old_status
		{
			set { AddProperty("Old_status", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public int? Ee_wr_count
		{
			set { AddProperty("Ee_wr_count", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public int? Slot_no
		{
			set { AddProperty("Slot_no", value); }
		}

		/// <summary><para>&nbsp;</para>Used for DbSet</summary>
		public int? Mode
		{
			set { AddProperty("Mode", value); }
		}
	}

	/// <summary>
	/// Each setter stores the value and then records the lowercase column name through
	/// AddUsedField. The recorded names therefore reflect which properties were assigned, not which
	/// values differ from before.
	/// </summary>
	internal class DaoGcLimit : DaoGcBase
	{
		/// <summary>
		/// Application_id and Limit_id are plain int and read as 0 when never assigned. Only
		/// whether "application_id" or "limit_id" was recorded tells an unassigned id apart from an
		/// explicit 0.
		/// </summary>
		private int _application_id;
		/// <summary>
		/// Application ID {1=MAXUM}
		/// (column: APPLICATION_ID)
		/// </summary>
		public int Application_id 
		{
			get { return _application_id; }
			set { _application_id = value; AddUsedField("application_id"); }
		}
		
		private int _limit_id;
		/// <summary>
		/// Limit ID
		/// (column: LIMIT_ID)
		/// </summary>
		public int Limit_id 
		{
			get { return _limit_id; }
			set { _limit_id = value; AddUsedField("limit_id"); }
		}
		
		/// <summary>
		/// The nullable fields start as null, so an unset Usehihi reads differently from false.
		/// Assigning null still records the field as used.
		/// </summary>
		private bool? _usehihi = null;
		/// <summary>
		/// Use HiHi
		/// (column: USEHIHI)
		/// </summary>
		public bool? Usehihi 
		{
			get { return _usehihi; }
			set { _usehihi = value; AddUsedField("usehihi"); }
		}
		
		private double? _hihivalue = null;
		/// <summary>
		/// Hi Hi value
		/// (column: HIHIVALUE)
		/// </summary>
		public double? Hihivalue 
		{
			get { return _hihivalue; }
			// The recorded string must match the lowercase column name by hand. A typo compiles
			// and marks a different field as used.
			set { _hihivalue = value; AddUsedField("hihivalue"); }
		}
		
		private int? _hihialarmapp = null;
		/// <summary>
		/// Hi Hi Alarm Application number {0=GE,1=RMG,2=PROTO}
		/// (column: HIHIALARMAPP)
		/// </summary>
		public int? Hihialarmapp 
		{
			get { return _hihialarmapp; }
			set { _hihialarmapp = value; AddUsedField("hihialarmapp"); }
		}
		
		private int? _hihialarmref = null;
		/// <summary>
		/// Hi Hi Alarm Reference number
		/// (column: HIHIALARMREF)
		/// </summary>
		public int? Hihialarmref 
		{
			get { return _hihialarmref; }
			set { _hihialarmref = value; AddUsedField("hihialarmref"); }
		}
		
		private bool? _usehi = null;
		/// <summary>
		/// Use Hi
		/// (column: USEHI)
		/// </summary>
		public bool? Usehi 
		{
			get { return _usehi; }
			set { _usehi = value; AddUsedField("usehi"); }
		}
		
		private double? _hivalue = null;
		/// <summary>
		/// High value
		/// (column: HIVALUE)
		/// </summary>
		public double? Hivalue 
		{
			get { return _hivalue; }
			set { _hivalue = value; AddUsedField("hivalue"); }
		}
		
		private int? _hialarmapp = null;
		/// <summary>
		/// High Alarm Application number {0=GE,1=RMG,2=PROTO}
		/// (column: HIALARMAPP)
		/// </summary>
		public int? Hialarmapp 
		{
			get { return _hialarmapp; }
			set { _hialarmapp = value; AddUsedField("hialarmapp"); }
		}
		
		private int? _hialarmref = null;
		/// <summary>
		/// High Alarm Reference number
		/// (column: HIALARMREF)
		/// </summary>
		public int? Hialarmref 
		{
			get { return _hialarmref; }
			set { _hialarmref = value; AddUsedField("hialarmref"); }
		}
		
		private bool? _uselo = null;
		/// <summary>
		/// Use Lo
		/// (column: USELO)
		/// </summary>
		public bool? Uselo 
		{
			get { return _uselo; }
			set { _uselo = value; AddUsedField("uselo"); }
		}
		
		private double? _lovalue = null;
		/// <summary>
		/// Lo value
		/// (column: LOVALUE)
		/// </summary>
		public double? Lovalue 
		{
			get { return _lovalue; }
			set { _lovalue = value; AddUsedField("lovalue"); }
		}
		
		private int? _loalarmapp = null;
		/// <summary>
		/// Low Alarm Application number {0=GE,1=RMG,2=PROTO}
		/// (column: LOALARMAPP)
		/// </summary>
		public int? Loalarmapp 
		{
			get { return _loalarmapp; }
			set { _loalarmapp = value; AddUsedField("loalarmapp"); }
		}
		
		private int? _loalarmref = null;
		/// <summary>
		/// Low Alarm Reference number
		/// (column: LOALARMREF)
		/// </summary>
		public int? Loalarmref 
		{
			get { return _loalarmref; }
			set { _loalarmref = value; AddUsedField("loalarmref"); }
		}
		
		private bool? _uselolo = null;
		/// <summary>
		/// Use LoLo
		/// (column: USELOLO)
		/// </summary>
		public bool? Uselolo 
		{
			get { return _uselolo; }
			set { _uselolo = value; AddUsedField("uselolo"); }
		}
		
		private double? _lolovalue = null;
		/// <summary>
		/// LoLo value
		/// (column: LOLOVALUE)
		/// </summary>
		public double? Lolovalue 
		{
			get { return _lolovalue; }
			set { _lolovalue = value; AddUsedField("lolovalue"); }
		}
		
		private int? _loloalarmapp = null;
		/// <summary>
		/// Low Low Alarm Application number {0=GE,1=RMG,2=PROTO}
		/// (column: LOLOALARMAPP)
		/// </summary>
		public int? Loloalarmapp 
		{
			get { return _loloalarmapp; }
			set { _loloalarmapp = value; AddUsedField("loloalarmapp"); }
		}
		
		private int? _loloalarmref = null;
		/// <summary>
		/// Low Low Alarm Reference number
		/// (column: LOLOALARMREF)
		/// </summary>
		public int? Loloalarmref 
		{
			get { return _loloalarmref; }
			set { _loloalarmref = value; AddUsedField("loloalarmref"); }
		}
		
		private string _name;
		/// <summary>
		/// Name
		/// (column: NAME)
		/// </summary>
		public string Name 
		{
			get { return _name; }
			// Assigning an equal value records "name" again; the setter makes no comparison with
			// the old value.
			set { _name = value; AddUsedField("name"); }
		}
		
		
		
		#region implemented abstract members of DaoGcBase
		/// <summary>
		/// Only the two id fields appear here, so two limits with equal ids print alike whatever
		/// their thresholds. The text always ends with ", ".
		/// </summary>
		public override string ToString()
		{
		    return "DaoGcLimit: "+"application_id="+_application_id+", limit_id="+_limit_id+", ";
		}
		#endregion
	}
}
#pragma warning restore 1591
