/*
 * Holds the values of one record as typed properties and passes the name of each assigned property
 * to the base class. Every setter stores its value and then calls AddUsedField with a lowercase
 * name that matches the property. Getters only read the backing field, so reading a property never
 * calls AddUsedField. Properties that are never set keep their initializer defaults.
 */
using System;
using System.Xml.Serialization;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Each setter calls AddUsedField even when the new value equals the old one, so a repeated
    /// assignment passes the same name again.
    /// </summary>
    internal class DaoGcDviChar : DaoGcBase
    {

        #region properties
        /// <summary>
        /// _id has no initializer, so it stays 0 until set, and ToString then shows id=0.
        /// </summary>
        private int _id;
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
		/// <summary>
		/// Devicename and Regionname start as empty strings, while Datumaddress and Value start as
		/// null, so readers should expect either default.
		/// </summary>
		private string _devicename = "";
		public string Devicename
		{
		    get 
		    { 
		        return _devicename;
		    }
            set
            {
                _devicename = value;
			    AddUsedField("devicename");
            }
		}
		private string _regionname = "";
		public string Regionname
		{
		    get 
		    { 
		        return _regionname;
		    }
            set
            {
                _regionname = value;
			    AddUsedField("regionname");
            }
		}
		private string _datumaddress;
		public string Datumaddress
		{
		    get 
		    { 
		        return _datumaddress;
		    }
            set
            {
                _datumaddress = value;
			    AddUsedField("datumaddress");
            }
		}
		/// <summary>
		/// Nullable types let null stand for an unassigned value, and assigning null still calls
		/// AddUsedField with "scheduleid".
		/// </summary>
		private int? _scheduleid = null;
		public int? Scheduleid
		{
		    get 
		    { 
		        return _scheduleid;
		    }
            set
            {
                _scheduleid = value;
			    AddUsedField("scheduleid");
            }
		}
		private int? _status = null;
		public int? Status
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
		private bool? _disable = null;
		public bool? Disable
		{
		    get 
		    { 
		        return _disable;
		    }
            set
            {
                _disable = value;
			    AddUsedField("disable");
            }
		}
		private DateTime? _timestamp = null;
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
		private bool? _forcepoll = null;
		public bool? Forcepoll
		{
		    get 
		    { 
		        return _forcepoll;
		    }
            set
            {
                _forcepoll = value;
			    AddUsedField("forcepoll");
            }
		}
		private bool? _forcewrite = null;
		public bool? Forcewrite
		{
		    get 
		    { 
		        return _forcewrite;
		    }
            set
            {
                _forcewrite = value;
			    AddUsedField("forcewrite");
            }
		}
		private string _value;
		public string Value
		{
		    get 
		    { 
		        return _value;
		    }
            set
            {
                _value = value;
			    AddUsedField("value");
            }
		}
		private int? _value_width = null;
		/// <summary>
		/// The name passed to AddUsedField keeps the underscore: "value_width".
		/// </summary>
		public int? Value_width
		{
		    get 
		    { 
		        return _value_width;
		    }
            set
            {
                _value_width = value;
			    AddUsedField("value_width");
            }
		}

        #endregion


        public override string ToString()
        {
            // Only the id is included, so id 42 gives "DaoGcDviChar: id=42, " with the comma and
            // space at the end.
            return "DaoGcDviChar: " + "id=" + _id.ToString() + ", ";
        }

    }
}
