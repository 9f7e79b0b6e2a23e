/*
 * Writes a flash status into the single system_info row with id 1. The status enum is mapped to
 * its stored integer through DtoGcSystemInfoAccessor, placed into an UPDATE string and executed on
 * the inherited connection. Errors are logged and traced, not thrown, and show up only as a false
 * result.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Writes the flash status in the system info table
    /// </summary>
    internal class CmdSystemInfoFlashStatusReset : DBAccessBase, ICmdSystemInfoFlashStatusReset
    {
        #region fields

        private Logging log = Logging.GetInstance();
        private string _dbTable = "system_info";

        #endregion

        /// <summary>
        /// Execute
        /// </summary>
        /// <returns>true on succes, false otherwise</returns>
        public bool Execute(IDtoGcAnalyzer analyzer, FlashStatusType status)
        {
            CS3Trace t = OBJECT.CS3Trace(this);
            string name = base.GetNameOf(this, "Execute()");
            log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoBeg, name));

            bool result = false;
            string cmd = "";

            try
            {
                // The mapping returns a nullable int; a null value becomes an empty string when
                // placed into the SQL text below.
                int? flashStatus = DtoGcSystemInfoAccessor.FlashStatusTypeMapToDao(status);

                // The target row is fixed at id 1; for example, a status that maps to 2 gives
                // update system_info set flash_status = 2  where id = 1.
                cmd = "update " + _dbTable + " set flash_status = " + flashStatus.ToString() + "  where id = 1";
                log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoSql, cmd));

                t.InfoHigh(buttonPressed => "[FlashStatusResetCommand] in Dto");

                connection.ExecuteNonQuery(cmd);

                // The result is set to true once ExecuteNonQuery returns without throwing,
                // whatever value it returns.
                result = true;
            }
            catch (Exception ex)
            {
                string error = string.Format(errCommonError, name, ex.Message, cmd);
                log.LogEvent(LoggingSeverity.Error, error);
                t.Error(buttonPressed => "[FlashStatusResetCommand] Error in Dto");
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
