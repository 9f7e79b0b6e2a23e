/*
 * Runs stream-level commands on the stored RtrdbConnection. The only type handled is
 * PreDeleteStream, which deletes the stream's chromatogram rows and then its alarm_log rows,
 * tracing each DELETE after it runs. Other command types do nothing. Exceptions from either delete
 * are not caught, so a failure in the first one leaves the alarm logs in place and reaches the
 * caller.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.Commands
{
    /// <summary>
    /// Executes stream commands, e.g. cleanup before a stream is deleted
    /// </summary>
    internal class CmdStream : ICmdStream
    {
        [NonSerialized]
        RtrdbConnection _con;

        #region ICommand Members

        public void SetConnection(object connection)
        {
            _con = connection as RtrdbConnection;
        }

        public object GetConnection()
        {
            return _con;
        }
        #endregion


        #region ICmdStream Members

        public void Execute(int applicationId, int streamId, StreamCommandType type)
        {
            CS3Trace t = OBJECT.CS3Trace(this);

            if (type == StreamCommandType.PreDeleteStream)
            {
                // Delete Chromatograms of Stream
                SqlDeleteBuilder builder = new SqlDeleteBuilder("chromatogram");
                builder.AddValueArgument("application_id", applicationId);
                builder.AddValueArgument("stream_id", streamId);

                _con.ExecuteNonQuery(builder);

                t.Info(msg => "PreDeleteStream executed: " + builder.ToString());

                // Delete Alarm Logs of Stream
                builder = new SqlDeleteBuilder("alarm_log");
                builder.AddValueArgument("streamapp", applicationId);
                builder.AddValueArgument("streamref", streamId);

                _con.ExecuteNonQuery(builder);

                t.Info(msg => "PreDeleteStream executed: " + builder.ToString());
            }
        }

        #endregion
    }
}
