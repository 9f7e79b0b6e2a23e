using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests.PrintClient
{
    /// <summary>
    /// Runs the print client (SyvaDex.exe, as built) in a folder of its own with the analyzers of
    /// its anlz.ini, and a database stand-in on a loopback address of its own at the client's port
    /// 4179.
    /// </summary>
    public sealed class PrintClientRun : IDisposable
    {
        private readonly Tests.Stubs.RtrdbStandIn _standIn;
        private Process _client;

        public PrintClientRun()
        {
            Address = FreeAddress();
            do SpareAddress = FreeAddress(); while (SpareAddress == Address);

            // The client's port is fixed at 4179, so each run gets its own address instead of its
            // own port.
            _standIn = new Tests.Stubs.RtrdbStandIn(Address, 4179);

            Folder = Path.Combine(Path.GetTempPath(), "SyvaDex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // Every file in the folder of the built exe is copied, so the client runs with its
            // neighbouring files in its own working folder.
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Find("047_SyvaDex/bin/Debug/SyvaDex.exe"))))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
        }

        /// <summary>The stand-in's address.</summary>
        public string Address { get; }

        /// <summary>A loopback address where nothing listens.</summary>
        public string SpareAddress { get; }

        public string Folder { get; }

        /// <summary>Writes anlz.ini (one line per analyzer) and starts the client.</summary>
        public void Start(params string[] analyzers)
        {
            File.WriteAllLines(Path.Combine(Folder, "anlz.ini"), analyzers);
            var start = new ProcessStartInfo("mono", "SyvaDex.exe") { UseShellExecute = false, WorkingDirectory = Folder };
            // MONO_IOMAP=all makes Mono resolve file paths without regard to case or slash
            // direction.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            _client = Process.Start(start);
        }

        public bool ClientRuns
        {
            get { return !_client.HasExited; }
        }

        public void Dispose()
        {
            if (_client != null && !_client.HasExited)
            {
                _client.Kill();
                // Waiting for the exit ensures the process no longer runs from the folder before
                // it is deleted.
                _client.WaitForExit();
            }
            _standIn.Dispose();
            Directory.Delete(Folder, true);
        }

        private static readonly Random Random = new Random();

        private static string FreeAddress()
        {
            while (true)
            {
                // Both random parts lie between 1 and 254, since the upper bound of Random.Next is
                // exclusive.
                string address = string.Format("127.47.{0}.{1}", Random.Next(1, 255), Random.Next(1, 255));
                try
                {
                    // Binding and releasing a listener on port 4179 proves the address is free; a
                    // SocketException means it is taken, and another address is tried.
                    var probe = new TcpListener(IPAddress.Parse(address), 4179);
                    probe.Start();
                    probe.Stop();
                    return address;
                }
                catch (SocketException)
                {
                }
            }
        }

        private static string Find(string relativePath)
        {
            // Walks up from the test's base directory to the root and returns the first ancestor
            // under which the relative path exists.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, relativePath);
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException(relativePath + " not built (dotnet build GasChrom.slnx)");
        }
    }
}
