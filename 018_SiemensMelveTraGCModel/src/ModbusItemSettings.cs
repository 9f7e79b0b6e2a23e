/*
 * Holds a fixed table that maps each ModbusItemType to a GcModbusItemTypeInfo, filled once by the
 * static constructor, plus named range strings exposed for common value kinds. Each entry pairs a
 * start address with the address spans it may use, five flags and the data types it allows.
 * Entries that allow only Boolean start at 1 within the 00001 spans, while entries without Boolean
 * start at 20001 or higher.
 */
using System.Windows;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.Model
{
    public class ModbusItemSettings
    {
        /// <summary>
        /// Spans of five-digit addresses as comma-separated text; the digits in each name list the
        /// leading digits of the spans it covers.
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
        /// The static constructor fills this before any member of the class is first used; looking
        /// up a type that was never assigned throws KeyNotFoundException through the indexer.
        /// </summary>
        public static Dictionary<ModbusItemType, GcModbusItemTypeInfo> ModbusItemTypes;

        /// <summary>
        /// ScaledResultRange and IntegerRange return the same span, 30001-49999, and every entry
        /// below that allows Scaled has a range covering it.
        /// </summary>
        public static string ScaledResultRange { get { return range_3_4____; } }
        public static string SwappedResultRange { get { return range_2_4____; } }
        public static string ResultRange { get { return range_4_7____; } }
        public static string BooleanRange { get { return range_0_1____; } }
        public static string IntegerRange { get { return range_3_4____; } }

        /// <summary>
        /// Runs once, before the first access to ModbusItemTypes or any of the range properties.
        /// </summary>
        static ModbusItemSettings()
        {
            ModbusItemTypes = new Dictionary<ModbusItemType, GcModbusItemTypeInfo>();

            // Arguments in order are start address, allowed spans, five flags and allowed data
            // types. The start always lies inside one of the spans, e.g. 40001 within 40001-49999
            // here, though not always in the lowest one.
            ModbusItemTypes[ModbusItemType.RESULT] = new GcModbusItemTypeInfo(40001, range_2_3_4_7, false, true, true, true, true, new List<ModbusDataType>() { ModbusDataType.Real, ModbusDataType.Integer, ModbusDataType.Scaled });
            // CYCLELENGTH, CURRENTSTREAM and ANALYZERSTATUS have identical settings, with the
            // fourth and fifth flags cleared.
            ModbusItemTypes[ModbusItemType.CYCLELENGTH] = new GcModbusItemTypeInfo(30001, range_3_4____, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Integer, ModbusDataType.Scaled });
            ModbusItemTypes[ModbusItemType.SCYR] = new GcModbusItemTypeInfo(40001, range_4______, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Integer });
            // EUHI and AIREAD share their settings: start 20001 in the four-span range, with Real
            // or Integer allowed.
            ModbusItemTypes[ModbusItemType.EUHI] = new GcModbusItemTypeInfo(20001, range_2_3_4_7, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Real, ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.AIREAD] = new GcModbusItemTypeInfo(20001, range_2_3_4_7, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Real, ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.DCHG] = new GcModbusItemTypeInfo(40001, range_3_4____, false, true, true, true, true, new List<ModbusDataType>() { ModbusDataType.Integer });
            // Boolean items start at 1 and use the 00001-09999 or 00001-19999 spans; DATE and
            // DATETIME also allow Integer and add the 30001-49999 span.
            ModbusItemTypes[ModbusItemType.DOSET] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Boolean });
            ModbusItemTypes[ModbusItemType.DOREAD] = new GcModbusItemTypeInfo(1, range_0______, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Boolean });
            ModbusItemTypes[ModbusItemType.DIREAD] = new GcModbusItemTypeInfo(1, range_0______, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Boolean });
            ModbusItemTypes[ModbusItemType.CURRENTSTREAM] = new GcModbusItemTypeInfo(30001, range_3_4____, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Integer, ModbusDataType.Scaled });
            ModbusItemTypes[ModbusItemType.DATE] = new GcModbusItemTypeInfo(1, range_0_1_3_4, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Boolean, ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.ANALYZERSTATUS] = new GcModbusItemTypeInfo(30001, range_3_4____, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Integer, ModbusDataType.Scaled });
            ModbusItemTypes[ModbusItemType.SELECTSTREAM] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Boolean });
            ModbusItemTypes[ModbusItemType.SKIPSTREAM] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Boolean });
            ModbusItemTypes[ModbusItemType.DEDICATEDSTREAM] = new GcModbusItemTypeInfo(1, range_0______, false, true, true, false, false, new List<ModbusDataType>() { ModbusDataType.Boolean });
            ModbusItemTypes[ModbusItemType.ALARM] = new GcModbusItemTypeInfo(1, range_0______, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Boolean });

            // The last flag is set only for RESULT, DCHG, ECHG, CALIBRATE, STANDBY, PROGRAMRUN and
            // RDME.
            ModbusItemTypes[ModbusItemType.ECHG] = new GcModbusItemTypeInfo(40001, range_4______, false, true, true, true, true, new List<ModbusDataType>() { ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.CALIBRATE] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, true, true, new List<ModbusDataType>() { ModbusDataType.Boolean });
            ModbusItemTypes[ModbusItemType.STANDBY] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, false, true, new List<ModbusDataType>() { ModbusDataType.Boolean });
            ModbusItemTypes[ModbusItemType.PROGRAMRUN] = new GcModbusItemTypeInfo(1, range_0_1____, false, true, true, false, true, new List<ModbusDataType>() { ModbusDataType.Boolean });
            // RDME is the only entry that starts at 70001, the top span of its range.
            ModbusItemTypes[ModbusItemType.RDME] = new GcModbusItemTypeInfo(70001, range_2_3_4_7, false, true, true, false, true, new List<ModbusDataType>() { ModbusDataType.Real, ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.DATETIME] = new GcModbusItemTypeInfo(1, range_0_1_3_4, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Boolean, ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.CLEARALARM] = new GcModbusItemTypeInfo(1, range_0______, false, true, true, true, false, new List<ModbusDataType>() { ModbusDataType.Boolean });

            // Every entry in this group clears all five flags and allows only Integer within
            // 40001-49999.
            ModbusItemTypes[ModbusItemType.SCSEC]     = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.TIME]         = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.SCMIN]      = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.SCHR]      = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Integer });
            // Indexer assignment replaces an existing key instead of throwing as Add would, so
            // this second TIME assignment leaves a single TIME entry with the same values.
            ModbusItemTypes[ModbusItemType.TIME]         = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.SCDAY]          = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.SCMON]      = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Integer });
            ModbusItemTypes[ModbusItemType.SCDOW]      = new GcModbusItemTypeInfo(40001, range_4______, false, false, false, false, false, new List<ModbusDataType>() { ModbusDataType.Integer });

            // Must follow the RESULT assignment, or the lookup throws; afterwards NULL resolves to
            // RESULT's settings.
            ModbusItemTypes[ModbusItemType.NULL] = ModbusItemTypes[ModbusItemType.RESULT];
        }
    }
}
