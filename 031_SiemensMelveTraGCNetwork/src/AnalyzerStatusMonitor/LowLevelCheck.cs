/*
 * Probes one IP address. Assigning Address pings it once to set IsValid and IsReachable, and
 * IsDefaultPortOpen then tries TCP connects to two fixed ports, but only after a successful ping.
 * An address with an ADH part is never pinged and stays invalid and unreachable.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Siemens.MelveTra.GC.CommonUtilities;
namespace Siemens.MelveTra.GC.Network.AnalyzerStatusMonitor {
    internal class LowLevelCheck {
        private IPAddress _addr;
        public LowLevelCheck(AdhAwareAddress address) {
            if (null != address && address.HasAdhPart) {
                _addr = IPAddress.None;
                IsValid = false;
                IsReachable = false;
            } else {
                Address = address.IPPart;
            }
        } 
        public IPAddress Address {
            get { return _addr; }
            private set {
                _addr = value;
                if (_addr == null || _addr.Equals(IPAddress.None)) {                    
                    IsValid = false;
                    IsReachable = false;
                    return;
                }
                try {
                    Ping ping = new Ping();
                    // The ping waits at most 500 ms; IsValid turns true whenever Send returns,
                    // even on a timeout reply, while IsReachable needs Success.
                    PingReply reply = ping.Send(_addr, 500);
                    IsValid = true;
                    IsReachable = (reply.Status == IPStatus.Success);
                } catch (PingException pe) {
                    CS3Trace log = this.CS3Trace();
                    log.Info(m => pe.Message, stack => pe.StackTrace);
                    IsValid = false;
                    IsReachable = false;
                }
            }
        }
        public bool IsValid { get; private set; }
        public bool IsReachable { get; private set; }
        private bool CanConnect(int port) {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try {
                IAsyncResult ar = socket.BeginConnect(_addr, port, null, null);
                System.Threading.WaitHandle wh = ar.AsyncWaitHandle;
                // The connect gets up to 2000 ms, and the result is read from socket.Connected
                // rather than from EndConnect.
                wh.WaitOne(2000, true);
                return socket.Connected;
            } finally {
                socket.Close();
            }
        }
        const int SERIAL_PORT = 4179;
        const int OPTICHROME_PORT = 8001;
        public bool IsDefaultPortOpen {
            get {
                // SERIAL_PORT is tried first and OPTICHROME_PORT only if it fails, so an open host
                // can cost up to two 2000 ms waits.
                if (IsReachable == false) return false;
                if (CanConnect(SERIAL_PORT)) return true;
                return CanConnect(OPTICHROME_PORT);
            }
        }
    }
}
