/*
 * Holds one row of GC method data as typed fields, with one property per column. Each setter
 * stores the value and then passes the lowercase column name to AddUsedField from DaoGcBase, so
 * the base class is told which columns were assigned. Getters only read the field, and a column
 * whose setter is never called is not passed on, even if its field holds a value. ToString traces
 * only the two integer identifiers.
 */
using System;
using System.Linq;
using System.Text;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// This file is generated, don't change it manualy.
	/// </summary>
	internal class DaoGcMethod : DaoGcBase 
	{
		#region Consts

		#endregion

		#region Data Members

		/// <summary>
		/// The two non-nullable int identifiers start at 0, so an unassigned id reads the same as a
		/// stored 0; only the AddUsedField calls tell them apart.
		/// </summary>
		private int _application_id;
		private int _method_id;
		/// <summary>
		/// Nullable columns start as null. Assigning null through a setter still calls
		/// AddUsedField, so an explicit null is passed on like any other value.
		/// </summary>
		private Nullable<int> _method_type = null;
		private Nullable<double> _cycle_length = null;
		private Nullable<double> _injection_lag = null;
		/// <summary>
		/// Method_name has no initializer and, being a string, starts as null.
		/// </summary>
		private string _method_name;
		private Nullable<bool> _flagged_for_download = null;
		private Nullable<bool> _amount_area = null;
		private Nullable<bool> _acq_all_chan = null;
		private Nullable<bool> _auto_update = null;
		private Nullable<int> _curr_cal = null;
		private Nullable<int> _run_type = null;
		private Nullable<bool> _enable = null;
		private Nullable<DateTime> _last_download = null;
		private Nullable<DateTime> _last_accept_cal = null;
		private Nullable<double> _cycle_length_timeout = null;
		
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public DaoGcMethod() : base()
        {
        }
		#endregion

		#region Properties
		public int Application_id
		{
			get { return _application_id; }
			// The field is assigned before the column name is passed on. The string must match the
			// column name the base class works with, since nothing here checks it.
			set { _application_id = value; AddUsedField("application_id"); }
		}
		public int Method_id
		{
			get { return _method_id; }
			set { _method_id = value; AddUsedField("method_id"); }
		}
		public Nullable<int> Method_type
		{
			get { return _method_type; }
			set { _method_type = value;  AddUsedField("method_type"); }
		}
		public Nullable<double> Cycle_length
		{
			get { return _cycle_length; }
			set { _cycle_length = value;  AddUsedField("cycle_length"); }
		}
		public Nullable<double> Injection_lag
		{
			get { return _injection_lag; }
			set { _injection_lag = value;  AddUsedField("injection_lag"); }
		}
		public string Method_name
		{
			get { return _method_name; }
			set { _method_name = value; AddUsedField("method_name"); }
		}
		public Nullable<bool> Flagged_for_download
		{
			get { return _flagged_for_download; }
			set { _flagged_for_download = value;  AddUsedField("flagged_for_download"); }
		}
		public Nullable<bool> Amount_area
		{
			get { return _amount_area; }
			set { _amount_area = value;  AddUsedField("amount_area"); }
		}
		public Nullable<bool> Acq_all_chan
		{
			get { return _acq_all_chan; }
			set { _acq_all_chan = value;  AddUsedField("acq_all_chan"); }
		}
		public Nullable<bool> Auto_update
		{
			get { return _auto_update; }
			set { _auto_update = value;  AddUsedField("auto_update"); }
		}
		public Nullable<int> Curr_cal
		{
			get { return _curr_cal; }
			set { _curr_cal = value;  AddUsedField("curr_cal"); }
		}
		public Nullable<int> Run_type
		{
			get { return _run_type; }
			set { _run_type = value;  AddUsedField("run_type"); }
		}
		public Nullable<bool> Enable
		{
			get { return _enable; }
			set { _enable = value;  AddUsedField("enable"); }
		}
		public Nullable<DateTime> Last_download
		{
			get { return _last_download; }
			set { _last_download = value;  AddUsedField("last_download"); }
		}
		public Nullable<DateTime> Last_accept_cal
		{
			get { return _last_accept_cal; }
			set { _last_accept_cal = value;  AddUsedField("last_accept_cal"); }
		}
		public Nullable<double> Cycle_length_timeout
		{
			get { return _cycle_length_timeout; }
			set { _cycle_length_timeout = value;  AddUsedField("cycle_length_timeout"); }
		}
		#endregion

		#region Methods
		#region Public Methods

		#region Relational Methods
		#endregion


		#endregion
		#region Protected Methods

		#region Relational Methods
		#endregion


		#endregion
		#region Private Methods

		/// <summary>
        /// Override to string so each dao has good trace of its fields
        /// </summary>
        public override string ToString()
        {
			// Only the identifiers are appended: application_id 3 and method_id 7 give
			// "DaoGcMethod: application_id=3, method_id=7, " with its trailing comma and space,
			// and every other column is left out.
			StringBuilder sb = new StringBuilder();
			sb.Append("DaoGcMethod: ");
			sb.Append("application_id=" + _application_id + ", ");
			sb.Append("method_id=" + _method_id + ", ");
			return sb.ToString();
        }


		#region Relational Methods
		#endregion


		#endregion
		#endregion
		#region Events

		#endregion
	}
}
