using System;
using System.Diagnostics;
using System.Security;
using System.Text;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Wrapper around the windows event log.
    /// </summary>
    public class EventLogger : EventLog, ILogger
    {
        private string _LogName = "";

        /// <summary>
        /// Initial capacity of 4096 only presizes the builder.
        /// </summary>
        private StringBuilder _InfoCollector = new StringBuilder(4096);

        /// <summary>
        /// Constructs the EventLog.
        /// Note: You need to be a member of the Administrators User Group in order to instantiate an EventLogger object!
        /// </summary>
        /// <remarks>ATTENTION: see this comment started with 'ATTENTION: ' to know what you need to do for proper setup of application if your application doesn't create its own custom event log!!!</remarks>
        /// <param name="logName">the name of the event log that will be used (this name can contain whitespaces and others non alphanumeric characters as the RegisterEventLog windows API call is used under the hood and not the CreateEventSource windows API call (which checks the log name validity))</param>
        public EventLogger(string logName) {
            var trace = this.CS3Trace();

            _LogName = logName;

            try {
                // A missing source is created only when running as admin; otherwise writes depend
                // on it having been set up elsewhere.
                if (!SourceExists(_LogName) && SetupHelper.IsRunAsAdmin) {
                    // ATTENTION: following line can failed if user launching the application doesn't have enough rights or custom event log doesn't previously exist and event source is really a new event source and is created with the same name as the custom event log!! (this to stay on the safe side but you can manually create the new custom event source through the Event Viewer GUI or through the registry)
                    CreateEventSource(_LogName, _LogName);
                }
            }
            catch (Exception ex) {
                trace.Error(
                    Msg => "EventLog couldn't be established.",
                    Detail => ex.Message,
                    StackTrace => ex.StackTrace);
            }

            // Set even when registration failed, so WriteEntry may throw later and is caught in
            // LogEvent.
            Source = _LogName;

            // ATTENTION: following try-catch bloc can failed if user launching the application doesn't have enough rights
            //            so in this case we give up, maybe can we improve the policy at some point!!!
            // OBSERVATION: we catch specific exception type in order to log something
            try {
                // A log already set to DoNotOverwrite is left as is; any other policy becomes
                // OverwriteAsNeeded. The 0 retention value is what OverwriteAsNeeded requires.
                if (OverflowAction != OverflowAction.DoNotOverwrite && SetupHelper.IsRunAsAdmin) {
                    ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
                }
            }
            catch (InvalidOperationException) {
                trace.Error(
                    Msg => "EventLog OverflowPolicy couldn't be modified. InvalidOperationException was thrown.");
            }
            catch (SecurityException) {
                trace.Error(
                    Msg => "EventLog OverflowPolicy couldn't be modified. SecurityException was thrown.");
            }
        }

        #region Log to EventLog

        public void LogEvent(string message, EventLogEntryType category) {
            var trace = this.CS3Trace();

            // Messages are cut to 32000 characters to stay under the event log's entry size limit;
            // a null message throws here before the try block.
            if (message.Length > 32000) {
                message = message.Remove(32000, message.Length - 32000);
            }

            try {
                WriteEntry(message, category);
            }
            catch (Exception) {
                trace.Error(
                    msg => "LogEvent failed",
                    original => message);
            }
        }

        public void LogException(ExceptionData ed) {
            // Logs at Error severity unless the overload with an explicit category is used.
            LogEvent(ed.DetailedInformation, EventLogEntryType.Error);
        }

        public void LogException(ExceptionData ed, EventLogEntryType category) {
            LogEvent(ed.DetailedInformation, category);
        }
        #endregion
    }
}
