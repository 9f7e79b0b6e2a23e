/*
 * Sets a request column on one stream_method row, found by application, stream and method id, to
 * trigger a move, forced move, transmit or log action. Each branch builds the same keyed UPDATE
 * and differs only in the column and value it sets; the statement is traced after it runs. Command
 * types not listed do nothing, and exceptions from the connection reach the caller uncaught.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.Commands
{
    /// <summary>
    /// Executes stream method commands (move, transmit, log now)
    /// </summary>
    internal class CmdStreamMethod : ICmdStreamMethod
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

        #region ICmdStreamMethod Members

        public void Execute(int applicationId, int streamId, int methodId, StreamMethodCommandType type)
        {
            CS3Trace t = OBJECT.CS3Trace(this);

            // MoveNow and ForceMoveNow share the mvrnow column and differ only in its value: 1 for
            // a normal move, 2 for a forced one.
            if (type == StreamMethodCommandType.MoveNow)
            {
                SqlUpdateBuilder builder = new SqlUpdateBuilder("stream_method");
                // The three id fields are passed with flag true and pick the row; only the fourth
                // field is written.
                builder.AddValueField("application_id", applicationId, true);
                builder.AddValueField("stream_id", streamId, true);
                builder.AddValueField("method_id", methodId, true);
                builder.AddValueField("mvrnow", 1, false);

                _con.ExecuteNonQuery(builder);

                t.Info(buttonPressed => "[MoveNow] executed: " + builder.ToString());
            }
            else if (type == StreamMethodCommandType.ForceMoveNow)
            {
                SqlUpdateBuilder builder = new SqlUpdateBuilder("stream_method");
                builder.AddValueField("application_id", applicationId, true);
                builder.AddValueField("stream_id", streamId, true);
                builder.AddValueField("method_id", methodId, true);
                builder.AddValueField("mvrnow", 2, false);

                _con.ExecuteNonQuery(builder);

                t.Info(buttonPressed => "[ForceMoveNow] executed: " + builder.ToString());
            }
            else if (type == StreamMethodCommandType.TransmitNow)
            {
                // TransmitNow and LogNow set the boolean columns trtnow and lognow to true instead
                // of an integer code.
                SqlUpdateBuilder builder = new SqlUpdateBuilder("stream_method");
                builder.AddValueField("application_id", applicationId, true);
                builder.AddValueField("stream_id", streamId, true);
                builder.AddValueField("method_id", methodId, true);
                builder.AddValueField("trtnow", true, false);

                _con.ExecuteNonQuery(builder);

                t.Info(buttonPressed => "[TransmitNow] executed: " + builder.ToString());
            }
            else if (type == StreamMethodCommandType.LogNow)
            {
                SqlUpdateBuilder builder = new SqlUpdateBuilder("stream_method");
                builder.AddValueField("application_id", applicationId, true);
                builder.AddValueField("stream_id", streamId, true);
                builder.AddValueField("method_id", methodId, true);
                builder.AddValueField("lognow", true, false);

                _con.ExecuteNonQuery(builder);

                t.Info(buttonPressed => "[LogNow] executed: " + builder.ToString());
            }
        }
        #endregion
    }
}
