/*
 * Drives the database side of an analyzer upgrade. It logs a user in, reads version data, and
 * waits for the database, the SNE units and the flash status after a restart. It also converts
 * backup files with an external converter, checks and opens local backup files, saves the database
 * to flash or to a file, and steps SNE units through a file load. Most public methods open their
 * own short-lived RtrdbConnection to ipaddress with reconnect dialogs off and retry a fixed number
 * of times. The SNE-load methods instead share _connection, so CreateDbConnection must run before
 * CheckSneTable, CreateSetSne, SetFileWrite, SetSneWrite, SneUpdate or SetResetSne. CheckSneTable
 * builds SNEUpdateList; CreateSetSne, SetSneWrite, SneUpdate and SetResetSne walk it, and
 * SetResetSne empties it on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.DbFileLoader;
using Siemens.MelveTra.GC.PresentationLogic.Dialogs;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using SqlSelectBuilder = Siemens.MelveTra.GC.DbAccess.SqlSelectBuilder;
using MathEx = Siemens.MelveTra.GC.DbAccess.MathEx;

namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// Performs tasks related to database access for the upgrade process.
    /// </summary>
    internal class DatabaseManager : IDisposable
    {
        #region Private Member Variables

        /// <summary>
        /// Target address for every connection this class opens, including _connection and the
        /// reachability checks. Only the one-argument constructor sets it, so with the
        /// parameterless constructor it stays null.
        /// </summary>
        private string ipaddress;
        /// <summary>
        /// Full sne_ctrl ids of the GC and AdvPlus units that CheckSneTable found with status Ok.
        /// It is null until CheckSneTable runs, so the SNE-load methods that loop over it need that
        /// call first.
        /// </summary>
        private List<int> SNEUpdateList;
        /// <summary>
        /// Number of listed units that the current SneUpdate poll has seen finished (load_option 0
        /// with status Ok). CheckSneTable, SneUpdate and SetResetSne reset it to zero.
        /// </summary>
        private int _sneupdatedone;
        /// <summary>
        /// Codes compared with the sne_type column of sne_ctrl. WaitforSNE checks GC, AdvPlus,
        /// EMSNE, I2C and SAM units, while CheckSneTable and HasHwSneAddress keep only GC and
        /// AdvPlus units.
        /// </summary>
        private const int SNEType_SYSCON = 0x00;
        private const int SNEType_GC = 0x01;
        private const int SNEType_AdvPlus = 0x02;
        private const int SNEType_EMSNE = 0x03;
        private const int SNEType_I2C = 0x04;
        private const int SNEType_SAM = 0x40;

        /// <summary>
        /// Values compared with the status column of sne_ctrl. A unit counts as running only when
        /// its status equals SNEStatus_Ok (0).
        /// </summary>
        private const int SNEStatus_Ok = 0x00;
        private const int SNEStatus_NotInit = 0x01;
        private const int SNEStatus_Error = -2;
        private const int SNEStatus_LostCommunication = -3;
        /// <summary>
        /// Flash status that WaitForFlashStatus treats as still in progress: 0 for database
        /// versions below 4.1 and 3 from 4.1 on. Any other value ends its wait.
        /// </summary>
        private const int flash_status_in_progress_40 = 0x00;
        private const int flash_status_in_progress_41 = 0x03;

        /// <summary>
        /// Long-lived connection shared by the SNE-load methods. CreateDbConnection opens it, and
        /// CloseDbConnection or Dispose closes it and sets it back to null.
        /// </summary>
        private RtrdbConnection _connection;

        /// <summary>
        /// Version data that ReadVersionsFromDb fills and the properties below expose. _osVersion
        /// ends up holding the OS version with the OS date appended in parentheses.
        /// </summary>
        private string _dbVersion;
        private string _dbRevision;
        private string _dmVersion;
        private string _osVersion;
        private string _osDate;
        private string _biosVersion;
        private string _sneOSVersion;
        private string _sneAppVersion;

        #endregion Private Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DatabaseManager class.
        /// </summary>
        public DatabaseManager()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DatabaseManager class.
        /// </summary>
        /// <param name="IPAddress"></param>
        public DatabaseManager(string IPAddress)
        {
            // The address is kept for all later connections. The completed-unit counter starts at
            // zero before any SNE cycle.
            ipaddress = IPAddress;
            _sneupdatedone = 0;
        }

        #endregion Constructor

        #region Property declarations
        /// <summary>
        /// Plain accessors over the fields that ReadVersionsFromDb fills. Setting a property
        /// changes only the cached field, never the database.
        /// </summary>
        public string DbVersion
        {
            get
            {
                return _dbVersion;
            }
            set
            {
                _dbVersion = value;
            }
        }

        public string DbRevision
        {
            get
            {
                return _dbRevision;
            }
            set
            {
                _dbRevision = value;
            }
        }

        public string DmVersion
        {
            get
            {
                return _dmVersion;
            }
            set
            {
                _dmVersion = value;
            }
        }

        public string OsVersion
        {
            get
            {
                return _osVersion;
            }
            set
            {
                _osVersion = value;
            }
        }

        public string OsDate
        {
            get
            {
                return _osDate;
            }
            set
            {
                _osDate = value;
            }
        }

        /// <summary>
        /// Filled only when the database version parses above 4.1. For 4.x versions up to 4.1 it is
        /// set to an empty string, and for other versions it keeps its previous value.
        /// </summary>
        public string BiosVersion
        {
            get
            {
                return _biosVersion;
            }
            set
            {
                _biosVersion = value;
            }
        }

        /// <summary>
        /// Taken from sne_ctrl. When several rows exist, ReadVersionsFromDb stops at the first row
        /// whose OS and app versions both start with "00"; otherwise the last row's values remain.
        /// </summary>
        public string SNEOSVersion
        {
            get
            {
                return _sneOSVersion;
            }
            set
            {
                _sneOSVersion = value;
            }
        }

        public string SNEAppVersion
        {
            get
            {
                return _sneAppVersion;
            }
            set
            {
                _sneAppVersion = value;
            }
        }
        #endregion Property declarations

        #region login dialogs

        /// <summary>
        /// Login to the current database
        /// </summary>
        /// <returns></returns>
        public Boolean LoginToDatabase()
        {
            // Result is true only when the dialog is acknowledged, the connection opens, and the
            // users table returns exactly one row for that name and password with a level of 4 or
            // higher.
            Boolean retVal = false;

            LoginDialogHandler loginDialogHandler = new LoginDialogHandler();
            // The dialog is shown for the stored address. Cancelling it skips the connection
            // entirely and returns false without an error message.
            var resultData = loginDialogHandler.DisplayLoginDialog(ipaddress);
            if (resultData.DialogAcknowledged)
            {
                var userName = resultData.Username;
                var password = resultData.Password;
                String msg = "";

                // A connection used only for this check and closed below. It is separate from
                // _connection.
                var connection = new RtrdbConnection();
                connection.IpAddress = ipaddress;
                connection.Port = RtrdbConnection.DB_PORT_NULL;
                connection.ReconnectionDlgOnReconnect = false;
                connection.ConnectionDlgOnReconnect = false;

                // When Connect returns false, no message is shown and the method returns false.
                if (connection.Connect())
                {
                    // Filters users by name and password passed as value arguments, and reads back
                    // only the level column.
                    SqlSelectBuilder selectStmt = new SqlSelectBuilder("users");
                    selectStmt.AddValueArgument("name", userName);
                    selectStmt.AddValueArgument("password", password);
                    selectStmt.AddSelectField("level");

                    String sqlSelectString = selectStmt.ToString();

                    DataTable table = connection.CreateStaticTable(selectStmt);

                    // Zero matching rows and more than one matching row are both treated as an
                    // invalid login.
                    if (table.Rows.Count == 1)
                    {
                        // at least the user ecists. Now check he level 
                        DataRow row = table.Rows[0];
                        // A missing level fails the check in the same way as a low level. For
                        // example, level 3 is rejected, while 4 or 5 is accepted.
                        int? level = SqlDataConversion.GetInt32FromDbField("level", row);
                        if (level != null && level >= 4)
                        {
                            retVal = true;
                        }
                        else
                        {
                            retVal = false;
                            msg = "Only SUPER and CONFIGURE level users can restore to flash.";
                        }
                    }
                    else
                    {
                        retVal = false;
                        msg = "Invalid login or password. Try again.";
                    }
                    // The connection is closed before any error dialog is shown, so the modal
                    // message does not keep it open.
                    connection.Close();

                    if (!retVal)
                    {
                        MessageDialog.Show(MessageDialog.MessageDialogType.Error, msg);
                    }
                }
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        #endregion login dialogs

        #region method ReadVersionsFromDb()
        /// <summary>
        /// Read DB Versions, OS, BIOS version number
        /// </summary>
        /// <returns></returns>
        public Boolean ReadVersionsFromDb(eDeviceType eDevType, ref string Dbversion, ref string analyzername)
        {
            // Tries up to 30 times to read the analyzer name and the database, DM, OS, BIOS and
            // SNE versions into the fields and the two ref parameters.
            var traceService = OBJECT.CS3Trace(this);

            bool bSuccess = false;
            UpgradeLog.Log("DatabaseManager.ReadVersionsFromDb (begin)");

            // The loop ends once an attempt leaves bSuccess true. An exception in any later query
            // resets the flag, so that attempt is repeated. After 30 failed attempts the method
            // returns false.
            for (int i = 0; i < 30 && !bSuccess; i++)
            {
                try
                {
                    using (RtrdbConnection connection = new RtrdbConnection())
                    {
                        connection.IpAddress = ipaddress;
                        connection.Port = RtrdbConnection.DB_PORT_NULL;
                        connection.ReconnectionDlgOnReconnect = false;
                        connection.ConnectionDlgOnReconnect = false;

                        bSuccess = connection.Connect();
                        // When the connection is not up, the attempt is abandoned after calling
                        // Util.ThreadSleep(2000), and the loop tries again.
                        if (!connection.IsConnected)
                        {
                            Util.ThreadSleep(2000, "DatabaseManager.ReadVersionsFromDb.RetryConnect");
                            continue;
                        }

                        // read version from DB
                        SqlSelectBuilder selectStmt = new SqlSelectBuilder("system_control");
                        // system_control supplies the version, revision and analyzer name.
                        // dm_version is requested only for the two compact device types, and only
                        // then is _dmVersion updated.
                        selectStmt.AddSelectField("version");
                        selectStmt.AddSelectField("revision");
                        selectStmt.AddSelectField("name");

                        if (eDevType == eDeviceType.eMaxumCompact || eDevType == eDeviceType.eMaxumCompactCIM)
                        {
                            selectStmt.AddSelectField("dm_version");
                        }
                        using (DataTable table = connection.CreateStaticTable(selectStmt))
                        {
                            // With several rows the last row's values win. With no rows the fields
                            // keep earlier values and analyzername is left as the caller passed
                            // it.
                            foreach (DataRow row in table.Rows)
                            {
                                _dbVersion = SqlDataConversion.GetStringFromDbField("version", row, "");
                                _dbRevision = SqlDataConversion.GetStringFromDbField("revision", row, "");
                                if (eDevType == eDeviceType.eMaxumCompact || eDevType == eDeviceType.eMaxumCompactCIM)
                                {
                                    _dmVersion = SqlDataConversion.GetStringFromDbField("dm_version", row, "");
                                }
                                analyzername = SqlDataConversion.GetStringFromDbField("name", row, "");
                            }
                        }

                        // The ref parameter receives the cached version even when system_control
                        // returned no row.
                        Dbversion = _dbVersion;

                        // read OsVersion, OsDate and BiosVersion from DB 4.x
                        SqlSelectBuilder systemInfoStmt = new SqlSelectBuilder("system_info");
                        decimal val;
                        // The version is parsed with the invariant culture, so "4.1" gives 4.1
                        // whatever the PC's decimal separator is. Unparsable or null text gives 0.
                        if (!decimal.TryParse(_dbVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                        {
                            val = 0;
                        }

                        // system_info is read only for 4.x databases. For example, "4.2" parses to
                        // 4.2 and passes the range test, and text that fails to parse can still
                        // pass because it contains "4.".
                        if ((val >= 4 && val < 5) || Dbversion.Contains("4."))
                        {
                            systemInfoStmt.AddSelectField("os_version");
                            systemInfoStmt.AddSelectField("os_date");
                            // bios_version is requested only above 4.1, so version 4.1 itself gets
                            // no BIOS field and the else branch below clears _biosVersion.
                            if (val > 4.1m)
                            {
                                systemInfoStmt.AddSelectField("bios_version");
                            }

                            using (DataTable table = connection.CreateStaticTable(systemInfoStmt))
                            {
                                foreach (DataRow row in table.Rows)
                                {
                                    _osVersion = SqlDataConversion.GetStringFromDbField("os_version", row, "");
                                    _osDate = SqlDataConversion.GetStringFromDbField("os_date", row, "");
                                    // For example, os_version "V" and os_date "D" give "V (D)".
                                    // OsDate keeps the date on its own.
                                    _osVersion = _osVersion + " (" + _osDate + ")";

                                    if (val > 4.1m)
                                    {
                                        _biosVersion = SqlDataConversion.GetStringFromDbField("bios_version", row, "");
                                        // Trailing and leading blanks from the database field are
                                        // removed before the BIOS version is shown.
                                        _biosVersion = _biosVersion.Trim();
                                    }
                                    else
                                    {
                                        _biosVersion = string.Empty;
                                    }
                                }
                            }
                        }

                        // read Sne OS version and  Sne App version
                        if (eDevType != eDeviceType.eSam && eDevType != eDeviceType.eSam3)
                        {
                            // SAM and SAM3 devices skip this read, which leaves the SNE version
                            // fields at their previous values.
                            SqlSelectBuilder snuStmt = new SqlSelectBuilder("sne_ctrl");
                            snuStmt.AddSelectField("os_version");
                            snuStmt.AddSelectField("sne_version");

                            using (DataTable table = connection.CreateStaticTable(snuStmt))
                            {
                                foreach (DataRow row in table.Rows)
                                {
                                    _sneOSVersion = SqlDataConversion.GetStringFromDbField("os_version", row, "");
                                    _sneAppVersion = SqlDataConversion.GetStringFromDbField("sne_version", row, "");
                                    // Rows are scanned in order, and the scan stops at the first
                                    // row where both versions start with "00".
                                    if (_sneOSVersion.StartsWith("00") && _sneAppVersion.StartsWith("00"))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // The exception is traced and bSuccess is cleared, so the loop retries after
                    // calling Util.ThreadSleep(2000).
                    traceService.Error(msg => ex.Message);
                    bSuccess = false;
                    Util.ThreadSleep(2000, "DatabaseManager.ReadVersionsFromDb.Retry");
                }
            }
            traceService.Info(msg => "ReadDbVersion returns: " + bSuccess, msg => "Database version: " + _dbVersion + "." + _dbRevision);
            UpgradeLog.Log("DatabaseManager.ReadVersionsFromDb (end)", bSuccess);
            return bSuccess;
        }//ReadVersionsFromDb()
        #endregion


        #region method ConvertDb()
        /// <summary>
        /// Convert database to higher version
        /// </summary>
        /// <returns></returns>

        public bool ConvertDb(string inputdatabase, string toVersion, ref string outputdatabase)
        {
            // Runs the external dbconverter.exe to turn inputdatabase into the version toVersion.
            // On success it reports the path of the converted file through outputdatabase.
            var traceService = OBJECT.CS3Trace(this);
            UpgradeLog.Log("DatabaseManager::ConvertDb", "Input: " + inputdatabase, "toVersion: " + toVersion);

            bool bSuccess = false;
            FileInfo fileinfo = new FileInfo(inputdatabase);
            // A missing or zero-length input returns false at once, without the output log and
            // without the long pause at the end.
            if (!fileinfo.Exists || fileinfo.Length == 0)
            {
                return false;
            }

            try
            {
                FolderManager folderManager = new FolderManager();
                // The working folder is the install path followed directly by "TempUpgrade", so
                // GetInstallPath must end with a separator. The folder is created when absent.
                string temppath = folderManager.GetInstallPath() + "TempUpgrade";
                DirectoryInfo dirinfo = new DirectoryInfo(temppath);
                if (!dirinfo.Exists)
                {
                    dirinfo.Create();
                }

                // The converter always writes to target.dat in that folder, so each conversion
                // reuses the same output path.
                string outfile = folderManager.GetInstallPath() + "TempUpgrade" + "\\target.dat";
                String previousSeparator = ".";
                String osSpecificCultureSeparator = ",";

                Process convertProcess = new Process();
                convertProcess.StartInfo.FileName = folderManager.GetInstallPath() + "Dbconverter/dbconverter.exe";
                // Writes toVersion with the current culture's separator if it lacks it. With ","
                // the value "4.1" becomes "4,1"; with "." the value "4,1" becomes "4.1".
                String ds = GetDecimalSeparator();
                if (!toVersion.Contains(ds))
                {
                    if (toVersion.Contains(previousSeparator))
                    {
                        toVersion = toVersion.Replace(previousSeparator, ds);
                    }
                    else
                    {
                        toVersion = toVersion.Replace(osSpecificCultureSeparator, ds);
                    }
                }

                // Argument order is: quoted input path, unquoted version, quoted output path.
                convertProcess.StartInfo.Arguments = "\"" + inputdatabase + "\" " + toVersion + " \"" + outfile + "\"";
                // An exception here, for example when the converter executable is missing, is
                // caught below and gives false.
                convertProcess.Start();
                // Waits at most three minutes. A timeout kills the converter and gives false; a
                // converter that exits with an error code gives false as well.
                bSuccess = convertProcess.WaitForExit(180000);
                if (!bSuccess)
                {
                    convertProcess.Kill();
                }
                // Because of short-circuit evaluation, ExitCode is read only when WaitForExit
                // returned true. A killed process never reaches that read.
                bSuccess = bSuccess && convertProcess.ExitCode == 0;
                convertProcess.Close();

                if (bSuccess)
                {
                    // outputdatabase changes only on success. Otherwise it keeps the caller's
                    // value, which is what gets logged below.
                    outputdatabase = outfile;
                }
            }
            catch (Exception ex)
            {
                traceService.LogException(ex);
                bSuccess = false;
            }
            // Copies into locals because C# lambdas cannot capture ref parameters.
            string inp = inputdatabase;
            string outp = outputdatabase;
            traceService.Info(msg => "ConvertDb converts input: " + inp, msg => " ---> output:" + outp);
            UpgradeLog.Log("DatabaseManager::ConvertDb", "Output: " + outp);
            // Every path past the input-file check calls Util.ThreadSleep(20000) before returning,
            // whether the conversion succeeded or not.
            Util.ThreadSleep(20000, "DatabaseManager.ConvertDb");
            UpgradeLog.Log("DatabaseManager::ConvertDb", "Success: " + bSuccess);
            return bSuccess;
        }
        #endregion

        #region method WaitForDatabase()
        /// <summary>
        /// Wait for database 
        /// </summary>
        /// <returns></returns>
        public Boolean WaitForDatabase()
        {
            // Waits for the device to come back in two stages: first until the address is
            // reachable, then until an RtrdbConnection opens.
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = false;

            UpgradeLog.Log("DatabaseManager::WaitForDatabase");
            // Calls Util.ThreadSleep(10000) before the first reachability probe.
            Util.ThreadSleep(10000, "DatabaseManager.WaitForDatabase.Initial");

            ConnectionManager conamgr = new ConnectionManager(ipaddress);
            // Probes reachability until it succeeds or Util.Timeout reports true, calling
            // Util.ThreadSleep(1000) between failed probes.
            while (!Util.Timeout && !bSuccess)
            {
                bSuccess = conamgr.IsReachable(ipaddress);
                if (!bSuccess)
                {
                    Util.ThreadSleep(1000, "DatabaseManager.WaitForDatabase.WaitIsReachable");
                }
            }

            if (!bSuccess || Util.Timeout)
            {
                UpgradeLog.Log("DatabaseManager::WaitForDatabase --- Timeout");
                return false;
            }

            // Up to 96 connection attempts. Each connection is disposed right after Connect,
            // because only whether it opened matters.
            for (int i = 0; i < 96; i++)
            {
                try
                {
                    using (RtrdbConnection connection = new RtrdbConnection())
                    {
                        connection.IpAddress = ipaddress;
                        connection.Port = RtrdbConnection.DB_PORT_NULL;
                        connection.ReconnectionDlgOnReconnect = false;
                        connection.ConnectionDlgOnReconnect = false;
                        // A Connect that returns false without throwing is retried at once with no
                        // pause. Only an exception leads to Util.ThreadSleep(5000).
                        bSuccess = connection.Connect();
                    }

                    if (bSuccess)
                    {
                        traceService.Info(msg => "WaitForDatabase returns: " + bSuccess);
                        UpgradeLog.Log("DatabaseManager::WaitForDatabase", "Success: " + bSuccess);
                        return bSuccess;
                    }
                }
                catch (Exception e)
                {
                    bSuccess = false;
                    Util.ThreadSleep(5000, "DatabaseManager.WaitForDatabase.WaitAfterFail");
                }
            }

            // Reached only when all 96 attempts failed, so it logs and returns false.
            traceService.Info(msg => "WaitForDatabase returns: " + bSuccess);
            UpgradeLog.Log("DatabaseManager::WaitForDatabase", "Success: " + bSuccess);

            return bSuccess;
        }
        

        /// <summary>
        /// Wait for database
        /// </summary>
        public Boolean WaitForDatabase2()
        {

            // Follows the same two stages as WaitForDatabase, but the second stage uses
            // CheckDbConnection instead of opening an RtrdbConnection.
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = false;

            UpgradeLog.Log("DatabaseManager::WaitForDatabase2");
            Util.ThreadSleep(10000, "DatabaseManager.WaitForDatabase.Initial");

            ConnectionManager conamgr = new ConnectionManager(ipaddress);
            while (!Util.Timeout && !bSuccess)
            {
                bSuccess = conamgr.IsReachable(ipaddress);
                if (!bSuccess)
                {
                    Util.ThreadSleep(1000, "DatabaseManager.WaitForDatabase.WaitIsReachable");
                }
            }

            if (!bSuccess || Util.Timeout)
            {
                UpgradeLog.Log("DatabaseManager::WaitForDatabase --- Timeout");
                return false;
            }

            for (int i = 0; i < 96; i++)
            {
                try
                {
                    // CheckDbConnection catches its own exceptions, so a failed check normally
                    // ends in the Thread.Sleep(5000) branch. Over 96 attempts that adds up to
                    // about 8 minutes of pauses, plus the time each check takes.
                    bSuccess = this.CheckDbConnection();
                    if (bSuccess)
                    {
                        traceService.Info(msg => "WaitForDatabase2 returns: " + bSuccess);
                        UpgradeLog.Log("DatabaseManager::WaitForDatabase2", "Success: " + bSuccess);
                        return bSuccess;
                    }
                    else
                    {
                        Thread.Sleep(5000);
                    }

                }
                catch (Exception e)
                {
                    bSuccess = false;
                    Util.ThreadSleep(5000, "DatabaseManager.WaitForDatabase.WaitAfterFail");
                }
            }

            traceService.Info(msg => "WaitForDatabase2 returns: " + bSuccess);
            UpgradeLog.Log("DatabaseManager::WaitForDatabase2", "Success: " + bSuccess);
            return bSuccess;
        }
        #endregion

        #region method WaitforSNE()
        /// <summary>
        /// Wait for OS = 0 SNE = 0
        /// </summary>
        public bool WaitforSNE(eDeviceType eDevType)
        {
            // Checks once whether every relevant SNE unit in sne_ctrl reports status Ok, with no
            // retry.
            var traceService = OBJECT.CS3Trace(this);
            UpgradeLog.Log("DatabaseManager.WaitforSNE (begin)");

            // Starts as true, so an empty sne_ctrl table, or one with only ignored unit types,
            // gives true.
            bool bSuccess = true;
            try
            {
                using (RtrdbConnection connection = new RtrdbConnection())
                {
                    connection.IpAddress = ipaddress;
                    connection.Port = RtrdbConnection.DB_PORT_NULL;
                    connection.ReconnectionDlgOnReconnect = false;
                    connection.ConnectionDlgOnReconnect = false;
                    // A single connection attempt. If it is not connected afterwards, the method
                    // returns false without writing the end log.
                    connection.Connect();
                    if (!connection.IsConnected)
                    {
                        return false;
                    }

                    // check SNE_CTRL read sne_type and status of each unit
                    SqlSelectBuilder snectrlStmt = new SqlSelectBuilder("sne_ctrl");
                    snectrlStmt.AddSelectField("id");
                    snectrlStmt.AddSelectField("sne_type");
                    snectrlStmt.AddSelectField("status");

                    using (DataTable table = connection.CreateStaticTable(snectrlStmt))
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            // Status is read before the type is checked. GetSneType returns null
                            // for an empty sne_type field, and such rows are skipped below.
                            int? dbstatus = SqlDataConversion.GetInt32FromDbField("status", row);

                            // check for empty sne_type
                            int? dbsne_type = GetSneType(row);

                            // The id is read but its value is not used.
                            SqlDataConversion.GetInt32FromDbField("id", row);

                            if (dbsne_type != null)
                            {
                                // Only GC, AdvPlus, EMSNE, SAM and I2C units are checked. Any
                                // other type code is ignored.
                                if (dbsne_type == SNEType_GC || dbsne_type == SNEType_AdvPlus || dbsne_type == SNEType_EMSNE || dbsne_type == SNEType_SAM || dbsne_type == SNEType_I2C)
                                {
                                    // On SAM3 devices, I2C units are skipped, so their status
                                    // cannot make the result false.
                                    if (dbsne_type == SNEType_I2C && eDevType == eDeviceType.eSam3)
                                    {
                                       continue;
                                    }

                                    // A null status on a checked row makes .Value throw. The catch
                                    // below then returns false.
                                    if (dbstatus.Value != SNEStatus_Ok)
                                    {
                                        bSuccess = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception returns false without writing the end log.
                traceService.Error(msg => ex.Message);
                return false;
            }

            UpgradeLog.Log("DatabaseManager.WaitforSNE (end)", bSuccess);
            return bSuccess;
        }
        #endregion

        #region method ReadDbLoadfile()
        /// <summary>
        /// Read DbLoadFile
        /// </summary>
        /// <returns></returns>
        public Boolean ReadDbLoadfile(ref string dbloadfile, eDeviceType eDevType)
        {
            // Reads db_load_file from system_control into dbloadfile. For the SIB and CIM device
            // types listed below, the path is made to start with a backslash.
            var traceService = OBJECT.CS3Trace(this);
            // Up to 60 attempts, but only exceptions lead to another attempt. A refused Connect
            // returns false at once, and a completed read returns true.
            for (int retry = 0; retry < 60; retry++)
            {
                try
                {
                    using (RtrdbConnection connection = new RtrdbConnection())
                    {
                        connection.IpAddress = ipaddress;
                        connection.Port = RtrdbConnection.DB_PORT_NULL;
                        connection.ReconnectionDlgOnReconnect = false;
                        connection.ConnectionDlgOnReconnect = false;

                        bool b = connection.Connect();
                        if (!b)
                        {
                            return b;
                        }

                        // Stays empty when system_control has no rows. For the listed device
                        // types, indexing the empty string then throws, and the catch turns that
                        // into another attempt.
                        string dbloadFile = "";

                        SqlSelectBuilder selectStmt = new SqlSelectBuilder("system_control");
                        selectStmt.AddSelectField("db_load_file");

                        using (DataTable table = connection.CreateStaticTable(selectStmt))
                        {
                            foreach (DataRow row in table.Rows)
                            {
                                dbloadFile = SqlDataConversion.GetStringFromDbField("db_load_file", row, "");
                            }
                        }

                        // The caller's variable receives the raw value before the prefix step
                        // below.
                        dbloadfile = dbloadFile;

                        // special handling for CAC SIB  and Maxum CIM SIB
                        switch (eDevType)
                        {
                            // For these device types the path must begin with a backslash. For
                            // example, "a.dat" becomes "\a.dat", and "\a.dat" is left unchanged.
                            case eDeviceType.eMaxumCACSIB:
                            case eDeviceType.eMaxumCACSIBCIM:
                            case eDeviceType.eMaxumCIMFull:
                            case eDeviceType.eMaxumEmSNECIM:
                            case eDeviceType.eMaxumSIB3:
                            case eDeviceType.eMaxumEmSNESIB3:
                            case eDeviceType.eMaxumSIB3CIM:
                            case eDeviceType.eMaxumEmSNESIB3CIM:

                                if (dbloadfile[0] != '\\')
                                {
                                    dbloadfile = "\\" + dbloadfile;
                                }
                                break;

                            default:
                                break;
                        }
                    }

                    // Returned after the first attempt that connects without an exception, even
                    // when the value read is empty.
                    return true;
                }
                catch (System.Exception ex)
                {
                    traceService.Error(msg => ex.Message);
                    // After tracing the exception, calls Util.ThreadSleep(5000) before the next
                    // attempt.
                    Util.ThreadSleep(5000, "DatabaseManager.ReadDbLoadfile.WaitAfterException");
                }
            }

            return false;

        } // ReadDbLoadfile
        #endregion

        #region method WaitForFlashStatus()
        /// <summary>
        /// Wait for flash_status = 0 after upgrade / 3 for dl 4.1
        /// </summary>
        public bool WaitForFlashStatus()
        {
            // Polls system_info.flash_status until it differs from the in-progress value for this
            // database version, or until the poll ends.
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = false;
            UpgradeLog.Log("DatabaseManager.WaitForFlashStatus (begin)");

            // The outer loop repeats only on exceptions. A refused Connect returns false at once,
            // and a finished poll returns its own result.
            for (int i = 0; i < 30; i++)
            {
                try
                {
                    using (RtrdbConnection connection = new RtrdbConnection())
                    {
                        connection.IpAddress = ipaddress;
                        connection.Port = RtrdbConnection.DB_PORT_NULL;
                        connection.ReconnectionDlgOnReconnect = false;
                        connection.ConnectionDlgOnReconnect = false;
                        bSuccess = connection.Connect();
                        if (!bSuccess)
                        {
                            return bSuccess;
                        }

                        // Rounds the version to a float and compares it with 4.1f. For example,
                        // "4.0" expects 0 and "4.1" or "4.2" expects 3.
                        int expectedFlashStatus = (MathEx.FloatCompare(MathEx.RoundToFloat(connection.DbVersion), 4.1f) >= 0) ? flash_status_in_progress_41 : flash_status_in_progress_40;
                        SqlSelectBuilder fsStmt = new SqlSelectBuilder("system_info");

                        fsStmt.AddSelectField("flash_status");

                        // Wait a maximum of 5 minutes
                        bool bIsNewFlashStatus = false;
                        // x runs from 0 to 300 inclusive, so there are up to 301 reads, with a
                        // call to Util.ThreadSleep(1000) after each read that still shows the
                        // expected value.
                        for (int x = 0; x <= 300; x++)
                        {
                            using (DataTable table = connection.CreateStaticTable(fsStmt))
                            {
                                foreach (DataRow row in table.Rows)
                                {
                                    int? dbFlashValue = SqlDataConversion.GetInt32FromDbField("flash_status", row);
                                    // Any row whose value differs from the expected one ends the
                                    // wait, including a null flash_status, because null compares
                                    // unequal to an int.
                                    if (dbFlashValue != expectedFlashStatus)
                                    {
                                        bIsNewFlashStatus = true;
                                    }
                                }
                            }

                            if (!bIsNewFlashStatus)
                            {
                                Util.ThreadSleep(1000, "DatabaseManager.WaitForFlashStatus.Wait");
                            }
                            else
                            {
                                break;
                            }
                        }

                        bSuccess = bIsNewFlashStatus;
                    }
                    // This return follows a finished poll, so the logging after the loop runs only
                    // when all 30 attempts threw.
                    traceService.Info(msg => "WaitForFlashStatus returns: " + bSuccess);
                    return bSuccess;
                }
                catch (Exception e)
                {
                    traceService.Error(msg => e.Message);
                    Util.ThreadSleep(5000, "DatabaseManager.WaitForFlashStatus.WaitAfterException");
                }
            }

            if (bSuccess)
            {
                traceService.Info(msg => "WaitForFlashStatus returns: " + bSuccess);
            }
            else
            {
                traceService.Error(msg => "WaitForFlashStatus fails - Timeout occurs");
            }
            UpgradeLog.Log("DatabaseManager.WaitForFlashStatus (end)", bSuccess);

            return bSuccess;
        }
        #endregion


        #region GetDecimalSeparator()
        public string GetDecimalSeparator()
        {
            // Uses the currency decimal separator of the calling thread's culture; for example,
            // German culture gives ",". ConvertDb uses it to format the target version.
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            string decimalSeperator = culture.NumberFormat.CurrencyDecimalSeparator;
            return decimalSeperator;
        }
        #endregion


        #region ConnectToLocalDatabase
        /// <summary>
        /// Connects to the given host and port, passing pbRequired through, and stores the database
        /// version reported by the connection in amdfileversion. OpenDBFile calls it for the
        /// locally started database.
        /// </summary>
        private bool ConnectToLocalDatabase(string ipAddressString, int dbPort, bool? pbRequired, ref string amdfileversion)
        {
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = false;
            UpgradeLog.Log("DatabaseManager.ConnectToLocalDatabase (begin)");

            for (int i = 0; i < 30; i++)
            {
                try
                {
                    using (RtrdbConnection connection = new RtrdbConnection())
                    {
                        connection.IpAddress = ipAddressString;
                        connection.Port = dbPort;
                        connection.PbRequired = pbRequired;
                        connection.ReconnectionDlgOnReconnect = false;
                        connection.ConnectionDlgOnReconnect = false;

                        string dbversion = "";
                        if (connection.Connect())
                        {
                            dbversion = connection.DbVersion;
                            var dbrevison = connection.DbRevision;
                            // Only DbVersion is reported. The revision read above is not passed
                            // back.
                            amdfileversion = dbversion;
                            bSuccess = true;
                        }
                        else
                        {
                            // A refused connection leaves amdfileversion unchanged.
                            bSuccess = false;
                        }
                    }
                    // A refused Connect returns false at once and leaves amdfileversion
                    // unchanged. Only exceptions are retried, up to 30 times.
                    return bSuccess;
                }
                catch (System.Exception ex)
                {
                    traceService.Error(msg => ex.Message);
                    // After tracing, calls Util.ThreadSleep(5000). Only exceptions lead to another
                    // of the 30 attempts.
                    Util.ThreadSleep(5000, "DatabaseManager.ConnectToLocalDatabase.WaitAfterException");
                }
            }

            // Reached only when all 30 attempts threw, so the result is false.
            UpgradeLog.Log("DatabaseManager.ConnectToLocalDatabase (end)", bSuccess);
            return bSuccess;
        }
        #endregion

        #region SaveDbFile

        /// <summary>
        /// Asks the user for a file to save a backup to and returns its path through amdfile,
        /// without writing anything. It returns false only when the dialog is not confirmed.
        /// </summary>
        public bool SaveDbFile(ref string amdfile)
        {
            bool bSuccess = true;
            // The WPF-style dialog from Microsoft.Win32 is used. Its ShowDialog returns bool?,
            // which is why the result is compared with true.
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Title = MessageBuilder.BuildMessage("steHeader_FileSelectBox_SaveBackupFile", "Save backup file as ...");
            saveFileDialog.InitialDirectory = FileHelper.GetLastAmdDirectory();
            // Two filter entries: database files matching *.amd or *.dat, then all files. The
            // labels come from MessageBuilder, with English fallbacks.
            saveFileDialog.Filter = string.Format("{0} (*.amd, *.dat)|*.amd;*.dat|{1} (*.*)|*.*", MessageBuilder.BuildMessage("steFilter_FileSelectBox_DatabaseFiles", "Database files"), MessageBuilder.BuildMessage("steFilter_FileSelectBox_AllFile", "All Files"));
            saveFileDialog.CheckFileExists = false;
            // When the typed name has no extension, the dialog appends ".amd".
            saveFileDialog.DefaultExt = "amd";

            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    // amdfile is set before the remaining steps, so an exception while storing the
                    // folder is only traced and the method still returns true.
                    amdfile = saveFileDialog.FileName;
                    FileInfo fileinfo = new FileInfo(amdfile);

                    // save the new current path
                    String curPath = fileinfo.DirectoryName;
                    // The remembered folder is updated only when the chosen path has a non-blank
                    // directory part.
                    if (!String.IsNullOrWhiteSpace(curPath))
                    {
                        FileHelper.SetLastAmdDirectory(curPath);
                    }
                }
                catch (Exception ex)
                {
                    var traceService = OBJECT.CS3Trace(this);
                    traceService.LogExceptionInfo(ex);
                }
            }
            else
            {
                bSuccess = false;
            }

            return bSuccess;
        }
        #endregion

        #region SelectBackupFolder
        /// <summary>
        /// Lets the user pick an existing folder, starting from the last remembered one. The
        /// new-folder button is hidden.
        /// </summary>
        public bool SelectBackupFolder(ref string backupfolder)
        {
            bool bSuccess = true;
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            folderBrowser.Description = MessageBuilder.BuildMessage("steMessage_Upgrade_MultiBackupFolder", "Select Backup Directory:");
            folderBrowser.ShowNewFolderButton = false;
            folderBrowser.SelectedPath = FileHelper.GetLastAmdDirectory();

            DialogResult result = folderBrowser.ShowDialog();
            // Only an OK result sets backupfolder and stores the folder as the last used one. Any
            // other result returns false and leaves the ref value unchanged.
            if (result == DialogResult.OK)
            {
                if (this != null)
                {
                    backupfolder = folderBrowser.SelectedPath;
                    FileHelper.SetLastAmdDirectory(folderBrowser.SelectedPath);
                }
            }
            else
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        #endregion

        #region OpenFileDialogDbFile

        /// <summary>
        /// Lets the user pick a backup file, checks its header with ValidateLocalamdFile, and then
        /// reads its database version through OpenDBFile.
        /// </summary>
        public bool OpenFileDialogDbFile(ref string amdfile, ref string amdfileversion)
        {
            bool bSuccess = true;
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Title = MessageBuilder.BuildMessage("steHeader_FileSelectBox_RestoreDBFile", "Open Database File for Restore ...");
            openFileDialog.InitialDirectory = FileHelper.GetLastAmdDirectory();
            openFileDialog.Filter = string.Format("{0} (*.amd, *.dat)|*.amd;*.dat|{1} (*.*)|*.*", MessageBuilder.BuildMessage("steFilter_FileSelectBox_DatabaseFiles", "Database files"), MessageBuilder.BuildMessage("steFilter_FileSelectBox_AllFile", "All Files"));
            // The dialog accepts only existing files, so the path passed on has already been
            // checked for existence.
            openFileDialog.CheckFileExists = true;

            if (openFileDialog.ShowDialog() == true)
            {
                // A header that fails the check returns false, leaving amdfile and the remembered
                // folder unchanged.
                if (ValidateLocalamdFile(openFileDialog.FileName))
                {
                    // amdfile and the remembered folder are set even when OpenDBFile fails. The
                    // return value comes from OpenDBFile alone.
                    bSuccess = OpenDBFile(openFileDialog.FileName, ref amdfileversion);
                    amdfile = openFileDialog.FileName;
                    FileHelper.SetLastAmdDirectory(Path.GetDirectoryName(openFileDialog.FileName));
                }
                else
                {
                    bSuccess = false;
                }
            }
            else
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Starts a local database process for the file, connects to it on localhost to read its
        /// version into amdfileversion, and then stops the process.
        /// </summary>
        public bool OpenDBFile(String dbFilePath, ref string amdfileversion)
        {
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = false;

            try
            {
                bool lVarFindFreePort = false;
                bool lVarIsForUpgrade = false;
                bool lVarLaunchClient = false;
                bool lVarLaunchWithCachbe = false;

                // All four flags are false and are passed in the order shown.
                LocalRtrdbProcessInfo dbProcessInfo = DbFileLoader.DbFileLoader.LoadDbFile(dbFilePath, 
                                                                                   lVarIsForUpgrade, 
                                                                                   lVarFindFreePort, 
                                                                                   lVarLaunchClient, 
                                                                                   lVarLaunchWithCachbe);
                // Polls up to 100 times with Thread.Sleep(50), so the process gets at most about 5
                // seconds to appear in the process list.
                for (int i = 0; i < 100; i++)
                {
                    if(IsDBRunning(dbProcessInfo))
                    {
                        break;
                    }
                    Thread.Sleep(50);
                }
                // If the process still is not listed, no connection is attempted and the result
                // stays false.
                if (IsDBRunning(dbProcessInfo))
                {
                    bSuccess = ConnectToLocalDatabase("localhost", dbProcessInfo.DbPort, null, ref amdfileversion);
                }
                // The process is killed whether or not the connection worked. It is started here
                // only to read the file's version.
                CloseDbProcess(dbProcessInfo);
            }
            catch (Exception ex)
            {
                traceService.LogException(ex);
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Kills the local database process if it is still running. Any exception, such as the
        /// process exiting between the check and the kill, is traced and swallowed.
        /// </summary>
        private void CloseDbProcess(LocalRtrdbProcessInfo dbProcessInfo)
        {
            var traceService = OBJECT.CS3Trace(this);
            try
            {
                Process dbProcess = dbProcessInfo.LocalRtrdbProcess;
                if (!dbProcess.HasExited)
                {
                    dbProcess.Kill();
                }
            }
            catch (Exception ex)
            {
                traceService.LogException(ex);
            }
        }

        /// <summary>
        /// Reports whether any running process has the same id as the started database process.
        /// </summary>
        private bool IsDBRunning(LocalRtrdbProcessInfo dbProcessInfo)
        {
            var traceService = OBJECT.CS3Trace(this);
            bool bResult = false;
            try
            {
                // Scans the whole process list by id. A null dbProcessInfo or process throws
                // inside the try, and that gives false.
                List<Process> processList = Process.GetProcesses().ToList();
                Process dbProccess = processList.FirstOrDefault(p => p.Id == dbProcessInfo.LocalRtrdbProcess.Id);
                if (dbProccess != null)
                {
                    bResult = true;
                }
            }
            catch (Exception ex)
            {
                traceService.LogException(ex);
            }
            return bResult;
        }
        #endregion

        #region method ValidateLocalamdFile()

        /// <summary>
        /// Checks the first 8 bytes of a backup file. The magic value must be one of two accepted
        /// values, and the version must be 1, 6 or 0x6a.
        /// </summary>
        public bool ValidateLocalamdFile(string amdfile)
        {
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = true;
            // File.Open runs outside the try, so a missing or locked file throws to the caller
            // instead of returning false.
            BinaryReader br = new BinaryReader(File.Open(amdfile, FileMode.Open, FileAccess.Read, FileShare.Read));
            try
            {
                // PeekChar returns -1 for an empty file, which is rejected.
                if (br.PeekChar() != -1)
                {
                    // BinaryReader reads both values as little-endian Int32. A file shorter than 8
                    // bytes throws EndOfStreamException, which the catch turns into false.
                    Int32 fileMagic = br.ReadInt32();
                    Int32 fileVersion = br.ReadInt32();

                    switch (fileMagic)
                    {
                        case 0x5441444A:
                        case 0x594C4F50:
                            switch (fileVersion)
                            {
                                case 0x01:
                                case 0x06:
                                case 0x6a:
                                    break;
                                default:
                                    bSuccess = false;
                                    break;
                            }
                            break;

                        default:
                            bSuccess = false;
                            break;
                    }
                }
                else
                {
                    bSuccess = false;
                }
            }
            catch (System.Exception ex)
            {
                traceService.LogException(ex);
                bSuccess = false;
            }
            finally
            {
                // Closing the reader also closes the underlying file stream, on every path.
                br.Close();
            }
            return bSuccess;
        }

        #endregion

        #region method SaveDbToFlash()
        /// <summary>
        /// Save current database to flash
        /// </summary>
        /// <returns></returns>
        public bool SaveDbToFlash()
        {
            // Tells the device to save its running database to flash, trying up to 30 times until
            // an attempt both connects and runs the command.
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = false;
            UpgradeLog.Log("DatabaseManager.SaveDbToFlash (begin)");

            for (int i = 0; i < 30 && !bSuccess; i++)
            {
                try
                {
                    //save maxum to flash
                    using (RtrdbConnection connection = new RtrdbConnection())
                    {
                        connection.IpAddress = ipaddress;
                        connection.Port = RtrdbConnection.DB_PORT_NULL;
                        connection.ReconnectionDlgOnReconnect = false;
                        connection.ConnectionDlgOnReconnect = false;
                        bSuccess = connection.Connect();
                        UpgradeLog.Log("DatabaseManager.SaveDbToFlash.Connect", bSuccess);
                        // When the connection fails, calls Util.ThreadSleep(5000) and starts the
                        // next attempt.
                        if (!bSuccess || !connection.IsConnected)
                        {
                            Util.ThreadSleep(5000, "DatabaseManager.SaveDbToFlash.Retry");
                            continue;
                        }

                        string _sql = string.Empty;
                        _sql = "send 'save_rtrdb' to system_control";
                        // When ExecuteNonQuery returns false, the loop tries again at once, with
                        // no pause.
                        bSuccess = connection.ExecuteNonQuery(_sql);
                        UpgradeLog.Log("DatabaseManager.SaveDbToFlash.Query", bSuccess);
                        traceService.Info(msg => "ExecuteNonQuery (" + _sql + ")", msg => " returns:" + bSuccess);
                    }
                }
                catch (Exception e)
                {
                    traceService.LogException(e);
                    bSuccess = false;
                    // After an exception, waits 5 seconds before the next attempt.
                    Thread.Sleep(5000);
                }
            }
            UpgradeLog.Log("DatabaseManager.SaveDbToFlash (end)", bSuccess);
            return bSuccess;
        }
        #endregion

        #region method CreateFlashStatus()
        /// <summary>
        /// Query flash_status from system_info
        /// </summary>
        /// <returns></returns>
        public bool CreateFlashStatus()
        {
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = true;
            UpgradeLog.Log("DatabaseManager.CreateFlashStatus (begin)");

            for (int i = 0; i < 30 && !bSuccess; i++)
            {
                try
                {
                    using (RtrdbConnection connection = new RtrdbConnection())
                    {
                        connection.IpAddress = ipaddress;
                        connection.Port = RtrdbConnection.DB_PORT_NULL;
                        connection.ReconnectionDlgOnReconnect = false;
                        connection.ConnectionDlgOnReconnect = false;
                        bSuccess = connection.Connect();
                        if (!bSuccess || !connection.IsConnected)
                        {
                            Util.ThreadSleep(5000, "DatabaseManager.CreateFlashStatus.Retry.0");
                            continue;
                        }
                        string _sql = string.Empty;
                        // The select runs through ExecuteNonQuery, so only its success flag is
                        // kept and no rows reach the caller.
                        _sql = "select id,flash_status from system_info";
                        bSuccess = connection.ExecuteNonQuery(_sql);
                        traceService.Info(msg => "ExecuteNonQuery (" + _sql + ")", msg => " returns:" + bSuccess);
                    }
                }
                catch (Exception e)
                {
                    UpgradeLog.Log("DatabaseManager.CreateFlashStatus.Exception");
                    traceService.LogException(e);
                    bSuccess = false;
                    Util.ThreadSleep(5000, "DatabaseManager.CreateFlashStatus.Retry.1");
                }
            }
            UpgradeLog.Log("DatabaseManager.CreateFlashStatus (end)", bSuccess);
            return bSuccess;
        }
        #endregion

        #region method SaveLocalAmdFile()
        /// <summary>
        /// Save local database to amdfile
        /// </summary>
        /// <returns></returns>
        public bool SaveLocalAmdFile(string amdfile)
        {
            // Asks the device database to save itself into the given file path, in a single
            // attempt with no retry.
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = true;
            UpgradeLog.Log("DatabaseManager.SaveLocalAmdFile (begin)");

            try
            {
                using (RtrdbConnection connection = new RtrdbConnection())
                {
                    connection.IpAddress = ipaddress;
                    connection.Port = RtrdbConnection.DB_PORT_NULL;
                    connection.ReconnectionDlgOnReconnect = false;
                    connection.ConnectionDlgOnReconnect = false;
                    bSuccess = connection.Connect();
                    if (!bSuccess)
                    {
                        // A refused connection returns false without writing the end log.
                        return false;
                    }

                    string _sql = string.Empty;
                    // The path goes inside single quotes, with embedded quotes doubled by
                    // EscapeSqlText; for example, "it's.amd" becomes "it''s.amd".
                    _sql = string.Format("save into '{0}'", EscapeSqlText(amdfile));
                    bSuccess = connection.ExecuteNonQuery(_sql);
                }
            }
            catch (Exception e)
            {
                traceService.LogException(e);
                bSuccess = false;
            }
            UpgradeLog.Log("DatabaseManager.SaveLocalAmdFile (end)", bSuccess);
            return bSuccess;
        }
        #endregion

        #region method CreateSetSne()
        /// <summary>
        /// Create SET SNE TABLE for writing device software versions
        /// </summary>
        /// <returns></returns>
        public bool CreateSetSne()
        {
            // Resets load_option and load_status to 0 in snewrite for every unit in SNEUpdateList.
            // It needs CreateDbConnection and CheckSneTable first.
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = true;
            UpgradeLog.Log("DatabaseManager.CreateSetSne (begin)");

            // Check database connection
            if (!_connection.IsConnected)
            {
                // Returns false when the shared connection is not connected. A null _connection
                // throws before this point.
                return false;
            }

            string _sql = string.Empty;
            for (int i = 0; i < SNEUpdateList.Count; i++)
            {
                int index = SNEUpdateList.ElementAt(i);
                string sne_id = index.ToString();
                // No format placeholders are used, so this is plain concatenation. For example, id
                // 258 gives "UPDATE snewrite SET load_option=0, load_status=0 WHERE id IN (258)".
                _sql = string.Format("UPDATE snewrite SET load_option=0, load_status=0 WHERE id IN (" + sne_id + ")");
                bSuccess = _connection.ExecuteNonQuery(_sql);
                traceService.Info(msg => "CreateSetSne: ExecuteNonQuery (" + _sql + ")");

                UpgradeLog.Log("DatabaseManager.CreateSetSne.NonQuery", _sql);
                if (!bSuccess)
                {
                    // Stops at the first failed update and returns false. Units updated earlier
                    // keep their new values.
                    break;
                }
            }
            traceService.Info(msg => "CreateSetSne returns: " + bSuccess);

            UpgradeLog.Log("DatabaseManager.CreateSetSne (end)", bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Create Set file Write
        /// </summary>
        public bool SetFileWrite(string TftpIpAddress, string snefilepath, int load_option)
        {
            // Writes into system_control the TFTP address and the file path that the SNE units
            // should load, using the shared connection.
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            // Check database connection
            if (!_connection.IsConnected)
            {
                return false;
            }

            string _sql = string.Empty;
            // load_option 1 sets the OS file and 2 sets the application file; both also set
            // sne_file_ip. Any other value returns false without running a query.
            if (load_option == 1)
            {
                _sql = string.Format("UPDATE system_control SET sne_file_ip='" + EscapeSqlText(TftpIpAddress) + "', sne_os_file='" + EscapeSqlText(snefilepath) + "'");
            } // SNE_OS_FILE
            else if (load_option == 2)
            {
                _sql = string.Format("UPDATE system_control SET sne_file_ip='" + EscapeSqlText(TftpIpAddress) + "', sne_app_file='" + EscapeSqlText(snefilepath) + "'");
            } // SNE_APP_FILE
            else
            {
                traceService.Error(msg => "SetFileWrite ERROR: returns false");
                return false;
            }

            bSuccess = _connection.ExecuteNonQuery(_sql);

            traceService.Info(msg => "SetFileWrite ExecuteNonQuery(" + _sql + ") returns: " + bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal. A null input
        /// returns null, and string concatenation turns that into an empty string.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Create Set sne write
        /// </summary>
        public bool SetSneWrite(int load_option)
        {
            // Sets the load option for every listed unit in snewrite, which requests the OS file
            // (1) or the application file (2). Each unit's load_status is reset to 0.
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            // Only 1 and 2 are accepted, the same options that SetFileWrite handles.
            if (load_option < 1 || load_option > 2)
            {
                return false;
            }
            // Check database connection
            if (!_connection.IsConnected)
            {
                return false;
            }

            string _sql = string.Empty;
            for (int i = 0; i < SNEUpdateList.Count; i++)
            {
                int index = SNEUpdateList.ElementAt(i);
                string sne_id = index.ToString();
                // For example, load_option 2 and id 5 give "UPDATE snewrite SET load_option=2,
                // load_status=0 WHERE id IN (5)".
                _sql = string.Format("UPDATE snewrite SET load_option=" + load_option.ToString() + ", load_status=0 WHERE id IN (" + sne_id + ")");
                bSuccess = _connection.ExecuteNonQuery(_sql);
                traceService.Info(msg => "SetSneWrite ExecuteNonQuery(" + _sql + ")");
                if (!bSuccess)
                {
                    // The first failed update ends the loop and false is returned. Earlier units
                    // stay updated.
                    break;
                }
            }

            traceService.Info(msg => "SetSneWrite returns: " + bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Create Set sne ready
        /// </summary>
        public bool SneUpdate(ref bool bSneReady, ref ProgressDialogViewModel vm, ref BackgroundWorker bw)
        {
            // Performs one progress poll of the SNE load and reports it through vm.Message and
            // bw.ReportProgress. The caller polls again until bSneReady turns true or the method
            // returns false.
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = true;
            string output = "";
            try
            {
                // Check database connection
                if (!_connection.IsConnected)
                {
                    return false;
                }

                // All sne_ctrl rows are read, but only rows whose id is in SNEUpdateList are
                // processed.
                SqlSelectBuilder selectStmt = new SqlSelectBuilder("sne_ctrl");
                selectStmt.AddSelectField("id");
                selectStmt.AddSelectField("sne_type");
                selectStmt.AddSelectField("sne_name");
                selectStmt.AddSelectField("load_option");
                selectStmt.AddSelectField("load_status");
                selectStmt.AddSelectField("status");

                // Each poll counts the finished units afresh, so every unit is counted once.
                _sneupdatedone = 0;
                using (DataTable table = _connection.CreateStaticTable(selectStmt))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        int? sne_id = SqlDataConversion.GetInt32FromDbField("id", row);
                        // A null id makes the int cast throw, and the catch below turns that into
                        // false.
                        if (SNEUpdateList.Contains((int)sne_id))
                        {
                            int? sne_type = SqlDataConversion.GetInt32FromDbField("sne_type", row);
                            // The unit number shown to the user is the low byte of the id; for
                            // example, id 0x0105 shows as 5.
                            int? sne_name = sne_id & 0xff;
                            // A missing load_option or load_status becomes -1. A load_option of -1
                            // matches no case, so msg stays empty.
                            int load_option = SqlDataConversion.GetInt32FromDbField("load_option", row, -1);
                            int load_status = SqlDataConversion.GetInt32FromDbField("load_status", row, -1);
                            int? status = SqlDataConversion.GetInt32FromDbField("status", row);
                            string msg = "";
                            output = "";

                            switch (load_option)
                            {
                                // Option 0 means the unit has finished loading. It counts toward
                                // _sneupdatedone only when its status is Ok.
                                case 0:
                                    msg = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEUpdateCompleted", "Completed");
                                    if (status == SNEStatus_Ok)
                                    {
                                        _sneupdatedone++;
                                    }

                                    // Every row with load_option 0 and status Ok adds to the count
                                    // of this poll; readiness is reported once every unit in the
                                    // list has finished.
                                    if (_sneupdatedone == SNEUpdateList.Count)
                                    {
                                        bSneReady = true;
                                    }
                                    break;

                                case 1: // load SNE OS file
                                    msg = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEUpdateLoadingData", "Loading data");
                                    break;

                                case 2: // load SNE application file
                                    msg = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEUpdateLoadingData", "Loading data");
                                    break;

                                case 3: // load SNE 'old' file for upgrade
                                    msg = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEUpdateLoadingData", "Loading data");
                                    break;

                                case 4: // erasing flash on SNE
                                    msg = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEUpdateErasingFlash", "Erasing flash");
                                    break;
                                case 5: // programming flash on SNE
                                    msg = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEUpdateProgrammingFlash", "Programming flash");
                                    break;
                                case 6: // error
                                    // The load status is shown as 8 hex digits; for example,
                                    // 268828673 prints as 0x10060001.
                                    string f = String.Format("0x{0:X8}", load_status);
                                    traceService.Error(m => "SneUpdate() error: current load status: " + f + " of SNE: " + sne_name);
                                    msg = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEUpdateError", "Error (Load status = {0})", f);
                                    break;
                                case 7: // verifying file
                                    msg = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEUpdateVerifyingFile", "Verifying file");
                                    break;
                            }

                            // look for sne update error
                            if (load_option == 6)
                            {
                                // On an error, progress 0 is reported with the decoded error text
                                // and false is returned at once. Units later in the table are not
                                // checked.
                                string errorText = FormatSNEErrorText((int)sne_name, load_status);
                                output = MessageBuilder.BuildMessage("steMessage_SNE_Error_XXX", errorText);

                                vm.Message = output;
                                bw.ReportProgress(0);
                                return false;
                            }

                            // Clamps the value to the 0–100 progress range; for example, -1
                            // becomes 0 and 250 becomes 100. The error branch above used the raw
                            // value.
                            load_status = load_status < 0 ? 0 : load_status > 100 ? 100 : load_status;
                            output = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEUpdateStatusText", "'{0}' on {1}: {2} % done ", msg, sne_name, load_status);
                            vm.Message = output;
                            bw.ReportProgress(load_status);

                            if (bSneReady)
                            {
                                // bSneReady is a ref flag, set in this poll or passed in as true.
                                // When it is true, 100 % is reported, for the single unit or for
                                // all units, and the row loop ends.
                                if (SNEUpdateList.Count == 1)
                                {
                                    output = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEUpdateStatusText", "'{0}' on {1}: {2} % done ", msg, sne_name, 100);
                                }
                                else
                                {
                                    output = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEUpdateAllStatusText", "'{0}' on all SNE: {1} % done ", msg, 100);
                                }

                                vm.Message = output;
                                bw.ReportProgress(100);

                                // The counter is cleared so that a later poll counts from zero.
                                _sneupdatedone = 0;
                                break;
                            }

                            traceService.Info(m => "SneUpdate() current status: " + output + " of SNE Type: " + sne_type);
                        }
                    }
                }
                if (bSuccess)
                {
                    traceService.Info(m => "SneUpdate() finished successful bSuccess: " + bSuccess);
                }
            }
            catch (Exception e)
            {
                // Any exception is traced and gives false. bSneReady and the progress shown keep
                // whatever this poll had already set.
                traceService.Error(m => e.Message);
                bSuccess = false;
            }
            return bSuccess;
        }

        #endregion

        #region method SetResetSne()
        /// <summary>
        /// SET RESETSNE IN SNE_CONNECTION
        /// </summary>
        /// <returns></returns>
        public bool SetResetSne()
        {
            // Sends 'write_reset' to sneconnection for each listed unit.
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            // Check database connection
            if (!_connection.IsConnected)
            {
                return false;
            }

            string _sql = string.Empty;
            for (int i = 0; i < SNEUpdateList.Count; i++)
            {
                int index = SNEUpdateList.ElementAt(i);
                string sne_id = index.ToString();
                _sql = string.Format("SEND 'write_reset' TO sneconnection WHERE id IN (" + sne_id + ")");
                bSuccess = _connection.ExecuteNonQuery(_sql);
                // The first failed send returns false and leaves SNEUpdateList intact.
                if (!bSuccess)
                    return false;
            }
            // After all sends succeed, the list and the counter are cleared, so CheckSneTable must
            // run again before another SNE cycle.
            SNEUpdateList.Clear();
            _sneupdatedone = 0;
            traceService.Info(msg => "SetResetSne returns: " + bSuccess);
            return true;
        }
        #endregion

        #region method CheckSneTable()
        /// <summary>
        /// Create Check sne table for future updates
        /// </summary>
        /// <returns></returns>
        public bool CheckSneTable()
        {
            // Rebuilds SNEUpdateList from sne_ctrl with the GC and AdvPlus units whose status is
            // Ok. It returns false when none are found.
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            // Check database connection
            if (!_connection.IsConnected)
            {
                return false;
            }

            // A new list replaces the old one, so ids from an earlier call are discarded.
            SNEUpdateList = new List<int>();

            SqlSelectBuilder stmt = new SqlSelectBuilder("sne_ctrl");
            stmt.AddSelectField("id");
            stmt.AddSelectField("sne_type");
            stmt.AddSelectField("status");

            using (DataTable table = _connection.CreateStaticTable(stmt))
            {
                foreach (DataRow row in table.Rows)
                {
                    var db_sne_id = SqlDataConversion.GetInt32FromDbField("id", row);

                    // check for empty sne_type
                    int? db_sne_type = GetSneType(row);

                    int? db_status = SqlDataConversion.GetInt32FromDbField("status", row);

                    // Rows with an empty type or status are ignored, as are all types other than
                    // GC and AdvPlus.
                    if (db_sne_type != null && db_status != null)
                    {
                        if (db_sne_type != SNEType_GC && db_sne_type != SNEType_AdvPlus)
                        {
                            continue;
                        }

                        if (db_status == SNEStatus_Ok)
                        {
                            // SNE up and running 
                            SNEUpdateList.Add((int)db_sne_id);
                            // The full id is stored in the list; only the trace shows its low
                            // byte.
                            int idint = (int)db_sne_id & 0xFF;
                            traceService.Info(msg => "CheckSneTable found HwSNE id: " + idint, msg => " sne_type : " + db_sne_type, msg => " status : " + db_status);
                        }
                    }
                }
            }
            _sneupdatedone = 0;
            // An empty list makes the result false, but the empty list is still kept in
            // SNEUpdateList.
            if (SNEUpdateList.Count == 0)
            {
                bSuccess = false;
                traceService.Info(msg => "CheckSneTable: No SNEs found, cancel SNE upgrade !");
            }
            traceService.Info(msg => "CheckSneTable returns: " + bSuccess);
            return bSuccess;
        }
        #endregion

        #region method HasHwSneAddress()

        /// <summary>
        /// Sets bHasHwSNE to true if sne_ctrl has a GC or AdvPlus unit with status Ok. It never
        /// sets the flag to false, so the caller must initialise it.
        /// </summary>
        public bool HasHwSneAddress(ref bool bHasHwSNE)
        {
            var traceService = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            // Up to 30 attempts. A refused Connect breaks out and returns false, a completed read
            // breaks out and returns true, and an exception is traced and followed by a 2-second
            // Thread.Sleep.
            for (int i = 0; i < 30; i++)
            {
                try
                {
                    using (RtrdbConnection connection = new RtrdbConnection())
                    {
                        connection.IpAddress = ipaddress;
                        connection.Port = RtrdbConnection.DB_PORT_NULL;
                        connection.ReconnectionDlgOnReconnect = false;
                        connection.ConnectionDlgOnReconnect = false;
                        bSuccess = connection.Connect();
                        if (!bSuccess)
                        {
                            break;
                        }

                        SqlSelectBuilder stmt = new SqlSelectBuilder("sne_ctrl");
                        stmt.AddSelectField("sne_type");
                        stmt.AddSelectField("status");

                        using (DataTable table = connection.CreateStaticTable(stmt))
                        {
                            foreach (DataRow row in table.Rows)
                            {
                                // check for empty sne_type
                                int? dbSneType = GetSneType(row);
                                int? dbstatus = SqlDataConversion.GetInt32FromDbField("status", row);
                                if (dbSneType != null && dbstatus != null)
                                {
                                    int val = (int)dbSneType;
                                    // The same type filter as CheckSneTable: only GC and AdvPlus
                                    // units are considered.
                                    if (val != SNEType_GC && val != SNEType_AdvPlus)
                                    {
                                        continue;
                                    }

                                    if (dbstatus == SNEStatus_Ok)
                                    {
                                        bHasHwSNE = true;
                                    }
                                }
                            }
                        }
                    }

                    if (bSuccess)
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    traceService.Error(msg => e.Message);
                    System.Threading.Thread.Sleep(2000);
                }
            }

            // Copied into a local because the trace lambdas cannot capture a ref parameter.
            bool bHwSNE = bHasHwSNE;
            if (bSuccess)
                traceService.Info(msg => "HasHwSneAddress returns: " + bSuccess, msg => " has Hardware SNE address: " + bHwSNE);
            else
                traceService.Error(msg => "HasHwSneAddress fails - Timeout occurs");

            return bSuccess;
        }

        /// <summary>
        /// Returns null for a null or DBNull sne_type, so empty fields never reach
        /// GetInt32FromDbField. The DataRow indexer throws ArgumentException when the column is
        /// missing.
        /// </summary>
        private int? GetSneType(DataRow row)
        {
            object objSNE_type = row["sne_type"];
            if (objSNE_type == null || System.DBNull.Value.Equals(objSNE_type))
            {
                return null;
            }
            else
            {
                return SqlDataConversion.GetInt32FromDbField("sne_type", row);
            }
        }
        #endregion

        #region connection related methods
        /// <summary>
        /// Opens the shared _connection that the SNE-load methods use, making up to 30 attempts.
        /// </summary>
        public bool CreateDbConnection(String UpgradeFolder)
        {
            var traceService = OBJECT.CS3Trace(this);
            bool conOK = false;
            for (int i = 0; i < 30; i++)
            {
                try
                {
                    // Each attempt assigns a new connection object to _connection.
                    _connection = new RtrdbConnection();
                    _connection.IpAddress = ipaddress;
                    _connection.ReconnectionDlgOnReconnect = false;
                    _connection.ConnectionDlgOnReconnect = false;
                    _connection.Port = RtrdbConnection.DB_PORT_NULL;
                    conOK = _connection.Connect();
                    if (_connection.IsConnected)
                    {
                        // Returns as soon as the connection reports connected. A false Connect
                        // retries at once; only an exception leads to the 2-second Thread.Sleep.
                        return conOK;
                    }
                }
                catch (System.Exception ex)
                {
                    traceService.Error(msg => ex.Message);
                    conOK = false;
                    System.Threading.Thread.Sleep(2000);
                }
            }
            // Reached after 30 attempts; it returns the last Connect result.
            return conOK;
        }

        /// <summary>
        /// Closes the shared connection and clears the field, so a second call does nothing.
        /// </summary>
        public void CloseDbConnection()
        {
            if (_connection != null)
            {
                _connection.Close();
                _connection = null;
            }
        }
        #endregion

        /// <summary>
        /// Disposing closes only the shared connection, because the other methods dispose their own
        /// connections with using.
        /// </summary>
        public void Dispose()
        {
            CloseDbConnection();
        }

        #region method DetectGCType()
        /// <summary>
        /// Reads the db load file and sets eDevType to eMaxumSRAM when the text contains "12.8".
        /// Otherwise eDevType is unchanged. The incoming eDevType also decides whether
        /// ReadDbLoadfile prefixes a backslash.
        /// </summary>
        public bool DetectGCType(ref eDeviceType eDevType)
        {
            bool bSuccess = true;

            // Read Dbloadfile
            string dbloadfile = "";
            bSuccess = ReadDbLoadfile(ref dbloadfile, eDevType);

            if (bSuccess)
            {
                // This is a substring test, so "12.8" anywhere in the path matches.
                if (dbloadfile.Contains("12.8"))
                {
                    eDevType = eDeviceType.eMaxumSRAM;
                }
            }
            return bSuccess;
        }
        #endregion

        #region CheckDbConnection
        /// <summary>
        /// Check Database connection.
        /// Try MaxumDB.ConnectAndAccess, method return an empty DataTable (new DataTable()) if not successfull
        /// </summary>
        /// <returns></returns>
        public bool CheckDbConnection()
        {
            // Reports true only when ConnectAndAccess returns an object whose Error is null. That
            // object is closed after the check.
            var traceService = OBJECT.CS3Trace(this);
            bool foundDbConnection = false;
            try
            {
                // check whether database access is granted
                MaxumDB maxumDB = null;
                maxumDB = MaxumDB.ConnectAndAccess(ipaddress); //has timeout (default: 10 sec)

                if (maxumDB != null)
                {
                    if ((maxumDB.Error == null))
                    {
                        foundDbConnection = true;
                    }
                    else
                    {
                        foundDbConnection = false;
                    }
                    // Closed whether or not Error was set.
                    maxumDB.Close();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced and give false, so callers can poll this method without a
                // try.
                traceService.Error(msg => ex.Message);
                foundDbConnection = false;
            }
            traceService.Info(msg => "CheckDbConnection returns foundDbConnection: " + foundDbConnection);
            return foundDbConnection;
        }

        /// <summary>
        /// Check Database connection.
        /// Calls CheckDbConnection several time.Sensors, global variables and alarms are initialized first
        /// during database startup.So call this method to check, if the database connection is already available.
        /// </summary>
        /// <returns></returns>
        public bool ConnectingToDatabase()
        {
            var traceService = OBJECT.CS3Trace(this);
            bool foundDbConnection = false;

            // Up to 24 checks, with Thread.Sleep(5000) after each failure, so at most about 2
            // minutes of pauses plus each check's own timeout.
            for (int i = 0; i < 24 && !foundDbConnection; i++)
            {
                foundDbConnection = CheckDbConnection();
                traceService.Info(msg => "CheckDbConnection returns foundDbConnection: " + foundDbConnection);
                if (!foundDbConnection)
                {
                    System.Threading.Thread.Sleep(5000);
                }
            }
            traceService.Info(msg => "CheckDbConnection returns foundDbConnection: " + foundDbConnection);
            return foundDbConnection;
        }
        #endregion

        /// <summary>
        /// Turns an SNE load error code into a message and appends the unit number and the code in
        /// hex. SneUpdate uses it for load_option 6.
        /// </summary>
        private string FormatSNEErrorText(int sne_name, int errorcode)
        {
            string errorText = "";

            switch (errorcode)
            {
                // TFTP driver error codes
                case 0x10060001:
                    errorText = "TFTP protocol error";
                    break;
                case 0x10060002:
                    errorText = "TFTP time-out";
                    break;
                case 0x10060003:
                    errorText = "TFTP server out of sync";
                    break;
                case 0x10060004:
                    errorText = "TFTP server out of sockets";
                    break;
                case 0x10060005:
                    errorText = "Maximum TFTP channels exceeded";
                    break;
                case 0x10060006:
                    errorText = "TFTP driver not initialized";
                    break;

                // TFTP client error codes
                case 0x20000900:
                    errorText = "TFTP client out of memory";
                    break;
                case 0x20000901:
                    errorText = "TFTP checksum error";
                    break;
                case 0x20000902:
                    errorText = "TFTP missing end of file";
                    break;
                case 0x20000903:
                    errorText = "Invalid OS file";
                    break;
                case 0x20000904:
                    errorText = "Invalid application file";
                    break;
                case 0x20010101:
                    errorText = "TFTP cannot load with active method";
                    break;


                // pSOS system error codes
                default:

                    // Codes that match no case split at 0x0FFFFFFF: smaller values, including
                    // every negative code such as -1, get the system-error text, and larger ones
                    // get "Load error".
                    if (errorcode < 0x0FFFFFFF)       // mask for TFTP driver and TFTP client errors
                    {
                        errorText = "pSOS system error";
                    }
                    else
                    {
                        errorText = "Load error";
                    }

                    break;

            }

            string addendum = "";

            // The backslash-n here is a literal backslash followed by n, not a line break. For
            // example, unit 5 with code 0x20000901 gives "TFTP checksum error on 5 \n(error code
            // 0x20000901)".
            addendum = String.Format(" on {0} \\n(error code 0x{1:X8})", sne_name & 0xff, errorcode);

            errorText += addendum;
            return errorText;
        }
    }

}
