/*
 * Holds one record's column values as nullable fields, with one property per column, for use
 * through DaoGcBase. Every setter stores the value and then passes the lowercase column name to
 * AddUsedField, so the object carries both the values and the columns a caller has assigned.
 * Getters record nothing. An unassigned column and one assigned null both read back as null, but
 * only the assigned one reaches AddUsedField, so a property must be set to be counted even when
 * its value is null.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
  using System;
  using System.Data.SqlTypes;
  using Siemens.MelveTra.GC.DataAccess;

  internal class DaoGcSysRemAi: DaoGcBase {
    /// <summary>
    /// Unlike the other fields, this one starts as an empty string instead of null, which lets
    /// ToString call _hrdwr_id.ToString() on a fresh instance.
    /// </summary>
    private String _hrdwr_id = "";
    /// <summary>
    /// Every other field starts null, which is the unassigned state. Field initializers do not run
    /// the setters, so construction reports no column to AddUsedField.
    /// </summary>
    private Nullable<int> _adhref = null;
    private Nullable<int> _status = null;
    private Nullable<bool> _exclusive = null;
    private Nullable<int> _type = null;
    private Nullable<int> _chanformat = null;
    private Nullable<DateTime> _timestamp = null;
    private Nullable<double> _fracfs_value = null;
    private Nullable<int> _rawvalue = null;
    private Nullable<int> _datatype = null;
    private Nullable<bool> _scanenable = null;
    private Nullable<int> _scanrate = null;
    private Nullable<bool> _use_failsafe = null;
    private Nullable<double> _failsafe_value = null;
    private Nullable<double> _devicemin = null;
    private Nullable<double> _devicemax = null;
    private String _rem_hrdwr_id = null;
    private Nullable<int> _rem_name = null;
    private String _linkref = null;
    private Nullable<int> _polltimer = null;

    public String Hrdwr_id {
      get { return _hrdwr_id; }
      set { 
        _hrdwr_id = value;
        // This runs after the assignment and on every set, so setting the same property twice
        // passes the same name twice, and any handling of repeats is left to AddUsedField. The
        // other setters follow the same pattern with their own names.
        AddUsedField("hrdwr_id");
      }
    }

    public Nullable<int> Adhref {
      get { return _adhref; }
      set { 
        _adhref = value;
        AddUsedField("adhref");
      }
    }

    public Nullable<int> Status {
      get { return _status; }
      set { 
        _status = value;
        AddUsedField("status");
      }
    }

    public Nullable<bool> Exclusive {
      get { return _exclusive; }
      set { 
        _exclusive = value;
        AddUsedField("exclusive");
      }
    }

    public Nullable<int> Type {
      get { return _type; }
      set { 
        _type = value;
        AddUsedField("type");
      }
    }

    public Nullable<int> Chanformat {
      get { return _chanformat; }
      set { 
        _chanformat = value;
        AddUsedField("chanformat");
      }
    }

    public Nullable<DateTime> Timestamp {
      get { return _timestamp; }
      set { 
        _timestamp = value;
        AddUsedField("timestamp");
      }
    }

    public Nullable<double> Fracfs_value {
      get { return _fracfs_value; }
      set { 
        _fracfs_value = value;
        AddUsedField("fracfs_value");
      }
    }

    public Nullable<int> Rawvalue {
      get { return _rawvalue; }
      set { 
        _rawvalue = value;
        AddUsedField("rawvalue");
      }
    }

    public Nullable<int> Datatype {
      get { return _datatype; }
      set { 
        _datatype = value;
        AddUsedField("datatype");
      }
    }

    public Nullable<bool> Scanenable {
      get { return _scanenable; }
      set { 
        _scanenable = value;
        AddUsedField("scanenable");
      }
    }

    public Nullable<int> Scanrate {
      get { return _scanrate; }
      set { 
        _scanrate = value;
        AddUsedField("scanrate");
      }
    }

    public Nullable<bool> Use_failsafe {
      get { return _use_failsafe; }
      set { 
        _use_failsafe = value;
        AddUsedField("use_failsafe");
      }
    }

    public Nullable<double> Failsafe_value {
      get { return _failsafe_value; }
      set { 
        _failsafe_value = value;
        AddUsedField("failsafe_value");
      }
    }

    public Nullable<double> Devicemin {
      get { return _devicemin; }
      set { 
        _devicemin = value;
        AddUsedField("devicemin");
      }
    }

    public Nullable<double> Devicemax {
      get { return _devicemax; }
      set { 
        _devicemax = value;
        AddUsedField("devicemax");
      }
    }

    public String Rem_hrdwr_id {
      get { return _rem_hrdwr_id; }
      set { 
        _rem_hrdwr_id = value;
        AddUsedField("rem_hrdwr_id");
      }
    }

    public Nullable<int> Rem_name {
      get { return _rem_name; }
      set { 
        _rem_name = value;
        AddUsedField("rem_name");
      }
    }

    public String Linkref {
      get { return _linkref; }
      set { 
        _linkref = value;
        AddUsedField("linkref");
      }
    }

    public Nullable<int> Polltimer {
      get { return _polltimer; }
      set { 
        _polltimer = value;
        AddUsedField("polltimer");
      }
    }

    public override String ToString() {
      // Only hrdwr_id appears in the text, followed by a trailing comma and space. For example,
      // with Hrdwr_id set to X this returns "DaoGcSysRemAi: hrdwr_id=X, ".
      return "DaoGcSysRemAi: hrdwr_id=" + _hrdwr_id.ToString () + ", ";
    }
  }
}
