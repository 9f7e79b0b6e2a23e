/*
 * Gives callers a client for the data logger configuration service that hides connection handling
 * and failures. The outer proxy reads the mode, host and port from application settings once, at
 * construction. Before every contract call, CheckImpl keeps a nested WCF client that is in the
 * Opened state or replaces it with a new one. That client points its configured endpoint at the
 * host and port and forwards each call over its channel. It catches any exception, logs it, and
 * returns an empty list or null instead, so callers should dispose the proxy to close or abort the
 * current client.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.DataLogger.ClientProxies
{
    public class DataLoggerConfigProxy : IDataLoggerConfigContract, IDisposable
    {
        /// <summary>
        /// Wraps one WCF ClientBase channel whose endpoint is fixed at construction, so a different
        /// host or port needs a new instance.
        /// </summary>
        private class DataLoggerConfigProxyImpl : ClientBase<IDataLoggerConfigContract>, IDataLoggerConfigContract, IDisposable
        {
            public DataLoggerConfigProxyImpl(string host, int port)
            {
                // The endpoint taken from configuration is kept when the host passes either check.
                // Only its host and port are replaced; the scheme and path stay as configured.
                if (IpAddressHelper.IsValidHost(host) || Uri.CheckHostName(host) == UriHostNameType.Dns)
                {
                    EndpointAddressBuilder builder =
                        new EndpointAddressBuilder(this.Endpoint.Address);
                    UriBuilder uriBuilder = new UriBuilder(builder.Uri);

                    uriBuilder.Host = host;
                    uriBuilder.Port = port;
                    builder.Uri = uriBuilder.Uri;

                    this.Endpoint.Address = builder.ToEndpointAddress();
                }
                else
                {
                    // A host that passes neither check leaves the client without an endpoint
                    // address. Any failure in the later calls is then caught and logged by each
                    // method rather than thrown.
                    this.Endpoint.Address = null;
                }
            }
            private static void resetModifiedFlag(ObserverConfig config)
            {
            }

            #region IDisposable Members

            /// <summary>
            /// Close is only tried on an Opened channel because closing a faulted channel throws.
            /// Abort releases the channel without the close handshake, and it also runs if Close
            /// itself throws.
            /// </summary>
            public void Dispose()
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

            #endregion IDisposable Members

            #region IDataLoggerConfigContract Members

            /// <summary>
            /// Returns an empty list on any failure, so callers cannot tell a failed call from a
            /// service that has no configurations.
            /// </summary>
            public List<AnalyzerConfig> GetConfigurations()
            {
                try
                {
                    return Channel.GetConfigurations();
                }
                catch (Exception e)
                {
                    OBJECT.CS3Trace(this).LogException(e);
                    return new List<AnalyzerConfig>();
                }
            }
            /// <summary>
            /// Exceptions are logged and swallowed, so the caller gets no sign that the
            /// configurations were not stored.
            /// </summary>
            public void SetConfigurations(List<AnalyzerConfig> configs)
            {
                try
                {
                    Channel.SetConfigurations(configs);
                }
                catch (Exception e)
                {
                    OBJECT.CS3Trace(this).LogException(e);
                }
            }
            #endregion

            /// <summary>
            /// loggerconfig stays null when the call throws, and that null is what the caller
            /// receives.
            /// </summary>
            public DataLoggerConfig GetDataLoggerConfiguration()
            {
                DataLoggerConfig loggerconfig = null;
                try
                {
                    loggerconfig = Channel.GetDataLoggerConfiguration();
                }
                catch (Exception e)
                {
                    OBJECT.CS3Trace(this).LogException(e);
                }
                return loggerconfig;
            }

            public void SetDataLoggerConfiguration(DataLoggerConfig config)
            {
                try
                {
                    Channel.SetDataLoggerConfiguration(config);
                }
                catch (Exception e)
                {
                    OBJECT.CS3Trace(this).LogException(e);
                }
            }

            public List<DataLoggingStatusInfo> GetConfiguredAnalyzer()
            {
                try
                {
                    return Channel.GetConfiguredAnalyzer();
                }
                catch (Exception e)
                {
                    OBJECT.CS3Trace(this).LogException(e);
                    return new List<DataLoggingStatusInfo>();
                }
            }

            /// <summary>
            /// Returns null on failure, unlike the list methods, which return empty lists.
            /// </summary>
            public DataLoggerStatus GetDataLoggerStatus()
            {
                try
                {
                    return Channel.GetDataLoggerStatus();
                }
                catch (Exception e)
                {
                    OBJECT.CS3Trace(this).LogException(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Null until the first contract call; CheckImpl replaces it whenever it is not Opened.
        /// </summary>
        private DataLoggerConfigProxyImpl _impl = null;

        private readonly string _host;
        private readonly int _port;

        /// <summary>
        /// Creation
        /// </summary>
        public DataLoggerConfigProxy()
        {
            // The mode is matched case-insensitively. "local" uses loopback, "remote" uses the
            // configured host, and any other value leaves the host empty for the nested client's
            // check.
            _host = string.Empty;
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

        /// <summary>
        /// Utility
        /// </summary>
        private void CheckImpl()
        {
            // A client in any state other than Opened (created, faulted, closed) is disposed and
            // replaced. A channel faulted by an earlier call therefore gets a fresh client on the
            // next call.
            if (_impl != null && _impl.State == CommunicationState.Opened)
            {
                return;
            }

            if (_impl != null)
            {
                _impl.Dispose();
            }
            _impl = new DataLoggerConfigProxyImpl(_host, _port);
        }

        /// <summary>
        /// Leaves _impl set, so a call after disposal finds it not Opened and builds a new client.
        /// </summary>
        public void Dispose()   // IDisposable
        {
            if(_impl != null)
            {
                _impl.Dispose();
            }
        }

        // IDataLoggerConfigContract Members

        public List<AnalyzerConfig> GetConfigurations()
        {
            // Every contract method runs CheckImpl first so that _impl is non-null and current,
            // then delegates to it.
            CheckImpl();
            return _impl.GetConfigurations();
        }

        public void SetConfigurations(List<AnalyzerConfig> configs)
        {
            CheckImpl();
            _impl.SetConfigurations(configs);
        }


        #region IDataLoggerConfigContract Members

        public DataLoggerConfig GetDataLoggerConfiguration()
        {
            CheckImpl();
            return _impl.GetDataLoggerConfiguration();
        }

        public void SetDataLoggerConfiguration(DataLoggerConfig config)
        {
            CheckImpl();
            _impl.SetDataLoggerConfiguration(config);
        }

        public List<DataLoggingStatusInfo> GetConfiguredAnalyzer()
        {
            CheckImpl();
            return _impl.GetConfiguredAnalyzer();
        }

        #endregion

        public DataLoggerStatus GetDataLoggerStatus()
        {
            CheckImpl();
            return _impl.GetDataLoggerStatus();
        }
    }
}
