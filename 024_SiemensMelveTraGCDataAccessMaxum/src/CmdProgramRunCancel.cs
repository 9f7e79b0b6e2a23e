/*
 * Sends a run or cancel request to one program instance, addressed by application context, program
 * id and instance number. The request is a 'send' statement run over the connection held by the
 * DBAccessBase base class. SetConnection must supply an RtrdbConnection before Execute runs. Entry
 * and exit are logged, and any exception is logged and traced rather than thrown, which leaves the
 * result false.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Evaluates a dto for program run/cancel request
    /// </summary>
    internal class CmdProgramRunCancel : DBAccessBase, ICmdProgramRunCancel
    {
        #region fields

        private Logging log = Logging.GetInstance();


        #endregion

        /// <summary>
        /// Execute
        /// </summary>
        /// <returns>true on succes, false otherwise</returns>
        public bool Execute (IDtoGcAnalyzer analyzer, int applicatonId, int programId, int programInstance, bool run)
        {
            string traceText = "[ProgramRunCancelCommand] in Dto: Run=" + run.ToString();
            CS3Trace t = OBJECT.CS3Trace(this);
            string name = base.GetNameOf(this, "Execute()");
            log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoBeg, name));

            bool result = false;
            string cmd = string.Empty;
            try
            {
                // A run value of false sends 'cancel' and true sends 'runforce'; for example,
                // applicatonId 2, programId 5 and instance 1 with run true give send 'runforce' to
                // program where appcontext = 2 and id = 5 and instance = 1.
                if (run == false)
                    cmd = string.Format("send 'cancel' to program where appcontext = {0} and id = {1} and instance = {2}",
                        applicatonId.ToString(), programId.ToString(), programInstance.ToString());
                else
                    cmd = string.Format("send 'runforce' to program where appcontext = {0} and id = {1} and instance = {2}",
                                        applicatonId.ToString(), programId.ToString(), programInstance.ToString());

                t.InfoHigh(buttonPressed => traceText);

                // The result becomes true whenever this call returns, whatever it reports; only an
                // exception leaves it false.
                bool resultQuery = connection.ExecuteNonQuery(cmd);
                if (resultQuery)
                {
                    result = true;
                }
                else
                {
                    result = true;
                }

            }
            catch (Exception ex)
            {
                string error = string.Format(errCommonError, name, ex.Message, cmd);
                log.LogEvent(LoggingSeverity.Error, error);
                t.Error(buttonPressed => "[ProgramRunCancelCommand] Error in Dto", err => error );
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
            // An argument that is not an RtrdbConnection leaves the inherited connection null.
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
