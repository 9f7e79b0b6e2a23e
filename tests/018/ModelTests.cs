/*
 * Drives the analyzer model against a fresh RtrdbStandIn for each test. Each test opens a
 * GcAnalyzer through OpenAnalyzer with a login level. It then changes the model directly or inside
 * a BeginEdit/SaveEx edit level and reads the database back with Scalar on a separate connection.
 * The live-state tests first install a PumpContext as the thread's SynchronizationContext and only
 * then open the analyzer. They write to the database from another connection and pump with
 * RunUntil until the model shows the change or ten seconds pass. SaveEx returns the saved
 * analyzer, so the tests reassign the variable before checking it further.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.Model;
using Tests.Stubs;
using Xunit;

namespace Tests.Model
{
    /// <summary>
    /// The analyzer model (018) as the workstation drives it: GcAnalyzer.GetGcAnalyzer on a
    /// connection to the database stand-in (version 5.200, data access GcDA.Maxum.5.2), edits in
    /// an edit level saved with SaveEx, the user list saved by itself, live state, alarm commands.
    /// Each test starts its own stand-in, as each changes the database.
    /// </summary>
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own
        /// RtrdbStandIn, and Dispose releases it after that test.
        /// </summary>
        private readonly RtrdbStandIn _standIn = new RtrdbStandIn();

        public void Dispose()
        {
            _standIn.Dispose();
        }

        /// <summary>
        /// Reads one value through a short-lived connection of its own, so the check sees what was
        /// written to the database rather than what the model holds. The using block disposes the
        /// connection even when the query throws.
        /// </summary>
        private object Scalar(string sql)
        {
            using (RtrdbConnection connection = _standIn.Connect())
            {
                return connection.ExecuteScalar(sql);
            }
        }

        [Fact]
        public void AnalyzerReadsItsApplicationsAndStreams()
        {
            // The data read at open holds one application with two streams. The Single call below
            // fails if there is any other number of applications.
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");

            GcApplicationInfo info = analyzer.ApplicationInfoList.Single();
            Assert.Equal(1, info.Id);
            Assert.Equal("Application 1", info.Name);
            // Same rather than Equal: the info's Application and the lookup by id must be one
            // object, so an edit made through either is seen through the other.
            Assert.Same(info.Application, analyzer.GetApplicationById(1));
            // Sorted by Id so the check does not depend on the order in which the list was filled.
            Assert.Equal(new[] { "Stream 1", "Stream 2" }, info.Application.StreamList.OrderBy(s => s.Id).Select(s => s.Name));
        }

        [Fact]
        public void RenamedStreamIsSavedToTheDatabase()
        {
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
            // The rename below is made inside the edit level opened here, which SaveEx then
            // commits.
            analyzer.BeginEdit();
            GcStream stream = analyzer.GetApplicationById(1).StreamList.GetStreamById(2);

            stream.Name = "Stream 2 renamed";
            // A change deep in a child list marks the root analyzer dirty, which is what SaveEx
            // relies on to write anything.
            Assert.True(analyzer.IsDirty);
            // SaveEx returns the saved analyzer, and the IsDirty check below is made on that
            // returned object, not the one that was edited.
            analyzer = analyzer.SaveEx();

            Assert.Equal("Stream 2 renamed", Scalar("select stream_name from stream where application_id = 1 and stream_id = 2"));
            Assert.False(analyzer.IsDirty);
        }

        [Fact]
        public void MasterSlaveCalValWaitIsKeptWhenTheAnalyzerIsSaved()
        {
            // A non-default value is written before loading. The edit below touches only a stream
            // name, so this column survives only if the save writes back what it read.
            _standIn.Execute("update application set ms_calval_wait = 30 where application_id = 1");
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
            analyzer.BeginEdit();
            analyzer.GetApplicationById(1).StreamList.GetStreamById(2).Name = "Stream 2 renamed";

            analyzer = analyzer.SaveEx();

            // Convert.ToInt64 copes with whatever integer type the scalar comes back boxed as. The
            // value 30 must be unchanged after the save.
            Assert.Equal(30L, Convert.ToInt64(Scalar("select ms_calval_wait from application where application_id = 1")));
        }

        [Fact]
        public void HoldIsNeededForAnEditedRunningSequenceBesideANewApplication()
        {
            // Set before OpenAnalyzer, because the value must already be in the row when the
            // analyzer loads.
            _standIn.Execute("update application set sne_mode = 1 where application_id = 1");
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
            analyzer.BeginEdit();
            GcApplication application = analyzer.GetApplicationById(1);
            application.SequenceList.GetSequenceById(1).Name = "Normal sequence renamed";
            // FindNextId gives an id not yet in use, so the added application sits beside
            // application 1.
            analyzer.ApplicationInfoList.AddNewApplication(analyzer.ApplicationInfoList.FindNextId());

            // The two changes together, an edited sequence in application 1 and a new application,
            // must make the save require a hold.
            Assert.True(analyzer.IsHoldNeededForSave);
        }

        [Fact]
        public void StreamsAddedAndRemovedOnTheStreamsPageAreSaved()
        {
            // As 043's streams page does it: Add takes the next id, Delete (answered Yes) removes
            // the stream from the list, Save All saves the analyzer.
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
            analyzer.BeginEdit();
            GcStreamList streams = analyzer.GetApplicationById(1).StreamList;

            // Streams 1 and 2 already exist, so the next id AddItem hands out is 3.
            Assert.Equal(3, streams.AddItem().Id);
            // Remove returns true only because stream 1 was in the list.
            Assert.True(streams.Remove(streams.GetStreamById(1)));
            analyzer = analyzer.SaveEx();

            // Row counts are read from the database itself: stream 1 must be deleted and stream 3
            // inserted.
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from stream where application_id = 1 and stream_id = 1")));
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from stream where application_id = 1 and stream_id = 3")));
            // Read from the analyzer that SaveEx returned, whose list must match the database
            // after the save.
            Assert.Equal(new[] { 2, 3 }, analyzer.GetApplicationById(1).StreamList.Select(s => s.Id).OrderBy(id => id));
        }

        [Fact]
        public void UserWithAnEmptyNameIsInvalidAndNotSaved()
        {
            // Users are for the configure level only.
            Assert.Empty(GcUserList.GetUserList(_standIn.OpenAnalyzer("maintain")));
            // The same database opened at the configure level gives a non-empty list containing
            // the user named calibrate.
            GcUserList users = GcUserList.GetUserList(_standIn.OpenAnalyzer("configure"));
            GcUser user = users.Single(u => u.Name == "calibrate");

            // An empty name breaks a validation rule on GcUser.
            user.Name = string.Empty;

            Assert.False(user.IsValid);
            // One invalid child is enough to make the whole list unsavable.
            Assert.False(users.IsSavable);
            // Save throws Csla's ValidationException instead of writing, so nothing reaches the
            // database.
            Assert.Throws<ValidationException>(() => users.Save());
            // A count of 1 shows the calibrate row is still stored under its old name.
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from users where name = 'calibrate'")));
        }

        [Fact]
        public void LoginWithAnotherUsersPasswordIsRefused()
        {
            // A raw connection, so GetGcAnalyzer can be called with a login level and a password
            // that do not belong together.
            RtrdbConnection connection = _standIn.Connect();

            // The refusal surfaces as UserMessageException rather than as an analyzer with reduced
            // rights.
            Assert.Throws<UserMessageException>(() => GcAnalyzer.GetGcAnalyzer(connection, connection.DbVersion, "configure", "operate"));
        }

        [Fact]
        public void StreamStateFollowsAChangeInTheDatabase()
        {
            // Live changes arrive through the synchronization context of the thread that opened
            // the query, as on the program's UI thread.
            var context = new PumpContext();
            // Set before OpenAnalyzer, since the live query is opened there on this thread.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
                GcStream stream = analyzer.GetApplicationById(1).StreamList.GetStreamById(2);
                // The stream's state starts from the row as it was loaded.
                Assert.Equal("Stream 2", stream.State.Name);

                using (RtrdbConnection other = _standIn.Connect())
                {
                    // The write goes through a second connection, so the model can learn of it
                    // only through a notification, not through its own code.
                    Assert.True(other.ExecuteNonQuery("update stream set stream_name = 'Stream 2 changed' where application_id = 1 and stream_id = 2"));
                }

                // RunUntil runs the callbacks posted to this thread until the condition holds or
                // ten seconds pass. False means the notification never arrived.
                Assert.True(context.RunUntil(() => stream.State.Name == "Stream 2 changed", TimeSpan.FromSeconds(10)));
            }
            finally
            {
                // Cleared even when an assert fails, so later tests on this thread are not left
                // posting to this pump.
                SynchronizationContext.SetSynchronizationContext(null);
            }
        }

        [Fact]
        public void NextSequenceEntryFollowsAChangeOfTheNextSequence()
        {
            // Both columns are set before loading so that NextSequenceEntry starts at sequence 1.
            _standIn.Execute("update application set next_seq = 1, next_seq_pos = 1 where application_id = 1");
            var context = new PumpContext();
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
                GcApplicationState state = analyzer.ApplicationInfoList.GetApplicationInfoById(1).State;
                Assert.Equal(1, state.NextSequenceEntry.SequenceId);

                // Only next_seq changes. The assert below that follows the wait requires the entry
                // to be rebuilt from the new id as well.
                _standIn.Execute("update application set next_seq = 2 where application_id = 1");

                Assert.True(context.RunUntil(() => state.NextSequenceId == 2, TimeSpan.FromSeconds(10)));
                Assert.Equal(2, state.NextSequenceEntry.SequenceId);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
            }
        }

        [Fact]
        public void AcknowledgedAlarmChangesItsRow()
        {
            var context = new PumpContext();
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
                // Alarm 101 is expected exactly once in the loaded list, and not yet acknowledged.
                GcAlarmInfo alarm = analyzer.AlarmInfoList.Single(a => a.AlarmCode == 101);
                Assert.False(alarm.Acknowledged);

                // AcknowledgeAlarm writes to the database, and the model's list learns of it only
                // through the live query.
                alarm.AcknowledgeAlarm();

                // check_time is already filled when the call returns, before any pumping.
                Assert.NotNull(Scalar("select check_time from alarm_log where alarm_code = 101"));
                // The alarm is looked up again on each check rather than read through the held
                // object, so the test holds whether the list updates that object or replaces it.
                Assert.True(context.RunUntil(() => analyzer.AlarmInfoList.Single(a => a.AlarmCode == 101).Acknowledged, TimeSpan.FromSeconds(10)));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
            }
        }

        [Fact]
        public void NewSequenceEntryIsSavedWithItsStreamMethod()
        {
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
            analyzer.BeginEdit();
            GcApplication application = analyzer.GetApplicationById(1);
            // The sequence is added to the application's list explicitly, so SaveEx writes it with
            // the analyzer.
            GcSequence sequence = GcSequence.CreateGcSequence(analyzer, application);
            sequence.Name = "Sequence B";
            application.SequenceList.Add(sequence);
            // Single requires the application to have exactly one method.
            sequence.SequenceEntryList.CreateGcSequenceEntry(application.StreamList.GetStreamById(2), application.MethodList.Single());
            analyzer = analyzer.SaveEx();

            // The SQL joins application, stream and method ids into one string: application 1,
            // stream 2 and method 1 give "1 2 1". sequence.Id is read after the save.
            Assert.Equal("1 2 1", Scalar("select smapp || ' ' || smstream || ' ' || smmethod from sequence_entry where application_id = 1 and id = " + sequence.Id));
        }

        [Fact]
        public void SerialSettingWithoutStopBitsReadsAsOneStopBit()
        {
            // The configuration string has three comma-separated parts and no fourth.
            _standIn.Execute("update serial_settings set default_use = 'M', configuration = '9600,n,8' where portnum = 1");
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");

            GcSerialSetting port1 = analyzer.SerialSettings.Single(s => s.PortNumber == PortId.Port1);

            // The missing part is read as one stop bit rather than failing the read.
            Assert.Equal(SerialStopBits.One, port1.StopBits);
        }

        [Fact]
        public void SequenceWrittenToAFileIsReadBack()
        {
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
            analyzer.BeginEdit();
            GcApplication application = analyzer.GetApplicationById(1);
            GcSequence sequence = GcSequence.CreateGcSequence(analyzer, application);
            sequence.Name = "Sequence A";
            application.SequenceList.Add(sequence);
            sequence.SequenceEntryList.CreateGcSequenceEntry(application.StreamList.GetStreamById(2), application.MethodList.Single());
            // GetTempFileName creates an empty file, which WriteXml fills. The finally block
            // removes it even if an assert fails.
            string file = System.IO.Path.GetTempFileName();
            try
            {
                sequence.WriteXml(file);

                GcSequence read = GcSequence.ReadGcSequence(application, file);

                Assert.Equal("Sequence A", read.Name);
                Assert.Equal(sequence.Type, read.Type);
                // The sequence read back gets an id of its own, so it does not clash with the
                // original in the same application.
                Assert.NotEqual(sequence.Id, read.Id);
                GcSequenceEntry entry = read.SequenceEntryList.Single();
                // The stream and method ids come back as written: stream 2 and method 1.
                Assert.Equal(2, entry.StreamId);
                Assert.Equal(1, entry.MethodId);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void PrinterWhoseTypeIsSetAgainKeepsItsAddress()
        {
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
            analyzer.BeginEdit();
            GcPrinterSetting printer = analyzer.PrinterSettings.Single(p => p.Id == 1);

            // Assigning the type it already has must not reset the address. The rename makes the
            // analyzer dirty so that SaveEx writes the printer row.
            printer.Type = printer.Type;
            printer.Name = "Printer 1 renamed";
            analyzer = analyzer.SaveEx();

            // The address read back must be the one the row held before the edit.
            Assert.Equal("127.0.0.1", Scalar("select address from printer where printer_id = 1"));
        }

        [Fact]
        public void ResultStateFollowsAStatusChangeInTheDatabase()
        {
            var context = new PumpContext();
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                GcAnalyzer analyzer = _standIn.OpenAnalyzer("operate");
                // Result 1 of stream 1. The update below targets exactly that row through
                // result_index.
                GcResultState result = analyzer.GetApplicationById(1).ResultStateList.Single(r => r.StreamId == 1 && r.Id == 1);

                using (RtrdbConnection other = _standIn.Connect())
                {
                    Assert.True(other.ExecuteNonQuery("update result set status = 2 where application_id = 1 and stream_id = 1 and result_index = 1"));
                }

                Assert.True(context.RunUntil(() => result.Status == 2, TimeSpan.FromSeconds(10)));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
            }
        }

        [Fact]
        public void StoredResultFollowsAChangeOfItsOwnRow()
        {
            var context = new PumpContext();
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                // Two stored results of the same application. Only the second one is changed
                // below.
                GcResultStorageStateList stored = _standIn.OpenAnalyzer("operate").GetApplicationById(1).ResultStorageStateList;
                GcResultStorageState methane = stored.Single(r => r.Id == 1);
                GcResultStorageState ethane = stored.Single(r => r.Id == 2);

                using (RtrdbConnection other = _standIn.Connect())
                {
                    Assert.True(other.ExecuteNonQuery("update result_storage set saved_value = 4.25 where application_id = 1 and result_index = 2"));
                }

                // 4.25 and 95.125 are exact in binary, so comparing the doubles with == is exact
                // here.
                Assert.True(context.RunUntil(() => ethane.SavedValue == 4.25, TimeSpan.FromSeconds(10)));
                // The methane row was not touched, so its name and value must be unchanged after
                // the ethane notification.
                Assert.Equal("Methane", methane.Name);
                Assert.Equal(95.125, methane.SavedValue);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
            }
        }

        [Fact]
        public void ResultGivenALimitHoldsThatLimitInItsLimitedItem()
        {
            GcApplication application = _standIn.OpenAnalyzer("configure").GetApplicationById(1);
            GcLimit limit = application.LimitList.FindById(1);
            // The first Result bearer that has no limit yet, so the assignment below is a fresh
            // one rather than a replacement.
            GcLimitBearer bearer = GcLimitBearerList.GetList(application, GcLimitedItemType.Result).First(b => b.CurrentLimit == null);

            GcLimitedItem item = GcLimitedItem.BuildLimitedItem(bearer, limit);

            // Same: the item holds the limit object itself, not another instance with equal
            // values.
            Assert.Same(limit, item.Limit);
        }

        [Fact]
        public void ModuleUnassignedFromAFreshTrainIsNoLongerAssigned()
        {
            // Created here because the database opened by OpenAnalyzer has no train tables. The
            // keys mirror the ids the model reads.
            _standIn.Execute("create table train (application_id integer, train_id integer, train_name varchar, PRIMARY KEY (application_id, train_id))");
            _standIn.Execute("create table train_element (application_id integer, train_id integer, element_id integer, element_type integer, element_reference_id integer, element_name varchar, PRIMARY KEY (application_id, train_id, element_id))");
            _standIn.Execute("insert into train (application_id, train_id, train_name) values (1, 1, 'Train 1')");
            // A single element in train 1, with element type 1 and reference id 1.
            _standIn.Execute("insert into train_element (application_id, train_id, element_id, element_type, element_reference_id, element_name) values (1, 1, 1, 1, 1, 'Input 1')");
            // The stand-in's analyzer type has no trains, so the list is read as an analyzer with
            // trains reads it.
            GcAnalyzer analyzer = _standIn.OpenAnalyzer("configure");
            // GetTrain is non-public and static, so it is invoked by reflection with the analyzer
            // and the application.
            MethodInfo getTrain = typeof(GcTrainList).GetMethod("GetTrain", BindingFlags.Static | BindingFlags.NonPublic);
            GcTrain train = ((GcTrainList)getTrain.Invoke(null, new object[] { analyzer, analyzer.GetApplicationById(1) })).Single();

            train.UnassignModule(TrainElementType.Ai, 1);

            // After its only element is unassigned, the train reports no module assigned at all.
            Assert.False(train.IsAssigned(TrainElementType.Ai, 1));
            Assert.Empty(train.AssignedModules());
        }

        [Fact]
        public void DaylightSavingThatStartsAtMidnightConvertsSummerTime()
        {
            // 1440 minutes (24:00) is a valid time of day in a daylight string.
            GcTimeHandler handler = GcTimeHandler.BuildTimeHandler(0, "3.5.6.1440", "10.5.0.180", false, LocalTimeMode.UseSettingsFromAnalyzer);

            // Midday in the summer period is shifted one hour to 13:00. A period that starts at
            // 1440 must still be recognised as under way.
            Assert.Equal(new DateTime(2024, 7, 1, 13, 0, 0), handler.ConvertToDisplayTime(new DateTime(2024, 7, 1, 12, 0, 0)));
        }
    }
}
