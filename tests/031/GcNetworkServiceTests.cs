/*
 * Tests GcNetworkService, which is fed UDP status datagrams built with MaxumBroadcastMsg and
 * probed through TriggerUpdate. Each test waits until nothing else holds UDP 3004, starts a fresh
 * service and counts StatusUpdateReceived through a semaphore. WaitForUpdate takes one count per
 * expected event. Datagrams sent from different loopback addresses show up as different analyzers.
 * The TriggerUpdate test uses TCP probes to find a loopback address where the database ports are
 * closed, and starts an RtrdbStandIn on 4179 only when that port is free.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using Siemens.MelveTra.GC.Network.AnalyzerStatusMonitor;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// The service as the shell creates it: it listens on the fixed UDP port 3004 of every local
    /// IPv4 address, and TriggerUpdate tries the fixed database port 4179 (then 8001).
    /// </summary>
    public class GcNetworkServiceTests : IDisposable
    {
        /// <summary>
        /// A new service for every test, since xUnit creates one class instance per test; Dispose
        /// closes it so the next test can bind the port.
        /// </summary>
        readonly GcNetworkService service;
        /// <summary>
        /// Written from the service's event handler, so every access is under lock.
        /// </summary>
        readonly List<AdhAwareAddress> updates = new List<AdhAwareAddress>();
        /// <summary>
        /// Starts at zero, and each StatusUpdateReceived adds one, so each WaitForUpdate waits for
        /// exactly one event.
        /// </summary>
        readonly SemaphoreSlim updated = new SemaphoreSlim(0);

        public GcNetworkServiceTests()
        {
            // The probe socket is disposed straight after binding, so the port is free again
            // before the service binds it.
            WaitUntilFree(() => { using (var probe = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp)) probe.Bind(new IPEndPoint(IPAddress.Loopback, 3004)); }, "UDP 3004");
            service = new GcNetworkService();
            service.StatusUpdateReceived += (s, e) => { lock (updates) updates.Add(e.Address); updated.Release(); };
        }

        public void Dispose()
        {
            service.Dispose();
        }

        [Fact]
        public void StatusBroadcastListsTheAnalyzerAndTheNextOneUpdatesIt()
        {
            // A status byte of 0 is expected to read as OK.
            Send(IPAddress.Loopback, Status("GC-North", 0x10, 0, "5.10.20.31"));
            WaitForUpdate();

            // Single fails unless exactly one analyzer is listed.
            AnalyzerInfo info = service.AnalyzerList.Single();
            Assert.Equal(AdhAwareAddress.Loopback, info.IpAddress);
            Assert.Equal("GC-North", info.Name);
            Assert.Equal(NetworkAnalyzerType.Maxum, info.Type);
            Assert.Equal("5.10.20.31", info.DBVersion);
            Assert.Equal(NetworkAnalyzerStatus.OK, info.Status);

            // The same sender with status 1 updates the existing entry to Alarm instead of adding
            // a new one.
            Send(IPAddress.Loopback, Status("GC-North", 0x10, 1, "5.10.20.31"));
            WaitForUpdate();

            Assert.Equal(NetworkAnalyzerStatus.Alarm, service.AnalyzerList.Single().Status);
            // Looking up by address string returns the same object created by the first broadcast.
            Assert.Same(info, service.GetAnalyzer("127.0.0.1"));
        }

        [Fact]
        public void MalformedDatagramIsIgnored()
        {
            Send(IPAddress.Loopback, Status("GC-North", 0x10, 0, "5.10.20.31"));
            WaitForUpdate();

            // Shorter than a status message, with an alarm where the status byte would be.
            Send(IPAddress.Loopback, new byte[] { 1, 0, 0, 0, 0, 2, 0, 0, 0, 1 });
            // Datagrams are taken in order, so once this one is in the other was handled.
            Send(IPAddress.Parse("127.0.0.2"), Status("GC-South", 0x60, 0, "4.5"));
            WaitForUpdate();

            lock (updates)
                Assert.Equal(new[] { "127.0.0.1", "127.0.0.2" }, updates.Select(a => a.ToString()));
            Assert.Equal(NetworkAnalyzerStatus.OK, service.GetAnalyzer("127.0.0.1").Status);
            Assert.Equal(2, service.AnalyzerList.Count);
        }

        [Fact]
        public void TriggerUpdateReportsWhetherTheDatabasePortIsOpen()
        {
            // Another program may hold 4179 on 127.0.0.1: the closed case then takes the next
            // loopback address where nothing listens, and that program stands in for the database.
            IPAddress quiet = Enumerable.Range(1, 9).Select(n => IPAddress.Parse("127.0.0." + n))
                .First(a => !Connects(a, 4179) && !Connects(a, 8001));
            // With neither 4179 nor 8001 open at this address, the trigger ends in NotAvailable.
            service.TriggerUpdate(quiet.ToString());
            WaitForUpdate();
            Assert.Equal(NetworkAnalyzerStatus.NotAvailable, service.GetAnalyzer(quiet.ToString()).Status);

            // A using statement with a null resource is skipped at dispose, so the server is
            // started only when nothing already answers on 4179.
            using (Connects(IPAddress.Loopback, 4179) ? null : new Tests.Stubs.RtrdbStandIn("127.0.0.1", 4179))
            {
                service.TriggerUpdate("127.0.0.1");
                WaitForUpdate();
            }
            AnalyzerInfo info = service.GetAnalyzer("127.0.0.1");
            // An open database port gives Unknown, not OK, and the address still shows as
            // loopback.
            Assert.Equal(NetworkAnalyzerStatus.Unknown, info.Status);
            Assert.Equal(AdhAwareAddress.Loopback, info.IpAddress);
        }

        static byte[] Status(string name, byte type, byte status, string version)
        {
            // A zeroed 58-byte buffer; the name is padded with NULs to 32 bytes and the version to
            // 10.
            var message = new MaxumBroadcastMsg(new byte[58])
            {
                MessageType = 2,
                DeviceStatus = status,
                DeviceType = type,
                DeviceName = Encoding.ASCII.GetBytes(name.PadRight(32, '\0')),
                DeviceNumber = 3,
                DeviceDatabaseVersion = Encoding.ASCII.GetBytes(version.PadRight(10, '\0')),
            };
            return message.ToByteArray();
        }

        static void Send(IPAddress from, byte[] datagram)
        {
            // Binding to port 0 on the given address lets the system choose a port, and that
            // address is the sender the service records.
            using (var client = new UdpClient(new IPEndPoint(from, 0)))
                client.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, 3004));
        }

        void WaitForUpdate()
        {
            // Fails with a message after 15 seconds without an event, so the test does not hang.
            Assert.True(updated.Wait(TimeSpan.FromSeconds(15)), "no StatusUpdateReceived");
        }

        /// <summary>
        /// A refused or failed TCP connect shows up as a SocketException and counts as closed.
        /// </summary>
        static bool Connects(IPAddress address, int port)
        {
            using (var client = new TcpClient())
            {
                try { client.Connect(address, port); return true; }
                catch (SocketException) { return false; }
            }
        }

        /// <summary>
        /// The port is fixed in the code: another program holding it is waited for a while.
        /// </summary>
        static void WaitUntilFree(Action check, string port)
        {
            // Attempts 0 to 29 sleep one second and retry; a SocketException on attempt 30 becomes
            // an InvalidOperationException naming the port, so about 30 seconds pass before giving
            // up.
            for (int attempt = 0; ; attempt++)
            {
                try { check(); return; }
                catch (SocketException) when (attempt < 30) { Thread.Sleep(1000); }
                catch (SocketException) { throw new InvalidOperationException(port + " on loopback is taken by another program"); }
            }
        }
    }
}
