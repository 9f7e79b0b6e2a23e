/*
 * Formats a timestamp as time only ("T") when its date is today, and otherwise as full date and
 * time ("G").
 */
using System;

namespace Siemens.MelveTra.GC.Reporting
    {
    public static class DateTimeEx
        {
        public static string ShortestString(this DateTime dt)
            {
            if (dt.Date == DateTime.Today)
                return dt.ToString("T");
            else
                return dt.ToString("G");
            }

        }

    }
