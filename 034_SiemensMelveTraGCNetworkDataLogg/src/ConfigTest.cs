/*
 * Reads rows from five tables of a MaxumDB, turns each row into a typed configuration element and
 * serializes all of them into one GZip-compressed byte array. CollectCfgData narrows each table to
 * the columns its element class lists in GetFields, builds one element per row and adds it to a
 * BinCfgData in table order. DumpCfg writes a header and the element count, then calls each
 * element's WriteBinary. That method first writes the element's type code through the base class,
 * then the element's own header and fields. BinaryHelper supplies the zero-terminated string
 * writer and the code-to-text lookups used while building elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;
using System.Data;
using System.Data.Linq;
using System.IO;

namespace Siemens.MelveTra.GC.Network.DataLogger {
    class ConfigTest {
       /// <summary>
       /// Tables are read in a fixed order (detector, pressure, temperature, valve, event), and
       /// elements are dumped in the order they were added, so this order is the order of records
       /// in the output.
       /// </summary>
       internal void CollectCfgData( MaxumDB mdb ) {

			BinCfgData binCfg = new BinCfgData();
			Table detTable = ( (Table)mdb.Tables.app_detector ).Select( EDetector.GetFields() );
			foreach ( DataRow detRow in detTable.Rows ) {
				binCfg.Add( new EDetector( detRow ) );
			}

			Table pressTable = ( (Table)mdb.Tables.app_pressctl ).Select( EPressure.GetFields() );
			foreach ( DataRow pressRow in pressTable.Rows ) {
				binCfg.Add( new EPressure( pressRow ) );
			}

			Table tempTable = ( (Table)mdb.Tables.app_tempctl ).Select( ETemperature.GetFields() );
			foreach ( DataRow tempRow in tempTable.Rows ) {
				binCfg.Add( new ETemperature( tempRow ) );
			}

			Table valveTable = ( (Table)mdb.Tables.appdo ).Select( EValve.GetFields() );
			foreach ( DataRow valveRow in valveTable.Rows ) {
				binCfg.Add( new EValve( valveRow ) );
			}

			Table eventTable = ( (Table)mdb.Tables.program ).Select( EEvent.GetFields() );
			foreach ( DataRow eventRow in eventTable.Rows ) {
				binCfg.Add( new EEvent( eventRow ) );
			}

			binCfg.DumpCfg();
        }
    }

	/// <summary>
	/// Collects elements in insertion order and serializes them behind a "[CConfig]" header with
	/// version 1.
	/// </summary>
	class BinCfgData {
		private String ObjectName = "[CConfig]";
		private UInt32 ObjectVersion = 1;
		private List<BinCfgElement> elements = new List<BinCfgElement>();

		/// <summary>
		/// Written as a 4-byte Int32 ahead of the records, so it must equal the number of
		/// WriteBinary calls that follow.
		/// </summary>
		int Size {
			get {
				return elements.Count;
			}
		}

		public void Add( BinCfgElement element ) {
			elements.Add( element );
		}

		/// <summary>
		/// Layout: zero-terminated name, UInt32 version, Int32 count, then each element's record
		/// back to back. A record has no length prefix, so a reader must parse each record fully to
		/// find where the next one starts.
		/// </summary>
		public byte[] DumpCfg() {
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter( ms );

			// Write the object header
			BinaryHelper.WriteString( bw, ObjectName );
			bw.Write( ObjectVersion );

			bw.Write( Size );
			foreach ( BinCfgElement e in elements ) {
				e.WriteBinary( bw );
			}

			// The bytes in the MemoryStream's underlying buffer are compressed into the array that
			// is returned.
			return CommonUtilities.GZipHelper.GZipCompress( ms.GetBuffer() );
		}
	}

	/// <summary>
	/// Every record begins with an Int32 type code taken from GetConfigType; a plain element
	/// reports -1, and each subclass overrides it with its own constant.
	/// </summary>
	class BinCfgElement {

		protected virtual int GetConfigType() {
			return -1;
		}

		int ConfigType {
			get {
				return GetConfigType();
			}
		}

		/// <summary>
		/// Subclasses call this first, so the type code always precedes the subclass header.
		/// </summary>
		public virtual void WriteBinary( BinaryWriter bw ) {
			bw.Write( ConfigType );
		}
	}

	class EValve : BinCfgElement {
		String ObjectName = "[CConfigValve]";
		UInt32 ObjectVersion = 1;

		public string Name;
		public String HardwareID;

		protected override int GetConfigType() {
			return 1;
		}

		public EValve( DataRow row ) {
			Name = SqlDataConversion.GetStringFromDbField( "name", row, string.Empty );
			HardwareID = SqlDataConversion.GetStringFromDbField( "ezid", row, string.Empty );
		}

		/// <summary>
		/// The row given to the constructor comes from a Select on this list, and every column the
		/// constructor reads appears in it; add a column here when adding a read.
		/// </summary>
		public static string[] GetFields() {
			return new String[] {
					"application_id",
					"id",
					"name",
					"ezid"
				};
		}

		/// <summary>
		/// The order of writes is the record layout. Example with a single-byte default encoding,
		/// Name "V1" and HardwareID "7": type 1 (4 bytes) + "[CConfigValve]" (14 + 1) + version (4)
		/// + "V1" (2 + 1) + "7" (1 + 1) = 28 bytes.
		/// </summary>
		public override void WriteBinary( BinaryWriter bw ) {
			base.WriteBinary( bw );

			// Write the object header
			BinaryHelper.WriteString( bw, ObjectName );
			bw.Write( ObjectVersion );

			BinaryHelper.WriteString( bw, Name );
			BinaryHelper.WriteString( bw, HardwareID );
		}

	}

	class EEvent : BinCfgElement {
		String ObjectName = "[CConfigEvent]";
		UInt32 ObjectVersion = 1;

		public String Name;
		public String HardwareID;

		protected override int GetConfigType() {
			return 3;
		}

		public EEvent( DataRow row ) {
			Name = SqlDataConversion.GetStringFromDbField( "name", row, string.Empty );
			// For events the HardwareID is taken from the "id" column, not "ezid".
			HardwareID = SqlDataConversion.GetStringFromDbField( "id", row, string.Empty );
		}

		public static string[] GetFields() {
			return new String[] {
					"appcontext",
					"name",
					"id",
					"instance"
				};
		}

		public override void WriteBinary( BinaryWriter bw ) {
			base.WriteBinary( bw );

			// Write the object header
			BinaryHelper.WriteString( bw, ObjectName );
			bw.Write( ObjectVersion );

			BinaryHelper.WriteString( bw, Name );
			BinaryHelper.WriteString( bw, HardwareID );
		}
	}


	class EDetector : BinCfgElement {
		String ObjectName = "[CConfigDetector]";
		UInt32 ObjectVersion = 1;

		public String Model;	// Model
		public String HardwareID;
		public double MinRate;
		public double MaxRate;
		public String Name;			// Name
		public int EzChromID;	// ID
		public string YUnits;
		public double YMult;
		public String Type;

		protected override int GetConfigType() {
			return 4;
		}

		public EDetector( DataRow row ) {
			// Model comes from the "name" column, while Name comes from "ezname".
			Model = SqlDataConversion.GetStringFromDbField( "name", row, string.Empty );
			HardwareID = SqlDataConversion.GetStringFromDbField( "id", row, string.Empty );
			MinRate = SqlDataConversion.GetDoubleFromDbField( "minsamp", row, 0 );
			MaxRate = SqlDataConversion.GetDoubleFromDbField( "maxsamp", row, 0 );
			Name = SqlDataConversion.GetStringFromDbField( "ezname", row, string.Empty );
			EzChromID = SqlDataConversion.GetInt32FromDbField( "ezid", row, 0 );
			YUnits = SqlDataConversion.GetStringFromDbField( "yunits", row, string.Empty );
			// The fallback is 1, not 0, unlike the other numeric fields.
			YMult = SqlDataConversion.GetDoubleFromDbField( "ymult", row, 1 );
			// The fallback of -1 has no case in ConvertDetTypeToText, so a missing value becomes
			// "Unknown".
			int detType = SqlDataConversion.GetInt32FromDbField( "dettype", row, -1 );
			Type = BinaryHelper.ConvertDetTypeToText( detType );
		}

		public static string[] GetFields() {
			return new String[] {
					"application_id",
					"name",
					"id",
					"minsamp", 
					"maxsamp", 
					"ezname",
					"ezid",
					"yunits",
					"ymult",
					"dettype"
				};

		}

		/// <summary>
		/// Doubles take 8 bytes and EzChromID 4, so only the strings make this record's length
		/// vary.
		/// </summary>
		public override void WriteBinary( BinaryWriter bw ) {
			base.WriteBinary( bw );

			// Write the object header
			BinaryHelper.WriteString( bw, ObjectName );
			bw.Write( ObjectVersion );

			BinaryHelper.WriteString( bw, Model );
			BinaryHelper.WriteString( bw, HardwareID );
			bw.Write( MinRate );
			bw.Write( MaxRate );
			BinaryHelper.WriteString( bw, Name );
			bw.Write( EzChromID );
			BinaryHelper.WriteString( bw, YUnits );
			bw.Write( YMult );
			BinaryHelper.WriteString( bw, Type );
		}
	}


	class ETemperature : BinCfgElement {
		String ObjectName = "[CConfigTemperature]";
		UInt32 ObjectVersion = 1;

		public String Name;			// Name
		public String Model;	// Model
		public String HardwareID;
		public double MinTemp;
		public double MaxTemp;
		public bool Ramp;
		public bool Start;
		public int EzChromID;	// ID

		protected override int GetConfigType() {
			return 5;
		}

		public ETemperature( DataRow row ) {
			Name = SqlDataConversion.GetStringFromDbField( "name", row, string.Empty );
			// The fallback 0 matches no case in ConvertTempTypeToText and yields "Unknown".
			int tempType = SqlDataConversion.GetInt32FromDbField( "temptype", row, 0 );
			Model = BinaryHelper.ConvertTempTypeToText( tempType );
			HardwareID = SqlDataConversion.GetStringFromDbField( "id", row, string.Empty );
			MinTemp = SqlDataConversion.GetDoubleFromDbField( "devicemin", row, 0 );
			MaxTemp = SqlDataConversion.GetDoubleFromDbField( "devicemax", row, 0 );
			Ramp = SqlDataConversion.GetBooleanFromDbField( "rampable", row, false );
			Start = SqlDataConversion.GetBooleanFromDbField( "equilibrate", row, false );
			EzChromID = SqlDataConversion.GetInt32FromDbField( "ezid", row, 0 );
		}

		public static string[] GetFields() {
			return new String[] {
					"application_id",
					"name",
					"temptype",
					"id",
					"devicemin",
					"devicemax",
					"rampable",
					"equilibrate",
					"ezid"
				};
		}

		public override void WriteBinary( BinaryWriter bw ) {
			base.WriteBinary( bw );

			// Write the object header
			BinaryHelper.WriteString( bw, ObjectName );
			bw.Write( ObjectVersion );

			BinaryHelper.WriteString( bw, Name );
			BinaryHelper.WriteString( bw, Model );	// Model
			BinaryHelper.WriteString( bw, HardwareID );
			bw.Write( MinTemp );
			bw.Write( MaxTemp );
			// Convert.ToInt32 turns each bool into a 4-byte 1 or 0, not a 1-byte bool.
			bw.Write( Convert.ToInt32( Ramp ) );
			bw.Write( Convert.ToInt32( Start ) );
			bw.Write( EzChromID );	// ID
		}

	}

	class EPressure : BinCfgElement {
		String ObjectName = "[CConfigPressure]";
		UInt32 ObjectVersion = 1;

		public String Name;			// Name
		public String Model;	// Model
		public String HardwareID;
		public double MinPress;
		public double MaxPress;
		public bool Ramp;
		public bool Start;
		public int EzChromID;	// ID


		protected override int GetConfigType() {
			return 6;
		}

		public EPressure( DataRow row ) {
			Name = SqlDataConversion.GetStringFromDbField( "name", row, string.Empty );
			// The "epctype" code goes through the EPC lookup; its fallback 0 has no case there, so
			// it yields "Unknown".
			int tempType = SqlDataConversion.GetInt32FromDbField( "epctype", row, 0 );
			Model = BinaryHelper.ConvertEpcTypeToText( tempType );
			HardwareID = SqlDataConversion.GetStringFromDbField( "id", row, string.Empty );
			MinPress = SqlDataConversion.GetDoubleFromDbField( "devicemin", row, 0 );
			MaxPress = SqlDataConversion.GetDoubleFromDbField( "devicemax", row, 0 );
			Ramp = SqlDataConversion.GetBooleanFromDbField( "rampable", row, false );
			Start = SqlDataConversion.GetBooleanFromDbField( "equilibrate", row, false );
			EzChromID = SqlDataConversion.GetInt32FromDbField( "ezid", row, 0 );
		}

		public static string[] GetFields() {
			return new String[] {
					"application_id",
					"name",
					"epctype",
					"id",
					"devicemin",
					"devicemax",
					"rampable",
					"equilibrate",
					"ezid"
				};
		}

		public override void WriteBinary( BinaryWriter bw ) {
			base.WriteBinary( bw );

			// Write the object header
			BinaryHelper.WriteString( bw, ObjectName );
			bw.Write( ObjectVersion );

			BinaryHelper.WriteString( bw, Name );
			BinaryHelper.WriteString( bw, Model );	// Model
			BinaryHelper.WriteString( bw, HardwareID );
			bw.Write( MinPress );
			bw.Write( MaxPress );
			bw.Write( Convert.ToInt32( Ramp ) );
			bw.Write( Convert.ToInt32( Start ) );
			bw.Write( EzChromID );	// ID
		}

	}



	public class BinaryHelper {


		/// <summary>
		/// Encoding.Default makes the bytes depend on the process's default encoding, and no length
		/// is written, so the terminator alone marks the end. A null string makes GetBytes throw.
		/// </summary>
		public static void WriteString( BinaryWriter bw, String str ) {
			byte[] temp = Encoding.Default.GetBytes( str );
			bw.Write( temp );
			// The writer was built with its default UTF-8 encoding, so the char '\0' is written as
			// a single zero byte.
			bw.Write( '\0' );
		}


		/// <summary>
		/// Several codes map to the same text: 0, 6 and 65 all give "TCD", and 1 and 5 give "FID".
		/// Any code without a case, including the caller's fallback -1, returns "Unknown".
		/// </summary>
		public static string ConvertDetTypeToText( int number ) {
			string type = "Unknown";
			switch ( number ) {
				case 0:
					type = "TCD";
					break;
				case 1:
					type = "FID";
					break;
				case 255:
					type = "TCD/ITC";
					break;
				case 256:
					type = "FID/FPD";
					break;
				case 6: // m_PTTID_DETECTOR_TCD:
				case 65: //m_PTTID_DETECTOR_MMTCD:
					type = "TCD";
					break;
				case 5: // m_PTTID_DETECTOR_FID:
					type = "FID";
					break;
				case 9: // m_PTTID_DETECTOR_FILAMENT:
					type = "Filament";
					break;
				case 10: // m_PTTID_DETECTOR_FPD:
					type = "FPD";
					break;
				case 11: // m_PTTID_DETECTOR_UNIVERSAL:
					type = "Universal";
					break;
			}
			return type;
		}


		/// <summary>
		/// Codes 2 and 8 both give "Methanator". Any code without a case, such as 0, returns
		/// "Unknown".
		/// </summary>
		public static string ConvertTempTypeToText( int tempType ) {
			string type = "Unknown";
			switch ( tempType ) {
				case 1: //m_PTTID_TEMP_EQUILIBRATE:
					type = "Oven";
					break;
				case 2: //m_PTTID_TEMP_METHANATOR:
				case 8: //m_PTTID_TEMP_MICROMETHANATOR
					type = "Methanator";
					break;
				case 3: //m_PTTID_TEMP_FIDBLOCK:
					type = "FID Block";
					break;
				case 4: //m_PTTID_TEMP_EQUILIBRATE2:
					type = "Dual Oven";
					break;
				case 5://m_PTTID_TEMP_PTGCOVEN:
					type = "PTGC";
					break;
				case 6://m_PTTID_TEMP_SLIVOVEN
					type = "SLIV";
					break;
				case 7://TemperatureType.Generic:
					type = "Generic";
					break;
				case 9://SAMTimeProgOvenConfigType:
					type = "Airless Oven";
					break;
				case 10://m_PTTID_TEMP_MAXUMII_METH
					type = "Maxum II Methanator";
					break;
				case 11://m_PTTID_TEMP_MICROSAM
					type = "MicroSAM Oven";
					break;
				case 33://m_PTTID_TEMP_TIMEPROGOVEN:
					type = "Advance+";
					break;
				case 99://m_PTTID_TEMP_CUSTOM:
					type = "Custom";
					break;
				case 155://m_PTTID_TEMP_TC3
					type = "Advance+ TC3";
					break;
				case 156://m_PTTID_TEMP_TC4)
					type = "Advance+ TC4";
					break;
			}
			return type;
		}

		/// <summary>
		/// Only codes 1 and 2 have a name; every other code, including the caller's fallback 0,
		/// returns "Unknown".
		/// </summary>
		public static string ConvertEpcTypeToText( int epcType ) {
			string type = "Unknown";
			switch ( epcType ) {
				case 1: //FEPC:
					type = "EPC";
					break;
				case 2://FEPC_SAM:
					type = "MicroSAM EPC";
					break;
			}
			return type;
		}
	}
}
