using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
 /// <summary>
 /// This is a data access object representing the table 'gc_sys_ao'.
 /// </summary>
 internal class DaoGcSysAo : DaoGcBase
 {
  /// <summary>
  /// Starts as an empty string, not null, so ToString has a value to print before Hrdwr_id is ever
  /// assigned.
  /// </summary>
  string		_hrdwr_id			= "";
  /// <summary>
  /// These start as null, so a getter returns the same null for a column never assigned and for one
  /// assigned null; only the used-field record set by the setters tells the two apart.
  /// </summary>
  int?			_adhref				= default(int?);
  int?			_status				= default(int?);
  bool?			_exclusive			= default(bool?);
  int?			_type				= default(int?);
  int?			_chanformat			= default(int?);
  DateTime?		_timestamp			= default(DateTime?);
  double?		_fracfs_value		= default(double?);
  int?			_rawvalue			= default(int?);
  bool?			_rampable			= default(bool?);
  int?			_datatype			= default(int?);
  /// <summary>
  /// Accessing attribute 'Hrdwr_id'. Description: '(no description)' DBMS type:'VARCHAR ( 10 ) ' C# type: string.  
  /// </summary>
  public string Hrdwr_id
  {
   get { return _hrdwr_id; }
   // Every assignment, including null or an unchanged value, passes the lowercase column name to
   // AddUsedField, and reads never do; the other setters below follow the same pattern.
   set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }
  }
 
  /// <summary>
  /// Accessing attribute 'Adhref'. Description: '(no description)' DBMS type:'INT' C# type: int?.  
  /// </summary>
  public int? Adhref
  {
   get { return _adhref; }
   set { _adhref = value; AddUsedField("adhref"); }
  }
 
  /// <summary>
  /// Accessing attribute 'Status'. Description: '(no description)' DBMS type:'INT' C# type: int?.  
  /// </summary>
  public int? Status
  {
   get { return _status; }
   set { _status = value; AddUsedField("status"); }
  }
 
  /// <summary>
  /// Accessing attribute 'Exclusive'. Description: '(no description)' DBMS type:'BIT' C# type: bool?.  
  /// </summary>
  public bool? Exclusive
  {
   get { return _exclusive; }
   set { _exclusive = value; AddUsedField("exclusive"); }
  }
 
  /// <summary>
  /// Accessing attribute 'Type'. Description: '(no description)' DBMS type:'INT' C# type: int?.  
  /// </summary>
  public int? Type
  {
   get { return _type; }
   set { _type = value; AddUsedField("type"); }
  }
 
  /// <summary>
  /// Accessing attribute 'Chanformat'. Description: '(no description)' DBMS type:'INT' C# type: int?.  
  /// </summary>
  public int? Chanformat
  {
   get { return _chanformat; }
   set { _chanformat = value; AddUsedField("chanformat"); }
  }
 
  /// <summary>
  /// Accessing attribute 'Timestamp'. Description: '(no description)' DBMS type:'DATETIME' C# type: DateTime?.  
  /// </summary>
  public DateTime? Timestamp
  {
   get { return _timestamp; }
   set { _timestamp = value; AddUsedField("timestamp"); }
  }
 
  /// <summary>
  /// Accessing attribute 'Fracfs_value'. Description: '(no description)' DBMS type:'REAL' C# type: double?.  
  /// </summary>
  public double? Fracfs_value
  {
   get { return _fracfs_value; }
   set { _fracfs_value = value; AddUsedField("fracfs_value"); }
  }
 
  /// <summary>
  /// Accessing attribute 'Rawvalue'. Description: '(no description)' DBMS type:'INT' C# type: int?.  
  /// </summary>
  public int? Rawvalue
  {
   get { return _rawvalue; }
   set { _rawvalue = value; AddUsedField("rawvalue"); }
  }
 
  /// <summary>
  /// Accessing attribute 'Rampable'. Description: '(no description)' DBMS type:'BIT' C# type: bool?.  
  /// </summary>
  public bool? Rampable
  {
   get { return _rampable; }
   set { _rampable = value; AddUsedField("rampable"); }
  }
 
  /// <summary>
  /// Accessing attribute 'Datatype'. Description: '(no description)' DBMS type:'INT' C# type: int?.  
  /// </summary>
  public int? Datatype
  {
   get { return _datatype; }
   set { _datatype = value; AddUsedField("datatype"); }
  }
  /// <summary>
  /// Only hrdwr_id goes into the text, e.g. "DaoGcSysAo: hrdwr_id=AO1, ", trailing separator
  /// included.
  /// </summary>
  public override string ToString()
  {
   return	"DaoGcSysAo: "
   +	"hrdwr_id=" +_hrdwr_id.ToString() + ", "
   ;
  }
 }
}
