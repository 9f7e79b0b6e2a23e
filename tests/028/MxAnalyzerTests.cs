/*
 * Tests MxAnalyzer against RtrdbStandIn databases that listen on loopback addresses. Each
 * MxAnalyzerTests instance opens a database on a random 127.0.28.x address at port 4179, builds an
 * analyzer for that address and requires Connect to succeed within 1000 ms. Dispose releases the
 * analyzer before the database. The tests read tables, save, delete and cancel alarm rows against
 * snapshots of alarm_log, and change stream rows to watch cycle events arrive.
 * MxAnalyzerConnectTests builds an analyzer without connecting, so each of its tests starts the
 * connect itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Brimetia.PolyProvider;
using Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess;
using Tests.Stubs;
using Xunit;

namespace Tests.MaxumDataAccess
{
    /// <summary>
    /// 028's live tables (MxAnalyzer) against the database stand-in. MxAnalyzer finds the analyzer
    /// on port 4179 of its address, so each test runs a fresh stand-in there, on a loopback address
    /// of its own.
    /// </summary>
    public sealed class MxAnalyzerTests : IDisposable
    {
        /// <summary>
        /// One static Random, shared by both classes through NewAddress.
        /// </summary>
        private static readonly Random Addresses = new Random();
        private readonly RtrdbStandIn _standIn;
        private readonly string _address;
        private readonly MxAnalyzer _analyzer;

        public MxAnalyzerTests()
        {
            _address = NewAddress();
            _standIn = new RtrdbStandIn(_address, 4179);
            _analyzer = new MxAnalyzer(_address);
            // The analyzer's Error text is the assertion message, so a failed connect reports its
            // reason.
            Assert.True(_analyzer.Connect(1000), _analyzer.Error);
        }

        /// <summary>A loopback address of its own for a test's stand-in.</summary>
        internal static string NewAddress()
        {
            return "127.0.28." + Addresses.Next(2, 250);
        }

        public void Dispose()
        {
            // The analyzer is released before the database it is connected to.
            _analyzer.Dispose();
            _standIn.Dispose();
        }

        /// <summary>The stand-in's alarm_log rows, one string each, in key order.</summary>
        private string[] AlarmLog()
        {
            // Reads over a PolyConnection of its own on the database's data service, not through
            // the analyzer, so the rows are what was really saved.
            using (var connection = new PolyConnection("data service=" + _standIn.DataService))
            {
                connection.Open();
                var table = new DataTable();
                new PolyDataAdapter(new PolyCommand("select * from alarm_log", connection)).Fill(table);
                // Each row becomes its values joined by "|". Sorting these strings makes two
                // snapshots comparable entry by entry, whatever order the select returns.
                return table.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).OrderBy(r => r).ToArray();
            }
        }

        private MxAlarmLog CreateAlarm(int alarmCode)
        {
            // After Persist the alarm is a pending change of the MxAlarmLog table. It reaches
            // alarm_log only when the analyzer's Save runs, as the next test shows.
            var alarm = _analyzer.GetTable<MxAlarmLog>().CreateBO();
            alarm.ApplicationId = 1;
            alarm.StreamId = 1;
            alarm.AlarmCode = alarmCode;
            alarm.PostTime = DateTime.Today.AddSeconds(1);
            // The code is repeated in Param3, so the saved row can be found both by its code
            // column and by this text.
            alarm.Param3 = "alarmcode=" + alarmCode;
            alarm.Persist();
            return alarm;
        }

        [Fact]
        public void ConnectReadsApplicationsAndHardware()
        {
            MxApplication app = _analyzer.Applications.First(a => a.Id == 1);

            Assert.Equal("Application 1", app.Name);
            Assert.Equal("Analyzer 1", _analyzer.Name);
            Assert.Equal(5.2, _analyzer.VersionNumber);
            Assert.Equal("11-4-1-6-1", _analyzer.SystemHardware.TemperatureControllers.Single().HrdwrId);
            Assert.Equal("11-2-1-8-1", _analyzer.SystemHardware.PressureControllers.Single().HrdwrId);
            Assert.Equal("11-4-1-7-1", _analyzer.SystemHardware.Detectors.Single().HrdwrId);
            // An empty string means no table has pending changes just after connecting.
            Assert.Equal("", _analyzer.ChangedTableInOrderStr);
        }

        [Fact]
        public void AlarmSavedThenDeletedAndSavedLeavesAlarmLogAsBefore()
        {
            string[] before = AlarmLog();

            CreateAlarm(666);
            Assert.Equal("MxAlarmLog", _analyzer.ChangedTableInOrderStr);
            _analyzer.Save();

            // The row count grows by one only after Save, and IsModified is false again
            // afterwards.
            Assert.Equal(before.Length + 1, AlarmLog().Length);
            // Matching "|666|" finds 666 as a whole column between separators, not as part of
            // another value.
            Assert.Contains(AlarmLog(), r => r.Contains("|666|") && r.Contains("alarmcode=666"));
            Assert.False(_analyzer.IsModified);

            _analyzer.Alarms.Single(a => a.AlarmCode == 666).Delete();
            _analyzer.Save();

            // After the delete is saved, the rows match the first snapshot exactly, not only in
            // number.
            Assert.Equal(before, AlarmLog());
            Assert.DoesNotContain(_analyzer.Alarms, a => a.AlarmCode == 666);
        }

        [Fact]
        public void CancelDropsPendingChanges()
        {
            string[] before = AlarmLog();
            int[] codes = _analyzer.Alarms.Select(a => a.AlarmCode).ToArray();

            // Every alarm is deleted and a new one added, both pending. Cancel must undo both, so
            // the codes, the changed-tables string and IsModified are back to where they were.
            _analyzer.Alarms.ForEach(a => a.Delete());
            CreateAlarm(777);
            _analyzer.Cancel();

            Assert.Equal(codes, _analyzer.Alarms.Select(a => a.AlarmCode).ToArray());
            Assert.Equal("", _analyzer.ChangedTableInOrderStr);
            Assert.False(_analyzer.IsModified);

            // A second Cancel with nothing pending, then Save, must leave alarm_log unchanged.
            // This shows the first Cancel dropped the changes instead of keeping them for a later
            // Save.
            _analyzer.Cancel();
            _analyzer.Save();
            Assert.Equal(before, AlarmLog());
        }

        [Fact]
        public void CycleStartAndEndWrittenToTheAnalyzerRaiseCycleEvent()
        {
            var events = new List<CycleEventType>();
            MxAnalyzer.Cycle last = null;
            // One release per event, so each Wait below uses up one event: the first waits for the
            // start and the second for the end.
            var raised = new SemaphoreSlim(0);
            // The lock guards events and last, which the handler writes and the test thread reads.
            _analyzer.SubscribeToCycleEvents((a, cycle, info) => { lock (events) { events.Add(cycle.EventType); last = cycle; } raised.Release(); });

            // Writing current_cyctime in the database brings the start of cycle; writing
            // complete_time brings the end.
            _standIn.Execute("update stream set current_cyctime = '2024-01-01 08:05:00.000' where application_id = 1 and stream_id = 1");
            Assert.True(raised.Wait(5000), "no start of cycle");
            _standIn.Execute("update stream set complete_time = '2024-01-01 08:05:00.000' where application_id = 1 and stream_id = 1");
            // The end of cycle gets a longer wait, as it is handled only some seconds after its
            // complete_time.
            Assert.True(raised.Wait(15000), "no end of cycle");

            Assert.Equal("StartOfCycle,EndOfCycle", string.Join(",", events));
            MxAnalyzer.Cycle end = last;
            // CycleRuntime is the time written to current_cyctime above.
            Assert.Equal(new DateTime(2024, 1, 1, 8, 5, 0), end.CycleRuntime);
            Assert.Equal("Stream 1", end.Stream.StreamName);
            // Sorted by ResultIndex, so the names are compared in index order.
            Assert.Equal(new[] { "Methane", "Ethane" }, end.Results.OrderBy(r => r.ResultIndex).Select(r => r.ResultName));
            Assert.Single(end.Chromatograms);
            Assert.Single(end.EzchromResultChrompeaks);
        }

        [Fact]
        public void CycleOfAnApplicationWithoutARunningMethodIsLeftOutAndTheAnalyzerStaysConnected()
        {
            var events = new List<MxAnalyzer.Cycle>();
            _analyzer.SubscribeToCycleEvents((a, cycle, info) => { lock (events) events.Add(cycle); });
            // Waiting until the analyzer's own copy shows the null method makes sure it has that
            // change before the cycle starts.
            _standIn.Execute("update application set curr_method_id = null where application_id = 1");
            Assert.True(Wait.Until(() => _analyzer.Applications.First(a => a.Id == 1).CurrMethodId == null, 5));

            _standIn.Execute("update stream set current_cyctime = '2024-01-01 08:05:00.000' where application_id = 1 and stream_id = 1");
            // Likewise waits until the analyzer has the stream's new CurrentCyctime, so the start
            // is seen before complete_time is written.
            Assert.True(Wait.Until(() => _analyzer.All<MxStream>().First(s => s.ApplicationId == 1 && s.StreamId == 1).CurrentCyctime.UtcTime == new DateTime(2024, 1, 1, 8, 5, 0), 5));
            _standIn.Execute("update stream set complete_time = '2024-01-01 08:05:00.000' where application_id = 1 and stream_id = 1");

            // An end of cycle is handled 5 s after its complete_time.
            Assert.False(Wait.Until(() => !_analyzer.IsConnected, 8), _analyzer.Error);
            // No cycle reached the handler, neither start nor end.
            lock (events) Assert.Empty(events);
        }

        [Fact]
        public void TableExistsIsFalseForATableTheAnalyzerLacks()
        {
            // The stand-in has no train table.
            Assert.True(_analyzer.TableExists<MxApplication>());
            // TableExists answers for each table type: MxApplication is found and MxTrain is not.
            Assert.False(_analyzer.TableExists<MxTrain>());
        }

        [Fact]
        public void AnOlderDeviceRefusingTheNewPortIsFoundOnItsOwnPort()
        {
            // Nothing listens on 4179 of this address, so that connect is refused at once. The
            // older device's port 8001 takes its connects only slowly: its queue is kept full, so a
            // connect stays pending until the queue is emptied and the connect is tried again.
            var older = new TcpListener(IPAddress.Parse("127.0.28.1"), 8001);
            // A backlog of one, so few connects can wait to be accepted before new ones stay
            // pending.
            older.Start(1);
            var queued = new List<TcpClient>();
            try
            {
                // Connects until one does not finish within 300 ms, which shows the queue is full;
                // at most ten tries.
                while (queued.Count < 10)
                {
                    var client = new TcpClient();
                    queued.Add(client);
                    if (!client.ConnectAsync("127.0.28.1", 8001).Wait(300))
                        break;
                }
                // Between one and nine clients means the loop stopped on a pending connect, not on
                // reaching the count.
                Assert.InRange(queued.Count, 1, 9);
                // The last client is the one whose connect was still pending; it is closed before
                // GetPort runs.
                queued.Last().Close();

                var port = System.Threading.Tasks.Task.Run(() => MxAnalyzer.GetPort("127.0.28.1"));
                // Gives GetPort time to be refused on 4179 and begin its connect to 8001 before
                // the queue is emptied.
                Thread.Sleep(300);
                // Accepting every pending connection empties the queue so GetPort's connect can go
                // through. The accepted clients go into queued so that finally closes them.
                while (older.Pending())
                    queued.Add(older.AcceptTcpClient());

                // Result blocks until GetPort has returned.
                Assert.Equal(8001, port.Result);
            }
            finally
            {
                // Closes every client, connected or not, and stops the listener even when an
                // assertion failed.
                queued.ForEach(c => c.Close());
                older.Stop();
            }
        }
    }

    /// <summary>
    /// Connects of an MxAnalyzer of their own. Under Mono one dispatcher loop runs at a time in a
    /// process, so these do not run beside MxAnalyzerTests' connected analyzer.
    /// </summary>
    public sealed class MxAnalyzerConnectTests : IDisposable
    {
        private readonly RtrdbStandIn _standIn;
        private readonly MxAnalyzer _analyzer;

        public MxAnalyzerConnectTests()
        {
            _standIn = new RtrdbStandIn(MxAnalyzerTests.NewAddress(), 4179);
            // No connect here; each test starts its own connect.
            _analyzer = new MxAnalyzer(_standIn.Address);
        }

        public void Dispose()
        {
            _analyzer.Dispose();
            _standIn.Dispose();
        }

        [Fact]
        public void ConnectAsyncHandleCanBeWaitedOnAfterTheSetupEnded()
        {
            var setUp = new ManualResetEventSlim();
            // The callback runs when setup ends. Once it has run, the returned handle must already
            // be set, which a zero timeout checks.
            WaitHandle connected = _analyzer.ConnectAsync(a => setUp.Set());

            Assert.True(setUp.Wait(10000), _analyzer.Error);
            Assert.True(connected.WaitOne(0));
        }

        [Fact]
        public void SetupStillGoingWhenConnectGivesUpEndsConnected()
        {
            // The first read of the analyzer's time is held 11 s, beyond Connect's 10 s wait.
            int reads = 0;
            // reads++ == 0 holds only for the first AnalyzerTime change, so only that call of the
            // handler sleeps.
            _analyzer.PropertyChanged += (s, e) => { if (e.PropertyName == "AnalyzerTime" && reads++ == 0) Thread.Sleep(11000); };

            // Connect gives up and returns false while the first read is still held.
            Assert.False(_analyzer.Connect(1000));
            // Setup goes on without Connect: within 10 the analyzer is connected, with no Error
            // and with its name read.
            Assert.True(Wait.Until(() => _analyzer.IsConnected || _analyzer.Error != null, 10));
            Assert.Null(_analyzer.Error);
            Assert.True(_analyzer.IsConnected);
            Assert.Equal("Analyzer 1", _analyzer.Name);
        }
    }
}
