/*
 * A WCF client for the data logger configuration contract, pointed at a given host and port. The
 * constructor pings the host first and opens the channel only if it answers; otherwise the proxy
 * stays unopened and IsConnected reports false. Each contract method forwards to the channel and,
 * on any exception, logs it and returns an empty list or null, or just returns for setters, so
 * callers see no service faults but must check for empty results.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;
using System.ServiceModel;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.Net.NetworkInformation;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
	public class DataLoggerConfigProxy : ClientBase<IDataLoggerConfigContract>, IDataLoggerConfigContract, IDisposable
	{
		public DataLoggerConfigProxy(string ipAddr, int port = 0)
		{
			if(port == 0)
            {
				// Port 0 means the data logger service port from the client proxy settings.
				port = Network.DataLogger.ClientProxies.Properties.Settings.Default.DataLoggerServicePort;
            }
			var sa = new ServiceAddress { Address = ipAddr };
			if(!sa.IsReachable)
            {
				return;
            }
			// Keeps the configured endpoint's scheme and path and swaps in the given host and
			// port.
			var ab = new EndpointAddressBuilder(this.Endpoint.Address);
			var ub = new UriBuilder(ab.Uri);
			ub.Host = ipAddr;
			ub.Port = port;
			ab.Uri = ub.Uri;
			this.Endpoint.Address = ab.ToEndpointAddress();
			try
			{
				this.Open();
			}
			catch (Exception ex)
			{
				// An open failure is only logged; the object is still constructed, with
				// IsConnected false.
				this.CS3Trace().Error(Exception => ex.Message, Address => ipAddr, Port => port);
			}
		}

		public bool IsConnected => this.State == CommunicationState.Opened;

		/// <summary>
		/// Disposes the client.
		/// </summary>
		/// <remarks>It closes or aborts the connection as needed.</remarks>
		public void Dispose()
		{
			try
			{
				// Close is only valid on an opened channel; a created or faulted one is aborted
				// instead, and a failing Close falls back to Abort.
				if (this.State == CommunicationState.Opened)
				{
					Close();
				}
				else
				{
					Abort();
				}
			}
			catch(Exception ex)
			{
				this.CS3Trace().Error(Exception => ex.Message);
				Abort();
			}
		}
		#region IDataLoggerConfigContract Members

		public List<Network.DataLogger.Contracts.AnalyzerConfig> GetConfigurations()
		{
			try
			{
				return Channel.GetConfigurations();
			}
			catch (Exception ex)
			{
				this.CS3Trace().Error(Exception => ex.Message);
				return new List<Network.DataLogger.Contracts.AnalyzerConfig>();
			}

		}

		public void SetConfigurations(List<Network.DataLogger.Contracts.AnalyzerConfig> configs)
		{
			try
			{
				Channel.SetConfigurations(configs);
			}
			catch (Exception ex)
			{
				this.CS3Trace().Error(Exception => ex.Message);
			}

		}

		#endregion

		#region IDataLoggerConfigContract Members


		public DataLoggerConfig GetDataLoggerConfiguration()
		{
			try
			{
				return Channel.GetDataLoggerConfiguration();
			}
			catch (Exception ex)
			{
				this.CS3Trace().Error(Exception => ex.Message);
				return null;
			}
			
		}

		public void SetDataLoggerConfiguration(DataLoggerConfig config)
		{
			try
			{
				Channel.SetDataLoggerConfiguration(config);
			}
			catch (Exception ex)
			{
				this.CS3Trace().Error(Exception => ex.Message);
			}
			
		}

		#endregion

		#region IDataLoggerConfigContract Members


		public List<DataLoggingStatusInfo> GetConfiguredAnalyzer()
		{
			try
			{
				return Channel.GetConfiguredAnalyzer();
			}
			catch (Exception ex)
			{
				this.CS3Trace().Error(Exception => ex.Message);
				return new List<DataLoggingStatusInfo>();
			}
			
		}

		public DataLoggerStatus GetDataLoggerStatus()
		{
			try
			{
				return Channel.GetDataLoggerStatus();
			}
			catch (Exception ex)
			{
				this.CS3Trace().Error(Exception => ex.Message);
				return null;
			}
		}

		#endregion
	}
}
