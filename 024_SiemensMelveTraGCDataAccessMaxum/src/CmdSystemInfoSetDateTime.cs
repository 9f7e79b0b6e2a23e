/*
 * Writes a date and a time into the system_info row with id 1, using SqlUpdateBuilder on the
 * inherited connection. The DateTime is split into two text columns that use dots as separators.
 * Execute returns true only when ExecuteNonQuery reports success; exceptions are logged and traced
 * and also give false.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Writes date and time in the system info table
    /// </summary>
    internal class CmdSystemInfoSetDateTime : DBAccessBase, ICmdSystemInfoSetDateTime
    {
        #region fields

        private Logging log = Logging.GetInstance();
        private string _dbTable = "system_info";

        #endregion

        /// <summary>
        /// Execute
        /// </summary>
        /// <returns>true on succes, false otherwise</returns>
        public bool Execute(IDtoGcAnalyzer analyzer, DateTime dateTime)
        {
            CS3Trace t = OBJECT.CS3Trace(this);
            string name = base.GetNameOf(this, "Execute()");
            log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoBeg, name));

            bool result = false;
            // Created outside the try so the catch block can include its SQL text in the error
            // message.
            SqlUpdateBuilder updateBuilder = new SqlUpdateBuilder(_dbTable);

            try
            {
                // The month comes first and the hour uses the 24-hour clock; for example, the 5th
                // day of the 3rd month at 2:07:09 PM gives date 03.05.<year> and time 14.07.09.
                string date = string.Format("{0:MM}.{0:dd}.{0:yyyy}", dateTime);
                string time = string.Format("{0:HH}.{0:mm}.{0:ss}", dateTime);

                // The id field, passed with flag true, selects the row; date and time are the
                // values written.
                updateBuilder.AddValueField("id", 1, true);
                updateBuilder.AddValueField("date", date, false);
                updateBuilder.AddValueField("time", time, false);

                log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoSql, updateBuilder.ToString()));

                t.InfoHigh(buttonPressed => "[SetDateTimeCommand] in Dto");

                bool resultQuery = connection.ExecuteNonQuery(updateBuilder);
                if (resultQuery)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                string error = string.Format(errCommonError, name, ex.Message, updateBuilder.ToString());
                log.LogEvent(LoggingSeverity.Error, error);
                t.Error(buttonPressed => "[SetDateTimeCommand] Error in Dto");
            }

            log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoEnd, name));
            return result;
        }

        /// <summary>
        /// Sets the connection to database or file
        /// </summary>
        /// <param name="connection">connection Object base</param>
        public void SetConnection (object connection)
        {
            this.connection = connection as RtrdbConnection;
        }

        /// <summary>
        /// Gets the connection to database or file
        /// </summary>
        public object GetConnection ()
        {
            return connection;
        }
    }
}
