/*
 * Modbus item kinds. NULL is 0 and the rest count up implicitly, from RESULT 1 to DATETIME 30.
 * Inserting a member therefore renumbers every later one.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ModbusItemType
    {
        NULL = 0,
        RESULT,
        CYCLELENGTH,
        EUHI,
        RDME,
        SELECTSTREAM,
        SKIPSTREAM,
        DEDICATEDSTREAM,
        CURRENTSTREAM,
        ANALYZERSTATUS,
        DCHG,
        ECHG,
        STANDBY,
        CALIBRATE,
        PROGRAMRUN,
        DOREAD,
        DOSET,
        DIREAD,
        AIREAD,
        ALARM,
        CLEARALARM,
        SCSEC,
        SCMIN,
        SCHR,
        SCDAY,
        SCMON,
        SCDOW,
        SCYR,
        DATE,
        TIME,
        DATETIME
    }
}
