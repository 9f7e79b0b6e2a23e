// Stand-in for the analyzer's real-time database server (RTRDB). It serves the workstation's
// database client (part 049) over TCP from an in-memory SQLite database loaded from seed.sql:
//   dotnet RtrdbServer.dll [address:port | port] [seed.sql]      (default 127.0.0.1:4179)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace RtrdbServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string endpoint = args.Length > 0 ? args[0] : "127.0.0.1:4179";
            string seed = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "seed.sql");
            int colon = endpoint.LastIndexOf(':');
            IPAddress address = colon < 0 ? IPAddress.Loopback : IPAddress.Parse(endpoint.Substring(0, colon));
            int port = int.Parse(endpoint.Substring(colon + 1));

            var db = new Database(File.ReadAllText(seed));
            // The analyzer's clock: system_control.down_date follows the time (UTC), as the
            // front panel's watchdog expects of a running analyzer.
            new Thread(() =>
            {
                while (true)
                {
                    lock (db.Sync)
                    {
                        db.Run("update system_control set down_date = '" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'", null);
                        db.Publish();
                    }
                    Thread.Sleep(5000);
                }
            }) { IsBackground = true }.Start();
            var listener = new TcpListener(address, port);
            listener.Start();
            Console.WriteLine("RTRDB stand-in listening on {0}", listener.LocalEndpoint);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(new Session(client, db).Run) { IsBackground = true }.Start();
            }
        }
    }
}
