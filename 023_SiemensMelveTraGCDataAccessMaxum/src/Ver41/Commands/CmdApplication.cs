/*
 * Applies one command to the row of a given application in the application table, using
 * SqlUpdateBuilder and SqlDeleteBuilder over the _con connection from CommandDataAccessBase.
 * RunHold writes a numeric mode, and InService and Enable write a boolean column. PrepareDelete
 * sets a long list of reference columns to null and then deletes the application's rows from
 * alarm_log, statmon_rule and statmon. Any other command type returns false without touching the
 * database. Nothing is caught here, so cast failures and database exceptions propagate to the
 * caller; a true result means the statements ran without throwing.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.Commands
{
    class CmdApplication : CommandDataAccessBase, ICmdApplication
    {
        #region ICmdApplication Members

        /// <summary>
        /// Executes a command in application table.
        /// </summary>
        /// <param name="applicationId">Application number</param>
        /// <param name="type">Type of command</param>
        /// <param name="newValue">Type of parameter must fit the spec of the command</param>
        /// <returns>true, if execution was successfull</returns>
        public bool Execute(int applicationId, ApplicationCommandType type, object newValue)
        {
            // Each call builds a new update for the application table, and every branch adds
            // application_id before its value columns.
            SqlUpdateBuilder sqlUpdate = new SqlUpdateBuilder("application");
            if (type == ApplicationCommandType.RunHold)
            {
                sqlUpdate.AddValueField("application_id", applicationId);
                // newValue must be a GcSetRunMode for RunHold; any other type makes this cast
                // throw before any SQL runs.
                GcSetRunMode gcSetRunMode = (GcSetRunMode)newValue;
                // SetHold is stored as 0 and SetRun as 7; any other run mode throws from
                // ConvertSetRunModeToInteger.
                sqlUpdate.AddValueField("mode", ConvertSetRunModeToInteger(gcSetRunMode), false);

                _con.ExecuteNonQuery(sqlUpdate);
                return true;
            }
            if (type == ApplicationCommandType.InService)
            {
                sqlUpdate.AddValueField("application_id", applicationId);
                // InService and Enable need newValue as a bool; null or another type throws at the
                // cast.
                sqlUpdate.AddValueField("inservice", (bool)newValue, false);
                _con.ExecuteNonQuery(sqlUpdate);
                return true;
            }
            if (type == ApplicationCommandType.Enable)
            {
                sqlUpdate.AddValueField("application_id", applicationId);
                sqlUpdate.AddValueField("enable", (bool)newValue, false);
                _con.ExecuteNonQuery(sqlUpdate);
                return true;
            }
            // Runs four statements in a fixed order: first the update that nulls the columns
            // below, then the three deletes. If one of them throws, the earlier statements are not
            // undone here.
            if (type == ApplicationCommandType.PrepareDelete)
            {
                sqlUpdate.AddValueField("application_id", applicationId);
                // The typed (int?)null selects the nullable-int overload of AddValueField, so a
                // null value is written into each of these columns.
                sqlUpdate.AddValueField("active_app", (int?)null, false);
                sqlUpdate.AddValueField("active_sequence", (int?)null, false);
                sqlUpdate.AddValueField("paused_app", (int?)null, false);
                sqlUpdate.AddValueField("paused_sequence", (int?)null, false);
                sqlUpdate.AddValueField("curr_app", (int?)null, false);
                sqlUpdate.AddValueField("curr_seq", (int?)null, false);
                sqlUpdate.AddValueField("curr_seq_pos", (int?)null, false);
                sqlUpdate.AddValueField("cm_app", (int?)null, false);
                sqlUpdate.AddValueField("curr_stream_id", (int?)null, false);
                sqlUpdate.AddValueField("curr_method_id", (int?)null, false);
                sqlUpdate.AddValueField("next_app", (int?)null, false);
                sqlUpdate.AddValueField("next_seq", (int?)null, false);
                sqlUpdate.AddValueField("next_seq_pos", (int?)null, false);
                sqlUpdate.AddValueField("next_stream_id", (int?)null, false);
                sqlUpdate.AddValueField("int_app", (int?)null, false);
                sqlUpdate.AddValueField("int_seq", (int?)null, false);
                sqlUpdate.AddValueField("int_seq_pos", (int?)null, false);
                sqlUpdate.AddValueField("autocal_app", (int?)null, false);
                sqlUpdate.AddValueField("autocal_seq", (int?)null, false);
                sqlUpdate.AddValueField("master", (int?)null, false);
                sqlUpdate.AddValueField("warning_do", (int?)null, false);
                sqlUpdate.AddValueField("fault_do", (int?)null, false);

                _con.ExecuteNonQuery(sqlUpdate);

                // Delete all related tables for this application
                SqlDeleteBuilder sqlDeleteAlarmLog = new SqlDeleteBuilder("alarm_log");
                // Each related table names its application column differently: appref here, almapp
                // in statmon_rule and streamapp in statmon. All are matched against the same
                // applicationId.
                sqlDeleteAlarmLog.AddValueArgument("appref", applicationId);
                _con.ExecuteNonQuery(sqlDeleteAlarmLog);

                SqlDeleteBuilder sqlDeleteStatRules = new SqlDeleteBuilder("statmon_rule");
                sqlDeleteStatRules.AddValueArgument("almapp", applicationId);
                _con.ExecuteNonQuery(sqlDeleteStatRules);

                SqlDeleteBuilder sqlDeleteStat = new SqlDeleteBuilder("statmon");
                sqlDeleteStat.AddValueArgument("streamapp", applicationId);
                _con.ExecuteNonQuery(sqlDeleteStat);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the run mode to the value stored in the mode column. Any value other than SetHold
        /// or SetRun throws a plain Exception, which leaves Execute without sending the update.
        /// </summary>
        private static int ConvertSetRunModeToInteger(GcSetRunMode runMode)
        {
            if (runMode == GcSetRunMode.SetHold)
            {
                return 0;
            }
            if (runMode == GcSetRunMode.SetRun)
            {
                return 7;
            } 
            throw new Exception("illegal state");
        }

        #endregion 

        #region ICmdApplication Members


        /// <summary>
        /// Explicit interface members that forward to the base class's SetConnection and
        /// GetConnection, which supply the _con connection Execute uses.
        /// </summary>
        void ICmdApplication.SetConnection(object connection)
        {
            SetConnection(connection);
        }

        object ICmdApplication.GetConnection()
        {
            return GetConnection();
        }

        #endregion
    }
}
