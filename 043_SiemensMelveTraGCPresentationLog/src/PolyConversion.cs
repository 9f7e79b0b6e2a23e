using System;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Conversions of values as the analyzer's real-time database stores them in binary blocks.
    /// </summary>
    public static class PolyConversion
    {
        /// <summary>
        /// Reads a date and time of the database: two big-endian 32-bit words, the minutes since
        /// 0001-01-01 and the microseconds within that minute. As the database client does, a
        /// time later than 1752-09-14 is two days early in that count (the calendar change), so
        /// two days are taken off.
        /// </summary>
        public static DateTime ConvToDateTimeTicks(byte[] value)
        {
            long minutes = ReadUInt32BigEndian(value, 0);
            long microseconds = ReadUInt32BigEndian(value, 4);
            long ticks = ((minutes * 60000000L) + microseconds) * 10;
            if (ticks > 552784608000000000L)
            {
                ticks -= 1728000000000L;
            }
            return DateTime.MinValue.AddTicks(ticks);
        }

        private static uint ReadUInt32BigEndian(byte[] value, int offset)
        {
            return ((uint)value[offset] << 24) | ((uint)value[offset + 1] << 16) | ((uint)value[offset + 2] << 8) | value[offset + 3];
        }
    }
}
