/*
 * Runs the upgrade dialog on the UI dispatcher and turns the user's choices into fFileSelection
 * bits, a target version and backup or conversion outputs. It then splits that selection into
 * ordered transfer steps for each device type. PrepareFileSteps has two modes: with bSetFileSteps
 * true it derives the subset for the current step, and with false it strikes the handled group
 * from the remaining selection. The wait checks and SetReset read the same bits. A single static
 * countdown timer updates the shared timer text once per second and raises the static Timeout
 * flag, which ReportErrorMessage reads to replace the reported error before it stops the timer,
 * caches the text and shows it. Smaller helpers build backup file names, replace invalid file name
 * characters, parse decimals in the invariant culture and sleep with logging.
 */
using System;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Windows.Threading;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// Instances carry the analyzer address and UI dispatcher used by the dialog and error
    /// reporting, while the timeout and error flags, the cached message and the timer are static
    /// and therefore shared by every instance.
    /// </summary>
    internal class Util
    {

        /// <summary>
        /// Set to true by OnTimedEvent when the countdown runs out and reset to false only by
        /// StartTimer; while it is true, every ReportErrorMessage call reports the timeout error
        /// instead of the one passed in.
        /// </summary>
        public static bool    Timeout = false;
        /// <summary>
        /// Raised outside this class when FTP active mode fails; ReportErrorMessage reads it and
        /// clears it.
        /// </summary>
        public static bool    FtpActiveModeError = false;
        /// <summary>
        /// Filled only by the two-argument constructor; it is inserted into most error texts and
        /// handed to the dialog view model, so with the parameterless constructor it stays null.
        /// </summary>
        private string        _ipaddress;
        /// <summary>
        /// When null, ShowUpgradeDialog returns false at once and ReportErrorMessage logs and
        /// caches its text without showing a box.
        /// </summary>
        private Dispatcher    _dispatcher;
        /// <summary>
        /// Holds the text of the most recent ReportErrorMessage call, including calls made with the
        /// message box hidden.
        /// </summary>
        public  static string _errorMessage;

        //Class for timer and timeout handling
        private static System.Timers.Timer aTimer;
        /// <summary>
        /// Moment StartTimer ran; OnTimedEvent subtracts it from the current time on every tick.
        /// </summary>
        private static DateTime            starttime;
        /// <summary>
        /// Time since starttime, recomputed on each tick.
        /// </summary>
        private static TimeSpan            elapsedtime;
        /// <summary>
        /// Total allowed duration built from StartTimer's minutes and seconds arguments.
        /// </summary>
        private static TimeSpan            timeout;
        /// <summary>
        /// Remaining time, equal to timeout minus elapsed time; StopTimer sets it to zero.
        /// </summary>
        private static TimeSpan            countdown;

        /// <summary>
        /// Leaves address and dispatcher null, so this instance can only use the helpers that need
        /// neither.
        /// </summary>
        public Util()
        {

        }

        /// <summary>
        /// Stores the address used in error texts and the dispatcher through which dialogs are
        /// shown.
        /// </summary>
        public Util(string IPAddress, Dispatcher Disp)
        {
            _ipaddress = IPAddress;
            _dispatcher = Disp;
        }

        /// <summary>
        /// Shows the upgrade dialog and maps the user's choices onto the ref outputs. fFileSel is
        /// only ORed into, so bits the caller already set stay, and bIsBackup and bDoConversion are
        /// only ever set to true. Returns true only when login succeeded and the dialog closed with
        /// true. The outputs are still filled from the view model when the dialog is cancelled, so
        /// callers must check the return value before using them.
        /// </summary>
        public bool ShowUpgradeDialog (System.Windows.Window parent,
                                       FolderManager foldermanager,
                                       DatabaseManager databasemanager,
                                       ConnectionManager connectionmanager,
                                       eDeviceType eDevType,
                                       string FromDbVersion,
                                       ref string ToDbVersion,
                                       ref fFileSelection fFileSel,
                                       ref bool bIsBackup,
                                       ref string amdfile,
                                       ref bool bDoConversion,
                                       bool IsBootloaderMode)
        {
            //Bool result is true, if opening dialog succeeded
            bool bDlgResult = false;
            // Stays false when the callback does not log in; it is the guard that keeps vm from
            // being read below when it was never created.
            bool bLogin = false;
            UpgradeDialogViewModel vm = null;
            // A ref parameter cannot be captured in a lambda, so the incoming backup path is
            // copied into a local before the dispatcher callback uses it.
            string amdfileX = amdfile;
            
            // Without a dispatcher no dialog can be shown, and every ref output is left untouched.
            if (_dispatcher == null)
            {
                return false;
            }

            //Need to call this via dispatcher, since this is a UI -> bkgwork differentiation; otherwise the result isn't properly evaluated
            _dispatcher.Invoke(
                    new Action(() =>
                    {
                        // For Login into Upgrade tool application 
                        if(!IsBootloaderMode)
                        {
                            // Dispatcher.Invoke runs this callback synchronously on the UI thread,
                            // so bLogin, vm and bDlgResult are set by the time Invoke returns.
                            // Outside bootloader mode the database login must succeed before any
                            // dialog appears.
                            bLogin = databasemanager.LoginToDatabase();
                        }
                        else
                        {
                            // In bootloader mode no database login is attempted and the dialog is
                            // shown directly.
                            bLogin = true;
                        }

                        if (bLogin)
                        {
                            // The view model receives the copied backup path, the device type, the
                            // current version and the bootloader flag.
                            vm = new UpgradeDialogViewModel(foldermanager, databasemanager, connectionmanager, this._ipaddress, eDevType, FromDbVersion, amdfileX, IsBootloaderMode);
                            // Prompts raised by the view model go through ShowMessage, so they
                            // answer true only when the user presses OK.
                            vm.CallMessageHandler = ShowMessage;
                            UpgradeDialog w = new UpgradeDialog(vm);
                            // ShowDialog blocks until the window closes; a null or false result
                            // leaves bDlgResult false, so only a true result is copied.
                            bool? dlgResult = w.ShowDialog(parent);       //Needs to be modal
                            if (dlgResult.HasValue && dlgResult.Value == true)
                            {
                                bDlgResult = (bool)dlgResult;
                            }
                        }
                    }
                    )
                );
            // A failed login returns false with all ref outputs unchanged; past this point vm is
            // always set.
            if (!bLogin)
                return false;

            // First pass sets the group bits that PrepareFileSteps and the wait checks test; the
            // individual file bits are added further down. Any database option, including
            // backup/restore and conversion, selects the database group, and on the CIMFull type
            // this is the CIM database group.
            if (vm.CBIsCheckedDbBcl || vm.CreateBlankDatabaseOption || vm.CBIsCheckedDbBackupRestore || vm.ConvertExistingDatabaseOption)
            {
                if (eDevType != eDeviceType.eMaxumCIMFull)
                {
                    fFileSel |= fFileSelection.fDbComponents;
                }
                else
                {
                    fFileSel |= fFileSelection.fCIMDbComponents;
                }
            }

            // The OS and bootloader choice selects the main OS group on every type except CIMFull,
            // and the CIM OS group on the five CIM-capable types in the condition. For example, a
            // CompactCIM device gets both groups, while CIMFull gets only the CIM one.
            if (vm.CBIsCheckedSysBtldAndSysOS)
            {
                if (eDevType != eDeviceType.eMaxumCIMFull)
                {
                    fFileSel |= fFileSelection.fOSComponents;
                }

                if (eDevType == eDeviceType.eMaxumCIMFull || eDevType == eDeviceType.eMaxumCACSIBCIM || eDevType == eDeviceType.eMaxumEmSNECIM || eDevType == eDeviceType.eMaxumCompactCIM || eDevType == eDeviceType.eMaxumSRAMCIM)
                {
                    fFileSel |= fFileSelection.fCIMOSComponents;
                }
            }

            // Choosing either the SNE OS or the SNE application selects the whole SNE group.
            if (vm.CBIsCheckedSNEOS || vm.CBIsCheckedSNEApp)
            {
                fFileSel |= fFileSelection.fSNEComponents;
            }

            // Second pass: adds the individual file bits for each chosen option next to the group
            // bits set above.
            if (vm.CBIsCheckedDbBcl)
            {
                if (eDevType != eDeviceType.eMaxumCIMFull)
                {
                    fFileSel |= fFileSelection.fDbBcl;
                }
                else
                {
                    fFileSel |= fFileSelection.fCIMDbBcl;
                }

                // PolyCfg is added with the BCL database on every device type.
                fFileSel |= fFileSelection.fPolyCfg;

                // Only the Compact and SRAM families, with or without CIM, also carry the DmDat
                // and BmpPbm files.
                if (eDevType == eDeviceType.eMaxumCompact || eDevType == eDeviceType.eMaxumCompactCIM || eDevType == eDeviceType.eMaxumSRAM || eDevType == eDeviceType.eMaxumSRAMCIM)
                {
                    fFileSel |= fFileSelection.fDmDat | fFileSelection.fBmpPbm;
                }
            }

            // A blank database adds the database data file, using the CIM variant on CIMFull.
            if (vm.CreateBlankDatabaseOption)
            {
                if (eDevType != eDeviceType.eMaxumCIMFull)
                {
                    fFileSel |= fFileSelection.fDbDat;
                }
                else
                {
                    fFileSel |= fFileSelection.fCIMDbDat;
                }

            }

            // Same type split as in the group pass: main bootloader and OS files for all types but
            // CIMFull, and CIM bootloader and OS files for the five CIM-capable types.
            if (vm.CBIsCheckedSysBtldAndSysOS)
            {
                if (eDevType != eDeviceType.eMaxumCIMFull)
                {
                    fFileSel |= fFileSelection.fSysBtld | fFileSelection.fSysOS;
                }

                if (eDevType == eDeviceType.eMaxumCIMFull || eDevType == eDeviceType.eMaxumCACSIBCIM || eDevType == eDeviceType.eMaxumEmSNECIM || eDevType == eDeviceType.eMaxumCompactCIM || eDevType == eDeviceType.eMaxumSRAMCIM)
                {
                    fFileSel |= fFileSelection.fCIMSysBtld | fFileSelection.fCIMSysOS;
                }

            }

            if (vm.CBIsCheckedSNEOS)
            {
                fFileSel |= fFileSelection.fSNEOS;
            }

            if (vm.CBIsCheckedSNEApp)
            {
                fFileSel |= fFileSelection.fSNEApp;
            }

            // The Sam application bit is set on its own, without any group bit, so
            // PrepareFileSteps does not choose a step for it.
            if (vm.CBIsCheckedSamApp)
            {
                fFileSel |= fFileSelection.fSamApp;
            }

            // A target chosen from the list takes precedence over a manually chosen single path.
            var toValue = vm.SelectedValue;
            if (toValue != null && toValue != "")
            {
                // Keeps everything after the first seven characters and appends "0"; for
                // "ABCDEFG1234" the result is "12340". Substring(7) throws for strings shorter
                // than seven characters.
                ToDbVersion = toValue.Substring(7) + "0";
           }
            else
            {
                // Used only when no list entry was chosen.
                var singletoValue = vm.SingleSelectedValue;
                if (singletoValue != "")
                {
                    // Only values longer than ten characters update ToDbVersion, using the last
                    // four characters plus "0": a twelve-character value ending in "5678" gives
                    // "56780". Shorter values leave the caller's ToDbVersion as it was.
                    int Length = singletoValue.Length;
                    if(Length > 10)
                    {
                        ToDbVersion = singletoValue.Substring(Length - 4) + "0";
                    }

                    // The manual path is stored on the folder manager even when it was too short
                    // to yield a version.
                    foldermanager.Upgradepathmanual = string.Empty;
                    foldermanager.Upgradepathmanual = vm.SingleSelectedValue;
                }
            }

            // Backup/restore hands back the backup file path chosen in the dialog.
            if (vm.CBIsCheckedDbBackupRestore)
            {
                bIsBackup = true;
                amdfile   = vm.AmdFileNamePath;
            }

            // Conversion also returns the dialog's file path, overwriting the one set for backup
            // when both options are on. On the Compact and SRAM families it also adds the database
            // data file.
            if (vm.ConvertExistingDatabaseOption)
            {
                bDoConversion = true;
                amdfile = vm.AmdFileNamePath;
                if (eDevType == eDeviceType.eMaxumSRAM || eDevType == eDeviceType.eMaxumSRAMCIM || eDevType == eDeviceType.eMaxumCompact || eDevType == eDeviceType.eMaxumCompactCIM)
                    {
                        fFileSel |= fFileSelection.fDbDat;
                    }   
            }


            return bDlgResult;
        }

        //Helper function to show message window
        private static bool ShowMessage(string msg)
       {
            // Handler given to the dialog view model. It logs the text, shows an OK/Cancel box and
            // returns true only for OK, so closing the box any other way counts as cancel.
            UpgradeLog.Log($"Util.ShowMessage: {msg}");
            System.Windows.MessageBoxResult retval =
                MessageDialog.Show(MessageDialog.MessageDialogType.OkCancel, msg, null);
            if (retval == System.Windows.MessageBoxResult.OK)
            {
                return true;
            }
            return false;
        }

        //Helper function to show yes no dialog
        private static bool ShowYesNoMessage(string msg)
        {
            // Shows a Yes/No box and returns true only for Yes; like ShowMessage, it passes a null
            // caption and logs the text first.
            UpgradeLog.Log($"Util.ShowYesNoMessage: {msg}");
            System.Windows.MessageBoxResult retval =
                MessageDialog.Show(MessageDialog.MessageDialogType.YesNo, msg, null);
            if (retval == System.Windows.MessageBoxResult.Yes)
                return true;
            else
                return false;
        }

        //Dump error messages and add infos
        public void ReportErrorMessage (eErrMsg eErr, eErrMsg eAddErrInfo = eErrMsg.eErrNoError, string SNEErrorText = "", bool bHideMsgBox = false)
        {
            // Logs the arguments as passed, before the flags below can replace the error code, so
            // the log keeps the caller's code even when a flag overrides it.
            UpgradeLog.Log($"Util.ReportErrorMessage: {eErr} {eAddErrInfo} {SNEErrorText}");

            // A timed-out procedure is always reported as a timeout, whatever failed. The flag is
            // not cleared here, so it keeps overriding until StartTimer runs again.
            if (Timeout)
            {
                eErr = eErrMsg.eErrSoftwareUpgradeTimeout;
            }

            // Checked after the timeout flag, so it wins when both are set. It is cleared here so
            // only one report shows the FTP message.
            if (FtpActiveModeError)
            {
                eErr = eErrMsg.eErrFtpActiveModeFails;
                FtpActiveModeError = false;
            }

            //Stop Timer in case of error
            StopTimer();

            // Each case builds the text from a resource key and a default text passed to
            // MessageBuilder, with {0} filled from _ipaddress.
            String MessageText = "";
            switch (eErr)
            {
                case eErrMsg.eErrConnectFailed :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_NetworkFailed", "Network connection to {0} failed!\nAnalyzer does not respond to PING request message!\nCheck your network settings. Abort procedure!", _ipaddress);
                    break;
                case eErrMsg.eErrLogonFailed :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_LogonFailedMessage", "Unknown system detected, cannot upgrade this system !");
                    break;
                case eErrMsg.eErrLogonBackupFailed :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_LogonFailedBackupMessage", "Unknown system detected, cannot backup this system !");
                    break;
                case eErrMsg.eErrFtpActiveModeFails :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_FtpActiveModeMessage", "Ftp active mode fails ! Please check your settings and consider using Ftp passive mode !");
                    break;
                case eErrMsg.eErrDbConversionOrRead :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_DbReadConvertMessage", "Failed to read database from {0} or error during conversion. Abort procedure !", _ipaddress);
                    break;
                case eErrMsg.eErrDbRestoreFailed :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_DbRestoreMessage", "Failed to restore database to {0} . Abort procedure !", _ipaddress);
                    break;
                case eErrMsg.eErrDbSaveToFlash :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_DbSaveToFlashMessage", "Failed to save database to flash on {0} . Abort procedure !", _ipaddress);
                    break;
                case eErrMsg.eErrDbBackupFailed:
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_DbBackupMessage", "Failed to backup database from {0} . Abort procedure !", _ipaddress);
                    break;
                case eErrMsg.eErrDbValidationFailed:
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_DbValidationMessage", "Backup generated a corrupt file from {0} . Validation failed. Abort procedure !", _ipaddress);
                    break;
                case eErrMsg.eErrDbOpenFailed :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_DbOpenErrorMessage", "Open database failed. Abort procedure !");
                    break;
                case eErrMsg.eErrBackupProcedureFailed :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_DbBackupProcedureMessage", "Backup procedure from {0} failed !", _ipaddress);
                    break;
                case eErrMsg.eErrRestoreProcedureFailed :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_DbRestoreProcedureMessage", "Restore procedure to {0} failed !", _ipaddress);
                    break;
                case eErrMsg.eErrPrepareTransferFailed :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_PrepareTransferMessage", "Prepare of transfer failed. Address: {0} . Abort procedure !", _ipaddress);
                    break;
                // Transfer failures are the only case that uses eAddErrInfo. The base text depends
                // on whether SNE error text was passed, and a detail line for the failing step is
                // appended; any other eAddErrInfo value, including eErrNoError, adds nothing.
                case eErrMsg.eErrTransferFailed :
                    if (SNEErrorText != "")
                    {
                        MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_TransferFilesSNEMessage", "SNE upgrade failed to {0} . Abort procedure !", _ipaddress);
                    }
                    else
                    {
                        MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_TransferFilesMessage", "Transfer of files failed to {0} . Abort procedure !", _ipaddress);
                    }
                    switch (eAddErrInfo)
                    {
                        case eErrMsg.eErrHandleDbBackupFailed:
                            MessageText += CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_Add_DbBackupFailed", "\n(Database backup failed)\nPlease check your settings and consider using the other FTP Transfer Mode!");
                            break;
                        case eErrMsg.eErrHandleDbTransferFailed:
                            MessageText += CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_Add_DbTransferFailed", "\n(Database files transfer failed)\nPlease check your settings and consider using the other FTP Transfer Mode!");
                            break;
                        case eErrMsg.eErrHandleOSTransferFailed:
                            MessageText += CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_Add_OSTransferFailed", "\n(OS and Bootloader update failed)");
                            break;
                        case eErrMsg.eErrHandleSNETransferFailed:
                            // SNE failures append the caller's own error text, when there is one,
                            // instead of the generic SNE detail.
                            if (SNEErrorText != "")
                            {
                                MessageText = MessageText + @"\n" + SNEErrorText;
                            }
                            else
                            {
                                MessageText += CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_Add_SNETransferFailed", "\n(SNE update failed)");
                            }
                            break;
                        case eErrMsg.eErrHandleCIMOSTransferFailed:
                            MessageText += CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_Add_OSCIMTransferFailed", "\n(OS and Bootloader update to HMI failed)");
                            break;
                        case eErrMsg.eErrHandleSNEUpgradeIsNotinSameSubnet:
                            MessageText += CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_Add_SNENotSameSubnet", "\n(SNEs cannot be upgraded from this network segment)");
                            break;
                        case eErrMsg.eErrHandleSNEUpgradeStartTFTPServerFailed:
                            MessageText += CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_Add_SNETFTPWorkstation", "\n(Start of TFTP Workstation failed)");
                            break;
                        case eErrMsg.eErrHandleSNEUpgradeRouteFailed:
                            MessageText += CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_Add_SNERouteFailed", "\n(Routing to SNE failed)");
                            break;
                    }
                    break;
                case eErrMsg.eErrUpdateRegFailed :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_UpdateRegistryMessage", "Update of registry on {0} . Abort procedure !", _ipaddress);
                    break;
                case eErrMsg.eErrSoftwareProcedureFailed :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_SoftwareProcedureMessage", "Software upgrade procedure to {0} failed. Abort procedure !", _ipaddress);
                    break;
                case eErrMsg.eErrSoftwareUpgradeTimeout :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_TimeoutMessage", "Software upgrade procedure to {0} failed. Timeout !", _ipaddress);
                    break;
                case eErrMsg.eErrWaitForDatabaseFailed :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_ReconDb", "Waiting for reconnect to database on {0} failed !", _ipaddress);
                    break;
                case eErrMsg.eErrUnknownDeviceorNotSupported :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_DeviceNotSupported", "Get Syscon Debug Log failed from {0}, because analyzer is not supported !", _ipaddress);
                    break;
                case eErrMsg.eErrReadSystemInfoXmlCorrupted:
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_HardwareInfoCorrupt", "Hardware information cannot be retrieved from this analyzer. This is an indication of a hardware reporting issue. Please contact Siemens for additional support.");
                    break;
                // Any code without its own case, including eErrNoError, produces the generic
                // unknown-error text.
                default :
                    MessageText = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_Error_UnknownErrorMessage", "Unknown error !");
                    break;
            }

            // The final text is logged and cached before the optional box, so _errorMessage is set
            // even with bHideMsgBox true or no dispatcher.
            UpgradeLog.Log($"Util.ReportErrorMessage: {MessageText}");
            //Cache last errormessage
            _errorMessage = MessageText;

            if (!bHideMsgBox)
            {
                if (_dispatcher != null)
                {
                    // Invoke blocks the calling thread until the user closes the OK box on the UI
                    // thread.
                    _dispatcher.Invoke(new Action(() => { MessageDialog.Show(MessageDialog.MessageDialogType.OK, MessageText, ""); }));
                }
            }
        }

        //Prepare filesteps for HMI upgrade
        public bool PrepareFileSteps (eDeviceType eDevType, ref fFileSelection fFileSel, ref fFileSelection fNextFileSel, bool bSetFileSteps = true)
        {
            // Splits the selection into ordered transfer steps for each device type. With
            // bSetFileSteps true it sets fNextFileSel to fFileSel with the bits of every later
            // group cleared, which is the subset for the current step. With false it clears the
            // handled group and its file bits from fFileSel and resets fNextFileSel to no
            // selection. A group counts as present only when all of its bits are set, tested as
            // group == (group & selection). Always returns true.
            CS3Trace m_oTrace = OBJECT.CS3Trace(this);
            bool retval = true;

            if (bSetFileSteps)
            {
                switch (eDevType)
                {
                    case eDeviceType.eMaxumCACSIB :
                    case eDeviceType.eSam :
                    case eDeviceType.eSam3 :
                    case eDeviceType.eMaxumSIB3 :
                        // Order is database, then OS, then SNE, and the first present group
                        // decides. Example: with database and SNE selected, the database branch
                        // matches and the step keeps the database bits with SNE and OS cleared.
                        // After the clearing call removes the database bits, the next call lands
                        // on the SNE branch and passes fFileSel through unchanged.
                        if ((int)fFileSelection.fDbComponents == ((int)fFileSelection.fDbComponents & (int)fFileSel))
                        {
                            //Database first, DmText after
                            fNextFileSel = fFileSel & ~fFileSelection.fSNEComponents & ~fFileSelection.fOSComponents;
                        }
                        else if ((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                        {
                            //OS and BTLD together, then SNE
                            fNextFileSel = fFileSel & ~fFileSelection.fSNEComponents;
                        }
                        else if ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel))
                        {
                            //Set next filestep to nothing
                            fNextFileSel = fFileSel;
                        }
                        // If no group is present, fNextFileSel keeps whatever value the caller
                        // passed in.
                        break;
                    // CIMFull does the CIM OS group first, with the CIM database group cleared,
                    // and then the CIM database group.
                    case eDeviceType.eMaxumCIMFull :
                        if ((int)fFileSelection.fCIMOSComponents == ((int)fFileSelection.fCIMOSComponents & (int)fFileSel))
                        {
                            //CIM first, Database and Polycfg after
                            fNextFileSel = fFileSel & ~fFileSelection.fCIMDbComponents;
                        }
                        else if ((int)fFileSelection.fCIMDbComponents == ((int)fFileSelection.fCIMDbComponents & (int)fFileSel))
                        {
                            //Set next filestep to nothing
                            fNextFileSel = fFileSel;
                        }
                        break;
                    // OS first with SNE cleared, then SNE.
                    case eDeviceType.eMaxumEmSNESIB3 :
                        if ((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                        {
                            //OS and BTLD together, then SNE
                            fNextFileSel = fFileSel & ~fFileSelection.fSNEComponents;
                        }
                        else if ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel))
                        {
                            //Set next filestep to nothing
                            fNextFileSel = fFileSel;
                        }
                        break;
                    // In the order the code tests them: OS with SNE and CIM OS cleared, then SNE
                    // with CIM OS cleared, then CIM OS alone.
                    case eDeviceType.eMaxumEmSNECIM:
                    case eDeviceType.eMaxumEmSNESIB3CIM:
                        if ((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                        {
                            //OS and BTLD together, then CIM, after that SNE
                            fNextFileSel = fFileSel & ~fFileSelection.fSNEComponents & ~fFileSelection.fCIMOSComponents;
                        }
                        else if ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel))
                        {
                            //OS and BTLD together, then CIM
                            fNextFileSel = fFileSel & ~fFileSelection.fCIMOSComponents;
                        }
                        else if ((int)fFileSelection.fCIMOSComponents == ((int)fFileSelection.fCIMOSComponents & (int)fFileSel))
                        {
                            //Set next filestep to nothing
                            fNextFileSel = fFileSel;
                        }
                        break;
                    // Four steps: database, OS, SNE and CIM OS, each step clearing the groups that
                    // follow it.
                    case eDeviceType.eMaxumCACSIBCIM :
                    case eDeviceType.eMaxumSIB3CIM :
                        if ((int)fFileSelection.fDbComponents == ((int)fFileSelection.fDbComponents & (int)fFileSel))
                        {
                            //Database first, DmText after, after that CIM and at the end SNE
                            fNextFileSel = fFileSel & ~fFileSelection.fOSComponents & ~fFileSelection.fSNEComponents & ~fFileSelection.fCIMOSComponents;
                        }
                        else if ((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                        {
                            //OS and BTLD together, then CIM and at the end SNE
                            fNextFileSel = fFileSel & ~fFileSelection.fSNEComponents & ~fFileSelection.fCIMOSComponents;
                        }
                        else if ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel))
                        {
                            //CIM and after that SNE
                            fNextFileSel = fFileSel & ~fFileSelection.fCIMOSComponents;
                        }
                        else if ((int)fFileSelection.fCIMOSComponents == ((int)fFileSelection.fCIMOSComponents & (int)fFileSel))
                        {
                            //Set next filestep to nothing
                            fNextFileSel = fFileSel;
                        }
                        break;
                    // Two steps: database with OS and SNE cleared, then OS and SNE together in one
                    // step.
                    case eDeviceType.eMaxumCompact :
                    case eDeviceType.eMaxumSRAM :
                        if ((int)fFileSelection.fDbComponents == ((int)fFileSelection.fDbComponents & (int)fFileSel))
                        {
                            //Database first, DmText after
                            fNextFileSel = fFileSel & ~fFileSelection.fOSComponents & ~fFileSelection.fSNEComponents;
                        }
                        else if (((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                                || ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel)))
                        {
                            //Set next filestep to nothing
                            fNextFileSel = fFileSel;
                        }
                        break;
                    // Three steps: database, then OS and SNE together with CIM OS cleared, then
                    // CIM OS.
                    case eDeviceType.eMaxumCompactCIM :
                    case eDeviceType.eMaxumSRAMCIM :
                        if ((int)fFileSelection.fDbComponents == ((int)fFileSelection.fDbComponents & (int)fFileSel))
                        {
                            //Database first, DmText after, after that CIM
                            fNextFileSel = fFileSel & ~fFileSelection.fOSComponents & ~fFileSelection.fSNEComponents & ~fFileSelection.fCIMOSComponents;
                        }
                        else if (((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                                || ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel)))
                        {
                          //Set next filestep to CIM
                            fNextFileSel = fFileSel & ~fFileSelection.fCIMOSComponents;
                        }
                        else if ((int)fFileSelection.fCIMOSComponents == ((int)fFileSelection.fCIMOSComponents & (int)fFileSel))
                        {
                            //Set next filestep to nothing
                            fNextFileSel = fFileSel;
                        }
                        break;
                    // Other device types leave fNextFileSel as passed in.
                    default:
                        break;
                }
            }
            else
            {
                // Clearing mode strikes the group that the matching set-mode branch selected, so
                // the next set-mode call moves on to the following group. Besides the group bits
                // it clears the member file bits, so no file bits remain once their group is gone.
                switch (eDevType)
                {
                    case eDeviceType.eMaxumCACSIB :
                    case eDeviceType.eSam :
                    case eDeviceType.eSam3 :
                    case eDeviceType.eMaxumSIB3 :
                        // Same branch order as in set mode, and only the first present group is
                        // removed. The SNE step here also strikes the PolyCfg and Sam application
                        // bits.
                        if ((int)fFileSelection.fDbComponents == ((int)fFileSelection.fDbComponents & (int)fFileSel))
                        {
                            //Database first, DmText after
                            fFileSel &= ~fFileSelection.fDbComponents & ~fFileSelection.fDbBcl & ~fFileSelection.fDbDat;
                        }
                        else if ((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                        {
                           //OS and BTLD together, then SNE
                            fFileSel &= ~fFileSelection.fOSComponents & ~fFileSelection.fSysBtld & ~fFileSelection.fSysOS;
                        }
                        else if ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel))
                        {
                            //Set next filestep to nothing
                            fFileSel &= ~fFileSelection.fSNEComponents & ~fFileSelection.fSNEOS & ~fFileSelection.fSNEApp & ~fFileSelection.fPolyCfg & ~fFileSelection.fSamApp;
                        }
                        // Reset even when no group matched and fFileSel is left as it was; the
                        // same holds for every case below except default.
                        fNextFileSel = fFileSelection.fNoFileSelection;
                        break;
                    // CIM OS group first, then the CIM database group together with PolyCfg.
                    case eDeviceType.eMaxumCIMFull :
                        if ((int)fFileSelection.fCIMOSComponents == ((int)fFileSelection.fCIMOSComponents & (int)fFileSel))
                        {
                            //CIM first, Database and Polycfg after
                            fFileSel &= ~fFileSelection.fCIMOSComponents & ~fFileSelection.fCIMSysBtld & ~fFileSelection.fCIMSysOS;
                        }
                           else if ((int)fFileSelection.fCIMDbComponents == ((int)fFileSelection.fCIMDbComponents & (int)fFileSel))
                        {
                            //Set next filestep to nothing
                            fFileSel &= ~fFileSelection.fCIMDbComponents & ~fFileSelection.fCIMDbBcl & ~fFileSelection.fCIMDbDat & ~fFileSelection.fPolyCfg;
                        }
                        fNextFileSel = fFileSelection.fNoFileSelection;
                        break;
                    // The SNE step also clears PolyCfg here.
                    case eDeviceType.eMaxumEmSNESIB3 :
                        if ((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                        {
                            //OS and BTLD together, then SNE
                            fFileSel &= ~fFileSelection.fOSComponents & ~fFileSelection.fSysBtld & ~fFileSelection.fSysOS;
                        }
                        else if ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel))
                        {
                            //Set next filestep to nothing
                            fFileSel &= ~fFileSelection.fSNEComponents & ~fFileSelection.fSNEOS & ~fFileSelection.fSNEApp & ~fFileSelection.fPolyCfg;
                        }
                        fNextFileSel = fFileSelection.fNoFileSelection;
                        break;
                    case eDeviceType.eMaxumEmSNECIM:
                    case eDeviceType.eMaxumEmSNESIB3CIM:
                        if ((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                        {
                            //OS and BTLD together, then CIM, after that SNE
                            fFileSel &= ~fFileSelection.fOSComponents & ~fFileSelection.fSysBtld & ~fFileSelection.fSysOS;
                        }
                        else if ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel))
                        {
                            //OS and BTLD together, then CIM
                            fFileSel &= ~fFileSelection.fSNEComponents & ~fFileSelection.fSNEOS & ~fFileSelection.fSNEApp & ~fFileSelection.fPolyCfg;
                        }
                        else if ((int)fFileSelection.fCIMOSComponents == ((int)fFileSelection.fCIMOSComponents & (int)fFileSel))
                        {
                            //Set next filestep to nothing
                            fFileSel &= ~fFileSelection.fCIMOSComponents & ~fFileSelection.fCIMSysBtld & ~fFileSelection.fCIMSysOS;
                        }
                        fNextFileSel = fFileSelection.fNoFileSelection;
                        break;
                    case eDeviceType.eMaxumCACSIBCIM :
                    case eDeviceType.eMaxumSIB3CIM :
                        if ((int)fFileSelection.fDbComponents == ((int)fFileSelection.fDbComponents & (int)fFileSel))
                        {
                             //Database first, DmText after, after that CIM and at the end SNE
                            fFileSel &= ~fFileSelection.fDbComponents & ~fFileSelection.fDbBcl & ~fFileSelection.fDbDat;
                        }
                        else if ((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                        {
                            //OS and BTLD together, then CIM and at the end SNE
                            fFileSel &= ~fFileSelection.fOSComponents & ~fFileSelection.fSysBtld & ~fFileSelection.fSysOS;
                        }
                        else if ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel))
                        {
                            //CIM and after that SNE
                            fFileSel &= ~fFileSelection.fSNEComponents & ~fFileSelection.fSNEOS & ~fFileSelection.fSNEApp & ~fFileSelection.fPolyCfg;
                        }
                        else if ((int)fFileSelection.fCIMOSComponents == ((int)fFileSelection.fCIMOSComponents & (int)fFileSel))
                        {
                            //Set next filestep to nothing
                            fFileSel &= ~fFileSelection.fCIMOSComponents & ~fFileSelection.fCIMSysBtld & ~fFileSelection.fCIMSysOS;
                        }
                        fNextFileSel = fFileSelection.fNoFileSelection;
                        break;
                    // The combined OS/SNE step clears the OS and SNE groups, the bootloader and OS
                    // files, the SNE files, BmpPbm, PolyCfg and DmDat together, because set mode
                    // carried them in one step.
                    case eDeviceType.eMaxumCompact :
                    case eDeviceType.eMaxumSRAM :
                        if ((int)fFileSelection.fDbComponents == ((int)fFileSelection.fDbComponents & (int)fFileSel))
                        {
                             //Database first, DmText after
                            fFileSel &= ~fFileSelection.fDbComponents & ~fFileSelection.fDbBcl & ~fFileSelection.fDbDat;
                        }
                        else if (((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                                || ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel)))
                        {
                            //Set next filestep to nothing
                            fFileSel &= ~fFileSelection.fOSComponents & ~fFileSelection.fSysBtld & ~fFileSelection.fSysOS & ~fFileSelection.fSNEComponents & ~fFileSelection.fSNEOS & ~fFileSelection.fSNEApp & ~fFileSelection.fBmpPbm & ~fFileSelection.fPolyCfg & ~fFileSelection.fDmDat;
                        }
                        fNextFileSel = fFileSelection.fNoFileSelection;
                        break;
                    // Same as Compact and SRAM, plus a final step that clears the CIM OS group and
                    // its files.
                    case eDeviceType.eMaxumCompactCIM :
                    case eDeviceType.eMaxumSRAMCIM :
                        if ((int)fFileSelection.fDbComponents == ((int)fFileSelection.fDbComponents & (int)fFileSel))
                        {
                            //Database first, DmText after, after that CIM
                            fFileSel &= ~fFileSelection.fDbComponents & ~fFileSelection.fDbBcl & ~fFileSelection.fDbDat;
                        }
                        else if (((int)fFileSelection.fOSComponents == ((int)fFileSelection.fOSComponents & (int)fFileSel))
                                || ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel)))
                        {
                            //Set next filestep to CIM
                            fFileSel &= ~fFileSelection.fOSComponents & ~fFileSelection.fSysBtld & ~fFileSelection.fSysOS & ~fFileSelection.fSNEComponents & ~fFileSelection.fSNEOS & ~fFileSelection.fSNEApp & ~fFileSelection.fBmpPbm & ~fFileSelection.fPolyCfg & ~fFileSelection.fDmDat;
                        }
                        else if ((int)fFileSelection.fCIMOSComponents == ((int)fFileSelection.fCIMOSComponents & (int)fFileSel))
                         {
                             //Set next filestep to nothing
                            fFileSel &= ~fFileSelection.fCIMOSComponents & ~fFileSelection.fCIMSysBtld & ~fFileSelection.fCIMSysOS;
                        }
                        fNextFileSel = fFileSelection.fNoFileSelection;
                        break;
                    // Unlisted types change neither selection.
                    default:
                        break;
                }
            }
            // Ref parameters cannot be captured by the trace lambdas, so their current values are
            // copied into locals first.
            fFileSelection fTracefFileSel = fFileSel;
            fFileSelection fTracefNextFileSel = fNextFileSel;

            // Only set mode is traced.
            if (bSetFileSteps)
            {
                m_oTrace.Info(new Func<object, object>[] { msg => "PrepareFileSteps : bSet: " + bSetFileSteps, 
                                                           msg => " fNextFileSel : " + fTracefNextFileSel, 
                                                           msg => " fFileSel : " + fTracefFileSel });
            }
            return retval;
        }

        /// <summary>
        /// Returns true when the next step holds one of the database, OS, SNE or CIM OS groups and
        /// the whole selection fFileSel holds none of the other three, so that group is the only
        /// one selected. &amp;&amp; binds tighter than ||, so the condition is four ORed terms
        /// despite its parentheses layout. Example: fFileSel with only the database group and
        /// fNextFileSel holding it gives true; adding the OS group to fFileSel makes it false.
        /// </summary>
        public bool WaitForDatabaseandSNE(fFileSelection fNextFileSel, fFileSelection fFileSel)
        {
            bool retval = false;
            if ((((int)fFileSelection.fDbComponents & (int)fNextFileSel) == (int)fFileSelection.fDbComponents) && 
                (((int)fFileSelection.fOSComponents & (int)fFileSel) != (int)fFileSelection.fOSComponents) && 
                (((int)fFileSelection.fSNEComponents & (int)fFileSel) != (int)fFileSelection.fSNEComponents) && 
                 ((int)fFileSelection.fCIMOSComponents & (int)fFileSel) != (int)fFileSelection.fCIMOSComponents || ((int)fFileSelection.fOSComponents & (int)fNextFileSel) == (int)fFileSelection.fOSComponents && 
                  ((int)fFileSelection.fDbComponents & (int)fFileSel) != (int)fFileSelection.fDbComponents && 
                  ((int)fFileSelection.fSNEComponents & (int)fFileSel) != (int)fFileSelection.fSNEComponents && 
                  ((int)fFileSelection.fCIMOSComponents & (int)fFileSel) != (int)fFileSelection.fCIMOSComponents || ((int)fFileSelection.fSNEComponents & (int)fNextFileSel) == (int)fFileSelection.fSNEComponents && 
                ((int)fFileSelection.fDbComponents & (int)fFileSel) != (int)fFileSelection.fDbComponents && 
                ((int)fFileSelection.fOSComponents & (int)fFileSel) != (int)fFileSelection.fOSComponents && 
                ((int)fFileSelection.fCIMOSComponents & (int)fFileSel) != (int)fFileSelection.fCIMOSComponents || ((int)fFileSelection.fCIMOSComponents & (int)fNextFileSel) == (int)fFileSelection.fCIMOSComponents && 
            ((int)fFileSelection.fDbComponents & (int)fFileSel) != (int)fFileSelection.fDbComponents && 
            ((int)fFileSelection.fSNEComponents & (int)fFileSel) != (int)fFileSelection.fSNEComponents && 
            ((int)fFileSelection.fOSComponents & (int)fFileSel) != (int)fFileSelection.fOSComponents)
            {
                retval = true;
            }

            return retval;
        }

        /// <summary>
        /// Two-group version for the CIM groups. It returns true when the next step holds the CIM
        /// database group and the selection lacks the CIM OS group, or when the next step holds the
        /// CIM OS group and the selection lacks the CIM database group. Here too &amp;&amp; binds
        /// before ||.
        /// </summary>
        public bool WaitForDatabaseandSNEMMO(fFileSelection fNextFileSel, fFileSelection fFileSel)
        {
            bool retval = false;
            if ((((int)fFileSelection.fCIMDbComponents & (int)fNextFileSel) == (int)fFileSelection.fCIMDbComponents) && 
                 ((int)fFileSelection.fCIMOSComponents & (int)fFileSel) != (int)fFileSelection.fCIMOSComponents || ((int)fFileSelection.fCIMOSComponents & (int)fNextFileSel) ==
                 (int)fFileSelection.fCIMOSComponents && ((int)fFileSelection.fCIMDbComponents & (int)fFileSel) != (int)fFileSelection.fCIMDbComponents)
            {
                retval = true;
            }
            return retval;
        }

        //Start timer for timeout
        public void StartTimer(int timeoutminutes, int timeoutseconds)
        {
            // Starts a one-second tick that counts down from the given minutes and seconds. The
            // static timer is reused if it still exists, and each call subscribes OnTimedEvent to
            // its Elapsed event.
            UpgradeLog.Log("Util.StartTimer invoked.");
            if (aTimer == null)
            {
                aTimer = new System.Timers.Timer();
            }
            // For example, StartTimer(5, 30) allows five and a half minutes.
            timeout = new TimeSpan(0, timeoutminutes, timeoutseconds);
            starttime = System.DateTime.Now;
            aTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            aTimer.Interval = 1000;
            aTimer.Start();
            // Reset here so that a timeout from an earlier run does not override the next error
            // report.
            Timeout = false;
        }

        //Stop timer
        public void StopTimer ()
        {
            // Stops, closes and nulls the shared timer, so the next StartTimer builds a fresh one,
            // then shows zero remaining time. With no timer running, only the countdown and the
            // text are reset.
            UpgradeLog.Log("Util.StopTimer invoked.");
            if (aTimer != null)
            {
                aTimer.Stop();
                aTimer.Close();
                aTimer = null;
            }
            countdown = new TimeSpan(0);
            MainProc.Vm.Timetext = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_TimerText_Over", "(Remaining time: 0 min 0 sec)");
        }

        //Event invoked, if time elapsed
        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed is raised on a thread-pool thread, so this handler writes the shared
            // Timetext and the static fields from outside the UI thread.
            elapsedtime = System.DateTime.Now - starttime;
            // Example: with a 5 min 0 s timeout and 2 min 30.4 s elapsed, countdown is 2 min 29.6
            // s and the text shows 2 min 29 sec, because Minutes and Seconds are whole components.
            countdown = timeout - elapsedtime;
            String minutes, seconds;
            minutes = countdown.Minutes.ToString();
            seconds = countdown.Seconds.ToString();
            // Once the elapsed time reaches the timeout, both components are zero or negative, so
            // the timeout text is shown, the flag is raised and the timer is stopped.
            if (((countdown.Minutes <= 0)) && ((countdown.Seconds <= 0)))
            {
                MainProc.Vm.Timetext = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_TimeoutText", "(Timeout reached: 0 min 0 sec)");
                UpgradeLog.Log("Util.Timeout: Upgrade timed out.");
                Timeout = true;
                StopTimer();
            }
            else
            {
                MainProc.Vm.Timetext = CommonUtilities.MessageBuilder.BuildMessage("steMessage_Upgrade_TimerText", "(Remaining time: {0} min {1} sec)", minutes, seconds);
            }
        }

        // Convert string to decimal
        internal static decimal ConvertToDecimal(string input)
        {
            // Parses with the invariant culture, so a dot is the decimal separator whatever the
            // machine's regional settings; "2.5" gives 2.5 everywhere. On failure the input and
            // the exception are traced, and the original exception is rethrown with its stack
            // intact.
            CS3Trace trace = new CS3Trace(null);
            try
            {
                return Convert.ToDecimal(input, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                trace.Error(new Func<object, object>[] { msg => input });
                trace.LogException(ex);
                throw;
            }
        }

        //Set flag for reset
        public bool SetReset(eDeviceType eDevType, fFileSelection fFileSel, ref bool bDoReset)
        {
            // Decides whether the device should be reset after the transfer. It returns true in
            // every case and puts the decision in bDoReset, which starts as false.
            UpgradeLog.Log("Util.SetReset invoked.");
            bool retval = true;
            bDoReset = false;

            switch (eDevType)
            {
                // For the Compact, SRAM and Sam families, the reset is skipped only when the
                // database group is selected without the OS or SNE groups; any other mix,
                // including an empty selection, sets it.
                case eDeviceType.eMaxumCompact :
                case eDeviceType.eMaxumCompactCIM :
                case eDeviceType.eMaxumSRAM :
                case eDeviceType.eMaxumSRAMCIM : 
                case eDeviceType.eSam :
                case eDeviceType.eSam3 :
                    //Set autoreset, if database is the only file that gets transferred
                    if (((int)fFileSelection.fDbComponents == ((int)fFileSelection.fDbComponents & (int)fFileSel)) &&
                        ((int)fFileSelection.fOSComponents != ((int)fFileSelection.fOSComponents & (int)fFileSel)) && 
                        ((int)fFileSelection.fSNEComponents != ((int)fFileSelection.fSNEComponents & (int)fFileSel)))
                    {
                        bDoReset = false;
                    }
                    else
                    {
                        bDoReset = true;
                    }
                    break;
                // CIMFull resets whenever the CIM database group is present and otherwise keeps
                // false.
                case eDeviceType.eMaxumCIMFull :
                    if  ((int)fFileSelection.fCIMDbComponents == ((int)fFileSelection.fCIMDbComponents & (int)fFileSel))
                    {
                        bDoReset = true;
                    }
                    break;
                // All other types reset only when the whole SNE group is selected.
                default :
                    //Restart, after OS, BTLD or SNE have been updated
                    if ((int)fFileSelection.fSNEComponents == ((int)fFileSelection.fSNEComponents & (int)fFileSel))
                    {
                        bDoReset = true;
                    }
                    break;
            }
            return retval;
        }

        internal static void ThreadSleep(int defaultTime, String id)
        {
            // Logs the caller's id and then blocks the calling thread for defaultTime
            // milliseconds, so a call on the UI thread freezes the window for that time.
            int time = defaultTime;
            UpgradeLog.Log($"** Util.ThreadSleep - ID: {id} - {time})");
            System.Threading.Thread.Sleep(time);
        }

        public bool CreateBackupName( ref string amdfile, string backupfolder, string analyzername, string ipaddress)
        {
            // Builds the backup path from the folder, a backslash, a yyyy_MM_dd_HH_mm_ time prefix
            // and the analyzer name, plus ".amd". When the name is empty, the address with its
            // dots replaced by underscores is used instead. Always returns true.
            UpgradeLog.Log("Util.CreateBackupName.");
            bool retval = true;
            // The prefix has minute resolution, so two backups of the same analyzer within one
            // minute get the same path.
            String datetime = String.Format("{0:yyyy_MM_dd_HH_mm_}", DateTime.Now);
            if (analyzername != "")
            {
                // Create filename with analyzer name and creation date
                 CheckForValidFilenames(ref analyzername);
                // Invalid file name characters in the analyzer name become underscores first, so
                // "A/B" yields a file named with "A_B".
                amdfile = backupfolder + @"\" + datetime + analyzername + ".amd";
            }
            else 
            {
                // Create filename with IP address and creation date
                ipaddress = ipaddress.Replace(".", "_");
                // The address variant is not passed through CheckForValidFilenames; only its dots
                // are replaced.
                amdfile = backupfolder + @"\" +  datetime + ipaddress + ".amd";
            }
            return retval;
        }

        public void CheckForValidFilenames(ref string filename)
        {
            // Replaces each character that Path.GetInvalidFileNameChars reports with '_', one at a
            // time, so the length is unchanged and no path separator survives in the result.
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                filename = filename.Replace(c, '_');
            }
        }
    }
}
