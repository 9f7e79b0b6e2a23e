/*
 * Tests RtrdbConnection on its direct path against an RtrdbStandIn server shared by the whole
 * class through xUnit's class fixture, covering login, queries, the SQL builders, timeouts,
 * connection loss and automatic reconnect. NewConnection builds a connection with loss handling
 * off and login on, and records each reported state into a list that the handler and WaitFor both
 * lock, since List is not thread-safe. Tests that kill a server create their own RtrdbStandIn so
 * the shared one stays up; tests that change the static timeouts or the gateway port restore them
 * in finally blocks.
 */
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Brimetia.Polyhedra;
using Siemens.MelveTra.GC.DbAccess;
using Tests.Stubs;
using Xunit;

namespace Tests.DbAccess
{
    /// <summary>
    /// RtrdbConnection (012 on 049's client) against the database stand-in, as the programs use it.
    /// </summary>
    public class RtrdbConnectionTests : IClassFixture<RtrdbStandIn>
    {
        private readonly RtrdbStandIn _standIn;

        public RtrdbConnectionTests(RtrdbStandIn standIn)
        {
            _standIn = standIn;
        }

        private static RtrdbConnection NewConnection(RtrdbStandIn standIn, string user, string password, List<DbConnectionState> states)
        {
            // Direct path only: the broker path needs the Windows-only pb.exe.
            var connection = new RtrdbConnection("127.0.0.1", standIn.Port, false);
            // Loss handling is off so a lost connection is reported, not reconnected; the
            // reconnect test turns it on again.
            connection.ConnectionLossHandling = false;
            connection.RequireLogin = true;
            connection.UserName = user;
            connection.Passsword = password;
            connection.ConnectionStateChanged += (s, e) => { lock (states) states.Add(e.Status); };
            return connection;
        }

        private static bool WaitFor(List<DbConnectionState> states, DbConnectionState state)
        {
            // Polls the recorded states with a limit of 10 passed to Wait.Until, and returns false
            // if the state never arrives.
            return Wait.Until(() => { lock (states) return states.Contains(state); }, 10);
        }

        [Fact]
        public void ConnectLogsInAndReportsOpen()
        {
            var states = new List<DbConnectionState>();
            using (RtrdbConnection connection = NewConnection(_standIn, "operate", "operate", states))
            {
                bool connected = false;
                connection.Connected += (s, e) => connected = true;

                Assert.True(connection.Connect());
                Assert.True(connection.IsConnected);
                // Open is waited for rather than checked once, so the test does not depend on
                // whether the event comes before or after Connect returns.
                Assert.True(WaitFor(states, DbConnectionState.Open));
                Assert.True(connected);
                // The version comes from the server's seed.
                Assert.Equal("5.200", connection.DbVersion);
            }
        }

        [Fact]
        public void RefusedLoginEndsTheConnectWithInvalidUserOrPassword()
        {
            var states = new List<DbConnectionState>();
            using (RtrdbConnection connection = NewConnection(_standIn, "operate", "wrong", states))
            {
                Assert.False(connection.Connect());
                Assert.False(connection.IsConnected);
                // The refusal is visible both in the DbConnectionState property and as a reported
                // state change.
                Assert.Equal(DbConnectionState.InvalidUserOrPassword, connection.DbConnectionState);
                Assert.True(WaitFor(states, DbConnectionState.InvalidUserOrPassword));
            }
        }

