using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Brimetia.PolyProvider;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.ModelInterop;

namespace Tests.Stubs
{
    /// <summary>
    /// Test helper: runs the stand-in for the analyzer's real-time database server
    /// (stubs/RtrdbServer, built with the solution) on a free loopback port, with its seed data,
    /// until disposed.
    /// </summary>
    public sealed class RtrdbStandIn : IDisposable
    {
        private readonly Process _process;

        static RtrdbStandIn()
        {
            // 012 keeps the schema it read per database version; the seed may have changed since
            // the last run.
            string schemaCache = Path.Combine(RtrdbConnection.GetUserConfigPath(), "DbSchema");
            if (Directory.Exists(schemaCache))
                Directory.Delete(schemaCache, true);
        }

        public RtrdbStandIn() : this("127.0.0.1", 0)
        {
        }

        /// <summary>A port that nothing listens on at that address (0: any free one).</summary>
        internal static int FreePort(string address = "127.0.0.1", int port = 0)
        {
            var probe = new TcpListener(IPAddress.Parse(address), port);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Runs the stand-in on the given loopback address and port (0: a free one), loaded from
        /// another seed file (null: its own).
        /// </summary>
        internal RtrdbStandIn(string address, int port, string seed = null)
        {
            Address = address;
            Port = FreePort(address, port);

            // The test runner may run a shadow copy: the original lies in tests/bin/Debug.
            string tests = Path.GetDirectoryName(new Uri(typeof(RtrdbStandIn).Assembly.CodeBase).LocalPath);
            string root = Path.Combine(tests, "..", "..", "..");
            string server = Path.GetFullPath(Path.Combine(root, "stubs", "RtrdbServer", "bin", "Debug", "RtrdbServer.dll"));
            _process = Process.Start(new ProcessStartInfo("dotnet", "\"" + server + "\" " + address + ":" + Port + (seed == null ? "" : " \"" + seed + "\""))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            _process.ErrorDataReceived += (sender, e) => { if (e.Data != null) Console.Error.WriteLine(e.Data); };
            _process.BeginErrorReadLine();

            // The stand-in prints one line once it listens.
            string line = _process.StandardOutput.ReadLine();
            if (line == null || !line.Contains("listening"))
                throw new InvalidOperationException("The RTRDB stand-in did not start: " + server + ": " + line);
        }

        public string Address { get; }

        public int Port { get; }

        /// <summary>The "data service" of a PolyConnection string, e.g. "127.0.0.1:4179".</summary>
        public string DataService
        {
            get { return Address + ":" + Port; }
        }

        /// <summary>
        /// A connection to the stand-in on the direct path, connected, without loss handling.
        /// </summary>
        public RtrdbConnection Connect()
        {
            var connection = new RtrdbConnection(Address, Port, false);
            connection.ConnectionLossHandling = false;
            Xunit.Assert.True(connection.Connect());
            return connection;
        }

        /// <summary>The analyzer model read through a connection of its own, as the given user.</summary>
        public GcAnalyzer OpenAnalyzer(string user)
        {
            var handle = new ConnectionHandle(Connect());
            return GcAnalyzer.GetGcAnalyzer(handle.Connection, handle.DbVersion, user, user);
        }

        /// <summary>Runs a statement on the stand-in through a connection of its own.</summary>
        public void Execute(string sql)
        {
            using (var connection = new PolyConnection("data service=" + DataService))
            {
                connection.Open();
                new PolyCommand(sql, connection).ExecuteNonQuery();
            }
        }

        /// <summary>Ends the stand-in at once, as a lost analyzer would.</summary>
        public void Kill()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.WaitForExit();
        }

        public void Dispose()
        {
            Kill();
            _process.Dispose();
        }
    }
}
