/*
 * Holds one sys adh ao row as nullable fields behind read-write properties. Each setter stores the
 * value and also reports a lowercase field name to the inherited AddUsedField, so the base class
 * can tell which fields a caller assigned. Reading a property never marks it, and ToString reports
 * only the hardware id.
 */
using System;


using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    class DaoGcSysAdhAo : DaoGcBase
    {

    #region private members

    /// <summary>
    /// Starts as an empty string rather than null, so ToString can call ToString on it before
    /// Hrdwr_id is ever set.
    /// </summary>
    private string           _hrdwr_id          = "";
    /// <summary>
    /// The nullable value types let an unset field stay null, which keeps it distinct from a stored
    /// zero or false.
    /// </summary>
    private int?             _adhref;
    private int?             _status;
    private bool?            _exclusive;
    private int?             _type;
    private int?             _chanformat;
    private DateTime?        _timestamp;
    private double?          _fracfs_value;
    private int?             _rawvalue;
    private bool?            _rampable;
    private int?             _datatype;
    private int?             _loop;
    private int?             _unit;
    private int?             _slot;
    private int?             _channel;


    #endregion

    #region public properties


		public string Hrdwr_id 
		{
			get { return _hrdwr_id; }
			// The field is marked on every assignment, even when null or an unchanged value is
			// assigned, so assigning null still counts it as used.
			set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }
		}	

		public int? Adhref 
		{
			get { return _adhref; }
			set { _adhref = value; AddUsedField("adhref"); }
		}	

		public int? Status 
		{
			get { return _status; }
			set { _status = value; AddUsedField("status"); }
		}	

		public bool? Exclusive 
		{
			get { return _exclusive; }
			set { _exclusive = value; AddUsedField("exclusive"); }
		}	

		public int? Type 
		{
			get { return _type; }
			set { _type = value; AddUsedField("type"); }
		}	

		public int? Chanformat 
		{
			get { return _chanformat; }
			set { _chanformat = value; AddUsedField("chanformat"); }
		}	

		public DateTime? Timestamp 
		{
			get { return _timestamp; }
			set { _timestamp = value; AddUsedField("timestamp"); }
		}	

		public double? Fracfs_value 
		{
			get { return _fracfs_value; }
			set { _fracfs_value = value; AddUsedField("fracfs_value"); }
		}	

		public int? Rawvalue 
		{
			get { return _rawvalue; }
			set { _rawvalue = value; AddUsedField("rawvalue"); }
		}	

		public bool? Rampable 
		{
			get { return _rampable; }
			set { _rampable = value; AddUsedField("rampable"); }
		}	

		public int? Datatype 
		{
			get { return _datatype; }
			set { _datatype = value; AddUsedField("datatype"); }
		}	

		public int? Loop 
		{
			get { return _loop; }
			set { _loop = value; AddUsedField("loop"); }
		}	

		public int? Unit 
		{
			get { return _unit; }
			set { _unit = value; AddUsedField("unit"); }
		}	

		public int? Slot 
		{
			get { return _slot; }
			set { _slot = value; AddUsedField("slot"); }
		}	

		public int? Channel 
		{
			get { return _channel; }
			set { _channel = value; AddUsedField("channel"); }
		}	


    #endregion


	    /// <summary>
	    /// Lists only hrdwr_id; the other fields are left out of the text.
	    /// </summary>
	    public override string ToString()
	    {
		    string result = "DaoGcSysAdhAo: " +
					"hrdwr_id=" + _hrdwr_id.ToString()	+ ", " ;
		    return result;
	    }

    }
}
