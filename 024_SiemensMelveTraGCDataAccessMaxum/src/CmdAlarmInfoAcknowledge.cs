/*
 * Acknowledges or clears alarms in the alarm_log table, either for a given list or for the whole
 * table. Execute picks one of four private paths from its two flags. Acknowledging sets check_time
 * to the database's now(), and clearing deletes rows. The per-alarm paths find a row by
 * application, stream context, alarm code and a one-millisecond post_time window that
 * getWhereClause builds. The connection must be set through SetConnection first. Every path
 * catches exceptions, logs them and reports false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class CmdAlarmInfoAcknowledge : DBAccessBase, ICmdAlarmInfoAcknowledge
    {
        /// <summary>
        /// all takes precedence: when it is true, alarmInfoList is never read, and clearAlarm alone
        /// decides between deleting and acknowledging every row.
        /// </summary>
        public bool Execute(List<IDtoGcAlarmInfo> alarmInfoList, bool clearAlarm, bool all)
        {
            if (!all)
            {
                if (clearAlarm)
                {
                    return this.ClearAlarmList(alarmInfoList);
                }
                else
                {
                    return this.AcknowledgeAlarmList(alarmInfoList);
                }
            }
            if (clearAlarm)
            {
                return this.ClearAllAlarm();
            }
            return AcknowledgeAllAlarm();
        }
        private bool AcknowledgeAllAlarm()
        {
            bool result = false;
            string sql = "";
            string functionName = base.GetNameOf(this, "AcknowledgeAllAlarm()");
            log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoBeg, functionName));
            try
            {
                // The statement has no where clause, so every row gets the same check_time.
                sql = "update " + _dbTable + " set check_time = now()";
                log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoSql, sql));
                this.connection.ExecuteNonQuery(sql);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                string error = String.Format(errCommonError, functionName, ex.Message, sql);
                log.LogEvent(LoggingSeverity.Error, error);
            }
            log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoEnd, functionName));
            return result;
        }
        private bool ClearAllAlarm()
        {
            string functionName = base.GetNameOf(this, "ClearAllAlarm()");
            log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoBeg, functionName));
            bool result = false;
            string sql = "";
            try
            {
                // This deletes every row. A true result means only that the connection raised no
                // exception.
                sql = "DELETE FROM " + _dbTable;
                log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoSql, sql));
                this.connection.ExecuteNonQuery(sql);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                string error = String.Format(errCommonError, functionName, ex.Message, sql);
                log.LogEvent(LoggingSeverity.Error, error);
            }
            return result;
        }
        /// <summary>
        /// Each alarm gets its own update, so a failing one is logged and the loop goes on. The
        /// returned value reflects only the last item: [ok, fail] gives false and [fail, ok] gives
        /// true. An empty list returns false.
        /// </summary>
        private bool AcknowledgeAlarmList(List<IDtoGcAlarmInfo> alarmInfoList)
        {
            bool result = false;
            string sql = "";
            string whereClause = "";

            foreach (IDtoGcAlarmInfo alarmInfo in alarmInfoList)
            {
                string functionName = base.GetNameOf(this, "Execute()");
                log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoBeg, functionName));
                log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoInp, alarmInfoList.ToString()));
                try
                {
                    DaoGcAlarmLogPrimaryKey primaryKey = new DaoGcAlarmLogPrimaryKey();
                    primaryKey.Appcontext = alarmInfo.ApplicationId;
                    primaryKey.Streamcontext = alarmInfo.StreamContext;
                    primaryKey.Alarm_code = alarmInfo.AlarmCode;
                    primaryKey.Post_time = alarmInfo.PostTime;
                    whereClause = getWhereClause(alarmInfo.ApplicationId, alarmInfo.StreamContext, alarmInfo.AlarmCode, alarmInfo.PostTime);
                    sql = "update " + _dbTable + " set check_time = now() " + whereClause;
                    log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoSql, sql));
                    this.connection.ExecuteNonQuery(sql);
                    result = true;
                }
                catch (Exception ex)
                {
                    result = false;
                    string error = String.Format(errCommonError, functionName, ex.Message, sql);
                    log.LogEvent(LoggingSeverity.Error, error);
                }

                log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoEnd, functionName));
            }
            return result;
        }

        /// <summary>
        /// Builds the where clause shared by the acknowledge and delete paths. post_time is matched
        /// as an inclusive range from postTime to postTime plus 1 ms. Both ends use the format
        /// dd-MMM-yyyy HH:mm:ss.fff with the invariant culture, so month names do not depend on the
        /// thread culture. For a time of 10:15:30.250 the range is 10:15:30.250 to 10:15:30.251.
        /// The fff format drops any sub-millisecond part of postTime.
        /// </summary>
        private static string getWhereClause(int applicationId, int streamContext, int alarmCode, DateTime postTime)
        {
            string whereClause = "";
            DateTime dateTimeStart = postTime;
            DateTime dateTimeEnd = postTime.AddMilliseconds(1.0);
            System.Globalization.DateTimeFormatInfo dateInfo = System.Globalization.DateTimeFormatInfo.InvariantInfo;
            whereClause = " where appcontext = " + Convert.ToString(applicationId) + " and streamcontext = " +
            Convert.ToString(streamContext) + " and alarm_code = " + Convert.ToString(alarmCode) +
            " and post_time >= '" + dateTimeStart.ToString("dd-MMM-yyyy HH:mm:ss.fff", dateInfo) + "' and post_time <= '" + dateTimeEnd.ToString("dd-MMM-yyyy HH:mm:ss.fff", dateInfo) + "'";
            return whereClause;
        }

        /// <summary>
        /// Deletes each alarm through deleteObject. As in AcknowledgeAlarmList, the result is that
        /// of the last item, and an empty list gives false.
        /// </summary>
        private bool ClearAlarmList(List<IDtoGcAlarmInfo> alarmInfoList)
        {
            bool result = false;
            DaoGcAlarmLog alarmLog;
            foreach (IDtoGcAlarmInfo alarmInfo in alarmInfoList)
            {
                alarmLog = new DaoGcAlarmLog();
                alarmLog.Appcontext = alarmInfo.ApplicationId;
                alarmLog.Streamcontext = alarmInfo.StreamContext;
                alarmLog.Alarm_code = alarmInfo.AlarmCode;
                alarmLog.Post_time = alarmInfo.PostTime;
                result = deleteObject(alarmLog);
            }
            return result;
        }
        /// <summary>
        /// Deletes only when the where clause matches exactly one row. Zero or several matches are
        /// logged with errNoUnicRecord, leave the table as it is and return false. The count check
        /// and the delete are two separate statements that use the same clause.
        /// </summary>
        private bool deleteObject(DaoGcAlarmLog obj)
        {
            string functionName = base.GetNameOf(this, "deleteObject()");
            log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoBeg, functionName));
            log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoInp, obj.ToString()));
            bool result = false;
            string sql = "";
            string whereClause = "";
            try
            {
                whereClause = getWhereClause(obj.Appcontext, obj.Streamcontext, obj.Alarm_code, obj.Post_time);
                sql = "SELECT * FROM " + _dbTable + whereClause;
                log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoSql, sql));
                DataTable table = this.connection.CreateStaticTable(sql);
                log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoCnt, table.Rows.Count.ToString()));
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    DaoGcAlarmLog alarmLogWrite = new DaoGcAlarmLog();
                    sql = "DELETE FROM " + _dbTable + whereClause;
                    log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoSql, sql));
                    this.connection.ExecuteNonQuery(sql);
                    result = true;
                }
                else
                {
                    string error = String.Format(errNoUnicRecord, functionName, table.Rows.Count.ToString());
                    log.LogEvent(LoggingSeverity.Error, error);
                }
            }
            catch (Exception ex)
            {
                result = false;
                string error = String.Format(errCommonError, functionName, ex.Message, sql);
                log.LogEvent(LoggingSeverity.Error, error);
            }
            return result;
        }

        public void SetConnection(object connection)
        {
            this.connection = connection as RtrdbConnection;
        }

        public object GetConnection()
        {
            return connection;
        }

        private Logging log = Logging.GetInstance();
        /// <summary>
        /// This is the table that every statement in this class reads or changes.
        /// </summary>
        private string _dbTable = "alarm_log";
    }
}
