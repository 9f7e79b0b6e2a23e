/*
 * Holds one host record in memory. Each setter stores its value in a backing field and then
 * reports a lowercase field name to AddUsedField, so the base class is told which fields were
 * assigned. Getters only return the backing fields and record nothing. ToString reports only the
 * host id.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using System.Text;
using System.Data.Common;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	internal class DaoGcHost : DaoGcBase {

		/// <summary>
		/// Host_id is non-nullable, so before assignment it reads as 0, the same as an explicit 0.
		/// Only the AddUsedField call separates the two cases.
		/// </summary>
		private int _host_id;
        /// <summary>
        /// default(int?) is null, so every nullable field starts unset and its getter returns null
        /// until assigned.
        /// </summary>
        private System.Nullable<int> _loop = default(System.Nullable<int>);
        private System.Nullable<int> _unit = default(System.Nullable<int>);
        private System.Nullable<int> _status = default(System.Nullable<int>);
        private System.Nullable<int> _adhref = default(System.Nullable<int>);
        private System.Nullable<int> _type = default(System.Nullable<int>);
        private System.Nullable<bool> _host_def = default(System.Nullable<bool>);
        private System.Nullable<bool> _print_def = default(System.Nullable<bool>);
        private System.Nullable<double> _scale_factor = default(System.Nullable<double>);
        private System.Nullable<int> _anlzref = default(System.Nullable<int>);
        private System.Nullable<DateTime> _lastused = default(System.Nullable<DateTime>);
		/// <summary>
		/// The string fields start as null.
		/// </summary>
		private string _host_name;
		private string _address;


		public int Host_id
		{
			get
			{
                return _host_id;
			}
			set
			{
				_host_id = value;
				// The recorded name is the lowercase column form, not the property's casing. A
				// setter called with null still records the field.
				base.AddUsedField("host_id");
			}
		}

		public string Host_name
		{
			get
			{
                return _host_name;
			}
			set
			{
				_host_name = value;
				base.AddUsedField("host_name");
			}
		}

		public int? Loop
		{
			get
			{
                return _loop;
			}
			set
			{
				_loop = value;
				base.AddUsedField("loop");
			}
		}

		public int? Unit
		{
			get
			{
                return _unit;
			}
			set
			{
				_unit = value;
				base.AddUsedField("unit");
			}
		}

		public int? Status
		{
			get
			{
                return _status;
			}
			set
			{
				_status = value;
				base.AddUsedField("status");
			}
		}

		public string Address
		{
			get
			{
                return _address;
			}
			set
			{
				_address = value;
				base.AddUsedField("address");
			}
		}

		public int? Adhref
		{
			get
			{
                return _adhref;
			}
			set
			{
				_adhref = value;
				base.AddUsedField("adhref");
			}
		}

		public int? Type
		{
			get
			{
                return _type;
			}
			set
			{
				_type = value;
				base.AddUsedField("type");
			}
		}

		/// <summary>
		/// Nullable bool keeps three states: true, false, and null for not set.
		/// </summary>
		public bool? Host_def
		{
			get
			{
                return _host_def;
			}
			set
			{
				_host_def = value;
				base.AddUsedField("host_def");
			}
		}

		public bool? Print_def
		{
			get
			{
                return _print_def;
			}
			set
			{
				_print_def = value;
				base.AddUsedField("print_def");
			}
		}

		public double? Scale_factor
		{
			get
			{
                return _scale_factor;
			}
			set
			{
				_scale_factor = value;
				base.AddUsedField("scale_factor");
			}
		}

		public int? Anlzref
		{
			get
			{
                return _anlzref;
			}
			set
			{
				_anlzref = value;
				base.AddUsedField("anlzref");
			}
		}

		/// <summary>
		/// Lastused starts null like the other nullable fields. Assigning null still records
		/// "lastused".
		/// </summary>
		public DateTime? Lastused
		{
			get
			{
                return _lastused;
			}
			set
			{
				_lastused = value;
				base.AddUsedField("lastused");
			}
		}

		/// <summary>
		/// Only host_id is printed, and the trailing separator is kept. For example, Host_id = 7
		/// gives "DaoGcHost: host_id=7, ".
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("DaoGcHost: ");
			sb.Append("host_id=" + _host_id.ToString() + ", ");

			return sb.ToString();
		}
	}
}
