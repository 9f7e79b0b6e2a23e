/*
 * Listens for UDP status datagrams on port 3004 of one local address and raises each decoded one
 * as an AnalyzerInfo through OnAnalyzerFound. Start binds the socket, may start a timer that
 * broadcasts a request every 4 seconds, and posts the first asynchronous receive; OnReceive
 * decodes each datagram through ProcessBuffer and posts the next receive. Stop disposes the timer
 * and nulls _socket before closing it, which ends both the broadcasts and the receive loop.
 */
using System;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using System.Net;
using System.Net.Sockets;
using CS3trace = Siemens.MelveTra.GC.CommonUtilities.CS3Trace;
using System.Threading;
using System.ComponentModel;
using Siemens.MelveTra.GC.Network.AnalyzerStatusMonitor;
using Siemens.MelveTra.GC.CommonUtilities;
namespace Siemens.MelveTra.GC.Network.AnalyzerStatusMonitor {
    internal class PortListener : IDisposable {
        private IPAddress _address;
        private Socket _socket;

        /// <summary>
        /// Handlers run on the thread that completes the receive, once for each datagram that
        /// carried bytes.
        /// </summary>
        public delegate void AnalyzerFoundHandlerDelegate(AnalyzerInfo newAnalyzerInfo);
        public event AnalyzerFoundHandlerDelegate OnAnalyzerFound;

        Broadcaster _broadcaster;
        Timer _timer;
        public PortListener(IPAddress address) {
            _address = address;
        }
        public void Start() {
            CS3Trace log = this.CS3Trace();
            try {
                int listeningPort = 3004; // GC_PORT
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // Broadcast must be enabled for Broadcaster's SendTo to IPAddress.Broadcast;
                // ReuseAddress lets the bind share port 3004 with other sockets on the host.
                _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                IPEndPoint listeningIpEp = new IPEndPoint(_address, listeningPort);
                EndPoint listeningEP = listeningIpEp;
                _socket.Bind(listeningIpEp);
                // Broadcasting depends on the Broadcast application setting; without it the
                // listener only receives.
                if (global::Siemens.MelveTra.GC.Network.AnalyzerStatusInterface.Properties.Settings.Default.Broadcast)
                {
                    _broadcaster = new Broadcaster(_socket);

                    StartBroadcasting();
                }


                // This one state object and its 1024-byte buffer are reused by every later
                // receive, so only one receive may be pending at a time.
                ListneningState stateObject = new ListneningState(listeningEP);
                _socket.BeginReceiveFrom(stateObject.Buffer, 0, stateObject.Buffer.Length, SocketFlags.None, ref listeningEP, new AsyncCallback(OnReceive), stateObject);
                log.Info(msg => "Listening to " + listeningEP.ToString());
            } catch (Exception e) {
                // Failures are logged, not thrown, so the caller cannot tell from Start whether
                // listening began.
                log.LogExceptionInfo(e);
            } // try-catch
        } // Start()
        public void OnReceive(IAsyncResult ar) {
            CS3Trace log = this.CS3Trace();

            Socket socket = _socket;
			// Start sets _socket before the first receive, so null here means Stop has run: the
			// closed socket's last callback ends the receive loop.
			if (socket == null) return;

			ListneningState stateObject = ar.AsyncState as ListneningState;
            EndPoint listeningSocketEP = stateObject.Ep;
            // Both start as the same endpoint; EndReceiveFrom replaces senderEp with the sender's
            // address while listeningSocketEP keeps the original for the next receive.
            EndPoint senderEp = stateObject.Ep;
            int bytesReceived = 0;
            try {
                bytesReceived = socket.EndReceiveFrom(ar, ref senderEp);
            } catch (SocketException se) {
                log.LogExceptionInfo(se);
            } catch (Exception e) {
                log.LogExceptionInfo(e);
            }

            if (0 < bytesReceived) {

                string senderIPAddress = senderEp.ToString();
                log.Info(msg => String.Format("Received {0} bytes from {1}", bytesReceived, senderIPAddress));
                senderIPAddress = senderIPAddress.Substring(0, senderIPAddress.LastIndexOf(':'));

                ProcessBuffer(stateObject.Buffer, bytesReceived, senderIPAddress);
            }
            // Restarts the receive loop; a socket that Stop has closed meanwhile ends it.
            try {
                socket.BeginReceiveFrom(stateObject.Buffer, 0, stateObject.Buffer.Length, SocketFlags.None, ref listeningSocketEP, new AsyncCallback(OnReceive), stateObject);
            } catch (ObjectDisposedException) {
            }
        }

