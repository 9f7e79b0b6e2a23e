/*
 * Checks that an active table opened on one connection tracks updates, inserts and deletes made on
 * a second connection. A WindowsFormsSynchronizationContext is installed for each test and the
 * earlier one is restored in Dispose. WaitFor pumps the message loop until the expected rows
 * appear.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;
using Tests.Stubs;
using Xunit;

namespace Tests.DbAccess
{
    public class ActiveTableTests : IDisposable
    {
        private readonly RtrdbStandIn _server = new RtrdbStandIn();
        /// <summary>
        /// Captured at construction, before the constructor replaces it, so Dispose can put back
        /// whatever context was current.
        /// </summary>
        private readonly SynchronizationContext _previous = SynchronizationContext.Current;

        public ActiveTableTests()
        {
            // Deltas are applied on the thread that opened the active table, as in the programs.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(_previous);
            _server.Dispose();
        }

        private RtrdbConnection Connect()
        {
            var connection = new RtrdbConnection("127.0.0.1", _server.Port, false);
            Assert.True(connection.Connect());
            return connection;
        }

        /// <summary>
        /// Polls for up to 10000 ms, calling Application.DoEvents so work posted to the Windows
        /// Forms context runs, then sleeping 20 ms. It returns one final check, so a condition met
        /// right at the timeout still counts.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        [Fact]
        public void ActiveTableFollowsChangesMadeOnAnotherConnection()
        {
            using (RtrdbConnection watcher = Connect())
            using (RtrdbConnection writer = Connect())
            {
                // The seed holds streams 1 and 2, ordered by stream_id.
                ActiveDataTable streams = watcher.CreateActiveTable("select application_id, stream_id, stream_name from stream order by stream_id");
                Assert.Equal(2, streams.Rows.Count);

                // Trace: stream 2 becomes 'Renamed', stream 3 is added and stream 1 is removed,
                // giving rows [2 'Renamed', 3 'Stream 3'].
                writer.ExecuteNonQuery("update stream set stream_name = 'Renamed' where application_id = 1 and stream_id = 2");
                writer.ExecuteNonQuery("insert into stream (application_id, stream_id, stream_name) values (1, 3, 'Stream 3')");
                writer.ExecuteNonQuery("delete from stream where stream_id = 1");

                // The row count is 2 both before and after the changes, so the wait also checks
                // the name of the second row.
                Assert.True(WaitFor(() => streams.Rows.Count == 2 && (string)streams.Rows[1]["stream_name"] == "Stream 3"));
                Assert.Equal("Renamed", streams.Rows[0]["stream_name"]);
                Assert.Equal(2, streams.Rows[0]["stream_id"]);
            }
        }
    }
}
