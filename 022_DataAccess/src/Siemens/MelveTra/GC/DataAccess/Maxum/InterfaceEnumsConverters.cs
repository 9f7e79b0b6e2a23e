/*
 * Translates between business-layer enumeration values and the raw nullable integers, doubles,
 * booleans and short strings that the data layer stores, with one static method per direction for
 * each enum. Most readers switch on the raw value and map each listed code to a member. They leave
 * null at the enum's zero value, produced by new T(), and send any unlisted code to an
 * Unknown-style member. Most writers do the reverse and return null for members they do not list.
 * The methods share no state and need no call order. A value survives a write-then-read round trip
 * only when both sides list it, and several pairs handle null, Unknown and fallbacks differently,
 * as each method notes.
 */
using System;
using System.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	/// <summary>
	/// Stateless holder of paired converters. Each pair must list the same code for the same
	/// member, or a value saved by one method will come back as a different member from its
	/// partner. When a member or code is added, both the reader and the writer of that pair need a
	/// new case.
	/// </summary>
	public static class InterfaceEnumsConverters
	{
		#region Converters to get Dao from Dto
		/// <summary>
		/// Maps an IoDataType to its stored code 1 to 10. Both Null and Unknown produce null, and
		/// so does any member without a case here. A value written as null reads back through
		/// ConvertNullableInt32ToIoDataType as the enum's zero value, so Unknown keeps its identity
		/// only if the zero value happens to be Unknown.
		/// </summary>
		public static int? ConvertIoDataTypeToNullableInt32(BusinessLogic.Interfaces.IoDataType value)
		{
			// Starts as null so that any member without a case falls through to a null result
			// instead of a stale code.
			int? retVal = null;

			switch (value)
			{
				// Null and Unknown both map to null below, so the stored value cannot tell these
				// two members apart.
				case BusinessLogic.Interfaces.IoDataType.Null:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.IoDataType.MiliAmpere0To20:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.IoDataType.MiliAmpere4To20:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.IoDataType.Volt0To10:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.IoDataType.Volt2To10:
					retVal = (int?)4;
					break;
				case BusinessLogic.Interfaces.IoDataType.NamurMiliAmpere4To20:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.IoDataType.NamurMiliAmpere4To20WithLowerFailsafe:
					retVal = (int?)6;
					break;
				case BusinessLogic.Interfaces.IoDataType.NamurMiliAmpere4To20WithUpperFailsafe:
					retVal = (int?)7;
					break;
				case BusinessLogic.Interfaces.IoDataType.NamurMiliAmpere4To20WithLowerUpperFailsafe:
					retVal = (int?)8;
					break;
				case BusinessLogic.Interfaces.IoDataType.MiliAmpere4To20NoClamping:
					retVal = (int?)9;
					break;
				case BusinessLogic.Interfaces.IoDataType.MiliAmpere0ToFullscaleNoClamping:
					retVal = (int?)10;
					break;
				case BusinessLogic.Interfaces.IoDataType.Unknown:
					retVal = null;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Inverse of ConvertIoDataTypeToNullableInt32 for codes 1 to 10. A null input returns the
		/// enum's zero value, and any other integer returns Unknown. For example, 11, 0 or -1 each
		/// return Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.IoDataType ConvertNullableInt32ToIoDataType(int? value)
		{
			// new on an enum type yields the member whose numeric value is 0. This is the result
			// for a null input, because the null case below does not assign.
			BusinessLogic.Interfaces.IoDataType retVal = new BusinessLogic.Interfaces.IoDataType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.IoDataType.MiliAmpere0To20;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.IoDataType.MiliAmpere4To20;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.IoDataType.Volt0To10;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.IoDataType.Volt2To10;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.IoDataType.NamurMiliAmpere4To20;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.IoDataType.NamurMiliAmpere4To20WithLowerFailsafe;
					break;
				case 7:
					retVal = BusinessLogic.Interfaces.IoDataType.NamurMiliAmpere4To20WithUpperFailsafe;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.IoDataType.NamurMiliAmpere4To20WithLowerUpperFailsafe;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.IoDataType.MiliAmpere4To20NoClamping;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.IoDataType.MiliAmpere0ToFullscaleNoClamping;
					break;
				// Null is matched on its own so that it keeps the zero value instead of falling
				// into the default and becoming Unknown.
				case null:
					break;
				// Catches every code the database may hold that this mapping does not know, so
				// unexpected data never throws.
				default:
					retVal = BusinessLogic.Interfaces.IoDataType.Unknown;
					break;
			}

			return retVal;
		}

		
		/// <summary>
		/// Maps an IoType to its stored code: 0 to 3 for the four listed kinds and 99 for Dummy.
		/// Any member without a case, such as Unknown, returns null. So an Unknown read from the
		/// database is written back as null rather than as its original code.
		/// </summary>
		public static int? ConvertIoTypeToNullableInt32(BusinessLogic.Interfaces.IoType ioType)
		{
			int? retVal = null;
			switch (ioType)
			{
				case BusinessLogic.Interfaces.IoType.LocalSne:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.IoType.LocalCan:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.IoType.AdhOptichrom:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.IoType.RemoteSneOrCan:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.IoType.Dummy:
					// Dummy uses the out-of-sequence code 99, and ConvertNullableInt32ToIoType
					// must keep matching it.
					retVal =(int?) 99;
					break; 
            }
            return retVal;
        }

		/// <summary>
		/// Inverse of ConvertIoTypeToNullableInt32. Codes 0, 1, 2, 3 and 99 return their members,
		/// and null keeps the zero value. Every other integer returns Unknown, including the gap
		/// between 4 and 98. For example, 5 returns Unknown, while 99 returns Dummy.
		/// </summary>
		public static BusinessLogic.Interfaces.IoType ConvertNullableInt32ToIoType(int? type)
		{
			// Default for null input: the IoType member with numeric value 0.
			BusinessLogic.Interfaces.IoType retVal = new BusinessLogic.Interfaces.IoType();

			switch (type)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.IoType.LocalSne;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.IoType.LocalCan;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.IoType.AdhOptichrom;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.IoType.RemoteSneOrCan;
					break;
				// Must stay equal to the Dummy code in ConvertIoTypeToNullableInt32 for the pair
				// to round-trip.
				case 99:
					retVal = BusinessLogic.Interfaces.IoType.Dummy;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.IoType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Reads a pulse polarity where 1 means PositivePulse and 0 means NegativePulse. This
		/// switch has no default case, so null and any other integer, such as 2 or -1, all return
		/// the enum's zero value rather than an Unknown member.
		/// </summary>
		public static BusinessLogic.Interfaces.IoPulsePolarity ConvertNullableInt32ToIoPulsePolarity(int? dataType)
		{
			// The only result for inputs other than 0 and 1, since no case handles them.
			BusinessLogic.Interfaces.IoPulsePolarity retVal = new BusinessLogic.Interfaces.IoPulsePolarity();

			switch (dataType)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.IoPulsePolarity.PositivePulse;
					break;
				case 0:
					retVal = BusinessLogic.Interfaces.IoPulsePolarity.NegativePulse;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Writes PositivePulse as 1 and NegativePulse as 0. Any other member returns null, and
		/// reading that null back gives the enum's zero value.
		/// </summary>
		public static int? ConvertIoPulsePolarityToNullableInt32(BusinessLogic.Interfaces.IoPulsePolarity dataType)
		{
			int? retVal = null;

			switch (dataType)
			{
				case BusinessLogic.Interfaces.IoPulsePolarity.PositivePulse:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.IoPulsePolarity.NegativePulse:
					retVal = (int?)0;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes an IO status code, where 0 is OK and the error states run from -1 down to -16.
		/// Null keeps the zero value. Any other integer, positive or below -16, returns Unknown.
		/// For example, -17 and 3 both return Unknown, while -8 returns LostCommunication.
		/// </summary>
		public static BusinessLogic.Interfaces.IoStatus ConvertNullableInt32ToIoStatus(int? status)
		{
			// Result for null input only, since every non-null value is assigned by a case or the
			// default.
			BusinessLogic.Interfaces.IoStatus retVal = new BusinessLogic.Interfaces.IoStatus();

			switch (status)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.IoStatus.OK;
					break;
				case -1:
					retVal = BusinessLogic.Interfaces.IoStatus.OverScale;
					break;
				case -2:
					retVal = BusinessLogic.Interfaces.IoStatus.NotInitialized;
					break;
				case -3:
					retVal = BusinessLogic.Interfaces.IoStatus.Calibrate;
					break;
				case -4:
					retVal = BusinessLogic.Interfaces.IoStatus.GenIoError;
					break;
				case -5:
					retVal = BusinessLogic.Interfaces.IoStatus.Open;
					break;
				case -6:
					retVal = BusinessLogic.Interfaces.IoStatus.ScanTurnedOff;
					break;
				case -7:
					retVal = BusinessLogic.Interfaces.IoStatus.NoHardwareId;
					break;
				case -8:
					retVal = BusinessLogic.Interfaces.IoStatus.LostCommunication;
					break;
				case -9:
					retVal = BusinessLogic.Interfaces.IoStatus.NoRemote;
					break;
				case -10:
					retVal = BusinessLogic.Interfaces.IoStatus.UnderScale;
					break;
				case -11:
					retVal = BusinessLogic.Interfaces.IoStatus.Invalid;
					break;
				case -12:
					retVal = BusinessLogic.Interfaces.IoStatus.Disabled;
					break;
				case -13:
					retVal = BusinessLogic.Interfaces.IoStatus.Disconnected;
					break;
				case -14:
					retVal = BusinessLogic.Interfaces.IoStatus.ConfiguredDetectorError;
					break;
				case -15:
					retVal = BusinessLogic.Interfaces.IoStatus.IoNotImplemented;
					break;
				case -16:
					retVal = BusinessLogic.Interfaces.IoStatus.RemotePollingInProgress;
					break;
				// Null is kept apart from the default so that a missing status is not reported as
				// Unknown.
				case null:
					break;
				// Every positive code and every code below -16 lands here.
				default:
					retVal = BusinessLogic.Interfaces.IoStatus.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Inverse of ConvertNullableInt32ToIoStatus over the codes 0 to -16. Unknown and any
		/// member without a case return null, so an unrecognised status read from storage is
		/// written back as null, not as its original code.
		/// </summary>
		public static int? ConvertIoStatusToNullableInt32(BusinessLogic.Interfaces.IoStatus ioStatus)
		{
			// Null start value means unlisted members, such as Unknown, produce null.
			int? retVal = null;

			switch (ioStatus)
			{
				case BusinessLogic.Interfaces.IoStatus.OK:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.IoStatus.OverScale:
					retVal = (int?)-1;
					break;
				case BusinessLogic.Interfaces.IoStatus.NotInitialized:
					retVal = (int?)-2;
					break;
				case BusinessLogic.Interfaces.IoStatus.Calibrate:
					retVal = (int?)-3;
					break;
				case BusinessLogic.Interfaces.IoStatus.GenIoError:
					retVal = (int?)-4;
					break;
				case BusinessLogic.Interfaces.IoStatus.Open:
					retVal = (int?)-5;
					break;
				case BusinessLogic.Interfaces.IoStatus.ScanTurnedOff:
					retVal = (int?)-6;
					break;
				case BusinessLogic.Interfaces.IoStatus.NoHardwareId:
					retVal = (int?)-7;
					break;
				case BusinessLogic.Interfaces.IoStatus.LostCommunication:
					retVal = (int?)-8;
					break;
				case BusinessLogic.Interfaces.IoStatus.NoRemote:
					retVal = (int?)-9;
					break;
				case BusinessLogic.Interfaces.IoStatus.UnderScale:
					retVal = (int?)-10;
					break;
				case BusinessLogic.Interfaces.IoStatus.Invalid:
					retVal = (int?)-11;
					break;
				case BusinessLogic.Interfaces.IoStatus.Disabled:
					retVal = (int?)-12;
					break;
				case BusinessLogic.Interfaces.IoStatus.Disconnected:
					retVal = (int?)-13;
					break;
				case BusinessLogic.Interfaces.IoStatus.ConfiguredDetectorError:
					retVal = (int?)-14;
					break;
				case BusinessLogic.Interfaces.IoStatus.IoNotImplemented:
					retVal = (int?)-15;
					break;
				case BusinessLogic.Interfaces.IoStatus.RemotePollingInProgress:
					retVal = (int?)-16;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes a controller status from the same number range as
		/// ConvertNullableInt32ToIoStatus: 0 for OK and -1 to -16 for the error states.
		/// ControllerStatus uses its own member names for some codes, such as OverScaleError for -1
		/// and CommunicationError for -8. Null keeps the zero value, and any other integer returns
		/// Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ControllerStatus ConvertNullableInt32ToControllerStatus(int? status)
		{
			// Default for a null status: the ControllerStatus member with numeric value 0.
			BusinessLogic.Interfaces.ControllerStatus retVal = new BusinessLogic.Interfaces.ControllerStatus();

			switch (status)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ControllerStatus.OK;
					break;
				case -1:
					retVal = BusinessLogic.Interfaces.ControllerStatus.OverScaleError;
					break;
				case -2:
					retVal = BusinessLogic.Interfaces.ControllerStatus.NotInitialized;
					break;
				case -3:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Calibrate;
					break;
				case -4:
					retVal = BusinessLogic.Interfaces.ControllerStatus.GeneralError;
					break;
				case -5:
					retVal = BusinessLogic.Interfaces.ControllerStatus.OpenError;
					break;
				case -6:
					retVal = BusinessLogic.Interfaces.ControllerStatus.NotScanning;
					break;
				case -7:
					retVal = BusinessLogic.Interfaces.ControllerStatus.NoHardwareId;
					break;
				case -8:
					retVal = BusinessLogic.Interfaces.ControllerStatus.CommunicationError;
					break;
				case -9:
					retVal = BusinessLogic.Interfaces.ControllerStatus.NoRemote;
					break;
				case -10:
					retVal = BusinessLogic.Interfaces.ControllerStatus.UnderScale;
					break;
				case -11:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Invalid;
					break;
				case -12:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Disabled;
					break;
				case -13:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Disconnected;
					break;
				case -14:
					retVal = BusinessLogic.Interfaces.ControllerStatus.ConfiguredDetectorError;
					break;
				case -15:
					retVal = BusinessLogic.Interfaces.ControllerStatus.IoNotImplemented;
					break;
				case -16:
					retVal = BusinessLogic.Interfaces.ControllerStatus.RemotePollingInProgress;
					break;
				// Separate null case so that a missing value is not turned into Unknown by the
				// default.
				case null:
					break;
				// Any code outside 0 to -16 ends here, for example 1 or -20.
				default:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes a ControllerStatus to 0 through -16 so that it matches
		/// ConvertNullableInt32ToControllerStatus. Members without a case, including Unknown,
		/// produce null.
		/// </summary>
		public static int? ConvertControllerStatusToNullableInt32(BusinessLogic.Interfaces.ControllerStatus status)
		{
			// Stays null for any member that no case below handles.
			int? retVal = null;

			switch (status)
			{
				case BusinessLogic.Interfaces.ControllerStatus.OK:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.OverScaleError:
					retVal = (int?)-1;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.NotInitialized:
					retVal = (int?)-2;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.Calibrate:
					retVal = (int?)-3;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.GeneralError:
					retVal = (int?)-4;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.OpenError:
					retVal = (int?)-5;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.NotScanning:
					retVal = (int?)-6;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.NoHardwareId:
					retVal = (int?)-7;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.CommunicationError:
					retVal = (int?)-8;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.NoRemote:
					retVal = (int?)-9;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.UnderScale:
					retVal = (int?)-10;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.Invalid:
					retVal = (int?)-11;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.Disabled:
					retVal = (int?)-12;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.Disconnected:
					retVal = (int?)-13;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.ConfiguredDetectorError:
					retVal = (int?)-14;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.IoNotImplemented:
					retVal = (int?)-15;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.RemotePollingInProgress:
					retVal = (int?)-16;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes a pressure unit code 0 to 3 into KPa, Bar, PSig or Kgcm2. Null keeps the zero
		/// value, and any other integer returns Unknown. For example, 4 returns Unknown, and 2
		/// returns PSig.
		/// </summary>
		public static BusinessLogic.Interfaces.UnitsTypePressure ConvertNullableInt32ToUnitsTypePressure(int? value)
		{
			// Zero value of UnitsTypePressure, kept only when the input is null.
			BusinessLogic.Interfaces.UnitsTypePressure retVal = new BusinessLogic.Interfaces.UnitsTypePressure();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.UnitsTypePressure.KPa;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.UnitsTypePressure.Bar;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.UnitsTypePressure.PSig;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.UnitsTypePressure.Kgcm2;
					break;
				// Null skips the default so that it is not reported as Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.UnitsTypePressure.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes the four pressure units as 0 to 3. Unknown and other unlisted members give null,
		/// which ConvertNullableInt32ToUnitsTypePressure reads back as the zero value, not as
		/// Unknown.
		/// </summary>
		public static int? ConvertUnitsTypePressureToNullableInt32(BusinessLogic.Interfaces.UnitsTypePressure value)
		{
			// Null for any unit member that no case below lists.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.UnitsTypePressure.KPa:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.UnitsTypePressure.Bar:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.UnitsTypePressure.PSig:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.UnitsTypePressure.Kgcm2:
					retVal = (int?)3;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Decodes 0 as Celsius and 1 as Fahrenheit. Null keeps the zero value, and any other
		/// integer, such as 2, returns Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.UnitsTypeTemperature ConvertNullableInt32ToUnitsTypeTemperature(int? value)
		{
			// Result for a null input: the member with numeric value 0.
			BusinessLogic.Interfaces.UnitsTypeTemperature retVal = new BusinessLogic.Interfaces.UnitsTypeTemperature();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.UnitsTypeTemperature.Celsius;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.UnitsTypeTemperature.Fahrenheit;
					break;
				// Null stays separate from the default so that an unset unit does not become
				// Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.UnitsTypeTemperature.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes Celsius as 0 and Fahrenheit as 1. Any other member, Unknown included, returns
		/// null.
		/// </summary>
		public static int? ConvertUnitsTypeTemperatureToNullableInt32(BusinessLogic.Interfaces.UnitsTypeTemperature value)
		{
			// Null start value covers every member without a case.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.UnitsTypeTemperature.Celsius:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.UnitsTypeTemperature.Fahrenheit:
					retVal = (int?)1;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Decodes a temperature controller type code. Codes 1 to 7 are contiguous, then 9, 10 and
		/// 11, then 99, 155 and 156. Code 8 is not listed, so it returns Unknown like any other
		/// unlisted integer. Null keeps the enum's zero value. For example, 8 and 12 return
		/// Unknown, while 155 returns AdvPlusTc3.
		/// </summary>
		public static BusinessLogic.Interfaces.TemperatureControllerType ConvertNullableInt32ToTemperatureControllerType(int? value)
		{
			// Zero value of TemperatureControllerType, returned only for a null input.
			BusinessLogic.Interfaces.TemperatureControllerType retVal = new BusinessLogic.Interfaces.TemperatureControllerType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.FidBlock;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.OptimizedFullIsothermal;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.MaxumMethanator;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.HalfIsothermal;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Ptgc;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Sliv;
					break;
				case 7:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Generic;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.AirlessOven;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Maxum2Methanator;
					break;
				case 11:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.MicroSAM;
					break;
				case 99:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Custom;
					break;
				case 155:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.AdvPlusTc3;
					break;
				case 156:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.AdvPlusTc4;
					break;
				// Null is handled apart from the default so that a missing type is not reported as
				// Unknown.
				case null:
					break;
				// Any code not matched above, including 8 and everything between 12 and 98.
				default:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes each listed controller type to the same code that
		/// ConvertNullableInt32ToTemperatureControllerType reads, including 99, 155 and 156.
		/// Unknown and any member without a case return null.
		/// </summary>
		public static int? ConvertTemperatureControllerTypeToNullableInt32(BusinessLogic.Interfaces.TemperatureControllerType value)
		{
			// Null start value, kept for members without a case.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.TemperatureControllerType.FidBlock:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.OptimizedFullIsothermal:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.MaxumMethanator:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.HalfIsothermal:
					retVal = (int?)4;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Ptgc:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Sliv:
					retVal = (int?)6;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Generic:
					retVal = (int?)7;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.AirlessOven:
					retVal = (int?)9;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Maxum2Methanator:
					retVal = (int?)10;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.MicroSAM:
					retVal = (int?)11;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Custom:
					retVal = (int?)99;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.AdvPlusTc3:
					retVal = (int?)155;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.AdvPlusTc4:
					retVal = (int?)156;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Decodes a bridge gain stored as a double. Only the exact values 1, 2, 4 and 8 match a
		/// member, because the integer constants in the cases are compared as doubles. Null keeps
		/// the enum's zero value, and any other number, such as 3 or 1.5, returns Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.BridgeGainValues ConvertNullableDoubleToBridgeGainValues(double? value)
		{
			// Zero value of BridgeGainValues, returned for a null input.
			BusinessLogic.Interfaces.BridgeGainValues retVal = new BusinessLogic.Interfaces.BridgeGainValues();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.BridgeGainValues.Value1;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.BridgeGainValues.Value2;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.BridgeGainValues.Value4;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.BridgeGainValues.Value8;
					break;
				// Null stays separate so that a missing gain is not reported as Unknown.
				case null:
					break;
				// Any value that is not exactly 1, 2, 4 or 8 falls here; for example, 4.0001 does
				// not match Value4.
				default:
					retVal = BusinessLogic.Interfaces.BridgeGainValues.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes the four gain members as the doubles 1, 2, 4 and 8. Unknown and any member
		/// without a case return null.
		/// </summary>
		public static double? ConvertBridgeGainValuesToNullableDouble(BusinessLogic.Interfaces.BridgeGainValues value)
		{
			// Null for members that no case below lists.
			double? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.BridgeGainValues.Value1:
					retVal = (double?)1;
					break;
				case BusinessLogic.Interfaces.BridgeGainValues.Value2:
					retVal = (double?)2;
					break;
				case BusinessLogic.Interfaces.BridgeGainValues.Value4:
					retVal = (double?)4;
					break;
				case BusinessLogic.Interfaces.BridgeGainValues.Value8:
					retVal = (double?)8;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Decodes a detector type code. The listed codes are 0, 1, 5, 6, 9, 10, 11, 65, 255 and
		/// 256, and every other integer returns Unknown. For example, 2 and 7 return Unknown, while
		/// 65 returns TCDMicroSam. Null keeps the enum's zero value.
		/// </summary>
		public static BusinessLogic.Interfaces.DetectorType ConvertNullableInt32ToDetectorType(int? value)
		{
			// Zero value of DetectorType, returned only for a null input.
			BusinessLogic.Interfaces.DetectorType retVal = new BusinessLogic.Interfaces.DetectorType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.DetectorType.TCD0;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.DetectorType.FID1;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.DetectorType.FID5;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.DetectorType.TCD6;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.DetectorType.FIL9;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.DetectorType.FPD;
					break;
				case 11:
					retVal = BusinessLogic.Interfaces.DetectorType.UnivOrFil;
					break;
                case 65:
					retVal = BusinessLogic.Interfaces.DetectorType.TCDMicroSam;
					break;
                case 255:
					retVal = BusinessLogic.Interfaces.DetectorType.ConfiguredTCD;
					break;
                case 256:
					retVal = BusinessLogic.Interfaces.DetectorType.ConfiguredFID;
					break;
				// Null skips the default so that an unset detector is not reported as Unknown.
				case null:
					break;
                default:
					retVal = BusinessLogic.Interfaces.DetectorType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes each listed detector type back to the same code that
		/// ConvertNullableInt32ToDetectorType reads, including 255 for ConfiguredTCD and 256 for
		/// ConfiguredFID. Unknown and any member without a case return null.
		/// </summary>
		public static int? ConvertDetectorTypeToNullableInt32(BusinessLogic.Interfaces.DetectorType detectorType)
		{
			// Stays null for any member without a case below.
			int? retVal = null;

			switch (detectorType)
			{
				case BusinessLogic.Interfaces.DetectorType.TCD0:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.DetectorType.FID1:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.DetectorType.FID5:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.DetectorType.TCD6:
					retVal = (int?)6;
					break;
				case BusinessLogic.Interfaces.DetectorType.FIL9:
					retVal = (int?)9;
					break;
				case BusinessLogic.Interfaces.DetectorType.FPD:
					retVal = (int?)10;
					break;
				case BusinessLogic.Interfaces.DetectorType.UnivOrFil:
					retVal = (int?)11;
					break;
                case BusinessLogic.Interfaces.DetectorType.TCDMicroSam:
					retVal = (int?)65;
					break;
                case BusinessLogic.Interfaces.DetectorType.ConfiguredTCD:
					retVal = (int?)255;
					break;
                case BusinessLogic.Interfaces.DetectorType.ConfiguredFID:
					retVal = (int?)256;
					break;
            }
            return retVal;
        }

		/// <summary>
		/// Decodes 1 as Maxum and 2 as MicroSAM. Null keeps the zero value, and any other integer,
		/// including 0, returns Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.PressureControllerType ConvertNullableInt32ToPressureControllerType(int? value)
		{
			// Result for a null input: the PressureControllerType member numbered 0.
			BusinessLogic.Interfaces.PressureControllerType retVal = new BusinessLogic.Interfaces.PressureControllerType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.PressureControllerType.Maxum;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.PressureControllerType.MicroSAM;
					break;
				// Null is kept apart so that a missing controller type is not reported as Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.PressureControllerType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes Maxum as 1 and MicroSAM as 2. Unknown and any other member return null.
		/// </summary>
		public static int? ConvertPressureControllerTypeToNullableInt32(BusinessLogic.Interfaces.PressureControllerType value)
		{
			// Null start value for members without a case.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.PressureControllerType.Maxum:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.PressureControllerType.MicroSAM:
					retVal = (int?)2;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Stores Run as true and Hold as false. Any other member of RunHoldType returns null, and
		/// ConvertNullableBooleanToRunHoldType turns that null into the enum's zero value.
		/// </summary>
		public static bool? ConvertRunHoldTypeToNullableBoolean(BusinessLogic.Interfaces.RunHoldType value)
		{
			// Null unless the value is exactly Run or Hold.
			bool? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.RunHoldType.Run:
					retVal = (bool?)true;
					break;
				case BusinessLogic.Interfaces.RunHoldType.Hold:
					retVal = (bool?)false;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Converts the nullable Boolean used in the database to a RunHoldType.
		/// </summary>
		/// <param name="value">value</param>
		/// <returns></returns>
		public static BusinessLogic.Interfaces.RunHoldType ConvertNullableBooleanToRunHoldType(bool? value)
		{
			// With no default case, a null input returns this zero value of RunHoldType.
			BusinessLogic.Interfaces.RunHoldType retVal = new BusinessLogic.Interfaces.RunHoldType();

			switch (value)
			{
				case false:
					retVal = BusinessLogic.Interfaces.RunHoldType.Hold;
					break;
				case true:
					retVal = BusinessLogic.Interfaces.RunHoldType.Run;
					break;
				// Null leaves the zero value in place. Because a bool? has only three states,
				// every input is covered by these cases.
				case null:
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Encodes the averaging rate as its number: Five as 5, Ten as 10 and Fifteen as 15.
		/// Unknown and any other member return null.
		/// </summary>
		public static int? ConvertAverageRateTypeToNullableInt(BusinessLogic.Interfaces.AverageRateType value)
		{
			// Null for any rate member that no case below lists.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.AverageRateType.Five:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.AverageRateType.Ten:
					retVal = (int?)10;
					break;
				case BusinessLogic.Interfaces.AverageRateType.Fifteen:
					retVal = (int?)15;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes 5, 10 and 15 into their rate members and every other value into Unknown. Unlike
		/// most readers here, null also returns Unknown, because the switch first replaces null
		/// with 0, which no case matches. For example, null and 20 both return Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.AverageRateType ConvertNullableIntToAverageRateType(int? value)
		{
			// Every path below assigns retVal, so this zero value is never returned.
			BusinessLogic.Interfaces.AverageRateType retVal = new BusinessLogic.Interfaces.AverageRateType();

            // Null coalesces to 0. Since no case lists 0, a missing rate goes through the default
            // to Unknown instead of keeping the zero value.
            switch (value ?? 0)
			{
				case 5:
					retVal = BusinessLogic.Interfaces.AverageRateType.Five;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.AverageRateType.Ten;
					break;
				case 15:
					retVal = BusinessLogic.Interfaces.AverageRateType.Fifteen;
					break;
				default:
					retVal = BusinessLogic.Interfaces.AverageRateType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Encodes NonCycleAveraging as 0, CycleCurrentStream as 1 and CycleSpecificStream as 2.
		/// Unknown and any other member return null.
		/// </summary>
		public static int? ConvertAverageOptionTypeToNullableInt(BusinessLogic.Interfaces.AverageOptionType value)
		{
			// Null start value for unlisted members.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.AverageOptionType.NonCycleAveraging:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.AverageOptionType.CycleCurrentStream:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.AverageOptionType.CycleSpecificStream:
					retVal = (int?)2;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes 0, 1 and 2 into the averaging options. This switch has no null case, so a null
		/// input does not match the constant 0 and falls to the default with every other unlisted
		/// value. For example, null and 3 both return Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.AverageOptionType ConvertNullableIntToAverageOptionType(int? value)
		{
			// Every path assigns retVal, so this zero value is never the result.
			BusinessLogic.Interfaces.AverageOptionType retVal = new BusinessLogic.Interfaces.AverageOptionType();

            switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.AverageOptionType.NonCycleAveraging;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.AverageOptionType.CycleCurrentStream;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.AverageOptionType.CycleSpecificStream;
					break;
				// Receives null as well as out-of-range integers, because no separate null case
				// exists in this switch.
				default:
					retVal = BusinessLogic.Interfaces.AverageOptionType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Encodes a baud rate member as its numeric rate, from 50 up to 115200. Unlike most
		/// writers here, it never returns null: any member without a case, such as an Unknown or
		/// NULL member if the enum has one, is written as 19200.
		/// </summary>
		public static int? ConvertBaudrateTypeToNullableInt(BusinessLogic.Interfaces.BaudrateType value)
		{
			// Always overwritten below, since the default assigns a value too.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.BaudrateType._50:
					retVal = (int?)50;
					break;
				case BusinessLogic.Interfaces.BaudrateType._75:
					retVal = (int?)75;
					break;
				case BusinessLogic.Interfaces.BaudrateType._110:
					retVal = (int?)110;
					break;
				case BusinessLogic.Interfaces.BaudrateType._134:
					retVal = (int?)134;
					break;
				case BusinessLogic.Interfaces.BaudrateType._150:
					retVal = (int?)150;
					break;
				case BusinessLogic.Interfaces.BaudrateType._200:
					retVal = (int?)200;
					break;
				case BusinessLogic.Interfaces.BaudrateType._300:
					retVal = (int?)300;
					break;
				case BusinessLogic.Interfaces.BaudrateType._600:
					retVal = (int?)600;
					break;
				case BusinessLogic.Interfaces.BaudrateType._1200:
					retVal = (int?)1200;
					break;
				case BusinessLogic.Interfaces.BaudrateType._1800:
					retVal = (int?)1800;
					break;
				case BusinessLogic.Interfaces.BaudrateType._2400:
					retVal = (int?)2400;
					break;
				case BusinessLogic.Interfaces.BaudrateType._4800:
					retVal = (int?)4800;
					break;
				case BusinessLogic.Interfaces.BaudrateType._9600:
					retVal = (int?)9600;
					break;
				case BusinessLogic.Interfaces.BaudrateType._19200:
					retVal = (int?)19200;
					break;
				case BusinessLogic.Interfaces.BaudrateType._38400:
					retVal = (int?)38400;
					break;
				case BusinessLogic.Interfaces.BaudrateType._57600:
					retVal = (int?)57600;
					break;
				case BusinessLogic.Interfaces.BaudrateType._115200:
					retVal = (int?)115200;
					break;
				// Fallback rate for every unlisted member, so the stored column always receives a
				// number.
				default:
					retVal = (int?)19200;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes a stored baud rate into its member. Null and any rate that is not listed fall
		/// back to _19200, so the result is never Unknown. For example, 14400 reads as _19200 and
		/// would be saved back as 19200 by ConvertBaudrateTypeToNullableInt.
		/// </summary>
		public static BusinessLogic.Interfaces.BaudrateType ConvertNullableIntToBaudrateType(int? value)
		{
			// Every path below assigns retVal, including the default, so this zero value is never
			// returned.
			BusinessLogic.Interfaces.BaudrateType retVal = new BusinessLogic.Interfaces.BaudrateType();

			switch (value)
			{
				case 50:
					retVal = BusinessLogic.Interfaces.BaudrateType._50;
					break;
				case 75:
					retVal = BusinessLogic.Interfaces.BaudrateType._75;
					break;
				case 110:
					retVal = BusinessLogic.Interfaces.BaudrateType._110;
					break;
				case 134:
					retVal = BusinessLogic.Interfaces.BaudrateType._134;
					break;
				case 150:
					retVal = BusinessLogic.Interfaces.BaudrateType._150;
					break;
				case 200:
					retVal = BusinessLogic.Interfaces.BaudrateType._200;
					break;
				case 300:
					retVal = BusinessLogic.Interfaces.BaudrateType._300;
					break;
				case 600:
					retVal = BusinessLogic.Interfaces.BaudrateType._600;
					break;
				case 1200:
					retVal = BusinessLogic.Interfaces.BaudrateType._1200;
					break;
				case 1800:
					retVal = BusinessLogic.Interfaces.BaudrateType._1800;
					break;
				case 2400:
					retVal = BusinessLogic.Interfaces.BaudrateType._2400;
					break;
				case 4800:
					retVal = BusinessLogic.Interfaces.BaudrateType._4800;
					break;
				case 9600:
					retVal = BusinessLogic.Interfaces.BaudrateType._9600;
					break;
				case 19200:
					retVal = BusinessLogic.Interfaces.BaudrateType._19200;
					break;
				case 38400:
					retVal = BusinessLogic.Interfaces.BaudrateType._38400;
					break;
				case 57600:
					retVal = BusinessLogic.Interfaces.BaudrateType._57600;
					break;
				case 115200:
					retVal = BusinessLogic.Interfaces.BaudrateType._115200;
					break;
				// Catches null as well as unlisted rates, because this switch has no null case.
				default:
					retVal = BusinessLogic.Interfaces.BaudrateType._19200;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes a result storage type as 0 to 7. NULL maps to null, while Undefined has its own
		/// code 7 and is not null. Unknown and any other member without a case also return null, so
		/// an unrecognised code read from storage is written back as null.
		/// </summary>
		public static int? ConvertGcResultStorageTypeToNullableInt(BusinessLogic.Interfaces.ResultStorageType value)
		{
			// Null for NULL and for any member that no case lists.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ResultStorageType.NULL:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.EzchromPeakOrGroup:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.CalculatedFromADbFunction:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.CalculatedFromAFormula:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.CalculatedFromAMaxBasicProgram:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.AnalogInputAverage:
					retVal = (int?)4;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.FromTheExternalResultTable:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.SlaveApplicationResultFromAMergeOperation:
					retVal =(int?)6;
					break;
				// Undefined is stored as the real code 7, so
				// ConvertNullableIntToGcResultStorageType gives it back as Undefined and not as
				// the zero value.
				case BusinessLogic.Interfaces.ResultStorageType.Undefined:
					retVal =(int?)7;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes stored codes 0 to 7 into ResultStorageType members. Null keeps the enum's zero
		/// value, and any other integer, such as 8 or -1, returns Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ResultStorageType ConvertNullableIntToGcResultStorageType(int? value)
		{
			// Zero value of ResultStorageType, returned only for a null input.
			BusinessLogic.Interfaces.ResultStorageType retVal = new BusinessLogic.Interfaces.ResultStorageType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ResultStorageType.EzchromPeakOrGroup;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.ResultStorageType.CalculatedFromADbFunction;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ResultStorageType.CalculatedFromAFormula;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.ResultStorageType.CalculatedFromAMaxBasicProgram;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.ResultStorageType.AnalogInputAverage;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.ResultStorageType.FromTheExternalResultTable;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.ResultStorageType.SlaveApplicationResultFromAMergeOperation;
					break;
                case 7:
					retVal = BusinessLogic.Interfaces.ResultStorageType.Undefined;
					break;
				// Null stays separate so that a missing type is not reported as Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ResultStorageType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Encodes the result source as 0 for Adh, 1 for RemoteMaxum and 2 for LocalMaxum. NULL,
		/// Unknown and any other member return null.
		/// </summary>
		public static int? ConvertResultTypeToNullableInt(BusinessLogic.Interfaces.ResultType value)
		{
			// Null start value, also the result for NULL and for members without a case.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ResultType.NULL:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.ResultType.Adh:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.ResultType.RemoteMaxum:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.ResultType.LocalMaxum:
					retVal = (int?)2;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes 0, 1 and 2 into the result source members. Null keeps the zero value, and any
		/// other integer, such as 3, returns Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ResultType ConvertNullableIntToResultType(int? value)
		{
			// Result for a null input: the ResultType member numbered 0.
			BusinessLogic.Interfaces.ResultType retVal = new BusinessLogic.Interfaces.ResultType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ResultType.Adh;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.ResultType.RemoteMaxum;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ResultType.LocalMaxum;
					break;
				// Null is handled apart from the default so that it is not reported as Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ResultType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Encodes a comparison state: UnknownStatus as 0, Pass as 1, Fail as 2 and InProgress as
		/// 8. NULL and any member without a case return null.
		/// </summary>
		public static int? ConvertCompareStateToNullableInt(BusinessLogic.Interfaces.CompareState value)
		{
			// Null for NULL and for any member that no case lists.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.CompareState.NULL:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.CompareState.UnknownStatus:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.CompareState.Pass:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.CompareState.Fail:
					retVal = (int?)2;
					break;
				// InProgress uses 8, not 3, and ConvertNullableIntToCompareState must match this
				// code.
				case BusinessLogic.Interfaces.CompareState.InProgress:
					retVal = (int?)8;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes 0, 1, 2 and 8 into comparison states. Unlike most readers here, an unlisted code
		/// such as 3 or 5 returns the NULL member, which ConvertCompareStateToNullableInt then
		/// writes as null. A null input keeps the enum's zero value.
		/// </summary>
		public static BusinessLogic.Interfaces.CompareState ConvertNullableIntToCompareState(int? value)
		{
			// Zero value of CompareState, returned only when the input is null.
			BusinessLogic.Interfaces.CompareState retVal = new BusinessLogic.Interfaces.CompareState();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.CompareState.UnknownStatus;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.CompareState.Pass;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.CompareState.Fail;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.CompareState.InProgress;
					break;
				case null:
					break;
				// Unlisted codes become NULL here rather than an Unknown member, so they are
				// stored as null on the next write.
				default:
					retVal = BusinessLogic.Interfaces.CompareState.NULL;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes a result status where 0 is Ok, -1 is NotInitialized and -2 is Error. Null keeps
		/// the zero value, and any other integer, such as 1 or -3, returns Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ResultStatusType ConvertNullableIntToResultStatusType(int? value)
		{
			// Zero value of ResultStatusType, kept only for a null input.
			BusinessLogic.Interfaces.ResultStatusType retVal = new BusinessLogic.Interfaces.ResultStatusType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ResultStatusType.Ok;
					break;
				case -1:
					retVal = BusinessLogic.Interfaces.ResultStatusType.NotInitialized;
					break;
				case -2:
					retVal = BusinessLogic.Interfaces.ResultStatusType.Error;
					break;
				// Null skips the default so that a missing status does not become Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ResultStatusType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Encodes Ok, NotInitialized and Error as 0, -1 and -2. NULL, Unknown and any other member
		/// return null.
		/// </summary>
		public static int? ConvertResultStatusTypeToNullableInt(BusinessLogic.Interfaces.ResultStatusType value)
		{
			// Null for NULL and for members without a case.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ResultStatusType.NULL:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.ResultStatusType.Ok:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.ResultStatusType.NotInitialized:
					retVal = (int?)-1;
					break;
				case BusinessLogic.Interfaces.ResultStatusType.Error:
					retVal = (int?)-2;
					break;
			}

			return retVal;
		}

        /// <summary>
        /// Encodes a host protocol type as 1 to 9, in the same order that
        /// ConvertNullableIntToHostType reads them. NULL, Unknown and any other member return null.
        /// </summary>
        public static int? ConvertHostTypeToNullableInt(BusinessLogic.Interfaces.HostType value)
		{
			// Null start value for NULL and unlisted members.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.HostType.NULL:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.HostType.HCI_C01:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.HostType.HCI_C04:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.HostType.HCI_H:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.HostType.HCI_A:
					retVal = (int?)4;
					break;
				case BusinessLogic.Interfaces.HostType.HCI_ResultsOnly:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.HostType.ModbusFreeform:
					retVal = (int?)6;
					break;
				case BusinessLogic.Interfaces.HostType.HCI_A_CycleLengthAsLastResult:
					retVal = (int?)7;
					break;
				case BusinessLogic.Interfaces.HostType.Modbus:
					retVal = (int?)8;
					break;
				case BusinessLogic.Interfaces.HostType.ExternalResults:
					retVal = (int?)9;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes host type codes 1 to 9. Code 0 is not listed and returns Unknown, as does any
		/// integer above 9 or below 0. Null keeps the enum's zero value.
		/// </summary>
		public static BusinessLogic.Interfaces.HostType ConvertNullableIntToHostType(int? value)
		{
			// Zero value of HostType, returned for a null input.
			BusinessLogic.Interfaces.HostType retVal = new BusinessLogic.Interfaces.HostType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.HostType.HCI_C01;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.HostType.HCI_C04;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.HostType.HCI_H;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.HostType.HCI_A;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.HostType.HCI_ResultsOnly;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.HostType.ModbusFreeform;
					break;
				case 7:
					retVal = BusinessLogic.Interfaces.HostType.HCI_A_CycleLengthAsLastResult;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.HostType.Modbus;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.HostType.ExternalResults;
					break;
				// Null stays out of the default so that an unset host type is not reported as
				// Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.HostType.Unknown;
					break;
			}

			return retVal;
		}


		/// <summary>
		/// Encodes a program status: Fail as -1, ReadyToRun as -2, Running as 0, Cancel as 1 and
		/// Success as 2. NULL and any other member return null. Integer literals convert implicitly
		/// to int? here, so no cast is needed.
		/// </summary>
		public static int? ProgramStatusTypeMapToDao(BusinessLogic.Interfaces.ProgramStatusType value)
		{
			// Null for NULL and for any member without a case.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ProgramStatusType.NULL:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.ProgramStatusType.Fail:
					retVal =-1;
					break;
				case BusinessLogic.Interfaces.ProgramStatusType.ReadyToRun:
					retVal =-2;
					break;
				case BusinessLogic.Interfaces.ProgramStatusType.Running:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.ProgramStatusType.Cancel:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.ProgramStatusType.Success:
					retVal = 2;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Inverse of ProgramStatusTypeMapToDao for the codes -2 to 2. Null keeps the enum's zero
		/// value, and any other integer, such as 3 or -3, returns Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ProgramStatusType ProgramStatusTypeMapToDto(int? value)
		{
			// Zero value of ProgramStatusType, returned only for a null input.
			BusinessLogic.Interfaces.ProgramStatusType retVal = new BusinessLogic.Interfaces.ProgramStatusType();

			switch (value)
			{
				case -1:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.Fail;
					break;
				case -2:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.ReadyToRun;
					break;
				case 0:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.Running;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.Cancel;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.Success;
					break;
				// Null is matched on its own so that it keeps the zero value instead of becoming
				// Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes a program database function to its stored code. The listed codes are 1 to 9,
		/// then 12 to 18, then 32 for TransmitResults. NULL and any member without a case return
		/// null.
		/// </summary>
		public static int? ProgramDbFunctionTypeMapToDao(BusinessLogic.Interfaces.ProgramDbFunctionType value)
		{
			// Null start value for NULL and unlisted members.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ProgramDbFunctionType.NULL:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.Normalize:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.EnableDI:
					retVal = 2;
					break;
                case BusinessLogic.Interfaces.ProgramDbFunctionType.DisableDI:
					retVal = 3;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.ApplicationInService:
					retVal = 4;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.ApplicationOutOffService:
					retVal = 5;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.ShutDown:
					retVal = 6;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.AOsetFromResult:
					retVal = 7;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.IOintoResult:
					retVal = 8;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.PeakOrGroupValueToResult:
					retVal = 9;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.FlameSense:
					retVal = 12;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.FlameLight:
					retVal = 13;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.FlameControlTS101:
					retVal = 14;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.DIon:
					retVal = 15;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.DIoff:
					retVal = 16;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.EnableProgram:
					retVal = 17;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.DisableProgram:
					retVal = 18;
                    break;
                // TransmitResults uses 32, which is far from the other codes, and
                // ProgramDbFunctionTypeMapToDto must match it.
                case BusinessLogic.Interfaces.ProgramDbFunctionType.TransmitResults:
                    retVal = 32;
                    break;

            }

            return retVal;
		}

		/// <summary>
		/// Decodes a stored function code. The codes 10, 11, 19 to 31 and anything above 32 or
		/// below 1 are not listed and return Unknown. For example, 10 returns Unknown, while 12
		/// returns FlameSense. Null keeps the enum's zero value.
		/// </summary>
		public static BusinessLogic.Interfaces.ProgramDbFunctionType ProgramDbFunctionTypeMapToDto(int? value)
		{
			// Zero value of ProgramDbFunctionType, returned only when the input is null.
			BusinessLogic.Interfaces.ProgramDbFunctionType retVal = new BusinessLogic.Interfaces.ProgramDbFunctionType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Normalize;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.EnableDI;
					break;
                case 3:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.DisableDI;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.ApplicationInService;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.ApplicationOutOffService;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.ShutDown;
					break;
				case 7:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.AOsetFromResult;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.IOintoResult;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.PeakOrGroupValueToResult;
					break;
				case 12:
					retVal =BusinessLogic.Interfaces.ProgramDbFunctionType.FlameSense;
					break;
				case 13:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.FlameLight;
					break;
				case 14:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.FlameControlTS101;
					break;
				case 15:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.DIon;
					break;
				case 16:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.DIoff;
					break;
				case 17:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.EnableProgram;
					break;
				case 18:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.DisableProgram;
					break;
				case 32:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.TransmitResults;
					break;
				// Null skips the default so that an unset function is not reported as Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Unknown;
					break;

			}

			return retVal;
		}

        /// <summary>
        /// Encodes Item1 as 1 and Item2 as 2. NULL and any other member return null.
        /// </summary>
        public static int? ProgramExecutionTypeMapToDao(BusinessLogic.Interfaces.ProgramExecutionType value)
		{
			// Null for NULL and for members without a case.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ProgramExecutionType.NULL:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.ProgramExecutionType.Item1:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.ProgramExecutionType.Item2:
					retVal = 2;
					break;
			}
			return retVal;
		}

        /// <summary>
        /// Decodes 1 and 2 into Item1 and Item2. Null keeps the zero value, and any other integer,
        /// including 0, returns Unknown.
        /// </summary>
        public static BusinessLogic.Interfaces.ProgramExecutionType ProgramExecutionTypeMapToDto(int? value)
		{
			// Result for a null input: the member numbered 0.
			BusinessLogic.Interfaces.ProgramExecutionType retVal = new BusinessLogic.Interfaces.ProgramExecutionType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.ProgramExecutionType.Item1;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ProgramExecutionType.Item2;
					break;
				// Null stays separate from the default so that it is not turned into Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ProgramExecutionType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes the overrun option as 0 for FaultAlarmAndDoNotRun, 1 for RunAnyway and 2 for
		/// WarningAlarmAndRunAnyway. NULL and any other member return null.
		/// </summary>
		public static int? ProgramOverrunOptionTypeMapToDao(BusinessLogic.Interfaces.ProgramOverrunOptionType value)
		{
			// Null start value for NULL and unlisted members.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ProgramOverrunOptionType.NULL:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.ProgramOverrunOptionType.FaultAlarmAndDoNotRun:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.ProgramOverrunOptionType.RunAnyway:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.ProgramOverrunOptionType.WarningAlarmAndRunAnyway:
					retVal = 2;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Decodes 0, 1 and 2 into overrun options. Null keeps the zero value, and any other
		/// integer, such as 3, returns Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ProgramOverrunOptionType ProgramOverrunOptionTypeMapToDto(int? value)
		{
			// Zero value of ProgramOverrunOptionType, returned only for a null input.
			BusinessLogic.Interfaces.ProgramOverrunOptionType retVal = new BusinessLogic.Interfaces.ProgramOverrunOptionType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ProgramOverrunOptionType.FaultAlarmAndDoNotRun;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.ProgramOverrunOptionType.RunAnyway;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ProgramOverrunOptionType.WarningAlarmAndRunAnyway;
					break;
				// Null is kept apart so that a missing option is not reported as Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ProgramOverrunOptionType.Unknown;
					break;
			}
			return retVal;
		}




        /// <summary>
        /// Reads a one-letter data type code into a ModbusDataType member. The string switch is
        /// exact and case-sensitive, so "b" or "R " does not match. A null string, an empty string
        /// or any unlisted text returns the NULL member. For example, "Q" returns SwappedReal, and
        /// "X" returns NULL.
        /// </summary>
        public static BusinessLogic.Interfaces.ModbusDataType MapStringToModbusDataType(string input)
		{
			// Declared without a value, because every branch, including the default, assigns it
			// before the return.
			BusinessLogic.Interfaces.ModbusDataType retVal;
			switch (input)
			{
				case "B":
					retVal = BusinessLogic.Interfaces.ModbusDataType.Boolean;
					break;
				case "E":
					retVal = BusinessLogic.Interfaces.ModbusDataType.EUHI;
					break;
				case "I":
					retVal = BusinessLogic.Interfaces.ModbusDataType.Integer;
					break;
				case "Q":
					retVal = BusinessLogic.Interfaces.ModbusDataType.SwappedReal;
					break;
				case "R":
					retVal = BusinessLogic.Interfaces.ModbusDataType.Real;
					break;
				case "S":
					retVal = BusinessLogic.Interfaces.ModbusDataType.Scaled;
					break;
                case "D":
                    retVal = BusinessLogic.Interfaces.ModbusDataType.DateTime;
                    break;
                // Catches a null string as well as any unrecognised code, since a string switch
                // sends null to the default.
                default:
					retVal = BusinessLogic.Interfaces.ModbusDataType.NULL;
					break;
			}

			return retVal;
		}



		/// <summary>
		/// Writes a ModbusDataType as its one-letter code, the reverse of
		/// MapStringToModbusDataType. Any member without a case, including the NULL member that the
		/// reader returns for unrecognised text, throws NotSupportedException. So a record read
		/// with an unknown code cannot be written back until its data type is changed.
		/// </summary>
		public static string MapModbusDataTypeToString(BusinessLogic.Interfaces.ModbusDataType input)
		{
			// Assigned in every non-throwing branch before the return.
			string retVal;
			switch (input)
			{
				case BusinessLogic.Interfaces.ModbusDataType.Boolean:
					retVal = "B";
					break;
				case BusinessLogic.Interfaces.ModbusDataType.EUHI:
					retVal = "E";
					break;
				case BusinessLogic.Interfaces.ModbusDataType.Integer:
					retVal = "I";
					break;
				case BusinessLogic.Interfaces.ModbusDataType.SwappedReal:
					retVal = "Q";
					break;
				case BusinessLogic.Interfaces.ModbusDataType.Real:
					retVal = "R";
					break;
				case BusinessLogic.Interfaces.ModbusDataType.Scaled:
					retVal = "S";
					break;
                case BusinessLogic.Interfaces.ModbusDataType.DateTime:
                    retVal = "D";
                    break;
                // Any unlisted member throws, instead of returning a placeholder string.
                default:
					throw new NotSupportedException("Invalid data for MapModbusDataTypeToString.");
			}
			return retVal;
		}

		/// <summary>
		/// function to be used for going from dto to dao
		/// </summary>
		/// <param name="itemtype"></param>
		/// <returns></returns>
		public static string MapModbusItemTypeToString(BusinessLogic.Interfaces.ModbusItemType itemtype)
		{
			// Each listed member returns a string that spells its own member name. Any other
			// member, such as NULL, throws NotSupportedException. MapStringToModbusItemType reads
			// these strings back, so the two lists must stay in step.
			switch (itemtype)
			{
				case BusinessLogic.Interfaces.ModbusItemType.AIREAD:
					return "AIREAD";
				case BusinessLogic.Interfaces.ModbusItemType.ALARM:
					return "ALARM";
				case BusinessLogic.Interfaces.ModbusItemType.ANALYZERSTATUS:
					return "ANALYZERSTATUS";
				case BusinessLogic.Interfaces.ModbusItemType.CALIBRATE:
					return "CALIBRATE";
				case BusinessLogic.Interfaces.ModbusItemType.CLEARALARM:
					return "CLEARALARM";
				case BusinessLogic.Interfaces.ModbusItemType.CURRENTSTREAM:
					return "CURRENTSTREAM";
				case BusinessLogic.Interfaces.ModbusItemType.CYCLELENGTH:
					return "CYCLELENGTH";
                case BusinessLogic.Interfaces.ModbusItemType.DATETIME:
                    return "DATETIME";
                case BusinessLogic.Interfaces.ModbusItemType.DATE:
                    return "DATE";
                case BusinessLogic.Interfaces.ModbusItemType.TIME:
                    return "TIME";
                case BusinessLogic.Interfaces.ModbusItemType.DCHG:
					return "DCHG";
				case BusinessLogic.Interfaces.ModbusItemType.DEDICATEDSTREAM:
					return "DEDICATEDSTREAM";
				case BusinessLogic.Interfaces.ModbusItemType.DIREAD:
					return "DIREAD";
				case BusinessLogic.Interfaces.ModbusItemType.DOREAD:
					return "DOREAD";
				case BusinessLogic.Interfaces.ModbusItemType.DOSET:
					return "DOSET";
				case BusinessLogic.Interfaces.ModbusItemType.ECHG:
					return "ECHG";
				case BusinessLogic.Interfaces.ModbusItemType.EUHI:
					return "EUHI";
				case BusinessLogic.Interfaces.ModbusItemType.RDME:
					return "RDME";
				case BusinessLogic.Interfaces.ModbusItemType.PROGRAMRUN:
					return "PROGRAMRUN";
				case BusinessLogic.Interfaces.ModbusItemType.RESULT:
					return "RESULT";
				case BusinessLogic.Interfaces.ModbusItemType.SCDAY:
					return "SCDAY";
				case BusinessLogic.Interfaces.ModbusItemType.SCDOW:
					return "SCDOW";
				case BusinessLogic.Interfaces.ModbusItemType.SCHR:
					return "SCHR";
				case BusinessLogic.Interfaces.ModbusItemType.SCMIN:
					return "SCMIN";
				case BusinessLogic.Interfaces.ModbusItemType.SCMON:
					return "SCMON";
				case BusinessLogic.Interfaces.ModbusItemType.SCSEC:
					return "SCSEC";
				case BusinessLogic.Interfaces.ModbusItemType.SCYR:
					return "SCYR";
				case BusinessLogic.Interfaces.ModbusItemType.SELECTSTREAM:
					return "SELECTSTREAM";
				case BusinessLogic.Interfaces.ModbusItemType.SKIPSTREAM:
					return "SKIPSTREAM";
				case BusinessLogic.Interfaces.ModbusItemType.STANDBY:
					return "STANDBY";
				// Throws for any member without a case, so callers must not pass the NULL item
				// type that MapStringToModbusItemType returns for unrecognised text.
				default:
                    throw new NotSupportedException("Invalid data for MapModbusItemTypeToString.");
			}
		}

		/// <summary>
		/// Function to be used for going from dao to dto
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static BusinessLogic.Interfaces.ModbusItemType MapStringToModbusItemType(string input)
		{
            // Declared without a value, because every branch below, including the default, assigns
            // it.
            BusinessLogic.Interfaces.ModbusItemType retVal;
			// Matches exact, case-sensitive text, so "alarm" or "ALARM " does not match ALARM. A
			// null string goes to the default.
			switch (input)
			{
				case "AIREAD":
					retVal = BusinessLogic.Interfaces.ModbusItemType.AIREAD;
					break;
				case "ALARM":
					retVal = BusinessLogic.Interfaces.ModbusItemType.ALARM;
					break;
				case "ANALYZERSTATUS":
					retVal = BusinessLogic.Interfaces.ModbusItemType.ANALYZERSTATUS;
					break;
				case "CALIBRATE":
					retVal = BusinessLogic.Interfaces.ModbusItemType.CALIBRATE;
					break;
				case "CLEARALARM":
					retVal = BusinessLogic.Interfaces.ModbusItemType.CLEARALARM;
					break;
				case "CURRENTSTREAM":
					retVal = BusinessLogic.Interfaces.ModbusItemType.CURRENTSTREAM;
					break;
				case "CYCLELENGTH":
					retVal = BusinessLogic.Interfaces.ModbusItemType.CYCLELENGTH;
					break;
                case "DATETIME":
                    retVal = BusinessLogic.Interfaces.ModbusItemType.DATETIME;
                    break;
                case "DATE":
                    retVal = BusinessLogic.Interfaces.ModbusItemType.DATE;
                    break;
                case "TIME":
                    retVal = BusinessLogic.Interfaces.ModbusItemType.TIME;
                    break;
                case "DCHG":
					retVal = BusinessLogic.Interfaces.ModbusItemType.DCHG;
					break;
				case "DEDICATEDSTREAM":
					retVal = BusinessLogic.Interfaces.ModbusItemType.DEDICATEDSTREAM;
					break;
				case "DIREAD":
					retVal = BusinessLogic.Interfaces.ModbusItemType.DIREAD;
					break;
				case "DOREAD":
					retVal = BusinessLogic.Interfaces.ModbusItemType.DOREAD;
					break;
				case "DOSET":
					retVal = BusinessLogic.Interfaces.ModbusItemType.DOSET;
					break;
				case "ECHG":
					retVal = BusinessLogic.Interfaces.ModbusItemType.ECHG;
					break;
				case "EUHI":
					retVal = BusinessLogic.Interfaces.ModbusItemType.EUHI;
					break;
				case "RDME":
					retVal = BusinessLogic.Interfaces.ModbusItemType.RDME;
					break;
				case "PROGRAMRUN":
					retVal = BusinessLogic.Interfaces.ModbusItemType.PROGRAMRUN;
					break;
				case "RESULT":
					retVal = BusinessLogic.Interfaces.ModbusItemType.RESULT;
					break;
				case "SCDAY":
					retVal = BusinessLogic.Interfaces.ModbusItemType.SCDAY;
					break;
				case "SCDOW":
					retVal = BusinessLogic.Interfaces.ModbusItemType.SCDOW;
					break;
				case "SCHR":
					retVal = BusinessLogic.Interfaces.ModbusItemType.SCHR;
					break;
				case "SCMIN":
					retVal = BusinessLogic.Interfaces.ModbusItemType.SCMIN;
					break;
				case "SCMON":
					retVal = BusinessLogic.Interfaces.ModbusItemType.SCMON;
					break;
				case "SCSEC":
					retVal = BusinessLogic.Interfaces.ModbusItemType.SCSEC;
					break;
				case "SCYR":
					retVal = BusinessLogic.Interfaces.ModbusItemType.SCYR;
					break;
				case "SELECTSTREAM":
					retVal = BusinessLogic.Interfaces.ModbusItemType.SELECTSTREAM;
					break;
				case "SKIPSTREAM":
					retVal = BusinessLogic.Interfaces.ModbusItemType.SKIPSTREAM;
					break;
				case "STANDBY":
					retVal = BusinessLogic.Interfaces.ModbusItemType.STANDBY;
					break;
				// Unrecognised or null text becomes NULL here. Passing that result to
				// MapModbusItemTypeToString would throw.
				default:
                    retVal = BusinessLogic.Interfaces.ModbusItemType.NULL;
					break;
			}

            return retVal;
        }

        /// <summary>
        /// Encodes a sequence type: ProcessSequence as 1, CalibrationSequence as 2, MixedSequence
        /// as 3 and ValidationSequence as 4. NULL and any other member return null.
        /// </summary>
        public static int? ConvertSequenceTypeToNullableInt(BusinessLogic.Interfaces.SequenceType value)
		{
			// Null for NULL and for members without a case.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.SequenceType.NULL:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.SequenceType.ProcessSequence:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.SequenceType.CalibrationSequence:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.SequenceType.MixedSequence:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.SequenceType.ValidationSequence:
					retVal = (int?)4;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Decodes 1 to 4 into sequence types. Null keeps the enum's zero value, and any other
		/// integer, such as 0 or 5, returns Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.SequenceType ConvertNullableIntToSequenceType(int? value)
		{
			// Zero value of SequenceType, returned only for a null input.
			BusinessLogic.Interfaces.SequenceType retVal = new BusinessLogic.Interfaces.SequenceType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.SequenceType.ProcessSequence;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.SequenceType.CalibrationSequence;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.SequenceType.MixedSequence;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.SequenceType.ValidationSequence;
					break;
				// Null is matched separately so that it is not reported as Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.SequenceType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Encodes HciHStyle as 0 and StatusOfMaxBasic as 1. NULL and any other member return null.
		/// </summary>
		public static int? StatusOptionTypeMapToDao(BusinessLogic.Interfaces.StatusOptionType value)
		{
			// Null start value for NULL and unlisted members.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.StatusOptionType.NULL:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.StatusOptionType.HciHStyle:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.StatusOptionType.StatusOfMaxBasic:
					retVal = 1;
					break;
			}
			return retVal;
		}

        /// <summary>
        /// Decodes 0 and 1 into status options. Null keeps the zero value, and any other integer,
        /// such as 2, returns Unknown.
        /// </summary>
        public static BusinessLogic.Interfaces.StatusOptionType StatusOptionTypeMapToDto(int? value)
		{
			// Result for a null input: the StatusOptionType member numbered 0.
			BusinessLogic.Interfaces.StatusOptionType retVal = new BusinessLogic.Interfaces.StatusOptionType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.StatusOptionType.HciHStyle;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.StatusOptionType.StatusOfMaxBasic;
					break;
				// Null skips the default so that an unset option does not become Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.StatusOptionType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes a source attribute into banded codes. Peak attributes use 1 to 40, group
		/// attributes 50 to 60, result values 80 and 81, stream values 100 and 101, and the alarm
		/// count 300. Calibration levels use 310 to 314, and application IO uses 400, 401, 410, 420
		/// and 430. NULL and any member without a case return null.
		/// </summary>
		public static int? SourceAttributeTypeMapToDao(BusinessLogic.Interfaces.SourceAttributeType value)
		{
			// Null for NULL and for members that no case below lists.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.SourceAttributeType.NULL:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Quantize:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakWidth5:
					retVal = 2;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakWidth10:
					retVal = 3;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakWidth50:
					retVal = 4;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_UspPeakWidth:
					retVal = 5;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_RelativeRetentionTime:
					retVal = 6;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_TheorPlates:
					retVal = 7;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_TheorPlatesMeter:
					retVal = 8;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_CapacityFactor:
					retVal = 9;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Resolution:
					retVal = 10;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Concentration:
					retVal = 11;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_NormConcentration:
					retVal = 12;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_XintAtUp:
					retVal = 13;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_YintAtUp:
					retVal = 14;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_XintAtDown:
					retVal = 15;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_YintAtDown:
					retVal = 16;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_XsectInfl:
					retVal = 17;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_YsectInfl:
					retVal = 18;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_FitError:
					retVal = 19;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_ConcError:
					retVal = 20;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Asym10:
					retVal = 21;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_AreaPercent:
					retVal = 22;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_HeightPercent:
					retVal = 23;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_FrontTime:
					retVal = 24;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BackTime:
					retVal = 25;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_RetentionTime:
					retVal = 26;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStart:
					retVal = 27;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStartHeight:
					retVal = 28;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStop:
					retVal = 29;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStopHeight:
					retVal = 30;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_RawArea:
					retVal = 31;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_CorrectedArea:
					retVal = 32;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Asymmetry:
					retVal = 33;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakHeight:
					retVal = 34;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakBaseWidth:
					retVal = 35;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_StrinDxFrontInfl:
					retVal = 36;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_StrinDxBackInfl:
					retVal = 37;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakNoice:
					retVal = 38;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakSignalToNoise:
					retVal = 39;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_CurrentRFF:
					retVal = 40;
					break;
				// Group attributes start a new band at 50, so the codes 41 to 49 are unused by
				// this mapping.
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_Quantize:
					retVal = 50;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_Concentration:
					retVal = 51;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_NormConcentration:
					retVal = 52;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_GroupQValue:
					retVal = 53;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_FitError:
					retVal = 54;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_ConcError:
					retVal = 55;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_AreaPercent:
					retVal = 56;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_HeightPercent:
					retVal = 57;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_CorrectedArea:
					retVal = 58;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_GroupHeight:
					retVal = 59;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_CurrentRF:
					retVal = 60;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.Result_BufferedValue:
					retVal = 80;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.Result_SavedValue:
					retVal = 81;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.Stream_CurrrentError:
					retVal = 100;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.Stream_CurrrentWarning:
					retVal = 101;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.Alarm_Count:
					retVal = 300;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_KnownConcentration:
					retVal = 310;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_MeasuredValue:
					retVal = 311;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_NewResponseFactor:
					retVal = 312;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_ResponceFactor:
					retVal = 313;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_Residual:
					retVal = 314;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AppAI_Value:
					retVal = 400;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AppAI_Average:
					retVal = 401;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AppDI_Value:
					retVal = 410;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.APPAO_Readback:
					retVal = 420;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AppDO_Readback:
					retVal = 430;
					break;


			}
			
			return retVal;
		}

		/// <summary>
		/// Inverse of SourceAttributeTypeMapToDao for every code in its bands. Null keeps the
		/// enum's zero value, and any code between the bands returns Unknown. For example, 45, 82
		/// and 402 return Unknown, while 311 returns CalibrationLevel_MeasuredValue.
		/// </summary>
		public static BusinessLogic.Interfaces.SourceAttributeType SourceAttributeTypeMapToDto(int? value)
		{
			// Zero value of SourceAttributeType, returned only for a null input.
			BusinessLogic.Interfaces.SourceAttributeType retVal = new BusinessLogic.Interfaces.SourceAttributeType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Quantize;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakWidth5;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakWidth10;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakWidth50;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_UspPeakWidth;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_RelativeRetentionTime;
					break;
				case 7:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_TheorPlates;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_TheorPlatesMeter;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_CapacityFactor;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Resolution;
					break;
				case 11:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Concentration;
					break;
				case 12:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_NormConcentration;
					break;
				case 13:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_XintAtUp;
					break;
				case 14:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_YintAtUp;
					break;
				case 15:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_XintAtDown;
					break;
				case 16:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_YintAtDown;
					break;
				case 17:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_XsectInfl;
					break;
				case 18:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_YsectInfl;
					break;
				case 19:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_FitError;
					break;
				case 20:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_ConcError;
					break;
				case 21:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Asym10;
					break;
				case 22:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_AreaPercent;
					break;
				case 23:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_HeightPercent;
					break;
				case 24:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_FrontTime;
					break;
				case 25:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BackTime;
					break;
				case 26:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_RetentionTime;
					break;
				case 27:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStart;
					break;
				case 28:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStartHeight;
					break;
				case 29:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStop;
					break;
				case 30:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStopHeight;
					break;
				case 31:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_RawArea;
					break;
				case 32:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_CorrectedArea;
					break;
				case 33:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Asymmetry;
					break;
				case 34:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakHeight;
					break;
				case 35:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakBaseWidth;
					break;
				case 36:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_StrinDxFrontInfl;
					break;
				case 37:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_StrinDxBackInfl;
					break;
				case 38:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakNoice;
					break;
				case 39:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakSignalToNoise;
					break;
				case 40:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_CurrentRFF;
					break;
				case 50:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_Quantize;
					break;
				case 51:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_Concentration;
					break;
				case 52:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_NormConcentration;
					break;
				case 53:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_GroupQValue;
					break;
				case 54:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_FitError;
					break;
				case 55:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_ConcError;
					break;
				case 56:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_AreaPercent;
					break;
				case 57:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_HeightPercent;
					break;
				case 58:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_CorrectedArea;
					break;
				case 59:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_GroupHeight;
					break;
				case 60:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_CurrentRF;
					break;
				case 80:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.Result_BufferedValue;
					break;
				case 81:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.Result_SavedValue;
					break;
				case 100:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.Stream_CurrrentError;
					break;
				case 101:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.Stream_CurrrentWarning;
					break;
				case 300:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.Alarm_Count;
					break;
				case 310:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_KnownConcentration;
					break;
				case 311:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_MeasuredValue;
					break;
				case 312:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_NewResponseFactor;
					break;
				case 313:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_ResponceFactor;
					break;
				case 314:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_Residual;
					break;
				case 400:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AppAI_Value;
					break;
				case 401:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AppAI_Average;
					break;
				case 410:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AppDI_Value;
					break;
				case 420:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.APPAO_Readback;
					break;
				case 430:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AppDO_Readback;
					break;
				// Null stays out of the default so that a missing attribute is not reported as
				// Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.Unknown;
					break;


			}
			return retVal;
		}
		/// <summary>
		/// Encodes a scan option so that the stored code equals the number in the member name: 5,
		/// 10, 15, 30 or 60. StoredAtEndOfCycle is 0. NULL and any other member return null.
		/// </summary>
		public static int? ScanOptionTypeMapToDao(BusinessLogic.Interfaces.ScanOptionType value)
		{
			// Null start value for NULL and unlisted members.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ScanOptionType.NULL:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.StoredAtEndOfCycle:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.Scanned05AtSecondInterval:
					retVal = 5;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.Scanned10AtSecondInterval:
					retVal =10;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.Scanned15AtSecondInterval:
					retVal = 15;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.Scanned30AtSecondInterval:
					retVal = 30;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.Scanned60AtSecondInterval:
					retVal = 60;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Decodes 0, 5, 10, 15, 30 and 60 into scan options. Null keeps the zero value, and any
		/// other integer, such as 20 or 1, returns Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ScanOptionType ScanOptionTypeMapToDto(int? value)
		{
			// Zero value of ScanOptionType, returned only when the input is null.
			BusinessLogic.Interfaces.ScanOptionType retVal = new BusinessLogic.Interfaces.ScanOptionType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ScanOptionType.StoredAtEndOfCycle;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Scanned05AtSecondInterval;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Scanned10AtSecondInterval;
					break;
				case 15:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Scanned15AtSecondInterval;
					break;
				case 30:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Scanned30AtSecondInterval;
					break;
				case 60:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Scanned60AtSecondInterval;
					break;
				// Null is matched on its own so that it is not turned into Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes a status: OK as 0, Error as -1, LostCommunication as -2 and
		/// NotInitializedByFirstCommunication as -3. NULL and any other member return null.
		/// </summary>
		public static int? SneStatusTypeMapToDao(BusinessLogic.Interfaces.SneStatusType value)
		{
			// Null for NULL and for members without a case.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.SneStatusType.NULL:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.SneStatusType.OK:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.SneStatusType.Error:
					retVal = -1;
					break;
				case BusinessLogic.Interfaces.SneStatusType.LostCommunication:
					retVal = -2;
					break;
				case BusinessLogic.Interfaces.SneStatusType.NotInitializedByFirstCommunication:
					retVal = -3;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Decodes 0 to -3 into status members. Null keeps the enum's zero value, and any other
		/// integer, such as 1 or -4, returns Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.SneStatusType SneStatusTypeMapToDto(int? value)
		{
			// Zero value of SneStatusType, returned only for a null input.
			BusinessLogic.Interfaces.SneStatusType retVal = new BusinessLogic.Interfaces.SneStatusType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.SneStatusType.OK;
					break;
				case -1:
					retVal = BusinessLogic.Interfaces.SneStatusType.Error;
					break;
				case -2:
					retVal = BusinessLogic.Interfaces.SneStatusType.LostCommunication;
					break;
				case -3:
					retVal = BusinessLogic.Interfaces.SneStatusType.NotInitializedByFirstCommunication;
					break;
				// Null skips the default so that an unset status does not become Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.SneStatusType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Encodes a type as 0 to 4 for the first five members, 64 for MicroSAM and 128 for
		/// Quantra. NULL and any member without a case return null.
		/// </summary>
		public static int? SneTypeMapToDao(BusinessLogic.Interfaces.SneType value)
		{
			// Null start value for NULL and unlisted members.
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.SneType.NULL:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.SneType.Syscon:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.SneType.Gc:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.SneType.AdvancePlusDoor:
					retVal = 2;
					break;
				case BusinessLogic.Interfaces.SneType.EmbeddedSNE:
					retVal = 3;
					break;
				case BusinessLogic.Interfaces.SneType.IoExtender:
					retVal = 4;
					break;
				case BusinessLogic.Interfaces.SneType.MicroSAM:
					retVal = 64;
					break;
				case BusinessLogic.Interfaces.SneType.Quantra:
					retVal = 128;
					break;
			}
			return retVal;
		}

        /// <summary>
        /// Decodes 0 to 4, 64 and 128 into type members. Null keeps the enum's zero value, and any
        /// other integer returns Unknown. For example, 5 and 65 return Unknown, while 64 returns
        /// MicroSAM.
        /// </summary>
        public static BusinessLogic.Interfaces.SneType SneTypeMapToDto(int? value)
		{
			// Zero value of SneType, returned only when the input is null.
			BusinessLogic.Interfaces.SneType retVal = new BusinessLogic.Interfaces.SneType();

			switch (value)
			{
                case 0:
					retVal = BusinessLogic.Interfaces.SneType.Syscon;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.SneType.Gc;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.SneType.AdvancePlusDoor;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.SneType.EmbeddedSNE;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.SneType.IoExtender;
					break;
				case 64:
					retVal = BusinessLogic.Interfaces.SneType.MicroSAM;
					break;
				case 128:
					retVal = BusinessLogic.Interfaces.SneType.Quantra;
					break;
				// Null stays separate from the default so that a missing type is not reported as
				// Unknown.
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.SneType.Unknown;
					break;
			}
			return retVal;
		}
		
		#endregion
	}
}
