using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Siemens.MelveTra.GC.Network.DataLogger;
using Siemens.MelveTra.GC.Network.DataLogger.ClientProxies;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Tests.Stubs;
using Xunit;

namespace Tests.DataLogger
{
    /// <summary>
    /// The data logger as its hosts start it: DataLoggerServiceHandler serves DataLoggerService on
    /// the endpoints of Tests.dll.config (net.tcp, port 8003) and runs the logger; it is configured
    /// through 032's proxy with one analyzer (the database stand-in on port 4179 of a loopback
    /// address of its own) and one address where nothing listens. The logger's archives go to a
    /// folder of the tests; its settings are restored afterwards.
    /// </summary>
    public sealed class DataLoggerFixture : IDisposable
    {
        public const string SerialNumber = "SN-000001";
        /// <summary>
        /// Static so every fixture instance in the process draws from the same generator; it picks
        /// the last byte of the loopback addresses.
        /// </summary>
        private static readonly Random Addresses = new Random();

        public DataLoggerFixture()
        {
            // Next's upper bound is exclusive, so host is 2..119.
            int host = Addresses.Next(2, 120);
            Address = "127.0.34." + host;
            Nobody = "127.0.34." + (host + 120);
            ArchiveDir = Path.Combine(Path.GetTempPath(), "DataLoggerTests");
            // Deleting and recreating the folder means each run starts with no archives from an
            // earlier run.
            if (Directory.Exists(ArchiveDir))
                Directory.Delete(ArchiveDir, true);
            Directory.CreateDirectory(ArchiveDir);

            // Mono's WCF finds a configured contract by Type.GetType (which asks TypeResolve), else in
            // each loaded assembly's types, throwing at one naming WPF types (CSLA) loaded before.
            Assembly contracts = typeof(IDataLoggerConfigContract).Assembly;
            // Returns the contracts assembly only when it defines the requested name; otherwise it
            // returns null so other resolvers can still answer.
            AppDomain.CurrentDomain.TypeResolve += (sender, e) => contracts.GetType(e.Name) != null ? contracts : null;
            RtrdbStandIn = new RtrdbStandIn(Address, 4179);
            Handler = new DataLoggerServiceHandler();
            // Mono reads no user-scoped setting from the program's configuration: set as a program would.
            Siemens.MelveTra.GC.Network.DataLogger.ClientProxies.Properties.Settings.Default.DataLoggerMode = "Local";
            Proxy = new DataLoggerConfigProxy();
            // Read before any Set call, so Dispose can put back the configuration that existed
            // before these tests.
            Saved = Proxy.GetDataLoggerConfiguration();
            // An archive count of 0 is also the value the rollover test restores in its finally
            // block.
            Proxy.SetDataLoggerConfiguration(Config(ArchiveDir, 0));
            // The logger stores the serial number the analyzer reports in place of this one.
            Proxy.SetConfigurations(new List<AnalyzerConfig>
            {
                new AnalyzerConfig(Address, "SN-PENDING", "Analyzer 1") { IsLogging = true },
                new AnalyzerConfig(Nobody, "SN-NOBODY", "Nobody") { IsLogging = true },
            });
        }

        public string Address { get; }
        public string Nobody { get; }
        public string ArchiveDir { get; }
        public RtrdbStandIn RtrdbStandIn { get; }
        public DataLoggerServiceHandler Handler { get; }
        public DataLoggerConfigProxy Proxy { get; }
        public DataLoggerConfig Saved { get; }

        public static DataLoggerConfig Config(string archives, long maxArchivesCount)
        {
            // Only the directory and the count vary; the size of 3500 MB is the cap the first test
            // expects back.
            return new DataLoggerConfig { ArchivesDirectory = archives, MaxArchiveSizeInMB = 3500, MaxArchivesCount = maxArchivesCount, SupervisorIntervalInMinutes = 3, AnalyzerRecoveryInMinutes = 1440, AnalyzerTime_UpdateInSeconds = 60 };
        }

        /// <summary>
        /// Reads once, then reads again every 500 ms up to seconds * 2 times, stopping as soon as
        /// done holds. If done never holds, it returns the last value anyway, so callers assert on
        /// the result; for example, 30 seconds allows at most 60 retries.
        /// </summary>
        public static T WaitFor<T>(Func<T> read, Func<T, bool> done, int seconds)
        {
            T value = read();
            for (int i = 0; i < seconds * 2 && !done(value); i++)
            {
                Thread.Sleep(500);
                value = read();
            }
            return value;
        }