        [Fact]
        public void StaticQueryReturnsRowsAndAFailingStatementThrows()
        {
            var states = new List<DbConnectionState>();
            using (RtrdbConnection connection = NewConnection(_standIn, "operate", "operate", states))
            {
                Assert.True(connection.Connect());

                DataTable streams = connection.CreateStaticTable("select stream_id, stream_name from stream where application_id = 1 order by stream_id");
                // The table is named after the table in the query.
                Assert.Equal("stream", streams.TableName);
                Assert.Equal(2, streams.Rows.Count);
                // Compared as objects, so the column must hold an Int32; the same applies to the
                // count(*) below.
                Assert.Equal(2, streams.Rows[1]["stream_id"]);
                Assert.Equal("Stream 2", streams.Rows[1]["stream_name"]);
                Assert.Equal(1, connection.ExecuteScalar("select count(*) from method"));

                // A statement the server refuses is not taken for a lost connection.
                Assert.Throws<PolyError>(() => connection.CreateStaticTable("select no_such_column from stream"));
                // After the refused statement the connection is still up and answers the next
                // query.
                Assert.True(connection.IsConnected);
                Assert.Equal("Stream 1", connection.ExecuteScalar("select stream_name from stream where stream_id = 1"));
            }
        }

        [Fact]
        public void ActiveTableOfTheSameNameCanBeCreatedAfterAFailedOne()
        {
            var states = new List<DbConnectionState>();
            using (RtrdbConnection connection = NewConnection(_standIn, "operate", "operate", states))
            {
                Assert.True(connection.Connect());

                // The server refuses the first statement; the second asks for the same table.
                Assert.Throws<PolyError>(() => connection.CreateActiveTable("select no_such_column from stream"));
                // The failed first attempt must not leave anything under that table name that
                // blocks this one.
                Assert.Equal(2, connection.CreateActiveTable("select stream_id from stream where application_id = 1").Rows.Count);
            }
        }

        [Fact]
        public void BuildersInsertUpdateAndDeleteRows()
        {
            var states = new List<DbConnectionState>();
            using (RtrdbConnection connection = NewConnection(_standIn, "operate", "operate", states))
            {
                Assert.True(connection.Connect());

                var insert = new SqlInsertBuilder("stream");
                insert.AddValueField("application_id", 1);
                insert.AddValueField("stream_id", 9);
                insert.AddValueField("stream_name", "Stream 9");
                Assert.True(connection.ExecuteNonQuery(insert));

                var update = new SqlUpdateBuilder("stream");
                // The true flag marks the key columns that select the row; stream_name, marked
                // false, is the value to change.
                update.AddValueField("application_id", 1, true);
                update.AddValueField("stream_id", 9, true);
                // The apostrophe makes the builder quote the value correctly, or the update and
                // the later read fail.
                update.AddValueField("stream_name", "It's 9", false);
                Assert.True(connection.ExecuteNonQuery(update));

                var select = new SqlSelectBuilder("stream");
                select.AddValueArgument("stream_id", 9);
                select.AddSelectField("stream_name");
                // Selects by stream_id 9 alone; Assert.Single fails on zero or several rows.
                DataTable table = connection.CreateStaticTable(select);
                Assert.Equal("It's 9", Assert.Single(table.Rows.Cast<DataRow>())["stream_name"]);

                var delete = new SqlDeleteBuilder("stream");
                delete.AddValueArgument("application_id", 1);
                delete.AddValueArgument("stream_id", 9);
                Assert.True(connection.ExecuteNonQuery(delete));
                // The same select, run again after the delete, must return no rows.
                Assert.Empty(connection.CreateStaticTable(select).Rows);
            }
        }

