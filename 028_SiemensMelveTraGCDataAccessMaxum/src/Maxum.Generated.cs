/*
 * Four classes map rows of the sys_ai, sys_ao, sys_di and sys_do tables to typed properties, each
 * of which reads or writes one named column through the base class's Field and SetField. Each
 * class's static constructor fills Property2FieldMap, which pairs property names with those same
 * column names. Each class also links a hardware row to application-level records through the
 * shared HrdwrId string. AssignToApp creates and persists a new application record, Buddies finds
 * every application record carrying the same HrdwrId, and UsedByApps turns those into a list of
 * parent names. At the end, HardwareTypeMap pairs HardwareType values with integer codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
	// Generated from SYS_AI
	public class MxSysAnalogInput: BOHardwareBase<MxSysAnalogInput>
	{
		/// <summary>
		/// The table name and the column list are public static strings, so each of the four
		/// classes carries its own pair.
		/// </summary>
		public static String TableName = "sys_ai";
		public static String FieldNames = "*";
	
		/// <summary>
		/// HrdwrId overrides a base member, and it is the key that Buddies and AssignToApp use to
		/// tie this hardware row to application records.
		/// </summary>
		public override String HrdwrId
		{
			get { return Field<String>("hrdwr_id"); }
			set { SetField("hrdwr_id", value); }
		}
		public Int32? Adhref
		{
			get { return Field<Int32?>("adhref"); }
			set { SetField("adhref", value); }
		}
		public Int32? Status
		{
			get { return Field<Int32?>("status"); }
			set { SetField("status", value); }
		}
		public Boolean? Exclusive
		{
			get { return Field<Boolean?>("exclusive"); }
			set { SetField("exclusive", value); }
		}
		public Int32? Type
		{
			get { return Field<Int32?>("type"); }
			set { SetField("type", value); }
		}
		public Int32? Chanformat
		{
			get { return Field<Int32?>("chanformat"); }
			set { SetField("chanformat", value); }
		}
		/// <summary>
		/// The getter returns a DateTime? where a DateTimeUnit is declared, and the setter casts
		/// back to DateTime?, so conversions between the two types must exist. The column itself
		/// still holds a nullable DateTime.
		/// </summary>
		public DateTimeUnit Timestamp
		{
			get { return Field<DateTime?>("timestamp"); }
			set { SetField("timestamp", (DateTime?)value); }
		}
		/// <summary>
		/// Like Timestamp, these DoubleUnit properties convert to and from the Double? stored in
		/// the column. That keeps the unit type on the analog input only, while the output class
		/// exposes the same column names as plain Double?.
		/// </summary>
		public DoubleUnit FracfsValue
		{
			get { return Field<Double?>("fracfs_value"); }
			set { SetField("fracfs_value", (Double?)value); }
		}
		public Int32? Rawvalue
		{
			get { return Field<Int32?>("rawvalue"); }
			set { SetField("rawvalue", value); }
		}
		public Int32? Datatype
		{
			get { return Field<Int32?>("datatype"); }
			set { SetField("datatype", value); }
		}
		public Boolean? Scanenable
		{
			get { return Field<Boolean?>("scanenable"); }
			set { SetField("scanenable", value); }
		}
		public Int32? Scanrate
		{
			get { return Field<Int32?>("scanrate"); }
			set { SetField("scanrate", value); }
		}
		public Boolean? UseFailsafe
		{
			get { return Field<Boolean?>("use_failsafe"); }
			set { SetField("use_failsafe", value); }
		}
		public DoubleUnit FailsafeValue
		{
			get { return Field<Double?>("failsafe_value"); }
			set { SetField("failsafe_value", (Double?)value); }
		}
		public DoubleUnit Devicemin
		{
			get { return Field<Double?>("devicemin"); }
			set { SetField("devicemin", (Double?)value); }
		}
		public DoubleUnit Devicemax
		{
			get { return Field<Double?>("devicemax"); }
			set { SetField("devicemax", (Double?)value); }
		}

		/// <summary>
		/// Creates the application-level input for this hardware, fills in its id, application and
		/// hardware id, and persists it before returning it.
		/// </summary>
		public MxAppAnalogInput AssignToApp(MxApplication app)
		{
			var bo = Create<MxAppAnalogInput>();
			// The new Id is one above the largest existing Id, with 0 passed as Max's second
			// argument. For example, existing ids 3 and 7 give 8. The id is derived from a full
			// read of All, so it depends on every earlier record already being visible there.
			bo.Id = All<MxAppAnalogInput>().Max(bo1 => bo1.Id, 0) + 1;
			bo.ApplicationId = app.Id;
			// Copying HrdwrId is what later lets Buddies and UsedByApps find this record again.
			bo.HrdwrId = HrdwrId; 
			bo.Persist();
			return bo;
		}
		
		/// <summary>
		/// Every application record whose HrdwrId equals this row's HrdwrId is returned, across all
		/// applications. The string == comparison is ordinal and case-sensitive, and two null ids
		/// also count as equal.
		/// </summary>
		public MxAppAnalogInput[] Buddies()
		{
		    return All<MxAppAnalogInput>().Where(bo=>bo.HrdwrId == HrdwrId).ToArray();
		}
		
		public String UsedByApps
		{
		    // Names are joined with a comma and no space, for example "A,B". When there are no
		    // buddies the result is an empty string. Each buddy costs one Parent() call.
		    get { return String.Join(",", Buddies().Select(b => b.Parent().Name)); }
		}

		static MxSysAnalogInput() {
			// Keys must match the property names and values must match the column strings used by
			// the accessors above. A column added to one place but not the other leaves the two
			// out of step.
			Property2FieldMap = new Dictionary<string, string>
			{
				{ "HrdwrId", "hrdwr_id"},{ "Adhref", "adhref"},{ "Status", "status"},{ "Exclusive", "exclusive"},{ "Type", "type"},{ "Chanformat", "chanformat"},{ "Timestamp", "timestamp"},{ "FracfsValue", "fracfs_value"},{ "Rawvalue", "rawvalue"},{ "Datatype", "datatype"},{ "Scanenable", "scanenable"},{ "Scanrate", "scanrate"},{ "UseFailsafe", "use_failsafe"},{ "FailsafeValue", "failsafe_value"},{ "Devicemin", "devicemin"},{ "Devicemax", "devicemax"}
			};
		}
	}

	// Generated from SYS_AO
	public class MxSysAnalogOutput: BOHardwareBase<MxSysAnalogOutput>
	{
		public static String TableName = "sys_ao";
		public static String FieldNames = "*";
	
		public override String HrdwrId
		{
			get { return Field<String>("hrdwr_id"); }
			set { SetField("hrdwr_id", value); }
		}
		public Int32? Adhref
		{
			get { return Field<Int32?>("adhref"); }
			set { SetField("adhref", value); }
		}
		public Int32? Status
		{
			get { return Field<Int32?>("status"); }
			set { SetField("status", value); }
		}
		public Boolean? Exclusive
		{
			get { return Field<Boolean?>("exclusive"); }
			set { SetField("exclusive", value); }
		}
		public Int32? Type
		{
			get { return Field<Int32?>("type"); }
			set { SetField("type", value); }
		}
		public Int32? Chanformat
		{
			get { return Field<Int32?>("chanformat"); }
			set { SetField("chanformat", value); }
		}
		/// <summary>
		/// Unlike the analog input class, Timestamp and the double columns here are plain nullable
		/// types with no unit wrappers.
		/// </summary>
		public DateTime? Timestamp
		{
			get { return Field<DateTime?>("timestamp"); }
			set { SetField("timestamp", value); }
		}
		public Double? FracfsValue
		{
			get { return Field<Double?>("fracfs_value"); }
			set { SetField("fracfs_value", value); }
		}
		public Int32? Rawvalue
		{
			get { return Field<Int32?>("rawvalue"); }
			set { SetField("rawvalue", value); }
		}
		public Boolean? Rampable
		{
			get { return Field<Boolean?>("rampable"); }
			set { SetField("rampable", value); }
		}
		public Int32? Datatype
		{
			get { return Field<Int32?>("datatype"); }
			set { SetField("datatype", value); }
		}
		public Boolean? UseFailsafe
		{
			get { return Field<Boolean?>("use_failsafe"); }
			set { SetField("use_failsafe", value); }
		}
		public Double? FailsafeValue
		{
			get { return Field<Double?>("failsafe_value"); }
			set { SetField("failsafe_value", value); }
		}
		public Double? Devicemin
		{
			get { return Field<Double?>("devicemin"); }
			set { SetField("devicemin", value); }
		}
		public Double? Devicemax
		{
			get { return Field<Double?>("devicemax"); }
			set { SetField("devicemax", value); }
		}


		/// <summary>
		/// Follows the same create, number, link and persist sequence as the input version, but
		/// works on MxAppAnalogOutput records and their own id range.
		/// </summary>
		public MxAppAnalogOutput AssignToApp(MxApplication app)
		{
			var bo = Create<MxAppAnalogOutput>();
			bo.Id = All<MxAppAnalogOutput>().Max(bo1 => bo1.Id, 0) + 1;
			bo.ApplicationId = app.Id;
			bo.HrdwrId = HrdwrId; 
			bo.Persist();
			return bo;
		}

		public MxAppAnalogOutput[] Buddies()
		{
		    return All<MxAppAnalogOutput>().Where(bo=>bo.HrdwrId == HrdwrId).ToArray();
		}

		public String UsedByApps
		{
		    // Uses the same comma join over Parent().Name as the other classes, giving an empty
		    // string when no output record shares this HrdwrId.
		    get { return String.Join(",", Buddies().Select(b => b.Parent().Name)); }
		}
		
		static MxSysAnalogOutput() {
			Property2FieldMap = new Dictionary<string, string>
			{
				{ "HrdwrId", "hrdwr_id"},{ "Adhref", "adhref"},{ "Status", "status"},{ "Exclusive", "exclusive"},{ "Type", "type"},{ "Chanformat", "chanformat"},{ "Timestamp", "timestamp"},{ "FracfsValue", "fracfs_value"},{ "Rawvalue", "rawvalue"},{ "Rampable", "rampable"},{ "Datatype", "datatype"},{ "UseFailsafe", "use_failsafe"},{ "FailsafeValue", "failsafe_value"},{ "Devicemin", "devicemin"},{ "Devicemax", "devicemax"}
			};
		}
	}

	// Generated from SYS_DI
	public class MxSysDigitalInput: BOHardwareBase<MxSysDigitalInput>
	{
		public static String TableName = "sys_di";
		public static String FieldNames = "*";
	
		/// <summary>
		/// The digital classes use the same HrdwrId key as the analog ones, but Buddies searches a
		/// separate application record type for each table.
		/// </summary>
		public override String HrdwrId
		{
			get { return Field<String>("hrdwr_id"); }
			set { SetField("hrdwr_id", value); }
		}
		public Int32? Adhref
		{
			get { return Field<Int32?>("adhref"); }
			set { SetField("adhref", value); }
		}
		public Int32? Status
		{
			get { return Field<Int32?>("status"); }
			set { SetField("status", value); }
		}
		public Boolean? Exclusive
		{
			get { return Field<Boolean?>("exclusive"); }
			set { SetField("exclusive", value); }
		}
		public Int32? Type
		{
			get { return Field<Int32?>("type"); }
			set { SetField("type", value); }
		}
		public Int32? Chanformat
		{
			get { return Field<Int32?>("chanformat"); }
			set { SetField("chanformat", value); }
		}
		public DateTime? Timestamp
		{
			get { return Field<DateTime?>("timestamp"); }
			set { SetField("timestamp", value); }
		}
		/// <summary>
		/// In the digital tables, Value and FailsafeValue are Boolean? rather than doubles, so an
		/// unset column reads as null instead of false.
		/// </summary>
		public Boolean? Value
		{
			get { return Field<Boolean?>("value"); }
			set { SetField("value", value); }
		}
		public Boolean? Scanenable
		{
			get { return Field<Boolean?>("scanenable"); }
			set { SetField("scanenable", value); }
		}
		public Int32? Scanrate
		{
			get { return Field<Int32?>("scanrate"); }
			set { SetField("scanrate", value); }
		}
		public Boolean? FailsafeValue
		{
			get { return Field<Boolean?>("failsafe_value"); }
			set { SetField("failsafe_value", value); }
		}
		public Boolean? UseFailsafe
		{
			get { return Field<Boolean?>("use_failsafe"); }
			set { SetField("use_failsafe", value); }
		}


		/// <summary>
		/// Ids are taken from the MxAppDigitalInput records only, so digital and analog application
		/// records can hold equal Id numbers.
		/// </summary>
		public MxAppDigitalInput AssignToApp(MxApplication app)
		{
			var bo = Create<MxAppDigitalInput>();
			bo.Id = All<MxAppDigitalInput>().Max(bo1 => bo1.Id, 0) + 1;
			bo.ApplicationId = app.Id;
			bo.HrdwrId = HrdwrId; 
			bo.Persist();
			return bo;
		}

		public MxAppDigitalInput[] Buddies()
		{
		    return All<MxAppDigitalInput>().Where(bo=>bo.HrdwrId == HrdwrId).ToArray();
		}
		
		public String UsedByApps
		{
		    get { return String.Join(",", Buddies().Select(b => b.Parent().Name)); }
		}

		static MxSysDigitalInput() {
			// Lists twelve properties, one per accessor in this class. HrdwrId is included even
			// though it overrides a base member.
			Property2FieldMap = new Dictionary<string, string>
			{
				{ "HrdwrId", "hrdwr_id"},{ "Adhref", "adhref"},{ "Status", "status"},{ "Exclusive", "exclusive"},{ "Type", "type"},{ "Chanformat", "chanformat"},{ "Timestamp", "timestamp"},{ "Value", "value"},{ "Scanenable", "scanenable"},{ "Scanrate", "scanrate"},{ "FailsafeValue", "failsafe_value"},{ "UseFailsafe", "use_failsafe"}
			};
		}
	}

	// Generated from SYS_DO
	public class MxSysDigitalOutput: BOHardwareBase<MxSysDigitalOutput>
	{
		public static String TableName = "sys_do";
		public static String FieldNames = "*";
	
		public override String HrdwrId
		{
			get { return Field<String>("hrdwr_id"); }
			set { SetField("hrdwr_id", value); }
		}
		public Int32? Adhref
		{
			get { return Field<Int32?>("adhref"); }
			set { SetField("adhref", value); }
		}
		public Int32? Status
		{
			get { return Field<Int32?>("status"); }
			set { SetField("status", value); }
		}
		public Boolean? Exclusive
		{
			get { return Field<Boolean?>("exclusive"); }
			set { SetField("exclusive", value); }
		}
		public Int32? Type
		{
			get { return Field<Int32?>("type"); }
			set { SetField("type", value); }
		}
		public Int32? Chanformat
		{
			get { return Field<Int32?>("chanformat"); }
			set { SetField("chanformat", value); }
		}
		public DateTime? Timestamp
		{
			get { return Field<DateTime?>("timestamp"); }
			set { SetField("timestamp", value); }
		}
		public Boolean? Value
		{
			get { return Field<Boolean?>("value"); }
			set { SetField("value", value); }
		}
		/// <summary>
		/// PulseDuration, PulsePolarityNeg and Dotimerref appear only in the digital output table.
		/// All three are stored as Int32?, and that includes the polarity column.
		/// </summary>
		public Int32? PulseDuration
		{
			get { return Field<Int32?>("pulse_duration"); }
			set { SetField("pulse_duration", value); }
		}
		public Int32? PulsePolarityNeg
		{
			get { return Field<Int32?>("pulse_polarity_neg"); }
			set { SetField("pulse_polarity_neg", value); }
		}
		public Int32? Dotimerref
		{
			get { return Field<Int32?>("dotimerref"); }
			set { SetField("dotimerref", value); }
		}
		public Boolean? UseFailsafe
		{
			get { return Field<Boolean?>("use_failsafe"); }
			set { SetField("use_failsafe", value); }
		}
		public Boolean? FailsafeValue
		{
			get { return Field<Boolean?>("failsafe_value"); }
			set { SetField("failsafe_value", value); }
		}
		public Int32? Scanrate
		{
			get { return Field<Int32?>("scanrate"); }
			set { SetField("scanrate", value); }
		}
		/// <summary>
		/// Performs the same id computation and persist as the other three AssignToApp methods, but
		/// targets MxAppDigitalOutput.
		/// </summary>
		public MxAppDigitalOutput AssignToApp(MxApplication app)
		{
			var bo = Create<MxAppDigitalOutput>();
			bo.Id = All<MxAppDigitalOutput>().Max(bo1 => bo1.Id, 0) + 1;
			bo.ApplicationId = app.Id;
			bo.HrdwrId = HrdwrId; 
			bo.Persist();
			return bo;
		}

		public MxAppDigitalOutput[] Buddies()
		{
		    return All<MxAppDigitalOutput>().Where(bo=>bo.HrdwrId == HrdwrId).ToArray();
		}

		public String UsedByApps
		{
		    get { return String.Join(",", Buddies().Select(b => b.Parent().Name)); }
		}
		
		static MxSysDigitalOutput() {
			Property2FieldMap = new Dictionary<string, string>
			{
				{ "HrdwrId", "hrdwr_id"},{ "Adhref", "adhref"},{ "Status", "status"},{ "Exclusive", "exclusive"},{ "Type", "type"},{ "Chanformat", "chanformat"},{ "Timestamp", "timestamp"},{ "Value", "value"},{ "PulseDuration", "pulse_duration"},{ "PulsePolarityNeg", "pulse_polarity_neg"},{ "Dotimerref", "dotimerref"},{ "UseFailsafe", "use_failsafe"},{ "FailsafeValue", "failsafe_value"},{ "Scanrate", "scanrate"}
			};
		}
	}



	/// <summary>
	/// Unknown is the first member and so has the value zero. It is used as the default of the map
	/// below and has no code of its own.
	/// </summary>
	public enum HardwareType
	{
		Unknown,

		PressureController,
		Detector,
		TemperatureController
	}

	/// <summary>
	/// Pairs each hardware kind with the nullable integer code it is stored as. The map's type
	/// arguments let a code of null be held.
	/// </summary>
	public class HardwareTypeMap : EnumMap<HardwareType, Int32?>
	{
		public HardwareTypeMap()
		{
			// Unknown is the fallback enum value the map is given. It is not a key in Map.
			DefaultEnum = HardwareType.Unknown;
			// Each kind has its own code: PressureController is 8, Detector is 7 and
			// TemperatureController is 6. A new kind needs both an enum member and an entry here.
			Map = new Dictionary<HardwareType, Int32?>
			{
				{HardwareType.PressureController, 8},
				{HardwareType.Detector, 7},
			    {HardwareType.TemperatureController, 6},
			};
		}

		/// <summary>
		/// A single shared instance is built once when the class is initialised, so callers can use
		/// X instead of constructing new maps.
		/// </summary>
		public static HardwareTypeMap X = new HardwareTypeMap();
	}
}
