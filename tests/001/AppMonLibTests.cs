/*
 * Runs AppMonLib against a throwaway shell script that appends its process id to started.txt and
 * then sleeps, with each test in its own temp folder and with a unique name for the monitor and
 * its wait handle. One test kills the recorded process; the other signals the named event for a
 * while and then stops. Each test then waits for a second id in started.txt and a matching line in
 * monitor.log. Dispose kills every recorded process and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ApplicationMonitor;
using Tests.Stubs;
using Xunit;

namespace Tests.AppMonitor
{
    /// <summary>
    /// AppMonLib watching a small program that notes each start (its process id) in started.txt.
    /// </summary>
    public sealed class AppMonLibTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "AppMon-" + Guid.NewGuid().ToString("N"));
        private readonly string _name = "AppMonTest" + Guid.NewGuid().ToString("N");
        private readonly Form _owner = new Form();

        public AppMonLibTests()
        {
            Directory.CreateDirectory(_folder);
            // exec replaces the shell with sleep under the same id, so the echoed id is the
            // process that keeps running and that the tests kill.
            File.WriteAllText(Path.Combine(_folder, "watched.sh"), "#!/bin/sh\necho $$ >> started.txt\nexec sleep 300\n");
            Process.Start("chmod", "+x " + Path.Combine(_folder, "watched.sh")).WaitForExit();
        }

        private int[] Started()
        {
            string file = Path.Combine(_folder, "started.txt");
            // Before the first start the file is absent, which gives an empty array; blank lines
            // are skipped.
            return File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Length > 0).Select(int.Parse).ToArray() : new int[0];
        }

        [Fact]
        public void AStoppedProgramIsStartedAgain()
        {
            new AppMonLib(_name, "watched.sh", _folder, _name, "monitor.log", 100, 60000, _owner);
            Assert.True(Wait.Until(() => Started().Length == 1, 10));

            Process.GetProcessById(Started()[0]).Kill();

            Assert.True(Wait.Until(() => Started().Length == 2, 10));
            Assert.Contains("is not running: started", File.ReadAllText(Path.Combine(_folder, "monitor.log")));
        }

        [Fact]
        public void AProgramWhoseHeartbeatStopsIsRestarted()
        {
            using (var heartbeat = new EventWaitHandle(false, EventResetMode.AutoReset, _name))
            {
                new AppMonLib(_name, "watched.sh", _folder, _name, "monitor.log", 100, 1000, _owner);
                // Twenty signals 100 ms apart span about 2 s, longer than the 1000 passed above,
                // so a single start shows that the signals held off a restart.
                for (int i = 0; i < 20; i++)
                {
                    heartbeat.Set();
                    Thread.Sleep(100);
                }
                Assert.Single(Started());

                Assert.True(Wait.Until(() => Started().Length == 2, 10));
                Assert.Contains("No heartbeat from " + _name, File.ReadAllText(Path.Combine(_folder, "monitor.log")));
            }
        }

        public void Dispose()
        {
            _owner.Dispose();
            Thread.Sleep(300);
            foreach (int id in Started())
            {
                try
                {
                    // GetProcessById throws ArgumentException for an id that is no longer running,
                    // such as the first process, which a test has already killed.
                    Process.GetProcessById(id).Kill();
                }
                catch (ArgumentException)
                {
                }
            }
            Directory.Delete(_folder, true);
        }
    }
}
