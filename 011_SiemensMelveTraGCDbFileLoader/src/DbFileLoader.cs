/*
 * Starts a local rtrdb database server process for a given database file. It reads the file header
 * to get a format version, starts a probe server with an executable chosen from that format alone,
 * and asks the server for its schema version (and, from 5.1 on, its carrier mode). It then either
 * keeps that probe or kills it and starts the executable that matches the version it read. Each
 * server start writes a text config file into the user config directory and runs the executable
 * there, on either the fixed default port or a free port searched from above it. The class has no
 * fields, so state passes only through the ref LocalRtrdbProcessInfo and carrierMode arguments,
 * the config file and the running processes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DbFileLoader
{
    // File format version.
    // 
    // Maxum4:
    //  1: rtrdb01, rtrdb02, rtrdb03
    // MicroSam7:
    //  6: rtrdb04
    // Maxum53:
    //  107: rtrdb07
    // MaxumNext:
    //  106: rtrdb06, rtrdb05
    public enum PolyhedraDbFileVersion
    {
        OldMaxum = 1,
        OldMicroSam = 6,
        /// <summary>
        /// The numeric order matters: the loader tests polyhedraDbFileVersion &gt;= New, so New and
        /// Maxum53 count as new-style formats, while OldMaxum and OldMicroSam are the ones that
        /// need PB.
        /// </summary>
        New = 106,
        Maxum53 = 107
    }

    /// <summary>
    /// Every method is static, and each server process it starts is handed to the caller inside the
    /// returned LocalRtrdbProcessInfo.
    /// </summary>
    public static class DbFileLoader
    {
        /// <summary>
        /// Each convenience overload fills in the arguments it lacks with the same defaults and
        /// calls the six-argument overload. The defaults are config file localdb.cfg, a port
        /// searched from default plus one, no script library, no local PB proxy, and permission to
        /// kill other rtrdb processes.
        /// </summary>
        public static LocalRtrdbProcessInfo LoadDbFile(string dbFilePath)
        {
            string dbConfigFileName = "localdb.cfg";
            bool useDefaultDbPort = false;
            bool loadDbScript = false;
            bool localPbForNewDb = false;
            bool terminateAllDbIfNecessary = true;

            return LoadDbFile(dbFilePath, useDefaultDbPort, loadDbScript, localPbForNewDb, terminateAllDbIfNecessary, dbConfigFileName);
        }

        public static LocalRtrdbProcessInfo LoadDbFile(string dbFilePath, bool useDefaultDbPort)
        {
            string dbConfigFileName = "localdb.cfg";
            bool loadDbScript = false;
            bool localPbForNewDb = false;
            bool terminateAllDbIfNecessary = true;

            return LoadDbFile(dbFilePath, useDefaultDbPort, loadDbScript, localPbForNewDb, terminateAllDbIfNecessary, dbConfigFileName);
        }

        public static LocalRtrdbProcessInfo LoadDbFile(string dbFilePath, bool useDefaultDbPort, bool loadDbScript)
        {
            string dbConfigFileName = "localdb.cfg";
            bool localPbForNewDb = false;
            bool terminateAllDbIfNecessary = true;

            return LoadDbFile(dbFilePath, useDefaultDbPort, loadDbScript, localPbForNewDb, terminateAllDbIfNecessary, dbConfigFileName);
        }

        public static LocalRtrdbProcessInfo LoadDbFile(string dbFilePath, bool useDefaultDbPort, bool loadDbScript, bool localPbForNewDb)
        {
            string dbConfigFileName = "localdb.cfg";
            bool terminateAllDbIfNecessary = true;

            return LoadDbFile(dbFilePath, useDefaultDbPort, loadDbScript, localPbForNewDb, terminateAllDbIfNecessary, dbConfigFileName);
        }

        public static LocalRtrdbProcessInfo LoadDbFile(string dbFilePath, bool useDefaultDbPort, bool loadDbScript, bool localPbForNewDb, bool terminateAllDbIfNecessary)
        {
            string dbConfigFileName = "localdb.cfg";
            return LoadDbFile(dbFilePath, useDefaultDbPort, loadDbScript, localPbForNewDb, terminateAllDbIfNecessary, dbConfigFileName);
        }

        public static LocalRtrdbProcessInfo LoadDbFile(string dbFilePath, bool useDefaultDbPort, bool loadDbScript, bool localPbForNewDb, bool terminateAllDbIfNecessary, string dbConfigFileName)
        {
            if (File.Exists(dbFilePath) == false)
                throw new FileNotFoundException("The database file does not exist.", dbFilePath);

            // If the file is locked and terminateAllDbIfNecessary is set, reading the header may
            // kill every rtrdb process. A header without a known magic number yields New, and an
            // unknown version number falls to the default case below.
            PolyhedraDbFileVersion polyhedraDbFileVersion = GetPolyhedraDataFileVersion(dbFilePath, terminateAllDbIfNecessary);
            switch (polyhedraDbFileVersion)
            {
                case PolyhedraDbFileVersion.OldMaxum:
                case PolyhedraDbFileVersion.OldMicroSam:
                case PolyhedraDbFileVersion.New:
                case PolyhedraDbFileVersion.Maxum53:
                    break;
                default:
                    throw new ArgumentException("Invalid database file.", dbFilePath);
            }

            // This instance is passed by ref. GetDbVersion either copies its probe server into it
            // or leaves it untouched, and a carrierMode of 0 (not negative) lets it read the
            // carrier mode from a 5.1 or later server.
            LocalRtrdbProcessInfo dbProcessInfo = new LocalRtrdbProcessInfo();
            int carrierMode = 0;

            float dbVersion = GetDbVersion(dbFilePath, dbConfigFileName, useDefaultDbPort, loadDbScript, localPbForNewDb, terminateAllDbIfNecessary, polyhedraDbFileVersion, ref dbProcessInfo, ref carrierMode);
            // A process that is already set means the probe was kept and is the final server. The
            // version is -1 when the probe could not be connected and 0 when the value did not
            // parse; in both cases dbProcessInfo is returned as constructed.
            if ((dbVersion > 0) && (dbProcessInfo.LocalRtrdbProcess == null))
            {
                string rtrdbFilePath = GetRtrdbFilePath(polyhedraDbFileVersion, dbVersion);
                string dbScriptFilePath = string.Empty;

                if (loadDbScript == true)
                {
                    // Script names for OldMicroSam files start with dba and all others with db, so
                    // an OldMicroSam file at version 5.1 needs dba05100.bcl.
                    string dbScriptFileNamePrefix = (polyhedraDbFileVersion == PolyhedraDbFileVersion.OldMicroSam) ? "dba" : "db";
                    dbScriptFilePath = GetDbScriptFilePath(dbScriptFileNamePrefix, dbVersion);
                }

                // The ref-updated carrierMode is passed on, so a carrier mode read from a 5.1+
                // database is written into the new config file.
                dbProcessInfo = LoadDbFile(dbFilePath, rtrdbFilePath, dbScriptFilePath, dbConfigFileName, useDefaultDbPort, localPbForNewDb, terminateAllDbIfNecessary, polyhedraDbFileVersion, carrierMode);
            }

            return dbProcessInfo;
        }

        /// <summary>
        /// Reads the schema version without leaving a server running. A null dbProcessInfo makes
        /// the private GetDbVersion kill its probe, the false flag means no other rtrdb process is
        /// killed, and carrierMode -1 skips the carrier mode query. Maxum53 files are rejected with
        /// ArgumentException.
        /// </summary>
        public static float GetDbVersion(string dbFilePath)
        {
            if (File.Exists(dbFilePath) == false)
                throw new FileNotFoundException("The database file does not exist.", dbFilePath);

            bool terminateAllDbIfNecessary = false;

            PolyhedraDbFileVersion polyhedraDbFileVersion = GetPolyhedraDataFileVersion(dbFilePath, terminateAllDbIfNecessary);
            switch (polyhedraDbFileVersion)
            {
                case PolyhedraDbFileVersion.OldMaxum:
                case PolyhedraDbFileVersion.OldMicroSam:
                case PolyhedraDbFileVersion.New:
                    LocalRtrdbProcessInfo dbProcessInfo = null;
                    string dbConfigFileName = "localdb.cfg";
                    bool useDefaultDbPort = false;
                    bool loadDbScript = false;
                    bool localPbForNewDb = false;
                    int carrierMode = -1;
                    float DbVersion = GetDbVersion(dbFilePath, dbConfigFileName, useDefaultDbPort, loadDbScript, localPbForNewDb, terminateAllDbIfNecessary, polyhedraDbFileVersion, ref dbProcessInfo, ref carrierMode);
                    return DbVersion;
                default:
                    throw new ArgumentException("Invalid database file.", dbFilePath);
            }
        }

        /// <summary>
        /// Opens the file read-only with read sharing, and reads the first 32-bit word as a magic
        /// number and, when it matches, the next word as the format version.
        /// </summary>
        private static PolyhedraDbFileVersion GetPolyhedraDataFileVersion(string dbFilePath, bool terminateAllDbIfNecessary)
        {
            FileStream dbFileStream = null;
            int retryLimit = 1;
            int retryCount = retryLimit;

            // This is the result when the magic number matches neither value, so unrecognised
            // files are treated as New.
            PolyhedraDbFileVersion version = PolyhedraDbFileVersion.New;

            while (0 <= retryCount)
            {
                try
                {
                    dbFileStream = new FileStream(dbFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // Setting -1 ends the loop after a successful open.
                    retryCount = -1;
                }
                catch (IOException)
                {
                    // retryCount starts at retryLimit (1), which allows two attempts. The first
                    // failure sees 1, optionally kills all rtrdb processes, sleeps 200 ms and
                    // drops to 0. A failure on the second attempt sees 0 and rethrows.
                    if (retryCount <= 0)
                        throw;
                    
                    if (retryCount == retryLimit)
                    {
                        if (terminateAllDbIfNecessary == true)
                            TerminateAllDbProcesses();
                    }

                    System.Threading.Thread.Sleep(200);

                    retryCount--;
                }
            }

            using (BinaryReader dbFileReader = new BinaryReader(dbFileStream))
            {
                // 'JDAT'
                uint polyhedraDataMagicNumber = 0x5441444A;
                // 'POLY'
                uint polyhedraMagicNumber = 0x594C4F50;

                // A file shorter than four bytes makes BinaryReader throw EndOfStreamException
                // here.
                uint magicNumberValue = dbFileReader.ReadUInt32();

                if ((magicNumberValue == polyhedraMagicNumber) || (magicNumberValue == polyhedraDataMagicNumber))
                {
                    // The cast accepts any uint, so a value outside the four enum members reaches
                    // the callers, whose switch default throws ArgumentException.
                    version = (PolyhedraDbFileVersion)dbFileReader.ReadUInt32();
                }
            }

            dbFileStream.Close();

            return version;
        }

        /// <summary>
        /// Starts a probe with the executable GetRtrdbFileName picks for version -1 (rtrdb03,
        /// rtrdb04, rtrdb06 or rtrdb07 by format) and no script library. It connects without login
        /// and reads system_control.version. GetRtrdbFilePath throws before any process starts if
        /// that executable is missing.
        /// </summary>
        private static float GetDbVersion(string dbFilePath, string dbConfigFileName, bool useDefaultDbPort, bool loadDbScript, bool localPbForNewDb, bool terminateAllDbIfNecessary, PolyhedraDbFileVersion polyhedraDbFileVersion, ref LocalRtrdbProcessInfo dbProcessInfo, ref int carrierMode)
        {
            const float invalidDbVersion = -1;
            float dbVersion = invalidDbVersion;

            string rtrdbFilePath = GetRtrdbFilePath(polyhedraDbFileVersion, invalidDbVersion);
            string dbScriptFilePath = string.Empty;

            LocalRtrdbProcessInfo dbProcessInfoTemp = LoadDbFile(dbFilePath, rtrdbFilePath, dbScriptFilePath, dbConfigFileName, useDefaultDbPort, localPbForNewDb, terminateAllDbIfNecessary, polyhedraDbFileVersion, carrierMode);
            RtrdbConnection dbConnection = new RtrdbConnection();
            // This flag stays false unless the connect branch finishes, so the finally block kills
            // the probe after a failed connect or any exception thrown while querying.
            bool probeHandedOver = false;
            try
            {
            dbConnection.RequireLogin = false;

            if (dbConnection.Connect("localhost", dbProcessInfoTemp.DbPort, dbProcessInfoTemp.PbRequired) == true)
            {
                object scalarValue = dbConnection.ExecuteScalar("select version from system_control");
                if (scalarValue != null)
                {
                    // The invariant culture makes the decimal point read the same on any locale.
                    // If parsing fails, TryParse sets dbVersion to 0.
                    float.TryParse(scalarValue.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out dbVersion);
                }

                // From version 5.1 on, the carrier mode is read from system_info
                if (MathEx.FloatCompare(dbVersion, 5.1f) >= 0 && carrierMode >= 0)
                {
                    scalarValue = dbConnection.ExecuteScalar("select carriermode from system_info");

                    if (scalarValue != null)
                    {
                        // A value that does not parse sets carrierMode to 0.
                        int.TryParse(scalarValue.ToString(), System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo, out carrierMode);
                    }
                }
                dbConnection.Close();

                // 실제 DB Loading 과정에서 db의 version에 따른 RTRDB 선택을 잘못 할 수 있기 때문에 다시 적절한 rtrdb를 선택해서 Loading
                if ((loadDbScript == false) && (dbProcessInfo != null))
                {
                    // The probe is kept for OldMicroSam, New and Maxum53 whatever version was
                    // read. An OldMaxum probe runs rtrdb03, which GetRtrdbFileName also picks for
                    // 3.24 and above, so it is kept only then. For example, version 2.5 kills it,
                    // and the caller restarts with rtrdb02.
                    switch (polyhedraDbFileVersion)
                    {
                        case PolyhedraDbFileVersion.OldMicroSam:
                        case PolyhedraDbFileVersion.New:
                        case PolyhedraDbFileVersion.Maxum53:
                            dbProcessInfo.Copy(dbProcessInfoTemp);
                            break;
                        default:
                            if (polyhedraDbFileVersion == PolyhedraDbFileVersion.Maxum53 || MathEx.FloatCompare(dbVersion, 3.24f) >= 0)
                                dbProcessInfo.Copy(dbProcessInfoTemp);
                            else
                                TerminateDbProcess(dbProcessInfoTemp.LocalRtrdbProcess);
                            break;
                    }
                }
                else
                {
                    // When a script is requested the probe is killed, so the six-argument
                    // LoadDbFile starts a new server whose config carries the script library. With
                    // a null dbProcessInfo the probe is simply discarded.
                    TerminateDbProcess(dbProcessInfoTemp.LocalRtrdbProcess);
                }
                probeHandedOver = true;
            }
            }
            finally
            {
                if (probeHandedOver == false)
                    TerminateDbProcess(dbProcessInfoTemp.LocalRtrdbProcess);
                dbConnection.Dispose();
            }

            return dbVersion;
        }

        /// <summary>
        /// The executable must be in the application base directory; otherwise
        /// FileNotFoundException is thrown before anything is started.
        /// </summary>
        private static string GetRtrdbFilePath(PolyhedraDbFileVersion polyhedraDbFileVersion, float dbVersion)
        {
            string rtrdbFileName = GetRtrdbFileName(polyhedraDbFileVersion, dbVersion);
            string applicationDirectoryPath = AppDomain.CurrentDomain.BaseDirectory;
            string rtrdbFilePath = Path.Combine(applicationDirectoryPath, rtrdbFileName);

            if (File.Exists(rtrdbFilePath) == false)
                throw new FileNotFoundException("RTRDB file not found.", rtrdbFilePath);

            return rtrdbFilePath;
        }

        /// <summary>
        /// Examples: OldMaxum at 2.5 is neither below 0 nor below 1.02 but is below 3.24, so it
        /// gets rtrdb02.exe. New at 5.0 gets rtrdb05.exe, and at 5.1 or -1 it gets rtrdb06.exe. Any
        /// other enum value returns an empty string.
        /// </summary>
        private static string GetRtrdbFileName(PolyhedraDbFileVersion polyhedraDbFileVersion, float dbVersion)
        {
            string rtrdbFileName = string.Empty;

            switch (polyhedraDbFileVersion)
            {
                case PolyhedraDbFileVersion.OldMaxum:
                    if (MathEx.FloatCompare(dbVersion, 0.0f) < 0) // invalid version
                    {
                        rtrdbFileName = "rtrdb03.exe";
                    }
                    else if (MathEx.FloatCompare(dbVersion, 1.02f) < 0)
                    {
                        rtrdbFileName = "rtrdb01.exe";
                    }
                    else if (MathEx.FloatCompare(dbVersion, 3.24f) < 0)
                    {
                        rtrdbFileName = "rtrdb02.exe";
                    }
                    else
                    {
                        rtrdbFileName = "rtrdb03.exe";
                    }
                    break;
                case PolyhedraDbFileVersion.OldMicroSam:
                    rtrdbFileName = "rtrdb04.exe";
                    break;
                case PolyhedraDbFileVersion.New:
                    if ((MathEx.FloatCompare(dbVersion, 0.0f) < 0) || (MathEx.FloatCompare(dbVersion, 5.1f) >= 0))
                        rtrdbFileName = "rtrdb06.exe";
                    else
                        rtrdbFileName = "rtrdb05.exe";
                    break;
                case PolyhedraDbFileVersion.Maxum53:
                    rtrdbFileName = "rtrdb07.exe";
                    break;
            }

            return rtrdbFileName;
        }

        /// <summary>
        /// Chooses a port, optionally registers a PB proxy, writes the config file and starts the
        /// server. It returns the port, PB flag, file path and process. The PbConnection is closed
        /// and disposed at the end of a normal return whether or not it connected.
        /// </summary>
        private static LocalRtrdbProcessInfo LoadDbFile(string dbFilePath, string rtrdbFilePath, string dbScriptFilePath, string dbConfigFileName, bool useDefaultDbPort, bool localPbForNewDb, bool terminateAllDbIfNecessary, PolyhedraDbFileVersion polyhedraDbFileVersion, int carrierMode)
        {
            // New and Maxum53 start from DefaultNewDbPort, and the two old formats start from
            // DefaultOldDbPort.
            int dbPort = (polyhedraDbFileVersion >= PolyhedraDbFileVersion.New) ? TcpPort.DefaultNewDbPort : TcpPort.DefaultOldDbPort;
            PbConnection pbConnection = new PbConnection("localhost");
            bool successfullyAddedPbProxyInfo;
            bool pbConnected = false;

            if (useDefaultDbPort == true)
            {
                // The occupied default port is freed by killing the PB process and every rtrdb
                // process only when that is allowed; otherwise it is an error.
                if (TcpPort.IsUsed(dbPort) == true)
                {
                    if (terminateAllDbIfNecessary == true)
                    {
                        bool quiet = false;
                        // To avoid connecting native client 8001 port
                        PbConnection.TerminatePBProcess(quiet);
                        // To free the database server port
                        TerminateAllDbProcesses();
                    }
                    else
                    {
                        throw new ArgumentException("The requested default database port is already in use.", dbPort.ToString());
                    }
                }
            }
            else
            {
                // Otherwise the search starts at default plus one. New formats ask TcpPort for a
                // free port and old formats ask the local PB. If PB cannot be reached, the port
                // stays at default plus one.
                dbPort += 1;

                if (polyhedraDbFileVersion >= PolyhedraDbFileVersion.New)
                {
                    dbPort = TcpPort.GetAvailableTcpPort(dbPort);
                }
                else
                {
                    pbConnected = pbConnection.Connect("localhost", false);

                    if (pbConnected == true)
                    {
                        dbPort = pbConnection.GetAvailableDbPortInPB("localhost", dbPort);
                    }
                }
            }

            // For new formats pbConnected is still false here, so this is the first connect. Any
            // proxy entry with address 8001 is deleted, ignoring errors, and a new one maps 8001
            // to localhost and the chosen port.
            if (polyhedraDbFileVersion >= PolyhedraDbFileVersion.New && localPbForNewDb)
            {
                if (!pbConnected)
                {
                    pbConnected = pbConnection.Connect("localhost");
                }

                if (pbConnected)
                {
                    string sqlDeleteOldProxy = string.Format("delete from proxies where address = '{0}'", "8001");

                    try
                    {
                        pbConnection.ExecuteNonQuery(sqlDeleteOldProxy);
                    }
                    catch
                    {

                    }
                    successfullyAddedPbProxyInfo = true;
                    pbConnection.InsertProxy(8001, "localhost:" + dbPort, successfullyAddedPbProxyInfo);
                }
            }

            // The config file goes into the user config directory, and the process is started with
            // that directory as its working directory, so -c can name the file without a path.
            string dbConfigFileDir = RtrdbConnection.GetUserConfigPath();
            string dbConfigFilePath = Path.Combine(dbConfigFileDir, dbConfigFileName);
            CreateRtrdbConfigFile(dbFilePath, dbConfigFilePath, dbScriptFilePath, dbPort, carrierMode);

            LocalRtrdbProcessInfo dbProcessInfo = new LocalRtrdbProcessInfo();
            dbProcessInfo.DbPort = dbPort;
            // Old formats (below New) need PB; GetDbVersion passes this flag to
            // RtrdbConnection.Connect.
            dbProcessInfo.PbRequired = (polyhedraDbFileVersion < PolyhedraDbFileVersion.New);
            dbProcessInfo.DbFilePath = dbFilePath;
            dbProcessInfo.LocalRtrdbProcess = StartLocalDatabaseProcess(rtrdbFilePath, dbConfigFileName, dbConfigFileDir);

            pbConnection.Close();
            pbConnection.Dispose();

            return dbProcessInfo;
        }

        /// <summary>
        /// Looks in the application base directory, then its DBFiles subdirectory, then its System
        /// subdirectory. The exception names only the file, not a path.
        /// </summary>
        private static string GetDbScriptFilePath(string scriptFileNamePrefix, float dbVersion)
        {
            string dbScriptFileName = GetDbScriptFileName(scriptFileNamePrefix, dbVersion);
            string applicationDirectoryPath = AppDomain.CurrentDomain.BaseDirectory;
            string dbScriptFilePath = Path.Combine(applicationDirectoryPath, dbScriptFileName);

            if (File.Exists(dbScriptFilePath) == false)
            {
                dbScriptFilePath = Path.Combine(Path.Combine(applicationDirectoryPath, "DBFiles"), dbScriptFileName);

                if (File.Exists(dbScriptFilePath) == false)
                    dbScriptFilePath = Path.Combine(Path.Combine(applicationDirectoryPath, "System"), dbScriptFileName);

                if (File.Exists(dbScriptFilePath) == false)
                    throw new FileNotFoundException("Database script file not found.", dbScriptFileName);
            }

            return dbScriptFilePath;
        }

        private static string GetDbScriptFileName(string scriptFileNamePrefix, float dbVersion)
        {
            int dbVersionMajor;
            int dbVersionMinor;

            // Encodes the version as a two-digit major part and a three-digit thousandths part.
            // For example, 3.24 gives major 3 and minor round(0.24 * 1000) = 240, so prefix db
            // yields db03240.bcl. Rounding absorbs float error where the fraction is stored
            // slightly off 0.24.
            dbVersionMajor = (int)Math.Floor(dbVersion);
            dbVersionMinor = (int)Math.Round((dbVersion - dbVersionMajor) * 1000);

            string dbScriptFileName = string.Format("{0}{1:00}{2:000}.bcl", scriptFileNamePrefix, dbVersionMajor, dbVersionMinor);

            return dbScriptFileName;
        }

        /// <summary>
        /// Overwrites any existing config file (FileMode.Create) and writes ASCII key = value
        /// lines; data_service and db_server_port both use the chosen port.
        /// </summary>
        private static void CreateRtrdbConfigFile(string dbFilePath, string configFilePath, string scriptFilePath, int dbPort, int carrierMode)
        {
            using (FileStream fileStream = new FileStream(configFilePath, FileMode.Create))
            {
                using (StreamWriter fileWriter = new StreamWriter(fileStream, Encoding.ASCII))
                {
                    fileWriter.WriteLine("db:");
                    fileWriter.WriteLine("type = rtrdb");
                    fileWriter.WriteLine("data_service = localhost:" + dbPort);
                    fileWriter.WriteLine("db_server_port = " + dbPort);
                    fileWriter.WriteLine("enable_journalling = no");
                    fileWriter.WriteLine("default_user = SYSTEM");

                    int bufferSize = 256;
                    StringBuilder buffer = new StringBuilder(bufferSize);
                    // The database path is written in its short 8.3 form, through a 256-character
                    // buffer that is reused for the script path.
                    Win32.GetShortPathName(dbFilePath, buffer, bufferSize);
                    fileWriter.WriteLine("load_file = " + buffer.ToString());

                    // The probe passes an empty script path, so only the final server of a
                    // script-loading call gets a cl_library line.
                    if (scriptFilePath.Length > 0)
                    {
                        Win32.GetShortPathName(scriptFilePath, buffer, bufferSize);
                        fileWriter.WriteLine("cl_library = " + buffer.ToString());
                    }

                    fileWriter.WriteLine("key = 0");
                    fileWriter.WriteLine("suppress_backup = true");
                    fileWriter.WriteLine("suppress_building_dvi_tables = yes");
                    fileWriter.WriteLine("cl_exception_handler = theExceptionHandler");
                    // carrierMode is 0 for LoadDbFile's probe, -1 for GetDbVersion's probe, and
                    // the value read from the database for a restart.
                    fileWriter.WriteLine("carriermode = " + carrierMode);
                    fileWriter.WriteLine("sql_disable_v8_3_reserved_words=yes");
                }
            }
        }

        /// <summary>
        /// Starts the executable with a hidden window and the config file name after -c. The
        /// returned Process is the one TerminateDbProcess later kills.
        /// </summary>
        private static Process StartLocalDatabaseProcess(string rtrdbFilePath, string configFileName, string workingDir)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = rtrdbFilePath;
            startInfo.Arguments = "-c " + configFileName + " db > localdb.log";
            startInfo.WorkingDirectory = workingDir;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            return Process.Start(startInfo);
        }

        /// <summary>
        /// The unanchored pattern matches a substring, so this kills every running process whose
        /// lower-cased name contains rtrdb anywhere, not only servers started here.
        /// </summary>
        public static void TerminateAllDbProcesses()
        {
            Process[] dbProcesses = Process.GetProcesses();

            foreach (var process in dbProcesses)
            {
                if (Regex.IsMatch(process.ProcessName.ToLower(), "rtrdb.*"))
                    TerminateDbProcess(process);
            }
        }

        /// <summary>
        /// Null and already exited processes are skipped. Otherwise the process is killed and this
        /// waits until it exits or 10 seconds pass, whichever comes first.
        /// </summary>
        public static void TerminateDbProcess(Process dbProcess)
        {
            if (dbProcess != null && dbProcess.HasExited == false)
            {
                dbProcess.Kill();
                dbProcess.WaitForExit(10000);
            }
        }
    }
}