        private void ProcessBuffer(byte[] buffer, int bytesReceived, string senderIPAddress) {
            CS3Trace log = this.CS3Trace();
            if (0 < bytesReceived) {
                log.Info(msg => "RECVD: " + senderIPAddress + " " + bytesReceived);
                byte[] bytes = buffer;
				// Only the bytes received are passed on, so a short datagram fails to decode.
				Array.Resize(ref bytes, bytesReceived);
				AnalyzerInfo newAnalyzerInfo = new AnalyzerInfo(senderIPAddress, bytes);

                // For a Log4000V the first decode is discarded and the same bytes are decoded
                // again as Optichrome data into a fresh AnalyzerInfo built from the address alone.
                if (newAnalyzerInfo.Type == NetworkAnalyzerType.Log4000V) // overwrite name again for this type to get info from opt data
                {
                    AnalyzerInfo optichromAnalyzerInfo = new AnalyzerInfo(senderIPAddress); // recreate
                    optichromAnalyzerInfo.UpdateWithOptichromData(bytes, senderIPAddress); // see if we get something...
                    newAnalyzerInfo = optichromAnalyzerInfo;
                } // Log4000V OK

                OnAnalyzerFound(newAnalyzerInfo);
            }
        }
        #region Dispose logic
        #region IDisposable Members

		/// <summary>
		/// Exceptions from Stop are swallowed so Dispose does not throw.
		/// </summary>
		public void Dispose() {
            try {
                Stop();
            } catch {
            }
        }

        #endregion
        public void Stop() {
            Close();
        }
        private void Close() {
            try {
                // The timer goes first so no broadcast fires on the closed socket, and _socket is
                // nulled before Close so the closed socket's last receive callback returns at
                // once.
                if (_timer != null) _timer.Dispose();
                Socket socket = _socket;
                _socket = null;
                if (socket != null) {
                    socket.Close();
                }
            } catch { }
        }
		#endregion
		private void StartBroadcasting() {
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
            worker.RunWorkerAsync(_socket);
        } // StartBroadcasting()
        private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
            // The one-argument Timer starts disarmed; the Change call below arms it.
            _timer = new System.Threading.Timer(_broadcaster.DoBroadcast);
            // First broadcast after 2 seconds, then one every 4 seconds until Stop.
            _timer.Change(new TimeSpan(0, 0, 2), new TimeSpan(0, 0, 4));
        }
        public int ListeningPort {
            get {
                // Returns -1 before Start, after Stop, or while the socket has no IP local
                // endpoint; otherwise the bound port.
                if (_socket != null) {
                    IPEndPoint ipep = _socket.LocalEndPoint as IPEndPoint;
                    if (ipep != null) return ipep.Port;
                } // if i know my port
                return -1; // -1 == still unknown  
            } // get
        }
    } // PortListener
    /// <summary>
    /// Receive state for one listener: a buffer reused for every datagram and the endpoint passed
    /// by ref to each BeginReceiveFrom.
    /// </summary>
    internal class ListneningState {
        private byte[] _buffer;
        public byte[] Buffer {
            get { return _buffer; }
            set { _buffer = value; }
        }
        private EndPoint _ep;
        public EndPoint Ep {
            get { return _ep; }
            set { _ep = value; }
        }
        public ListneningState(EndPoint ep) {
            _ep = ep;
            _buffer = new byte[1024];
        }
    }
    /// <summary>
    /// Sends the status request from the listener's own socket, so replies arrive where the receive
    /// loop reads.
    /// </summary>
    internal class Broadcaster {
        private EndPoint _ep;
        private Socket _socket;
        public Broadcaster(Socket socket) {
            CS3Trace log = this.CS3Trace();
            _socket = socket;

            // The request goes to the status port the socket is bound to (3004, GC_PORT).
            _ep = new IPEndPoint(IPAddress.Broadcast, ((IPEndPoint)socket.LocalEndPoint).Port);
            log.Info(msg => String.Format("Starting broadcasts on {0} to {1}", _socket.LocalEndPoint.ToString(), _ep.ToString()));
        } // Broadcaster()
        public void DoBroadcast(object stateInfo) {
            byte[] requestBytes = System.Text.Encoding.ASCII.GetBytes("");
            try {
                _socket.SendTo(requestBytes, _ep);
                return;
            } catch (Exception e) {
                CS3Trace log = this.CS3Trace();
                log.LogExceptionInfo(e);
            } // try-catch
        } // DoBroadcast()
    } // Broadcaster
} // namespace
