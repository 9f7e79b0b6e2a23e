/*
 * Writes application messages to the event log and to CS3Trace tracing. GetInstance hands each
 * managed thread its own Logging object from a lock-guarded map. Every instance shares a single
 * ILogger, an EventLogger created on first construction under its own lock, using the name from
 * LogName. LogEvent formats a message into the instance's buffer and passes it to that logger,
 * with the severity mapped to an event-log entry type. The TraceEvent* methods tag a message with
 * a section name and route it to the instance's CS3Trace according to severity.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public class Logging
    {
        // DefaultEventSourceName set to GasChromatographPortal
        private const string DEFAULT_LOGNAME = "GasChromatographPortal";

        /// <summary>
        /// Only assigned in the LogName getter, so LogName always yields DEFAULT_LOGNAME.
        /// </summary>
        private static string _logName = null;

        public static string LogName
        {
            get
            {
                if (_logName == null)
                {
                    _logName = DEFAULT_LOGNAME;
                }
                return _logName;
            }
        }

        // Member trace
        private CS3Trace _trace = new CS3Trace();

        // Only 1 EventLogger shared among all Loggings
        static private object _loggerInstanceLock = new object();
        /// <summary>
        /// Assigned once in the constructor and read without the lock by LogEvent and Logger. It
        /// stays null until the first GetInstance call constructs a Logging.
        /// </summary>
        static private ILogger _loggerInstance = null;

        // Only 1 Logging for each thread
        private static Dictionary<int, Logging> _loggingMap = new Dictionary<int, Logging>();

        /// <summary>
        /// Reused by every LogEvent call on this instance; because each thread gets its own
        /// instance from GetInstance, threads do not share this buffer through it.
        /// </summary>
        private StringBuilder formatedMessage = new StringBuilder();

        #region Construction

        /// <summary>
        /// Private so that instances come only from GetInstance. Monitor.Enter with lockWasTaken
        /// lets finally release the lock only if it was acquired, and the null check inside the
        /// lock keeps the shared EventLogger to a single creation.
        /// </summary>
        private Logging()
        {
            bool lockWasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(_loggerInstanceLock, ref lockWasTaken);
                {
                    if (_loggerInstance == null)
                    {
                        _loggerInstance = new EventLogger(LogName);
                    }
                }
            }
            finally
            {
                if (lockWasTaken)
                {
                    System.Threading.Monitor.Exit(_loggerInstanceLock);
                }
            }
        }

        #endregion // Construction

        #region singleton instance

        public static Logging GetInstance()
        {
            // The managed thread id is the map key. Entries are never removed, so a thread gets
            // the same instance on every call.
            int hash = System.Threading.Thread.CurrentThread.ManagedThreadId;
            // Dictionary is not thread-safe, so lookup and insertion by different threads are
            // serialized here. The constructor takes _loggerInstanceLock while this lock is held.
            lock (_loggingMap)
            {
                if (_loggingMap.ContainsKey(hash))
                {
                    return _loggingMap[hash];
                }

                Logging instance = new Logging();
                _loggingMap.Add(hash, instance);

                return instance;
            }
        }

        /// <summary>
        /// Returns the calling thread's regular instance, the same object GetInstance returns.
        /// </summary>
        public static Logging GetUnitTestInstance()
        {
            int hash = System.Threading.Thread.CurrentThread.ManagedThreadId;
            Logging instance = Logging.GetInstance();
            return instance;
        }

        /// <summary>
        /// Like GetUnitTestInstance, returns the same per-thread object as GetInstance.
        /// </summary>
        public static Logging GetPerformanceTestInstance()
        {
            int hash = System.Threading.Thread.CurrentThread.ManagedThreadId;
            Logging instance = Logging.GetInstance();
            return instance;
        }
        #endregion // singleton instance

        #region Property Utilities
        private System.Diagnostics.TraceEventType getTraceEventType(LoggingSeverity severity)
        {
            System.Diagnostics.TraceEventType traceEventType;
            switch (severity)
            {
                case LoggingSeverity.Verbose:
                    traceEventType = TraceEventType.Verbose;
                    break;
                case LoggingSeverity.Information:
                    traceEventType = TraceEventType.Information;
                    break;
                case LoggingSeverity.Warning:
                    traceEventType = TraceEventType.Warning;
                    break;
                case LoggingSeverity.Error:
                    traceEventType = TraceEventType.Error;
                    break;
                default:
                    traceEventType = TraceEventType.Information;
                    break;
            }
            return traceEventType;
        }

        /// <summary>
        /// The event log has no verbose entry type, so Verbose is written as Information, as are
        /// unknown values.
        /// </summary>
        private System.Diagnostics.EventLogEntryType getEventLogEntryType(LoggingSeverity severity)
        {
            System.Diagnostics.EventLogEntryType logEntryType;
            switch (severity)
            {
                case LoggingSeverity.Verbose:
                    logEntryType = EventLogEntryType.Information;
                    break;
                case LoggingSeverity.Information:
                    logEntryType = EventLogEntryType.Information;
                    break;
                case LoggingSeverity.Warning:
                    logEntryType = EventLogEntryType.Warning;
                    break;
                case LoggingSeverity.Error:
                    logEntryType = EventLogEntryType.Error;
                    break;
                default:
                    logEntryType = EventLogEntryType.Information;
                    break;
            }
            return logEntryType;
        }
        #endregion // Property Utilities

        #region LogEvent
        public void LogEvent(LoggingSeverity severity, string message, params object[] args)
        {
            // Setting Length to 0 empties the buffer left by the previous call.
            formatedMessage.Length = 0;

            // Without args the message is appended as is, so braces in it need no escaping. With
            // args it must be a valid composite format, or AppendFormat throws FormatException.
            // Example: "Couldn't find assembly: {0}" with a path argument.
            if ((args != null) && (args.Length > 0))
            {
                formatedMessage.AppendFormat(message, args);
            }
            else
            {
                formatedMessage.Append(message);
            }
           
            // Every Logging on every thread writes through this one shared ILogger.
            _loggerInstance.LogEvent(formatedMessage.ToString(), getEventLogEntryType(severity));
        }
        #endregion // LogEvent

        public ILogger Logger
        {
            get
            {
                return _loggerInstance;
            }
        }

        #region GcPL Trace Logging

        public void TraceEventPL(LoggingSeverity severity, string message, params object[] args)
        {
            TraceEvent("GcPL", severity, message, args);
        }

        #endregion // GcPL Trace Logging

        #region GcDA Trace Logging
        public void TraceEventDA(LoggingSeverity severity, string message, params object[] args)
        {
            TraceEvent("GcDA", severity, message, args);
        }

        /// <summary>
        /// Reports every severity except Verbose as active.
        /// </summary>
        public bool IsDATraceActive(LoggingSeverity severity)
        {
            if (severity == LoggingSeverity.Verbose)
            {
                return false;
            }
            return true;
        }
        #endregion // GcDA Trace Logging

        #region GcNet Trace Logging
        public void TraceEventNet(LoggingSeverity severity, string message, params object[] args)
        {
            TraceEvent("GcNet", severity, message, args);
        }
        #endregion // GcNet Trace Logging

        #region GcCU Trace Logging

        public void TraceEventCU(LoggingSeverity severity, string message, params object[] args)
        {
            TraceEvent("GcCU", severity, message, args);
        }

        #endregion // GcCU Trace Logging

        #region GcTools Trace Logging

        public void TraceEventTools(LoggingSeverity severity, string message, params object[] args)
        {
            TraceEvent("GcTools", severity, message, args);
        }

        /// <summary>
        /// Reports every severity as active.
        /// </summary>
        public bool IsToolsTraceActive(LoggingSeverity severity)
        {
            return true;
        }

        #endregion // GcTools Trace Logging

        #region GcPerformance Trace Logging

        public void TraceEventPerf(string message, params object[] args)
        {
        }

        #endregion // GcPerformance Trace Logging

        #region "TRACE_LOG_ENABLED" only

        /// <summary>
        /// Warning and Error map to the matching CS3Trace calls, while Information, Verbose and any
        /// other value go to Info. The message is formatted inside the lambda, so unlike LogEvent
        /// it always passes through string.Format, and literal braces must be doubled even without
        /// args.
        /// </summary>
        private void TraceEvent(string traceSection, LoggingSeverity severity, string message, params object[] args)
        {
            switch (severity)
            {
                case LoggingSeverity.Warning:
                    _trace.Warn(section => traceSection, msg => string.Format(message, args));
                    break;
                case LoggingSeverity.Error:
                    _trace.Error(section => traceSection, msg => string.Format(message, args));
                    break;
                default:
                    _trace.Info(section => traceSection, msg => string.Format(message, args));
                    break;
            }
        }

        #endregion // "TRACE_LOG_ENABLED" only

        #region "TRACETOOL_ENABLED" only

        /// <summary>
        /// CreateEventLogGroup
        /// </summary>
        public static string CreateEventLogGroup()
        {
            // Goes through GetInstance, so the first call also creates the shared EventLogger. The
            // returned string is always empty.
            Logging logging = Logging.GetInstance();
            logging.LogEvent(LoggingSeverity.Information, "CreateEventLogGroup");

            return string.Empty;
        }

        #endregion // "TRACETOOL_ENABLED" only

    }
}