        /// <summary>Waits until the logger is connected to the stand-in and observes it.</summary>
        public void WaitForAnalyzer()
        {
            var configs = WaitFor(() => Proxy.GetConfigurations(), cs => cs.Any(c => c.IpAddress == Address && c.SerialNumber == SerialNumber), 30);
            Assert.Contains(configs, c => c.IpAddress == Address && c.SerialNumber == SerialNumber);
            Thread.Sleep(1000);
        }

        public void Dispose()
        {
            // The analyzers are re-listed with the serial number now known and IsLogging left at
            // its default before the saved settings are restored.
            Proxy.SetConfigurations(new List<AnalyzerConfig>
            {
                new AnalyzerConfig(Address, SerialNumber, "Analyzer 1"),
                new AnalyzerConfig(Nobody, "SN-NOBODY", "Nobody"),
            });
            Proxy.SetDataLoggerConfiguration(Saved);
            Proxy.Dispose();
            Handler.Dispose();
            RtrdbStandIn.Dispose();
        }
    }

    public sealed class DataLoggerTests : IClassFixture<DataLoggerFixture>
    {
        private readonly DataLoggerFixture _logger;

        public DataLoggerTests(DataLoggerFixture logger)
        {
            _logger = logger;
        }

        [Fact]
        public void ConfigurationSetThroughTheProxyIsServedBackWithTheAnalyzersState()
        {
            _logger.WaitForAnalyzer();
            // Waits up to 15 s until some analyzer reports a service error; the one at the Nobody
            // address is expected to.
            var configs = DataLoggerFixture.WaitFor(() => _logger.Proxy.GetConfigurations(), cs => cs.Any(c => c.ServiceError != null), 15);

            var analyzer = configs.Single(c => c.IpAddress == _logger.Address);
            Assert.Null(analyzer.ServiceError);
            Assert.True(analyzer.IsLoggingWithChromatograms);
            Assert.Equal("No maxum database service running!", configs.Single(c => c.IpAddress == _logger.Nobody).ServiceError);
            var status = _logger.Proxy.GetDataLoggerStatus();
            Assert.True(status.IsRunning);
            Assert.Equal("5.2", status.Version);
            Assert.Equal(_logger.ArchiveDir, _logger.Proxy.GetDataLoggerConfiguration().ArchivesDirectory);

            // Archives are kept below the 3500 MB the logger allows, whatever is asked for.
            var config = DataLoggerFixture.Config(_logger.ArchiveDir, 0);
            config.MaxArchiveSizeInMB = 5000;
            _logger.Proxy.SetDataLoggerConfiguration(config);
            // A request for 5000 MB is stored as 3500 MB.
            Assert.Equal(3500, _logger.Proxy.GetDataLoggerConfiguration().MaxArchiveSizeInMB);
        }

        [Fact]
        public void CycleEndWithResultsIsLoggedAndReadBackThroughTheService()
        {
            _logger.WaitForAnalyzer();
            DateTime from = DateTime.UtcNow.AddMinutes(-1);
            // The cycle time is set first; the complete_time update a second later is the change
            // that carries the cycle's end.
            _logger.RtrdbStandIn.Execute("update stream set current_cyctime = '2024-01-01 08:05:00.000' where application_id = 1 and stream_id = 1");
            Thread.Sleep(1000);
            _logger.RtrdbStandIn.Execute("update stream set complete_time = '2024-01-01 08:05:00.000' where application_id = 1 and stream_id = 1");

            // Called directly rather than through the net.tcp endpoint.
            var service = new DataLoggerService();
            // Polls for up to 30 s, with a window from one minute before the updates to one minute
            // ahead and at most 10 cycles.
            var cycles = DataLoggerFixture.WaitFor(() => service.GetCycles(DataLoggerFixture.SerialNumber, null, from, DateTime.UtcNow.AddMinutes(1), 10), cs => cs.Any(), 30);

            var cycle = Assert.Single(cycles);
            // Joining the three names checks them in a single assertion.
            Assert.Equal("Application 1/Stream 1/Method 1", cycle.ApplicationName + "/" + cycle.StreamName + "/" + cycle.MethodName);
            Assert.Equal(2, cycle.ResultCount);
            Assert.Equal(1, cycle.ChromCount);
            var mbd = service.GetMbd(cycle);
            var results = mbd.Results.OrderBy(r => r.ResultIndex).ToList();
            Assert.Equal(new[] { "Methane", "Ethane" }, results.Select(r => r.ResultName));
            Assert.Equal(95.125, results[0].BufferedValue);
            // Result 1 is paired with peak 1 of its channel; result 2 has no peak.
            Assert.Equal(1520.0, results[0].PeakArea);
            Assert.Null(results[1].PeakArea);
            Assert.Equal("Method 1", mbd.Method.MethodName);
            Assert.Single(mbd.Method.Channels);
            Assert.Single(mbd.Chromatograms);
        }

