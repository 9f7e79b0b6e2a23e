/*
 * RtrdbConnection subclass that adds IP-and-port Connect overloads, an open-state check and an
 * IPAddress-typed address. The two short overloads pass empty credentials to the full overload.
 * That overload writes process-wide DbAccessSettings, stores the address, port and flag, sets
 * Environment from the file version and then calls base.Connect.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using System.Net;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.DbAccess;


    public class MaxumConnection : RtrdbConnection
    {
        public void Connect(string ipAddr, int port)
        {
            // IPAddress.Parse runs before the full overload's try block, so a malformed or null
            // string throws without being logged here.
            Connect(IPAddress.Parse(ipAddr), string.Empty, string.Empty, port);
        }
        public void Connect(IPAddress ipAddress, int port)
        {
            Connect(ipAddress, string.Empty, string.Empty, port);
        }

        public bool Connect(IPAddress ipAddress, string username, string password, int port, bool? pbRequired = default)
        {
            try
            {
                // These settings are static, so every connection in the process sees the new
                // timeout.
                DbAccessSettings.OpenConnectionTimeOutS = Properties.Settings.Default.ConnectionTimeout;
                DbAccessSettings.DbConnectionCheckTimeS = DbAccessSettings.DbConnectionCheckTimeS;
                base.IpAddress = ipAddress.ToString();

                Port = port;
                _pbRequired = pbRequired;

                Environment = "GCP-" + FileHelper.GetVersionInfo();

                return base.Connect();
            }
            catch (Exception ex)
            {
                this.CS3Trace().LogException(ex);
                // Logged and rethrown unchanged, so callers still receive the original exception.
                throw;
            }
        }

        public bool DBConnected
        {
            get
            {
                return ShouldBeConnected;
            }
        }

        public bool ShouldBeConnected
        {
            get
            {
                // True only when a connection object exists and reports Open; DBConnected returns
                // this same value.
                return (_polyConnection != null && _polyConnection.State == System.Data.ConnectionState.Open) ? true : false;
            }
        }

        public IPAddress IpAddress
        {
            get
            {
                IPAddress address = IPAddress.Parse(base.IpAddress);

                return address;
            }
        }

        public static object GlobalProtocolBridgeLock = new object();

        public void StartTransaction() { }
        public void CommitTransaction() { }
        public void RollbackTransaction() { }
    }
}
