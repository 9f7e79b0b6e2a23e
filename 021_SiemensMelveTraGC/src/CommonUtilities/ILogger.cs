/*
 * A logging contract for plain messages with an EventLogEntryType, and for ExceptionData with or
 * without a category.
 */
using System.Diagnostics;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public interface ILogger
    {
        void LogEvent( string message, EventLogEntryType eventLogEntryType );

        void LogException( ExceptionData ed );

        void LogException( ExceptionData ed, EventLogEntryType category );
    }
}
