/*
 * Raises one of four request flags on the stream_method row matching an application, stream and
 * method id, chosen by the command type passed in. MoveNow and ForceMoveNow both write the integer
 * column mvrnow, with 1 and 2 respectively, while TransmitNow and LogNow set the boolean columns
 * trtnow and lognow to true. Each branch builds its own SqlUpdateBuilder, runs it on the
 * connection given to SetConnection and then logs the builder text. Any other command type does
 * nothing.
 */
using System;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.Commands
{
	internal class CmdStreamMethod : ICmdStreamMethod
	{
		[NonSerialized]
		private DbAccess.RtrdbConnection _con;

		public void SetConnection(object connection)
		{
			this._con = connection as RtrdbConnection;
		}

		public object GetConnection()
		{
			return this._con;
		}

		public void Execute(int applicationId, int streamId, int methodId, StreamMethodCommandType type)
		{
			CS3Trace log = this.CS3Trace();

			if (type == StreamMethodCommandType.MoveNow)
			{
				var builder = new SqlUpdateBuilder("stream_method");
				// The three identifying columns take the flag true and only the written column
				// takes false, the same split used for id in the system info date command.
				builder.AddValueField("application_id", applicationId, true);
				builder.AddValueField("stream_id", streamId, true);
				builder.AddValueField("method_id", methodId, true);
				builder.AddValueField("mvrnow", 1, false);

				_con.ExecuteNonQuery(builder);

				// The log line comes only after ExecuteNonQuery returns, so a failed update throws
				// to the caller without being logged here.
				log.Info(_ => "[MoveNow] executed: " + builder.ToString());
			}
			else if (type == StreamMethodCommandType.ForceMoveNow)
			{
				var builder = new SqlUpdateBuilder("stream_method");
				builder.AddValueField("application_id", applicationId, true);
				builder.AddValueField("stream_id", streamId, true);
				builder.AddValueField("method_id", methodId, true);
				builder.AddValueField("mvrnow", 2, false);

				_con.ExecuteNonQuery(builder);

				log.Info(_ => "[ForceMoveNow] executed: " + builder.ToString());
			}
			else if (type == StreamMethodCommandType.TransmitNow)
			{
				var builder = new SqlUpdateBuilder("stream_method");
				builder.AddValueField("application_id", applicationId, true);
				builder.AddValueField("stream_id", streamId, true);
				builder.AddValueField("method_id", methodId, true);
				builder.AddValueField("trtnow", true, false);

				_con.ExecuteNonQuery(builder);

				log.Info(_ => "[TransmitNow] executed: " + builder.ToString());
			}
			else if (type == StreamMethodCommandType.LogNow)
			{
				var builder = new SqlUpdateBuilder("stream_method");
				builder.AddValueField("application_id", applicationId, true);
				builder.AddValueField("stream_id", streamId, true);
				builder.AddValueField("method_id", methodId, true);
				builder.AddValueField("lognow", true, false);

				_con.ExecuteNonQuery(builder);

				log.Info(_ => "[LogNow] executed: " + builder.ToString());
			}
		}
	}
}
