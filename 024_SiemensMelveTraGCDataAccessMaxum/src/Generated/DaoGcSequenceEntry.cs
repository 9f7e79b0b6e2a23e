/*
 * Holds one row's column values as properties, with each property backed by a private field. Every
 * setter stores the value and then passes that column's lowercase name to AddUsedField, inherited
 * from DaoGcBase, so assigning a property has that extra effect beyond storing it. Getters only
 * read the field. ToString reports just the three non-nullable integer columns.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  /// <summary>
  /// Property names keep the column spelling, including underscores, and each setter hands
  /// DaoGcBase exactly that lowercase string, so renaming a property leaves the column name
  /// unchanged.
  /// </summary>
  internal class DaoGcSequenceEntry : DaoGcBase
  {
    #region Public automatic properties
    public int Application_id
    {
      get
      {
        return _application_id;
      }
      set
      {
        _application_id = value;
        // Called only after the field is assigned. Because this is the setter, an object
        // initializer that sets Application_id also triggers this call.
        AddUsedField("application_id");
      }
    }
    public int Id
    {
      get
      {
        return _id;
      }
      set
      {
        _id = value;
        AddUsedField("id");
      }
    }
    public int Sqid
    {
      get
      {
        return _sqid;
      }
      set
      {
        _sqid = value;
        AddUsedField("sqid");
      }
    }
    /// <summary>
    /// The nullable types let a column carry no value. Assigning null still reaches the setter and
    /// still passes "enable" to AddUsedField.
    /// </summary>
    public bool? Enable
    {
      get
      {
        return _enable;
      }
      set
      {
        _enable = value;
        AddUsedField("enable");
      }
    }
    public int? Method_id
    {
      get
      {
        return _method_id;
      }
      set
      {
        _method_id = value;
        AddUsedField("method_id");
      }
    }
    public int? Interrupt
    {
      get
      {
        return _interrupt;
      }
      set
      {
        _interrupt = value;
        AddUsedField("interrupt");
      }
    }
    public int? State
    {
      get
      {
        return _state;
      }
      set
      {
        _state = value;
        AddUsedField("state");
      }
    }
    public int? Stream_state
    {
      get
      {
        return _stream_state;
      }
      set
      {
        _stream_state = value;
        AddUsedField("stream_state");
      }
    }
    /// <summary>
    /// A string, so no default is given: it starts as null until the setter runs.
    /// </summary>
    public string Screenstatus
    {
      get
      {
        return _screenstatus;
      }
      set
      {
        _screenstatus = value;
        AddUsedField("screenstatus");
      }
    }
    public int? Curr_cal
    {
      get
      {
        return _curr_cal;
      }
      set
      {
        _curr_cal = value;
        AddUsedField("curr_cal");
      }
    }
    public int? Run_type
    {
      get
      {
        return _run_type;
      }
      set
      {
        _run_type = value;
        AddUsedField("run_type");
      }
    }
    public int? Stream_app
    {
      get
      {
        return _stream_app;
      }
      set
      {
        _stream_app = value;
        AddUsedField("stream_app");
      }
    }
    public int? Stream_id
    {
      get
      {
        return _stream_id;
      }
      set
      {
        _stream_id = value;
        AddUsedField("stream_id");
      }
    }
    public int? Smapp
    {
      get
      {
        return _smapp;
      }
      set
      {
        _smapp = value;
        AddUsedField("smapp");
      }
    }
    public int? Smstream
    {
      get
      {
        return _smstream;
      }
      set
      {
        _smstream = value;
        AddUsedField("smstream");
      }
    }
    public int? Smmethod
    {
      get
      {
        return _smmethod;
      }
      set
      {
        _smmethod = value;
        AddUsedField("smmethod");
      }
    }
    #endregion Public automatic properties
    #region Public Methods
    /// <summary>
    /// Only application_id, id and sqid appear, each via int.ToString(). For values 3, 7 and 12 the
    /// result is "DaoGcSequenceEntry: application_id=3, id=7, sqid=12, ".
    /// </summary>
    public override string ToString()
    {
      return "DaoGcSequenceEntry: application_id=" + _application_id.ToString() + ", id=" + _id.ToString() + ", sqid=" + _sqid.ToString() + ", ";
    }
    #endregion Public Methods
    #region Private automatic properties
    /// <summary>
    /// The three non-nullable ints default to 0 when never set, so the getter cannot tell an unset
    /// value from a stored 0.
    /// </summary>
    private int _application_id;
    private int _id;
    private int _sqid;
    /// <summary>
    /// The nullable fields start as null explicitly, so an unset column reads back as null rather
    /// than false or 0.
    /// </summary>
    private bool? _enable = null;
    private int? _method_id = null;
    private int? _interrupt = null;
    private int? _state = null;
    private int? _stream_state = null;
    private string _screenstatus;
    private int? _curr_cal = null;
    private int? _run_type = null;
    private int? _stream_app = null;
    private int? _stream_id = null;
    private int? _smapp = null;
    private int? _smstream = null;
    private int? _smmethod = null;
    #endregion Private automatic properties
  }
}