        [Fact]
        public void CyclesUpToTheLimitAreTheNewestNewestFirst()
        {
            const string sno = "SN-034-LIMIT";
            DateTime from = DateTime.UtcNow.AddMinutes(-1);
            // Writes straight into the running logger's current archive; the serial number is used
            // only by this test, so no other test's rows match it.
            Archive archive = Siemens.MelveTra.GC.Network.DataLogger.DataLogger.Instance.ArchiveManager.GetArchive(DateTime.UtcNow);
            var method = new Method { LogTime = DateTime.UtcNow, SerialNumber = sno, MethodName = "Method 1" };
            // The three cycles get streams 1..3 in order, and each takes its LogTime from UtcNow
            // as it is built.
            archive.Insert(Enumerable.Range(1, 3).Select(i => (ILogEntity)new Cycle { LogTime = DateTime.UtcNow, CycleRuntime = DateTime.UtcNow, SerialNumber = sno, ApplicationName = "Application 1", MethodName = "Method 1", StreamName = "Stream " + i, Method = method }).ToList());

            // A limit of 2 out of 3 cycles keeps Stream 3 and Stream 2, newest first, and drops
            // Stream 1.
            var cycles = new DataLoggerService().GetCycles(sno, null, from, DateTime.UtcNow.AddMinutes(1), 2);
            Assert.Equal(new[] { "Stream 3", "Stream 2" }, cycles.Select(c => c.StreamName));
        }

        [Fact]
        public void CyclesFollowingTheLatestIncludeThoseOfTheArchiveLoggingRolledOverTo()
        {
            const string sno = "SN-034-FOLLOW";
            ArchiveManager manager = Siemens.MelveTra.GC.Network.DataLogger.DataLogger.Instance.ArchiveManager;
            string dir = Path.Combine(_logger.ArchiveDir, "following");
            Directory.CreateDirectory(dir);
            try
            {
                // Redirects the shared manager to a subfolder; the finally block sets it back so
                // later tests use the fixture's folder.
                manager.ArchivePath = dir;
                DateTime now = DateTime.UtcNow;
                Func<DateTime, string, ILogEntity> cycle = (t, stream) => new Cycle { LogTime = t, CycleRuntime = t, SerialNumber = sno, StreamName = stream, ResultCount = 1, Method = new Method { LogTime = t, SerialNumber = sno, MethodName = "Method 1" } };
                manager.GetArchive(now).Insert(new List<ILogEntity> { cycle(now, "Stream 1"), cycle(now, "Stream 2") });
                // A second archive started at now + 1 min holds Stream 3, logged at now + 2 min.
                manager.CreateArchive(now.AddMinutes(1)).Insert(new List<ILogEntity> { cycle(now.AddMinutes(2), "Stream 3") });

                var service = new DataLoggerService();
                // The window ends at now + 30 s, so only the first archive's cycles match, and
                // Stream 1 is taken as the reference cycle.
                CycleData latest = service.GetCycles(sno, null, now.AddMinutes(-1), now.AddSeconds(30), 10).Single(c => c.StreamName == "Stream 1");
                // The cycles after Stream 1 include Stream 3 from the later archive, listed before
                // Stream 2, and exclude Stream 1 itself.
                Assert.Equal(new[] { "Stream 3", "Stream 2" }, service.GetCyclesFollowing(sno, null, latest).Select(c => c.StreamName));
            }
            finally
            {
                manager.ArchivePath = _logger.ArchiveDir;
            }
        }

