/*
 * Holds one record's values as fields, one per column name, most of them nullable. Each property
 * getter returns its backing field unchanged, while each setter stores the value and then passes
 * the column's lowercase name to AddUsedField, inherited from DaoGcBase, so the object records
 * which columns were assigned. Fields whose setters are never called are not passed to
 * AddUsedField by this class.
 */
using System;
using Siemens.MelveTra.DataAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  /// <summary>
  /// DaoGcSysRemAi definition
  /// </summary>
  internal class DaoGcSysRemAi : DaoGcBase
  {
    // MEMBER VARIABLES ---------------------------------------------------
    private string  _hrdwr_id = "";
    /// <summary>
    /// Nullable fields start as null, so a null value alone cannot tell an unassigned column from
    /// one explicitly set to null; only the setter calls record the assignment.
    /// </summary>
    private Nullable<int>  _adhref = null;
    private Nullable<int>  _status = null;
    private Nullable<bool>  _exclusive = null;
    private Nullable<int>  _type = null;
    private Nullable<int>  _chanformat = null;
    private Nullable<DateTime>  _timestamp = null;
    private Nullable<double>  _fracfs_value = null;
    private Nullable<int>  _rawvalue = null;
    private Nullable<int>  _datatype = null;
    private Nullable<bool>  _scanenable = null;
    private Nullable<int>  _scanrate = null;
    /// <summary>
    /// Unlike _hrdwr_id, which starts as an empty string, this field and _linkref start as null.
    /// </summary>
    private string  _rem_hrdwr_id;
    private Nullable<int>  _rem_name = null;
    private string  _linkref;
    
    // PUBLIC PROPERTIES --------------------------------------------------
    public string Hrdwr_id 
    {
      get { return _hrdwr_id; }
      // Every assignment calls AddUsedField, even when the value does not change; the string
      // passed is the field name without its leading underscore.
      set { _hrdwr_id = value; AddUsedField("hrdwr_id");}
    }
    public Nullable<int> Adhref 
    {
      get { return _adhref; }
      set { _adhref = value; AddUsedField("adhref");}
    }
    public Nullable<int> Status 
    {
      get { return _status; }
      set { _status = value; AddUsedField("status");}
    }
    public Nullable<bool> Exclusive 
    {
      get { return _exclusive; }
      set { _exclusive = value; AddUsedField("exclusive");}
    }
    public Nullable<int> Type 
    {
      get { return _type; }
      set { _type = value; AddUsedField("type");}
    }
    public Nullable<int> Chanformat 
    {
      get { return _chanformat; }
      set { _chanformat = value; AddUsedField("chanformat");}
    }
    public Nullable<DateTime> Timestamp 
    {
      get { return _timestamp; }
      // The literal passed to AddUsedField is the only link between a property and its column
      // name, so keep the two in step when renaming.
      set { _timestamp = value; AddUsedField("timestamp");}
    }
    public Nullable<double> Fracfs_value 
    {
      get { return _fracfs_value; }
      set { _fracfs_value = value; AddUsedField("fracfs_value");}
    }
    public Nullable<int> Rawvalue 
    {
      get { return _rawvalue; }
      set { _rawvalue = value; AddUsedField("rawvalue");}
    }
    public Nullable<int> Datatype 
    {
      get { return _datatype; }
      set { _datatype = value; AddUsedField("datatype");}
    }
    public Nullable<bool> Scanenable 
    {
      get { return _scanenable; }
      set { _scanenable = value; AddUsedField("scanenable");}
    }
    public Nullable<int> Scanrate 
    {
      get { return _scanrate; }
      set { _scanrate = value; AddUsedField("scanrate");}
    }
    public string Rem_hrdwr_id 
    {
      get { return _rem_hrdwr_id; }
      set { _rem_hrdwr_id = value; AddUsedField("rem_hrdwr_id");}
    }
    public Nullable<int> Rem_name 
    {
      get { return _rem_name; }
      set { _rem_name = value; AddUsedField("rem_name");}
    }
    public string Linkref 
    {
      get { return _linkref; }
      set { _linkref = value; AddUsedField("linkref");}
    }
    
    /// <summary>
    /// Builds the text from hrdwr_id alone and leaves out every other field; with Hrdwr_id set to
    /// "A1" it returns "DaoGcSysRemAi: hrdwr_id=A1, ", including the trailing comma and space.
    /// </summary>
    public override string ToString()
    {
      return "DaoGcSysRemAi: " +
      "hrdwr_id=" + _hrdwr_id.ToString() + ", " +
      "";
    }
  }
}
