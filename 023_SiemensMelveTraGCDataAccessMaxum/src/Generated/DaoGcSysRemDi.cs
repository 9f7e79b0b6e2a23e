/*
 * Holds one row's values in private backing fields. Each setter stores the value and also records
 * the property's lower-case field name through AddUsedField, inherited from DaoGcBase, so the
 * fields that were assigned are tracked alongside the values. Getters only return the backing
 * field and never record anything.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  internal class DaoGcSysRemDi: DaoGcBase
  {
    public string Hrdwr_id
    {
      // The name is recorded on every assignment, including null or a repeated value, so assigning
      // null still counts as using the field.
      set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }
      get { return _hrdwr_id; }
    }
    public int? Adhref
    {
      set { _adhref = value; AddUsedField("adhref"); }
      get { return _adhref; }
    }
    public int? Status
    {
      set { _status = value; AddUsedField("status"); }
      get { return _status; }
    }
    public bool? Exclusive
    {
      set { _exclusive = value; AddUsedField("exclusive"); }
      get { return _exclusive; }
    }
    public int? Type
    {
      set { _type = value; AddUsedField("type"); }
      get { return _type; }
    }
    public int? Chanformat
    {
      set { _chanformat = value; AddUsedField("chanformat"); }
      get { return _chanformat; }
    }
    public bool? Value
    {
      set { _value = value; AddUsedField("value"); }
      get { return _value; }
    }
    public bool? Scanenable
    {
      set { _scanenable = value; AddUsedField("scanenable"); }
      get { return _scanenable; }
    }
    public int? Scanrate
    {
      set { _scanrate = value; AddUsedField("scanrate"); }
      get { return _scanrate; }
    }
    public string Rem_hrdwr_id
    {
      set { _rem_hrdwr_id = value; AddUsedField("rem_hrdwr_id"); }
      get { return _rem_hrdwr_id; }
    }
    public int? Rem_name
    {
      set { _rem_name = value; AddUsedField("rem_name"); }
      get { return _rem_name; }
    }
    public int? Polltimer
    {
      set { _polltimer = value; AddUsedField("polltimer"); }
      get { return _polltimer; }
    }
    public string Linkref
    {
      set { _linkref = value; AddUsedField("linkref"); }
      get { return _linkref; }
    }

    public override string ToString()
    {
      // Only hrdwr_id appears in the text, followed by a trailing comma and space. For example,
      // Hrdwr_id = "A1" gives "DaoGcSysRemDi: hrdwr_id=A1, ".
      return "DaoGcSysRemDi: hrdwr_id=" + _hrdwr_id.ToString() + ", ";
    }
    /// <summary>
    /// This is the only backing field that starts as an empty string. Every other field starts as
    /// null, so ToString can read it on a new object that has no properties set.
    /// </summary>
    private string _hrdwr_id="";
    private int? _adhref=null;
    private int? _status=null;
    private bool? _exclusive=null;
    private int? _type=null;
    private int? _chanformat=null;
    private bool? _value=null;
    private bool? _scanenable=null;
    private int? _scanrate=null;
    private string _rem_hrdwr_id=null;
    private int? _rem_name=null;
    private int? _polltimer=null;
    private string _linkref=null;

  }
}
