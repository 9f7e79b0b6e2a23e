/*
 * Acknowledges or clears entries in the alarm_log table, either for a given list of alarms or for
 * the whole table. Execute picks one of four private routines from its two flags. Acknowledging
 * sets check_time to now() with an update, and clearing deletes rows. Single alarms are matched by
 * application context, stream context, alarm code and a 1 ms post_time window built by
 * getWhereClause. Clearing a single alarm first selects the matching rows and deletes only when
 * exactly one row matches. All statements run on the connection inherited from DBAccessBase, which
 * SetConnection must supply beforehand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class CmdAlarmInfoAcknowledge : DBAccessBase, ICmdAlarmInfoAcknowledge
    {
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Every statement in this class targets this table, including the per-alarm select and
        /// delete.
        /// </summary>
        private string _dbTable = "alarm_log";

        /// <summary>
        /// all chooses between the whole table and the given list, and clearAlarm chooses between
        /// delete and acknowledge. For example all=false with clearAlarm=true goes to
        /// ClearAlarmList. When all is true, alarmInfoList is not read.
        /// </summary>
        public bool Execute(List<IDtoGcAlarmInfo> alarmInfoList, bool clearAlarm, bool all)
        {
            if (!all)
            {
                if (clearAlarm)
                    return ClearAlarmList(alarmInfoList);
                else
                    return AcknowledgeAlarmList(alarmInfoList);
            }
            else
            {
                if (clearAlarm)
                    return ClearAllAlarm();
                else
                    return AcknowledgeAllAlarm();
            }
        }

        /// <summary>
        /// The update has no where clause, so it stamps check_time on every row. Result is true
        /// unless ExecuteNonQuery throws.
        /// </summary>
        private bool AcknowledgeAllAlarm()
        {
             bool result = false;
             string sql = "";
            string functionName = GetNameOf(this, "AcknowledgeAllAlarm()");
            log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoBeg, functionName));

            try
            {
                // now() is evaluated by the database, so the stored time is the server's clock,
                // not this machine's.
                sql = "update " + _dbTable + " set check_time = now()";
                

                
                log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sql);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                string error = string.Format(errCommonError, functionName, ex.Message, sql);
                log.LogEvent(LoggingSeverity.Error, error);
            }

            log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoEnd, functionName));

            return result;
        }

        /// <summary>
        /// Deletes every row of the table with no filter, and returns true unless the statement
        /// throws.
        /// </summary>
        private bool ClearAllAlarm()
        {
            string functionName = GetNameOf(this, "ClearAllAlarm()");
            log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoBeg, functionName));
            
            bool result = false;
            string sql = "";
            try
            {
                sql = "DELETE FROM " + _dbTable;
                
                
                log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoSql, sql));
                connection.ExecuteNonQuery(sql);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                string error = string.Format(errCommonError, functionName, ex.Message, sql);
                log.LogEvent(LoggingSeverity.Error, error);
            }

            return result;
            
        }

        /// <summary>
        /// Runs one update per alarm, and each iteration overwrites result. The return value
        /// therefore reflects only the last alarm: an empty list gives false, and an earlier
        /// failure is hidden if the last update succeeds. Exceptions are caught per alarm, so the
        /// remaining alarms are still processed.
        /// </summary>
        private bool AcknowledgeAlarmList(List<IDtoGcAlarmInfo> alarmInfoList)
        {
            bool result = false;
            string sql = "";
            string criteria = "";

            foreach (IDtoGcAlarmInfo alarmInfo in alarmInfoList)
            {
                string functionName = GetNameOf(this, "Execute()");
                log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoBeg, functionName));
                log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoInp, alarmInfoList.ToString()));

                try
                {
                    // The where clause narrows the update to rows of this alarm whose post_time
                    // falls in a 1 ms window.
                    criteria = getWhereClause(alarmInfo.ApplicationId, alarmInfo.StreamContext, alarmInfo.AlarmCode, alarmInfo.PostTime);

                    sql = "update " + _dbTable + " set check_time = now() " + criteria;
                    
                    log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoSql, sql));
                    connection.ExecuteNonQuery(sql);
                    result = true;
                }
                catch (Exception ex)
                {
                    result = false;
                    string error = string.Format(errCommonError, functionName, ex.Message, sql);
                    log.LogEvent(LoggingSeverity.Error, error);
                }

                log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoEnd, functionName));
            }
            return result;
        }

        /// <summary>
        /// Builds the where clause that AcknowledgeAlarmList and deleteObject share. Post times are
        /// written with InvariantInfo, so the month abbreviation does not depend on the thread
        /// culture. The window is inclusive at both ends and one millisecond wide. For example, a
        /// postTime at 10:15:30.250 gives bounds of ...10:15:30.250 and ...10:15:30.251, with the
        /// date part written as dd-MMM-yyyy.
        /// </summary>
        private static string getWhereClause(int applicationId, int streamContext,int alarmCode,DateTime postTime)
        {
            string criteria = "";
            DateTime dtime = postTime;
            // The upper bound is one millisecond past the post time. Because "fff" keeps only
            // whole milliseconds, a stored time with finer precision still falls between the two
            // bounds.
            DateTime PostTime1 = dtime.AddMilliseconds(1);
            DateTimeFormatInfo curInfo = DateTimeFormatInfo.InvariantInfo;
            criteria = " where appcontext = " + Convert.ToString(applicationId) + " and streamcontext = " + Convert.ToString(streamContext) + " and alarm_code = " + Convert.ToString(alarmCode) +
                " and post_time >= '" + dtime.ToString("dd-MMM-yyyy HH:mm:ss.fff", curInfo) + "' and post_time <= '" + PostTime1.ToString("dd-MMM-yyyy HH:mm:ss.fff", curInfo) + "'";
            return criteria;
        }

        /// <summary>
        /// Copies the keys of each alarm into a DaoGcAlarmLog and deletes it through deleteObject.
        /// As with acknowledging, only the last alarm's outcome is returned, and an empty list
        /// gives false.
        /// </summary>
        private bool ClearAlarmList(List<IDtoGcAlarmInfo> alarmInfoList)
        {
            bool result = false;
            foreach (IDtoGcAlarmInfo alarmInfo in alarmInfoList)
            {
                DaoGcAlarmLog alarmLog = new DaoGcAlarmLog();
                alarmLog.Appcontext = alarmInfo.ApplicationId;
                alarmLog.Streamcontext = alarmInfo.StreamContext;
                alarmLog.Alarm_code = alarmInfo.AlarmCode;
                alarmLog.Post_time = alarmInfo.PostTime;

                result = deleteObject(alarmLog);
            }
            return result;
        }

        /// <summary>
        /// Deletes one alarm_log row only when the select with the same criteria finds exactly one
        /// match. With zero matches, or with several rows inside the 1 ms window, it logs
        /// errNoUnicRecord with the count, deletes nothing and returns false.
        /// </summary>
        private bool deleteObject( DaoGcAlarmLog obj)
        {
            string functionName = GetNameOf(this, "deleteObject()");
            log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoBeg, functionName));
            log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoInp, obj.ToString()));

            bool result = false;
            string sql = "";
            string criteria = "";

            try
            {
                criteria = getWhereClause(obj.Appcontext, obj.Streamcontext, (int)obj.Alarm_code, obj.Post_time);
                sql = "SELECT * FROM " + _dbTable + criteria;
                
                log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoSql, sql));
                // The row count from this static table decides whether the delete runs. The select
                // and the delete are separate statements run one after the other.
                DataTable dt = connection.CreateStaticTable(sql);
                log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoCnt, dt.Rows.Count.ToString()));

                if (dt.Rows.Count == 1)
                {
                    // The delete reuses the same criteria as the select, so it hits the single row
                    // that was counted.
                    sql = "DELETE FROM " + _dbTable + criteria;
                    
                    log.TraceEventDA(LoggingSeverity.Information, string.Format(logInfoSql, sql));
                    connection.ExecuteNonQuery(sql);

                    result = true;
                }
                else
                {
                    string error = string.Format(errNoUnicRecord, functionName, dt.Rows.Count.ToString());
                    log.LogEvent(LoggingSeverity.Error, error);
                }
            }
            catch (Exception ex)
            {
                result = false;
                string error = string.Format(errCommonError, functionName, ex.Message, sql);
                log.LogEvent(LoggingSeverity.Error, error);
            }

            return result;
        }

        /// <summary>
        /// An object that is not an RtrdbConnection leaves connection null. The routines then throw
        /// inside their try blocks, log the error and return false.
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
