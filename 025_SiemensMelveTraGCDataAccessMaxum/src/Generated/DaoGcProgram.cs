/*
 * Holds one program row as typed fields. Every property setter stores the value and also passes a
 * lowercase field name to AddUsedField in the base class. Reading a property records nothing. Only
 * fields a caller has assigned are reported, even when the value assigned is null or the type's
 * default. Fields that are never set keep the C# defaults: zero for the Int32 fields, and null for
 * the strings, byte arrays and Nullable fields.
 */
using System;
using System.Xml.Serialization;
using DbAccess.Common;
using GcBL;
using GcCU;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
   using System;


   internal class DaoGcProgram: DaoGcBase
   {
	  #region FieldsDef

	  #region MandatoryFields

	  /// <summary>
	  /// These four fields have plain types. An unset Int32 reads as 0, and the only way to tell it
	  /// from an explicit 0 is whether AddUsedField was called.
	  /// </summary>
	  private Int32 appcontext;
	  public Int32 Appcontext {
		 get { return this.appcontext; }
		 // The string passed to AddUsedField is written separately from the property name.
		 // Renaming the property therefore leaves the reported name unchanged.
		 set { appcontext = value; AddUsedField("appcontext"); }
	  }

	  private Int32 id;
	  public Int32 Id {
		 get { return this.id; }
		 set { id = value; AddUsedField("id"); }
	  }

	  private Int32 instance;
	  public Int32 Instance {
		 get { return this.instance; }
		 set { instance = value; AddUsedField("instance"); }
	  }

	  private string streamcontext;
	  public string Streamcontext {
		 get { return this.streamcontext; }
		 set { streamcontext = value; AddUsedField("streamcontext"); }
	  }
	  #endregion

	  #region NotMandatoryFields
	  #endregion

	  #region NullableFields

	  /// <summary>
	  /// The explicit null initializers only restate the default a Nullable field already has. They
	  /// assign the field and not the property, so they do not call AddUsedField.
	  /// </summary>
	  private Nullable<Int32> runstream = null;
	  public Nullable<Int32> Runstream {
		 get { return this.runstream; }
		 set { runstream = value; AddUsedField("runstream"); }
	  }

	  private string name;
	  public string Name {
		 get { return this.name; }
		 set { name = value; AddUsedField("name"); }
	  }

	  private string iargs;
	  public string Iargs {
		 get { return this.iargs; }
		 set { iargs = value; AddUsedField("iargs"); }
	  }

	  private string rargs;
	  public string Rargs {
		 get { return this.rargs; }
		 set { rargs = value; AddUsedField("rargs"); }
	  }

	  private Nullable<Int32> max_exec_time = null;
	  public Nullable<Int32> Max_exec_time {
		 get { return this.max_exec_time; }
		 set { max_exec_time = value; AddUsedField("max_exec_time"); }
	  }

	  private Nullable<Boolean> enable = null;
	  public Nullable<Boolean> Enable {
		 get { return this.enable; }
		 set { enable = value; AddUsedField("enable"); }
	  }

	  private Nullable<Int32> status = null;
	  public Nullable<Int32> Status {
		 get { return this.status; }
		 set { status = value; AddUsedField("status"); }
	  }

	  private Nullable<Int32> pgmfunction = null;
	  public Nullable<Int32> Pgmfunction {
		 get { return this.pgmfunction; }
		 set { pgmfunction = value; AddUsedField("pgmfunction"); }
	  }

	  private Nullable<Int32> dbfunction = null;
	  public Nullable<Int32> Dbfunction {
		 get { return this.dbfunction; }
		 set { dbfunction = value; AddUsedField("dbfunction"); }
	  }

	  private Nullable<Int32> exec_type = null;
	  public Nullable<Int32> Exec_type {
		 get { return this.exec_type; }
		 set { exec_type = value; AddUsedField("exec_type"); }
	  }

	  private Byte[]  pcode;
	  /// <summary>
	  /// The setter keeps the caller's array reference. Later changes to that array show through
	  /// Pcode without another set or another AddUsedField call, and Scode behaves the same way.
	  /// </summary>
	  public Byte[]  Pcode {
		 get { return this.pcode; }
		 set { pcode = value; AddUsedField("pcode"); }
	  }

	  private Byte[]  scode;
	  public Byte[]  Scode {
		 get { return this.scode; }
		 set { scode = value; AddUsedField("scode"); }
	  }

	  private Nullable<Int32> overrun_option = null;
	  public Nullable<Int32> Overrun_option {
		 get { return this.overrun_option; }
		 set { overrun_option = value; AddUsedField("overrun_option"); }
	  }

	  private Nullable<Int32> debug_option = null;
	  public Nullable<Int32> Debug_option {
		 get { return this.debug_option; }
		 set { debug_option = value; AddUsedField("debug_option"); }
	  }

	  private Nullable<Int32> runmethod = null;
	  public Nullable<Int32> Runmethod {
		 get { return this.runmethod; }
		 set { runmethod = value; AddUsedField("runmethod"); }
	  }

	  private Nullable<Int32> program_delay = null;
	  public Nullable<Int32> Program_delay {
		 get { return this.program_delay; }
		 set { program_delay = value; AddUsedField("program_delay"); }
	  }

	  private Nullable<DateTime> timestamp = null;
	  public Nullable<DateTime> Timestamp {
		 get { return this.timestamp; }
		 set { timestamp = value; AddUsedField("timestamp"); }
	  }
	  #endregion
	  #endregion
      #region Methodes

	  public override String ToString()
	  {
		// Only appcontext, id and instance appear; streamcontext and all nullable fields are left
		// out. For appcontext=1, id=5 and instance=2 the result is "DaoGcProgram: appcontext=1,
		// id=5, instance=2, " including the trailing separator.
		return	"DaoGcProgram: appcontext="+ this.appcontext.ToString() + ", id="+ this.id.ToString() + ", instance="+ this.instance.ToString() + ", ";
	  }

	  #endregion
   }
}
