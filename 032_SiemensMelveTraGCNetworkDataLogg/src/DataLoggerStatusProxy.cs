/*
 * Provides a client for starting, stopping and querying the data logger through the status
 * contract, wrapping a replaceable WCF client. DataLoggerStatusProxy picks the host from the mode
 * setting and the port from settings at construction. Before each call or Address read, it makes
 * sure a client in the Opened state exists. DataLoggerStatusProxyImpl rewrites its configured
 * endpoint to that host and port, keeps the resulting URI as text, and forwards each call, logging
 * exceptions instead of throwing them.
 */
using System;
using System.ServiceModel;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.DataLogger.ClientProxies
{
    public class DataLoggerStatusProxy : IDataLoggerStatusContract, IDisposable
    {
        private DataLoggerStatusProxyImpl _impl = null;
        private readonly string _host;
        private readonly int _port;
        private string _address = string.Empty;

        /// <summary>
        /// Address
        /// </summary>
        public string Address
        {
            get
            {
                // Reading the address may dispose and recreate the client, since CheckImpl runs
                // first.
                CheckImpl();
                return _impl.Address;
            }
        }

        /// <summary>
        /// Creation
        /// </summary>
        public DataLoggerStatusProxy()
        {
            _host = string.Empty;
            // Matched case-insensitively: "local" gives loopback, "remote" gives the configured
            // host, and any other mode leaves the host empty.
            if (Properties.Settings.Default.DataLoggerMode.ToLower().Equals("local"))
            {
                _host = "127.0.0.1";
            }
            else if (Properties.Settings.Default.DataLoggerMode.ToLower().Equals("remote"))
            {
                _host = Properties.Settings.Default.DataLoggerServiceHost;
            }

            _port = Properties.Settings.Default.DataLoggerServicePort;
        }
        
        #region IDataLoggerStatusContract Members

        public LoggerStatus GetStatus()
        {
            CheckImpl();
            return _impl.GetStatus();
        }

        public void Start()
        {
            CheckImpl();
            _impl.Start();
        }

        public void Stop()
        {
            CheckImpl();
            _impl.Stop();
        }
        #endregion

        /// <summary>
        /// _impl is not cleared, so a later call disposes it again in CheckImpl and builds a new
        /// client.
        /// </summary>
        public void Dispose()   // IDisposable
        {
            if (_impl != null)
            {
                _impl.Dispose();
            }
        }
        /// <summary>
        /// Utility
        /// </summary>
        private void CheckImpl()
        {
            // Any client not in the Opened state, including a faulted one, is disposed and
            // replaced before use.
            if (_impl != null && _impl.State == CommunicationState.Opened)
            {
                return;
            }

            if (_impl != null)
            {
                _impl.Dispose();
            }
            _impl = new DataLoggerStatusProxyImpl(_host, _port);
        }
    }
    
    /// <summary>
    /// Its endpoint and Address are set once in the constructor and never change afterwards.
    /// </summary>
    public class DataLoggerStatusProxyImpl : ClientBase<IDataLoggerStatusContract>, IDisposable
    {
        private string _address = "Unknown";

        public DataLoggerStatusProxyImpl(string host, int port)
        {
            // Accepts IP addresses and host names; an empty or malformed host leaves the
            // endpoint unset.
            if (IpAddressHelper.IsValidIpAddress(host) || Uri.CheckHostName(host) == UriHostNameType.Dns)
            {
                EndpointAddressBuilder builder =
                    new EndpointAddressBuilder(this.Endpoint.Address);
                UriBuilder uriBuilder = new UriBuilder(builder.Uri);

                uriBuilder.Host = host;
                uriBuilder.Port = port;
                builder.Uri = uriBuilder.Uri;

                this.Endpoint.Address = builder.ToEndpointAddress();
                // Stored as the full URI text, including the scheme and path from configuration,
                // not just the host and port.
                _address = uriBuilder.Uri.ToString();
            }
            else
            {
                // Address keeps its initial "Unknown" value in this branch.
                this.Endpoint.Address = null;
            }
        }

        /// <summary>
        /// Address string
        /// </summary>
        public string Address
        {
           get { return _address; }
        }

        public LoggerStatus GetStatus()
        {
            var tr = OBJECT.CS3Trace(this);
            // Each call writes an Info trace entry before contacting the service.
            tr.Info();

            LoggerStatus info = null;

            try
            {
                // info stays null when the call throws, so null means the status could not be
                // read.
                info = Channel.GetStatus();
            }
            catch (Exception exc)
            {
                tr.LogException(exc);
            }
            return info;
        }

        public void Start()
        {
            var tr = OBJECT.CS3Trace(this);
            tr.Info();

            try
            {
                // Exceptions are logged and swallowed, so callers of Start and Stop cannot tell
                // whether the logger changed state.
                Channel.Start();
            }
            catch (Exception exc)
            {
                tr.LogException(exc);
            }
        }

        public void Stop()
        {
            var tr = OBJECT.CS3Trace(this);
            tr.Info();

            try
            {
                Channel.Stop();
            }
            catch (Exception exc)
            {
                tr.LogException(exc);
            }
        }

        /// <summary>
        /// Closes only an Opened channel and aborts otherwise; if Close throws, Abort still
        /// releases the channel.
        /// </summary>
        public void Dispose()   // IDisposable
        {
            try
            {
                if (this.State == System.ServiceModel.CommunicationState.Opened)
                {
                    Close();
                }
                else
                {
                    Abort();
                }
            }
            catch (Exception e)
            {
                Abort();
            }
        }
    }
}
