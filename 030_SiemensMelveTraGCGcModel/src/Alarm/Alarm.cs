/*
 * Loads the analyzer's alarm log as a read-only list. AlarmList.GetAlarms goes through the CSLA
 * data portal, and its fetch queries the alarm_log table over the shared AnalyzerContext.Analyzer
 * connection. Each returned row is wrapped in an Alarm through Alarm.GetAlarm. Alarm exposes only
 * read-only registered properties, so nothing outside the class can set them. When the connection
 * is down the fetch adds nothing, and the list comes back empty but still locked read-only.
 */
using System;
using System.Data;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.GcModel.Alarm
{
    [Serializable]
    public class Alarm : ReadOnlyBase<Alarm>
    {
        /// <summary>
        /// The underlying values are 0, 1 and 2, in rising severity.
        /// </summary>
        public enum AlarmTypeEnum
        {
            Infomation = 0,
            Warning,
            Error
        }

        #region Attributes
        private static PropertyInfo<int> ApplicationIdProperty = RegisterProperty(new PropertyInfo<int>("ApplicationId", "Application ID"));
        public int ApplicationId
        {
            get { return GetProperty(ApplicationIdProperty); }
        }

        private static PropertyInfo<int> StreamIdProperty = RegisterProperty(new PropertyInfo<int>("StreamId", "Stream ID"));
        public int StreamId
        {
            get { return GetProperty(StreamIdProperty); }
        }

        private static PropertyInfo<int> AlarmCodeProperty = RegisterProperty(new PropertyInfo<int>("AlarmCode", "Alarm Code"));
        public int AlarmCode
        {
            get { return GetProperty(AlarmCodeProperty); }
        }

        private static PropertyInfo<DateTime> PostTimeProperty = RegisterProperty(new PropertyInfo<DateTime>("PostTime", "Post Time"));
        public DateTime PostTime
        {
            get { return GetProperty(PostTimeProperty); }
        }

        private static PropertyInfo<DateTime> LatestPostTimeProperty = RegisterProperty(new PropertyInfo<DateTime>("LatestPostTime", "Latest Post Time"));
        public DateTime LatestPostTime
        {
            get { return GetProperty(LatestPostTimeProperty); }
        }

        private static PropertyInfo<AlarmTypeEnum> AlarmTypeProperty = RegisterProperty(new PropertyInfo<AlarmTypeEnum>("AlarmType", "Alarm Type"));
        public AlarmTypeEnum AlarmType
        {
            get { return GetProperty(AlarmTypeProperty); }
        } 
   
        #endregion

        #region Factory
        /// <summary>
        /// Internal, so only code in this assembly, such as AlarmList's fetch, builds alarms from
        /// data rows.
        /// </summary>
        internal static Alarm GetAlarm(DataRow dr)
        {
            return new Alarm(dr);
        } 
        #endregion

        private Alarm(DataRow dr)
        {
        }

        private Alarm()
        {
        }
    }

    [Serializable]
    public class AlarmList : ReadOnlyListBase<AlarmList, Alarm>
    {
        /// <summary>
        /// Holds the table that CreateActiveTable returned for the alarm_log query, and keeps it
        /// after the fetch ends.
        /// </summary>
        DataTable _alarm_log;

        private static void AddObjectAuthorizationRules()
        {
        }

        public static AlarmList GetAlarms()
        {
            return DataPortal.Fetch<AlarmList>();
        }

        private AlarmList()
        { 
        }

        /// <summary>
        /// Runs in the data portal for GetAlarms. List-changed events are paused and the read-only
        /// lock is lifted so that Add is accepted. Both are restored at the end, in reverse order.
        /// </summary>
        private void DataPortal_Fetch()
        {
            this.RaiseListChangedEvents = false;
            this.IsReadOnly = false;

            RtrdbConnection connection = AnalyzerContext.Analyzer.Connection;
            // If the analyzer is not connected, no query runs and the list stays empty.
            if (connection.IsConnected)
            {
                string cmd;
                cmd = "select appcontext, streamcontext, alarm_code, post_time, latest_post_time, alarm_type, alarmcount, check_time, param3, param4, param5, param6 from alarm_log";
                _alarm_log = connection.CreateActiveTable(cmd);
                // Adds one Alarm per row, in the order the table returns them.
                foreach (DataRow row in _alarm_log.Rows)
                {
                    Add(Alarm.GetAlarm(row));
                }
            }

            this.IsReadOnly = true;
            this.RaiseListChangedEvents = true;
        }
    }

}
