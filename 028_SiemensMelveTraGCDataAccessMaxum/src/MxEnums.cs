/*
 * Enumerations used across the Maxum data access layer for alarm severity, analyzer device kind,
 * Modbus data and item kinds, and cycle events. Every member carries an explicit integer, so
 * renumbering a member changes the value that any cast to or from int produces.
 */
using System;
using System.ComponentModel;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    /// <summary>
    /// The CommonUtilities converter and the per-member display names (Info, Warnung, Fehler) are
    /// attached so that the converter can present these labels in place of the member names.
    /// </summary>
    [TypeConverter(typeof(EnumsAndComboBox.EnumTypeConverter))]
    public enum AlarmType { [EnumsAndComboBox.EnumDisplayName("Info")] Information = 0, [EnumsAndComboBox.EnumDisplayName("Warnung")] Warning = 1, [EnumsAndComboBox.EnumDisplayName("Fehler")] Error = 2 };
    public enum AnalyzerDeviceType { Unknown = 0, Maxum = 1, AdhAttachedAnalyzer = 2, NAU = 3, MicroSAM = 4, CGA = 5, Quantra = 6, PGC302 = 7, PGC202 = 8, PGC102 = 9, VirtualAnalyzer = 10, Optichrom = 11 }
    public enum ModbusDataType { NULL = 0, Boolean = 1, EUHI = 2, Integer = 3, SwappedReal = 4, Real = 5, Scaled = 6, DateTime = 7 }
    public enum ModbusItemType
    {
        NULL = 0,          // wird als NULL-Wert bei gelöschten Parameters geliefert. Die mi muss man aus der Db holen.
        RESULT = 1, CYCLELENGTH = 2, EUHI = 3, RDME = 4, SELECTSTREAM = 5, SKIPSTREAM = 6, DEDICATEDSTREAM = 7, CURRENTSTREAM = 8, ANALYZERSTATUS = 9, DCHG = 10, ECHG = 11,
        STANDBY = 12, CALIBRATE = 13, PROGRAMRUN = 14, DOREAD = 15, DOSET = 16, DIREAD = 17, AIREAD = 18, ALARM = 19, CLEARALARM = 20,
        SCSEC = 21, SCMIN = 22, SCHR = 23, SCDAY = 24, SCMON = 25, SCDOW = 26, SCYR = 27, DATE = 28, TIME = 29, DATETIME = 30
    }
    public enum CycleEventType { StartOfCycle = 0, ProgressInfo = 1, EndOfCycle = 2 }
}
