/*
 * Holds one row of the table named in the summary as typed fields, and tracks which columns have
 * been assigned. Each setter stores the value in its backing field, then calls AddUsedField from
 * DaoGcBase with the lowercase column name. A column is recorded even when set to null or to the
 * value it already held. Getters only return the field and record nothing. ToString reports just
 * the two integer identifiers.
 */
#pragma warning disable 109

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    
	/// <summary>Inhalt einer Zeile in Tabelle <c>input/output Point</c> - <c>GC_APPAO</c></summary>
    class DaoGcAppao : DaoGcBase
    {
    	/// <summary>
    	/// The non-nullable ints default to 0, so an unassigned id reads as 0 while its column
    	/// stays unrecorded.
    	/// </summary>
    	private int _application_id;
    	private int _id;
    	private string _name;
    	/// <summary>
    	/// The nullable fields start as null, meaning no value; reading null cannot tell an
    	/// unassigned column from one explicitly set to null, but AddUsedField has recorded only
    	/// the latter.
    	/// </summary>
    	private int? _io_status = null;
    	private bool? _enable = null;
    	private string _hrdwr_id;
    	private string _unittext;
    	private double? _value = null;
    	private double? _readback = null;
    	private double? _zero = null;
    	private double? _fullscale = null;
    	private int? _limitapp = null;
    	private int? _limitref = null;
    	private int? _hrdwrapp = null;
    	private int? _hrdwrref = null;
    	private double? _startupvalue = null;
    	private bool? _use_startupvalue = null;

    	public int Application_id
    	{
    		get { return _application_id; }
    		set
    		{
    			_application_id = value;
    			// The column name is a string literal, so renaming the property leaves the
    			// recorded column unchanged.
    			AddUsedField("application_id");
    		}
    	}

    	public int Id
    	{
    		get { return _id; }
    		set
    		{
    			_id = value;
    			AddUsedField("id");
    		}
    	}

    	public string Name
    	{
    		get { return _name; }
    		set
    		{
    			_name = value;
    			AddUsedField("name");
    		}
    	}

    	public int? Io_status
    	{
    		get { return _io_status; }
    		set
    		{
    			_io_status = value;
    			AddUsedField("io_status");
    		}
    	}

    	public bool? Enable
    	{
    		get { return _enable; }
    		set
    		{
    			_enable = value;
    			AddUsedField("enable");
    		}
    	}

    	public string Hrdwr_id
    	{
    		get { return _hrdwr_id; }
    		set
    		{
    			_hrdwr_id = value;
    			AddUsedField("hrdwr_id");
    		}
    	}

    	public string Unittext
    	{
    		get { return _unittext; }
    		set
    		{
    			_unittext = value;
    			AddUsedField("unittext");
    		}
    	}

    	public double? Value
    	{
    		get { return _value; }
    		set
    		{
    			_value = value;
    			// Setting Value twice calls AddUsedField twice with "value"; how repeats are
    			// handled is up to that method.
    			AddUsedField("value");
    		}
    	}

    	public double? Readback
    	{
    		get { return _readback; }
    		set
    		{
    			_readback = value;
    			AddUsedField("readback");
    		}
    	}

    	public double? Zero
    	{
    		get { return _zero; }
    		set
    		{
    			_zero = value;
    			AddUsedField("zero");
    		}
    	}

    	public double? Fullscale
    	{
    		get { return _fullscale; }
    		set
    		{
    			_fullscale = value;
    			AddUsedField("fullscale");
    		}
    	}

    	public int? Limitapp
    	{
    		get { return _limitapp; }
    		set
    		{
    			_limitapp = value;
    			AddUsedField("limitapp");
    		}
    	}

    	public int? Limitref
    	{
    		get { return _limitref; }
    		set
    		{
    			_limitref = value;
    			AddUsedField("limitref");
    		}
    	}

    	public int? Hrdwrapp
    	{
    		get { return _hrdwrapp; }
    		set
    		{
    			_hrdwrapp = value;
    			AddUsedField("hrdwrapp");
    		}
    	}

    	public int? Hrdwrref
    	{
    		get { return _hrdwrref; }
    		set
    		{
    			_hrdwrref = value;
    			AddUsedField("hrdwrref");
    		}
    	}

    	public double? Startupvalue
    	{
    		get { return _startupvalue; }
    		set
    		{
    			_startupvalue = value;
    			AddUsedField("startupvalue");
    		}
    	}

    	public bool? Use_startupvalue
    	{
    		get { return _use_startupvalue; }
    		set
    		{
    			_use_startupvalue = value;
    			AddUsedField("use_startupvalue");
    		}
    	}

    	public override string ToString()
    	{
    		// With application_id 3 and id 7 this returns "DaoGcAppao: application_id=3, id=7, ";
    		// a fresh object shows both as 0.
    		return "DaoGcAppao: application_id=" + this._application_id + ", id=" + this._id + ", ";
    	}
    }
}
