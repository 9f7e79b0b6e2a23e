/*
 * Manages a connection to the pb proxy service on TcpPort.PbPort and the proxies table that
 * service holds. Connect opens the shared _polyConnection. When the address is local (localhost or
 * 127.*), it can also launch pb.exe from the application directory and retry the open once.
 * GetPbPort, GetAvailableDbPortInPB and AddIpAdressToPb read that table to map a device address
 * and database port to a proxy port, and AddIpAdressToPb registers a new mapping. InsertProxy and
 * DeleteProxy change the table and return a fresh copy of it. The static TerminatePBProcess opens
 * its own connection to decide whether a running pb process may be killed.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Net.NetworkInformation;
using System.Diagnostics;
using Brimetia.PolyProvider;
using Siemens.MelveTra.GC.DbAccess;

namespace SyvaDex
{
    public class PbConnection : Connection
    {
        /// <summary>
        /// Defaults to "localhost", so a later Connect takes the local path that may launch pb.exe.
        /// </summary>
        public PbConnection() : this("localhost")
        {

        }

        /// <summary>
        /// The pb process launched by this instance. While it is set, Connect starts no further
        /// process. Once the process has exited, it is disposed and cleared so that a later failed
        /// open can launch a new one.
        /// </summary>
        private Process _localPbProcess = null;

        public PbConnection(string ipAddress)
            : base(ipAddress, TcpPort.PbPort)
        {
        }

        // Connect to specified host in the member IpAddress
        // return true if connect OK
        public bool Connect()
        {
            bool result = true;

            // The local result is still true here, so it is passed as startPb and a local pb may
            // be launched if the open fails.
            result = this.Connect(IpAddress, result);


            return result;
        }


        // Connect to the specified host
        // return true if connect OK
        public bool Connect(string ipAddress)
        {
            bool result = true;

            // Passes true as startPb, the same as the parameterless overload.
            result = this.Connect(ipAddress, result);

            return result;
        }

        public bool Connect(string ipAddress, bool startPb)
        {


            // A different address closes the current connection before the stored address is
            // replaced, so a connection to the old host is never reused for the new one.
            if (_ipAddress != ipAddress)
            {
                Close();
                IpAddress = ipAddress;
            }


            // Created lazily on the first Connect and reused afterwards. If it is already open,
            // the method returns true without reconnecting.
            if (_polyConnection == null) _polyConnection = new PolyConnection();
            bool result = (_polyConnection.State == ConnectionState.Open);
            if (!result)
            {
                // Closed before its connection string is replaced, so a broken or half-open
                // connection is reset.
                _polyConnection.Close();
                // A tracked local process that has exited is released here, which lets the catch
                // block below start a new one.
                if ((_ipAddress == "localhost" || _ipAddress.StartsWith("127.")) && _localPbProcess != null && _localPbProcess.HasExited)
                {
                    _localPbProcess.Dispose();
                    _localPbProcess = null;
                }

                // The timeout setting is in seconds and is sent in milliseconds; for example, a
                // setting of 5 gives "Connect Timeout=5000" after "data
                // service=<address>:<PbPort>".
                _polyConnection.ConnectionString = "data service=" + _ipAddress + ":" + TcpPort.PbPort.ToString() + ";Connect Timeout=" + (DbAccessSettings.OpenConnectionTimeOutS * 1000).ToString();


                try
                {
                    _polyConnection.Open();
                    result = true;
                }
                catch (Exception Ex)
                {
                    // Ignore - likely that Polyhedra not started
                    if ((_ipAddress == "localhost" || _ipAddress.StartsWith("127.")) && startPb)
                    {
                        // Only one process is launched per instance; if one is already tracked and
                        // still running, the code goes straight to the retry.
                        if (_localPbProcess == null)
                        {
                            // If not found, try to start PB on local machine

                            ProcessStartInfo pbInfo = new ProcessStartInfo();
                            // pb.exe is expected in the application base directory, which is also
                            // used as the working directory below.
                            pbInfo.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pb.exe");
                            // Convert config path from long path to short path to avoid the issue caused by the space character in the long path
                            int Length = 256;
                            StringBuilder ConfigPath = new StringBuilder(Length);
                            // Writes the short form of the base directory into a 256-character
                            // buffer, so the config path passed on the command line contains no
                            // spaces.
                            Win32.GetShortPathName(AppDomain.CurrentDomain.BaseDirectory, ConfigPath, Length);

                            // The resulting arguments have the form "-c <short dir>\polypb.cfg
                            // pb".
                            pbInfo.Arguments = "-c " + ConfigPath.ToString() + "\\polypb.cfg pb";

                            pbInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            pbInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                            // Process.Start can return null when no new process is started, which
                            // the check below handles.
                            _localPbProcess = Process.Start(pbInfo);
                        }

                        // The retry happens immediately, with no wait for pb to start listening.
                        // If it fails, result stays false and a later Connect retries the open
                        // with the same tracked process.
                        if (_localPbProcess != null)
                        {
                            try
                            {
                                _polyConnection.Open();
                                result = true;
                            }
                            catch (Exception Ex2)
                            {
                                // Ignore
                            }
                        }
                    }
                }
            }

            return result;
        }

        // Get the port of proxy in PB from specified data server ipAddress and dbPort 
        // return -1 if not found
        public int GetPbPort(string ipAddress, int dbPort)
        {
            if (ipAddress.StartsWith("127.")) ipAddress = "localhost";
            int result = -1;

            // The whole proxies table is read and scanned in memory; the third column is expected
            // to hold the target as "host:port" and the first column the proxy port.
            DataTable dt = CreateStaticTable("select * from proxies");
            foreach (DataRow dr in dt.Rows)
            {
                string target = dr[2].ToString();

                // The split is at the first colon, so only targets with a colon are considered.
                int separate = target.IndexOf(':');
                if (separate >= 0)
                {
                    string proxyIp = target.Substring(0, separate);
                    if (proxyIp.StartsWith("127.")) proxyIp = "localhost";

                    if (proxyIp == ipAddress)
                    {
                        bool checkDbPort = true;
                        // A negative dbPort matches any port on the host; otherwise the port after
                        // the colon must equal dbPort.
                        if (dbPort >= 0)
                        {
                            int checkPort = -1;
                            try
                            {
                                // An unparsable port leaves checkPort at -1, which never equals a
                                // non-negative dbPort, so that row is skipped.
                                checkPort = int.Parse(target.Substring(separate + 1));
                            }
                            catch
                            {
                            }
                            if (dbPort != checkPort) checkDbPort = false;
                        }
                        if (checkDbPort)
                        {
                            result = Convert.ToInt32(dr[0]);
                            break;
                        }
                    }
                }
            }

            return result;
        }

        // Get a available DB port in PB from specified device ipAddress. Assign the specified port(startdbPort) to the dbPort if possible 
        public int GetAvailableDbPortInPB(string ipAddress, int startDbPort)
        {
            if (ipAddress.StartsWith("127.")) ipAddress = "localhost";
            int result = -1;

            DataTable dt = CreateStaticTable("select * from proxies");
            foreach (DataRow dr in dt.Rows)
            {
                // The fourth column is parsed outside the try block, so a non-numeric value there
                // throws out of the method.
                int localPort = int.Parse(dr[3].ToString());

                string target = dr[2].ToString();
                int separate = target.IndexOf(':');
                if (separate >= 0)
                {
                    string proxyIp = target.Substring(0, separate);
                    if (proxyIp.StartsWith("127.")) proxyIp = "localhost";

                    if (proxyIp == ipAddress)
                    {
                        try
                        {
                            int dbPort = int.Parse(target.Substring(separate + 1));
                            // Rows with a positive local port push the result past their database
                            // port. For example, such rows at ports 8001 and 8003 for the host
                            // give 8004.
                            if (localPort > 0)
                            {
                                if (dbPort >= result) result = dbPort + 1;
                            }
                            else
                            {
                                // A row without a local port whose database port equals
                                // startDbPort ends the scan at once and returns startDbPort, even
                                // if earlier rows raised the result.
                                if (proxyIp == ipAddress && dbPort == startDbPort)
                                {
                                    result = dbPort;
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // If no row targets the host, the requested startDbPort is returned unchanged.
            if (result < 0) result = startDbPort;

            return result;
        }


        // Add ipAdress to PB
        // return new assigned port
        public int AddIpAdressToPb(string ipAddress, int dbPort)
        {
            if (ipAddress.StartsWith("127.")) ipAddress = "localhost";

            int newPort = 0;
            int maxPort = 0;

            DataTable dt = CreateStaticTable("select * from proxies");
            foreach (DataRow dr in dt.Rows)
            {
                // Collects the highest proxy port in the first column across all rows.
                newPort = Convert.ToInt32(dr[0]);
                if (newPort > maxPort) maxPort = newPort;
            }

            newPort = maxPort + 1;
            int minPort = 10000;
            // The new port is one above the highest existing port but never below 10000. For
            // example, an empty table gives 1, which is raised to 10000, and a maximum of 10004
            // gives 10005.
            if (newPort < minPort) newPort = minPort;

            // find an available port number as new port
            newPort = TcpPort.GetAvailableTcpPort(newPort);

            // insert new ip entry at proxy table in PB
            if (dbPort < 0) dbPort = TcpPort.DefaultOldDbPort;
            // Single quotes in the address are doubled for the SQL literal. The row is added with
            // v4 false, and its target has the form "address:dbPort".
            string cmdText = "insert into proxies (address, target, v4) values ('" + newPort.ToString() + "', '" + ipAddress.Replace("'", "''") + ":" + dbPort.ToString() + "', false)";
            ExecuteNonQuery(cmdText);

            return newPort;
        }

        public DataTable InsertProxy(int address, string target, bool v4)
        {
            DataTable resultProxyTable = null;

            string v4Value = v4 ? "true" : "false";
            // A null target concatenates to nothing and is stored as an empty string. The command
            // runs on _polyConnection directly, so Connect must have opened it first.
            string commandText = "insert into proxies (address, target, v4) values ('" + address.ToString() + "', '" + (target == null ? null : target.Replace("'", "''")) + "', " + v4Value + ")";
            using (PolyCommand cmd = new PolyCommand(commandText, _polyConnection))
            {
                cmd.ExecuteNonQuery();
            }

            // The table is re-read after the change and named "proxies", so callers receive the
            // full current contents rather than just the new row.
            resultProxyTable = CreateStaticTable("select * from proxies");
            resultProxyTable.TableName = "proxies";
            return resultProxyTable;
        }

        public DataTable DeleteProxy(int address)
        {
            DataTable resultProxyTable = null;

            // The same rules as InsertProxy apply: _polyConnection must already be open, and the
            // refreshed table is returned.
            string commandText = "delete from proxies where address = '" + address.ToString() + "'";
            using (PolyCommand cmd = new PolyCommand(commandText, _polyConnection))
            {
                cmd.ExecuteNonQuery();
            }

            resultProxyTable = CreateStaticTable("select * from proxies");
            resultProxyTable.TableName = "proxies";
            return resultProxyTable;
        }

        /// <summary>
        /// With terminateUnusedPBProcessOnly false, any running pb process is killed. With true, it
        /// is killed only if its proxies table shows no outside sessions. Any exception, including
        /// a failed open, is swallowed and leaves the process running.
        /// </summary>
        public static void TerminatePBProcess(bool terminateUnusedPBProcessOnly)
        {
            try
            {
                bool blockTermination = false;
                Process pbProcess = GetPbProcess();
                if (pbProcess != null)
                {
                    if (terminateUnusedPBProcessOnly)
                    {
                        // This check connects to a fixed local endpoint rather than to an
                        // instance's address.
                        string fastestRealPbPath = "localhost:9998";


                        PolyConnection polyConnection = new PolyConnection("data service=" + fastestRealPbPath + ";Connect Timeout=" + (DbAccessSettings.OpenConnectionTimeOutS * 1000).ToString());
                        try
                        {
                            polyConnection.Open();
                            PolyCommand cmd = new PolyCommand("select * from proxies", polyConnection);
                            try
                            {
                                DataTable dt = new DataTable();
                                try
                                {
                                    dt.Load(cmd.ExecuteReader());

                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        if (dr["address"] != null && dr["target"] != null && dr["current_sessions"] != null)
                                        {
                                            int ipPort = System.Convert.ToInt32(dr["address"]);
                                            int sessions = System.Convert.ToInt32(dr["current_sessions"]);
                                            // A row blocks termination when it has more than one
                                            // session, or exactly one session on a proxy other
                                            // than PbPort; one session on the PbPort proxy does
                                            // not block. For example, two sessions on 10000 block,
                                            // while one session on PbPort alone does not.
                                            if (sessions > 1 || (sessions == 1 && ipPort != TcpPort.PbPort))
                                            {
                                                blockTermination = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    if (dt != null) dt.Dispose();
                                }
                            }
                            finally
                            {
                                if (cmd != null) cmd.Dispose();
                            }
                        }
                        finally
                        {
                            if (polyConnection != null)
                                polyConnection.Dispose();
                        }
                    }

                    // The process may have exited on its own in the meantime, so Kill is attempted
                    // only while it is still running.
                    if (!blockTermination && !pbProcess.HasExited)
                    {
                        pbProcess.Kill();
                        // Waits at most 10000 ms; the method returns even if the process has not
                        // exited by then.
                        pbProcess.WaitForExit(10000); // waiting() the process to exit for 10 seconds
                    }
                }
            }
            catch
            {
            }
        }


        static Process GetPbProcess()
        {
            Process result = null;

            Process[] pbProcess = Process.GetProcessesByName("pb");
            // Only the first process named "pb" is returned; the order among several such
            // processes is not controlled here.
            if (pbProcess.Length > 0) result = pbProcess[0];

            return result;
        }

    }
}