        [Fact]
        public void ConnectEndsInTimeOutWhenNeitherTheAnalyzerNorTheGatewayAnswers()
        {
            // Static settings are saved so the finally block can restore them for the other tests.
            int dbTimeOut = DbAccessSettings.DbConnectionTimeOutS, openTimeOut = DbAccessSettings.OpenConnectionTimeOutS, pbPort = TcpPort.PbPort;
            DbAccessSettings.DbConnectionTimeOutS = 2;
            DbAccessSettings.OpenConnectionTimeOutS = 1;
            // A free port that nothing listens on, so the gateway path never answers.
            TcpPort.PbPort = RtrdbStandIn.FreePort();
            // Stands for a gateway process that was started but does not answer on its port.
            Process gateway = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false });
            try
            {
                // The path undecided (direct, then the gateway) and the gateway alone.
                foreach (bool? pbRequired in new bool?[] { null, true })
                {
                    // Another free port for the analyzer, so the direct path gets no answer
                    // either.
                    using (var connection = new RtrdbConnection("127.0.0.1", RtrdbStandIn.FreePort(), pbRequired))
                    {
                        connection.ConnectionLossHandling = false;
                        // Connect closes first, which drops the gateway connection: its new one is
                        // given the process.
                        connection.Closed += (s, e) => typeof(PbConnection).GetField("_localPbProcess", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connection.LocalPbConnection, gateway);
                        // Connect runs on a task with a 20-second limit, so a hang fails the test
                        // instead of blocking the run.
                        Task<bool> connect = Task.Run(() => connection.Connect());
                        Assert.True(connect.Wait(20000), "Connect returned, gateway required: " + pbRequired);
                        Assert.False(connect.Result);
                        Assert.Equal(DbConnectionState.TimeOut, connection.DbConnectionState);
                    }
                }
            }
            finally
            {
                // Kills the process and restores the settings even when an assert failed.
                gateway.Kill();
                DbAccessSettings.DbConnectionTimeOutS = dbTimeOut;
                DbAccessSettings.OpenConnectionTimeOutS = openTimeOut;
                TcpPort.PbPort = pbPort;
            }
        }

        [Fact]
        public void LostConnectionRaisesConnectionStateChanged()
        {
            var states = new List<DbConnectionState>();
            // This test uses its own server because it kills it.
            using (var standIn = new RtrdbStandIn())
            using (RtrdbConnection connection = NewConnection(standIn, "operate", "operate", states))
            {
                Assert.True(connection.Connect());
                Assert.True(WaitFor(states, DbConnectionState.Open));

                // Killing the server drops the open connection without a close from the client.
                standIn.Kill();

                Assert.True(WaitFor(states, DbConnectionState.Lost));
                Assert.Equal(DbConnectionState.Lost, connection.DbConnectionState);
                Assert.False(connection.IsConnected);
            }
        }

        [Fact]
        public void FailedAutomaticReconnectKeepsTheConnectionOpenable()
        {
            // Short timeouts of 2 and 1 seconds make the automatic reconnect fail quickly.
            int dbTimeOut = DbAccessSettings.DbConnectionTimeOutS, openTimeOut = DbAccessSettings.OpenConnectionTimeOutS;
            DbAccessSettings.DbConnectionTimeOutS = 2;
            DbAccessSettings.OpenConnectionTimeOutS = 1;
            var states = new List<DbConnectionState>();
            try
            {
                using (var standIn = new RtrdbStandIn())
                using (RtrdbConnection connection = NewConnection(standIn, "operate", "operate", states))
                {
                    connection.ConnectionLossHandling = true;
                    // Both dialogs are off so the reconnect runs without user interface.
                    connection.ReconnectionDlgOnReconnect = false;
                    connection.ConnectionDlgOnReconnect = false;
                    Assert.True(connection.Connect());
                    bool disposed = false;
                    // Tracks whether the underlying connection gets disposed while the reconnect
                    // fails.
                    connection.PolyConnection.Disposed += (s, e) => disposed = true;

                    // The analyzer stays away: the automatic reconnect times out.
                    standIn.Kill();

                    // With the server gone, the automatic reconnect ends in TimeOut.
                    Assert.True(WaitFor(states, DbConnectionState.TimeOut));
                    // Read under the lock the attempt ends in, so its clean-up is done.
                    Assert.Equal(DbConnectionState.TimeOut, connection.DbConnectionState);
                    Assert.False(disposed, "the connection the next reconnect opens again was disposed");
                }
            }
            finally
            {
                // Restores the timeouts for the other tests even when an assert failed.
                DbAccessSettings.DbConnectionTimeOutS = dbTimeOut;
                DbAccessSettings.OpenConnectionTimeOutS = openTimeOut;
            }
        }
    }
}