        [Fact]
        public void NewAlarmLogRowIsLoggedAsAlarmWithItsHandlerText()
        {
            _logger.WaitForAnalyzer();
            DateTime from = DateTime.UtcNow.AddMinutes(-1);
            _logger.RtrdbStandIn.Execute("insert into alarm_log (appcontext, streamcontext, alarm_code, post_time, latest_post_time, alarm_type, status, alarmcount, param3) " +
                            "values (1, 1, 101, '2024-01-02 09:00:00.000', '2024-01-02 09:00:00.000', 'E', 0, 1, 'tests/034')");

            IDataLoggerDataContract service = new DataLoggerService();
            var filter = new LoggerDataFilter { SerialNumber = DataLoggerFixture.SerialNumber, StartingTime = from, EndingTime = DateTime.UtcNow.AddMinutes(1) };
            // EndingTime is moved forward on every read so the window still reaches past the
            // current time.
            var alarms = DataLoggerFixture.WaitFor(() => { filter.EndingTime = DateTime.UtcNow.AddMinutes(1); return service.GetAlarmDataCollection(filter); }, a => a.Any(), 30);

            var alarm = Assert.Single(alarms);
            Assert.Equal(101, alarm.AlarmCode);
            Assert.Equal("E", alarm.AlarmType);
            Assert.Equal("tests/034", alarm.Param3);
            Assert.Equal("Stream 1 out of range", alarm.AlarmText);
            // DateTime equality compares ticks only, so the Kind of PostTime does not affect this
            // check.
            Assert.Equal(new DateTime(2024, 1, 2, 9, 0, 0), alarm.PostTime);
        }

        [Fact]
        public void ArchivesRollOverAtTheSizeLimitAndTheOldestArePruned()
        {
            string dir = Path.Combine(_logger.ArchiveDir, "rollover");
            Directory.CreateDirectory(dir);
            // The archive count is set to 2 for this test; the finally block sets it back to 0.
            _logger.Proxy.SetDataLoggerConfiguration(DataLoggerFixture.Config(_logger.ArchiveDir, 2));
            try
            {
                // A separate manager with its own folder and a 1 MB limit, so the shared archives
                // are left untouched.
                var manager = new ArchiveManager { ArchivePath = dir, MaxArchiveSizeInMB = 1 };
                DateTime now = DateTime.UtcNow;
                manager.CreateArchive(now.AddHours(-2));
                manager.CreateArchive(now.AddHours(-1));
                // Two archives are kept: the one started an hour ago and the current one.
                Assert.Equal(ArchiveNames.DateTime2Name(now.AddHours(-1)), manager.AllArchives()[0].Name);
                Assert.Equal(2, manager.AllArchives().Count);

                // 1200 KB is more than the 1024 KB limit; the fixed seed gives the same bytes on
                // every run.
                var blob = new byte[1200 * 1024];
                new Random(34).NextBytes(blob);
                Archive current = manager.GetArchive(DateTime.UtcNow);
                current.Insert(new List<ILogEntity> { new Chromatogram { LogTime = DateTime.UtcNow, CycleRuntime = DateTime.UtcNow, SerialNumber = DataLoggerFixture.SerialNumber, BinTrc = blob } });
                // Right after the insert, the full archive is still the one returned for the
                // current time.
                Assert.Equal(current, manager.GetArchive(DateTime.UtcNow));

                var archives = manager.AllArchives();
                Assert.Equal(2, archives.Count);
                Assert.Equal(current, archives[0]);
                // The count stays at 2 with the current archive first, so the archive started an
                // hour ago is no longer listed.
                Assert.True(archives[1].StartTime > now, "no archive after the full one");
            }
            finally
            {
                _logger.Proxy.SetDataLoggerConfiguration(DataLoggerFixture.Config(_logger.ArchiveDir, 0));
            }
        }

        [Fact]
        public void SecondHandlerFindsTheRunningLoggerAndDoesNotStart()
        {
            // A second handler in the same process reports that it is not running, and disposing
            // it leaves the fixture's handler running.
            using (var second = new DataLoggerServiceHandler())
                Assert.False(second.IsRunning);
            Assert.True(_logger.Handler.IsRunning);
        }
    }
}
