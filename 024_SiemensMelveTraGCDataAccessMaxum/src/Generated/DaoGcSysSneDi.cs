using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  /// <summary>
  /// Each setter stores the value and then records the lowercase field name with AddUsedField.
  /// Getters record nothing, so only fields that have been assigned are marked.
  /// </summary>
  internal class DaoGcSysSneDi :
     DaoGcBase
  {
    /// <summary>
    /// Only hrdwr_id is reported. If Hrdwr_id has been set to null, the ToString call on it throws
    /// NullReferenceException.
    /// </summary>
    override public string ToString()
    {
      return "DaoGcSysSneDi: " +
         "hrdwr_id=" + _hrdwr_id.ToString() + ", ";
    }

    /// <summary>
    /// Hrdwr_id
    /// </summary>
    private string _hrdwr_id     = "";

    /// <summary>
    /// Adhref
    /// </summary>
    private Int32 ? _adhref;

    /// <summary>
    /// Status
    /// </summary>
    private Int32 ? _status;

    /// <summary>
    /// Exclusive
    /// </summary>
    private bool ? _exclusive;

    /// <summary>
    /// Type
    /// </summary>
    private Int32 ? _type;

    /// <summary>
    /// Chanformat
    /// </summary>
    private Int32 ? _chanformat;

    /// <summary>
    /// Timestamp
    /// </summary>
    private DateTime ? _timestamp;

    /// <summary>
    /// Value
    /// </summary>
    private bool ? _value;

    /// <summary>
    /// Scanenable
    /// </summary>
    private bool ? _scanenable;

    /// <summary>
    /// Scanrate
    /// </summary>
    private Int32 ? _scanrate;

    /// <summary>
    /// Module_id
    /// </summary>
    private string _module_id;

    /// <summary>
    /// Channel
    /// </summary>
    private Int32 ? _channel;

    /// <summary>
    /// Pic_id
    /// </summary>
    private Int32 ? _pic_id;

    /// <summary>
    /// Hrdwr_id
    /// </summary>
    public string Hrdwr_id
    {
      get { return _hrdwr_id; }
      // The field is marked as used on every assignment, including null or a value equal to the
      // current one.
      set {
        _hrdwr_id = value;
        AddUsedField( "hrdwr_id" );
      }
    }

    /// <summary>
    /// Adhref
    /// </summary>
    public Int32 ? Adhref
    {
      get { return _adhref; }
      set {
        _adhref = value;
        AddUsedField( "adhref" );
      }
    }

    /// <summary>
    /// Status
    /// </summary>
    public Int32 ? Status
    {
      get { return _status; }
      set {
        _status = value;
        AddUsedField( "status" );
      }
    }

    /// <summary>
    /// Exclusive
    /// </summary>
    public bool ? Exclusive
    {
      get { return _exclusive; }
      set {
        _exclusive = value;
        AddUsedField( "exclusive" );
      }
    }

    /// <summary>
    /// Type
    /// </summary>
    public Int32 ? Type
    {
      get { return _type; }
      set {
        _type = value;
        AddUsedField( "type" );
      }
    }

    /// <summary>
    /// Chanformat
    /// </summary>
    public Int32 ? Chanformat
    {
      get { return _chanformat; }
      set {
        _chanformat = value;
        AddUsedField( "chanformat" );
      }
    }

    /// <summary>
    /// Timestamp
    /// </summary>
    public DateTime ? Timestamp
    {
      get { return _timestamp; }
      set {
        _timestamp = value;
        AddUsedField( "timestamp" );
      }
    }

    /// <summary>
    /// Value
    /// </summary>
    public bool ? Value
    {
      get { return _value; }
      set {
        _value = value;
        AddUsedField( "value" );
      }
    }

    /// <summary>
    /// Scanenable
    /// </summary>
    public bool ? Scanenable
    {
      get { return _scanenable; }
      set {
        _scanenable = value;
        AddUsedField( "scanenable" );
      }
    }

    /// <summary>
    /// Scanrate
    /// </summary>
    public Int32 ? Scanrate
    {
      get { return _scanrate; }
      set {
        _scanrate = value;
        AddUsedField( "scanrate" );
      }
    }

    /// <summary>
    /// Module_id
    /// </summary>
    public string Module_id
    {
      // Unlike _hrdwr_id, which starts as an empty string, _module_id has no initializer, so this
      // returns null until Module_id is set.
      get { return _module_id; }
      set {
        _module_id = value;
        AddUsedField( "module_id" );
      }
    }

    /// <summary>
    /// Channel
    /// </summary>
    public Int32 ? Channel
    {
      get { return _channel; }
      set {
        _channel = value;
        AddUsedField( "channel" );
      }
    }

    /// <summary>
    /// Pic_id
    /// </summary>
    public Int32 ? Pic_id
    {
      get { return _pic_id; }
      set {
        _pic_id = value;
        AddUsedField( "pic_id" );
      }
    }
  }
}
