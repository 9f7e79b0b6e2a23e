/*
 * Builds a selection key for gc_program rows through write-only properties. Each setter hands its
 * own name and the assigned value to the inherited AddProperty, so the class keeps no state of its
 * own, and only the columns a caller assigns ever reach that call.
 */
using System;
using System.Data.SqlClient;
using M=Siemens.MelveTra.GC;
using Siemens.MelveTra.GC.DataAccess.Maxum;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
	/// <summary>Lightweight class used for dealing with gc_program primary keys.</summary>
	/// <state>Proposal</state>
	internal class DaoGcProgramPrimaryKey:SelectionKeyBase {
		/// <summary>
		/// Each setter passes its name as a literal string. If a property is renamed, that string
		/// keeps the old name unless it is edited too.
		/// </summary>
		public int Appcontext {set{AddProperty("Appcontext", value);}}
		public int Id {set{AddProperty("Id", value);}}
		public int Instance {set{AddProperty("Instance", value);}}
		public string Streamcontext {set{AddProperty("Streamcontext", value);}}
		/// <summary>
		/// Nullable types let a caller assign null explicitly. AddProperty is still called, with a
		/// null value.
		/// </summary>
		public int? Runstream {set{AddProperty("Runstream", value);}}
		public string Name {set{AddProperty("Name", value);}}
		public string Iargs {set{AddProperty("Iargs", value);}}
		public string Rargs {set{AddProperty("Rargs", value);}}
		public int? Max_exec_time {set{AddProperty("Max_exec_time", value);}}
		public bool? Enable {set{AddProperty("Enable", value);}}
		public int? Status {set{AddProperty("Status", value);}}
		public int? Pgmfunction {set{AddProperty("Pgmfunction", value);}}
		public int? Dbfunction {set{AddProperty("Dbfunction", value);}}
		public byte[] Pcode {set{AddProperty("Pcode", value);}}
		public byte[] Scode {set{AddProperty("Scode", value);}}
		public int? Overrun_option {set{AddProperty("Overrun_option", value);}}
		public int? Debug_option {set{AddProperty("Debug_option", value);}}
		public int? Runmethod {set{AddProperty("Runmethod", value);}}
		/// <summary>
		/// Assigning a property twice calls AddProperty twice. What happens to the earlier value
		/// depends on the base class.
		/// </summary>
		public DateTime? Timestamp {set{AddProperty("Timestamp", value);}}
	}
}
