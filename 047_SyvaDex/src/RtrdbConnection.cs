/*
 * Opens a connection to a device database and writes rows to it. Connect first pings the device.
 * It then tries a direct connection on TcpPort.DefaultNewDbPort. If that fails, it goes through a
 * local pb proxy for TcpPort.DefaultOldDbPort, registering a proxy for the device when none
 * exists. User name, password and environment go into every connection string. The Insert and
 * Update overloads wrap single keys and attributes into lists and build SQL text, with byte arrays
 * bound as binary parameters, then run it through ExecuteNonQuery. Close also closes the lazily
 * created local pb connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Net.NetworkInformation;
using Brimetia.PolyProvider;
using Siemens.MelveTra.GC.DbAccess;

namespace SyvaDex
{

    public class RtrdbConnection : Connection
    {
        /// <summary>
        /// An empty address and port -1 leave both to be supplied by Connect.
        /// </summary>
        public RtrdbConnection() : this(string.Empty, -1)
        {
        }

        /// <summary>
        /// Constructor with TCP/IP address.
        /// </summary>
        /// <param name="ipAddress">TCP/IP address to data base server.</param>
        public RtrdbConnection(string ipAddress): this(ipAddress, -1)
        {
        }

        /// <summary>
        /// Created on first use by LocalPbConnection and closed and cleared by Close.
        /// </summary>
        PbConnection _localPbConnection = null;
        string _userName = string.Empty;
        string _passsword = string.Empty;
        string _environment = string.Empty;

        /// <summary>
        /// Constructor with TCP/IP address.
        /// </summary>
        /// <param name="ipAddress">TCP/IP address to data base server.</param>
        /// <param name="dbPort">Port number to data base server.</param>
        public RtrdbConnection(string ipAddress, int dbPort) : base(ipAddress, dbPort)
        {
            IpAddress = ipAddress;
            // -1 means no port has been chosen; Connect then tries both database ports.
            _port = dbPort;
        }


        public bool Connect(string ipAddress, int dbPort)
        {
            bool result = false;
            // The address is stored before the ping, so it is kept even when the device cannot be
            // reached.
            _ipAddress = ipAddress;
            // A device that does not answer the ping within 1000 ms gets no connection attempt,
            // and the method returns false.
            if (PingDevice(ipAddress))
            {
                PolyConnection polyConnection = new PolyConnection();
                // The direct attempt runs only for DefaultNewDbPort or -1. Any other dbPort value
                // skips both attempts and returns false.
                if (dbPort == TcpPort.DefaultNewDbPort || dbPort == -1) // dbPort==-1 means the port is not assigned and will be chosen from old and new port
                {
                    // -1 is replaced by DefaultNewDbPort for the direct attempt.
                    int checkDbPort = (dbPort > 0) ? dbPort : TcpPort.DefaultNewDbPort;

                    polyConnection.ConnectionString = string.Format("data service={0}:{1};Connect Timeout={2};user id={3};password={4};env={5}",
                        ipAddress, checkDbPort.ToString(), (DbAccessSettings.OpenConnectionTimeOutS * 1000).ToString(), UserName, Passsword, Environment);
                    try
                    {
                        polyConnection.Open();
                    }
                    catch
                    {
                        // Ignore for now
                    }
                    // Success is judged by the connection state, since open failures are swallowed
                    // above.
                    if (polyConnection.State == ConnectionState.Open)
                    {
                        _port = checkDbPort;

                        // Successful, assign connection
                        _polyConnection = polyConnection;
                        result = true;
                    }
                }
                // The same connection object is reused with a new connection string when the
                // direct attempt did not open it.
                if (polyConnection.State != ConnectionState.Open && (dbPort == TcpPort.DefaultOldDbPort || dbPort == -1)) // dbPort==-1 means the port is not assigned and will be chosen from old and new port
                {
                    bool conectLocalPb = LocalPbConnection.IsConnected;
                    // Connect with one argument passes startPb true, so pb.exe may be launched
                    // locally here.
                    if (!conectLocalPb) conectLocalPb = LocalPbConnection.Connect("localhost");
                    if (conectLocalPb)
                    {
                        int checkDbPort = (dbPort > 0) ? dbPort : TcpPort.DefaultOldDbPort;
                        // Finds the proxy port that forwards to the device address and port, and
                        // registers a new proxy when the lookup returns -1.
                        int proxyDbPort = LocalPbConnection.GetPbPort(_ipAddress, checkDbPort);
                        if (proxyDbPort < 0) proxyDbPort = LocalPbConnection.AddIpAdressToPb(_ipAddress, checkDbPort); // Add ipAddress to Pb
                        LocalPbConnection.Port = proxyDbPort; // Get the port allocated to devIpAddress

                        // This connection goes to the local proxy, not to the device. For example,
                        // with dbPort -1, a failed direct attempt and proxy port 10003, it opens
                        // localhost:10003.
                        polyConnection.ConnectionString = string.Format("data service={0}:{1};Connect Timeout={2};user id={3};password={4};env={5}",
                            "localhost", proxyDbPort.ToString(), (DbAccessSettings.OpenConnectionTimeOutS * 1000).ToString(), UserName, Passsword, Environment);
                        try
                        {
                            polyConnection.Open();
                        }
                        catch
                        {
                            // Ignore for now
                        }
                        if (polyConnection.State == ConnectionState.Open)
                        {
                            // _port records the device-side port, DefaultOldDbPort in the example,
                            // not the proxy port, so callers that reuse Port keep choosing the
                            // proxy path.
                            _port = checkDbPort;

                            // Successful, assign connection
                            _polyConnection = polyConnection;
                            result = true;
                        }
                    }
                }
            }

            return result;
        }

        public string Update(string tableName, string primaryKeyName, object primaryKeyValue, string attributeName, object attributeValue)
        {
            List<KeyValuePair<string, object>> primaryKeys = new List<KeyValuePair<string, object>>(1);
            primaryKeys.Add(new KeyValuePair<string, object>(primaryKeyName, primaryKeyValue));

            List<KeyValuePair<string, object>> attributes = new List<KeyValuePair<string, object>>(1);
            attributes.Add(new KeyValuePair<string, object>(attributeName, attributeValue));

            // The Update overloads all funnel into the list version. The returned string is the
            // SQL text that was run, including ":<binary>" placeholders for byte arrays.
            return Update(tableName, primaryKeys, attributes);
        }

        public string Update(string tableName, List<KeyValuePair<string, object>> primaryKeys, string attributeName, object attributeValue)
        {
            List<KeyValuePair<string, object>> attributes = new List<KeyValuePair<string, object>>(1);
            attributes.Add(new KeyValuePair<string, object>(attributeName, attributeValue));

            return Update(tableName, primaryKeys, attributes);
        }

        public string Update(string tableName, string primaryKeyName, object primaryKeyValue, List<KeyValuePair<string, object>> attributes)
        {
            List<KeyValuePair<string, object>> primaryKeys = new List<KeyValuePair<string, object>>(1);
            primaryKeys.Add(new KeyValuePair<string, object>(primaryKeyName, primaryKeyValue));

            return Update(tableName, primaryKeys, attributes);
        }

        public string Update(string tableName, List<KeyValuePair<string, object>> primaryKeys, List<KeyValuePair<string, object>> attributes)
        {
            // Build update statement.
            List<PolyParameter> parameters = new List<PolyParameter>();

            string commandText = GetUpdateStatement(tableName, primaryKeys, attributes, parameters);
            // The parameters list is filled by the statement builder with one binary parameter per
            // byte-array attribute and sent along with the text.
            if (commandText != string.Empty) ExecuteNonQuery(commandText, parameters);
            return commandText;
        }

        public string Insert(string tableName, string primaryKeyName, object primaryKeyValue, string attributeName, object attributeValue)
        {
            List<KeyValuePair<string, object>> primaryKeys = new List<KeyValuePair<string, object>>(1);
            primaryKeys.Add(new KeyValuePair<string, object>(primaryKeyName, primaryKeyValue));

            List<KeyValuePair<string, object>> attributes = new List<KeyValuePair<string, object>>(1);
            attributes.Add(new KeyValuePair<string, object>(attributeName, attributeValue));

            return Insert(tableName, primaryKeys, attributes);
        }

        public string Insert(string tableName, List<KeyValuePair<string, object>> primaryKeys, string attributeName, object attributeValue)
        {
            List<KeyValuePair<string, object>> attributes = new List<KeyValuePair<string, object>>(1);
            attributes.Add(new KeyValuePair<string, object>(attributeName, attributeValue));

            return Insert(tableName, primaryKeys, attributes);
        }

        public string Insert(string tableName, string primaryKeyName, object primaryKeyValue, List<KeyValuePair<string, object>> attributes)
        {
            List<KeyValuePair<string, object>> primaryKeys = new List<KeyValuePair<string, object>>(1);
            primaryKeys.Add(new KeyValuePair<string, object>(primaryKeyName, primaryKeyValue));

            return Insert(tableName, primaryKeys, attributes);
        }

        /// <summary>
        /// Returns the generated insert text after running it, in the same way as Update.
        /// </summary>
        public string Insert(string tableName, List<KeyValuePair<string, object>> primaryKeys, List<KeyValuePair<string, object>> attributes)
        {
            // Build insert statement.
            List<PolyParameter> parameters = new List<PolyParameter>();

            string commandText = GetInsertStatement(tableName, primaryKeys, attributes, parameters);
            if (commandText != string.Empty) ExecuteNonQuery(commandText, parameters);
            return commandText;
        }

        public override void Close()
        {
            // The base connection is closed first, then the local proxy connection, which is
            // dropped so a later use creates a fresh one.
            base.Close();

            if (_localPbConnection != null)
            {
                _localPbConnection.Close();
                _localPbConnection = null;
            }
        }

        public PbConnection LocalPbConnection
        {
            get
            {
                // Creation happens under the base class's connection-state lock, so concurrent
                // callers get the same PbConnection instance.
                lock (_connectionStateSyncObj)
                {
                    if (_localPbConnection == null)
                        _localPbConnection = new PbConnection("localhost");

                    return _localPbConnection;
                }
            }
        }

        /// <summary>
        /// The credential and environment properties default to empty strings. They are read when
        /// Connect builds its connection strings, so they must be set before Connect.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string Passsword
        {
            get { return _passsword; }
            set { _passsword = value; }
        }

        public string Environment
        {
            get { return _environment; }
            set { _environment = value; }
        }

        /// <summary>
        /// Produces "update &lt;table&gt; set a = v, ... where k = v and ...". For example, table
        /// t, key id 7 and attribute name "O'Neil" give "update t set name = 'O''Neil' where id =
        /// 7". The 65535 is only an initial capacity, not a limit.
        /// </summary>
        string GetUpdateStatement(string tableName, List<KeyValuePair<string, object>> primaryKeys, List<KeyValuePair<string, object>> attributes, List<PolyParameter> parameters)
        {
            int maxBufferSize = 65535;
            StringBuilder commandText = new StringBuilder(maxBufferSize);

            commandText.Append("update " + tableName + " set ");

            string valueText = string.Empty;
            System.Globalization.DateTimeFormatInfo dtfi = System.Globalization.DateTimeFormatInfo.InvariantInfo;
            for (int a = 0; a < attributes.Count; a++)
            {
                if (a > 0) commandText.Append(", ");
                commandText.Append(attributes[a].Key + " = ");

                // A null attribute value is written as SQL null.
                if (attributes[a].Value != null)
                {
                    string valueType = attributes[a].Value.GetType().ToString();
                    switch (valueType)
                    {
                        case "System.String":
                        case "System.DateTime":
                            valueText = attributes[a].Value.ToString();
                            bool operateString = true;
                            // A DateTime never produces empty text, so it is always reformatted
                            // with the invariant pattern "dd-MMM-yyyy HH:mm:ss.fff"; strings keep
                            // their text. Both are quoted with single quotes doubled.
                            if (valueText != string.Empty) operateString = (valueType != "System.DateTime");
                            if (!operateString) valueText = ((DateTime)attributes[a].Value).ToString("dd-MMM-yyyy HH:mm:ss.fff", dtfi);
                            commandText.Append("'" + valueText.Replace("'", "''") + "'");
                            continue;

                        case "System.Byte[]":
                            #region Image

                            byte[] imageBytes = attributes[a].Value as System.Byte[];

                            // The value is not inlined: a ":<binary><key>" placeholder is written,
                            // and a binary parameter with the key as its name carries the bytes.
                            commandText.Append(":<binary>" + attributes[a].Key);
                            PolyParameter imageParameter = new PolyParameter(attributes[a].Key, Brimetia.Polyhedra.PolyDbType.Binary);
                            imageParameter.Value = imageBytes;
                            parameters.Add(imageParameter);

                            #endregion
                            continue;

                        case "System.Single":
                        case "System.Double":
                            // The rounding helper's text is written unquoted; an empty result
                            // becomes null.
                            valueText = MathEx.RoundToInvariantFloatString(attributes[a].Value);
                            if (valueText == string.Empty)
                            {
                                commandText.Append("null");
                                break;
                            }
                            else
                            {
                                commandText.Append(valueText);
                                break;
                            }

                        default:
                            valueText = attributes[a].Value.ToString();
                            // Other types, such as ints and bools, are written unquoted with
                            // ToString. For example, 42 becomes 42 and true becomes True.
                            if (valueText == string.Empty) // Null is valid here.
                                commandText.Append("null");
                            else
                                commandText.Append(valueText);
                            break;
                    }
                }
                else
                {
                    commandText.Append("null");
                }

            }

            commandText.Append(" where ");
            for (int p = 0; p < primaryKeys.Count; p++)
            {
                if (p > 0) commandText.Append(" and ");
                commandText.Append(primaryKeys[p].Key + " = ");

                // Key values are not checked for null, so a null key value throws here. String and
                // DateTime keys are quoted; other types are written unquoted.
                string valueType = primaryKeys[p].Value.GetType().ToString();
                if (valueType == "System.String" || valueType == "System.DateTime")
                    commandText.Append("'");
                if (valueType == "System.DateTime")
                    valueText = ((DateTime)primaryKeys[p].Value).ToString("dd-MMM-yyyy HH:mm:ss.fff", dtfi);
                else
                    valueText = primaryKeys[p].Value.ToString().Replace("'", "''");
                commandText.Append(valueText);

                if (valueType == "System.String" || valueType == "System.DateTime")
                    commandText.Append("'");
            }

            return commandText.ToString();
        }

        /// <summary>
        /// Produces "insert into &lt;table&gt; (keys, attributes) values (...)" with the same value
        /// rules as GetUpdateStatement. Every attribute column and value is preceded by a comma, so
        /// at least one primary key must be given. For example, key id 7 and attribute name "x"
        /// give "insert into t (id, name) values (7, 'x')".
        /// </summary>
        string GetInsertStatement(string tableName, List<KeyValuePair<string, object>> primaryKeys, List<KeyValuePair<string, object>> attributes, List<PolyParameter> parameters)
        {
            int maxBufferSize = 65535;
            StringBuilder commandText = new StringBuilder(maxBufferSize);

            commandText.Append("insert into " + tableName + " (");
            for (int pk = 0; pk < primaryKeys.Count; pk++)
            {
                if (pk > 0) commandText.Append(", ");
                commandText.Append(primaryKeys[pk].Key);
            }

            for (int a = 0; a < attributes.Count; a++)
            {
                commandText.Append(", ");
                commandText.Append(attributes[a].Key);
            }

            commandText.Append(") values (");

            string valueText = string.Empty;
            System.Globalization.DateTimeFormatInfo dtfi = System.Globalization.DateTimeFormatInfo.InvariantInfo;
            for (int pk = 0; pk < primaryKeys.Count; pk++)
            {
                if (pk > 0) commandText.Append(", ");
                // As in the update builder, a null key value throws, and only String and DateTime
                // keys get quotes.
                string valueType = primaryKeys[pk].Value.GetType().ToString();
                if (valueType == "System.String" || valueType == "System.DateTime")
                    commandText.Append("'");
                if (valueType == "System.DateTime")
                    valueText = ((DateTime)primaryKeys[pk].Value).ToString("dd-MMM-yyyy HH:mm:ss.fff", dtfi);
                else
                    valueText = primaryKeys[pk].Value.ToString().Replace("'", "''");
                commandText.Append(valueText);

                if (valueType == "System.String" || valueType == "System.DateTime")
                    commandText.Append("'");
            }

            for (int a = 0; a < attributes.Count; a++)
            {
                commandText.Append(", ");

                if (attributes[a].Value != null)
                {
                    string valueType = attributes[a].Value.GetType().ToString();
                    switch (valueType)
                    {
                        case "System.String":
                        case "System.DateTime":
                            valueText = attributes[a].Value.ToString();
                            bool operateString = true;
                            // The same DateTime and string rule as in GetUpdateStatement applies:
                            // dates use the invariant pattern, and strings get doubled quotes.
                            if (valueText != string.Empty) operateString = (valueType != "System.DateTime");
                            if (!operateString) valueText = ((DateTime)attributes[a].Value).ToString("dd-MMM-yyyy HH:mm:ss.fff", dtfi);
                            commandText.Append("'" + valueText.Replace("'", "''") + "'");
                            continue;

                        case "System.Byte[]":
                            #region Image

                            byte[] imageBytes = attributes[a].Value as System.Byte[];
                            // The placeholder name and the parameter name are both the attribute
                            // key, so each byte-array column needs a distinct key.
                            commandText.Append(":<binary>" + attributes[a].Key);

                            PolyParameter imageParameter = new PolyParameter(attributes[a].Key, Brimetia.Polyhedra.PolyDbType.Binary);
                            imageParameter.Value = imageBytes;
                            parameters.Add(imageParameter);

                            #endregion

                            continue;

                        // Like the update builder, float (System.Single) is handled here together
                        // with double.
                        case "System.Single":
                        case "System.Double":
                            valueText = MathEx.RoundToInvariantFloatString(attributes[a].Value);
                            if (valueText == string.Empty)
                            {
                                commandText.Append("null");
                                break;
                            }
                            else
                            {
                                commandText.Append(valueText);
                                break;
                            }

                        default:
                            valueText = attributes[a].Value.ToString();
                            if (valueText == string.Empty) // Null is valid here.
                                commandText.Append("null");
                            else
                                commandText.Append(valueText);
                            break;
                    }
                }
                else
                {
                    commandText.Append("null");
                }

            }

            commandText.Append(")");

            return commandText.ToString();

        }

        // determine this machine whether or not connect with a specified data service IP address 
        static bool PingDevice(string ipAddress)
        {
            bool result = false;
            Ping ping = new Ping();
            // The 1000 ms timeout bounds how long Connect waits before giving up on an unreachable
            // device.
            int timeout = 1000; // 1 second
            PingReply replay = ping.Send(ipAddress, timeout);
            if (replay != null && replay.Status == IPStatus.Success) result = true;
            return result;
        }

    }
}
