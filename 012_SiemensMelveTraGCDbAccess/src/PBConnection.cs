namespace Siemens.MelveTra.GC.DbAccess
{
    using System;
    using System.Text;
    using Brimetia.PolyProvider;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using Microsoft.Win32;

    /// <summary>
    /// Class for simple access to the PolyHedra Broker database.
    /// It offers a Connect, Close and CreateStaticTable.
    /// The creation of SQL-commands is simplified by ther extended classes SqlInsertBuilder, SqlUpdateBuilder, SqlSelectBuilder and SqlDeleteBuilder.
    /// </summary>
    public class PbConnection : Connection
    {
        #region Fields

        /// <summary>
        /// The local PB database location type.
        /// </summary>
        public enum PbLocation
        {
            /// <summary>
            /// Reflects a local database.
            /// </summary>
            Local,
            /// <summary>
            /// Reflects a remote database.
            /// </summary>
            Remote
        }

        // Fields
        Process _localPbProcess = null;

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the PbConnection class for the passed PolyConnection.
        /// </summary>
        /// <param name="ipAddress">The local ip adress 'localhost' or the IP address, e.g. "127.0.0.1".</param>
        public PbConnection(string ipAddress)
        {
            // The address goes through the inherited property, so any logic in that setter
            // applies.
            IpAddress = ipAddress; // This will use the default DB-port; 
            _port = TcpPort.PbPort;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Connect PB.
        /// </summary>
        /// <returns>True, if OK. False, if something went wrong.</returns>
        public bool Connect(string ipAddress)
        {
            // The single-argument overload always allows a local broker to be started.
            bool startPb = true;
            return Connect(ipAddress, startPb);
        }
        /// <summary>
        /// Connect PB.
        /// </summary>
        /// <returns>True, if OK. False, if something went wrong.</returns>
        public bool Connect(string ipAddress, bool startPb)
        {
            // A different address means the old connection belongs to another host, so it is
            // closed before switching.
            if (_ipAddress != ipAddress)
            {
                Close();
                IpAddress = ipAddress;
            }

            if (_polyConnection == null)
            {
                _polyConnection = new PolyConnection();
            }
            // An already open connection is reused as it is, and the rest of the method is
            // skipped.
            bool connectionOK = _polyConnection.State == ConnectionState.Open;
            if (!connectionOK)
            {
                // Closing first resets a connection that is in a broken or half-open state before
                // it is reopened.
                _polyConnection.Close();

                // A broker process that this instance started and that has since exited is
                // released, so a new one can be started below.
                if (_ipAddress == "localhost" || _ipAddress.StartsWith("127."))
                {
                    if (_localPbProcess != null)
                    {
                        if (_localPbProcess.HasExited)
                        {
                            _localPbProcess.Dispose();
                            _localPbProcess = null;
                        }
                    }
                }

                // The timeout setting is in seconds, but the connection string takes milliseconds.
                // For example, 5 seconds becomes "Connect Timeout=5000".
                _polyConnection.ConnectionString = "data service=" + _ipAddress + ":" + TcpPort.PbPort.ToString() + ";Connect Timeout=" + (DbAccessSettings.OpenConnectionTimeOutS * 1000).ToString();
                try
                {
                    _polyConnection.Open();
                    connectionOK = true;
                }
                catch (Exception)
                {
                    // Only a loopback address may trigger starting a local broker; a remote
                    // failure just returns false.
                    if (_ipAddress == "localhost" || _ipAddress.StartsWith("127."))
                    {
                        // Start a local PB db, if the connect wasn't successful.
                        if (startPb)
                        {
                            // A new broker is started only when none is tracked; a tracked broker
                            // that is still running is just retried.
                            if (_localPbProcess == null)
                            {
                                ProcessStartInfo pbProcessStartInfo = new ProcessStartInfo();
                                pbProcessStartInfo.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pb.exe");
                                int size = 256;
                                StringBuilder stringBuilderShortName = new StringBuilder(size);
                                // The short 8.3 path avoids spaces in the -c argument, which is
                                // not quoted.
                                Win32.GetShortPathName(AppDomain.CurrentDomain.BaseDirectory, stringBuilderShortName, size);

                                pbProcessStartInfo.Arguments = "-c " + stringBuilderShortName.ToString() + "\\polypb.cfg pb";
                                pbProcessStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                pbProcessStartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                                _localPbProcess = Process.Start(pbProcessStartInfo);
                            }

                            if (_localPbProcess != null)
                            {
                                // The broker may need a moment before it listens, so the connect
                                // is retried until the open timeout has passed or the broker has exited.
                                Stopwatch startWatch = Stopwatch.StartNew();
                                while (!connectionOK)
                                {
                                    try
                                    {
                                        _polyConnection.Open();
                                        connectionOK = true;
                                    }
                                    catch (Exception)
                                    {
                                        if (_localPbProcess.HasExited || startWatch.Elapsed.TotalSeconds >= DbAccessSettings.OpenConnectionTimeOutS)
                                            break;
                                        System.Threading.Thread.Sleep(250);
                                    }
                                }
                            }
                        }

                    }
                }
            }
            return connectionOK;
        }
        /// <summary>
        /// Gets the pbport. 
        /// </summary>
        /// <param name="ipAddress">Db server ip address.</param>
        /// <param name="dbPort">The database port, -1 is any.</param>
        /// <returns>-1 if not registered in pb.</returns>
        public int GetPbPort(string ipAddress, int dbPort)
        {
            if (ipAddress.StartsWith("127."))
                ipAddress = "localhost";
            DataTable proxyTable = CreateStaticTable("select * from proxies");
            int resultPort = -1;
            foreach (DataRow row in proxyTable.Rows)
            {
                // Column 2 holds the target as "host:port", and column 0 holds the broker's proxy
                // address.
                string target = row[2].ToString();
                int idx = target.IndexOf(':');
                if (idx >= 0)
                {
                    string address = target.Substring(0, idx); ;
                    if (address.StartsWith("127."))
                        address = "localhost";
                    if (address == ipAddress)
                    {
                        bool found = true;
                        if (dbPort >= 0)
                        {
                            int tmp = -1;
                            try
                            {
                                // A port that cannot be parsed stays -1, so it never matches a
                                // requested port that is zero or higher.
                                tmp = int.Parse(target.Substring(idx + 1));
                            }
                            catch
                            {
                            }
                            if (dbPort != tmp)
                                found = false;
                        }
                        if (found)
                        {
                            // The first matching row wins; later duplicates are ignored.
                            resultPort = Convert.ToInt32(row[0]);
                            break;
                        }
                    }
                }
            }
            return resultPort;
        }
        /// <summary>
        /// Gets the first db port that isn't registered in PB.
        /// </summary>
        /// <param name="ipAddress">Db server ip address.</param>
        /// <param name="startDbPort">The database port we'd like to have.</param>
        /// <returns>The db port that isn't registered in PB.</returns>
        public int GetAvailableDbPortInPB(string ipAddress, int startDbPort)
        {
            if (ipAddress.StartsWith("127."))
                ipAddress = "localhost";
            DataTable proxyTable = CreateStaticTable("select * from proxies");
            int resultPort = -1;
            foreach (DataRow row in proxyTable.Rows)
            {
                // Column 3 is read as a number; a non-numeric value throws here, because this
                // parse is outside the try block.
                int tcpAddress = int.Parse(row[3].ToString());
                string target = row[2].ToString();
                int idx = target.IndexOf(':');
                if (idx >= 0)
                {
                    string address = target.Substring(0, idx); ;
                    if (address.StartsWith("127."))
                        address = "localhost";
                    if (address == ipAddress)
                    {
                        try
                        {
                            int tmp = int.Parse(target.Substring(idx + 1));
                            // For rows with a positive column 3, the result moves past the highest
                            // port already used. For example, targets :5000 and :5003 give 5004.
                            if (tcpAddress > 0)
                            {
                                if (tmp>= resultPort)
                                    resultPort = tmp + 1;
                            }
                            else if (address == ipAddress && tmp == startDbPort) // check if there's already one for another instance.
                            {
                                // A row with a non-positive column 3 and exactly the wanted port
                                // is reused as it is, and the search stops.
                                resultPort = tmp;
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // When no row for this host is found, the requested port is returned unchanged.
            if (resultPort < 0)
                resultPort = startDbPort;
            return resultPort;
        }

        /// <summary>
        /// Add Db-server localhost ip address to Pb.
        /// </summary>
        /// <param name="ipAddress">Db server ip address.</param>
        /// <param name="dbPort">The database port.</param>
        /// <returns>Pb TCP/IP number.</returns>
        public int AddIpAdressToPb(string ipAddress, int dbPort)
        {
            if (ipAddress.StartsWith("127."))
                ipAddress = "localhost";
            DataTable proxyTable = CreateStaticTable("select * from proxies");
            int lastTable = 0;
            int nback = 0;
            foreach (DataRow row in proxyTable.Rows)
            {
                // Finds the highest proxy address in use, so the new entry goes above it.
                lastTable = Convert.ToInt32(row[0]);
                if (lastTable > nback)
                    nback = lastTable;
            }
            lastTable = nback + 1;
            // The tcp address is at least 10'000
            int newAddress = 10000;
            // Example: a highest address of 9000 gives 9001, which is then raised to 10000 before
            // looking for a free TCP port.
            if (lastTable < newAddress)
                lastTable = newAddress;
            // Go for the next free tcp address
            lastTable = TcpPort.GetAvailableTcpPort(lastTable);
            // A negative port means the caller has no preference, so the default database port is
            // used.
            if (dbPort < 0)
                dbPort = TcpPort.DefaultOldDbPort;
            // The target text is escaped by doubling single quotes, since it is inlined into the
            // statement.
            string sql = "insert into proxies (address, target, v4) values ('" + lastTable.ToString() + "', '" + EscapeSqlString(ipAddress) + ":" + dbPort.ToString() + "', false)";
            ExecuteNonQuery(sql);
            return lastTable;
        }

        /// <summary>
        /// Add Db-proxy to Pb.
        /// </summary>
        /// <returns>Current Pb proxy table.</returns>
        public DataTable InsertProxy(int address, string target, bool v4)
        {
            DataTable proxyTable = null;
            string vstr = v4 ? "true" : "false";

            // The v4 flag is written as a bare boolean literal and not quoted.
            string sqlStatement = "insert into proxies (address, target, v4) values ('" + address.ToString() + "', '" + EscapeSqlString(target) + "', " + vstr + ")";
            PolyCommand command = new PolyCommand(sqlStatement, _polyConnection);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                // The command is disposed even when the insert throws; the exception still
                // propagates to the caller.
                if (command != null)
                    command.Dispose();
            }

            // Update proxyTable and return it.
            proxyTable = CreateStaticTable("select * from proxies");
            // The reloaded table is named "proxies" so callers can tell it apart.
            proxyTable.TableName = "proxies";
            return proxyTable;
        }
        /// <summary>
        /// Delete Db-proxy from Pb.
        /// </summary>
        /// <returns>Current Pb proxy table.</returns>
        public DataTable DeleteProxy(int address)
        {
            DataTable proxyTable = null;
            // The address is numeric, so inlining it as a quoted literal cannot break the
            // statement.
            string sqlStatement = "delete from proxies where address = '" + address.ToString() + "'";
            using (PolyCommand command = new PolyCommand(sqlStatement, _polyConnection))
            {
                command.ExecuteNonQuery();
            }

            // Update proxyTable and return it.
            proxyTable = CreateStaticTable("select * from proxies");
            proxyTable.TableName = "proxies";
            return proxyTable;
        }

        /// <summary>
        /// Terminate the PBProcess. If terminateUnusedPBProcessOnly then the PBProcess will only be terminated if there are no active connections.
        /// </summary>
        /// <param name="terminateUnusedPBProcessOnly">If terminateUnusedPBProcessOnly then the PBProcess will only be terminated if there are no active connections.</param>
        public static void TerminatePBProcess(bool terminateUnusedPBProcessOnly)
        {
            try
            {
                bool usageFound = false;
                // This acts on the first process named "pb" on the machine, which may not be the
                // one this class started.
                Process pbProcess = GetPbProcess();
                if (pbProcess != null)
                {
                    if (terminateUnusedPBProcessOnly)
                    {
                        // Test if there's only one connection remaining on PB.
                        string target = "localhost:9998";
                        PolyConnection polyConnection = new PolyConnection("data service=" + target + ";Connect Timeout=" + (DbAccessSettings.OpenConnectionTimeOutS * 1000).ToString());
                        try
                        {
                            polyConnection.Open();
                            PolyCommand command = new PolyCommand("select * from proxies", polyConnection);
                            try
                            {
                                DataTable proxyTable = new DataTable();
                                try
                                {
                                    proxyTable.Load(command.ExecuteReader());
                                    foreach (DataRow row in proxyTable.Rows)
                                    {
                                        if (row["address"] != null && row["target"] != null && row["current_sessions"] != null)
                                        {
                                            int tcpAddress = Convert.ToInt32(row["address"]);
                                            int current_sessions = Convert.ToInt32(row["current_sessions"]);
                                            // This query's own session counts once on 9998. Any
                                            // other session there, or any session on another
                                            // proxy, means the broker is still in use.
                                            if (current_sessions > 1 || (current_sessions == 1 && tcpAddress != TcpPort.PbPort))
                                            {
                                                usageFound = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    if (proxyTable != null)
                                        proxyTable.Dispose();
                                }
                            }
                            finally
                            {
                                if (command != null)
                                    command.Dispose();
                            }
                        }
                        finally
                        {
                            if (polyConnection != null)
                                polyConnection.Dispose();
                        }
                    }
                    // If the usage check fails before reaching here, the outer catch means nothing
                    // is killed.
                    if (!usageFound)
                    {
                        if (!pbProcess.HasExited)
                        {
                            pbProcess.Kill();
                            // Waits up to 10 seconds for the process to exit; a timeout is not
                            // reported.
                            pbProcess.WaitForExit(10000);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion
        #region Private Methods

        private static Process GetPbProcess()
        {
            Process pbProcess = null;
            Process[] processList = Process.GetProcessesByName("pb");
            if (processList.Length > 0)
                pbProcess = processList[0];
            return pbProcess;
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its SQL string literal; null is passed
        /// through unchanged.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        #endregion
    }
}
