/*
 * Wraps a database connection that arrives as a plain object and keeps it only if it is an
 * RtrdbConnection. The status properties fall back to false or empty strings when no such
 * connection is held. IsSameAnalyzer decides whether the connected analyzer matches an existing
 * analyzer model by IP address, then by serial number, and finally by name.
 * ProbeCurrentAnalyzerConnection tests the link with a query, and Reconnect builds a fresh
 * connection from the current one's address and credentials.
 */
#region Using Directives

using System;
using HELPER_CommonUtilities = Siemens.MelveTra.GC.CommonUtilities;
using HELPER_Interfaces = Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using ConnectionDB = Siemens.MelveTra.GC.DbAccess;
using DAO_Migration = Siemens.MelveTra.GC.DataAccess.Maxum;
using Model_GcAnalyzer = Siemens.MelveTra.GC.Model.GcAnalyzer;
#endregion

namespace Siemens.MelveTra.GC.ModelInterop
{
    public class ConnectionHandle
    {
        ConnectionDB.RtrdbConnection _connection;
        public ConnectionHandle(object connection)
        {
            // Any other object type leaves the field null, so the members below see it as having
            // no connection.
            _connection = connection as ConnectionDB.RtrdbConnection;
        }

        public bool IsConnected
        {
            get
            {
                if (_connection == null)
                    return false;
                return _connection.IsConnected;
            }
        }

        public string DbVersion
        {
            get
            {
                if (_connection != null)
                    return _connection.DbVersion;
                else
                    return string.Empty;
            }
        }

        public string IpAddress
        {
            get
            {
                if (_connection != null)
                    return _connection.IpAddress;
                else
                    return string.Empty;
            }
        }

        public int Port
        {
            get
            {
                return _connection.Port;
            }
        }

        public bool IsSameAnalyzer(Model_GcAnalyzer oldAnalyzer)
        {
            ConnectionDB.RtrdbConnection con = _connection;
            string ipAddress = con.IpAddress;
            string analyzerIpAddress = (ipAddress == "localhost") ? "127.0.0.1" : ipAddress;
            {
                if (analyzerIpAddress != null && oldAnalyzer != null)
                {
                    string currentIpAddress = oldAnalyzer.IpAddress.ToString();
                    if (currentIpAddress.Equals(analyzerIpAddress))
                    {
                        // The serial number is read from the first row of the system_control table
                        // and compared with the serial number in the old analyzer's settings.
                        string newAnalyzerSerialNr = con.system_control.Rows[0]["serial_number"] as string;
                        string currentAnalyzerSerialNr = oldAnalyzer.SystemSettings.SystemControlSettings.SerialNumber;
                        if(currentAnalyzerSerialNr!=null && currentAnalyzerSerialNr.Equals(newAnalyzerSerialNr))
                        {
                            return true;
                        }
                        else if (currentAnalyzerSerialNr == null && newAnalyzerSerialNr == null)
                        {
                            string newAnalyzerName = con.system_control.Rows[0]["name"] as string;
                            string currentAnalyzerName = oldAnalyzer.Name;
                            if(newAnalyzerName!=null && currentAnalyzerName!=null && newAnalyzerName.Equals(currentAnalyzerName))
                                return true;
                        }

                    }
                }
            }
            return false;
        }

        public bool ProbeCurrentAnalyzerConnection()
        {
            if (_connection != null)
            {
                try
                {
                    // The query result is ignored; only whether it throws matters. A failing query
                    // never yields false: the error is logged and rethrown as DaoGcCommonException
                    // with its innermost message.
                    _connection.ExecuteScalar("select version from system_control where id=1");
                }
                catch (Exception e1)
                {
                    HELPER_CommonUtilities.CS3Trace trace = HELPER_CommonUtilities.OBJECT.CS3Trace(this);
                    HELPER_CommonUtilities.ExceptionData ex = trace.LogException(e1);
                    throw new DAO_Migration.DaoGcCommonException(ex.InnermostMessage);
                }
                return true;
            }
            return false;
        }

        public object Reconnect()
        {
            if (_connection != null)
            {
                ConnectionDB.RtrdbConnection con = new ConnectionDB.RtrdbConnection();
                // The configured settings are applied first, so the address, user, password and
                // environment copied next take precedence over them.
                DAO_Migration.RtrdbExtension.SetConfiguredSettings(con);
                con.IpAddress = _connection.IpAddress;
                con.UserName = _connection.UserName;
                con.Passsword = _connection.Passsword;
                con.Environment = _connection.Environment;
                con.Port = -1;
                con.PbRequired = null;

                // On this path, the new connection is returned only if it reports IsConnected. An
                // exception while reading IsConnected counts as offline, and in that case the
                // connection is disposed and null is returned.
                if (con.ConnectWithConnectionDlg())
                {
                    bool isOnline = false;
                    try
                    {
                        isOnline = con.IsConnected;
                    }
                    catch (Exception) { }
                    if (isOnline)
                    {
                        return con;
                    }
                    con.Dispose();
                    return null;
                }
                try
                {
                    // On the other path, the held connection is replaced by the new one and the
                    // old one is disposed, and the method still returns null.
                    ConnectionDB.RtrdbConnection con2 = _connection;
                    _connection = con;
                    con2.Dispose();
                }
                catch (Exception)
                {
                    // do not care that we could not dispose the old connection since
                    // we are going out of scope here...
                }
            }
            return null;

        }

        public object Connection
        {
            get
            {
                // Null when the constructor received something other than an RtrdbConnection.
                return _connection;
            }
        }
    }
}
