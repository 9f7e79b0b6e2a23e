/*
 * Forwards trace output over TCP to a local helper program that it launches from the folder
 * holding this assembly. If the helper executable is missing or fails to start, the endpoint is
 * cleared and all later output is dropped. Each message opens its own connection and sends a
 * length prefix followed by the UTF-8 bytes. A lone prefix of -1 tells the helper to close; it is
 * sent from Close, or from Dispose if Close was never called.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public class DebugOutputTraceListener : TraceListener
    {
        private IPEndPoint ipEndPoint;
        private bool needsDisposing;
        private bool retrying;

        public DebugOutputTraceListener() {
            // The same port number is passed to the helper as its command-line argument in
            // TryStart_DebugOutputListener, so the two must change together.
            ipEndPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 13001);
            var success = TryStart_DebugOutputListener();
            if(!success) {
                // With a null endpoint, sendMessage and sendCloseMessage return at once, so the
                // listener silently discards everything written to it.
                ipEndPoint = null;
            }
        }

        private static string GetInstallPath() {
            var curAssembly = Assembly.GetAssembly(typeof(DebugOutputTraceListener));
            var curAssemblyFile = new FileInfo(curAssembly.Location);
            return curAssemblyFile.DirectoryName;
        }

        /// <summary>
        /// Reports success as soon as Process.Start returns without throwing; it does not wait for
        /// the helper to accept connections.
        /// </summary>
        private bool TryStart_DebugOutputListener() {
            var exe = new FileInfo(Path.Combine(GetInstallPath(), "DebugOutputListener.exe"));
            if (!exe.Exists)
                return false;

            try {
                var startInfo = new ProcessStartInfo {
                    FileName = exe.FullName,
                    Arguments = "13001",
                    CreateNoWindow = true,
                    UseShellExecute = false
                };
                Process.Start(startInfo);
                // Marks that Dispose still owes the helper a close message.
                needsDisposing = true;
                return true;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// On the finalizer path, the close message is still sent if neither Close nor Dispose ran
        /// first.
        /// </summary>
        ~DebugOutputTraceListener() {
            Dispose(false);
        }

        public override void Write(string message) {
            sendMessage(message);
        }

        public override void WriteLine(string message) {
            sendMessage(message + Environment.NewLine);
        }

        private void sendMessage(string message) {
            if (ipEndPoint == null)
                return;

            try {
                // A new connection is made for every message, so the receiver gets exactly one
                // framed message per connection.
                using (var client = new TcpClient()) {
                    client.Connect(ipEndPoint);
                    var data = Encoding.UTF8.GetBytes(message);
                    // The 4-byte length is in the machine's byte order; for example, "hi" is sent
                    // as the prefix 2 followed by two bytes.
                    var dataSize = BitConverter.GetBytes(data.Length);
                    using (var stream = client.GetStream()) {
                        stream.Write(dataSize, 0, dataSize.Length);
                        stream.Write(data, 0, data.Length);
                    }
                }
            }
            catch (SocketException) {
                // On a socket failure the viewer is relaunched and the message retried once; if the
                // retry also fails, output is dropped from then on.
                var success = !retrying && TryStart_DebugOutputListener();
                if(success) {
                    retrying = true;
                    try {
                        sendMessage(message);
                    }
                    finally {
                        // The flag is reset even if the retried send throws, so a later socket
                        // failure may relaunch the helper again.
                        retrying = false;
                    }
                }
                else {
                    ipEndPoint = null;
                }
            }
        }

        private void sendCloseMessage() {
            if (ipEndPoint == null)
                return;

            try {
                using (var client = new TcpClient()) {
                    client.Connect(ipEndPoint);
                    // A real payload length is never negative, so -1 with no payload marks the
                    // close.
                    var data = BitConverter.GetBytes(-1);
                    using (var stream = client.GetStream()) {
                        stream.Write(data, 0, data.Length);
                    }
                }
            }
            catch (SocketException ex) {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        public override void Close() {
            sendCloseMessage();
            // Clearing the flag keeps Dispose, if it is reached afterward, from sending a second
            // close message.
            needsDisposing = false;
            base.Close();
        }

        protected override void Dispose(bool disposing) {
            if(needsDisposing) {
                sendCloseMessage();
                needsDisposing = false;
            }
            base.Dispose(disposing);
        }
    }
}
