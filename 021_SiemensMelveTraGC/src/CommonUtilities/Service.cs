/*
 * Runs calls against WCF services whose endpoint comes from the client configuration, optionally
 * pointed at another host. Service<T> keeps one default host per contract type and creates a fresh
 * GenericProxy for each call. Before any call, the proxy checks that the host answers a ping and
 * accepts a TCP connection. It then runs the delegate on its channel and turns failures against an
 * unreachable host into a CommunicationException carrying the reason. It closes or aborts itself
 * afterwards. ServiceHelper and ServiceExtension offer standalone reachability and local-address
 * checks.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Net.NetworkInformation;
using System.Linq;

namespace Siemens.MelveTra.GC.CommonUtilities {
    public class ServiceResult<R>
    {
        public R Value { get; set; }
        public string Error { get; set; }
    }

    public static class Service<T> where T: class {

        /// <summary>
        /// Static per closed generic type, so each service contract has its own default host; null
        /// keeps the host from configuration.
        /// </summary>
        public static string IP { get; set; }

        public static R Call<R>( Func<T,R> code) {
            return Call<R>( Service<T>.IP,  code);
        }

        public static void Call( Action<T> code) {
            Call(Service<T>.IP, code);
        }

        public static R Call<R>(string ip, Func<T, R> func)
        {
            var p = new GenericProxy<T>(ip);
            return p.ServiceCall(func);
        }

        public static void Call(string ip, Action<T> action)
        {
            var p = new GenericProxy<T>(ip);
            p.ServiceCall(action);
        }

        /// <summary>
        /// Any exception, including a failed reachability check in the proxy constructor, ends up
        /// as the message in Error, with Value left at its default.
        /// </summary>
        public static ServiceResult<R> CallSafe<R>(string ip, Func<T, R> func)
        {
            var sr = new ServiceResult<R>();
            try
            {
                var p = new GenericProxy<T>(ip);
                sr.Value = p.ServiceCall(func);
            }
            catch (Exception err)
            {
                sr.Error = err.Message;
            }
            return sr;
        }
    }

    public class GenericProxy<T> : ClientBase<T> where T : class  {

        /// <summary>
        /// The default ClientBase constructor takes the endpoint from configuration. Only the host
        /// is replaced, so the scheme, port and path stay as configured.
        /// </summary>
        public GenericProxy( string host = null) {
            if( host != null ) {
                var ub = new UriBuilder( Endpoint.Address.Uri );
                ub.Host = host;
                this.Endpoint.Address = new EndpointAddress( ub.Uri );
            }
            // The check runs during construction, so an unreachable host fails with a
            // CommunicationException before any channel is used.
            var error = ReachabilityError();
            if( error != null ) {
                throw new CommunicationException( error );
            }
        }

        /// <summary>
        /// Each proxy serves one call, because the finally block closes it. A faulted channel is
        /// aborted instead, since Close on a faulted channel throws.
        /// </summary>
        public R ServiceCall<R>( Func<T,R> codeBlock ) {
		    try {
                try {
				    return codeBlock.Invoke( this.Channel );
                }
                catch (Exception ex) {
                    // The reachability check runs again after a failure, so the caller learns
                    // whether the host or the service went away. If neither did and the channel is
                    // not faulted, the original exception is rethrown with its stack.
                    var reachError = ReachabilityError();
                    if (reachError != null || State == CommunicationState.Faulted) {
                        throw new CommunicationException(String.Format("\n Reachability => {0}\n Error=>{1}", reachError, ex.Message));
                    }
                    else {
                        throw;
                    }
                }
            } 
            finally {
                try {
                    if (State != CommunicationState.Faulted) {
                        Close();
                    }
                    else {
                        Abort();
                    }
                }
                catch (Exception ex) {
    				this.CS3Trace().Warn(Error => ex.Message);
                }
            }

        }

        /// <summary>
        /// Follows the same flow as the returning overload, except that a faulted channel alone
        /// does not cause the error to be wrapped.
        /// </summary>
        public void ServiceCall( Action<T> codeBlock ) {
            try {
                try {
                    codeBlock.Invoke(this.Channel);
                }
                catch (Exception ex) {
                    var reachError = ReachabilityError();
                    if (reachError != null) {
                        throw new CommunicationException(String.Format("\n Reachability => {0}\n Error=>{1}", reachError, ex.Message));
                    }
                    else {
                        throw;
                    }
                }
            }
            finally {
                try {
                    if (State != CommunicationState.Faulted) {
                        Close();
                    }                   
                    else {
                        Abort();
                    }
                }
                catch (Exception ex) {
    				this.CS3Trace().Warn(Error => ex.Message);
                }
            }
        }        

        /// <summary>
        /// "localhost" skips the ping and is connected to as 127.0.0.1. Any other host must answer
        /// a 50 ms ping, and then the endpoint's port must accept a TCP connection. Null means both
        /// checks passed.
        /// </summary>
        public String ReachabilityError() {
            var hostname = Endpoint.Address.Uri.Host;
            var hostname_ip = hostname;

            // ping has issue with "localhost"
            if( "localhost".Equals( hostname_ip, StringComparison.InvariantCultureIgnoreCase ) ) {
                hostname_ip = "127.0.0.1";
            }
            else {
                // ping
                var pingSender = new Ping();
                var reply = pingSender.Send(hostname_ip, 50);
                if (reply.Status != IPStatus.Success) {
                    return "host-not-reachable:" + hostname_ip;
                }            
            }

            var port = Endpoint.Address.Uri.Port;
            var service_ok = GenericProxy<T>.CanConnect( hostname_ip, port );
            if( !service_ok ) {
                return String.Format("service-not-running: {0}:{1}", hostname, port);
            }

            return null;
        }

        /// <summary>
        /// Only IPv4 connections are attempted. The connect is waited on for up to two seconds, and
        /// the result is whatever Connected reports at that point. Exceptions from BeginConnect are
        /// not caught here.
        /// </summary>
        public static bool CanConnect( string ip, int port ) {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);            
            try {
                var result = socket.BeginConnect(ip, port, null, null);
                result.AsyncWaitHandle.WaitOne(2000, true);
                return socket.Connected;
            }
            finally {
                socket.Close();
            }
        }
    }

    public class ServiceHelper {

        /// <summary>
        /// Checks if the service running at (ip, port) is reachable. If yes null is returned. If not an error string is returned.
        /// </summary>
        public static String ReachabilityError(String ip, int port=8004) {
            // Unlike the proxy's check, "localhost" is pinged like any other host, and the
            // messages are short texts meant for users.
            var pingSender = new Ping();
            var reply = pingSender.Send(ip, 50);
            if (reply.Status != IPStatus.Success) {
                return "Host not reachable!";
            }

            var service_ok = CanConnect(ip, port);
            if (!service_ok) {
                return "No service running!";
            }

            return null;
        }

        /// <summary>
        /// Checks if a service is reachable at (ip,port).
        /// </summary>
        public static bool CanConnect(string ip, int port, int timeout_in_ms=1000 ) {
            try {
                using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)) {
                    System.IAsyncResult result = socket.BeginConnect(ip, port, null, null);
                    result.AsyncWaitHandle.WaitOne(timeout_in_ms, true);
                    return socket.Connected;
                }
            }
            catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
    }

    public static class ServiceExtension {

        /// <summary>
        /// Returns true if the ip address can be associated with the localhost. Used determine if a tcp server is running on the same host.
        /// </summary>
        public static bool IsLocalAddress(this string ipOrHost) {
            // Matches "localhost" in any case and any text starting with 127.0.0., then compares
            // with this machine's name and with each of its resolved addresses by exact text.
            if (String.Compare(ipOrHost, "localhost", true)==0) {
                return true;
            }
            if (ipOrHost.StartsWith("127.0.0.")) {
                return true;
            }

            try {
                var hostname = Dns.GetHostName();
                if (String.Compare(ipOrHost, hostname, true) ==0 ) {
                    return true;
                }

                var addresses = Dns.GetHostAddresses(hostname);
                if (addresses.Any(ip =>ip.ToString() == ipOrHost)) {
                    return true;
                }
            }
            catch (Exception ex) {
                // DNS failures are logged and treated as not local.
                new CS3Trace().Debug(Error => ex.Message, IpOrHost => ipOrHost );
            }
            return false;
        }
    }
}
