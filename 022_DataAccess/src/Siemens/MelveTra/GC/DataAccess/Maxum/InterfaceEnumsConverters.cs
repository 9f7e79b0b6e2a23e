using System;
using System.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	/// <summary>
	/// Static two-way mapping between the application's enums and the codes stored in the analyzer
	/// database. Each "to Dao" method and its matching "to Dto" method must use the same number or
	/// letter for every member. Changing one side without the other breaks round trips for data
	/// that is already stored.
	/// </summary>
	public static class InterfaceEnumsConverters
	{
		#region Converters to get Dao from Dto
		/// <summary>
		/// Both NotSet and Unknown become null, so a stored null cannot tell them apart. Reading
		/// null back gives the enum's zero-valued default, not Unknown.
		/// </summary>
		public static int? ConvertIoDataTypeToNullableInt32(BusinessLogic.Interfaces.IoDataType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.IoDataType.NotSet:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.IoDataType.All:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.IoDataType.AnalogIn:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.IoDataType.AnalogOut:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.IoDataType.DigitalIn:
					retVal = (int?)4;
					break;
				case BusinessLogic.Interfaces.IoDataType.DigitalOut:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.IoDataType.Frequency:
					retVal = (int?)6;
					break;
				case BusinessLogic.Interfaces.IoDataType.VirtualIn:
					retVal = (int?)7;
					break;
				case BusinessLogic.Interfaces.IoDataType.VirtualOut:
					retVal = (int?)8;
					break;
				case BusinessLogic.Interfaces.IoDataType.PulseCounter:
					retVal = (int?)9;
					break;
				case BusinessLogic.Interfaces.IoDataType.PulseFrequency:
					retVal = (int?)10;
					break;
				case BusinessLogic.Interfaces.IoDataType.Unknown:
					retVal = null;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Null leaves the enum's zero-valued default. Any number outside 1..10 becomes Unknown, so
		/// a stored 0 or 11 reads back as Unknown, not as an error.
		/// </summary>
		public static BusinessLogic.Interfaces.IoDataType ConvertNullableInt32ToIoDataType(int? value)
		{
			// Here new on an enum is its zero value. It is returned unchanged for null input.
			BusinessLogic.Interfaces.IoDataType retVal = new BusinessLogic.Interfaces.IoDataType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.IoDataType.All;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.IoDataType.AnalogIn;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.IoDataType.AnalogOut;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.IoDataType.DigitalIn;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.IoDataType.DigitalOut;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.IoDataType.Frequency;
					break;
				case 7:
					retVal = BusinessLogic.Interfaces.IoDataType.VirtualIn;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.IoDataType.VirtualOut;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.IoDataType.PulseCounter;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.IoDataType.PulseFrequency;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.IoDataType.Unknown;
					break;
			}

			return retVal;
		}

		
		/// <summary>
		/// No default case, so Unknown, and any member not listed here, map to null. Fixed uses 99,
		/// not 4, so the codes are not contiguous.
		/// </summary>
		public static int? ConvertIoTypeToNullableInt32(BusinessLogic.Interfaces.IoType ioType)
		{
			int? retVal = null;
			switch (ioType)
			{
				case BusinessLogic.Interfaces.IoType.Unit:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.IoType.Global:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.IoType.Application:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.IoType.Local:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.IoType.Fixed:
					retVal =(int?) 99;
					break; 
            }
            return retVal;
        }

		/// <summary>
		/// 99 must stay paired with Fixed in the method above. Null keeps the zero-valued default,
		/// and other numbers become Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.IoType ConvertNullableInt32ToIoType(int? type)
		{
			BusinessLogic.Interfaces.IoType retVal = new BusinessLogic.Interfaces.IoType();

			switch (type)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.IoType.Unit;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.IoType.Global;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.IoType.Application;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.IoType.Local;
					break;
				case 99:
					retVal = BusinessLogic.Interfaces.IoType.Fixed;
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
		/// There is no default branch, so null and any number other than 0 or 1 all return the
		/// enum's zero-valued default. A bad stored value is therefore indistinguishable from
		/// whichever member has value 0.
		/// </summary>
		public static BusinessLogic.Interfaces.IoPulsePolarity ConvertNullableInt32ToIoPulsePolarity(int? dataType)
		{
			BusinessLogic.Interfaces.IoPulsePolarity retVal = new BusinessLogic.Interfaces.IoPulsePolarity();

			switch (dataType)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.IoPulsePolarity.High;
					break;
				case 0:
					retVal = BusinessLogic.Interfaces.IoPulsePolarity.Low;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Only High (1) and Low (0) are mapped. Every other member gives null.
		/// </summary>
		public static int? ConvertIoPulsePolarityToNullableInt32(BusinessLogic.Interfaces.IoPulsePolarity dataType)
		{
			int? retVal = null;

			switch (dataType)
			{
				case BusinessLogic.Interfaces.IoPulsePolarity.High:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.IoPulsePolarity.Low:
					retVal = (int?)0;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Status codes are 0 for Normal and negative for every fault, from -1 down to -16.
		/// Positive numbers and values below -16 become Unknown, and null keeps the zero-valued
		/// default.
		/// </summary>
		public static BusinessLogic.Interfaces.IoStatus ConvertNullableInt32ToIoStatus(int? status)
		{
			BusinessLogic.Interfaces.IoStatus retVal = new BusinessLogic.Interfaces.IoStatus();

			switch (status)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.IoStatus.Normal;
					break;
				case -1:
					retVal = BusinessLogic.Interfaces.IoStatus.OutOfRange;
					break;
				case -2:
					retVal = BusinessLogic.Interfaces.IoStatus.NotMeasured;
					break;
				case -3:
					retVal = BusinessLogic.Interfaces.IoStatus.Calibrating;
					break;
				case -4:
					retVal = BusinessLogic.Interfaces.IoStatus.FailedCheck;
					break;
				case -5:
					retVal = BusinessLogic.Interfaces.IoStatus.Exception;
					break;
				case -6:
					retVal = BusinessLogic.Interfaces.IoStatus.NaN;
					break;
				case -7:
					retVal = BusinessLogic.Interfaces.IoStatus.Failed;
					break;
				case -8:
					retVal = BusinessLogic.Interfaces.IoStatus.NoComm;
					break;
				case -9:
					retVal = BusinessLogic.Interfaces.IoStatus.NoCommPrevious;
					break;
				case -10:
					retVal = BusinessLogic.Interfaces.IoStatus.InvalidAddress;
					break;
				case -11:
					retVal = BusinessLogic.Interfaces.IoStatus.InvalidValue;
					break;
				case -12:
					retVal = BusinessLogic.Interfaces.IoStatus.Simulated;
					break;
				case -13:
					retVal = BusinessLogic.Interfaces.IoStatus.Conflict;
					break;
				case -14:
					retVal = BusinessLogic.Interfaces.IoStatus.Degraded;
					break;
				case -15:
					retVal = BusinessLogic.Interfaces.IoStatus.Spare;
					break;
				case -16:
					retVal = BusinessLogic.Interfaces.IoStatus.NoData;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.IoStatus.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Inverse of ConvertNullableInt32ToIoStatus. Unknown has no case and maps to null, not to
		/// a number.
		/// </summary>
		public static int? ConvertIoStatusToNullableInt32(BusinessLogic.Interfaces.IoStatus ioStatus)
		{
			int? retVal = null;

			switch (ioStatus)
			{
				case BusinessLogic.Interfaces.IoStatus.Normal:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.IoStatus.OutOfRange:
					retVal = (int?)-1;
					break;
				case BusinessLogic.Interfaces.IoStatus.NotMeasured:
					retVal = (int?)-2;
					break;
				case BusinessLogic.Interfaces.IoStatus.Calibrating:
					retVal = (int?)-3;
					break;
				case BusinessLogic.Interfaces.IoStatus.FailedCheck:
					retVal = (int?)-4;
					break;
				case BusinessLogic.Interfaces.IoStatus.Exception:
					retVal = (int?)-5;
					break;
				case BusinessLogic.Interfaces.IoStatus.NaN:
					retVal = (int?)-6;
					break;
				case BusinessLogic.Interfaces.IoStatus.Failed:
					retVal = (int?)-7;
					break;
				case BusinessLogic.Interfaces.IoStatus.NoComm:
					retVal = (int?)-8;
					break;
				case BusinessLogic.Interfaces.IoStatus.NoCommPrevious:
					retVal = (int?)-9;
					break;
				case BusinessLogic.Interfaces.IoStatus.InvalidAddress:
					retVal = (int?)-10;
					break;
				case BusinessLogic.Interfaces.IoStatus.InvalidValue:
					retVal = (int?)-11;
					break;
				case BusinessLogic.Interfaces.IoStatus.Simulated:
					retVal = (int?)-12;
					break;
				case BusinessLogic.Interfaces.IoStatus.Conflict:
					retVal = (int?)-13;
					break;
				case BusinessLogic.Interfaces.IoStatus.Degraded:
					retVal = (int?)-14;
					break;
				case BusinessLogic.Interfaces.IoStatus.Spare:
					retVal = (int?)-15;
					break;
				case BusinessLogic.Interfaces.IoStatus.NoData:
					retVal = (int?)-16;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Uses the same 0..-16 code table as IoStatus. Keep the two in step if a code is added.
		/// </summary>
		public static BusinessLogic.Interfaces.ControllerStatus ConvertNullableInt32ToControllerStatus(int? status)
		{
			BusinessLogic.Interfaces.ControllerStatus retVal = new BusinessLogic.Interfaces.ControllerStatus();

			switch (status)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Normal;
					break;
				case -1:
					retVal = BusinessLogic.Interfaces.ControllerStatus.OutOfRange;
					break;
				case -2:
					retVal = BusinessLogic.Interfaces.ControllerStatus.NotMeasured;
					break;
				case -3:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Calibrating;
					break;
				case -4:
					retVal = BusinessLogic.Interfaces.ControllerStatus.FailedCheck;
					break;
				case -5:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Exception;
					break;
				case -6:
					retVal = BusinessLogic.Interfaces.ControllerStatus.NaN;
					break;
				case -7:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Failed;
					break;
				case -8:
					retVal = BusinessLogic.Interfaces.ControllerStatus.NoComm;
					break;
				case -9:
					retVal = BusinessLogic.Interfaces.ControllerStatus.NoCommPrevious;
					break;
				case -10:
					retVal = BusinessLogic.Interfaces.ControllerStatus.InvalidAddress;
					break;
				case -11:
					retVal = BusinessLogic.Interfaces.ControllerStatus.InvalidValue;
					break;
				case -12:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Simulated;
					break;
				case -13:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Conflict;
					break;
				case -14:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Degraded;
					break;
				case -15:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Spare;
					break;
				case -16:
					retVal = BusinessLogic.Interfaces.ControllerStatus.NoData;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ControllerStatus.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Same code table as ConvertIoStatusToNullableInt32. Members without a case map to null.
		/// </summary>
		public static int? ConvertControllerStatusToNullableInt32(BusinessLogic.Interfaces.ControllerStatus status)
		{
			int? retVal = null;

			switch (status)
			{
				case BusinessLogic.Interfaces.ControllerStatus.Normal:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.OutOfRange:
					retVal = (int?)-1;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.NotMeasured:
					retVal = (int?)-2;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.Calibrating:
					retVal = (int?)-3;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.FailedCheck:
					retVal = (int?)-4;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.Exception:
					retVal = (int?)-5;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.NaN:
					retVal = (int?)-6;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.Failed:
					retVal = (int?)-7;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.NoComm:
					retVal = (int?)-8;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.NoCommPrevious:
					retVal = (int?)-9;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.InvalidAddress:
					retVal = (int?)-10;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.InvalidValue:
					retVal = (int?)-11;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.Simulated:
					retVal = (int?)-12;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.Conflict:
					retVal = (int?)-13;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.Degraded:
					retVal = (int?)-14;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.Spare:
					retVal = (int?)-15;
					break;
				case BusinessLogic.Interfaces.ControllerStatus.NoData:
					retVal = (int?)-16;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Stored unit index 0..3. Null keeps the zero-valued default, and other numbers become
		/// Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.UnitsTypePressure ConvertNullableInt32ToUnitsTypePressure(int? value)
		{
			BusinessLogic.Interfaces.UnitsTypePressure retVal = new BusinessLogic.Interfaces.UnitsTypePressure();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.UnitsTypePressure.kPa;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.UnitsTypePressure.mbar;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.UnitsTypePressure.psi;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.UnitsTypePressure.inH2O_at_20C;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.UnitsTypePressure.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Members other than the four units, Unknown included, map to null.
		/// </summary>
		public static int? ConvertUnitsTypePressureToNullableInt32(BusinessLogic.Interfaces.UnitsTypePressure value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.UnitsTypePressure.kPa:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.UnitsTypePressure.mbar:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.UnitsTypePressure.psi:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.UnitsTypePressure.inH2O_at_20C:
					retVal = (int?)3;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Only 0 and 1 are valid. For example, a stored 2 reads back as Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.UnitsTypeTemperature ConvertNullableInt32ToUnitsTypeTemperature(int? value)
		{
			BusinessLogic.Interfaces.UnitsTypeTemperature retVal = new BusinessLogic.Interfaces.UnitsTypeTemperature();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.UnitsTypeTemperature.Celsius;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.UnitsTypeTemperature.Fahrenheit;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.UnitsTypeTemperature.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Unknown and any other member map to null.
		/// </summary>
		public static int? ConvertUnitsTypeTemperatureToNullableInt32(BusinessLogic.Interfaces.UnitsTypeTemperature value)
		{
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
		/// The codes have gaps: 8 is not used, and 99, 155 and 156 sit apart from 1..11. Any number
		/// in a gap, for example 8 or 12, reads back as Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.TemperatureControllerType ConvertNullableInt32ToTemperatureControllerType(int? value)
		{
			BusinessLogic.Interfaces.TemperatureControllerType retVal = new BusinessLogic.Interfaces.TemperatureControllerType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Fid;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Htr;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Tcd;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Ecd;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Inj;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Col;
					break;
				case 7:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Det;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Sdh;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Sac;
					break;
				case 11:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.PCol;
					break;
				case 99:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Heat;
					break;
				case 155:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.HeatBench;
					break;
				case 156:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.HeatBuffer;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.TemperatureControllerType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Must return exactly the codes accepted by the method above, including the gaps. Unknown
		/// maps to null.
		/// </summary>
		public static int? ConvertTemperatureControllerTypeToNullableInt32(BusinessLogic.Interfaces.TemperatureControllerType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.TemperatureControllerType.Fid:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Htr:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Tcd:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Ecd:
					retVal = (int?)4;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Inj:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Col:
					retVal = (int?)6;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Det:
					retVal = (int?)7;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Sdh:
					retVal = (int?)9;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Sac:
					retVal = (int?)10;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.PCol:
					retVal = (int?)11;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.Heat:
					retVal = (int?)99;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.HeatBench:
					retVal = (int?)155;
					break;
				case BusinessLogic.Interfaces.TemperatureControllerType.HeatBuffer:
					retVal = (int?)156;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Switches on a double, so matching is exact equality. Only 1, 2, 4 and 8 match, and a
		/// stored 1.5 or 2.0000001 becomes Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.BridgeGainValues ConvertNullableDoubleToBridgeGainValues(double? value)
		{
			// Returned unchanged when the input is null.
			BusinessLogic.Interfaces.BridgeGainValues retVal = new BusinessLogic.Interfaces.BridgeGainValues();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.BridgeGainValues.GainOne;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.BridgeGainValues.GainTwo;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.BridgeGainValues.GainFour;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.BridgeGainValues.GainEight;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.BridgeGainValues.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// The gains are written back as whole-valued doubles so they compare equal when read back
		/// by the method above.
		/// </summary>
		public static double? ConvertBridgeGainValuesToNullableDouble(BusinessLogic.Interfaces.BridgeGainValues value)
		{
			double? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.BridgeGainValues.GainOne:
					retVal = (double?)1;
					break;
				case BusinessLogic.Interfaces.BridgeGainValues.GainTwo:
					retVal = (double?)2;
					break;
				case BusinessLogic.Interfaces.BridgeGainValues.GainFour:
					retVal = (double?)4;
					break;
				case BusinessLogic.Interfaces.BridgeGainValues.GainEight:
					retVal = (double?)8;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// The codes are sparse: 0, 1, 5, 6, 9, 10, 11, 65, 255 and 256. Values in the gaps, such
		/// as 2 or 254, become Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.DetectorType ConvertNullableInt32ToDetectorType(int? value)
		{
			BusinessLogic.Interfaces.DetectorType retVal = new BusinessLogic.Interfaces.DetectorType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.DetectorType.IlluminatedMethane;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.DetectorType.VariablePulsedDischarge;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.DetectorType.FlameIonizationDetector;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.DetectorType.ThermalCondutivityDetector;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.DetectorType.ElectrolyticConductivity;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.DetectorType.FlamePhotometricDetector;
					break;
				case 11:
					retVal = BusinessLogic.Interfaces.DetectorType.FlamePhotometricDetector2;
					break;
                case 65:
					retVal = BusinessLogic.Interfaces.DetectorType.PhotoIonizationDetector;
					break;
                case 255:
					retVal = BusinessLogic.Interfaces.DetectorType.ThermalIonization;
					break;
                case 256:
					retVal = BusinessLogic.Interfaces.DetectorType.ThermalIonization2;
					break;
				case null:
					break;
                default:
					retVal = BusinessLogic.Interfaces.DetectorType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Mirror of ConvertNullableInt32ToDetectorType. Unknown and unlisted members map to null.
		/// </summary>
		public static int? ConvertDetectorTypeToNullableInt32(BusinessLogic.Interfaces.DetectorType detectorType)
		{
			int? retVal = null;

			switch (detectorType)
			{
				case BusinessLogic.Interfaces.DetectorType.IlluminatedMethane:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.DetectorType.VariablePulsedDischarge:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.DetectorType.FlameIonizationDetector:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.DetectorType.ThermalCondutivityDetector:
					retVal = (int?)6;
					break;
				case BusinessLogic.Interfaces.DetectorType.ElectrolyticConductivity:
					retVal = (int?)9;
					break;
				case BusinessLogic.Interfaces.DetectorType.FlamePhotometricDetector:
					retVal = (int?)10;
					break;
				case BusinessLogic.Interfaces.DetectorType.FlamePhotometricDetector2:
					retVal = (int?)11;
					break;
                case BusinessLogic.Interfaces.DetectorType.PhotoIonizationDetector:
					retVal = (int?)65;
					break;
                case BusinessLogic.Interfaces.DetectorType.ThermalIonization:
					retVal = (int?)255;
					break;
                case BusinessLogic.Interfaces.DetectorType.ThermalIonization2:
					retVal = (int?)256;
					break;
            }
            return retVal;
        }

		/// <summary>
		/// Valid codes are 1 and 2 only. A stored 0 becomes Unknown, while null keeps the
		/// zero-valued default.
		/// </summary>
		public static BusinessLogic.Interfaces.PressureControllerType ConvertNullableInt32ToPressureControllerType(int? value)
		{
			BusinessLogic.Interfaces.PressureControllerType retVal = new BusinessLogic.Interfaces.PressureControllerType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.PressureControllerType.EPC;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.PressureControllerType.EFC;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.PressureControllerType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Unknown maps to null.
		/// </summary>
		public static int? ConvertPressureControllerTypeToNullableInt32(BusinessLogic.Interfaces.PressureControllerType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.PressureControllerType.EPC:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.PressureControllerType.EFC:
					retVal = (int?)2;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// The database stores run/hold as a Boolean: true for Run, false for Hold. Any other
		/// member gives null.
		/// </summary>
		public static bool? ConvertRunHoldTypeToNullableBoolean(BusinessLogic.Interfaces.RunHoldType value)
		{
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
			// Null leaves the enum's zero-valued default.
			BusinessLogic.Interfaces.RunHoldType retVal = new BusinessLogic.Interfaces.RunHoldType();

			switch (value)
			{
				case false:
					retVal = BusinessLogic.Interfaces.RunHoldType.Hold;
					break;
				case true:
					retVal = BusinessLogic.Interfaces.RunHoldType.Run;
					break;
				case null:
					break;
			}

			return retVal;
		}

		/// <summary>
		/// The stored value is the averaging period in seconds: 5, 10 or 15. Other members give
		/// null.
		/// </summary>
		public static int? ConvertAverageRateTypeToNullableInt(BusinessLogic.Interfaces.AverageRateType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.AverageRateType.Seconds5:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.AverageRateType.Seconds10:
					retVal = (int?)10;
					break;
				case BusinessLogic.Interfaces.AverageRateType.Seconds15:
					retVal = (int?)15;
					break;
			}

			return retVal;
		}

		public static BusinessLogic.Interfaces.AverageRateType ConvertNullableIntToAverageRateType(int? value)
		{
			BusinessLogic.Interfaces.AverageRateType retVal = new BusinessLogic.Interfaces.AverageRateType();

            // Null is turned into 0 before the switch. Since 0 is not a listed case, null ends as
            // Unknown here, unlike most converters in this class, which return the zero-valued
            // default for null.
            switch (value ?? 0)
			{
				case 5:
					retVal = BusinessLogic.Interfaces.AverageRateType.Seconds5;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.AverageRateType.Seconds10;
					break;
				case 15:
					retVal = BusinessLogic.Interfaces.AverageRateType.Seconds15;
					break;
				default:
					retVal = BusinessLogic.Interfaces.AverageRateType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// 0 means no averaging, 1 moving average and 2 running average. Other members give null.
		/// </summary>
		public static int? ConvertAverageOptionTypeToNullableInt(BusinessLogic.Interfaces.AverageOptionType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.AverageOptionType.NoAveraging:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.AverageOptionType.MovingAverage:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.AverageOptionType.RunningAverage:
					retVal = (int?)2;
					break;
			}

			return retVal;
		}

		public static BusinessLogic.Interfaces.AverageOptionType ConvertNullableIntToAverageOptionType(int? value)
		{
			BusinessLogic.Interfaces.AverageOptionType retVal = new BusinessLogic.Interfaces.AverageOptionType();

            // There is no null case, so null falls to default and becomes Unknown, as do numbers
            // outside 0..2.
            switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.AverageOptionType.NoAveraging;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.AverageOptionType.MovingAverage;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.AverageOptionType.RunningAverage;
					break;
				default:
					retVal = BusinessLogic.Interfaces.AverageOptionType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// The stored value is the literal bit rate. Any member not listed, such as an unset or
		/// unknown value, is written as 19200 rather than null, so the database always receives a
		/// speed.
		/// </summary>
		public static int? ConvertBaudrateTypeToNullableInt(BusinessLogic.Interfaces.BaudrateType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.BaudrateType.baud50:
					retVal = (int?)50;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud75:
					retVal = (int?)75;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud110:
					retVal = (int?)110;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud134:
					retVal = (int?)134;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud150:
					retVal = (int?)150;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud200:
					retVal = (int?)200;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud300:
					retVal = (int?)300;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud600:
					retVal = (int?)600;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud1200:
					retVal = (int?)1200;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud1800:
					retVal = (int?)1800;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud2400:
					retVal = (int?)2400;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud4800:
					retVal = (int?)4800;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud9600:
					retVal = (int?)9600;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud19200:
					retVal = (int?)19200;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud38400:
					retVal = (int?)38400;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud57600:
					retVal = (int?)57600;
					break;
				case BusinessLogic.Interfaces.BaudrateType.baud115200:
					retVal = (int?)115200;
					break;
				// The fallback of 19200 matches the fallback in ConvertNullableIntToBaudrateType.
				default:
					retVal = (int?)19200;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Null and any non-standard rate, for example 14400, read back as baud19200. An
		/// unrecognized stored speed therefore cannot be told apart from a real 19200.
		/// </summary>
		public static BusinessLogic.Interfaces.BaudrateType ConvertNullableIntToBaudrateType(int? value)
		{
			BusinessLogic.Interfaces.BaudrateType retVal = new BusinessLogic.Interfaces.BaudrateType();

			switch (value)
			{
				case 50:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud50;
					break;
				case 75:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud75;
					break;
				case 110:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud110;
					break;
				case 134:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud134;
					break;
				case 150:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud150;
					break;
				case 200:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud200;
					break;
				case 300:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud300;
					break;
				case 600:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud600;
					break;
				case 1200:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud1200;
					break;
				case 1800:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud1800;
					break;
				case 2400:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud2400;
					break;
				case 4800:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud4800;
					break;
				case 9600:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud9600;
					break;
				case 19200:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud19200;
					break;
				case 38400:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud38400;
					break;
				case 57600:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud57600;
					break;
				case 115200:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud115200;
					break;
				default:
					retVal = BusinessLogic.Interfaces.BaudrateType.baud19200;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// NotSet maps to null. The codes 0..7 run from None to PerDryCal, and Unknown also gives
		/// null.
		/// </summary>
		public static int? ConvertGcResultStorageTypeToNullableInt(BusinessLogic.Interfaces.ResultStorageType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ResultStorageType.NotSet:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.None:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.PerStream:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.PerCycle:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.PerCalibration:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.PerValidation:
					retVal = (int?)4;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.PerValAuto:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.PerVerify:
					retVal =(int?)6;
					break;
				case BusinessLogic.Interfaces.ResultStorageType.PerDryCal:
					retVal =(int?)7;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Null keeps the zero-valued default, and numbers outside 0..7 become Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ResultStorageType ConvertNullableIntToGcResultStorageType(int? value)
		{
			BusinessLogic.Interfaces.ResultStorageType retVal = new BusinessLogic.Interfaces.ResultStorageType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ResultStorageType.None;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.ResultStorageType.PerStream;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ResultStorageType.PerCycle;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.ResultStorageType.PerCalibration;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.ResultStorageType.PerValidation;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.ResultStorageType.PerValAuto;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.ResultStorageType.PerVerify;
					break;
                case 7:
					retVal = BusinessLogic.Interfaces.ResultStorageType.PerDryCal;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ResultStorageType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// 0 means Final, 1 Temporary and 2 Unfinalized. NotSet and Unknown give null.
		/// </summary>
		public static int? ConvertResultTypeToNullableInt(BusinessLogic.Interfaces.ResultType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ResultType.NotSet:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.ResultType.Final:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.ResultType.Temporary:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.ResultType.Unfinalized:
					retVal = (int?)2;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Null keeps the zero-valued default, and other numbers become Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ResultType ConvertNullableIntToResultType(int? value)
		{
			BusinessLogic.Interfaces.ResultType retVal = new BusinessLogic.Interfaces.ResultType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ResultType.Final;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.ResultType.Temporary;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ResultType.Unfinalized;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ResultType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// All maps to null, so null here means "no compare filter". The codes skip from 2 to 8 for
		/// CompareAreaPercent.
		/// </summary>
		public static int? ConvertCompareStateToNullableInt(BusinessLogic.Interfaces.CompareState value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.CompareState.All:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.CompareState.CompareConcentration:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.CompareState.CompareRetentionTime:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.CompareState.CompareArea:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.CompareState.CompareAreaPercent:
					retVal = (int?)8;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Not a full inverse of the method above. Null does not give back All but the zero-valued
		/// default, and unrecognized numbers become NotSet rather than an Unknown member.
		/// </summary>
		public static BusinessLogic.Interfaces.CompareState ConvertNullableIntToCompareState(int? value)
		{
			BusinessLogic.Interfaces.CompareState retVal = new BusinessLogic.Interfaces.CompareState();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.CompareState.CompareConcentration;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.CompareState.CompareRetentionTime;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.CompareState.CompareArea;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.CompareState.CompareAreaPercent;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.CompareState.NotSet;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// 0 is OK, -1 Warning and -2 Failed. Positive numbers and values below -2 become Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ResultStatusType ConvertNullableIntToResultStatusType(int? value)
		{
			BusinessLogic.Interfaces.ResultStatusType retVal = new BusinessLogic.Interfaces.ResultStatusType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ResultStatusType.OK;
					break;
				case -1:
					retVal = BusinessLogic.Interfaces.ResultStatusType.Warning;
					break;
				case -2:
					retVal = BusinessLogic.Interfaces.ResultStatusType.Failed;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ResultStatusType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// NotSet and Unknown give null.
		/// </summary>
		public static int? ConvertResultStatusTypeToNullableInt(BusinessLogic.Interfaces.ResultStatusType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ResultStatusType.NotSet:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.ResultStatusType.OK:
					retVal = (int?)0;
					break;
				case BusinessLogic.Interfaces.ResultStatusType.Warning:
					retVal = (int?)-1;
					break;
				case BusinessLogic.Interfaces.ResultStatusType.Failed:
					retVal = (int?)-2;
					break;
			}

			return retVal;
		}

        /// <summary>
        /// Host codes are 1..9. NotSet and Unknown give null.
        /// </summary>
        public static int? ConvertHostTypeToNullableInt(BusinessLogic.Interfaces.HostType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.HostType.NotSet:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.HostType.Auto:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.HostType.AutoCal:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.HostType.AutoVal:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.HostType.Line:
					retVal = (int?)4;
					break;
				case BusinessLogic.Interfaces.HostType.LineCal:
					retVal = (int?)5;
					break;
				case BusinessLogic.Interfaces.HostType.LineVal:
					retVal = (int?)6;
					break;
				case BusinessLogic.Interfaces.HostType.OPCDA:
					retVal = (int?)7;
					break;
				case BusinessLogic.Interfaces.HostType.Modbus:
					retVal = (int?)8;
					break;
				case BusinessLogic.Interfaces.HostType.DaqMx:
					retVal = (int?)9;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// A stored 0 is not a host code and becomes Unknown, while null keeps the zero-valued
		/// default.
		/// </summary>
		public static BusinessLogic.Interfaces.HostType ConvertNullableIntToHostType(int? value)
		{
			BusinessLogic.Interfaces.HostType retVal = new BusinessLogic.Interfaces.HostType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.HostType.Auto;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.HostType.AutoCal;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.HostType.AutoVal;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.HostType.Line;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.HostType.LineCal;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.HostType.LineVal;
					break;
				case 7:
					retVal = BusinessLogic.Interfaces.HostType.OPCDA;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.HostType.Modbus;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.HostType.DaqMx;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.HostType.Unknown;
					break;
			}

			return retVal;
		}


		/// <summary>
		/// Program status codes mix signs: -1 and -2 for No_Comms and Standby, and 0..2 for Running
		/// through Backup.
		/// </summary>
		public static int? ProgramStatusTypeMapToDao(BusinessLogic.Interfaces.ProgramStatusType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ProgramStatusType.NotSet:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.ProgramStatusType.No_Comms:
					retVal =-1;
					break;
				case BusinessLogic.Interfaces.ProgramStatusType.Standby:
					retVal =-2;
					break;
				case BusinessLogic.Interfaces.ProgramStatusType.Running:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.ProgramStatusType.Overrun_Aborted:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.ProgramStatusType.Backup:
					retVal = 2;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Null keeps the zero-valued default. Numbers other than -2..2 become Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ProgramStatusType ProgramStatusTypeMapToDto(int? value)
		{
			BusinessLogic.Interfaces.ProgramStatusType retVal = new BusinessLogic.Interfaces.ProgramStatusType();

			switch (value)
			{
				case -1:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.No_Comms;
					break;
				case -2:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.Standby;
					break;
				case 0:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.Running;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.Overrun_Aborted;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.Backup;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ProgramStatusType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// The codes skip 10 and 11, and Scripting uses 32. These gaps must match
		/// ProgramDbFunctionTypeMapToDto.
		/// </summary>
		public static int? ProgramDbFunctionTypeMapToDao(BusinessLogic.Interfaces.ProgramDbFunctionType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ProgramDbFunctionType.NotSet:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.PPCcmd:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.LAScmd:
					retVal = 2;
					break;
                case BusinessLogic.Interfaces.ProgramDbFunctionType.IOHcmd:
					retVal = 3;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.MAScmd:
					retVal = 4;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.POPcmd:
					retVal = 5;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.TOPcmd:
					retVal = 6;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.Analyzer:
					retVal = 7;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.Control:
					retVal = 8;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.Store:
					retVal = 9;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.Alarm:
					retVal = 12;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.Status:
					retVal = 13;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.Password:
					retVal = 14;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.Edit:
					retVal = 15;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.Maxum:
					retVal = 16;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.Actions:
					retVal = 17;
					break;
				case BusinessLogic.Interfaces.ProgramDbFunctionType.AIAD:
					retVal = 18;
                    break;
                case BusinessLogic.Interfaces.ProgramDbFunctionType.Scripting:
                    retVal = 32;
                    break;

            }

            return retVal;
		}

		/// <summary>
		/// A stored 10, 11 or any other unlisted number becomes Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ProgramDbFunctionType ProgramDbFunctionTypeMapToDto(int? value)
		{
			BusinessLogic.Interfaces.ProgramDbFunctionType retVal = new BusinessLogic.Interfaces.ProgramDbFunctionType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.PPCcmd;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.LAScmd;
					break;
                case 3:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.IOHcmd;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.MAScmd;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.POPcmd;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.TOPcmd;
					break;
				case 7:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Analyzer;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Control;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Store;
					break;
				case 12:
					retVal =BusinessLogic.Interfaces.ProgramDbFunctionType.Alarm;
					break;
				case 13:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Status;
					break;
				case 14:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Password;
					break;
				case 15:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Edit;
					break;
				case 16:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Maxum;
					break;
				case 17:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Actions;
					break;
				case 18:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.AIAD;
					break;
				case 32:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Scripting;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ProgramDbFunctionType.Unknown;
					break;

			}

			return retVal;
		}

        /// <summary>
        /// 1 is StepByStep and 2 is PastEvents. Other members give null.
        /// </summary>
        public static int? ProgramExecutionTypeMapToDao(BusinessLogic.Interfaces.ProgramExecutionType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ProgramExecutionType.NotSet:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.ProgramExecutionType.StepByStep:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.ProgramExecutionType.PastEvents:
					retVal = 2;
					break;
			}
			return retVal;
		}

        /// <summary>
        /// Null keeps the zero-valued default, and other numbers become Unknown.
        /// </summary>
        public static BusinessLogic.Interfaces.ProgramExecutionType ProgramExecutionTypeMapToDto(int? value)
		{
			BusinessLogic.Interfaces.ProgramExecutionType retVal = new BusinessLogic.Interfaces.ProgramExecutionType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.ProgramExecutionType.StepByStep;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ProgramExecutionType.PastEvents;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ProgramExecutionType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// 0 is Abort, 1 Ignore and 2 Next_Stream. NotSet and Unknown give null.
		/// </summary>
		public static int? ProgramOverrunOptionTypeMapToDao(BusinessLogic.Interfaces.ProgramOverrunOptionType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ProgramOverrunOptionType.NotSet:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.ProgramOverrunOptionType.Abort:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.ProgramOverrunOptionType.Ignore:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.ProgramOverrunOptionType.Next_Stream:
					retVal = 2;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Null keeps the zero-valued default, and other numbers become Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.ProgramOverrunOptionType ProgramOverrunOptionTypeMapToDto(int? value)
		{
			BusinessLogic.Interfaces.ProgramOverrunOptionType retVal = new BusinessLogic.Interfaces.ProgramOverrunOptionType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ProgramOverrunOptionType.Abort;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.ProgramOverrunOptionType.Ignore;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.ProgramOverrunOptionType.Next_Stream;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ProgramOverrunOptionType.Unknown;
					break;
			}
			return retVal;
		}




        /// <summary>
        /// The match is exact and case-sensitive, so "b" or " B" become NotSet. A null string also
        /// falls to default and gives NotSet.
        /// </summary>
        public static BusinessLogic.Interfaces.ModbusDataType MapStringToModbusDataType(string input)
		{
			BusinessLogic.Interfaces.ModbusDataType retVal;
			switch (input)
			{
				case "B":
					retVal = BusinessLogic.Interfaces.ModbusDataType.B;
					break;
				case "E":
					retVal = BusinessLogic.Interfaces.ModbusDataType.E;
					break;
				case "I":
					retVal = BusinessLogic.Interfaces.ModbusDataType.I;
					break;
				case "Q":
					retVal = BusinessLogic.Interfaces.ModbusDataType.Q;
					break;
				case "R":
					retVal = BusinessLogic.Interfaces.ModbusDataType.R;
					break;
				case "S":
					retVal = BusinessLogic.Interfaces.ModbusDataType.S;
					break;
                case "D":
                    retVal = BusinessLogic.Interfaces.ModbusDataType.D;
                    break;
                default:
					retVal = BusinessLogic.Interfaces.ModbusDataType.NotSet;
					break;
			}

			return retVal;
		}



		/// <summary>
		/// Unlike the numeric converters, this one throws NotSupportedException for NotSet or any
		/// unlisted member instead of returning null, so callers must not pass an unset type.
		/// </summary>
		public static string MapModbusDataTypeToString(BusinessLogic.Interfaces.ModbusDataType input)
		{
			string retVal;
			switch (input)
			{
				case BusinessLogic.Interfaces.ModbusDataType.B:
					retVal = "B";
					break;
				case BusinessLogic.Interfaces.ModbusDataType.E:
					retVal = "E";
					break;
				case BusinessLogic.Interfaces.ModbusDataType.I:
					retVal = "I";
					break;
				case BusinessLogic.Interfaces.ModbusDataType.Q:
					retVal = "Q";
					break;
				case BusinessLogic.Interfaces.ModbusDataType.R:
					retVal = "R";
					break;
				case BusinessLogic.Interfaces.ModbusDataType.S:
					retVal = "S";
					break;
                case BusinessLogic.Interfaces.ModbusDataType.D:
                    retVal = "D";
                    break;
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
			// Each member is written as its own name in upper case. It must match the literals in
			// MapStringToModbusItemType exactly.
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
				// NotSet and any unlisted member throw, so an unset item type cannot be saved
				// through this method.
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
            BusinessLogic.Interfaces.ModbusItemType retVal;
			// Case-sensitive exact match. Null, an empty string, and any unknown or lower-case
			// name all give NotSet without an error.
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
				default:
                    retVal = BusinessLogic.Interfaces.ModbusItemType.NotSet;
					break;
			}

            return retVal;
        }

        /// <summary>
        /// 1 is RunSequence, 2 ShutDownSequence, 3 FileLoadOn and 4 FileLoadOff. NotSet and Unknown
        /// give null.
        /// </summary>
        public static int? ConvertSequenceTypeToNullableInt(BusinessLogic.Interfaces.SequenceType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.SequenceType.NotSet:
					retVal = (int?)null;
					break;
				case BusinessLogic.Interfaces.SequenceType.RunSequence:
					retVal = (int?)1;
					break;
				case BusinessLogic.Interfaces.SequenceType.ShutDownSequence:
					retVal = (int?)2;
					break;
				case BusinessLogic.Interfaces.SequenceType.FileLoadOn:
					retVal = (int?)3;
					break;
				case BusinessLogic.Interfaces.SequenceType.FileLoadOff:
					retVal = (int?)4;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Null keeps the zero-valued default, and numbers outside 1..4 become Unknown.
		/// </summary>
		public static BusinessLogic.Interfaces.SequenceType ConvertNullableIntToSequenceType(int? value)
		{
			BusinessLogic.Interfaces.SequenceType retVal = new BusinessLogic.Interfaces.SequenceType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.SequenceType.RunSequence;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.SequenceType.ShutDownSequence;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.SequenceType.FileLoadOn;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.SequenceType.FileLoadOff;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.SequenceType.Unknown;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// 0 is Alarm and 1 is Warning. Other members give null.
		/// </summary>
		public static int? StatusOptionTypeMapToDao(BusinessLogic.Interfaces.StatusOptionType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.StatusOptionType.NotSet:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.StatusOptionType.Alarm:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.StatusOptionType.Warning:
					retVal = 1;
					break;
			}
			return retVal;
		}

        /// <summary>
        /// Null keeps the zero-valued default, and other numbers become Unknown.
        /// </summary>
        public static BusinessLogic.Interfaces.StatusOptionType StatusOptionTypeMapToDto(int? value)
		{
			BusinessLogic.Interfaces.StatusOptionType retVal = new BusinessLogic.Interfaces.StatusOptionType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.StatusOptionType.Alarm;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.StatusOptionType.Warning;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.StatusOptionType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// The codes come in separated bands: 1..40, 50..60, 80..81, 100..101, 300..314 and
		/// 400..430. Inside the upper bands only the listed numbers are used, for example 310 but
		/// not 305. Unknown and unlisted members give null.
		/// </summary>
		public static int? SourceAttributeTypeMapToDao(BusinessLogic.Interfaces.SourceAttributeType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.SourceAttributeType.NotSet:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.ApplicationActive:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.ValidationActive:
					retVal = 2;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.ValidationEnable:
					retVal = 3;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.ManualCalDone:
					retVal = 4;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AutoCalibActive:
					retVal = 5;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AutoCalibEnable:
					retVal = 6;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AutoCalDone:
					retVal = 7;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.ValidationGroup:
					retVal = 8;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.ProtectOn:
					retVal = 9;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.MUNOk:
					retVal = 10;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.SystemR10Ok:
					retVal = 11;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.MethodOpen:
					retVal = 12;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.SampleG:
					retVal = 13;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.HoldActive:
					retVal = 14;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.SystemOk:
					retVal = 15;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.StreamOk:
					retVal = 16;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.SampleT:
					retVal = 17;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.RunOrSA:
					retVal = 18;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.CalibrationGroup:
					retVal = 19;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.MasterCal:
					retVal = 20;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.SystemOpStatus:
					retVal = 21;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.ComSupStatus:
					retVal = 22;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.InAbortST:
					retVal = 23;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.SimulationMode:
					retVal = 24;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmAll:
					retVal = 25;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmLowFlow:
					retVal = 26;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmLowPressure:
					retVal = 27;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmControllerTemperature:
					retVal = 28;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmIgnited:
					retVal = 29;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmLockedOut:
					retVal = 30;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmAutoCal:
					retVal = 31;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmDetectorRange:
					retVal = 32;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmBackflush:
					retVal = 33;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmFactoryCalCheck:
					retVal = 34;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmFlameOut:
					retVal = 35;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmFID:
					retVal = 36;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmTCD:
					retVal = 37;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmECD:
					retVal = 38;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.SequenceIdle:
					retVal = 39;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.SimulationType:
					retVal = 40;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.FidActive:
					retVal = 50;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.FidBaseActive:
					retVal = 51;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.FidBaseReady:
					retVal = 52;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.FidStatus:
					retVal = 53;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.FidSPSetPoint:
					retVal = 54;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.FidIgnitorReady:
					retVal = 55;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.TcdActive:
					retVal = 56;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.TcdBaseActive:
					retVal = 57;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.TcdBaseReady:
					retVal = 58;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EcdActive:
					retVal = 59;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.EcdBaseActive:
					retVal = 60;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.RGPreclickHold:
					retVal = 80;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.RGOverlapValervalve:
					retVal = 81;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.TcGasPreclickHold:
					retVal = 100;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.TcGasOverlapValvevalve:
					retVal = 101;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmStatus:
					retVal = 300;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmAbort:
					retVal = 310;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmCurrent:
					retVal = 311;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmMax:
					retVal = 312;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmTotal:
					retVal = 313;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.AlarmClearOnLatch:
					retVal = 314;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.LogStatus:
					retVal = 400;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.LogAlarmTime:
					retVal = 401;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.LogMaxTime:
					retVal = 410;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.LogMinTime:
					retVal = 420;
					break;
				case BusinessLogic.Interfaces.SourceAttributeType.LogLimit:
					retVal = 430;
					break;


			}
			
			return retVal;
		}

		/// <summary>
		/// Any number outside the listed codes, such as 41 or 305, becomes Unknown. Null keeps the
		/// zero-valued default. New attributes need a case here and in SourceAttributeTypeMapToDao.
		/// </summary>
		public static BusinessLogic.Interfaces.SourceAttributeType SourceAttributeTypeMapToDto(int? value)
		{
			BusinessLogic.Interfaces.SourceAttributeType retVal = new BusinessLogic.Interfaces.SourceAttributeType();

			switch (value)
			{
				case 1:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.ApplicationActive;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.ValidationActive;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.ValidationEnable;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.ManualCalDone;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AutoCalibActive;
					break;
				case 6:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AutoCalibEnable;
					break;
				case 7:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AutoCalDone;
					break;
				case 8:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.ValidationGroup;
					break;
				case 9:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.ProtectOn;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.MUNOk;
					break;
				case 11:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.SystemR10Ok;
					break;
				case 12:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.MethodOpen;
					break;
				case 13:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.SampleG;
					break;
				case 14:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.HoldActive;
					break;
				case 15:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.SystemOk;
					break;
				case 16:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.StreamOk;
					break;
				case 17:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.SampleT;
					break;
				case 18:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.RunOrSA;
					break;
				case 19:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.CalibrationGroup;
					break;
				case 20:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.MasterCal;
					break;
				case 21:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.SystemOpStatus;
					break;
				case 22:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.ComSupStatus;
					break;
				case 23:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.InAbortST;
					break;
				case 24:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.SimulationMode;
					break;
				case 25:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmAll;
					break;
				case 26:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmLowFlow;
					break;
				case 27:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmLowPressure;
					break;
				case 28:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmControllerTemperature;
					break;
				case 29:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmIgnited;
					break;
				case 30:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmLockedOut;
					break;
				case 31:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmAutoCal;
					break;
				case 32:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmDetectorRange;
					break;
				case 33:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmBackflush;
					break;
				case 34:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmFactoryCalCheck;
					break;
				case 35:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmFlameOut;
					break;
				case 36:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmFID;
					break;
				case 37:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmTCD;
					break;
				case 38:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmECD;
					break;
				case 39:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.SequenceIdle;
					break;
				case 40:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.SimulationType;
					break;
				case 50:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.FidActive;
					break;
				case 51:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.FidBaseActive;
					break;
				case 52:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.FidBaseReady;
					break;
				case 53:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.FidStatus;
					break;
				case 54:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.FidSPSetPoint;
					break;
				case 55:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.FidIgnitorReady;
					break;
				case 56:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.TcdActive;
					break;
				case 57:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.TcdBaseActive;
					break;
				case 58:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.TcdBaseReady;
					break;
				case 59:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EcdActive;
					break;
				case 60:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.EcdBaseActive;
					break;
				case 80:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.RGPreclickHold;
					break;
				case 81:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.RGOverlapValervalve;
					break;
				case 100:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.TcGasPreclickHold;
					break;
				case 101:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.TcGasOverlapValvevalve;
					break;
				case 300:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmStatus;
					break;
				case 310:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmAbort;
					break;
				case 311:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmCurrent;
					break;
				case 312:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmMax;
					break;
				case 313:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmTotal;
					break;
				case 314:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.AlarmClearOnLatch;
					break;
				case 400:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.LogStatus;
					break;
				case 401:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.LogAlarmTime;
					break;
				case 410:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.LogMaxTime;
					break;
				case 420:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.LogMinTime;
					break;
				case 430:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.LogLimit;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.SourceAttributeType.Unknown;
					break;


			}
			return retVal;
		}
		/// <summary>
		/// The stored value is the scan interval in seconds: 0, 5, 10, 15, 30 or 60.
		/// </summary>
		public static int? ScanOptionTypeMapToDao(BusinessLogic.Interfaces.ScanOptionType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.ScanOptionType.NotSet:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.Second0:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.Second5:
					retVal = 5;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.Second10:
					retVal =10;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.Second15:
					retVal = 15;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.Second30:
					retVal = 30;
					break;
				case BusinessLogic.Interfaces.ScanOptionType.Second60:
					retVal = 60;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// A stored interval not on the list, for example 20, becomes Unknown rather than the
		/// nearest option.
		/// </summary>
		public static BusinessLogic.Interfaces.ScanOptionType ScanOptionTypeMapToDto(int? value)
		{
			BusinessLogic.Interfaces.ScanOptionType retVal = new BusinessLogic.Interfaces.ScanOptionType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Second0;
					break;
				case 5:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Second5;
					break;
				case 10:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Second10;
					break;
				case 15:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Second15;
					break;
				case 30:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Second30;
					break;
				case 60:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Second60;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.ScanOptionType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// 0 is Disable, and failures are negative from -1 to -3. NotSet and Unknown give null.
		/// </summary>
		public static int? SneStatusTypeMapToDao(BusinessLogic.Interfaces.SneStatusType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.SneStatusType.NotSet:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.SneStatusType.Disable:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.SneStatusType.Fail:
					retVal = -1;
					break;
				case BusinessLogic.Interfaces.SneStatusType.NoComm:
					retVal = -2;
					break;
				case BusinessLogic.Interfaces.SneStatusType.NoPCOMM:
					retVal = -3;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Positive numbers and values below -3 become Unknown. Null keeps the zero-valued default.
		/// </summary>
		public static BusinessLogic.Interfaces.SneStatusType SneStatusTypeMapToDto(int? value)
		{
			BusinessLogic.Interfaces.SneStatusType retVal = new BusinessLogic.Interfaces.SneStatusType();

			switch (value)
			{
				case 0:
					retVal = BusinessLogic.Interfaces.SneStatusType.Disable;
					break;
				case -1:
					retVal = BusinessLogic.Interfaces.SneStatusType.Fail;
					break;
				case -2:
					retVal = BusinessLogic.Interfaces.SneStatusType.NoComm;
					break;
				case -3:
					retVal = BusinessLogic.Interfaces.SneStatusType.NoPCOMM;
					break;
				case null:
					break;
				default:
					retVal = BusinessLogic.Interfaces.SneStatusType.Unknown;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// The codes 0..4 are contiguous, then RefGas is 64 and Electronic is 128. Keep them in
		/// step with SneTypeMapToDto.
		/// </summary>
		public static int? SneTypeMapToDao(BusinessLogic.Interfaces.SneType value)
		{
			int? retVal = null;

			switch (value)
			{
				case BusinessLogic.Interfaces.SneType.NotSet:
					retVal = null;
					break;
				case BusinessLogic.Interfaces.SneType.AIOPneu:
					retVal = 0;
					break;
				case BusinessLogic.Interfaces.SneType.DIAIO:
					retVal = 1;
					break;
				case BusinessLogic.Interfaces.SneType.RGCarrierPneu:
					retVal = 2;
					break;
				case BusinessLogic.Interfaces.SneType.SpareCarrierPneu:
					retVal = 3;
					break;
				case BusinessLogic.Interfaces.SneType.TCGasPneu:
					retVal = 4;
					break;
				case BusinessLogic.Interfaces.SneType.RefGas:
					retVal = 64;
					break;
				case BusinessLogic.Interfaces.SneType.Electronic:
					retVal = 128;
					break;
			}
			return retVal;
		}

        /// <summary>
        /// Numbers between 5 and 63, or any other unlisted value, become Unknown.
        /// </summary>
        public static BusinessLogic.Interfaces.SneType SneTypeMapToDto(int? value)
		{
			BusinessLogic.Interfaces.SneType retVal = new BusinessLogic.Interfaces.SneType();

			switch (value)
			{
                case 0:
					retVal = BusinessLogic.Interfaces.SneType.AIOPneu;
					break;
				case 1:
					retVal = BusinessLogic.Interfaces.SneType.DIAIO;
					break;
				case 2:
					retVal = BusinessLogic.Interfaces.SneType.RGCarrierPneu;
					break;
				case 3:
					retVal = BusinessLogic.Interfaces.SneType.SpareCarrierPneu;
					break;
				case 4:
					retVal = BusinessLogic.Interfaces.SneType.TCGasPneu;
					break;
				case 64:
					retVal = BusinessLogic.Interfaces.SneType.RefGas;
					break;
				case 128:
					retVal = BusinessLogic.Interfaces.SneType.Electronic;
					break;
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
