using System.Windows;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.Model
{
    public class ModbusItemSettings
    {
        /// <summary>
        /// Each constant name lists the leading register digits it allows, so range_0_1_3_4 spans
        /// 00001-19999 and 30001-49999; the trailing underscores only pad the names to one width.
        /// </summary>
        const string range_0______ = "00001-09999";
        const string range_0_1____ = "00001-19999";
        const string range_0_1_3_4 = "00001-19999, 30001-49999";
        const string range_2_3_4_7 = "20001-29999, 30001-39999, 40001-49999, 70001-79999";
        const string range_3_4____ = "30001-49999";
        const string range_4______ = "40001-49999";
        const string range_2_4____ = "20001-29999, 40001-49999";
        const string range_4_7____ = "40001-49999, 70001-79999";

        /// <summary>
        /// Keyed by item type and filled once by the static constructor; entries are shared, so
        /// changing one changes it for every caller that read it.
        /// </summary>
        public static Dictionary<ModbusItemType, GcModbusItemTypeInfo> ModbusItemTypes;

        /// <summary>
        /// Scaled results may sit in input or holding registers, 30001-49999.
        /// </summary>
        public static string ScaledResultRange { get { return range_3_4____; } }
        /// <summary>
        /// Swapped results are offered in the 2xxxx and 4xxxx blocks only.
        /// </summary>
        public static string SwappedResultRange { get { return range_2_4____; } }
        /// <summary>
        /// Plain results go to holding registers or the 7xxxx block.
        /// </summary>
        public static string ResultRange { get { return range_4_7____; } }
        /// <summary>
        /// Booleans stay in the coil and discrete input blocks, 00001-19999.
        /// </summary>
        public static string BooleanRange { get { return range_0_1____; } }
        public static string IntegerRange { get { return range_3_4____; } }

        /// <summary>
        /// Every first argument falls inside the range string passed with it, e.g. Basis starts at
        /// 30001 within 30001-49999 and AlgoCtrl at 70001 within the 7xxxx block.
        /// </summary>
        static ModbusItemSettings()
        {
            ModbusItemTypes = new Dictionary<ModbusItemType, GcModbusItemTypeInfo>();

            // Result is also reused below as the entry for undefined, so changing it changes both.
            ModbusItemTypes[ModbusItemType.Result] = new GcModbusItemTypeInfo(40001, range_2_3_4_7, false, true, true, true, true, new List<ModbusDataType>() { ModbusDataType.Float, ModbusDataType.Integer, ModbusDataType.UInteger });
            ModbusItemTypes[ModbusItemType.Basis] = new GcModbusItemTypeInfo(30001, range_3_4____, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Short, ModbusDataType.UInteger });
            // CalCoef allows only the holding block and a single UShort type.
            ModbusItemTypes[ModbusItemType.CalCoef] = new GcModbusItemTypeInfo(40001, range_4______, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.UShort });
            ModbusItemTypes[ModbusItemType.EngUnits] = new GcModbusItemTypeInfo(20001, range_2_3_4_7, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Float, ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.StdUnits] = new GcModbusItemTypeInfo(20001, range_2_3_4_7, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Float, ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.LimitRange] = new GcModbusItemTypeInfo(40001, range_3_4____, false, true, true, true, true, new List<ModbusDataType>() { ModbusDataType.Signed });
            // Items starting at 1 use coil addresses and are limited to the Coded type.
            ModbusItemTypes[ModbusItemType.GateHigh] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Coded });
            ModbusItemTypes[ModbusItemType.CmpGateLow] = new GcModbusItemTypeInfo(1, range_0______, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Coded });
            ModbusItemTypes[ModbusItemType.CmpGateHigh] = new GcModbusItemTypeInfo(1, range_0______, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Coded });
            ModbusItemTypes[ModbusItemType.SampleDryer] = new GcModbusItemTypeInfo(30001, range_3_4____, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Short, ModbusDataType.UInteger });
            // CurDate and GenId mix coil and register blocks, so they accept both Coded and Short.
            ModbusItemTypes[ModbusItemType.CurDate] = new GcModbusItemTypeInfo(1, range_0_1_3_4, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Coded, ModbusDataType.Short });
            ModbusItemTypes[ModbusItemType.BasisReq] = new GcModbusItemTypeInfo(30001, range_3_4____, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Short, ModbusDataType.UInteger });
            ModbusItemTypes[ModbusItemType.MfCmd] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Coded });
            ModbusItemTypes[ModbusItemType.MfResult] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Coded });
            ModbusItemTypes[ModbusItemType.MfCount] = new GcModbusItemTypeInfo(1, range_0______, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Coded });
            ModbusItemTypes[ModbusItemType.Diag] = new GcModbusItemTypeInfo(1, range_0______, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Coded });

            ModbusItemTypes[ModbusItemType.SourceTest] = new GcModbusItemTypeInfo(40001, range_4______, false, true, true, true, true, new List<ModbusDataType>() { ModbusDataType.Short });
            ModbusItemTypes[ModbusItemType.Calibration] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, true, true, new List<ModbusDataType>() { ModbusDataType.Coded });
            ModbusItemTypes[ModbusItemType.NoFlowRequests] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, false, true, new List<ModbusDataType>() { ModbusDataType.Coded });
            ModbusItemTypes[ModbusItemType.MaintMode] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, false, true, new List<ModbusDataType>() { ModbusDataType.Coded });
            ModbusItemTypes[ModbusItemType.AlgoCtrl] = new GcModbusItemTypeInfo(70001, range_2_3_4_7, false, true, true, false, true, new List<ModbusDataType>() { ModbusDataType.Float, ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.GenId] = new GcModbusItemTypeInfo(1, range_0_1_3_4, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Coded, ModbusDataType.Short });
            ModbusItemTypes[ModbusItemType.GenCommand] = new GcModbusItemTypeInfo(1, range_0______, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Coded });

            // This group passes false for all four flags and allows only Short in the holding
            // block.
            ModbusItemTypes[ModbusItemType.SampleDuration]     = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Short });
            ModbusItemTypes[ModbusItemType.TimeOffset]         = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Short });
            ModbusItemTypes[ModbusItemType.GenParameter1]      = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Short });
            ModbusItemTypes[ModbusItemType.GenParameter2]      = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Short });
            // TimeOffset is assigned a second time with the same values; the later assignment
            // wins.
            ModbusItemTypes[ModbusItemType.TimeOffset]         = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Short });
            ModbusItemTypes[ModbusItemType.MaxResult]          = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Short });
            ModbusItemTypes[ModbusItemType.GenParameter3]      = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Short });
            ModbusItemTypes[ModbusItemType.GenParameter4]      = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Short });

            // undefined shares the Result instance rather than a copy, so lookups for an unset
            // type act as Result.
            ModbusItemTypes[ModbusItemType.undefined] = ModbusItemTypes[ModbusItemType.Result];
        }
    }
}
