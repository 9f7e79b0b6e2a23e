using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests.DbAccess
{
    /// <summary>
    /// Runs the analyzer database stand-in (stubs/RtrdbServer, built with the solution) on a free
    /// loopback port for as long as the test needs it.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Process _process;

        public StandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var start = new ProcessStartInfo("dotnet", "\"" + FindServer() + "\" 127.0.0.1:" + Port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
            };
            _process = Process.Start(start);
            string line = _process.StandardOutput.ReadLine();
            if (line == null || !line.Contains("listening"))
                throw new InvalidOperationException("The database stand-in did not start: " + line);
        }

        public int Port { get; }

        /// <summary>Ends the stand-in at once, as a lost analyzer would.</summary>
        public void Kill()
        {
            if (!_process.HasExited)
            {
                _process.Kill();
                _process.WaitForExit();
            }
        }

        public void Dispose()
        {
            Kill();
            _process.Dispose();
        }

        private static string FindServer()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "stubs", "RtrdbServer", "bin", "Debug", "RtrdbServer.dll");
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException("RtrdbServer.dll not built (dotnet build GasChrom.slnx)");
        }
    }
}
