/*
 * Detects what kind of analyzer answers at one IP address and then drives its database,
 * operating-system, bootloader and SNE upgrades, using FTP, a bootloader wrapper, a maxup
 * connection and a database manager. Detection (LogonAnalyzer, LogonGC, ConnectBtldrGC) tries
 * logins on ports 21 and 50021 with the credentials of each type, plus database and bootloader
 * probes, and stores the result in _deviceType and the logged-in port in _connectionPort. Later
 * logins read both fields to pick credentials and to reuse an open session. HandleUpgrades then
 * chooses a backup, transfer, conversion, restore, OS or SNE routine from the device type and the
 * fFileSelection flags, and the caller resets the device with ResetDevice. Progress goes to the
 * _worker and _vm passed in through SetProgressDialogPar, which many methods dereference without a
 * check, so that call must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Xml;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;
using System.Net.NetworkInformation;
using System.Net;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.Upgrade.Properties;

namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// Holds the connection state for one analyzer: its address, the detected type, the FTP port of
    /// the current session and the database load-file name kept between backup and restore. One
    /// instance serves one device from detection through upgrade to reset. When a transfer fails,
    /// several methods flip the FTP mode between active and passive and store the choice in
    /// Settings.Default.ActiveFtpMode, which SetupFtpTransferMode reads on the next login.
    /// </summary>
    class ConnectionManager
    {
        /// <summary>
        /// Used for two things: as the command code sent by MaxupSimpleCmd in MaxupResetDevice, and
        /// as the progress step per file in MaxumCompactFlashUpgrade, where eight files report 12,
        /// 24 and so on up to 96 percent.
        /// </summary>
        const int CMD_RESET = 12;
        const int STATE_BIOSLOAD = 1;
        const int STATE_SYSTEMUP = 2;
        const int STATE_SNECON = 3;
        /// <summary>
        /// ConnectBtldrGC compares MaxupGetState with this value. Any other state, together with a
        /// maxup connection and no database, is taken as an analyzer running on maxup.
        /// </summary>
        const int STATE_OLDMAXUM = 0;
        /// <summary>
        /// Mode codes passed to FtpMhClientInterop.SetFtpMode and compared with GetFtpMode. Every
        /// retry that flips the mode switches between exactly these two values.
        /// </summary>
        const int FTP_MODE_PASSIVE = 1;
        const int FTP_MODE_ACTIVE = 2;
        /// <summary>
        /// Target of every FTP, database, bootloader, ping and maxup call. Only the one-argument
        /// constructor sets it, so an instance built with the parameterless constructor holds null
        /// here.
        /// </summary>
        private string _ipaddress;
        /// <summary>
        /// Set by HandleUpgrades on each call. The transfer, upgrade and SAM registry methods read
        /// their file lists and paths from this field, so they need an earlier HandleUpgrades call
        /// on the same instance.
        /// </summary>
        private FolderManager _foldermanager;
        /// <summary>
        /// Set to true after the first backup attempt in HandleUpgrades, whether or not the backup
        /// succeeded. Later HandleUpgrades calls on the same instance therefore skip both backup
        /// and conversion.
        /// </summary>
        private bool _bIsBackupExecuted;
        /// <summary>
        /// Remote database file name chosen by BackupAMDFile. During a software upgrade,
        /// RestoreAMDFile writes back to this name for CAC, SIB and CIM types, and uses a fixed
        /// flash-disk path while it is still empty.
        /// </summary>
        private string _dbloadfile = string.Empty;
        /// <summary>
        /// Port string of the FTP session this instance opened, "21" or "50021" after a successful
        /// login. LoginWithPort21 and LoginWithPort50021 reuse a connected session only when this
        /// value matches their port, and close the session otherwise.
        /// </summary>
        private string _connectionPort = string.Empty;

        /// <summary>
        /// Static, so every instance shares it. The bootloader-message worker holds it for its
        /// whole polling loop, so when two managers upgrade at the same time their pollers run one
        /// after the other.
        /// </summary>
        private static object _bw_Lock = new object();

        // SNE
        public string _SNEErrorText = string.Empty;
        /// <summary>
        /// Filled by ReadSystemInfo as major.minor.revision, with minor and revision padded to two
        /// digits. The OS version in the next field uses the same format.
        /// </summary>
        public string _BtldVersion;
        public string _OSVersion;
        /// <summary>
        /// Progress sink set by SetProgressDialogPar. The ReportProgress values passed to it below
        /// are percentages from 0 to 100.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// Dialog view model, also set by SetProgressDialogPar. The bootloader-message poller
        /// writes to it from its worker thread.
        /// </summary>
        private ProgressDialogViewModel _vm;

        /// <summary>
        /// Last type found by LogonGC or ConnectBtldrGC. LoginWithPort21 picks its credentials from
        /// it, and LogonAnalyzer returns it to the caller through eDevType.
        /// </summary>
        private eDeviceType _deviceType;
        public ConnectionManager()
        {
        }
        public ConnectionManager(string IPAddress)
        {
            _ipaddress = IPAddress;
            _bIsBackupExecuted = false;
        }

        /// <summary>
        /// Runs on the finalizer thread, at a time the garbage collector chooses, and closes any
        /// FTP session and maxup connection still open through the static interop calls.
        /// </summary>
        ~ConnectionManager()
        {
            CloseFtpConnection();
            MaxupDllInterop.MaxupClose();
        }
        /// <summary>
        /// Identifies an analyzer running its normal software by trying logins in a fixed order:
        /// cac on port 50021, then MAXUM on port 21, cac on port 21, sam3 and sam. Each match
        /// refines the type from SystemInfo.xml and from database queries. If the type is still
        /// eNoDevice afterwards, the database is asked for it directly. Returns true when a type
        /// other than eNoDevice results, and stores that type in _deviceType.
        /// </summary>
        public bool LogonGC(ref eDeviceType eDevType)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;
            string strIPAddress;
            // Ports and credentials are passed to the FTP interop as strings. The same literals
            // appear again in LoginWithPort21, LoginWithPort50021 and ConnectBtldrGC.
            string strUserPort21 = "21";
            string strUserPort50021 = "50021";
            string strUserSam = "sam";
            string strPswdSam = "sam";
            string strUserSam2 = "sam3";
            string strPswdSam2 = "sam3";
            string strUserCac = "cac";
            string strPswdCac = "cac";
            string strUserMaxum = "MAXUM";
            string strPswdMaxum = "MAXUM";
            strIPAddress = _ipaddress;

            // Every type assigned inside this branch is a CIM variant; the later branches assign
            // the non-CIM types.
            if (FtpMhClientInterop.LoginTest(strIPAddress, strUserPort50021, strUserCac, strPswdCac))
            {
                // A MAXUM login on port 21 together with a reachable database gives
                // eMaxumCompactCIM. Without a database, eDevType keeps its incoming value and goes
                // on to the checks at the end.
                if (FtpMhClientInterop.LoginTest(strIPAddress, strUserPort21, strUserMaxum, strPswdMaxum))
                {
                    using (var db = new DatabaseManager(strIPAddress))
                    {
                        if (db.CheckDbConnection())
                        {
                            _connectionPort = strUserPort21;
                            eDevType = eDeviceType.eMaxumCompactCIM;
                        }
                    }
                }
                else
                {
                    using (var db = new DatabaseManager(strIPAddress))
                    {
                        bSuccess = FtpMhClientInterop.Login(strIPAddress, strUserPort21, strUserCac, strPswdCac);

                        _connectionPort = strUserPort21;

                        // ReadSystemInfoXml downloads SystemInfo.xml over this session, sets
                        // eDevType from its carrier type and closes the FTP session again.
                        bSuccess = ReadSystemInfoXml(ref eDevType); // standard method

                        // With the database reachable, the hardware SNE address decides between
                        // the plain and the EmSNE CIM types, separately for SIB3 and for the other
                        // carriers. For example, SIB3 without an address gives eMaxumEmSNESIB3CIM.
                        // Without a database, eMaxumCACSIBCIM is set.
                        if (db.CheckDbConnection())
                        {
                            bool HasHwSneAddress = false;
                            bSuccess = db.HasHwSneAddress(ref HasHwSneAddress);
                            if (bSuccess)
                            {
                                if (eDevType != eDeviceType.eMaxumSIB3)
                                {
                                    if (HasHwSneAddress)
                                    {
                                        eDevType = eDeviceType.eMaxumCACSIBCIM;
                                    }
                                    else
                                    {
                                        eDevType = eDeviceType.eMaxumEmSNECIM;
                                    }

                                }
                                else
                                {
                                    if (HasHwSneAddress)
                                    {
                                        eDevType = eDeviceType.eMaxumSIB3CIM;
                                    }
                                    else
                                    {
                                        eDevType = eDeviceType.eMaxumEmSNESIB3CIM;
                                    }
                                }
                            }
                        }
                        else
                        {
                            eDevType = eDeviceType.eMaxumCACSIBCIM;
                        }

                        // A second database query checks for an SRAM analyzer behind the CIM UI.
                        // In that case the method returns eMaxumSRAMCIM at once, skipping the
                        // second SystemInfo.xml read, the final fallback and the upgrade log
                        // entry.
                        eDeviceType DetectedGCType = eDeviceType.eNoDevice;
                        if (db.CheckDbConnection())
                        {
                            bSuccess = db.DetectGCType(ref DetectedGCType);
                        }

                        if (DetectedGCType == eDeviceType.eMaxumSRAM)
                        {
                            eDevType = eDeviceType.eMaxumSRAMCIM;
                            if (eDevType == eDeviceType.eNoDevice)
                            {
                                bSuccess = false;
                            }
                            else
                            {
                                bSuccess = true;
                            }
                            _deviceType = eDevType;

                            // Only the trace gets this result; UpgradeLog is written on the main
                            // exit path further down.
                            L.Info(msg => "LogonGC returns: " + bSuccess, msg => "Device Type: " + _deviceType);
                            // no HandleUpgrades for SRAM devices
                            return bSuccess;
                        }
                    }
                    // Logs in again and rereads SystemInfo.xml with the CIM type already set.
                    // ReadSystemInfo keeps eMaxumEmSNECIM and eMaxumCACSIBCIM as they are, while
                    // any other incoming type is mapped again from the carrier name in the file.
                    bSuccess = FtpMhClientInterop.Login(strIPAddress, strUserPort21, strUserCac, strPswdCac);
                    _connectionPort = strUserPort21;
                    bSuccess = ReadSystemInfoXml(ref eDevType); // standard method
                }
            }
            else if (FtpMhClientInterop.Login(strIPAddress, strUserPort21, strUserCac, strPswdCac))
            {
                // Without a port-50021 login, a cac login on port 21 leads here. The carrier type
                // then comes from SystemInfo.xml: SIB, CIM or SIB3.
                _connectionPort = strUserPort21;
                bSuccess = ReadSystemInfoXml(ref eDevType); // standard method
                // For SIB3, the hardware SNE address separates eMaxumSIB3 from eMaxumEmSNESIB3.
                // Without a database, the type read from the file stays.
                if (eDevType == eDeviceType.eMaxumSIB3)
                {
                    using (var db = new DatabaseManager(strIPAddress))
                    {
                        if (db.CheckDbConnection())
                        {
                            bool HasHwSneAddress = false;
                            bSuccess = db.HasHwSneAddress(ref HasHwSneAddress);
                            if (HasHwSneAddress)
                            {
                                eDevType = eDeviceType.eMaxumSIB3;
                            }
                            else
                            {
                                eDevType = eDeviceType.eMaxumEmSNESIB3;
                            }
                        }
                    }
                }
            }
            else if (FtpMhClientInterop.LoginTest(strIPAddress, strUserPort21, strUserMaxum, strPswdMaxum))
            {
                // A MAXUM test login on port 21 with a reachable database means eMaxumCompact.
                // Without a database, no type is set here.
                using (var db = new DatabaseManager(strIPAddress))
                {
                    if (db.CheckDbConnection())
                    {
                        _connectionPort = strUserPort21;
                        eDevType = eDeviceType.eMaxumCompact;
                    }
                }
            }
            else if (FtpMhClientInterop.LoginTest(strIPAddress, strUserPort21, strUserSam2, strPswdSam2))
            {
                // sam3 is tested before sam. After a match, the FTP client is put into binary mode
                // and CheckSAMFtpMode logs in with the matching user, then downloads a probe file
                // to settle the FTP mode.
                _connectionPort = strUserPort21;
                eDevType = eDeviceType.eSam3;
                SetupFtpClient();
                CheckSAMFtpMode(ref eDevType);
            }
            else if (FtpMhClientInterop.LoginTest(strIPAddress, strUserPort21, strUserSam, strPswdSam))
            {
                _connectionPort = strUserPort21;
                eDevType = eDeviceType.eSam;
                SetupFtpClient();
                CheckSAMFtpMode(ref eDevType);
            }

            // Last resort when no branch produced a type: the database is asked for it, and
            // DetectGCType writes into eDevType through ref.
            if (eDevType == eDeviceType.eNoDevice)
            {
                using (var db = new DatabaseManager(strIPAddress))
                {
                    if (db.CheckDbConnection())
                    {
                        bSuccess = db.DetectGCType(ref eDevType);
                    }
                }
            }

            // The result depends only on the final type, so false returns from the intermediate
            // calls above do not reach the caller.
            if (eDevType == eDeviceType.eNoDevice)
            {
                bSuccess = false;
            }
            else
            {
                bSuccess = true;
            }
            // Copies the ref parameter into a local, because C# does not allow a lambda such as
            // the trace message delegates to capture a ref parameter.
            eDeviceType _eDevType = eDevType;
            L.Info(msg => "LogonGC returns: " + bSuccess, msg => "Device Type: " + _eDevType);
            UpgradeLog.Log("LogonGC returns: ", bSuccess, _eDevType);

            _deviceType = _eDevType;

            return bSuccess;
        }
        /// <summary>
        /// Makes sure an FTP session on port 21 is open: a connected session already on "21" is
        /// reused, and a session on another port is closed first. The credentials depend on
        /// _deviceType. For a type missing from the switch no login is attempted, and the result
        /// then comes from SetupFtpClient alone.
        /// </summary>
        public bool LoginWithPort21()
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool success = false;
            string strUserPort21 = "21";

            // IsConnected reports whether the interop session is open. Together with
            // _connectionPort it decides between reusing the session and reconnecting.
            if (FtpMhClientInterop.IsConnected())
            {
                if (_connectionPort == strUserPort21)
                {
                    success = true;
                }
                else
                {
                    CloseFtpConnection();
                }
            }

            if (success)
                return true;

            // The transfer mode must be set before the login. A failure here ends the method
            // without any login attempt.
            success = SetupFtpTransferMode();

            if (!success)
                return false;

            // Credentials by type: cac for CAC, SIB, SIB3 and CIM boards, sam and sam3 for the two
            // SAM devices, MAXUM for the compact types.
            switch (_deviceType)
            {
                case eDeviceType.eMaxumCACSIB:
                case eDeviceType.eMaxumCIMFull:
                case eDeviceType.eMaxumEmSNECIM:
                case eDeviceType.eMaxumCACSIBCIM:
                case eDeviceType.eMaxumSIB3:
                case eDeviceType.eMaxumEmSNESIB3:
                case eDeviceType.eMaxumSIB3CIM:
                case eDeviceType.eMaxumEmSNESIB3CIM:
                    success = FtpMhClientInterop.Login(_ipaddress, strUserPort21, "cac", "cac");
                    break;
                case eDeviceType.eSam:
                    success = FtpMhClientInterop.Login(_ipaddress, strUserPort21, "sam", "sam");
                    break;
                case eDeviceType.eSam3:
                    success = FtpMhClientInterop.Login(_ipaddress, strUserPort21, "sam3", "sam3");
                    break;
                case eDeviceType.eMaxumCompact:
                case eDeviceType.eMaxumCompactCIM:
                    success = FtpMhClientInterop.Login(_ipaddress, strUserPort21, "MAXUM", "MAXUM");
                    break;
                default:
                    break;
            }

            L.Info(msg => "LoginWithPort21::Login returns: " + success);

            // The port is recorded only after a successful login, so a failed attempt leaves
            // _connectionPort at its previous value.
            if (success)
            {
                _connectionPort = strUserPort21;
                success = SetupFtpClient();
            }

            return success;
        }

        /// <summary>
        /// Same reuse-or-close logic as LoginWithPort21, but for the CIM UI port 50021, which
        /// always uses cac credentials whatever _deviceType holds.
        /// </summary>
        private bool LoginWithPort50021()
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool success = false;
            string strUserPort50021 = "50021";

            if (FtpMhClientInterop.IsConnected())
            {
                if (_connectionPort == strUserPort50021)
                {
                    success = true;
                }
                else
                {
                    CloseFtpConnection();
                }
            }
            if (success)
                return true;

            success = SetupFtpTransferMode();

            if (!success)
                return false;

            success = FtpMhClientInterop.Login(_ipaddress, strUserPort50021, "cac", "cac");
            L.Info(msg => "LoginWithPort50021::Login returns: " + success);

            if (success)
            {
                _connectionPort = strUserPort50021;
                success = SetupFtpClient();
            }
            return success;
        }

        /// <summary>
        /// Wraps LoginWithPort50021 so that an exception from the interop becomes false. On false,
        /// HandleUpgrades skips the CIM steps and reports success with bHasReset set.
        /// </summary>
        private bool TryLogintoCIM()
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool success = false;
            try
            {
                success = LoginWithPort50021();
                L.Info(msg => "TryLogintoCIM returns: " + success.ToString());
            }
            catch (Exception ex)
            {
                L.Error(Exception => ex.Message);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Identifies an analyzer that may be in its bootloader or may lack a working database. SAM
        /// devices are settled first. Otherwise up to two passes try the bootloader over TFTP, a
        /// compact login, a maxup connection and finally LogonGC. A bootloader connection is then
        /// turned into a type from the board information. At the end the result is true exactly
        /// when _deviceType is not eNoDevice.
        /// </summary>
        public bool ConnectBtldrGC(ref eDeviceType eDevType)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            string IPAddress = _ipaddress;
            bool bSuccess = false;

            // An incoming eDevType of eSam or eSam3 also takes the SAM branch below, even when
            // both test logins fail.
            if (FtpMhClientInterop.LoginTest(_ipaddress, "21", "sam", "sam"))
                eDevType = eDeviceType.eSam;
            else if (FtpMhClientInterop.LoginTest(_ipaddress, "21", "sam3", "sam3"))
                eDevType = eDeviceType.eSam3;

            // Check for eInstalledDeviceType eDeviceType.eSam or eDeviceType.eSam3
            if (eDevType == eDeviceType.eSam || eDevType == eDeviceType.eSam3)
            {
                // For SAM devices the result is that of the FTP mode probe, and the method returns
                // before any bootloader or database check.
                bSuccess = CheckSAMFtpMode(ref eDevType);
                _deviceType = eDevType;
                eDeviceType eDType = eDevType;
                L.Info(msg => "ConnectBtldrGC returns: " + bSuccess, msg => "DeviceType: " + eDType);
                return bSuccess;
            }

            // Check for eInstalledDeviceType eDeviceType.eMaxumSIB, eDeviceType.eMaxumCIMFull, eDeviceType.eMaxumCacSIBCIM, eDeviceType.eMaxumCompact, eDeviceType.eMaxumCompactCIM
            for (int iRetry = 0; iRetry < 2 && bSuccess == false; iRetry++)
            {
                // The bootloader is contacted over TFTP only when the cac test login on port 21
                // fails. A successful bootloader connection ends the loop and leads to the
                // board-information step after it.
                if (!FtpMhClientInterop.LoginTest(_ipaddress, "21", "cac", "cac"))
                {
                    // Check via TFTP, if a CAC or SIB is connected to a PC
                    bSuccess = CacSH4BtldrWrapperInterop.BldrConnectToBoard(IPAddress);
                    L.Info(msg => "BldrConnectToBoard returns: " + bSuccess, msg => "IPAdress: " + IPAddress);
                }
                if (bSuccess == false)
                {
                    string strUserPort21 = "21";
                    // Check, if a gc61 compact or gc61 compact CIM without database connection is connected to a PC
                    var db = new DatabaseManager(_ipaddress);
                    // Checked on each pass. No database plus a MAXUM login means a compact
                    // analyzer, and a further cac test on port 50021 then picks eMaxumCompactCIM
                    // over eMaxumCompact.
                    bool bDbConnected = db.CheckDbConnection();
                    if (!bDbConnected)
                    {
                        bSuccess = FtpMhClientInterop.LoginTest(_ipaddress, strUserPort21, "MAXUM", "MAXUM");
                        if (bSuccess)
                        {
                            _connectionPort = strUserPort21;
                            if (FtpMhClientInterop.LoginTest(_ipaddress, "50021", "cac", "cac"))
                            {
                                eDevType = eDeviceType.eMaxumCompactCIM;
                            }
                            else
                            {
                                eDevType = eDeviceType.eMaxumCompact;
                            }

                            _deviceType = eDevType;
                            eDeviceType eDType = eDevType;
                            L.Info(msg => "ConnectBtldrGC returns: " + bSuccess, msg => "DeviceType: " + eDType);
                            UpgradeLog.Log("ConnectBtldrGC returns: ", bSuccess, eDType);
                            return bSuccess;
                        }
                    }

                    // analyzer is SIB or CIM and no login as cac/cac is possible (deleted Maxum and SQL Server software)
                    int intTimeoutCommandAfterTFTP = 3;
                    // Connects to maxup with a timeout argument of 3. A connection whose state
                    // differs from STATE_OLDMAXUM, with no database, is taken as an SRAM analyzer,
                    // and as the CIM variant if port 50021 also accepts cac.
                    bool bMaxupConnected = MaxupDllInterop.MaxupConnectToServer(_ipaddress, intTimeoutCommandAfterTFTP);
                    int intMaxupState = MaxupDllInterop.MaxupGetState();

                    // All three conditions are needed; with a database present, the path goes on
                    // to LogonGC even if maxup answered.
                    if (bMaxupConnected && intMaxupState != STATE_OLDMAXUM && !bDbConnected)
                    {
                        // Analyzer is on maxup
                        bSuccess = true;
                        if (FtpMhClientInterop.LoginTest(_ipaddress, "50021", "cac", "cac"))
                        {
                            eDevType = eDeviceType.eMaxumSRAMCIM;
                        }
                        else
                        {
                            eDevType = eDeviceType.eMaxumSRAM;
                        }

                        _deviceType = eDevType;
                        eDeviceType eDType = eDevType;
                        L.Info(msg => "ConnectBtldrGC returns: " + bSuccess, msg => "DeviceType: " + eDType);
                        UpgradeLog.Log("ConnectBtldrGC returns: ", bSuccess, eDType);
                        MaxupDllInterop.MaxupClose();
                        return bSuccess;
                    }

                    // Closes the maxup connection from the probe above before LogonGC starts its
                    // own FTP and database checks.
                    MaxupDllInterop.MaxupClose();

                    bool bSuccessLogonGC = false;
                    if (bSuccess == false)
                    {
                        // Falls back to detection for a device running its normal software. A
                        // success ends the method here; a failure leads to another pass after the
                        // pause below.
                        bSuccessLogonGC = LogonGC(ref eDevType);

                        if (bSuccessLogonGC)
                        {
                            _deviceType = eDevType;
                            eDeviceType eDType = eDevType;
                            L.Info(msg => "ConnectBtldrGC (analyzer without database) returns: " + bSuccessLogonGC, msg => "DeviceType: " + eDType);
                            UpgradeLog.Log("ConnectBtldrGC (analyzer without database) returns: ", bSuccessLogonGC, eDType);
                            return bSuccessLogonGC;
                        }

                    }
                }

                // Waits half a second between passes; with two passes the loop runs at most twice.
                Util.ThreadSleep(500, "ConnectionManager.ConnectBtldrGC");
            }

            if (bSuccess)
            {
                // Reached only when BldrConnectToBoard succeeded. The board information is read
                // over the open bootloader connection.
                uint VerFormat = 0;
                byte CarrierType = 0;
                uint DeviceSetting = 0;
                byte ConfigType = 0;
                bSuccess = CacSH4BtldrWrapperInterop.BldrGetBoardInfo(ref VerFormat, ref CarrierType, ref DeviceSetting, ref ConfigType);
                L.Info(msg => "BldrGetBoardInfo returns: " + bSuccess, msg => "VerFormat: " + VerFormat, msg => "CarrierType: " + CarrierType, msg => "DeviceSetting: " + DeviceSetting, msg => "ConfigType: " + ConfigType);
                // The version format must equal this one fixed value, or the method returns false
                // at once, before any type mapping.
                if (VerFormat != 20120723)
                    return false;

                // CarrierType 1 gives eMaxumCACSIB, 2 a CIM type chosen by DeviceSetting, and 3 a
                // SIB3 type. Example: CarrierType 2 with DeviceSetting 9 gives eMaxumCompactCIM.
                if (CarrierType == 1)
                {
                    eDevType = eDeviceType.eMaxumCACSIB;
                }
                else if (CarrierType == 2)
                {
                    // DeviceSetting 32 gives eMaxumCIMFull and 1 gives eMaxumCACSIBCIM. A value
                    // other than 32, 1 or 9 leaves eDevType unchanged.
                    if (DeviceSetting == 32)
                    {
                        eDevType = eDeviceType.eMaxumCIMFull;
                    }
                    else if (DeviceSetting == 1)
                    {
                        eDevType = eDeviceType.eMaxumCACSIBCIM;
                    }
                    else if (DeviceSetting == 9)
                    {
                        eDevType = eDeviceType.eMaxumCompactCIM;
                    }
                }
                else if (CarrierType == 3)
                {
                    if (DeviceSetting == 16)
                    {
                        eDevType = eDeviceType.eMaxumEmSNESIB3;
                    }
                    else
                    {
                        eDevType = eDeviceType.eMaxumSIB3;
                    }
                }
                // The bootloader connection is closed once the board is classified. The disconnect
                // result is replaced by the final check below.
                _deviceType = eDevType;
                bSuccess = CacSH4BtldrWrapperInterop.BldrDisconnectDevice();
            }

            // if everything fails
            if (_deviceType == eDeviceType.eNoDevice)
            {
                bSuccess = false;
            }
            else
            {
                bSuccess = true;
                // Copies the stored type back to the caller. A type set by an earlier detection on
                // this instance is therefore returned even if this call found nothing new.
                eDevType = _deviceType;
            }
            L.Info(msg => "ConnectBtldrGC returns: " + bSuccess, msg => "DeviceType: " + _deviceType);
            UpgradeLog.Log("ConnectBtldrGC returns: ", bSuccess, _deviceType);
            return bSuccess;
        }

        /// <summary>
        /// Sets active or passive FTP mode from the ActiveFtpMode user setting. If passive mode
        /// cannot be set, it waits 500 ms, sends a binary-mode command and tries active mode
        /// instead, without writing that choice back to the setting. A final failure sets
        /// Util.FtpActiveModeError.
        /// </summary>
        public bool SetupFtpTransferMode()
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = false;

            // The setting holds the mode last chosen by the retry logic elsewhere in this class,
            // so a mode that worked once is tried first on the next login.
            bool activeFtpMode = Siemens.MelveTra.GC.Upgrade.Properties.Settings.Default.ActiveFtpMode;

            if (activeFtpMode == false)
            {
                // SetFtpMode returns the interop's result; that result alone selects the logging
                // branch or the active-mode retry below.
                bSuccess = FtpMhClientInterop.SetFtpMode(FTP_MODE_PASSIVE);
            }
            else
            {
                bSuccess = FtpMhClientInterop.SetFtpMode(FTP_MODE_ACTIVE);
            }

            // INFO: In GC56 a passive mode transfer needs ?sec deactivated shutdown of TCP connection. That's too time consuming for 100+ files.
            //       Because bSuccess is also true if transfer in passive mode does not work, there is consequent no fallback to active mode.
            if (bSuccess)
            {
                // Verify setting of Fpt Mode
                if(activeFtpMode == false)
                {
                    L.Info(msg => "SetupFtpTransferMode sets: Passive Mode, Success:" + bSuccess);
                    UpgradeLog.Log("ConnectionManager::SetupFtpTransferMode", "SetupFtpTransferMode sets: Passive Mode, Success: " + bSuccess);
                }
                else
                {
                    L.Info(msg => "SetupFtpTransferMode sets: Active Mode, Success:" + bSuccess);
                    UpgradeLog.Log("ConnectionManager::SetupFtpTransferMode", "SetupFtpTransferMode sets: Active Mode, Success: " + bSuccess);
                }

            }
            else
            {
                // if devices is down and still in sb2 with other ip, fps mode must be set and takes a while
                if (activeFtpMode == false)
                {
                    Util.ThreadSleep(500, "ConnectionManager.SetupFtpTransferMode");
                    bSuccess = FtpMhClientInterop.SetBinaryMode(); // dummy for passive mode
                    bSuccess = FtpMhClientInterop.SetFtpMode(FTP_MODE_ACTIVE);
                    if (bSuccess)
                    {
                        // Verify setting of Fpt Mode
                        L.Info(msg => "SetupFtpTransferMode sets: Active Mode, Success:" + bSuccess);
                        UpgradeLog.Log("ConnectionManager::SetupFtpTransferMode", "SetupFtpTransferMode sets: Active Mode, Success: " + bSuccess);
                    }
                }
            }

            // Util.FtpActiveModeError is set when the mode could not be set; it is not cleared on
            // a later success here.
            if (bSuccess == false)
            {
                Util.FtpActiveModeError = true;
            }

            L.Info(msg => "SetupFtpTransferMode returns: " + bSuccess, msg => "FtpActiveMode: " + activeFtpMode);
            return bSuccess;
        }

        /// <summary>
        /// Switches the FTP client to binary transfers. The login helpers call it right after a
        /// successful login, and ReadSystemInfoXml calls it before its download.
        /// </summary>
        public bool SetupFtpClient()
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = false;

            bSuccess = FtpMhClientInterop.SetBinaryMode();
            L.Info(msg => "SetupFtpClient returns: " + bSuccess);
            UpgradeLog.Log("ConnectionManager::SetupFtpClient", "Success: " + bSuccess);
            return bSuccess;
        }
        /// <summary>
        /// Opens a maxup connection with a timeout argument of 15. The callers close it with
        /// MaxupClose after their command or file transfer.
        /// </summary>
        public bool LoginWithMaxup()
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            int intMaxupConnectionTimeoutSec = 15;
            bool bSuccess = MaxupDllInterop.MaxupConnectToServer(_ipaddress, intMaxupConnectionTimeoutSec);
            L.Info(msg => "LoginWithMaxup returns: " + bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Downloads SystemInfo.xml into the temporary upgrade folder and lets ReadSystemInfo set
        /// eDevType and the version fields from it. Up to six tries are made. After a failed
        /// download it waits 5 s, flips the FTP mode, saves the new mode in the settings, logs in
        /// again as cac on port 21 and retries once within the same try. The FTP session is closed
        /// at the end, and the method returns the close call's result.
        /// </summary>
        public bool ReadSystemInfoXml(ref eDeviceType eDevType)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;
            bool bIsRead = false;

            // Read SystemInfo.xml with following steps:
            // - SetupFtpClient
            // - GetFile SystemInfo.xml
            // - Read SystemInfo.xml and update Upgrade information in GCUpgrade.exe

            if (!SetupFtpClient())  // set FtpClient setting to binary
            {
                L.Info(msg => "ReadSystemInfoXml / SetupFtpClient returns: false");
                return false;
            }

            // The file is saved under a fixed name in the shared temporary folder, so each read
            // overwrites the copy left by the previous device.
            string TempUpgradePath = FolderManager.TempUpgradePath;
            string SystemInfoxml = TempUpgradePath + "/SystemInfo.xml";
            // The loop stops after the first successful read, or as soon as ReadSystemInfo reports
            // an unknown carrier. Example: the first download fails, the retry after switching to
            // active mode succeeds, and the loop ends after one pass with about 5 s spent waiting.
            for (int tries = 0; (tries < 6) && (bIsRead == false) && (bSuccess != false); tries++)
            {
                if (FtpMhClientInterop.GetFile2("SystemInfo.xml", SystemInfoxml))
                {
                    bIsRead = true;
                    bSuccess = ReadSystemInfo(ref eDevType, SystemInfoxml);
                }
                else
                {
                    L.Info(msg => "ReadSystemInfo.xml fails with GetFile remotefile: SystemInfo.xml localfile: " + SystemInfoxml);

                    bIsRead = false;
                    Util.ThreadSleep(5000, "ConnectionManager.ReadSystemInfoXml");
                    // The flip covers both directions: passive becomes active and any other mode
                    // becomes passive. The setting is updated so the next SetupFtpTransferMode
                    // starts in the new mode.
                    int i = FtpMhClientInterop.GetFtpMode();
                    if (i == FTP_MODE_PASSIVE)
                    {
                        FtpMhClientInterop.SetFtpMode(FTP_MODE_ACTIVE);
                        Siemens.MelveTra.GC.Upgrade.Properties.Settings.Default.ActiveFtpMode = true;
                    }
                    else
                    {
                        FtpMhClientInterop.SetFtpMode(FTP_MODE_PASSIVE);
                        Siemens.MelveTra.GC.Upgrade.Properties.Settings.Default.ActiveFtpMode = false;
                    }

                    // The new login always uses cac on port 21, whatever the detected type.
                    FtpMhClientInterop.Login(_ipaddress, "21", "cac", "cac");

                    bIsRead = FtpMhClientInterop.GetFile2("SystemInfo.xml", SystemInfoxml);
                    if (bIsRead)
                    {
                        L.Info(msg => "MH: ReadSystemInfo.xml successful with GetFile remotefile: SystemInfo.xml localfile: " + SystemInfoxml);
                        bSuccess = true;
                        bSuccess = ReadSystemInfo(ref eDevType, SystemInfoxml);
                    }
                }
            }
            if (!bIsRead)
                bSuccess = false;

            // The session is closed whether or not the read succeeded. The next FTP user has to
            // log in again, and LoginWithPort21 detects the closed session through IsConnected.
            bSuccess = CloseFtpConnection();

            L.Info(msg => "ReadSystemInfo.xml returns: " + bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Parses the downloaded SystemInfo.xml with a forward-only reader, so the elements must
        /// appear in this order: Carrier and its Type, then Bootloader with Type, Revision, Minor
        /// and Major, then OS with the same children. Returns false only for an unknown carrier
        /// type.
        /// </summary>
        public bool ReadSystemInfo(ref eDeviceType eDevType, string SystemInfoxml)
        {
            CS3Trace L = OBJECT.CS3Trace(this);

            // Read from Successfully transferred Xml-File BOARD and Bootloader elements
            bool bResult = true;
            string BtldrType;
            string BtldVersion;
            string OSType;
            string OSVersion;
            // XmlReader.Create opens the local file, and the using block closes it even when a
            // read throws, for example on malformed XML. Such an exception propagates to the
            // caller.
            using (XmlReader reader = XmlReader.Create(SystemInfoxml))
            {
                reader.ReadToFollowing("Carrier");
                reader.MoveToFirstAttribute();
                reader.ReadToFollowing("Type");
                string type = reader.ReadString();
                // The two CIM types set by LogonGC before this call keep their value; for any
                // other incoming type the carrier name decides. String.Equals compares ordinally,
                // so "sib" in lower case counts as unknown and gives eNoDevice.
                if (eDevType != eDeviceType.eMaxumEmSNECIM && eDevType != eDeviceType.eMaxumCACSIBCIM)
                {
                    if (type.Equals("SIB"))
                    {
                        eDevType = eDeviceType.eMaxumCACSIB;
                    }
                    else if (type.Equals("CIM"))
                    {
                        eDevType = eDeviceType.eMaxumCIMFull;
                    }
                    else if (type.Equals("SIB3"))
                    {
                        eDevType = eDeviceType.eMaxumSIB3;
                    }
                    else
                    {
                        bResult = false;
                        eDevType = eDeviceType.eNoDevice;
                    }
                }

                reader.ReadToFollowing("Bootloader");
                reader.ReadToFollowing("Type");
                BtldrType = reader.ReadString();

                reader.ReadToFollowing("Revision");
                string rev = reader.ReadString();
                // Single-digit minor and revision parts get a leading zero, while major stays as
                // read. Example: Major 2, Minor 5, Revision 13 give "2.05.13".
                if (rev.Length == 1)
                {
                    rev = "0" + rev;
                }
                reader.ReadToFollowing("Minor");
                string minor = reader.ReadString();
                if (minor.Length == 1)
                {
                    minor = "0" + minor;
                }
                reader.ReadToFollowing("Major");
                string major = reader.ReadString();
                BtldVersion = major + "." + minor + "." + rev;
                L.Info(msg => "ReadSystemInfo.xml reads Bootloader Type: " + BtldrType, msg => "Bootloader Version: " + BtldVersion);
                _BtldVersion = BtldVersion;

                reader.ReadToFollowing("OS");
                reader.ReadToFollowing("Type");
                OSType = reader.ReadString();

                reader.ReadToFollowing("Revision");
                string OSrev = reader.ReadString();
                if (OSrev.Length == 1)
                {
                    OSrev = "0" + OSrev;
                }
                reader.ReadToFollowing("Minor");
                string OSminor = reader.ReadString();
                if (OSminor.Length == 1)
                {
                    OSminor = "0" + OSminor;
                }
                reader.ReadToFollowing("Major");
                string OSmajor = reader.ReadString();
                OSVersion = OSmajor + "." + OSminor + "." + OSrev;
                L.Info(msg => "ReadSystemInfo.xml reads OS Type: " + OSType, msg => "OS Version: " + OSVersion);
                _OSVersion = OSVersion;
            }

            return bResult;
        }

        /// <summary>
        /// Settles a working FTP mode for a SAM or SAM3 device by downloading a known file from the
        /// device's \Windows folder into the temporary folder. A non-empty download means the
        /// current mode works. Otherwise the mode is flipped and saved in the settings, and the
        /// login and download are repeated once. Any eDevType other than eSam uses the sam3 account
        /// and file. The local copy is deleted in every branch.
        /// </summary>
        public bool CheckSAMFtpMode(ref eDeviceType eDevType)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            string TempUpgradePath = FolderManager.TempUpgradePath;
            string remotepathfilename = String.Empty;
            string localpathfilename = String.Empty;

            // The transfer mode must be set before the login below. Both results are overwritten;
            // only the download decides.
            bSuccess = SetupFtpTransferMode();   // set FtpClient setting to passive

            if (eDevType == eDeviceType.eSam)
            {
                bSuccess = FtpMhClientInterop.Login(_ipaddress, "21", "sam", "sam");
                remotepathfilename = "\\Windows\\CEControl.exe";
                localpathfilename = TempUpgradePath + "\\" + "CEControl.exe";
            }
            else
            {
                bSuccess = FtpMhClientInterop.Login(_ipaddress, "21", "sam3", "sam3");
                remotepathfilename = "\\Windows\\ceconfig.h";
                localpathfilename = TempUpgradePath + "\\" + "ceconfig.h";
            }

            // in GC56 passive mode is working but with a long connection timeout (120sec). Therefore the first transfer tries are transfered with a fake active mode setting.

            bSuccess = FtpMhClientInterop.GetFile2(remotepathfilename, localpathfilename);
            // FileInfo reads the file state on first access, so a new instance is created after
            // the retry download below instead of reusing this one.
            FileInfo fileInfo = new FileInfo(localpathfilename);
            // A local file that the download did not create counts as length 0.
            long length = fileInfo.Exists ? fileInfo.Length : 0;
            if (bSuccess && (length != 0))
            {
                fileInfo.Delete();
            }
            else
            {
                int i = FtpMhClientInterop.GetFtpMode();
                if (i == FTP_MODE_ACTIVE)
                {
                    FtpMhClientInterop.SetFtpMode(FTP_MODE_PASSIVE);
                    Siemens.MelveTra.GC.Upgrade.Properties.Settings.Default.ActiveFtpMode = false;
                }
                else
                {
                    FtpMhClientInterop.SetFtpMode(FTP_MODE_ACTIVE);
                    Siemens.MelveTra.GC.Upgrade.Properties.Settings.Default.ActiveFtpMode = true;
                }

                if (eDevType == eDeviceType.eSam)
                {
                    bSuccess = FtpMhClientInterop.Login(_ipaddress, "21", "sam", "sam");
                }
                else
                {
                    bSuccess = FtpMhClientInterop.Login(_ipaddress, "21", "sam3", "sam3");
                }

                bSuccess = FtpMhClientInterop.GetFile2(remotepathfilename, localpathfilename);
                FileInfo fileInfo1 = new FileInfo(localpathfilename);
                long length1 = fileInfo1.Exists ? fileInfo1.Length : 0;
                if (!bSuccess || (length1 == 0))
                {
                    bSuccess = false;
                }
                // FileInfo.Delete does not throw when the file is absent, so this delete and the
                // one after the branch also pass when no file was downloaded.
                fileInfo1.Delete();
            }
            fileInfo.Delete();
            L.Info(msg => "CheckSAMFtpMode returns: " + bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Sends one ASCII probe datagram from local UDP port 980 to the same port on the analyzer.
        /// Returns the number of bytes sent, or 0 after a caught exception.
        /// </summary>
        public int ConnectviaUDP()
        {
            int ret = 0;
            // The UdpClient constructor runs outside the try, so a failure to bind local port 980
            // reaches the caller. Errors from Connect and Send are caught and printed to the
            // console.
            UdpClient udpClient = new UdpClient(980);  // UDP-Port 980 is the registered port for the Siemens MHP Legacy bootloader
            try
            {
                udpClient.Connect(_ipaddress, 980);
                Byte[] senddata = Encoding.ASCII.GetBytes("Is anybody there?");

                ret = udpClient.Send(senddata, senddata.Length);
                udpClient.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return ret;
        }

        /// <summary>
        /// Runs one upgrade step chosen by device type and by which flag group fFileSel fully
        /// contains. A group X counts as selected when X == (X &amp; fFileSel), so every bit of X
        /// must be set. In each device case the checks are ordered, and only the first matching
        /// group runs. eErrMsgID names the failing stage. bHasReset is set on the OS and SNE paths
        /// and when the CIM UI login fails.
        /// </summary>
        public bool HandleUpgrades(FolderManager foldermanager, eDeviceType eDevType, fFileSelection fFileSel, bool bIsBackupRestore, ref string amdfile, string toDbVersion, bool bDoConversion, out eErrMsg eErrMsgID, out bool bHasReset, bool IsBootloaderMode)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = false;
            UpgradeLog.Log("ConnectionManager::HandleUpgrades - Begin", "Device: " + eDevType, fFileSel, "BackupRestore: " + bIsBackupRestore, "AMD File: " + amdfile, "Target version: " + toDbVersion, "Convert Database: " + bDoConversion);
            bHasReset = false;
            eErrMsgID = eErrMsg.eErrNoError;

            // A global timeout from an earlier step ends the call with false while eErrMsgID still
            // says no error.
            if (Util.Timeout)
                return false;

            // Stored for the transfer and upgrade helpers, which read their file lists and paths
            // from this field rather than from a parameter.
            _foldermanager = foldermanager;

            // Database Backup and conversion is only for CacSib, CacSibCIM and Compact with CIM UI. SRAM devices cannot handle DB Backup/Restore and conversion function.
            // Requirements changed later: all devices need DB-Backup!
            if ((bIsBackupRestore || bDoConversion))
            {
                // The flag is set before the result is checked, so a failed backup is not repeated
                // on this instance. A failed backup or conversion returns
                // eErrHandleDbBackupFailed.
                if (_bIsBackupExecuted == false)
                {
                    bSuccess = BackupDb(eDevType, amdfile);
                    _bIsBackupExecuted = true;
                    // Conversion runs only after a successful backup. It rewrites amdfile through
                    // ref to the converted file, which the restore calls below then upload.
                    if (bSuccess && bDoConversion)
                        bSuccess = ConvertDb(ref amdfile, toDbVersion);

                    L.Info(msg => "HandleUpgrades / BackupDb returns: " + bSuccess);

                    if (!bSuccess)
                    {
                        eErrMsgID = eErrMsg.eErrHandleDbBackupFailed;
                        return bSuccess;
                    }
                }
            }

            // Switch to device
            switch (eDevType)
            {
                // Plain CAC SIB: database files go over FTP, followed by a restore when
                // converting. The bootloader OS upgrade and the SNE upgrade each set bHasReset.
                case eDeviceType.eMaxumCACSIB:
                    {
                        // DB Upgrade
                        if (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel))
                        {
                            bSuccess = this.TransferFilesFtp();
                            // When converting, the restore result replaces the transfer result, so
                            // the error id reflects the restore.
                            if (bDoConversion)
                                bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                            // no reset here -> reset after db conversion during backup and restore
                        }
                        // OS Upgrade via bootloader
                        else if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel))
                        {
                            bSuccess = this.MaxumCacSibOSUpgrade(fFileSel, eDevType);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleOSTransferFailed;
                            bHasReset = true;
                        }
                        //Check for CacSibSNE device
                        else if (fFileSelection.fBmpPbm == (fFileSelection.fBmpPbm & fFileSel))
                        {
                            bSuccess = this.MaxumCacSibSNEUpgrade(fFileSel);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleSNETransferFailed;
                            bHasReset = true;
                        }

                        break;
                    }

                // CIM full board: the database group here is fCIMDbBcl, and the OS path is
                // fCIMOSComponents through MaxumCIMOSUpgrade, which then waits for FTP on port 21.
                case eDeviceType.eMaxumCIMFull:
                    {
                        // DB Upgrade
                        if (fFileSelection.fCIMDbBcl == (fFileSelection.fCIMDbBcl & fFileSel))
                        {
                            bSuccess = this.TransferFilesFtp();
                            if (bDoConversion)
                                bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                            // no reset here -> reset after db conversion during backup and restore
                            break;
                        }
                        // OS Upgrade via bootloader
                        else if (fFileSelection.fCIMOSComponents == (fFileSelection.fCIMOSComponents & fFileSel))
                        {
                            bSuccess = this.MaxumCIMOSUpgrade(fFileSel, eDevType);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleOSTransferFailed;
                            bHasReset = true;
                            break;
                        }
                        break;
                    }

                // Board with a CIM UI and emulated SNE: each path logs into the CIM UI on port
                // 50021 first. If that login fails, the step counts as done, with bHasReset set
                // and success, and nothing is transferred.
                case eDeviceType.eMaxumEmSNECIM:
                    {
                        if (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel)) // DB Upgrade

                        {
                            if (TryLogintoCIM())
                            {
                                // Order for a database upgrade: files over FTP, then the restore
                                // of the converted database, then the configuration file to the
                                // CIM UI. Each stage runs only if the one before it succeeded.
                                bSuccess = this.TransferFilesFtp();
                                if (bSuccess && bDoConversion)
                                    bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                                if (bSuccess)
                                    bSuccess = this.TransferFilesFtpToCIMUI();
                                if (!bSuccess)
                                    eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                                // no reset here -> reset after db conversion during backup and restore
                            }
                            else
                            {
                                // Reported as success so that the caller continues with the reset
                                // logic instead of an error message.
                                bHasReset = true;
                                bSuccess = true;
                            }
                        }
                        // OS Upgrade via bootloader
                        else if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel))
                        {
                            if (TryLogintoCIM())
                            {
                                bSuccess = this.MaxumCacSibOSUpgrade(fFileSel, eDevType);
                                if (!bSuccess)
                                    eErrMsgID = eErrMsg.eErrHandleOSTransferFailed;
                                bHasReset = true;
                            }
                            else
                            {
                                bHasReset = true;
                                bSuccess = true;
                            }
                        }


                        // OS Upgrade via UI -> Workspace = NULL, Session = NULL, Transfer UI Files, Transfer HW OS files, Open Workspace, Open Session, Sb1 Update

                        else if (fFileSelection.fCIMOSComponents == (fFileSelection.fCIMOSComponents & fFileSel))
                        {
                            // The CIM UI transfer result is replaced by the OS upgrade result, so
                            // only the OS upgrade decides success and the error id.
                            bSuccess = this.TransferFilesFtpToCIMUI();
                            bSuccess = this.MaxumCIMOSUpgrade(fFileSel, eDevType);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleCIMOSTransferFailed;
                            bHasReset = true;
                        }
                        break;
                    }
                // Same as the emulated-SNE CIM case, plus a hardware SNE path through
                // MaxumCacSibSNEUpgrade.
                case eDeviceType.eMaxumCACSIBCIM:
                    {
                        if (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel)) // DB Upgrade
                        {
                            if (TryLogintoCIM())
                            {
                                bSuccess = this.TransferFilesFtp();
                                if (bSuccess && bDoConversion)
                                    bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);

                                if (bSuccess)
                                    bSuccess = this.TransferFilesFtpToCIMUI();
                                if (!bSuccess)
                                    eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                                // no reset here -> reset after db conversion during backup and restore
                            }
                            else
                            {
                                bHasReset = true;
                                bSuccess = true;
                            }
                        }
                        // OS Upgrade via bootloader
                        else if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel))
                        {
                            if (TryLogintoCIM())
                            {
                                bSuccess = this.MaxumCacSibOSUpgrade(fFileSel, eDevType);
                                if (!bSuccess)
                                    eErrMsgID = eErrMsg.eErrHandleOSTransferFailed;
                                bHasReset = true;
                            }
                            else
                            {
                                bHasReset = true;
                                bSuccess = true;
                            }
                        }
                        //Check for CacSibSNE device
                        else if (fFileSelection.fBmpPbm == (fFileSelection.fBmpPbm & fFileSel))
                        {
                            bSuccess = this.MaxumCacSibSNEUpgrade(fFileSel);
                            bHasReset = true;
                        }
                        // OS Upgrade via UI
                        else if (fFileSelection.fCIMOSComponents == (fFileSelection.fCIMOSComponents & fFileSel))
                        {
                            bSuccess = this.TransferFilesFtpToCIMUI();
                            bSuccess = this.MaxumCIMOSUpgrade(fFileSel, eDevType);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleCIMOSTransferFailed;
                            bHasReset = true;
                        }
                        break;

                    }
                // Compact: database and bootloader-OS selections share one path. Outside
                // bootloader mode the maxup command-file upgrade runs; in bootloader mode the FTP
                // flash upgrade runs and sets bHasReset.
                case eDeviceType.eMaxumCompact:
                    {
                        // DB and/or OS Upgrade via bootloader
                        if ((fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel)
                            || fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel)))
                        {
                            // IsBootloaderMode comes from the caller and is not checked against
                            // the detected state here.
                            if(!IsBootloaderMode)
                                bSuccess = this.MaxumCompactDbOSUpgrade(fFileSel);
                            else
                            {
                                bSuccess = this.MaxumCompactFlashUpgrade();
                                bHasReset = true;
                            }
                            if (bDoConversion)
                                bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                            // no reset here -> reset after db conversion during backup and restore
                        }
                        //Check for Compact SNE device
                        else if (fFileSelection.fBmpPbm == (fFileSelection.fBmpPbm & fFileSel))
                        {
                            // A specific SNE error id from the helper, such as a subnet mismatch,
                            // is passed on. A failure without an id maps to
                            // eErrHandleSNETransferFailed.
                            eErrMsg eErrMsgIDSNE = eErrMsg.eErrNoError;
                            bSuccess = this.MaxumCompactSRAMSNEUpgrade(fFileSel, out eErrMsgIDSNE);
                            if (!bSuccess)
                            {
                                if (eErrMsgIDSNE == eErrMsg.eErrNoError)
                                    eErrMsgID = eErrMsg.eErrHandleSNETransferFailed;
                                else
                                    eErrMsgID = eErrMsgIDSNE;
                            }
                            bHasReset = true;
                        }
                        break;
                    }
                // Compact with CIM UI: the compact command-file upgrade runs on the CIM file list,
                // and the CIM UI receives its configuration file after a successful restore.
                case eDeviceType.eMaxumCompactCIM:
                    {
                        // DB and/or OS Upgrade via bootloader
                        if ((fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel)
                            || fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel)))
                        {
                            if (TryLogintoCIM())
                            {
                                bSuccess = this.MaxumCompactCIMDbOSUpgrade(fFileSel); // Flash Files from maxum to maxumcim dir
                                if (bSuccess && bDoConversion)
                                    bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                                if (bSuccess)
                                    bSuccess = this.TransferFilesFtpToCIMUI();
                                if (!bSuccess)
                                    eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                                // no reset here -> reset after db conversion during backup and restore
                            }
                            else
                            {
                                bHasReset = true;
                                bSuccess = true;
                            }
                        }
                        //Check for Compact CIM SNE device
                        else if (fFileSelection.fBmpPbm == (fFileSelection.fBmpPbm & fFileSel))
                        {
                            bSuccess = this.MaxumCompactSRAMCIMSNEUpgrade(fFileSel);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleSNETransferFailed;
                            bHasReset = true;
                        }
                        // OS Upgrade via UI
                        else if (fFileSelection.fCIMOSComponents == (fFileSelection.fCIMOSComponents & fFileSel))
                        {
                            bSuccess = this.TransferFilesFtpToCIMUI();
                            bSuccess = this.MaxumCIMOSUpgrade(fFileSel, eDevType);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleCIMOSTransferFailed;
                            bHasReset = true;
                        }
                        break;
                    }
                // SRAM analyzer: database and OS go through maxup command files, and the
                // conversion flag also decides whether the helper writes the database section
                // sizes itself.
                case eDeviceType.eMaxumSRAM:
                    {
                        // DB and/or OS Upgrade via TFTP
                        if ((fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel)
                            || fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel)))
                        {
                            bSuccess = this.MaxumSRAMDbOSUpgrade(fFileSel, bDoConversion);   
                            if(bDoConversion)
                                bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                            // no reset here -> reset after db conversion during backup and restore
                        }
                        //Check for SRAM SNE device
                        else if (fFileSelection.fBmpPbm == (fFileSelection.fBmpPbm & fFileSel))
                        {
                            eErrMsg eErrMsgIDSNE = eErrMsg.eErrNoError;
                            bSuccess = this.MaxumCompactSRAMSNEUpgrade(fFileSel, out eErrMsgIDSNE);
                            if (!bSuccess)
                            {
                                if (eErrMsgIDSNE == eErrMsg.eErrNoError)
                                    eErrMsgID = eErrMsg.eErrHandleSNETransferFailed;
                                else
                                    eErrMsgID = eErrMsgIDSNE;
                            }
                            bHasReset = true;
                        }
                        break;
                    }
                // SRAM with CIM UI: same helper on the CIM file list, behind a successful CIM UI
                // login.
                case eDeviceType.eMaxumSRAMCIM:
                    {
                        // DB and/or OS Upgrade via bootloader
                        if ((fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel)
                            || fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel)))
                        {
                            if (TryLogintoCIM())
                            {
                                bSuccess = this.MaxumSRAMCIMDbOSUpgrade(fFileSel, bDoConversion); // Flash Files from maxum to maxumcim dir
                                if (bDoConversion)
                                    bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                                // The CIM UI transfer runs whatever the upgrade and restore
                                // returned, and its result alone decides success here.
                                bSuccess = this.TransferFilesFtpToCIMUI();
                                if (!bSuccess)
                                    eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                                // no reset here -> reset after db conversion during backup and restore
                            }
                            else
                            {
                                bHasReset = true;
                                bSuccess = true;
                            }
                        }
                        //Check for SRAMCIM SNE device
                        else if (fFileSelection.fBmpPbm == (fFileSelection.fBmpPbm & fFileSel))
                        {
                            bSuccess = this.MaxumCompactSRAMCIMSNEUpgrade(fFileSel);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleSNETransferFailed;
                            bHasReset = true;
                        }
                        // OS Upgrade via UI
                        else if (fFileSelection.fCIMOSComponents == (fFileSelection.fCIMOSComponents & fFileSel))
                        {
                            bSuccess = this.TransferFilesFtpToCIMUI();
                            bSuccess = this.MaxumCIMOSUpgrade(fFileSel, eDevType);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleCIMOSTransferFailed;
                            bHasReset = true;
                        }
                        break;
                    }
                // SIB3 cases follow the plain CAC SIB pattern: database over FTP, bootloader OS,
                // then hardware SNE.
                case eDeviceType.eMaxumSIB3:
                    {
                        // DB Upgrade
                        if (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel))
                        {
                            bSuccess = this.TransferFilesFtp();
                            if (bDoConversion)
                                bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                            // no reset here -> reset after db conversion during backup and restore
                        }
                        // OS Upgrade via bootloader
                        else if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel))
                        {
                            bSuccess = this.MaxumCacSibOSUpgrade(fFileSel, eDevType);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleOSTransferFailed;
                            bHasReset = true;
                        }

                        // Check for Sib3 SNE device
                        else if (fFileSelection.fBmpPbm == (fFileSelection.fBmpPbm & fFileSel))
                        {
                            bSuccess = this.MaxumCacSibSNEUpgrade(fFileSel);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleSNETransferFailed;
                            bHasReset = true;
                        }

                        break;
                    }

                // The emulated-SNE SIB3 case has database and bootloader OS paths only; an SNE
                // selection leaves bSuccess false.
                case eDeviceType.eMaxumEmSNESIB3:
                    {
                        // DB Upgrade
                        if (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel))
                        {
                            bSuccess = this.TransferFilesFtp();
                            if (bDoConversion)
                                bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                            // no reset here -> reset after db conversion during backup and restore
                        }
                        // OS Upgrade via bootloader
                        else if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel))
                        {
                            bSuccess = this.MaxumCacSibOSUpgrade(fFileSel, eDevType);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleOSTransferFailed;
                            bHasReset = true;
                        }
                        break;
                    }
                // SIB3 with CIM UI repeats the CACSIBCIM pattern. In its database path, the CIM UI
                // transfer result alone decides success.
                case eDeviceType.eMaxumSIB3CIM:
                    {
                        // DB Upgrade
                        if (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel))
                        {
                            if (TryLogintoCIM())
                            {
                                bSuccess = this.TransferFilesFtp();
                                if (bDoConversion)
                                    bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                                bSuccess = this.TransferFilesFtpToCIMUI();
                                if (!bSuccess)
                                    eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                                // no reset here -> reset after db conversion during backup and restore
                            }
                            else
                            {
                                bHasReset = true;
                                bSuccess = true;
                            }
                        }
                        // OS Upgrade via bootloader
                        else if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel))
                        {
                            if (TryLogintoCIM())
                            {
                                bSuccess = this.MaxumCacSibOSUpgrade(fFileSel, eDevType);
                                if (!bSuccess)
                                    eErrMsgID = eErrMsg.eErrHandleOSTransferFailed;
                                bHasReset = true;
                            }
                            else
                            {
                                bHasReset = true;
                                bSuccess = true;
                            }
                        }

                        // Check for Sib3 SNE device
                        else if (fFileSelection.fBmpPbm == (fFileSelection.fBmpPbm & fFileSel))
                        {
                            bSuccess = this.MaxumCacSibSNEUpgrade(fFileSel);
                            bHasReset = true;
                        }

                        // OS Upgrade via UI
                        else if (fFileSelection.fCIMOSComponents == (fFileSelection.fCIMOSComponents & fFileSel))
                        {
                            bSuccess = this.TransferFilesFtpToCIMUI();
                            bSuccess = this.MaxumCIMOSUpgrade(fFileSel, eDevType);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleCIMOSTransferFailed;
                            bHasReset = true;
                        }

                        break;
                    }
                case eDeviceType.eMaxumEmSNESIB3CIM:
                    {
                        // DB Upgrade
                        if (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel))
                        {
                            if (TryLogintoCIM())
                            {
                                bSuccess = this.TransferFilesFtp();
                                if (bDoConversion)
                                    bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                                bSuccess = this.TransferFilesFtpToCIMUI();
                                if (!bSuccess)
                                    eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                                // no reset here -> reset after db conversion during backup and restore
                            }
                            else
                            {
                                bHasReset = true;
                                bSuccess = true;
                            }
                        }
                        // OS Upgrade via bootloader
                        else if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel))
                        {
                            if (TryLogintoCIM())
                            {
                                bSuccess = this.MaxumCacSibOSUpgrade(fFileSel, eDevType);
                                if (!bSuccess)
                                    eErrMsgID = eErrMsg.eErrHandleOSTransferFailed;
                                bHasReset = true;
                            }
                            else
                            {
                                bHasReset = true;
                                bSuccess = true;
                            }
                        }

                        // OS Upgrade via UI
                        else if (fFileSelection.fCIMOSComponents == (fFileSelection.fCIMOSComponents & fFileSel))
                        {
                            bSuccess = this.TransferFilesFtpToCIMUI();
                            bSuccess = this.MaxumCIMOSUpgrade(fFileSel, eDevType);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleCIMOSTransferFailed;
                            bHasReset = true;
                        }

                        break;
                    }
                // SAM devices support only the database path; any other selection leaves bSuccess
                // false.
                case eDeviceType.eSam:
                case eDeviceType.eSam3:
                    {
                        // DB Upgrade
                        if (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel)) 
                        {
                            bSuccess = this.TransferFilesFtp();
                            if (bDoConversion)
                                bSuccess = this.RestoreDb(eDevType, amdfile, toDbVersion, bDoConversion);
                            if (!bSuccess)
                                eErrMsgID = eErrMsg.eErrHandleDbTransferFailed;
                        }
                        break;
                    }
                // An unknown device type falls through with bSuccess false and no error id.
                default:
                    break;
            }

            L.Info(msg => "HandleUpgrades returns: " + bSuccess);
            UpgradeLog.Log("ConnectionManager::HandleUpgrades - End", fFileSel, "Success: " + bSuccess, "ErrorMsgId: " + eErrMsgID, "HasReset: " + bHasReset);
            return bSuccess;
        }
        /// <summary>
        /// Converts the backed-up database file to toDbVersion through the database manager and, on
        /// success, points amdfile at the converted output. A failure or an empty output name shows
        /// the conversion error message and returns false.
        /// </summary>
        public bool ConvertDb(ref string amdfile, string toDbVersion)
        {
            bool bSuccess = false;
            string outfilename = "";
            Util util = new Util();
            using (var db = new DatabaseManager(_ipaddress))
            {
                bSuccess = db.ConvertDb(amdfile, toDbVersion, ref outfilename);
                if (bSuccess)
                {
                    amdfile = outfilename;
                }
                // Both conditions report the same message, so the caller sees no difference
                // between a failed conversion and an empty output name.
                if (!bSuccess || amdfile == "")
                {
                    util.ReportErrorMessage(eErrMsg.eErrDbConversionOrRead);
                    return false;
                }
            }
            return bSuccess;
        }
        /// <summary>
        /// Uploads every entry of the folder manager's FtpList over a port-21 session. Each remote
        /// file is deleted first, a failed delete is only logged, and a failed upload stops the
        /// loop. Afterwards each remote size is compared with the size stored in the list item, and
        /// the list is cleared once validation is done.
        /// </summary>
        public bool TransferFilesFtp()
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            // Clears the bootloader status line in the dialog so only the transfer messages show.
            _vm.MessageBtldr = "";

            if (Util.Timeout)
                return false;

            bool bSuccess = LoginWithPort21();

            if (bSuccess)
            {
                int iPercentPerFile = 10;
                // Progress per file is 100 / count with integer division; three files report 33,
                // 66 and 99 percent. An empty list keeps the default of 10, skips both loops and
                // returns the login result.
                if (_foldermanager.FtpList.Count() > 0)
                {
                    iPercentPerFile = 100 / _foldermanager.FtpList.Count();
                }
                int iFileCount = 1;

                foreach (FtpFileListItem item in _foldermanager.FtpList)
                {
                    _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_TransferFilesStatusMessage", "Transfer of {0} ... \n(File {1} of {2})", item.RemoteFileName, iFileCount, _foldermanager.FtpList.Count());

                    // Progress is reported before the upload, with the number of files already
                    // sent plus one.
                    _worker.ReportProgress(iPercentPerFile * iFileCount);

                    if (Util.Timeout)
                        return false;

                    string LocalPathFileName = item.LocalPath + "\\" + item.FileName;
                    string RemotePathFileName = "/" + item.RemotePath + "/" + item.RemoteFileName;

                    // The existing remote copy is removed first; a failed delete is logged and the
                    // upload still runs.
                    bSuccess = FtpMhClientInterop.DelFile2(RemotePathFileName);

                    if (!bSuccess)
                    {
                        L.Error(msg => "TransferFilesFtp: delete of file: " + item.RemotePath + "/" + item.RemoteFileName + " fails !");
                    }
                    else
                    {
                        L.Info(msg => "TransferFilesFtp: delete of file: " + item.RemotePath + "/" + item.RemoteFileName + " successful !");
                    }
                    // Send all files with replacements to the device

                    bSuccess = FtpMhClientInterop.PutFile2(RemotePathFileName, LocalPathFileName);

                    // A failed upload ends the loop and the method returns false before
                    // validation, so FtpList keeps its entries.
                    if (!bSuccess)
                    {
                        L.Error(msg => "TransferFilesFtp: transfer of file: " + item.FileName + " to /" + item.RemotePath + "/" + item.RemoteFileName + " fails !");
                        break;
                    }
                    else
                    {
                        L.Info(msg => "TransferFilesFtp: transfer of file: " + item.FileName + " to /" + item.RemotePath + "/" + item.RemoteFileName + " successful !");
                        iFileCount++;
                    }

                }
                L.Info(msg => "TransferFilesFtp after PutFile returns: " + bSuccess);
                if (!bSuccess)
                {
                    return bSuccess;
                }

                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_TransferFilesValidate", "Validate transferred files ...");
                _vm.IndeterminedProgress = true;

                foreach (FtpFileListItem item in _foldermanager.FtpList)  // Check size of each transferred file to make sure everythink went well
                {
                    if (Util.Timeout)
                        return false;

                    long fileSize = 0;
                    // A file whose size query fails is not flagged. Only a successful query that
                    // returns a different size fails validation.
                    if (FtpMhClientInterop.GetFileSizeMh2("/" + item.RemotePath + "/" + item.RemoteFileName, ref fileSize))
                    {
                        if (fileSize != item.FileSize)
                        {
                            bSuccess = false;
                            break;
                        }
                    }
                }
                _vm.IndeterminedProgress = false;
                L.Info(msg => "TransferFilesFtp after GetFileSize returns: " + bSuccess);
                // Cleared only after full validation. An early return on timeout or failure leaves
                // the list for the caller.
                _foldermanager.FtpList.Clear();
            }
            return bSuccess;
        }

        // Transfer NBU HW installation files to CIMUI for updating the device BEFORE Maxum II OS upgrade
        public bool TransferFilesFtpToCIMUI(bool bAreSNEFiles = false)
        {
            // Sends files to the CIM UI. Any open session is closed and a new one opened on port
            // 50021 first.
            CS3Trace L = OBJECT.CS3Trace(this);
            // The default path sends one configuration file. The SNE path sends the whole FtpList
            // without deleting remote files first. The session is closed again at the normal end.
            bool bSuccess = false;

            _vm.MessageBtldr = "";

            if (Util.Timeout)
                return false;

            // Close FTP connection from analyzer via db or maxup port 21 connection
            bSuccess = CloseFtpConnection();

            // Reconnect via cimui port 50021 connection
            bSuccess = LoginWithPort50021();


            if (!bSuccess)
                return bSuccess;

            if (!bAreSNEFiles)
            {
                // Takes the third entry of MaxumCIMUIDBFileList (index 2); ElementAt throws
                // ArgumentOutOfRangeException when the list has fewer than three entries. The
                // local file lives under UpgradePathCIMUI and is always stored under one fixed
                // remote name.
                string filename = _foldermanager.MaxumCIMUIDBFileList.ElementAt(2);
                string LocalPathFileName = _foldermanager.UpgradePathCIMUI;
                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_TransferFilesStatusMessage", "Transfer of {0} ... \n(File {1} of {2})", filename, "1", "1");
                _worker.ReportProgress(50);

                // Send file
                bSuccess = FtpMhClientInterop.PutFile2("/FlashDisk/polysh4.cfg", LocalPathFileName + "/" + filename);

                if (!bSuccess)
                {
                    L.Error(msg => "TransferFilesFtpToCIMUI: transfer of file: " + filename + " to /FlashDisk/polysh4.cfg fails !");
                }
                else
                {
                    L.Info(msg => "TransferFilesFtpToCIMUI: transfer of file: " + filename + " to /FlashDisk/polysh4.cfg successful !");
                }

                L.Info(msg => "TransferFilesFtpToCIMUI after PutFile returns: " + bSuccess);

                if (!bSuccess)
                {
                    return false;
                }

                if (Util.Timeout)
                    return false;

                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_TransferFilesValidate", "Validate transferred files ...");
                _vm.IndeterminedProgress = true;

                long fileSize = 0;
                bSuccess = false;
                // The local length comes from FileInfo.Length, which throws FileNotFoundException
                // when the file is missing. The result is true only when the size query succeeds
                // and both sizes match.
                FileInfo fileInfo = new FileInfo(LocalPathFileName + "/" + filename);
                long a = fileInfo.Length;
                if (FtpMhClientInterop.GetFileSizeMh2("/FlashDisk/polysh4.cfg", ref fileSize))
                {
                    if (fileSize != a)
                    {
                        bSuccess = false;
                    }
                    else
                    {
                        bSuccess = true;
                    }
                }
            }
            else
            {
                // Same per-file progress scheme as TransferFilesFtp: 100 / count per file, or 10
                // for an empty list.
                int iPercentPerFile = 10;
                if (_foldermanager.FtpList.Count() > 0)
                {
                    iPercentPerFile = 100 / _foldermanager.FtpList.Count();
                }
                int iFileCount = 1;

                foreach (FtpFileListItem item in _foldermanager.FtpList)
                {
                    _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_TransferFilesStatusMessage", "Transfer of {0} ... \n(File {1} of {2})", item.RemoteFileName, iFileCount, _foldermanager.FtpList.Count());

                    _worker.ReportProgress(iPercentPerFile * iFileCount);

                    if (Util.Timeout)
                        return false;

                    string LocalPathFileName = item.LocalPath + "\\" + item.FileName;
                    string RemotePathFileName = "/" + item.RemotePath + "/" + item.RemoteFileName;

                    bSuccess = FtpMhClientInterop.PutFile2(RemotePathFileName, LocalPathFileName);

                    if (!bSuccess)
                    {
                        L.Error(msg => "TransferFilesFtpToCIMUI: transfer of file: " + item.FileName + " to /" + item.RemotePath + "/" + item.RemoteFileName + " fails !");
                        break;
                    }
                    else
                    {
                        L.Info(msg => "TransferFilesFtpToCIMUI: transfer of file: " + item.FileName + " to /" + item.RemotePath + "/" + item.RemoteFileName + " successful !");
                        iFileCount++;
                    }
                }

                L.Info(msg => "TransferFilesFtpToCIMUI after PutFile returns: " + bSuccess);

                if (!bSuccess)
                {
                    return false;
                }

                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_TransferFilesValidate", "Validate transferred files ...");
                _vm.IndeterminedProgress = true;

                foreach (FtpFileListItem item in _foldermanager.FtpList)  // Check size of each transferred file to make sure everythink went well
                {
                    if (Util.Timeout)
                        return false;

                    long fileSize = 0;
                    if (FtpMhClientInterop.GetFileSizeMh2("/" + item.RemotePath + "/" + item.RemoteFileName, ref fileSize))
                    {
                        if (fileSize != item.FileSize)
                        {
                            bSuccess = false;
                            break;
                        }
                    }
                }
                _foldermanager.FtpList.Clear();
            }

            _vm.IndeterminedProgress = false;
            L.Info(msg => "TransferFilesFtpToCIMUI after GetFileSize returns: " + bSuccess);
            // Closes the port-50021 session at the end, so the next FTP user logs in again on its
            // own port.
            CloseFtpConnection();
            return bSuccess;
        }

        /// <summary>
        /// Saves the running database to flash, waits for that save, then downloads the database
        /// file into amdfile. SRAM and compact types first get a FlashStatus table created. A
        /// failed flash save or wait returns false before the download.
        /// </summary>
        public bool BackupDb(eDeviceType eDevType, string amdfile)
        {
            CS3Trace L = OBJECT.CS3Trace(this);

            bool bSuccess = true;
            bSuccess = LoginWithPort21();
            // One database manager serves the table creation, the flash save and the wait. It is
            // disposed before the file download, which opens its own connections.
            using (var db = new DatabaseManager(_ipaddress))
            {
                switch (eDevType)
                {
                    case eDeviceType.eMaxumSRAM:
                    case eDeviceType.eMaxumSRAMCIM:
                    case eDeviceType.eMaxumCompact:
                    case eDeviceType.eMaxumCompactCIM:
                        {
                            // Create FlashStatus table in database, because legacy databases dont have this table
                            bSuccess = db.CreateFlashStatus();
                            L.Info(msg => "CreateFlashStatus returns: " + bSuccess);
                            break;
                        }
                    default:
                        break;
                }
                // save database from database to flash
                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveDbFlashMessage", "Save database to Flash ...");
                _worker.ReportProgress(20);
                _vm.IndeterminedProgress = true;
                // The flash save runs for every type; its false result ends the backup here.
                bSuccess = db.SaveDbToFlash();
                L.Info(msg => "SaveDbToFlash returns: " + bSuccess);
                if (!bSuccess)
                    return false;
                else
                    _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveDbFlashWaitMessage", "Save database to Flash. \nWaiting to be ready ...");
                _worker.ReportProgress(60);
                // A false result from the wait also ends the backup, before any file is
                // downloaded.
                bSuccess = db.WaitForFlashStatus();
                if (!bSuccess)
                    return false;

                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_BackupDbMessage", "Backup database from analyzer ...");
                _worker.ReportProgress(40);
            }
            //Backup DB
            bSuccess = BackupAMDFile(eDevType, amdfile); // call directly amd file backup instead of amd file create
            _vm.IndeterminedProgress = false;
            return bSuccess;
        }

        /// <summary>
        /// Uploads amdfile to the analyzer through RestoreAMDFile in software-upgrade mode, so CAC,
        /// SIB and CIM types reuse the load-file name kept from the backup. A failure shows the
        /// restore error message and returns false.
        /// </summary>
        public bool RestoreDb(eDeviceType eDevType, string amdfile, string ToDbVersion, bool bDoConversion)
        {
            bool bSuccess = false;

            _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_RestoreDbMessage", "Restore database to analyzer ...");
            _vm.IndeterminedProgress = true;

            Util util = new Util();
            // Restore Db
            _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_RestoreDbMessage", "Restore database to analyzer ...");
            // The true argument selects the software-upgrade branch of RestoreAMDFile for every
            // device type.
            bSuccess = RestoreAMDFile(eDevType, amdfile, true);
            _vm.Message = "";
            _vm.IndeterminedProgress = false;
            if (!bSuccess)
            {
                util.ReportErrorMessage(eErrMsg.eErrDbRestoreFailed);
                return false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Downloads the non-empty debug logs into localfolder over the session that is already
        /// open, and closes it at the end. Compact types keep boot and debug logs in the FTP root;
        /// all other types keep two serial logs under \FlashDisk. The files are counted by size
        /// first and then fetched one per loop pass. localfolder is joined by plain concatenation,
        /// so it needs a trailing separator.
        /// </summary>
        public bool GetDebugLogFiles(eDeviceType eDevType, string localfolder)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = false;

            if (Util.Timeout)
                return false;


            int iFileCount = 0;
            string strPathSerialLogBegin = "SerialLog1.txt";
            string strPathSerialLogEnd = "SerialLog0.txt";
            string strPathBoot2Log = "boot2.log";
            string strPathBoot1Log = "boot1.log";
            string strPathDebug2Log = "debug2.log";
            string strPathDebug1Log = "debug1.log";

            bool bExistsBoot2Log = false;
            bool bExistsBoot1Log = false;
            bool bExistsDebug2Log = false;
            bool bExistsDebug1Log = false;
            bool bExistsSerialLog0 = false;

            long fileSize = 0;

            switch (eDevType)
            {
                case eDeviceType.eMaxumCompact:
                case eDeviceType.eMaxumCompactCIM:
                    {
                        if (FtpMhClientInterop.GetFileSizeMh2(strPathBoot2Log, ref fileSize))
                        {
                            if (fileSize > 0)
                            {
                                bExistsBoot2Log = true;
                                iFileCount++;
                            }
                        }
                        if (FtpMhClientInterop.GetFileSizeMh2(strPathBoot1Log, ref fileSize))
                        {
                            if (fileSize > 0)
                            {
                                bExistsBoot1Log = true;
                                iFileCount++;
                            }
                        }
                        if (FtpMhClientInterop.GetFileSizeMh2(strPathDebug2Log, ref fileSize))
                        {
                            if (fileSize > 0)
                            {
                                bExistsDebug2Log = true;
                                iFileCount++;
                            }
                        }
                        if (FtpMhClientInterop.GetFileSizeMh2(strPathDebug1Log, ref fileSize))
                        {
                            if (fileSize > 0)
                            {
                                bExistsDebug1Log = true;
                                iFileCount++;
                            }
                        }
                        break;
                    }
                default:
                    {
                        string remotefilename1 = "\\FlashDisk\\" + strPathSerialLogBegin;
                        if (FtpMhClientInterop.GetFileSizeMh2(remotefilename1, ref fileSize))
                        {
                            if (fileSize > 0)
                            {
                                iFileCount++;
                            }
                            fileSize = 0;
                        }

                        string remotefilename0 = "\\FlashDisk\\" + strPathSerialLogEnd;
                        if (FtpMhClientInterop.GetFileSizeMh2(remotefilename0, ref fileSize))
                        {
                            if (fileSize > 0)
                            {
                                bExistsSerialLog0 = true;
                                iFileCount++;
                            }
                            fileSize = 0;
                        }
                        break;
                    }
            }
            // Percent per file is 100 / count; four compact logs report 25, 50, 75 and 100.
            int iPercentPerFile = 10;
            if (iFileCount > 0)
                iPercentPerFile = 100 / iFileCount;
            int iFileCounter = 1;

            // The pass count equals the number of non-empty files. Each pass fetches the first
            // file whose flag is still set and clears that flag, so every counted file is fetched
            // once. With no file found the loop does not run and the method returns false.
            for (int i = 0; i < iFileCount; i++)
            {
                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ReadDebugLogs", "Reading debug log files from analyzer \n(File {0} of {1})", iFileCounter, iFileCount);

                _worker.ReportProgress(iPercentPerFile * iFileCounter);

                if (Util.Timeout)
                    return false;

                // eMaxumCompact and eMaxumCompactCIM use the boot/debug branch, matching the
                // files counted above.
                if (eDevType != eDeviceType.eMaxumCompact && eDevType != eDeviceType.eMaxumCompactCIM)
                {
                    // SerialLog0 is fetched first when it exists, and SerialLog1 after it.
                    if (bExistsSerialLog0)
                    {
                        bSuccess = FtpMhClientInterop.GetFile2("\\FlashDisk\\" + strPathSerialLogEnd, localfolder + strPathSerialLogEnd);
                        bExistsSerialLog0 = false;
                    }
                    else
                    {
                        bSuccess = FtpMhClientInterop.GetFile2("\\FlashDisk\\" + strPathSerialLogBegin, localfolder + strPathSerialLogBegin);
                    }
                }
                else
                {
                    if (bExistsBoot2Log)
                    {
                        bSuccess = FtpMhClientInterop.GetFile2(strPathBoot2Log, localfolder + strPathBoot2Log);
                        bExistsBoot2Log = false;
                    }
                    else if (bExistsBoot1Log)
                    {
                        bSuccess = FtpMhClientInterop.GetFile2(strPathBoot1Log, localfolder + strPathBoot1Log);
                        bExistsBoot1Log = false;
                    }
                    else if (bExistsDebug2Log)
                    {
                        bSuccess = FtpMhClientInterop.GetFile2(strPathDebug2Log, localfolder + strPathDebug2Log);
                        bExistsDebug2Log = false;
                    }
                    else if (bExistsDebug1Log)
                    {
                        bSuccess = FtpMhClientInterop.GetFile2(strPathDebug1Log, localfolder + strPathDebug1Log);
                        bExistsDebug1Log = false;
                    }
                }
                // A failed download stops the loop; the files fetched so far stay in localfolder.
                if (!bSuccess)
                    break;

                iFileCounter++;
            }

            L.Info(msg => "GetDebugLogFiles returns: " + bSuccess);
            CloseFtpConnection();
            if (!bSuccess)
            {
                return false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Checks that every application file listed for a SAM or SAM3 device exists under
        /// \FlashDisk with a non-zero size. The first missing file sets noappFilesOnSam and ends
        /// the scan. The flag is only set here, never cleared, and the method returns true whenever
        /// it finishes.
        /// </summary>
        public bool CheckAppFilesOnSam(FolderManager foldermanager, eDeviceType eDevType, ref bool noappFilesOnSam)
        {
            List<string> FileList = new List<string>();

            if (eDevType == eDeviceType.eSam)
            {
                FileList = foldermanager.SamFileList;
            }
            else
            {
                FileList = foldermanager.Sam3FileList;
            }
            for (int i = 0; i < FileList.Count(); i++)
            {

                // length starts at 0 for each file and the query result is not checked, so a query
                // that leaves length unchanged counts the file as missing.
                long length = 0;

                FtpMhClientInterop.GetFileSizeMh2(@"\FlashDisk\" + FileList[i], ref length);

                if (length == 0)
                {
                    noappFilesOnSam = true;
                    break;
                }

            }
            return true;
        }

        /// <summary>
        /// Downloads the analyzer's database file to the local path amdfile. The remote name
        /// depends on the type: read from the database for CAC, SIB and CIM types, derived from the
        /// load-file name for compact types, and fixed for SRAM and SAM. FTP types use a port-21
        /// session with one mode-flipping retry; SRAM types use up to three maxup attempts.
        /// </summary>
        public bool BackupAMDFile(eDeviceType eDevType, string amdfile)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            UpgradeLog.Log("ConnectionManager::BackupAMDFile", eDevType, amdfile);
            bool bSuccess = false;

            string dbfile = "";
            string remotepathfilename = "";
            switch (eDevType)
            {
                case eDeviceType.eMaxumCACSIB:
                case eDeviceType.eMaxumCIMFull:
                case eDeviceType.eMaxumEmSNECIM:
                case eDeviceType.eMaxumCACSIBCIM:
                case eDeviceType.eMaxumSIB3:
                case eDeviceType.eMaxumEmSNESIB3:
                case eDeviceType.eMaxumSIB3CIM:
                case eDeviceType.eMaxumEmSNESIB3CIM:
                    {
                        using (var db = new DatabaseManager(_ipaddress))
                        {
                            // Detect loadfile
                            if (db.ReadDbLoadfile(ref dbfile, eDevType))
                            {
                                remotepathfilename = dbfile;
                            }
                        }
                        break;
                    }
                case eDeviceType.eMaxumCompact:
                case eDeviceType.eMaxumCompactCIM:
                    {
                        using (var db = new DatabaseManager(_ipaddress))
                        {
                            if (db.ReadDbLoadfile(ref dbfile, eDevType))
                            {
                                // Detect loadfile
                                remotepathfilename = dbfile;
                            }
                        }

                        // If ReadDbLoadfile fails, the name stays empty, which is neither db.dat
                        // nor a .dat name, and so becomes "db.dat".
                        if (remotepathfilename != "db.dat")
                        {
                            if (remotepathfilename.EndsWith(".dat"))
                            {
                                // Replaces the ".dat" extension with ".8", turning a load file name like
                                // "12.dat" into the on-device name "12.8".
                                remotepathfilename = remotepathfilename.Substring(0, remotepathfilename.Length - 4) + ".8"; // 12.dat to 12.8 adaption
                            }
                            else
                            {
                                remotepathfilename = "db.dat";
                            }
                        }
                        break;
                    }
                case eDeviceType.eMaxumSRAM:
                case eDeviceType.eMaxumSRAMCIM:
                    {
                        // SRAM types skip the database query and use this fixed name.
                        remotepathfilename = "12.8";
                        break;
                    }
                case eDeviceType.eSam:
                case eDeviceType.eSam3:
                    {
                        remotepathfilename = "/FlashRAID/db.dat";
                        break;
                    }
                default:
                    break;
            }

            // Remembered for RestoreAMDFile, which writes back to the same name during a software
            // upgrade.
            _dbloadfile = remotepathfilename;

            // SRAM and SRAM CIM analyzers are read through maxup; every other type goes over FTP.
            if (eDevType != eDeviceType.eMaxumSRAM && eDevType != eDeviceType.eMaxumSRAMCIM) // MAXUM and AnalyzerPC && CacSib && Compact
            {
                bSuccess = LoginWithPort21();
                if (bSuccess)
                {
                    bSuccess = FtpMhClientInterop.GetFile2(remotepathfilename, amdfile);

                    L.Info(msg => "GetFile returns: " + bSuccess, msg => " remotepathfilename: " + remotepathfilename, msg => " amdfile: " + amdfile);

                    // After a failed download the FTP mode is flipped and saved in the settings,
                    // then the session is opened again and the download retried once. For compact
                    // types the retry's result stands; for the others the size check below
                    // decides.
                    if (!bSuccess)
                    {
                        int i = FtpMhClientInterop.GetFtpMode();
                        if (i == FTP_MODE_ACTIVE)
                        {
                            FtpMhClientInterop.SetFtpMode(FTP_MODE_PASSIVE);
                            Siemens.MelveTra.GC.Upgrade.Properties.Settings.Default.ActiveFtpMode = false;
                        }
                        else
                        {
                            FtpMhClientInterop.SetFtpMode(FTP_MODE_ACTIVE);
                            Siemens.MelveTra.GC.Upgrade.Properties.Settings.Default.ActiveFtpMode = true;
                        }
                        bSuccess = LoginWithPort21();
                        bSuccess = FtpMhClientInterop.GetFile2(remotepathfilename, amdfile);
                    }
                    switch (eDevType)
                    {
                        case eDeviceType.eMaxumCompact:
                        case eDeviceType.eMaxumCompactCIM:
                            {
                                break;
                            }
                        default:
                            {
                                /* If transfer fails ever a false success is returned add file size check to prevent false success */

                                long remoteFilesize = 0;
                                // Here the size check decides the result: remote and local sizes
                                // must be equal and both non-zero. A remote 4096 with a local 0
                                // gives false. FileInfo.Length throws FileNotFoundException when
                                // no local file was written.
                                bSuccess = FtpMhClientInterop.GetFileSizeMh2(remotepathfilename, ref remoteFilesize);
                                FileInfo fileInfo = new FileInfo(amdfile);
                                long localFilesize = fileInfo.Length;
                                if (!((remoteFilesize == localFilesize) && (remoteFilesize != 0) && (localFilesize != 0)))
                                {
                                    bSuccess = false;
                                }
                                break;
                            }
                    }
                }
            }
            else   // MAXUM II
            {
                // retry method to establish Devices Bootloader or Tftp connection

                for (int iRetry = 0; iRetry < 3 && bSuccess == false; iRetry++)
                {
                    // gc56 fix: for certain networks this is too fast. Under these circumstances RequestTftpPUT of maxupfunctions3_0_0.cs will query for State really fast which results information of old Bootloader.
                    // Even if the device has a new image uploaded. Thus breaking the current connection leads to a more reliable state.
                    bSuccess = LoginWithMaxup();

                    L.Info(msg => "MaxupConnectToServer returns: " + bSuccess);

                    // A 2 s pause follows the maxup connect before the file request. A failed
                    // attempt closes maxup and waits 10 s, so three failures spend about 36 s in
                    // pauses alone.
                    Util.ThreadSleep(2000, "ConnectionManager.BackupAMDFile.AfterConnect");
                    bSuccess = MaxupDllInterop.MaxupGetFile(remotepathfilename, amdfile);

                    L.Info(msg => "MaxupGetFile returns: " + bSuccess, msg => " remotepathfilename: " + remotepathfilename, msg => " amdfile: " + amdfile);

                    if (!bSuccess)
                    {
                        MaxupDllInterop.MaxupClose();
                        Util.ThreadSleep(10000, "ConnectionManager.BackupAMDFile.AfterSuccess");
                    }
                    else
                    {
                        MaxupDllInterop.MaxupClose();
                    }
                }
            }
            if (bSuccess)
            {
                L.Info(msg => "BackupAMDFile successful ");
            }
            else
            {
                L.Error(msg => "BackupAMDFile fails !");
            }
            UpgradeLog.Log("ConnectionManager::BackupAMDFile", "Success: " + bSuccess);
            return bSuccess;
        }
        /// <summary>
        /// Uploads the local database file amdfile to the analyzer, the reverse of BackupAMDFile.
        /// With IsSwUpgrade, CAC, SIB and CIM types reuse _dbloadfile, and compact and SRAM types
        /// test the database connection first. The four compact and SRAM types then load through
        /// maxup; all others use FTP with one mode-flipping retry and a size check.
        /// </summary>
        public bool RestoreAMDFile(eDeviceType eDevType, string amdfile, bool IsSwUpgrade = false)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            UpgradeLog.Log("ConnectionManager::RestoreAMDFile", eDevType, amdfile, IsSwUpgrade);
            bool bSuccess = false;

            string dbfile = "";
            string remotepathfilename = "";
            switch (eDevType)
            {
                case eDeviceType.eMaxumCACSIB:
                case eDeviceType.eMaxumCIMFull:
                case eDeviceType.eMaxumEmSNECIM:
                case eDeviceType.eMaxumCACSIBCIM:
                case eDeviceType.eMaxumSIB3:
                case eDeviceType.eMaxumEmSNESIB3:
                case eDeviceType.eMaxumSIB3CIM:
                case eDeviceType.eMaxumEmSNESIB3CIM:
                    {
                        if (IsSwUpgrade)
                        {
                            // An empty remembered name, for example when no backup ran on this
                            // instance, falls back to the fixed flash-disk database path.
                            if (_dbloadfile.Length != 0)
                            {
                                remotepathfilename = _dbloadfile;
                            }
                            else
                            {
                                remotepathfilename = "\\flashdisk\\db.dat";
                            }
                        }
                        else
                        {
                            using (var db = new DatabaseManager(_ipaddress))
                            {
                                // Detect loadfile
                                if (db.ReadDbLoadfile(ref dbfile, eDevType))
                                {
                                    remotepathfilename = dbfile;
                                }
                            }
                        }
                        break;
                    }
                case eDeviceType.eMaxumCompact:
                case eDeviceType.eMaxumSRAM:
                case eDeviceType.eMaxumCompactCIM:
                case eDeviceType.eMaxumSRAMCIM:
                    {
                        // Compact and SRAM types all restore to 12.8, while BackupAMDFile derives
                        // the compact name from the load file.
                        remotepathfilename = "12.8";
                        if (IsSwUpgrade)
                        {
                            using (var db = new DatabaseManager(_ipaddress))
                            {
                                if (db.ConnectingToDatabase())
                                { 
                                    bSuccess = true;
                                }
                                else
                                {
                                    bSuccess = false;
                                }
                            }
                        }
                        break;
                    }
                case eDeviceType.eSam:
                case eDeviceType.eSam3:
                    {
                        remotepathfilename = "\\FlashRAID\\db.dat";
                        break;
                    }
                default:
                    break;
            }

            // Compact and SRAM types, with or without CIM UI, load the database through maxup; the
            // rest go over FTP.
            if (eDevType != eDeviceType.eMaxumSRAM && eDevType != eDeviceType.eMaxumCompact && eDevType != eDeviceType.eMaxumSRAMCIM && eDevType != eDeviceType.eMaxumCompactCIM) // MAXUM and AnalyzerPC && CacSib
            {
                bSuccess = LoginWithPort21();
                if (bSuccess)
                {
                    bSuccess = FtpMhClientInterop.PutFile2(remotepathfilename, amdfile);
                    L.Info(msg => "PutFile returns: " + bSuccess, msg => " remotepathfilename: " + remotepathfilename, msg => " amdfile: " + amdfile);

                    if (!bSuccess)
                    {
                        int i = FtpMhClientInterop.GetFtpMode();
                        if (i == FTP_MODE_ACTIVE)
                        {
                            FtpMhClientInterop.SetFtpMode(FTP_MODE_PASSIVE);
                            Siemens.MelveTra.GC.Upgrade.Properties.Settings.Default.ActiveFtpMode = false;
                        }
                        else
                        {
                            FtpMhClientInterop.SetFtpMode(FTP_MODE_ACTIVE);
                            Siemens.MelveTra.GC.Upgrade.Properties.Settings.Default.ActiveFtpMode = true;
                        }
                        bSuccess = LoginWithPort21();
                        bSuccess = FtpMhClientInterop.PutFile2(remotepathfilename, amdfile);
                    }
                    // The returned result comes from the size comparison, not from the upload
                    // calls: both sizes must match and be non-zero.
                    long remoteFilesize = 0;
                    bSuccess = FtpMhClientInterop.GetFileSizeMh2(remotepathfilename, ref remoteFilesize);
                    FileInfo fileInfo = new FileInfo(amdfile);
                    long localFilesize = fileInfo.Length;
                    if (!((remoteFilesize == localFilesize) && (remoteFilesize != 0) && (localFilesize != 0)))
                    {
                        bSuccess = false;
                    }
                }
            }
            else   // MAXUM II
            {
                // The maxup path has no retry. The put result decides, and the connection is
                // closed afterwards.
                bSuccess = LoginWithMaxup();

                L.Info(msg => "MaxupConnectToServer returns: " + bSuccess);

                bSuccess = MaxupDllInterop.MaxupPutFile(remotepathfilename, amdfile);

                L.Info(msg => "MaxupPutFile returns: " + bSuccess, msg => " remotepathfilename: " + remotepathfilename, msg => " amdfile: " + amdfile);

                MaxupDllInterop.MaxupClose();
            }
            if (bSuccess)
            {
                L.Info(msg => "RestoreAMDFile successful ");
            }
            else
            {
                L.Error(msg => "RestoreAMDFile fails !");
            }
            UpgradeLog.Log("ConnectionManager::RestoreAMDFile", "Success: " + bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Registers the SAM or SAM3 server components and writes the startup registry through
        /// commands on the device's FTP session. Other types log an error and return false.
        /// </summary>
        public bool UpdateDeviceRegistry(eDeviceType eDevType)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = false;

            UpgradeLog.Log("ConnectionManager::UpdateDeviceRegistry", eDevType);
            _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_RegistryMessage", "Update registry ...");
            switch (eDevType)
            {
                case eDeviceType.eSam:
                    bSuccess = UpdateSamRegistry();
                    break;
                case eDeviceType.eSam3:
                    bSuccess = UpdateSam3Registry();
                    break;
                default:
                    {
                        L.Error(msg => "Update Registry fails (unknown device) !");
                        bSuccess = false;
                        break;
                    }
            }
            L.Info(msg => "UpdateDeviceRegistry returns: " + bSuccess);
            UpgradeLog.Log("ConnectionManager::UpdateDeviceRegistry", "Returns: " + bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Runs the registration and copy commands one by one over the current FTP session and
        /// stops at the first failure. It then writes a registry script into TempUpgrade under the
        /// install path, uploads it to the FTP root, imports it with regcmd and commits it with
        /// "flash /reg", in that order.
        /// </summary>
        private bool UpdateSamRegistry()
        {
            string TempUpgradePath = FolderManager.TempUpgradePath;

            // Order matters: the \Windows copies of MBServer.dll and MBServerPS.dll are registered
            // by later commands, after the copy commands that create them.
            if (!FtpMhClientInterop.SiteExec2("cmd /c copy \\FlashDisk\\AlgCE.dll \\Windows"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("RegSvrCE \\FlashDisk\\AlgServer.dll"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("RegSvrCE \\FlashDisk\\AlgServerPS.dll"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("cmd /c copy \\FlashDisk\\MBInterp.dll \\Windows"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("cmd /c copy \\FlashDisk\\MBServer.dll \\Windows"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("cmd /c copy \\FlashDisk\\MBServerPS.dll \\Windows"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("cmd /c copy \\FlashDisk\\MBRun.exe \\Windows"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("RegSvrCE \\Windows\\MBServer.dll"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("RegSvrCE \\Windows\\MBServerPS.dll"))
                return false;

            // Each line is a registry entry in .reg text syntax, with CRLF line ends and tab
            // indentation. The values are written exactly as given.
            string setupSamRegistry = "";

            setupSamRegistry += "[HKEY_LOCAL_MACHINE\\init]\r\n";
            setupSamRegistry += "\t\"Launch40\"=\"SamSne.exe\"\r\n";
            setupSamRegistry += "\t\"Depend40\"=hex:1e,00,20,00\r\n";
            setupSamRegistry += "\t\"Launch60\"=\"Maxumd.exe\"\r\n";
            setupSamRegistry += "\t\"Depend60\"=hex:1e,00,20,00\r\n";
            setupSamRegistry += "[HKEY_LOCAL_MACHINE\\Software\\FORTecH Software\\LaunchProgs]\r\n";
            setupSamRegistry += "\t\"rtrdb.exe\"=\"-c \\FlashDisk\\poly.cfg db\"\r\n";
            setupSamRegistry += "\t\"gdi.exe\"=\"-c \\FlashDisk\\poly.cfg gdi\"\r\n";
            setupSamRegistry += "[HKEY_LOCAL_MACHINE\\Software\\Fortech Software\\StartUp]\r\n";
            setupSamRegistry += "\t\"copy00\"=multi_sz:\"\\FlashDisk\\AlgCE.dll\",\t\"\\Windows\\AlgCE.dll\"\r\n";
            setupSamRegistry += "\t\"copy01\"=multi_sz:\"\\FlashDisk\\DBPolyhedra.dll\", \"\\Windows\\DBPolyhedra.dll\"\r\n";
            setupSamRegistry += "\t\"copy02\"=multi_sz:\"\\FlashDisk\\MBInterp.dll\", \"\\Windows\\MBInterp.dll\"\r\n";
            setupSamRegistry += "\t\"copy03\"=multi_sz:\"\\FlashDisk\\MBServer.dll\", \"\\Windows\\MBServer.dll\"\r\n";
            setupSamRegistry += "\t\"copy04\"=multi_sz:\"\\FlashDisk\\MBServerPS.dll\", \"\\Windows\\MBServerPS.dll\"\r\n";
            setupSamRegistry += "\t\"copy05\"=multi_sz:\"\\FlashDisk\\MBRun.exe\", \"\\Windows\\MBRun.exe\"\r\n";

            // The StreamWriter overwrites any earlier SetupSAM.reg. It is flushed and closed
            // before the upload, so the file on disk is complete when it is sent.
            StreamWriter writer = new StreamWriter(_foldermanager.Installpath + "/TempUpgrade/SetupSAM.reg");
            writer.Write(setupSamRegistry);
            writer.Flush();
            writer.Close();
            if (!FtpMhClientInterop.PutFile2("/SetupSAM.reg", _foldermanager.Installpath + "/TempUpgrade/SetupSAM.reg"))
                return false;

            // The import has to succeed before the commit, and either failure returns false.
            if (!FtpMhClientInterop.SiteExec2("regcmd -l /SetupSAM.reg"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("flash /reg"))
                return false;

            return true;
        }

        /// <summary>
        /// SAM3 variant: registers four components straight from \FlashDisk without copying them,
        /// then writes, uploads, imports and commits its own registry script the same way.
        /// </summary>
        private bool UpdateSam3Registry()
        {
            string TempUpgradePath = FolderManager.TempUpgradePath;

            if (!FtpMhClientInterop.SiteExec2("RegSvrCE \\FlashDisk\\Algserver.dll"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("RegSvrCE \\FlashDisk\\AlgServerPS.dll"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("RegSvrCE \\FlashDisk\\MBServer.dll"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("RegSvrCE \\FlashDisk\\MBServerPS.dll"))
                return false;

            string setupSam3Registry = "";

            setupSam3Registry += "[HKEY_LOCAL_MACHINE\\init]\r\n";
            setupSam3Registry += "\t\"Launch70\"=\"SamSne.exe\"\r\n";
            setupSam3Registry += "\t\"Depend70\"=hex:1e,00,20,00\r\n";
            setupSam3Registry += "\t\"Launch90\"=\"MBRun.exe\"\r\n";
            setupSam3Registry += "\t\"Depend90\"=hex:1e,00,20,00\r\n";
            setupSam3Registry += "[HKEY_LOCAL_MACHINE\\Software\\Siemens\\LaunchProgs]\r\n";
            setupSam3Registry += "\t\"rtrdb\"=\"-c \\FlashDisk\\poly.cfg db\"\r\n";
            setupSam3Registry += "\t\"pb\"=\"-c \\FlashDisk\\poly.cfg pb\"\r\n";
            setupSam3Registry += "\t\"Modbus\"=\"-c \\FlashDisk\\poly.cfg modbus\"\r\n";
            setupSam3Registry += "[HKEY_LOCAL_MACHINE\\Services\\ADHMaxumD]\r\n";
            setupSam3Registry += "\t\"FriendlyName\"=\"ADH Maxum Daemon\"\r\n";
            setupSam3Registry += "\t\"Prefix\"=\"ADH\"\r\n";
            setupSam3Registry += "\t\"Dll\"=\"ADHMaxumD.Dll\"\r\n";
            setupSam3Registry += "\t\"Index\"=dword:00000000\r\n";
            setupSam3Registry += "\t\"Keep\"=dword:00000001\r\n";
            setupSam3Registry += "\t\"Order\"=dword:00000009\r\n";
            setupSam3Registry += "[HKEY_LOCAL_MACHINE\\Comm\\ADHMaxumD]\r\n";
            setupSam3Registry += "\t\"HeartbeatInterval\"=dword:00000005\r\n";
            setupSam3Registry += "\t\"DbConnectInterval\"=dword:00000005\r\n";
            setupSam3Registry += "\t\"BroadcastInterval\"=dword:00000258\r\n";
            setupSam3Registry += "\t\"HostAddress\"=\"127.0.0.1\"\r\n";
            setupSam3Registry += "\t\"AdapterIndex\"=dword:00000000\r\n";
            setupSam3Registry += "\t\"MainThreadPriority\"=dword:00000003\r\n";
            setupSam3Registry += "\t\"CheckActivityCount\"=dword:00000001\r\n";

            StreamWriter writer = new StreamWriter(_foldermanager.Installpath + "/TempUpgrade/SetupSAM3.reg");
            writer.Write(setupSam3Registry);
            writer.Flush();
            writer.Close();
            if (!FtpMhClientInterop.PutFile2("/SetupSAM3.reg", _foldermanager.Installpath + "/TempUpgrade/SetupSAM3.reg"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("regcmd -l /SetupSAM3.reg"))
                return false;

            if (!FtpMhClientInterop.SiteExec2("flash /reg"))
                return false;

            return true;
        }

        /// <summary>
        /// Resets the analyzer by the route its type needs. Boards get the cecontrol command over
        /// port 21, plus a second reset of the CIM UI over port 50021 where there is one. Compact
        /// and SRAM types get a maxup reset command. SAM devices get a flash commit followed by a
        /// reset. For two-step types the result of the second step is returned.
        /// </summary>
        public bool ResetDevice(eDeviceType eDevType)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            UpgradeLog.Log("ConnectionManager::ResetDevice", eDevType);
            bool bSuccess = false;
            // Progress is reported only when a worker has been set.
            if (_worker != null)
                _worker.ReportProgress(60);
            switch (eDevType)
            {
                case eDeviceType.eMaxumCACSIB:
                case eDeviceType.eMaxumCIMFull:
                case eDeviceType.eMaxumSIB3:
                case eDeviceType.eMaxumEmSNESIB3:
                    {
                        _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ResetGCMessage", "Reset analyzer ...");
                        bSuccess = ResetDevice();                                       // Cecontrol-Reset with FTP
                        break;
                    }
                case eDeviceType.eMaxumEmSNECIM:
                case eDeviceType.eMaxumCACSIBCIM:
                case eDeviceType.eMaxumSIB3CIM:
                case eDeviceType.eMaxumEmSNESIB3CIM:
                    {
                        _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ResetGCMessage", "Reset analyzer ...");
                        bSuccess = ResetDevice();
                        // The CIM UI reset runs even if the board reset failed, and its result is
                        // the one returned.
                        bSuccess = ResetCIMUI();
                        break;
                    }
                case eDeviceType.eMaxumCompact:
                case eDeviceType.eMaxumSRAM:
                    {
                        _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ResetGCMessage", "Reset analyzer ...");
                        bSuccess = MaxupResetDevice();
                        break;
                    }
                case eDeviceType.eMaxumCompactCIM:
                case eDeviceType.eMaxumSRAMCIM:
                    {
                        _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ResetGCMessage", "Reset analyzer ...");
                        bSuccess = MaxupResetDevice();
                        bSuccess = ResetCIMUI();
                        break;
                    }
                case eDeviceType.eSam:
                case eDeviceType.eSam3:
                    {
                        _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_FlashResetMessage", "Flash and reset analyzer ...");
                        bSuccess = FlashDevice();
                        bSuccess = ResetDevice();
                        break;
                    }
                default:
                    break;
            }
            L.Info(msg => "ResetDevice returns: " + bSuccess);
            UpgradeLog.Log("ConnectionManager::ResetDevice", "Success: " + bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Commits the device disk to flash with "flash /disk" on the open FTP session and logs the
        /// outcome.
        /// </summary>
        public bool FlashDevice()
        {
            if (!FtpMhClientInterop.SiteExec2("flash /disk"))
            {
                UpgradeLog.Log("ConnectionManager::FlashDevice - False");
                return false;
            }

            UpgradeLog.Log("ConnectionManager::FlashDevice - True");
            return true;
        }

        /// <summary>
        /// Sends a database restart command over the current FTP session and returns false when the
        /// command fails.
        /// </summary>
        public bool RestartDatabase()
        {
            if (!FtpMhClientInterop.SiteExec2("polycontrol /restart"))
            {
                UpgradeLog.Log("ConnectionManager::RestartDatabase - False");
                return false;
            }
            UpgradeLog.Log("ConnectionManager::RestartDatabase - True");
            return true;
        }

        /// <summary>
        /// Logs in on port 21 with the credentials of the stored type, or reuses that session, then
        /// sends cecontrol a reset with a delay argument of 3000. A failed login returns false
        /// without sending anything.
        /// </summary>
        public bool ResetDevice()
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            UpgradeLog.Log("ConnectionManager::ResetDevice");
            bool bOK = LoginWithPort21(); // CAC needed  
            if (bOK)
            {
                bOK = FtpMhClientInterop.SiteExec2("cecontrol /reset /delay:3000");
                L.Info(msg => "ResetDevice ::Reset returns: " + bOK);
            }
            UpgradeLog.Log("ConnectionManager::ResetDevice", "Success: " + bOK);
            return bOK;
        }

        /// <summary>
        /// Sends the same reset command over the CIM UI session on port 50021, using cac
        /// credentials.
        /// </summary>
        private bool ResetCIMUI()
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            UpgradeLog.Log("ConnectionManager::ResetCIMUI");
            bool bOK = LoginWithPort50021(); // CAC needed 
            if (bOK)
            {
                bOK = FtpMhClientInterop.SiteExec2("cecontrol /reset /delay:3000");
                L.Info(msg => "ResetCIMUI ::Reset returns: " + bOK);
            }
            UpgradeLog.Log("ConnectionManager::ResetCIMUI", "Success: " + bOK);
            return bOK;
        }

        /// <summary>
        /// Pings the address with a timeout of 1000 ms. Any reply status other than Success counts
        /// as unreachable, and any exception, for example for an unresolvable host name, is logged
        /// and gives false.
        /// </summary>
        public bool IsReachable(string IPAddress)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            try
            {
                using (var p = new Ping())
                {
                    int PingTimeout = 1000; // timeout after 1 second = 1000
                    var reply = p.Send(IPAddress, PingTimeout);
                    return reply.Status == IPStatus.Success;
                }
            }
            catch (Exception ex)
            {
                L.LogExceptionInfo(ex);
                return false;
            }

        }

        /// <summary>
        /// Closes the interop FTP session; an exception is logged and gives false. _connectionPort
        /// is not cleared here, so the login helpers rely on IsConnected to detect a closed
        /// session.
        /// </summary>
        public bool CloseFtpConnection()
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = false;
            try
            {
                bSuccess = FtpMhClientInterop.Close();
                L.Info(msg => "CloseFtpConnection returns: " + bSuccess);
            }
            catch (Exception ex)
            {
                L.Error(Exception => ex.Message);
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Flashes a new bootloader and/or operating system through the bootloader wrapper. It
        /// first tells the running system to reset through cecontrol. It then runs up to three
        /// cycles of search, connect, configuration mode, optional bootloader upload with
        /// reconnect, and optional OS upload, cleaning up and starting a new cycle on any failure.
        /// After a good cycle it clears the bootloader registry, launches the OS and waits for FTP.
        /// A background worker copies the wrapper's progress text to the dialog during the cycles.
        /// </summary>
        public bool MaxumCacSibOSUpgrade(fFileSelection fFileSel, eDeviceType eDevType) // CacSIB only
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            UpgradeLog.Log("ConnectionManager::MaxumCacSibOSUpgrade", fFileSel, eDevType);
            bool bOK = false;
            // Tracks whether a bootloader connection may still be open. It becomes false after a
            // successful bootloader reset, takes the reconnect result after that, and becomes
            // false after the OS launch. If it is still true at the end, the device is
            // disconnected.
            bool bCacDevice = true;


            string IPAddress = _ipaddress;
            string LocalPathCacSib;
            // fPolyCfg selects the board OS files from Upgradepath on port 21. Otherwise the CIM
            // OS files from UpgradePathCIMUI on port 50021 are used, except for eMaxumCIMFull,
            // which keeps Upgradepath and port 21.
            if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel))
            {
                LocalPathCacSib = _foldermanager.Upgradepath + "/";
            }
            else
            {
                if (eDevType != eDeviceType.eMaxumCIMFull)
                {
                    LocalPathCacSib = _foldermanager.UpgradePathCIMUI + "/";
                }
                else
                {
                    LocalPathCacSib = _foldermanager.Upgradepath + "/"; // Del CIM HW OS to Datenbanken/tempupgrade
                }
            }
            string strMaxumCacSibOSBiosBinFilename = "";
            string strMaxumCacSibOSSysBinFilename = "";
            string strConnectToPort = "";

            // Both OS file lists need at least four entries, even though only the first two are
            // read: index 0 is the system image and index 1 the bootloader image.
            if (_foldermanager.MaxumCacSibOSFileList.Count() < 4 || _foldermanager.MaxumCIMFullOSFileList.Count() < 4)
                return false;

            if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel))
            {
                strMaxumCacSibOSSysBinFilename = _foldermanager.MaxumCacSibOSFileList[0];
                strMaxumCacSibOSBiosBinFilename = _foldermanager.MaxumCacSibOSFileList[1];
                strConnectToPort = "21";
            }
            else
            {
                strMaxumCacSibOSSysBinFilename = _foldermanager.MaxumCIMFullOSFileList[0];
                strMaxumCacSibOSBiosBinFilename = _foldermanager.MaxumCIMFullOSFileList[1];
                if (eDevType != eDeviceType.eMaxumCIMFull) // eDeviceType.eMaxumCIMFull not used
                {
                    strConnectToPort = "50021"; // CacSIBCIM
                }
                else
                {
                    strConnectToPort = "21";
                }
            }
            SetupFtpTransferMode();
            // If this login fails, the method still goes on to search for the bootloader. Only a
            // failed reset command after a good login ends it early.
            if (FtpMhClientInterop.Login(_ipaddress, strConnectToPort, "cac", "cac")) // to reset device above port 21 or port 50021 mode needed
            {
                _connectionPort = strConnectToPort; // We are already connected, so we know the connection port and both are the same
                SetupFtpClient();
                if (!FtpMhClientInterop.SiteExec2("cecontrol /reset /delay:3000")) // wait until Cecontrol is terminated to be sure, that the device is connected above cecontrol 
                {
                    bOK = false;
                    L.Info(msg => "Maxum II OS ::Reset returns: " + bOK);
                    return bOK;
                }
            }

            //
            // This whole thing with tftp and ftp disconnection and connection seems to be really instable, since we get lot of errors.
            // Again in this version where we switch to maxup port or use arguments of firmware for special maxum II compact 
            // all works fine with both services running, despite more disconnection and connection actions, Worker Message and In Between sleep
            //
            BackgroundWorker backgroundWorker = null;
            Util util = new Util();

            // bOK starts false, so the first cycle always runs. Each failed stage goes on to the
            // next cycle, and a successful OS stage ends the loop.
            int intMaxNumRetryCycles = 3;
            for (int i = 0; i < intMaxNumRetryCycles && bOK == false; i++)
            {
                // From the second cycle on, the previous message worker is cancelled and disposed
                // before a new one starts.
                if (backgroundWorker != null)
                {
                    backgroundWorker.CancelAsync();
                    backgroundWorker.Dispose();
                }

                using (backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.WorkerSupportsCancellation = true;
                    backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork_BtldrMessage);
                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted_BtldrMessage);
                    backgroundWorker.RunWorkerAsync();
                    // Starts the shared Util timer. Util.Timeout, checked after each stage, ends
                    // the upgrade with false.
                    util.StartTimer(20, 0);

                    int step = i + 1;
                    L.Info(msg => "### Maxum II OS Upgrade :: number of step: " + step, msg => "###");
                    //
                    // Worker Thread for sending UDPs to the Device
                    //
                    using (BackgroundWorker UDPworker = new BackgroundWorker())
                    {
                        bool UDPworkerStarted = false;
                        UDPworker.WorkerSupportsCancellation = true;
                        // The UDP probe worker runs only for CIM types on the fPolyCfg path. It
                        // sends datagrams every 200 ms while BldrSearchDevice waits, and is
                        // cancelled right after the search.
                        if (eDevType == eDeviceType.eMaxumEmSNECIM || eDevType == eDeviceType.eMaxumCACSIBCIM || eDevType == eDeviceType.eMaxumSIB3CIM || eDevType == eDeviceType.eMaxumEmSNESIB3CIM)
                        {
                            if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel)) // Only for OS update via polyhedra bootloader necessary // Start UDP for ConnectingB
                            {
                                UDPworker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork_SendUDP);
                                UDPworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted_SendUDP);
                                UDPworkerStarted = true;
                                UDPworker.RunWorkerAsync();
                            }
                        }

                        //
                        // Search Device
                        //
                        _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_WaitForBtldMessage", "Wait for bootloader ...");
                        _worker.ReportProgress(10);
                        _vm.IndeterminedProgress = true;
                        bOK = CacSH4BtldrWrapperInterop.BldrSearchDevice(IPAddress);

                        L.Info(msg => "Maxum II OS ::UpgradeBldrSearchDevice returns: " + bOK);

                        // Shut dwon BackGroundWorker 
                        if (UDPworkerStarted)
                            UDPworker.CancelAsync();
                    }

                    if (Util.Timeout)
                    {
                        backgroundWorker.CancelAsync();
                        return false;
                    }

                    // wait a short time before next try
                    if (!bOK)
                    {
                        // A failed search waits 5 s and starts the next cycle without any
                        // bootloader cleanup.
                        Util.ThreadSleep(5000, "ConnectionManager.MaxumCacSibOSUpgrade.WaitForBootloader");
                        continue;
                    }

                    //
                    // Connect Device
                    //
                    if (bOK)
                    {
                        _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ConnectToBtldMessage", "Connect to bootloader ...");
                        _worker.ReportProgress(20);
                        bOK = CacSH4BtldrWrapperInterop.BldrConnectDevice(IPAddress);

                        L.Info(msg => "Maxum II OS ::BldrConnectDevice returns: " + bOK);
                    }

                    if (!bOK)
                    {
                        Util.ThreadSleep(5000, "ConnectionManager.MaxumCacSibOSUpgrade.WaitingForBootloader");
                        continue;
                    }


                    if (Util.Timeout)
                    {
                        backgroundWorker.CancelAsync();
                        return false;
                    }
                    //
                    // Switch to configuration mode
                    //
                    if (bOK)
                    {
                        bOK = CacSH4BtldrWrapperInterop.BldrSwitchToConfigurationMode();

                        L.Info(msg => "Maxum II OS ::BldrSwitchToConfigurationMode returns: " + bOK);
                    }
                    // From configuration mode on, every failure resets and disconnects the
                    // bootloader, so the next cycle starts again with a fresh search.
                    if (!bOK)
                    {
                        CacSH4BtldrWrapperInterop.BldrResetDevice();
                        CacSH4BtldrWrapperInterop.BldrDisconnectDevice();
                        Util.ThreadSleep(2000, "ConnectionManager.MaxumCacSibOSUpgrade.AfterBootloaderDisconnect"); // wait additional, so that all other disconnects can be performed
                        continue;
                    }
                    if (Util.Timeout)
                    {
                        backgroundWorker.CancelAsync();
                        return false;
                    }
                    //
                    // Upload Bootloader
                    if (bOK)
                    {
                        // The bootloader image is uploaded when either the board or the CIM
                        // bootloader flag group is fully set. After the upload the device is
                        // reset, searched, reconnected and put back into configuration mode before
                        // any OS upload.
                        if (fFileSelection.fSysBtld == (fFileSelection.fSysBtld & fFileSel) || fFileSelection.fCIMSysBtld == (fFileSelection.fCIMSysBtld & fFileSel))    // Bootloader Upload
                        {
                            _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_UploadBtldMessage", "Upload bootloader to analyzer ...");
                            _worker.ReportProgress(40);
                            bOK = CacSH4BtldrWrapperInterop.BldrUpgradeBootloader(LocalPathCacSib + strMaxumCacSibOSBiosBinFilename);

                            L.Info(msg => "Maxum II OS ::BldrUpgradeBootloader  returns: " + bOK);

                            if (!bOK)
                            {
                                // Error cleanup shared by every later stage: wait 2 s, clear the
                                // bootloader registry, reset, log, disconnect and start the next
                                // cycle.
                                Util.ThreadSleep(2000, "ConnectionManager.MaxumCacSibOSUpgrade.AfterErro.r0");
                                bool bBldrClearRegistry = CacSH4BtldrWrapperInterop.BldrClearRegistry();
                                CacSH4BtldrWrapperInterop.BldrResetDevice();
                                L.Info(msg => "Maxum II OS ::BldrClearRegistry due to error returns: " + bBldrClearRegistry);
                                CacSH4BtldrWrapperInterop.BldrDisconnectDevice();
                                continue;
                            }
                            if (bOK)
                            {
                                bOK = CacSH4BtldrWrapperInterop.BldrResetDevice();
                                L.Info(msg => "Maxum II OS ::BldrResetDevice returns: " + bOK);
                            }

                            if (bOK)
                            {
                                bCacDevice = false;
                            }

                            if (Util.Timeout)
                            {
                                backgroundWorker.CancelAsync();
                                return false;
                            }

                            if (bOK)
                            {
                                bOK = CacSH4BtldrWrapperInterop.BldrSearchDevice(IPAddress);
                                L.Info(msg => "Maxum II OS ::BldrSearchDevice returns: " + bOK);
                            }
                            if (!bOK)
                            {
                                Util.ThreadSleep(2000, "ConnectionManager.MaxumCacSibOSUpgrade.AfterError.1");
                                bool bBldrClearRegistry = CacSH4BtldrWrapperInterop.BldrClearRegistry();
                                CacSH4BtldrWrapperInterop.BldrResetDevice();
                                L.Info(msg => "Maxum II OS ::BldrClearRegistry due to error returns: " + bBldrClearRegistry);
                                CacSH4BtldrWrapperInterop.BldrDisconnectDevice();
                                continue;
                            }


                            if (Util.Timeout)
                            {
                                backgroundWorker.CancelAsync();
                                return false;
                            }
                            if (bOK)
                            {
                                // bCacDevice takes the reconnect result, so the final disconnect
                                // is skipped when the reconnect failed.
                                bOK = bCacDevice = CacSH4BtldrWrapperInterop.BldrConnectDevice(IPAddress);
                                L.Info(msg => "Maxum II OS ::BldrConnectDevice returns: " + bOK);
                            }
                            if (!bOK)
                            {
                                Util.ThreadSleep(2000, "ConnectionManager.MaxumCacSibOSUpgrade.AfterError.2");
                                bool bBldrClearRegistry = CacSH4BtldrWrapperInterop.BldrClearRegistry();
                                CacSH4BtldrWrapperInterop.BldrResetDevice();
                                L.Info(msg => "Maxum II OS ::BldrClearRegistry due to error returns: " + bBldrClearRegistry);
                                CacSH4BtldrWrapperInterop.BldrDisconnectDevice();
                                continue;
                            }

                            if (Util.Timeout)
                            {
                                backgroundWorker.CancelAsync();
                                return false;
                            }

                            if (bOK)
                            {
                                bOK = CacSH4BtldrWrapperInterop.BldrSwitchToConfigurationMode();
                                L.Info(msg => "Maxum II OS ::BldrSwitchToConfigurationMode returns: " + bOK);
                            }
                            if (!bOK)
                            {
                                Util.ThreadSleep(2000, "ConnectionManager.MaxumCacSibOSUpgrade.AfterError.3");
                                bool bBldrClearRegistry = CacSH4BtldrWrapperInterop.BldrClearRegistry();
                                CacSH4BtldrWrapperInterop.BldrResetDevice();
                                L.Info(msg => "Maxum II OS ::BldrClearRegistry due to error returns: " + bBldrClearRegistry);
                                CacSH4BtldrWrapperInterop.BldrDisconnectDevice();
                                continue;
                            }

                        }
                    }
                    //
                    // Upload Operating System
                    //
                    if (bOK)
                    {
                        // The OS image is uploaded when either OS flag group is fully set. With
                        // neither set, bOK stays true and the cycle succeeds after the bootloader
                        // stage alone.
                        if (fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel) || fFileSelection.fCIMSysOS == (fFileSelection.fCIMSysOS & fFileSel))    // OS Upload
                        {
                            _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_UploadOSMessage", "Upload operating system to analyzer ...");
                            _worker.ReportProgress(60);
                            bOK = CacSH4BtldrWrapperInterop.BldrUpgradeOS(LocalPathCacSib + strMaxumCacSibOSSysBinFilename);

                            L.Info(msg => "Maxum II OS ::BldrUpgradeOS returns: " + bOK);
                        }
                    }

                    if (!bOK)
                    {
                        Util.ThreadSleep(2000, "ConnectionManager.MaxumCacSibOSUpgrade.AfterError.4");
                        bool bBldrClearRegistry = CacSH4BtldrWrapperInterop.BldrClearRegistry();
                        CacSH4BtldrWrapperInterop.BldrResetDevice();
                        L.Info(msg => "Maxum II OS ::BldrClearRegistry due to error returns: " + bBldrClearRegistry);
                        CacSH4BtldrWrapperInterop.BldrDisconnectDevice();
                        continue;
                    }

                    if (Util.Timeout)
                    {
                        backgroundWorker.CancelAsync();
                        return false;
                    }
                } // for loop
            }
            // The registry clear and the OS launch run once, after the loop, and only after a
            // successful cycle.
            if (bOK)
            {
                bOK = CacSH4BtldrWrapperInterop.BldrClearRegistry();
                L.Info(msg => "Maxum II OS ::BldrClearRegistry returns: " + bOK);
            }

            if (bOK)
            {
                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_LaunchOSMessage", "Launch operating system on analyzer ...");
                _worker.ReportProgress(90);
                bOK = CacSH4BtldrWrapperInterop.BldrClearRegistryAndLaunchOS();
                L.Info(msg => "Maxum II OS ::BldrClearRegistryAndLaunchOS returns: " + bOK);
            }

            //
            // Stop BackgroundWorker ConnectingB
            //
            if (bOK)
            {
                bCacDevice = false;
            }
            // The message worker from the last cycle is still referenced here, so it is cancelled
            // even though its using block has ended.
            backgroundWorker.CancelAsync();

            _vm.MessageBtldr = "";

            if (bCacDevice)
            {
                CacSH4BtldrWrapperInterop.BldrDisconnectDevice();
            }

            //
            // Wait for FTP
            //
            if (eDevType != eDeviceType.eMaxumCompactCIM && eDevType != eDeviceType.eMaxumSRAMCIM) // Wait for FTP will not work with CIM-UI, wait 30 sec instead
            {
                // Waits up to about ten minutes for the restarted system to accept a cac login on
                // port 21.
                if (bOK)
                {
                    bOK = ConnectionManager_BldrWaitForFtp("21");
                    L.Info(msg => "Maxum II OS ::ConnectionManager_BldrWaitForFtp returns: " + bOK);
                }
            }
            else
            {
                // CIM compact and SRAM types get a fixed 30 s wait instead of the FTP poll,
                // whether or not the upgrade succeeded.
                Util.ThreadSleep(30000, "ConnectionManager.MaxumCacSibOSUpgrade.WaitForCIM");
            }

            L.Info(msg => "Maxum II OS ::MaxumCacSibOSUpgrade returns: " + bOK);

            // The wrapper is closed on both outcomes that reach this point.
            CacSH4BtldrWrapperInterop.BldrWrapperClose();

            if (!bOK)
            {
                // On failure the dialog shows the failure text at 100 percent for 2 s before the
                // method returns false.
                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_UpdateOSFailsMessage", "Update operating system on analyzer fails !");
                _worker.ReportProgress(100);
                Util.ThreadSleep(2000, "ConnectionManager.MaxumCacSibOSUpgrade.AfterError.5");

                return false;
            }

            _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_UpdateOSSuccessMessage", "Update operating system on analyzer successful !");
            _worker.ReportProgress(100);

            _vm.IndeterminedProgress = false;

            return bOK;
        }

        /// <summary>
        /// Polls for an FTP login as cac on the given port, at most 120 times at one attempt per 5
        /// s, which is about ten minutes when logins fail quickly. The delay is 5000 ms minus the
        /// time the attempt took: a 1200 ms attempt sleeps 3800 ms, and an attempt of 5000 ms or
        /// more does not sleep at all. A successful login records the port and sets binary mode.
        /// </summary>
        private bool ConnectionManager_BldrWaitForFtp(string port = "21")
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            UpgradeLog.Log("ConnectionManager.BldrWaitForFtp - Begin - Port:", port);

            int DelayMs = 0;
            int TimeoutMs = 5000;
            bool bGotConnection = false;
            // The FTP mode is set once, before the first attempt, not before each attempt.
            SetupFtpTransferMode();
            for (int loop = 0; loop < 120; loop++)  // max 10 minutes
            {
                if (DelayMs > 0)
                {
                    UpgradeLog.Log("ConnectionManager.BldrWaitForFtp - Sleep", DelayMs);
                    Thread.Sleep(DelayMs);
                }

                int conS = Environment.TickCount;
                bGotConnection = FtpMhClientInterop.Login(_ipaddress, port, "cac", "cac");
                if (bGotConnection)
                {
                    _connectionPort = port; // We are already connected, so we know port number and both are the same
                    SetupFtpClient(); // not really neccessary fur upgrades, but necessary for data acquisition -> GC-PL
                }
                // Environment.TickCount wraps after about 24.9 days, but in C#'s default unchecked
                // context the subtraction still gives the right elapsed time across the wrap.
                int conE = Environment.TickCount - conS;

                // Rest if necessary
                if (conE < TimeoutMs)
                    DelayMs = TimeoutMs - conE;
                else
                    DelayMs = 0;
                if (bGotConnection)
                    break;
            }

            L.Info(msg => "ConnectionManager_BldrWaitForFtp returns bGotConnection: " + bGotConnection);
            UpgradeLog.Log("ConnectionManager.BldrWaitForFtp - End - returns bGotConnection:", bGotConnection);

            return bGotConnection;
        }

        /// <summary>
        /// Runs the bootloader OS upgrade and then waits for FTP on 21 (CIM full) or 50021 (CIM
        /// UI). It returns false when either the upgrade or the wait fails.
        /// </summary>
        public bool MaxumCIMOSUpgrade(fFileSelection fFileSel, eDeviceType eDevType) // CIMUI only
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;
            L.Info(msg => "Maxum II OS ::MaxumCIMOSUpgrade started for device: " + eDevType);

            // OS Upload via Bootloader
            bSuccess = MaxumCacSibOSUpgrade(fFileSel, eDevType);

            // The wait is on the left of &&, so it always runs, even after a failed upgrade. For
            // eMaxumCIMFull after a successful upgrade, this is a second wait on port 21 following
            // the one inside MaxumCacSibOSUpgrade.
            if (eDevType == eDeviceType.eMaxumCIMFull)
            {
                bSuccess = ConnectionManager_BldrWaitForFtp("21") && bSuccess;
            }
            else
            {
                bSuccess = ConnectionManager_BldrWaitForFtp("50021") && bSuccess;
            }
            L.Info(msg => "Maxum II OS ::MaxumCIMOSUpgrade returns: " + bSuccess);
            return bSuccess;
        }
        /// <summary>
        /// Upgrades the SNE OS and/or application through database methods. It connects to the
        /// database with the upgrade folder, checks the SNE table and uploads FtpList. Then, for
        /// each selected part, it sets up a file write and a write request and polls SneUpdate once
        /// per second. Pass 1 is the OS (bootload.qs) when fSNEOS is set, pass 2 the application
        /// (app.qs) when fSNEApp is set. After the passes the SNE is reset through the database.
        /// </summary>
        public bool MaxumCacSibSNEUpgrade(fFileSelection fFileSel)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;
            using (DatabaseManager db = new DatabaseManager(_ipaddress))
            {
                bSuccess = db.CreateDbConnection(_foldermanager.Upgradefolder);
                if (!bSuccess)
                {
                    L.Error(msg => "CreateDbConnection fails: bSuccess = " + bSuccess);
                    return bSuccess;
                }
                bSuccess = db.CheckSneTable();
                if (!bSuccess)
                {
                    L.Error(msg => "CheckSneTable fails: bSuccess = " + bSuccess);
                    return bSuccess;
                }
                _vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_UploadSNEFilesText", "{0} - Upload SNE files", _ipaddress);

                // The upload result goes into bSuccess, which the poll loop checks. A failed
                // upload therefore skips polling, and the first selected pass returns false with
                // the dialog message copied to _SNEErrorText.
                bSuccess = TransferFilesFtp(); // Transfer S&ESPU files to analyzer, only once

                _vm.IndeterminedProgress = true;

                // The two passes run in fixed order, OS before application. A pass whose flag
                // group is not fully set is skipped with continue; with neither set, only the SNE
                // reset runs.
                for (int i = 1; i <= 2; i++)
                {
                    if ((fFileSelection.fSNEOS == (fFileSelection.fSNEOS & fFileSel)) && (i == 1))
                    {
                        _vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEOSUpgradeText", "{0} - SNE OS upgrade", _ipaddress);
                    }
                    else if ((fFileSelection.fSNEApp == (fFileSelection.fSNEApp & fFileSel)) && (i == 2))
                    {
                        _vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEAppUpgradeText", "{0} - SNE application upgrade", _ipaddress);
                    }
                    else
                    {
                        continue;
                    }

                    _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SNELoadingFiles", "Loading SNE file ...");

                    // Create SNEExecution object
                    if (!db.CreateSetSne())
                    {
                        return false;
                    }

                    // SNE method to initialize as client to connect to the server
                    string myServerIp = "192.168.144.1";
                    string filename = (i == 1) ? "bootload.qs" : "app.qs"; //INFO: polyhedra has to be accessed in url manner, not as Analyzer path manner

                    // SNE method to initialize as server to wait for host device to request file read or write
                    if (!db.SetFileWrite(myServerIp, filename, i)) // i = 1 -> OS, i = 2 -> App
                    {
                        return false;
                    }

                    // SNE method to start to wait for host device to write SW update
                    if (!db.SetSneWrite(i))
                    {
                        return false;
                    }

                    // Loop until SNE write process has completed
                    bool bSneCompleted = false;
                    // Ends when SneUpdate reports completion, when it returns false, or when the
                    // global timeout fires. SneUpdate receives the dialog and worker by ref to
                    // report progress.
                    while (!Util.Timeout && !bSneCompleted && (bSuccess != false))
                    {
                        bSuccess = db.SneUpdate(ref bSneCompleted, ref _vm, ref _worker);
                        Util.ThreadSleep(1000, "ConnectionManager.MaxumCacSibSNEUpgrade");
                    }
                    // The dialog message at this point is kept in _SNEErrorText for the caller
                    // before returning false.
                    if (!bSuccess || !bSneCompleted || Util.Timeout)
                    {
                        _SNEErrorText = _vm.Message;
                        return false;
                    }
                }
                // SetResetSne after both updates have completed
                bSuccess = db.SetResetSne();
            }
            _vm.IndeterminedProgress = false;

            return bSuccess;
        }
        /// <summary>
        /// Same SNE sequence for compact and SRAM analyzers with a CIM UI. The differences: the
        /// files go to the CIM UI over port 50021, a different fixed server address is passed, and
        /// no error text is kept.
        /// </summary>
        public bool MaxumCompactSRAMCIMSNEUpgrade(fFileSelection fFileSel)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;
            using (DatabaseManager db = new DatabaseManager(_ipaddress))
            {
                bSuccess = db.CreateDbConnection(_foldermanager.Upgradefolder);
                if (!bSuccess)
                {
                    L.Error(msg => "CreateDbConnection fails: bSuccess = " + bSuccess);
                    return bSuccess;
                }
                bSuccess = db.CheckSneTable();
                if (!bSuccess)
                {
                    L.Error(msg => "CheckSneTable fails: bSuccess = " + bSuccess);
                    return bSuccess;
                }
                _vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_UploadSNEFilesText", "{0} - Upload SNE files", _ipaddress);

                // As above, a failed upload leaves bSuccess false, so the first selected pass
                // skips polling and returns false.
                bSuccess = TransferFilesFtpToCIMUI(true); // Transfer S&ESPU files to analyzer, only once

                _vm.IndeterminedProgress = true;

                for (int i = 1; i <= 2; i++)
                {
                    if ((fFileSelection.fSNEOS == (fFileSelection.fSNEOS & fFileSel)) && (i == 1))
                    {
                        _vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEOSUpgradeText", "{0} - SNE OS upgrade", _ipaddress);
                    }
                    else if ((fFileSelection.fSNEApp == (fFileSelection.fSNEApp & fFileSel)) && (i == 2))
                    {
                        _vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEAppUpgradeText", "{0} - SNE application upgrade", _ipaddress);
                    }
                    else
                    {
                        continue;
                    }
                    
                    _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SNELoadingFiles", "Loading SNE file ...");

                    // Create SNEExecution object
                    if (!db.CreateSetSne())
                    {
                        return false;
                    }

                    // SNE method to initialize as client to connect to the server
                    string myServerIp = "192.168.145.9";
                    string filename = (i == 1) ? "bootload.qs" : "app.qs"; //INFO: polyhedra has to be accessed in url manner, not as Analyzer path manner

                    // SNE method to initialize as server to wait for host device to request file read or write
                    if (!db.SetFileWrite(myServerIp, filename, i)) // i = 1 -> OS, i = 2 -> App
                    {
                        return false;
                    }

                    // SNE method to start to wait for host device to write SW update
                    if (!db.SetSneWrite(i))
                    {
                        return false;
                    }

                    // Loop until SNE write process has completed
                    bool bSneCompleted = false;
                    while (!Util.Timeout && !bSneCompleted && (bSuccess != false))
                    {
                        bSuccess = db.SneUpdate(ref bSneCompleted, ref _vm, ref _worker);
                        Util.ThreadSleep(1000, "ConnectionManager.MaxumCompactSRAMCIMSNEUpgrade");
                    }
                    if (!bSuccess || !bSneCompleted || Util.Timeout)
                    {
                        return false;
                    }
                }
                // SetResetSne after both updates have completed
                bSuccess = db.SetResetSne();
            }
            _vm.IndeterminedProgress = false;

            return bSuccess;
        }
        /// <summary>
        /// Replaces the folder manager's compact database list with the CIM list, which must have
        /// the same number of entries, and then runs the compact upgrade. The assignment swaps the
        /// list reference inside the folder manager, so later users of MaxumCompactDBFileList get
        /// the CIM list as well.
        /// </summary>
        public bool MaxumCompactCIMDbOSUpgrade(fFileSelection fFileSel)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            if (_foldermanager.MaxumCompactDBFileList.Count == _foldermanager.MaxumCompactCIMDBFileList.Count)
            {
                _foldermanager.MaxumCompactDBFileList = _foldermanager.MaxumCompactCIMDBFileList;
            }
            else
            {
                return false;
            }

            L.Info(msg => "MaxumCompactCIMDbOSUpgrade started ... ");
            bSuccess = MaxumCompactDbOSUpgrade(fFileSel);
            L.Info(msg => "MaxumCompactCIMDbOSUpgrade returns:" + bSuccess);

            return bSuccess;
        }
        /// <summary>
        /// Writes one or two maxup command files into Upgradepath and runs them: MaxumBios.cmd for
        /// the bootloader when fSysBtld is set, and MaxumFlash.cmd for OS and database files when
        /// fSysOS or fDbBcl is set. When both run, the flash file's result replaces the BIOS
        /// result.
        /// </summary>
        public bool MaxumCompactDbOSUpgrade(fFileSelection fFileSel)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            string strMaxumBiosFileName = "MaxumBios.cmd";
            string strMaxumFlashFileName = "MaxumFlash.cmd";
            // Both command files have fixed names in Upgradepath, so each run overwrites the files
            // from the previous run.
            string localfileBios = _foldermanager.Upgradepath + "/" + strMaxumBiosFileName;
            string localfileFlash = _foldermanager.Upgradepath + "/" + strMaxumFlashFileName;
            string cmdLine = "0";

            // Write OS source code files to MaxumBlasta
            // Full upgrade = OS + DB

            // Write BIOS Cmd file -> bios flash sourcecode
            if (fFileSelection.fSysBtld == (fFileSelection.fSysBtld & fFileSel))
            {
                using (var writer = new StreamWriter(localfileBios))
                {
                    // BIOS file layout: a header line, then one "B:index:file" line for each OS
                    // list entry except the last, with the index as eight hex digits, then END.
                    // Example: entries a, b and c give B:00000000:a and B:00000001:b.
                    writer.WriteLine("FFFFFFFF:");

                    for (int i = 0; i < _foldermanager.MaxumCompactOSFileList.Count() - 1; i++)
                    {
                        cmdLine = string.Format("B:{0:X8}:{1}", i, _foldermanager.MaxumCompactOSFileList.ElementAt(i));
                        writer.WriteLine(cmdLine);
                    }
                    writer.WriteLine("END");
                    writer.Flush();
                    writer.Close();
                }
            }

            // Write flash Cmd file -> OS and DB flash sourcecode
            if ((fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel)) || (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel))) //OS+DB
            {
                using (var writer = new StreamWriter(localfileFlash))
                {
                    // Each selected database-list entry becomes "L:index:file" with a four-digit
                    // hex index, so index 10 gives L:000A. The fixed O line and END follow.
                    for (int i = 0; i < _foldermanager.MaxumCompactDBFileList.Count(); i++)
                    {
                        // Selection is checked against the eMaxumCompact table, also when the CIM
                        // list has been swapped in.
                        if (IsFileSelected(i, fFileSel, eDeviceType.eMaxumCompact) && (i != 4 || fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel)))
                        {
                            // Index 4 is db.dat, a dummy in the DB list. It is loaded with OS list
                            // entry 1, so its line is written only when the OS is also selected.
                            if (i != 4) // db.dat
                            {
                                cmdLine = string.Format("L:{0:X4}:{1}", i, _foldermanager.MaxumCompactDBFileList.ElementAt(i));
                            }
                            else if (fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel)) // in order to not flood flash use correct OS Loader for databases
                            {
                                cmdLine = string.Format("L:{0:X4}:{1}", i, _foldermanager.MaxumCompactOSFileList.ElementAt(1));
                            }
                            writer.WriteLine(cmdLine);
                        }
                    }
                    writer.WriteLine("O:-40000000");
                    writer.WriteLine("END");
                    writer.Flush();
                    writer.Close();
                }
            }
            // The BIOS file runs only when fSysBtld is set; an OS-only or database-only upgrade
            // does not write or run it.
            if (fFileSelection.fSysBtld == (fFileSelection.fSysBtld & fFileSel))
            {
                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_BIOSLoadingFiles", "Loading BIOS file ...");
                _vm.IndeterminedProgress = true;
                bSuccess = MaxupUpdateCmdFile(localfileBios);
            }

            // Upgrade flash by executing command files
            if ((fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel)) || (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel))) //OS+DB
            {
                _vm.IndeterminedProgress = true;
                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_FlashLoadingFiles", "Loading flash files ...");
                bSuccess = MaxupUpdateCmdFile(localfileFlash);
            }
            _vm.IndeterminedProgress = false;

            L.Info(msg => "MaxumCompactDbOSUpgrade returns: " + bSuccess);
            return bSuccess;

        }
        /// <summary>
        /// Uploads the compact flash file set to the FTP root over port 21, deletes the checksum
        /// and backup files tied to an uploaded database, then uploads a RESET.NOW file containing
        /// "0". Upload failures are remembered and make the method return false, while failed
        /// deletes are only logged. A failed login returns false before anything is sent.
        /// </summary>
        public bool MaxumCompactFlashUpgrade()
        {
            CS3Trace L = OBJECT.CS3Trace(this);

            // Not really a compact device, but an upgrade using Polyhedras flash method

            List<string> FlashFileList = _foldermanager.MaxumCompactFlashFileList;
            List<string> DeleteFileList = new List<string>();

            string InstallPath = _foldermanager.Installpath;

            bool bSuccess = false;

            bSuccess = LoginWithPort21();
            if (!bSuccess)
            {
                return bSuccess;
            }

            bool bAllTransfersOk = true;
            int iPercentPerFile = 1;
            // CMD_RESET doubles as the progress step: file n reports 12 × n percent, so eight
            // files end at 96.
            iPercentPerFile = CMD_RESET;  // CMD_RESET = 100 % / 8 = 12.5 for every update action
            int iFileCount = 1;
            // Transfer files to the device
            if (bSuccess)
            {
                foreach (string item in FlashFileList)
                {
                    // Uploading db.dat adds its .md5, the .bak and the .bak.md5 to the delete
                    // list; db.bcl adds its .md5.
                    if (item.CompareTo("db.dat") == 0)
                    {
                        DeleteFileList.Add("db.dat.md5");
                        DeleteFileList.Add("db.bak");
                        DeleteFileList.Add("db.bak.md5");
                    }
                    else if (item.CompareTo("db.bcl") == 0)
                    {
                        DeleteFileList.Add("db.bcl.md5");
                    }

                    // The message always shows 8 as the total, whatever the list length.
                    _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_TransferFilesStatusMessage", "Transfer of {0} ... \n(File {1} of {2})", item, iFileCount, "8");

                    _worker.ReportProgress(iFileCount * iPercentPerFile);

                    string localFile;

                    if(item.CompareTo("polycf.cfg") != 0)
                        localFile = _foldermanager.Upgradepath + "\\" + item;
                    else
                        localFile = _foldermanager.Upgradepath + "\\polycf.cfg";

                    // A failed transfer is logged and the loop goes on. The method then
                    // returns false.
                    bSuccess = FtpMhClientInterop.PutFile2(item, localFile);

                    if (!bSuccess)
                    {
                        bAllTransfersOk = false;
                        L.Error(msg => "MaxumCompactFlashUpgrade: transfer of file: " + localFile + " to /" + item + " fails !");
                    }
                    else
                    {
                        L.Info(msg => "MaxumCompactFlashUpgrade: transfer of file: " + localFile + " to /" + item + " successful !");
                    }

                    iFileCount++;
                }

                // Delete not needed files
                foreach (string item in DeleteFileList)
                {
                    bSuccess = FtpMhClientInterop.DelFile2(item);

                    if (!bSuccess)
                    {
                        L.Error(msg => "MaxumCompactFlashUpgrade: deletion of file: " + item + " fails !");
                    }
                    else
                    {
                        L.Info(msg => "MaxumCompactFlashUpgrade: deletion of file: " + item + " successful !");
                    }
                }
            }

            // Create RESET.NOW file for reset after upgrade to prevent flash flashing and upgrade the flash properly (see Polyhedra manual F05).
            string ResetFile = "RESET.NOW";
            string ResetFileContent = "0";
            // The reset file is written to TempUpgrade under the install path, uploaded to the FTP
            // root and then deleted locally. Its name is RESET.NOW, so the name test below passes
            // whenever the file exists.
            string localfile = InstallPath + "/" + "TempUpgrade/" + ResetFile;

            StreamWriter writer = new StreamWriter(localfile);
            writer.Write(ResetFileContent);
            writer.Flush();
            writer.Close();

            bSuccess = FtpMhClientInterop.PutFile2(ResetFile, localfile);

            if (!bSuccess)
            {
                bAllTransfersOk = false;
                L.Error(msg => "MaxumCompactFlashUpgrade: transfer of file: " + localfile + " to /" + ResetFile + " fails !");
            }
            else
            {
                L.Info(msg => "MaxumCompactFlashUpgrade: transfer of file: " + localfile + " to /" + ResetFile + " successful !");
            }

            FileInfo fileInfo = new FileInfo(localfile);
            string localfilename = fileInfo.Name;
            if (fileInfo.Exists && localfilename != "0")
            {
                fileInfo.Delete();
            }

            L.Info(msg => "MaxumCompactFlashUpgrade returns: " + bAllTransfersOk);

            // Reports failure when a transfer failed. Delete failures are only logged.
            return bAllTransfersOk;
        }

        /// <summary>
        /// Replaces the folder manager's SRAM database list with the CIM list, which must have the
        /// same number of entries, and runs the SRAM upgrade. The swap replaces the list reference
        /// in the folder manager for later users as well.
        /// </summary>
        public bool MaxumSRAMCIMDbOSUpgrade(fFileSelection fFileSel, bool bConvertDb)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            if (_foldermanager.MaxumSRAMDBFileList.Count == _foldermanager.MaxumSRAMCIMDBFileList.Count)
            {
                _foldermanager.MaxumSRAMDBFileList = _foldermanager.MaxumSRAMCIMDBFileList;
            }
            else
            {
                return false;
            }

            L.Info(msg => "MaxumSRAMCIMDbOSUpgrade started ... ");
            bSuccess = MaxumSRAMDbOSUpgrade(fFileSel, bConvertDb);
            L.Info(msg => "MaxumSRAMCIMDbOSUpgrade returns:" + bSuccess);

            return bSuccess;
        }

        /// <summary>
        /// Builds and runs maxup command files for an SRAM analyzer. MaxumBios.cmd gets only the
        /// first OS entry. MaxumFlash.cmd is always written: it holds the OS images at fixed load
        /// addresses when fSysOS is set, and the database parts when fDbBcl is set. The BIOS file
        /// runs when fSysBtld is set and the flash file when fSysOS or fDbBcl is set; the last run
        /// decides the result.
        /// </summary>
        public bool MaxumSRAMDbOSUpgrade(fFileSelection fFileSel, bool bConvertDb)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            string strMaxumBiosFileName = "MaxumBios.cmd";
            string strMaxumFlashFileName = "MaxumFlash.cmd";
            string localfileBios = _foldermanager.Upgradepath + "/" + strMaxumBiosFileName;
            string localfileFlash = _foldermanager.Upgradepath + "/" + strMaxumFlashFileName;
            string cmdLine = "0";

            // Write OS source code files to MaxumBlasta
            // Full upgrade = OS + DB

            // Write BIOS Cmd file -> bios flash sourcecode
            if (fFileSelection.fSysBtld == (fFileSelection.fSysBtld & fFileSel))
            {
                using (var writer = new StreamWriter(localfileBios))
                {
                    writer.WriteLine("FFFFFFFF:");

                    for (int i = 0; i < 1; i++)
                    {
                        cmdLine = string.Format("B:{0:X8}:{1}", i, _foldermanager.MaxumSRAMOSFileList.ElementAt(i));
                        writer.WriteLine(cmdLine);
                    }
                    writer.WriteLine("END");
                    writer.Flush();
                    writer.Close();
                }
            }

            // The flash file is written even when neither OS nor database is selected. It then
            // holds only the O line and END and is not run.
            using (var writer = new StreamWriter(localfileFlash))
            {
                if (fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel))
                {
                    // OS entries 1 to 6 get fixed load addresses and are written as "address:file"
                    // with eight hex digits. An entry past index 6 keeps address 0, because the
                    // switch has no case for it.
                    for (int i = 1; i < _foldermanager.MaxumSRAMOSFileList.Count(); i++)
                    {
                        uint loadaddress = 0;

                        // Corresponding to FlashCmdFileOSHdr.cs:
                        switch (i)
                        {
                            case 1: loadaddress = 0x1007D000; break; //GC61
                            case 2: loadaddress = 0x103FF000; break; //GC61
                            case 3: loadaddress = 0x10000000; break; //GC61
                            case 4: loadaddress = 0x100D0000; break; //GC61
                            case 5: loadaddress = 0x10226000; break; //GC61
                            case 6: loadaddress = 0x10326000; break; //GC61
                        }

                        cmdLine = string.Format("{0:X8}:{1}", loadaddress, _foldermanager.MaxumSRAMOSFileList.ElementAt(i));
                        writer.WriteLine(cmdLine);
                    }
                    if (fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel)) //Cacsib compatible (DB+OS or only OS)
                    {
                        writer.WriteLine("FFFFFFFF:");  // End of Sourcecode for CAC
                    }
                }

                // Database part: the size header block is written only when the masked selection
                // holds every flag of ffileSelDBOnly. After it, each selected entry of the SRAM
                // database list not named "0" becomes an "L:index:file" line.
                if (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel))  //Only DB
                {
                    string serialNumberHexString = "0";
                    int size = 0;
                    fFileSelection ffileSelDBOnly = fFileSelection.fDbBcl | fFileSelection.fDmDat | fFileSelection.fPolyCfg |  fFileSelection.fBmpPbm | fFileSelection.fSRAMDb;
                    // FileSelWithoutDB removes the database, configuration, bootloader and OS
                    // flags from the selection. fSRAMDb is added back when it is selected or when
                    // converting.
                    fFileSelection FileSelWithoutDB = (fFileSel & ~fFileSelection.fDbBcl & (~fFileSelection.fPolyCfg) & (~fFileSelection.fSysBtld) & (~fFileSelection.fSysOS));
                    if (fFileSelection.fSRAMDb == (fFileSelection.fSRAMDb & fFileSel) || bConvertDb) // do own calculation of db to MB (converting or selecting both)
                    {
                        FileSelWithoutDB = FileSelWithoutDB | fFileSelection.fSRAMDb;
                    }
                    if (ffileSelDBOnly == (ffileSelDBOnly & FileSelWithoutDB))
                    {
                        writer.WriteLine("F:10400000:09:00C00000:00000004");  // Database loader is started at RAM position 0x00c00004 with commandline -c DB:X , where X = 0 or X = 1 means RAM, X = 2 means Flash
                        for (int i = 0; i < _foldermanager.MaxumSRAMDBFileList.Count(); i++)
                        {
                            // An entry named "0" writes a fixed size of 16, as 00000010, instead
                            // of a file size.
                            if (_foldermanager.MaxumSRAMDBFileList.ElementAt(i).Equals("0"))
                            {
                                size = 16;   // INFO: For GC61 this ist is necessary: Database Section-Header and End-Header. First SNE init acknowledge at address 10440000? which is not the end of the serial number (18 bytes empty space)
                                serialNumberHexString = string.Format("{0:X8}", size); // INFO: will be written into sourcecode file as "00000010"
                                writer.WriteLine(serialNumberHexString);
                            }
                            else if (IsFileSelected(i, fFileSel, eDeviceType.eMaxumSRAM))
                            {
                                string localfileDbPart = _foldermanager.Upgradepath + "/" + _foldermanager.MaxumSRAMDBFileList.ElementAt(i);
                                FileInfo fileInfoFlash = new FileInfo(localfileDbPart);
                                long localFileLengthFlashFlash = fileInfoFlash.Length;
                                int align = 0x4000;  // 16K // INFO: GC61A: Every Database Section needs to be aligned to its size (GC61A). 0x4000 -> 16K -> 3 sections PolyInit, SneInit, PolyFlash
                                if ((int)localFileLengthFlashFlash < align)
                                {
                                    align = 16;   // INFO: For files with a filesize < 16K than File-Header and End-Header need at least 16 bytes
                                }
                                // Rounds the file length up to a multiple of align and adds one
                                // more align block. With 16K, 20000 bytes give (20000 + 32767) /
                                // 16384 × 16384 = 49152, written as 0000C000. A 100-byte file uses
                                // align 16 and gives 128, written as 00000080.
                                size = ((int)localFileLengthFlashFlash + 2 * align - 1) / align * align;   // increment to next alignment boundary, add + 32 for legacy GCs
                                // The size of the last list entry is computed, but no line is
                                // written for it.
                                if (i != _foldermanager.MaxumSRAMDBFileList.Count() - 1)
                                {
                                    serialNumberHexString = string.Format("{0:X8}", size); // INFO:
                                    writer.WriteLine(serialNumberHexString);  // Sourcecode has to be written by commands with different partss, because fil thee whole size exceeds 1 MB
                                }
                            }
                        }
                    }
                    // Load lines follow the header block, in list order, for every selected entry
                    // not named "0".
                    for (int i = 0; i < _foldermanager.MaxumSRAMDBFileList.Count(); i++)
                    {
                        if(!_foldermanager.MaxumSRAMDBFileList.ElementAt(i).Equals("0") && IsFileSelected(i, fFileSel, eDeviceType.eMaxumSRAM))
                        {
                            cmdLine = string.Format("L:{0:X4}:{1}", i, _foldermanager.MaxumSRAMDBFileList.ElementAt(i));
                            writer.WriteLine(cmdLine);
                        }
                    }
                }
                writer.WriteLine("O:-40000000");
                writer.WriteLine("END");
                writer.Flush();
                writer.Close();
            }

            if (fFileSelection.fSysBtld == (fFileSelection.fSysBtld & fFileSel))
            {
                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_BIOSLoadingFiles", "Loading BIOS file ...");
                bSuccess = MaxupUpdateCmdFile(localfileBios);
            }

            // Upgrade flash by executing command files
            if ((fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel)) || (fFileSelection.fDbBcl == (fFileSelection.fDbBcl & fFileSel))) //OS+DB
            {
                _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_FlashLoadingFiles", "Loading flash files ...");
                bSuccess = MaxupUpdateCmdFile(localfileFlash);
            }

            L.Info(msg => "MaxumCompactDbOSUpgrade returns: " + bSuccess);
            return bSuccess;

        }

        /// <summary>
        /// Pings the analyzer first, then opens maxup, runs the command file and closes maxup. An
        /// unreachable host or a failed connect gives false without running the file.
        /// </summary>
        private bool MaxupUpdateCmdFile(string cmdfile)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            if (IsReachable(_ipaddress))
            {
                bool bDoCmdProcOk = LoginWithMaxup();
                if (bDoCmdProcOk)
                {
                    bSuccess = MaxupDllInterop.MaxupProcessCmdFile(cmdfile);
                    MaxupDllInterop.MaxupClose();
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
            L.Info(msg => "MaxupUpdateCmdFile returns: " + bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Maps a position in the compact or SRAM file lists to the flag group that selects it.
        /// Position 4 for both types, and position 5 for SRAM, are always selected. A position
        /// without a case, or any other device type, gives false; the other type also logs an
        /// error.
        /// </summary>
        private bool IsFileSelected(int FileNr, fFileSelection fFileSel, eDeviceType eDevType)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bIsFileSelected = false;

            switch (eDevType)
            {
                case eDeviceType.eMaxumCompact:
                    {
                        switch (FileNr)
                        {
                            case 0: // MaxumBios.hex
                                if (fFileSelection.fSysBtld == (fFileSelection.fSysBtld & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 1: // MaxumOs.hex                                           OS Files: Add CIM flag to FileSel if CIM is connected
                                if (fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 2: // rprsherr.h
                                if (fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 3: // rprsheng.h
                                if (fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 4: // db.dat
                                bIsFileSelected = true;
                                break;
                            case 5: // tmDist.bin
                                if (fFileSelection.fSRAMDb == (fFileSelection.fSRAMDb & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 6: // bgaapp.bin
                                if (fFileSelection.fDmDat == (fFileSelection.fDmDat & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 7: // polycf.cfg
                                if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 8: // SneSer.exe
                                if (fFileSelection.fSRAMDb == (fFileSelection.fSRAMDb & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                        }
                        break;
                    }
                case eDeviceType.eMaxumSRAM:
                    {
                        switch (FileNr)
                        {
                            case 0: // MaxumBios.hex
                                if (fFileSelection.fSysBtld == (fFileSelection.fSysBtld & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 1: // MaxumOs.hex
                                if (fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 2: // rprsherr.h
                                if (fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 3: // rprsheng.h
                                if (fFileSelection.fSysOS == (fFileSelection.fSysOS & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 4: // 12.8
                                bIsFileSelected = true;
                                break;
                            case 5: // 13.8
                                bIsFileSelected = true;
                                break;
                            case 6: // tmDist.bin
                                if (fFileSelection.fDmDat == (fFileSelection.fDmDat & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 7: // polycf.cfg
                                if (fFileSelection.fPolyCfg == (fFileSelection.fPolyCfg & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                            case 8: // startup.rc
                                if (fFileSelection.fSRAMDb == (fFileSelection.fSRAMDb & fFileSel))
                                {
                                    bIsFileSelected = true;
                                }
                                break;
                        }
                        break;
                    }
                default:
                    {
                        L.Error(msg => "Method is called with unsupported devicename.");
                        break;
                    }
            }
            return bIsFileSelected;
        }

        /// <summary>
        /// Upgrades SNE parts of compact or SRAM analyzers from a TFTP server on this workstation.
        /// It needs a local IPv4 address in the analyzer's subnet, and IPAddress.Parse throws
        /// FormatException for a malformed _ipaddress. It starts the TFTP server process and runs
        /// the elevated routing helper. Then, for each selected part, it checks that the server can
        /// serve the file and drives the database write and poll sequence. Separate error ids
        /// report a subnet mismatch and a failed TFTP start.
        /// </summary>
        public bool MaxumCompactSRAMSNEUpgrade(fFileSelection fFileSel, out eErrMsg eErrMsgIDSNE)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;
            eErrMsgIDSNE = eErrMsg.eErrNoError;

            _vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_UploadSNEFilesText", "{0} - Upload SNE files", _ipaddress);
            _vm.IndeterminedProgress = false;

            // starting the TFTP server as where the file path is on the DC
            // IP address gets from the ap
            IPAddress ipAnalyzer = IPAddress.Parse(_ipaddress);
            bool bSameSubnet = false;
            IPAddress ipLocalHost = GetLocalIPAddress(ipAnalyzer, out bSameSubnet);
            if (!bSameSubnet)
            {
                eErrMsgIDSNE = eErrMsg.eErrHandleSNEUpgradeIsNotinSameSubnet;
                L.Error(msg => "GetLocalIPAddress fails, because in different subnets: ipanalyzer = " + ipAnalyzer.ToString());
                return false;
            }
            bSuccess = StartTFTPServerWorkstation();
            if (!bSuccess)
            {
                eErrMsgIDSNE = eErrMsg.eErrHandleSNEUpgradeStartTFTPServerFailed;
                L.Error(msg => "Start TFTPServer fails: bSuccess = " + bSuccess);
                return bSuccess;
            }
            // The routing helper runs after the TFTP server starts. Its outcome is not checked,
            // but the method waits for it to exit.
            RunSneAddRouting(ipAnalyzer.ToString());
            using (DatabaseManager db = new DatabaseManager(ipAnalyzer.ToString()))
            {
                // sne over polyhedra backup
                bSuccess = db.CreateDbConnection(_foldermanager.Upgradefolder);
                if (!bSuccess)
                {
                    L.Error(msg => "CreateDbConnection fails: bSuccess = " + bSuccess);
                    return bSuccess;
                }

                for (int i = 1; i <= 2; i++)
                {
                    if ((fFileSelection.fSNEOS == (fFileSelection.fSNEOS & fFileSel)) && (i == 1))
                    {
                        _vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEOSUpgradeText", "{0} - SNE OS upgrade", _ipaddress);
                    }
                    else if ((fFileSelection.fSNEApp == (fFileSelection.fSNEApp & fFileSel)) && (i == 2))
                    {
                        _vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_SNEAppUpgradeText", "{0} - SNE application upgrade", _ipaddress);
                    }
                    else
                    {
                        continue;
                    }
                    _vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SNELoadingFiles", "Loading SNE file ...");

                    // Entry i − 1 of MaxumCompactSNEFileList, the OS first and the application
                    // second, is joined to Upgradepath. That full local path is both checked on
                    // the TFTP server and passed to SetFileWrite.
                    string RemotePathFileName = _foldermanager.Upgradepath + "\\" + _foldermanager.MaxumCompactSNEFileList[i - 1];

                    // A negative return means the server check failed. A non-negative one is
                    // logged as the file size.
                    int ret = TFTPConnInterop.CheckForTftpServer(ipLocalHost.ToString(), RemotePathFileName);
                    if (ret < 0)
                    {
                        return false;
                    }
                    L.Info(msg => "CheckForTFTPServer successful. Returns filesize: " + ret);

                    // INFO: host address and filename is now transfered to analyzer database as writereq values via tftp file transfer from host (see before)

                    //Check if table contains one row and rewrite serfile
                    bSuccess = db.CheckSneTable();
                    if (!bSuccess)
                    {
                        return false;
                    }

                    // Create SNEExecution object
                    if (!db.CreateSetSne())
                    {
                        return false;
                    }

                    // SNE method to initialize as server to wait for host device to request file read or write
                    if (!db.SetFileWrite(ipLocalHost.ToString(), RemotePathFileName, i)) // i = 1 -> OS, i = 2 -> App
                    {
                        return false;
                    }

                    // SNE method to start to wait for host device to write SW update
                    if (!db.SetSneWrite(i))
                    {
                        return false;
                    }

                    // Loop until SNE write process has completed
                    bool bSneCompleted = false;
                    // bSuccess is true here from CheckSneTable, so the loop runs until completion,
                    // a SneUpdate failure or the global timeout.
                    while (!Util.Timeout && !bSneCompleted && (bSuccess != false))
                    {
                        bSuccess = db.SneUpdate(ref bSneCompleted, ref _vm, ref _worker);
                        Util.ThreadSleep(1000, "ConnectionManager.MaxumCompactSRAMSNEUpgrade");
                    }
                    if (!bSuccess || !bSneCompleted || Util.Timeout)
                    {
                        return false;
                    }
                }

                // SetResetSne after both updates have completed
                bSuccess = db.SetResetSne();
            }
            _vm.IndeterminedProgress = false;
            return bSuccess;
        }

        /// <summary>
        /// Scans IPv4-capable, non-loopback interfaces for a unicast address in the analyzer's
        /// subnet. The break ends only the current interface's address loop, so a match on a later
        /// interface replaces an earlier one. Exceptions end the scan silently, and the returned
        /// address means something only when bIsInSameSubnet is true.
        /// </summary>
        public System.Net.IPAddress GetLocalIPAddress(System.Net.IPAddress analyzerip, out bool bIsInSameSubnet)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            // Built with the long constructor and returned unchanged when no interface matches.
            IPAddress returnaddress = new IPAddress(1);
            bIsInSameSubnet = false;

            try
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.Supports(NetworkInterfaceComponent.IPv4) && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        foreach (var ip in ni.GetIPProperties().UnicastAddresses)
                        {
                            L.Info(msg => "On host: Found IP address: " + ip.Address, msg => " SubnetMask: " + ip.IPv4Mask); // bring to log file for support

                            if (IsInSameSubnet(analyzerip, ip.Address, ip.IPv4Mask))
                            {
                                returnaddress = ip.Address;
                                L.Info(msg => "Found LocalIP address: " + ip.Address + " is in same subnet as analyzer IP: " + analyzerip);
                                bIsInSameSubnet = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return returnaddress;
        }
        /// <summary>
        /// Two addresses share a subnet when masking both with the same mask gives equal network
        /// addresses. Null arguments and IPv6 values give false, and so does a length mismatch,
        /// caught as the ArgumentException from GetNetworkAddress.
        /// </summary>
        private bool IsInSameSubnet(IPAddress address1, IPAddress address2, IPAddress subnetMask)
        {
            if ((address1 == null) || (address2 == null) || (subnetMask == null) ||
                address2.Equals("127.0.0.1") || address1.AddressFamily.Equals(AddressFamily.InterNetworkV6) || address2.AddressFamily.Equals(AddressFamily.InterNetworkV6) || subnetMask.AddressFamily.Equals(AddressFamily.InterNetworkV6))
            {
                return false;
            }

            try
            {
                IPAddress network1 = this.GetNetworkAddress(address1, subnetMask);
                IPAddress network2 = this.GetNetworkAddress(address2, subnetMask);

                return network1.Equals(network2);
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
        /// <summary>
        /// ANDs each address byte with the matching mask byte; bytes 200 and 240 give 192. The
        /// array named broadcastAddress holds this masked network address. Byte arrays of different
        /// length throw ArgumentException.
        /// </summary>
        private IPAddress GetNetworkAddress(IPAddress address, IPAddress subnetMask)
        {
            byte[] ipAdressBytes = address.GetAddressBytes();
            byte[] subnetMaskBytes = subnetMask.GetAddressBytes();

            if (ipAdressBytes.Length != subnetMaskBytes.Length)
            {
                throw new ArgumentException(
                    "Lengths of IP address and subnet mask do not match.");
            }

            byte[] broadcastAddress = new byte[ipAdressBytes.Length];

            for (int i = 0; i < broadcastAddress.Length; i++)
            {
                broadcastAddress[i] = (byte)(ipAdressBytes[i] & subnetMaskBytes[i]);
            }

            return new IPAddress(broadcastAddress);
        }

        /// <summary>
        /// Starts TFTPServer.exe from the install path with the /h argument and Upgradepath as
        /// working directory, without waiting for it. Process.Start returns null when no new
        /// process is started, which gives false; a missing executable throws instead.
        /// GetInstallPath is joined by plain concatenation, so it needs a trailing separator.
        /// </summary>
        private bool StartTFTPServerWorkstation()
        {
            bool bSuccess = true;

            Process p = Process.Start(new ProcessStartInfo(_foldermanager.GetInstallPath() + "TFTPServer.exe", @"/h")
            {
                UseShellExecute = false,
                WorkingDirectory = _foldermanager.Upgradepath,
            });
            if (p == null)
            {
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Runs GcPL.ElevatedConfig.exe with UPGRADE and the analyzer address through the shell's
        /// runas verb, which asks for elevation, and waits for it to exit. UseShellExecute must be
        /// true for the Verb to apply. Any exception, including a refused elevation, is swallowed.
        /// </summary>
        public void RunSneAddRouting(string ipaddress)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.UseShellExecute = true;
            info.WorkingDirectory = Environment.CurrentDirectory;
            info.FileName = "GcPL.ElevatedConfig.exe";
            info.Verb = "runas";
            info.Arguments = string.Format("UPGRADE {0}", ipaddress);
            try
            {
                Process p = Process.Start(info);
                // WaitForExit blocks the calling thread until the helper exits, which includes the
                // time the user needs to answer the elevation prompt.
                p.WaitForExit();
            }
            catch (Exception) //Thrown when the user cancels the UAC
            {
            }
        }

        /// <summary>
        /// Pings the analyzer, connects to maxup, sends the command code CMD_RESET and closes
        /// maxup. An unreachable host or a failed connect returns false.
        /// </summary>
        public bool MaxupResetDevice()
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            if (IsReachable(_ipaddress))
            {
                bSuccess = LoginWithMaxup();
                if (bSuccess)
                {

                    bSuccess = MaxupDllInterop.MaxupSimpleCmd(CMD_RESET);
                    MaxupDllInterop.MaxupClose();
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
            L.Info(msg => "MaxupResetDevice returns: " + bSuccess);
            return bSuccess;
        }

        public bool CloseMaxupConnection()
        {
            bool bSuccess = true;
            bSuccess = MaxupDllInterop.MaxupClose();

            return bSuccess;
        }
        /// <summary>
        /// Must run before any method that reports progress, because those methods use _worker and
        /// _vm directly.
        /// </summary>
        public bool SetProgressDialogPar(BackgroundWorker worker, ProgressDialogViewModel vm)
        {
            _worker = worker;
            _vm = vm;
            return true;
        }

        //
        // BackGroundWorker for getting BtldrMessage and counting up Busy-Progress-Bar with Maximum time
        //
        public void backgroundWorker_DoWork_BtldrMessage(object sender, DoWorkEventArgs e)
        {
            // Lock to get syncronous Workerthread for both UpgradeManagers
            lock (_bw_Lock)
            {
                // Polls the wrapper's progress text every 200 ms, for up to 3000 passes or about
                // ten minutes, and copies each non-empty text to the dialog until cancelled. The
                // whole loop holds _bw_Lock, so a second instance's poller waits until this one
                // ends.
                BackgroundWorker bw = sender as BackgroundWorker;

                // The starting text is replaced on the first poll. e.Result gets the last polled
                // value, which may be empty.
                string uiMessage = "Updating operating system, checksum calculation 100%.";

                UpgradeLog.Log("ConnectionManager - updating operating system (start).");

                for (int nUiProgress = 1; nUiProgress <= 3000; nUiProgress++) // 600 sec = 10 min
                {
                    if (bw.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }
                    uiMessage = CacSH4BtldrWrapperInterop.BldrGetProgressMessage();
                    if (!string.IsNullOrEmpty(uiMessage))
                    {
                        _vm.MessageBtldr = uiMessage;
                    }

                    Util.ThreadSleep(200, "ConnectionManager.DoWorkLoop"); // Wait for backgroundworker to load file before attempting to read its status
                }

                UpgradeLog.Log(String.Format("ConnectionManager - updating operating system (end): {0}", uiMessage));


                e.Result = uiMessage;
            }
        }

        /// <summary>
        /// Runs when a message worker ends: cancellation clears the bootloader line, and an
        /// exception thrown by the poll shows its message in that line.
        /// </summary>
        public void backgroundWorker_RunWorkerCompleted_BtldrMessage(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                if (_vm != null)
                {
                    _vm.MessageBtldr = "";
                }
            }
            else if (e.Error != null)
            {
                if (_vm != null)
                {
                    _vm.MessageBtldr = "Error: " + e.Error.Message;
                }
            }
        }

        /// <summary>
        /// Sends one UDP probe every 200 ms, up to 300 times or about 60 s, until cancelled.
        /// e.Result holds the byte count of the last send. An exception from ConnectviaUDP ends the
        /// worker and reaches its completion handler as e.Error.
        /// </summary>
        public void backgroundWorker_DoWork_SendUDP(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;

            int iResult = 0;

            for (int nUiProgress = 1; nUiProgress <= 300; nUiProgress++) // 60 sec
            {
                if (bw.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                iResult = ConnectviaUDP();
                Util.ThreadSleep(200, "ConnectionManager.SendUDP");
            }
            e.Result = iResult;
        }

        /// <summary>
        /// Both cancellation and normal completion end here without any action.
        /// </summary>
        public void backgroundWorker_RunWorkerCompleted_SendUDP(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                return;
            }
        }
        /// <summary>
        /// Chooses the detection path by whether the database answers: LogonGC for a device running
        /// its normal software, ConnectBtldrGC otherwise. The type returned comes from _deviceType,
        /// and eNoDevice makes the call return false. Exceptions from detection are passed on to
        /// the caller.
        /// </summary>
        public bool LogonAnalyzer(ref eDeviceType eDevType, bool IsBootloader)
        {
            CS3Trace L = OBJECT.CS3Trace(this);
            bool bSuccess = true;

            try
            {
                // The database manager is used for the connection check and is disposed after the
                // chosen detection call returns.
                using (var db = new DatabaseManager(_ipaddress))
                {
                    if (db.CheckDbConnection())
                    {
                        bSuccess = LogonGC(ref eDevType); // Device is in normal (Maxum) mode
                        IsBootloader = false;
                    }
                    else
                    {
                        bSuccess = ConnectBtldrGC(ref eDevType);   // Device is in bootloader mode
                        IsBootloader = true;
                    }
                }
                if (_deviceType == eDeviceType.eNoDevice)
                {
                    bSuccess = false;
                }
                else
                {
                    eDevType = _deviceType;
                }
            }
            catch(Exception)
            {
                bSuccess = false;
                // throw; rethrows the original exception with its stack trace, so the caller sees
                // the detection error itself rather than a false result.
                throw;
            }

            L.Info(msg => "LogonAnalyzer returns: " + bSuccess, msg => " eDevType: " + _deviceType, msg => " IsBootloderMode: " + IsBootloader);
            UpgradeLog.Log("LogonAnalyzer returns: ", bSuccess, _deviceType, IsBootloader);
            return bSuccess;
        }

    }
}
