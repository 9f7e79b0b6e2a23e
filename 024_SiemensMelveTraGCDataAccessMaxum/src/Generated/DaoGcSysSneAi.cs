/*
 * Holds one row of the GC system analog-input data as nullable fields exposed through properties.
 * Every setter stores the value and then reports the lowercase column name to the inherited
 * AddUsedField, so the base class learns which columns were assigned. Getters only return the
 * stored field and never report anything. Fields that are never assigned keep their initial values
 * and are never reported as used.
 */
using System;
using System.Linq.Expressions;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
	{
	internal class DaoGcSysSneAi : DaoGcBase
		{
		/// <summary>
		/// Every assignment calls AddUsedField, even when the value is null or unchanged; how a
		/// name reported twice is handled rests on DaoGcBase.
		/// </summary>
		public String Hrdwr_id
			{
			get
				{
				return _hrdwr_id;
				}
			set
				{
				_hrdwr_id = value;
				AddUsedField("hrdwr_id");
				}
			}
		public Int32? Adhref
			{
			get
				{
				return _adhref;
				}
			set
				{
				_adhref = value;
				AddUsedField("adhref");
				}
			}
		public Int32? Status
			{
			get
				{
				return _status;
				}
			set
				{
				_status = value;
				AddUsedField("status");
				}
			}
		public Boolean? Exclusive
			{
			get
				{
				return _exclusive;
				}
			set
				{
				_exclusive = value;
				AddUsedField("exclusive");
				}
			}
		public Int32? Type
			{
			get
				{
				return _type;
				}
			set
				{
				_type = value;
				AddUsedField("type");
				}
			}
		public Int32? Chanformat
			{
			get
				{
				return _chanformat;
				}
			set
				{
				_chanformat = value;
				AddUsedField("chanformat");
				}
			}
		public DateTime? Timestamp
			{
			get
				{
				return _timestamp;
				}
			set
				{
				_timestamp = value;
				AddUsedField("timestamp");
				}
			}
		/// <summary>
		/// Fracfs_value is the only floating-point column; Rawvalue sits beside it as an Int32.
		/// </summary>
		public Double? Fracfs_value
			{
			get
				{
				return _fracfs_value;
				}
			set
				{
				_fracfs_value = value;
				AddUsedField("fracfs_value");
				}
			}
		public Int32? Rawvalue
			{
			get
				{
				return _rawvalue;
				}
			set
				{
				_rawvalue = value;
				AddUsedField("rawvalue");
				}
			}
		public Int32? Datatype
			{
			get
				{
				return _datatype;
				}
			set
				{
				_datatype = value;
				AddUsedField("datatype");
				}
			}
		public Boolean? Scanenable
			{
			get
				{
				return _scanenable;
				}
			set
				{
				_scanenable = value;
				AddUsedField("scanenable");
				}
			}
		public Int32? Scanrate
			{
			get
				{
				return _scanrate;
				}
			set
				{
				_scanrate = value;
				AddUsedField("scanrate");
				}
			}
		public String Module_id
			{
			get
				{
				return _module_id;
				}
			set
				{
				_module_id = value;
				AddUsedField("module_id");
				}
			}
		public Int32? Channel
			{
			get
				{
				return _channel;
				}
			set
				{
				_channel = value;
				AddUsedField("channel");
				}
			}
		public Int32? Pic_id
			{
			get
				{
				return _pic_id;
				}
			set
				{
				_pic_id = value;
				AddUsedField("pic_id");
				}
			}

		/// <summary>
		/// Reports only hrdwr_id, and the trailing ", " joined with an empty string stays in the
		/// output: hrdwr_id "A1" gives "DaoGcSysSneAi: hrdwr_id=A1, ". A null _hrdwr_id
		/// concatenates as empty.
		/// </summary>
		public override string ToString() {
            return "DaoGcSysSneAi: hrdwr_id=" + _hrdwr_id + ", " +
                   "";
        }
         
		// private data members
		private String _hrdwr_id = "";
		/// <summary>
		/// Field initializers bypass the setters, so these defaults are never reported through
		/// AddUsedField. _hrdwr_id alone starts as an empty string; the other string, _module_id,
		/// and every nullable field start as null.
		/// </summary>
		private Int32? _adhref = null;
		private Int32? _status = null;
		private Boolean? _exclusive = null;
		private Int32? _type = null;
		private Int32? _chanformat = null;
		private DateTime? _timestamp = null;
		private Double? _fracfs_value = null;
		private Int32? _rawvalue = null;
		private Int32? _datatype = null;
		private Boolean? _scanenable = null;
		private Int32? _scanrate = null;
		private String _module_id = null;
		private Int32? _channel = null;
		private Int32? _pic_id = null;
		}
	}
