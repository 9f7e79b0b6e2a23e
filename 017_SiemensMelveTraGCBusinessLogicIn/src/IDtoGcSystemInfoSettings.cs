/*
 * Read-only system settings: daylight saving on and off strings, time zone offset in minutes west,
 * syslog flag and database save options.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSystemInfoSettings
    {
        Int32 Id { get; }
        String DaylightOn { get; }
        String DaylightOff { get; }
        Int32? TimeZoneMinutesWest { get; }
        Boolean SysLog { get; }
        String DbSaveOptions { get; }
    }
}
