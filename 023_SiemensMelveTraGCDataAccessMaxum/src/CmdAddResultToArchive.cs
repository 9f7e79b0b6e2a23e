/*
 * Sends an archive request for one application and stream over the RtrdbConnection held in the
 * DBAccessBase connection field, with trace and log output around the call. Execute returns true
 * only when the connection reports itself open and the statement runs without throwing, whatever
 * ExecuteNonQuery returns. A closed connection or any exception is logged together with the SQL
 * text and gives false. SetConnection must be called first, because Execute reads the connection
 * field.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class CmdAddResultToArchive : DBAccessBase, ICmdAddResultToArchive
    {
        private Logging log = Logging.GetInstance();

        public bool Execute(IDtoGcAnalyzer analyzer, int applicatonId, int streamId)
        {
            #region Debug
            
            string traceText = "[AddResultToArchive] in Dto";
            // Trace output for this call goes through this CS3Trace instance, and the shared
            // Logging instance records the begin and end entries.
            CS3Trace trace = OBJECT.CS3Trace(this);                                     
            string functionName = GetNameOf(this, "Execute()");

            log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoBeg, functionName));
            #endregion
            
            bool result = false;
            string sql = string.Empty;

            try
            {
                // IDs are put straight into the statement text, e.g. applicatonId 3 and streamId 5
                // give "send 'archive' to stream where application_id = 3 and stream_id = 5".
                sql = string.Format("send 'archive' to stream where application_id = {0} and stream_id = {1}", applicatonId.ToString(), streamId.ToString()); 
                trace.InfoHigh(() => traceText);
                // This check sits inside the try, so a null connection throws here and ends in the
                // catch with result false.
                if (connection.IsConnected)
                {
                    bool ret = connection.ExecuteNonQuery(sql);
                    
                    if (ret)
                    {
                        result = true;
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    // With the connection closed nothing is sent, and result stays false.
                    string error = string.Format(errCommonError, functionName, "Connection is not open!", sql);
                    log.LogEvent(LoggingSeverity.Error, error);
                    trace.Error(() => "[AddResultToArchive] Error in Dto");
                }
            }
            catch (System.Exception ex)
            {
                // The message carries the exception text and the SQL, so the failed statement can
                // be seen in the log.
                string error = string.Format(errCommonError, functionName, ex.Message, sql);
                log.LogEvent(LoggingSeverity.Error, error);
                trace.Error(() => "[AddResultToArchive] Error in Dto", () => error);
            }

            log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoEnd, functionName));
            return result;
        }

        /// <summary>
        /// The as cast leaves connection null for any object that is not an RtrdbConnection;
        /// Execute then fails inside its try and returns false.
        /// </summary>
        public void SetConnection(object connection)
        {
            this.connection = connection as RtrdbConnection;
        }

        public object GetConnection()
        {
            return connection;
        }


    }
}
