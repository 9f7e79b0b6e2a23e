/*
 * Console driver for MxAnalyzer. Main connects using the AnalyzerAddress app setting or a built-in
 * default, waits for a key press, then reads the applications, the system hardware lists and the
 * table-order strings. The helpers exercise the editing cycle on the alarm and application tables:
 * create a business object with CreateBO, set its fields and Persist it. They then commit with
 * Save or the two-step Save1/Save2, or discard with Cancel, and look at GetChanges.
 */
using Siemens.MelveTra.GC.CommonUtilities;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    using System;
    using System.Linq;

    class Program
    {
        static void Main(string[] args)
        {
            MxAnalyzer dal = new MxAnalyzer(System.Configuration.ConfigurationManager.AppSettings["AnalyzerAddress"] ?? "10.116.38.135");
            dal.Connect(1000);
            // Blocks until a character is read, so the queries below run only after input.
            System.Console.Read();

            // First throws InvalidOperationException when no application has Id 1.
            var app1 = dal.Applications.First(boi => boi.Id == 1);
            var tcs = dal.SystemHardware.TemperatureControllers;
            var pcs = dal.SystemHardware.PressureControllers;
            var dets = dal.SystemHardware.Detectors;

            var s1 = dal.UsedTablesInOrderStr;
            var s2 = dal.ChangedTableInOrderStr;
        }

        private static void AlarmsClear(MxAnalyzer dal)
        {
            dal.Alarms.ForEach(a => a.Delete());
            dal.Save();
            // DataTable.GetChanges returns null when no rows are added, modified or deleted, so
            // this shows what the save left pending.
            dal.GetTable<MxAlarmLog>().GetChanges();
        }

        private static void AlarmsClearCancel(MxAnalyzer dal)
        {
            dal.Alarms.ForEach(a => a.Delete());
            // Cancel in place of Save discards the pending deletions.
            dal.Cancel();
            dal.GetTable<MxAlarmLog>().GetChanges();
        }


        private static void AlarmsInit(MxAnalyzer dal)
        {
            dal.Alarms.ForEach(a => a.Delete());
            // The last three alarms share one post time.
            CreateAlarm(dal, 0, 0, 354, "alarmcode=354", DateTime.Today.AddSeconds(1));
            CreateAlarm(dal, 0, 0, 362, "alarmcode=362", DateTime.Today.AddSeconds(2));
            CreateAlarm(dal, 0, 0, 734, "alarmcode=734", DateTime.Today.AddSeconds(3));
            CreateAlarm(dal, 0, 0, 700, "alarmcode=700", DateTime.Today.AddSeconds(3));
            CreateAlarm(dal, 0, 0, 701, "alarmcode=701", DateTime.Today.AddSeconds(3));
            dal.Save();
            dal.GetTable<MxAlarmLog>().GetChanges();
        }


        /// <summary>
        /// The row is edited and then deleted before saving, and the save runs only on the alarm
        /// table, in its two steps.
        /// </summary>
        static void TestModifyDelete(MxAnalyzer dal)
        {
            dal.Alarms.ForEach(a => a.Delete());
            dal.Save();

            MxAlarmLog alarm = CreateAlarm(dal, 0, 0, 666, "alarmcode=666", DateTime.Today.AddSeconds(1));
            dal.Save();

            alarm.Param3 = "777";
            alarm.Delete();

            var alarmTable = dal.GetTable<MxAlarmLog>();
            alarmTable.Save1();
            alarmTable.Save2();

        }

        private static void Applications_AddDel_Save(MxAnalyzer dal)
        {
            // Removes a leftover application 222 first, so the Id used below is free.
            var notexApp = dal.Applications.FirstOrDefault(app => app.Id == 222);
            if (notexApp != null)
            {
                notexApp.Delete();
            }
            var apps = dal.Applications;

            dal.Save();

            MxApplication newApp = dal.GetTable<MxApplication>().CreateBO();
            newApp.Id = 222;
            newApp.Name = "new application";
            newApp.Persist();
            // Name is changed after Persist, which exercises an edit to a persisted but unsaved
            // object.
            newApp.Name = "new application 222";

            dal.Save();

            var apps1 = dal.Applications;
            newApp.Delete();

            dal.Save();

            var apps2 = dal.Applications;
        }

        private static void Applications_Add_Cancel(MxAnalyzer dal)
        {
            MxApplication newApp = dal.GetTable<MxApplication>().CreateBO();
            newApp.Id = 333;
            newApp.Name = "new application";
            newApp.Persist();
            newApp.Name = "new application 222";
            dal.Cancel();
            var apps = dal.Applications;
        }

        static MxAlarmLog CreateAlarm(MxAnalyzer dal, int appId, int streamId, int alarmCode, string param3, DateTime pt)
        {
            var alarm = dal.GetTable<MxAlarmLog>().CreateBO();
            alarm.ApplicationId = appId;
            alarm.StreamId = streamId;
            alarm.AlarmCode = alarmCode;
            alarm.PostTime = pt;
            alarm.Param3 = param3;
            alarm.Persist();
            return alarm;
        }

        static void TestSave12(MxAnalyzer dal)
        {
            dal.Alarms.ForEach(a => a.Delete());
            MxAlarmLog alarm1 = CreateAlarm(dal, 0, 0, 354, "alarmcode=354", DateTime.Today.AddSeconds(1));
            MxAlarmLog alarm2 = CreateAlarm(dal, 0, 0, 362, "alarmcode=362", DateTime.Today.AddSeconds(2));
            MxAlarmLog alarm3 = CreateAlarm(dal, 0, 0, 734, "alarmcode=734", DateTime.Today.AddSeconds(3));
            dal.Save();

            var alarms1 = dal.Alarms; // is lazy:  So need to get

            alarm1.Delete();
            alarm2.Delete();
            var alarm4 = CreateAlarm(dal, 2, 0, 735, "alarmcode=735", DateTime.Today.AddSeconds(4));
            var alarm5 = CreateAlarm(dal, 2, 0, 712, "alarmcode=712", DateTime.Today.AddSeconds(5));

            // Cancels only the alarm table, with two deletions and two creations pending since the
            // last Save.
            dal.GetTable<MxAlarmLog>().Cancel();

            var alarm7 = CreateAlarm(dal, 0, 0, 712, "alarmcode=712", DateTime.Today.AddSeconds(5));

            dal.GetTable<MxAlarmLog>().Save1();
            dal.GetTable<MxAlarmLog>().Save2();

        }

    }
}
