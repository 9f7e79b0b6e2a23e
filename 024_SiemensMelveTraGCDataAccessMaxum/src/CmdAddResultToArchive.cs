/*
 * Asks the database to send an archive message to the stream row that matches an application id
 * and a stream id, and reports the outcome as a bool. The connection comes from SetConnection,
 * which keeps only an RtrdbConnection, so any other object leaves it null. Errors from building or
 * running the statement are caught, logged with the SQL text and turned into a false result.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class CmdAddResultToArchive : DBAccessBase, ICmdAddResultToArchive
    {
        #region ICmdAddResultToArchive Members

        public bool Execute(IDtoGcAnalyzer analyzer, int applicatonId, int streamId)
        {
            CS3Trace trace = this.CS3Trace();
            string functionName = base.GetNameOf(this, "Execute()");
            log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoBeg, functionName));
            bool result = false;
            string sql = string.Empty;
            try
            {
                // Both ids are formatted straight into the statement text, so ids 3 and 7 give
                // "where application_id = 3 and stream_id = 7". sql is set first so that every
                // error message below can include it.
                sql = String.Format("send 'archive' to stream where application_id = {0} and stream_id = {1}", applicatonId, streamId);
                trace.InfoHigh(x => "[AddResultToArchive] in Dto");
                // When the connection is not open, nothing is sent and result stays false. A null
                // connection throws here instead and ends up in the catch with the same result.
                if (connection.IsConnected)
                {
                    bool success = connection.ExecuteNonQuery(sql);
                    if (success)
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
                    string error = String.Format(errCommonError, functionName, "Connection is not open!", sql);
                    log.LogEvent(LoggingSeverity.Error, error);
                    trace.Error(x => "[AddResultToArchive] Error in Dto");
                }
            }
            catch (Exception ex)
            {
                string error = String.Format(errCommonError, functionName, ex.Message, sql);
                log.LogEvent(LoggingSeverity.Error, error);
                trace.Error(x => "[AddResultToArchive] Error in Dto", x => error);
            }
            log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoEnd, functionName));
            return result;
        }

        public void SetConnection(object connection)
        {
            // The as cast yields null for any other type, and Execute then returns false.
            this.connection = connection as RtrdbConnection;
        }

        public object GetConnection()
        {
            return connection;
        }
        #endregion

        #region private fields
        Logging log = Logging.GetInstance();
        #endregion

    }
}
