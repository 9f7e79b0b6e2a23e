/*
 * Represents one row of the statmon table as a typed object. The static constructor fills
 * Property2FieldMap with one entry per property, pairing the property name with a column name.
 * Each property reads through Field<T> and writes through SetField<T> using that same column
 * string, so the map and the property list must be kept in step when a column is added or renamed.
 * Only id is typed as a non-nullable value; every other column is a nullable value type, a string
 * or a byte array, so it can hold null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess.MxEntities
{
	#region statmon Business Object
	/// <summary>
	/// Declares no instance fields of its own. Every column value sits behind the Field and
	/// SetField calls inherited from BOBase&lt;MxStatmon&gt;, and the two public static strings
	/// name the table and hold "*" in place of a column list.
	/// </summary>
	public class MxStatmon : BOBase<MxStatmon>
	{
		public static string TableName = "statmon";
		public static string FieldNames = "*";

		/// <summary>
		/// Runs once, before the first MxStatmon is created or a static member of this class is
		/// referenced. The keys must be unique: the collection initializer calls Add, and a
		/// repeated key throws ArgumentException during type initialization, which makes the class
		/// unusable.
		/// </summary>
		static MxStatmon()
		{
			Property2FieldMap = new Dictionary<string, string>
			{
				
				{"Id","id"},
				{"StatusOption","status_option"},
				{"Streamapp","streamapp"},
				{"Streamref","streamref"},
				{"Sourcekey","sourcekey"},
				{"Sourceattribute","sourceattribute"},
				{"Name","name"},
				{"CurrentValue","current_value"},
				{"CurrentTime","current_time"},
				{"CurrentStatus","current_status"},
				{"ScanOption","scan_option"},
				{"Action","action"},
				{"MaxValues","max_values"},
				{"Binvalues","binvalues"},
				{"Bintimes","bintimes"},
				{"Binstatus","binstatus"},
				{"Counter","counter"},
				{"NumValues","num_values"},
				{"Mean","mean"},
				{"Stdev","stdev"},
				{"Rangehi","rangehi"},
				{"Rangelo","rangelo"},
				{"Polltimer","polltimer"},
				{"Report","report"},
				{"Paramoffset","paramoffset"},
				
			};
		}

		#region Column Properties
		/// <summary>
		/// The only column read as plain Int32 rather than Int32?, so callers get an int with no
		/// HasValue check. Keep the generic argument here in line with that type.
		/// </summary>
		public Int32 Id
		{ 
			get {return Field<Int32>("id");}
			set { SetField<Int32>("id", value);} 
		}
		public Int32? StatusOption
		{ 
			get {return Field<Nullable<Int32>>("status_option");}
			set { SetField<Nullable<Int32>>("status_option", value);} 
		}
		public Int32? Streamapp
		{ 
			get {return Field<Nullable<Int32>>("streamapp");}
			set { SetField<Nullable<Int32>>("streamapp", value);} 
		}
		public Int32? Streamref
		{ 
			get {return Field<Nullable<Int32>>("streamref");}
			set { SetField<Nullable<Int32>>("streamref", value);} 
		}
		public String Sourcekey
		{ 
			get {return Field<String>("sourcekey");}
			set { SetField<String>("sourcekey", value);} 
		}
		public Int32? Sourceattribute
		{ 
			get {return Field<Nullable<Int32>>("sourceattribute");}
			set { SetField<Nullable<Int32>>("sourceattribute", value);} 
		}
		public String Name
		{ 
			get {return Field<String>("name");}
			set { SetField<String>("name", value);} 
		}
		public Double? CurrentValue
		{ 
			get {return Field<Nullable<Double>>("current_value");}
			set { SetField<Nullable<Double>>("current_value", value);} 
		}
		public DateTime? CurrentTime
		{ 
			get {return Field<Nullable<DateTime>>("current_time");}
			set { SetField<Nullable<DateTime>>("current_time", value);} 
		}
		public Int32? CurrentStatus
		{ 
			get {return Field<Nullable<Int32>>("current_status");}
			set { SetField<Nullable<Int32>>("current_status", value);} 
		}
		public Int32? ScanOption
		{ 
			get {return Field<Nullable<Int32>>("scan_option");}
			set { SetField<Nullable<Int32>>("scan_option", value);} 
		}
		public Int32? Action
		{ 
			get {return Field<Nullable<Int32>>("action");}
			set { SetField<Nullable<Int32>>("action", value);} 
		}
		public Int32? MaxValues
		{ 
			get {return Field<Nullable<Int32>>("max_values");}
			set { SetField<Nullable<Int32>>("max_values", value);} 
		}
		/// <summary>
		/// The three bin* columns are passed through as raw byte arrays. No parsing or length check
		/// happens in this class, so callers get whatever array Field returns and must interpret it
		/// themselves.
		/// </summary>
		public Byte[] Binvalues
		{ 
			get {return Field<Byte[]>("binvalues");}
			set { SetField<Byte[]>("binvalues", value);} 
		}
		public Byte[] Bintimes
		{ 
			get {return Field<Byte[]>("bintimes");}
			set { SetField<Byte[]>("bintimes", value);} 
		}
		public Byte[] Binstatus
		{ 
			get {return Field<Byte[]>("binstatus");}
			set { SetField<Byte[]>("binstatus", value);} 
		}
		public Int32? Counter
		{ 
			get {return Field<Nullable<Int32>>("counter");}
			set { SetField<Nullable<Int32>>("counter", value);} 
		}
		public Int32? NumValues
		{ 
			get {return Field<Nullable<Int32>>("num_values");}
			set { SetField<Nullable<Int32>>("num_values", value);} 
		}
		public Double? Mean
		{ 
			get {return Field<Nullable<Double>>("mean");}
			set { SetField<Nullable<Double>>("mean", value);} 
		}
		public Double? Stdev
		{ 
			get {return Field<Nullable<Double>>("stdev");}
			set { SetField<Nullable<Double>>("stdev", value);} 
		}
		public Double? Rangehi
		{ 
			get {return Field<Nullable<Double>>("rangehi");}
			set { SetField<Nullable<Double>>("rangehi", value);} 
		}
		public Double? Rangelo
		{ 
			get {return Field<Nullable<Double>>("rangelo");}
			set { SetField<Nullable<Double>>("rangelo", value);} 
		}
		public Int32? Polltimer
		{ 
			get {return Field<Nullable<Int32>>("polltimer");}
			set { SetField<Nullable<Int32>>("polltimer", value);} 
		}
		public String Report
		{ 
			get {return Field<String>("report");}
			set { SetField<String>("report", value);} 
		}
		/// <summary>
		/// The last mapped column. A new property belongs here together with a matching entry at
		/// the end of the map above.
		/// </summary>
		public Int32? Paramoffset
		{ 
			get {return Field<Nullable<Int32>>("paramoffset");}
			set { SetField<Nullable<Int32>>("paramoffset", value);} 
		}

		#endregion
	}
	#endregion
}
