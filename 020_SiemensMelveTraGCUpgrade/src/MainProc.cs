/*
 * Runs the analyzer maintenance operations against one IP address at a time: software upgrade,
 * bootloader recovery, single and multiple database backup, restore, save to flash, debug log
 * retrieval and reset. Most procedures follow one pattern: check the local folders, create
 * ConnectionManager, DatabaseManager, FolderManager or Util instances for the address, then run a
 * ProgressDialog.BackgroundTask lambda inside a modal ProgressDialog. The lambdas write their
 * outcome into captured locals such as bSuccess, eDevType and version strings, which the outer
 * method reads after ShowDialog returns. They also show message dialogs through a Dispatcher
 * captured on the calling thread. Upgrade and bootloader runs use two dialogs with a version and
 * file-selection dialog between them; the other procedures use one.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Windows;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// Has no instance fields, so calls on one instance share state only through the static Vm
    /// field and the static members of Util such as Timeout and _errorMessage. Several procedures
    /// return true when the user declines a step (a file or folder prompt, or a No answer) and
    /// false on failure, so a true result does not always mean that work was done.
    /// </summary>
    public class MainProc
    {
        /// <summary>
        /// Every first-phase task lambda in this class assigns its view model here as its first
        /// step; the second-phase upgrade and bootloader tasks do not. Because the field is static,
        /// it holds whichever view model was assigned last, across all MainProc instances.
        /// </summary>
        internal static ProgressDialogViewModel Vm;

        /// <summary>
        /// Runs three local checks in order and stops at the first failure: an install path is
        /// known, that folder exists, and the TempUpgrade folder exists. On success message stays
        /// empty and true is returned; on failure message holds the text that callers trace and
        /// show in an OK dialog. The folders are only probed through DirectoryInfo.Exists and are
        /// not created here.
        /// </summary>
        private bool CheckPreconditions(out string message)
        {
            message = string.Empty;

            string installPath = FolderManager.InstallPath;

            // Null and empty both count as not found, so the DirectoryInfo constructor below never
            // receives an empty string, which it would reject with an ArgumentException.
            if (string.IsNullOrEmpty(installPath))
            {
                message = @"Couldn't find Maxum System Manager.";
                return false;
            }

            DirectoryInfo directoryInfo = new DirectoryInfo(installPath);

            if (!directoryInfo.Exists)
            {
                // FullName puts the resolved absolute path into the message, so the user sees the
                // actual folder even if InstallPath was relative.
                message = string.Format(@"Couldn't find System Manager folder. ({0})", directoryInfo.FullName);
                return false;
            }

            // The temp folder is checked only after the install folder passed, so when both are
            // missing only the install folder problem is reported.
            DirectoryInfo tempUpgradeInfo = new DirectoryInfo(FolderManager.TempUpgradePath);

            if (!tempUpgradeInfo.Exists)
            {
                message = string.Format(@"Couldn't create TempUpgrade folder. ({0})", tempUpgradeInfo.FullName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs a software upgrade in two modal progress dialogs. The first logs on, classifies
        /// the device, detects bootloader mode and reads the database version.
        /// Util.ShowUpgradeDialog then lets the user choose the target version and file selection.
        /// The second dialog transfers each selected file step and waits for the device to come
        /// back. Returns false on any reported failure, on a false first-dialog result or when the
        /// upgrade dialog is declined; otherwise it returns the second dialog's result, or the
        /// task's bSuccess if that result is null.
        /// </summary>
        public bool UpgradeProcedure(IPAddress ipAddress)
        {
            // The finally block calls UpgradeLog.StopLog on every exit from this try, including
            // the precondition return that happens before StartLog is called.
            try
            {
                var preconditionMsg = string.Empty;

                var trace = this.CS3Trace();
                trace.Info(msg => @"Start UpgradeProcedure");
                // Preconditions are checked before any network work; the message is shown directly
                // on the calling thread because no progress dialog is open yet.
                if (!this.CheckPreconditions(out preconditionMsg))
                {
                    trace.Error(msg => preconditionMsg);
                    MessageDialog.Show(MessageDialog.MessageDialogType.OK, preconditionMsg, String.Empty);
                    return (false);
                }
                // The upgrade log is named after the address text and stays open until the finally
                // block, across both dialogs.
                UpgradeLog.StartLog(ipAddress.ToString());
                UpgradeLog.Log("Start UpgradeProcedure");
                // Captured on the calling thread before any task runs, so the task bodies can show
                // the success dialog on it through Invoke.
                Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

                // These locals are shared by closure with both task lambdas: the first task writes
                // eDevType, DbVersion, analyzername, NoAppFilesOnSam and IsBootloaderMode, the
                // code between the dialogs reads them, and bSuccess carries each task's outcome
                // out.
                bool bSuccess = false;
                ConnectionManager connectionmanager = new ConnectionManager(ipAddress.ToString());
                DatabaseManager databasemanager = new DatabaseManager(ipAddress.ToString());
                FolderManager foldermanager = new FolderManager();
                Util util = new Util(ipAddress.ToString(), dispatcher);

                eDeviceType eDevType = eDeviceType.eNoDevice;
                eConnectionType eConnType = eConnectionType.eNoConnectionType;
                // "0.000" marks a version that was never read; the check after the first dialog
                // treats it as a logon failure unless the device is in bootloader mode.
                string DbVersion = "0.000";
                string analyzername = "";
                bool NoAppFilesOnSam = false;
                bool IsBootloaderMode = false;

                ProgressDialog dialog1 = null;
                ProgressDialogViewModel progressViewModel1 = new ProgressDialogViewModel();
                // First phase: reachability, FTP transfer mode setup, logon, device classification
                // and version read. Each failure reports its own error code through
                // Util.ReportErrorMessage and returns false, leaving bSuccess false for the check
                // after ShowDialog.
                ProgressDialog.BackgroundTask task1 = (worker, vm) =>
                {
                    Vm = vm;
                    vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_ConnectTo", "Connect to") + @" " + ipAddress.ToString();
                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_LogonMessage", "Logon to analyzer ...");
                    vm.IndeterminedProgress = true;
                    worker.ReportProgress(10);

                    // Reachability is tested once here; BtlProcedure retries it up to 20 times.
                    bSuccess = connectionmanager.IsReachable(ipAddress.ToString());
                    if (!bSuccess)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrConnectFailed, eErrMsg.eErrNoError, "");
                        return (false);
                    }

                    // Logon is attempted only when FTP mode setup succeeded; if setup fails,
                    // bSuccess stays false and the check below reports eErrLogonFailed.
                    bSuccess = connectionmanager.SetupFtpTransferMode();

                    try
                    {
                        // IsBootloaderMode is still false when it is passed to LogonAnalyzer; it
                        // is first set by the database check further down, after logon has filled
                        // eDevType by ref.
                        if (bSuccess)
                        {
                            // Login to analyzer
                            bSuccess = connectionmanager.LogonAnalyzer(ref eDevType, IsBootloaderMode);
                        }
                    }
                    catch (System.Xml.XmlException e)
                    {
                        // An XmlException is reported as a corrupt system info file; any other
                        // exception from setup or logon maps to eErrLogonFailed, the same code a
                        // plain false result gets below.
                        trace.LogException(e);
                        util.ReportErrorMessage(eErrMsg.eErrReadSystemInfoXmlCorrupted, eErrMsg.eErrNoError, "");
                        return (false);
                    }
                    catch (Exception e)
                    {
                        trace.LogException(e);
                        util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                        return (false);
                    }
                    if (!bSuccess)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                        return (false);
                    }

                    // A database connection that fails after a successful logon is taken as
                    // bootloader mode. The flag then skips the version read and is passed on to
                    // the upgrade dialog, PrepareTransfer-side checks and HandleUpgrades.
                    if (databasemanager.CheckDbConnection() == false)
                    { // No database connection: device in bootloader mode
                        IsBootloaderMode = true;
                    }
                    
                    // Chooses how the connection is closed after a reset later on: FTP for the
                    // listed CACSIB, SAM, CIM and SIB3 types, Maxup for the Compact and SRAM
                    // types. An unknown type only logs a warning and keeps eNoConnectionType; the
                    // task does not stop here.
                    switch (eDevType)
                    {
                        case eDeviceType.eMaxumCACSIB:
                        case eDeviceType.eSam:
                        case eDeviceType.eSam3:
                        case eDeviceType.eMaxumCIMFull:
                        case eDeviceType.eMaxumEmSNECIM:
                        case eDeviceType.eMaxumCACSIBCIM:
                        case eDeviceType.eMaxumSIB3:
                        case eDeviceType.eMaxumEmSNESIB3:
                        case eDeviceType.eMaxumSIB3CIM:
                        case eDeviceType.eMaxumEmSNESIB3CIM:
                            eConnType = eConnectionType.eFtp;
                            break;
                        case eDeviceType.eMaxumCompact:
                        case eDeviceType.eMaxumSRAM:
                        case eDeviceType.eMaxumCompactCIM:
                        case eDeviceType.eMaxumSRAMCIM:
                            eConnType = eConnectionType.eMaxup;
                            break;
                        default:
                            trace.Warn(msg => @"Unknown device or device not supported. Abort Upgrade Procedure !");
                            UpgradeLog.Log("MainProc::UpgradeProcedure", "Unknown device or device not supported. Abort Upgrade Procedure !");
                            break;
                    }
                    // In bootloader mode no version is read, so DbVersion stays "0.000" and
                    // analyzername stays empty; the post-dialog check accepts that only because
                    // IsBootloaderMode is true.
                    if (IsBootloaderMode == false)
                    {
                        //  Read Versions
                        vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ReadDbVersionMessage", "Read version of database ...");
                        worker.ReportProgress(20);
                        bSuccess = databasemanager.ReadVersionsFromDb(eDevType, ref DbVersion, ref analyzername);
                    }
                    // Only the two SAM types check for application files, and NoAppFilesOnSam
                    // later goes to PrepareTransfer. For these types this result replaces the
                    // version-read result in bSuccess, so an unread version is caught by the
                    // "0.000" check after the dialog instead.
                    if (eDevType == eDeviceType.eSam || eDevType == eDeviceType.eSam3)
                    {
                        bSuccess = connectionmanager.CheckAppFilesOnSam(foldermanager, eDevType, ref NoAppFilesOnSam);
                    }
                    return (bSuccess);
                };
                // progressViewModel1 is used for this dialog and passed again to the second dialog
                // below.
                dialog1 = new ProgressDialog(task1, progressViewModel1);
                dialog1.Title = MessageBuilder.BuildMessage("steCaption_MainWindow");
                bool? result = dialog1.ShowDialog();

                // Stops when the task left bSuccess false or the dialog returned false; a null
                // dialog result on its own does not stop the run. No message is shown here because
                // the task already reported its own failure.
                if (!bSuccess || (result.HasValue && !result.Value))
                {
                    return (false);
                }
                // Catches a first phase that ended true without a usable result. Example: eDevType
                // is eSam3, IsBootloaderMode is false and DbVersion is still "0.000" because only
                // CheckAppFilesOnSam set bSuccess; this reports eErrLogonFailed and returns false.
                if (eDevType == eDeviceType.eNoDevice || (!IsBootloaderMode && DbVersion == "0.000"))
                {
                    util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                    return (false);
                }

                // Defaults that ShowUpgradeDialog overwrites by ref; if the dialog returns false
                // they are never used.
                fFileSelection fFileSel = fFileSelection.fNoFileSelection;
                string ToDbVersion = "0.000";
                bool bLogonGC = false;
                bool bIsBackup = false;
                bool bDoConversion = false;
                string amdfile = "";

                // Show Version Dialog and do File Selection
                Window owner = Application.Current.MainWindow;
                // Receives the three managers, the device type, the current version and the
                // bootloader flag, and hands back by ref the target version, the file selection,
                // the backup and conversion flags and possibly a changed analyzername. A false
                // return ends the procedure with false before any transfer starts.
                bLogonGC = util.ShowUpgradeDialog(owner, foldermanager, databasemanager, connectionmanager, eDevType, DbVersion, ref ToDbVersion,
                                                    ref fFileSel, ref bIsBackup, ref analyzername, ref bDoConversion, IsBootloaderMode);
                if (!bLogonGC)
                {
                    return (false);
                }

                // Do Reset ?
                bool bDoReset = false;
                // SetReset fills bDoReset from the device type and the file selection. Its return
                // value goes into bSuccess; when fFileSel is fNoFileSelection the loop in the task
                // never runs, and this value alone decides the final success check.
                bSuccess = util.SetReset(eDevType, fFileSel, ref bDoReset);


                // Do the Upgrade
                ProgressDialog.BackgroundTask task = (worker, vm) =>
                {
					UpgradeLog.Log("MainProc::UpgradeProcedure - upgradeTask");
                    // amdfile starts as the analyzer name and is passed by ref to HandleUpgrades,
                    // so any change made there carries over into the next pass.
                    amdfile = analyzername;

                    // Prepare transfer to analyzer
                    fFileSelection fFileSelLast = fFileSelection.fNoFileSelection;
                    // The loop runs while fFileSel is not fNoFileSelection, so it ends only
                    // through the PrepareFileSteps calls that update fFileSel by ref, or through
                    // an early return false. Each pass works on the step held in fFileSelLast.
                    while (fFileSel != fFileSelection.fNoFileSelection)
                    {
                        // Set File(s)
                        bSuccess = util.PrepareFileSteps(eDevType, ref fFileSel, ref fFileSelLast);

                        vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_Procedure", @"{0} - Software Upgrade", ipAddress.ToString());
                        vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_PrepareSoftwareUpgradeMessage", "Prepare software upgrade ...");
                        worker.ReportProgress(30);

                        // PrepareTransfer gets the step, the current and target versions and the
                        // SAM app-files flag from the first phase; a failure ends the task with
                        // eErrPrepareTransferFailed.
                        bSuccess = foldermanager.PrepareTransfer(eDevType, fFileSelLast, DbVersion, ToDbVersion, NoAppFilesOnSam);
                        if (!bSuccess)
                        {
                            util.ReportErrorMessage(eErrMsg.eErrPrepareTransferFailed, eErrMsg.eErrNoError, "");
                            return (false);
                        }

                        vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_TransferFilesMessage", "Transfer files to analyzer ...");
                        // Switches from the spinner to a determinate bar, then
                        // SetProgressDialogPar hands the worker and view model to the connection
                        // manager for use during HandleUpgrades.
                        vm.IndeterminedProgress = false;
                        worker.ReportProgress(50);
                        connectionmanager.SetProgressDialogPar(worker, vm);
                        // The timer is restarted with 20 minutes on every pass; Util.Timeout ends
                        // the SNE polling loops below and is checked again after the loop.
                        util.StartTimer(20, 0);             // 20 minutes

                        eErrMsg eSubErr;
                        bool bResetByDevice;
                        // Transfers the files of this step. eSubErr gives the detail code for the
                        // error report, and bResetByDevice, together with bDoReset, decides
                        // whether the reset and wait block runs.
                        bSuccess = connectionmanager.HandleUpgrades(foldermanager, eDevType, fFileSelLast, bIsBackup, ref amdfile, ToDbVersion, bDoConversion, out eSubErr, out bResetByDevice, IsBootloaderMode);
                        if (!bSuccess)
                        {
                            // The detail code and the connection manager's _SNEErrorText are
                            // reported along with eErrTransferFailed.
                            util.ReportErrorMessage(eErrMsg.eErrTransferFailed, eSubErr, connectionmanager._SNEErrorText);
                            return (false);
                        }
                        // The reset block runs if either flag is set; with neither, the pass goes
                        // straight to StopTimer and the next file step without waiting for the
                        // database.
                        if (bDoReset || bResetByDevice)
                        {
                            vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_Procedure", @"{0} - Software Upgrade", ipAddress.ToString());

                            // Set New DB and/or App Registry (SAM only)
                            if (eDevType == eDeviceType.eSam || eDevType == eDeviceType.eSam3)
                            {
                                // For the two SAM types the device registry is updated before any
                                // reset or wait; a failure ends the task with eErrUpdateRegFailed.
                                bSuccess = connectionmanager.UpdateDeviceRegistry(eDevType);
                                if (!bSuccess)
                                {
                                    util.ReportErrorMessage(eErrMsg.eErrUpdateRegFailed, eErrMsg.eErrNoError, "");
                                    return (false);
                                }
                            }

                            // A reset is sent from here only when bDoReset is set and the device
                            // did not reset itself, followed by closing the connection of the kind
                            // chosen in the first phase. Both calls write bSuccess, so the close
                            // result is the one kept.
                            if (bDoReset && !bResetByDevice)
                            {
                                // Do Reset Device via Ftp for MaxumCompact ?
                                bSuccess = connectionmanager.ResetDevice(eDevType);

                                // ******************************
                                // Close connection (for all devices !)
                                if (eConnType == eConnectionType.eFtp)
                                {
                                    bSuccess = connectionmanager.CloseFtpConnection();
                                }
                                else if (eConnType == eConnectionType.eMaxup)
                                {
                                    bSuccess = connectionmanager.CloseMaxupConnection();
                                }
                                else
                                {
                                    trace.Error(msg => @"Unknown connection type to close !");
                                }
                            }

                            // ******************************
                            // Wait for DB and SNE
                            if (eDevType == eDeviceType.eMaxumCACSIB || eDevType == eDeviceType.eMaxumCACSIBCIM
                                || eDevType == eDeviceType.eMaxumEmSNECIM || eDevType == eDeviceType.eMaxumSIB3
                                || eDevType == eDeviceType.eMaxumEmSNESIB3 || eDevType == eDeviceType.eMaxumSIB3CIM
                                || eDevType == eDeviceType.eMaxumEmSNESIB3CIM)
                            {
                                // For these seven types the whole database and SNE wait is gated
                                // by WaitForDatabaseandSNE, given the step just done and the next
                                // selection; if it returns false nothing is waited for and
                                // bSuccess keeps its earlier value.
                                if (util.WaitForDatabaseandSNE(fFileSelLast, fFileSel))
                                {
                                    // Wait for new database to be installed
                                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_WaitForDbMessage", "Wait for database to be initialized ...");
                                    worker.ReportProgress(70);
                                    vm.IndeterminedProgress = true;
                                    // The upgrade path uses WaitForDatabase2 throughout;
                                    // BtlProcedure calls WaitForDatabase instead.
                                    bSuccess = databasemanager.WaitForDatabase2();
                                    if (!bSuccess)
                                    {
                                        util.ReportErrorMessage(eErrMsg.eErrWaitForDatabaseFailed, eErrMsg.eErrNoError, "");
                                        return (false);
                                    }

                                    // Wait for SNE to be operable
                                    if (eDevType != eDeviceType.eMaxumCIMFull && eDevType != eDeviceType.eMaxumEmSNECIM
                                        && eDevType != eDeviceType.eMaxumEmSNESIB3 && eDevType != eDeviceType.eMaxumEmSNESIB3CIM)
                                    {
                                        // Within this group only eMaxumCACSIB, eMaxumCACSIBCIM,
                                        // eMaxumSIB3 and eMaxumSIB3CIM reach the SNE wait;
                                        // eMaxumEmSNECIM, eMaxumEmSNESIB3 and eMaxumEmSNESIB3CIM
                                        // skip it.
                                        vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_WaitForSNEMessage", "Wait for SNE to be initialized ...");
                                        worker.ReportProgress(80);
                                        // Cleared so that the polling loop below runs at least
                                        // once.
                                        bSuccess = false;
                                		UpgradeLog.Log("MainProc::UpgradeProcedure - upgradeTask", "WaitForSNE");
                                        // Polls WaitforSNE every 5 seconds until it returns true
                                        // or Util.Timeout turns true. Example: with the 20 minutes
                                        // set at StartTimer and calls that return false at once,
                                        // the loop makes about 240 calls. The sleep also follows a
                                        // successful call, so the loop ends 5 seconds after
                                        // success.
                                        while (Util.Timeout == false && bSuccess == false)
                                        {
                                            bSuccess = databasemanager.WaitforSNE(eDevType);
                                            System.Threading.Thread.Sleep(5000);
                                        }
                                        // A timeout here is only logged and traced; the task does
                                        // not return at this point.
                                        if (bSuccess)
                                        {
                                            UpgradeLog.Log("MainProc::UpgradeProcedure - upgradeTask", "WaitForSNE", "Returns: " + bSuccess);
                                            trace.Info(msg => "Wait for SNE returns " + bSuccess);
                                        }
                                        else
                                        {
                                            UpgradeLog.Log("MainProc::UpgradeProcedure - upgradeTask", "WaitForSNE", "Timeout");
                                            trace.Error(msg => "Wait for SNE fails ! Timeout !");
                                        }
                                    }

                                }

                            }
                            else
                            {
                                // Wait for new database to be installed
                                vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_WaitForDbMessage", "Wait for database to be initialized ...");
                                worker.ReportProgress(70);
                                vm.IndeterminedProgress = true;
                                // All remaining types wait for the database directly, except
                                // eMaxumCIMFull, which waits only when WaitForDatabaseandSNEMMO
                                // agrees; otherwise bSuccess keeps the value left by the transfer,
                                // registry or close step.
                                if (eDevType != eDeviceType.eMaxumCIMFull)
                                {
                                    bSuccess = databasemanager.WaitForDatabase2();
                                }
                                else
                                {
                                    if (util.WaitForDatabaseandSNEMMO(fFileSelLast, fFileSel))
                                    {
                                        bSuccess = databasemanager.WaitForDatabase2();
                                    }
                                }
                                // A failed database wait ends the task with
                                // eErrWaitForDatabaseFailed.
                                if (!bSuccess)
                                {
                                    util.ReportErrorMessage(eErrMsg.eErrWaitForDatabaseFailed, eErrMsg.eErrNoError, "");
                                    return (false);
                                }
                                // Wait for SNE to be operable
                                if (eDevType != eDeviceType.eMaxumCIMFull && eDevType != eDeviceType.eMaxumEmSNECIM &&
                                    eDevType != eDeviceType.eMaxumSIB3CIM && eDevType != eDeviceType.eMaxumEmSNESIB3CIM)
                                {
                                    // Of the types that reach this branch, only eMaxumCIMFull
                                    // skips the SNE wait, so eSam, eSam3 and the Compact and SRAM
                                    // types all poll WaitforSNE; the other three excluded types
                                    // belong to the branch above.
                                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_WaitForSNEMessage", "Wait for SNE to be initialized ...");
                                    worker.ReportProgress(80);
                                    bSuccess = false;
                                	UpgradeLog.Log("MainProc::UpgradeProcedure - upgradeTask", "WaitForSNE");
                                    while (Util.Timeout == false && bSuccess == false)
                                    {
                                        bSuccess = databasemanager.WaitforSNE(eDevType);
                                        System.Threading.Thread.Sleep(5000);
                                    }
                                    if (bSuccess)
                                    {
                                        UpgradeLog.Log("MainProc::UpgradeProcedure - upgradeTask", "WaitForSNE", "Returns: " + bSuccess);
                                        trace.Info(msg => "Wait for SNE returns " + bSuccess);
                                    }
                                    else
                                    {
                                        UpgradeLog.Log("MainProc::UpgradeProcedure - upgradeTask", "WaitForSNE", "Timeout");
                                        trace.Error(msg => "Wait for SNE fails ! Timeout !");
                                    }
                                }
                            }

                            // The caption is reduced to the address and progress set to 100 once
                            // the reset block finishes; the next pass, if any, sets them back at
                            // its start.
                            vm.Caption = ipAddress.ToString();
                            vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SoftwareUpgradeSuccessMessage",
                                                                        "Software Upgrade finished successfully !");
                            worker.ReportProgress(100);
                            vm.IndeterminedProgress = false;
                        }

                        // Do File Selection
                        util.StopTimer();
                        // This second PrepareFileSteps call, with false, updates fFileSel for the
                        // loop condition. Its result replaces bSuccess, so after the last pass it
                        // is the value the final check sees.
                        bSuccess = util.PrepareFileSteps(eDevType, ref fFileSel, ref fFileSelLast, false);
                    }

                    // Success also requires Util.Timeout to be false, so a timeout flag still set
                    // after the loop turns the run into eErrSoftwareProcedureFailed.
                    if (bSuccess == true && Util.Timeout == false)
                    {
                        trace.Info(msg => "UpgradeProcedure successful ");
                        UpgradeLog.Log("MainProc::UpgradeProcedure - upgradeTask", "UpgradeProcedure successful.");
                        // The TimerOK success dialog is shown on the dispatcher captured before
                        // the first dialog.
                        dispatcher.Invoke((Action)(() =>
                        {
                            string output = MessageBuilder.BuildMessage("steMessage_Upgrade_SoftwareUpgradeSuccessMessage",
                                                                        "Software Upgrade finished successfully !");
                            MessageDialog.Show(MessageDialog.MessageDialogType.TimerOK, output, String.Empty);
                        }));
                    }
                    else
                    {
                        trace.Error(msg => "UpgradeProcedure fails !");
                        UpgradeLog.Log("MainProc::UpgradeProcedure - upgradeTask", "UpgradeProcedure failed.");
                        util.ReportErrorMessage(eErrMsg.eErrSoftwareProcedureFailed, eErrMsg.eErrNoError, "");
                    }

                    return bSuccess;
                };

                // The second dialog reuses the dialog1 variable and progressViewModel1 from the
                // first phase.
                dialog1 = new ProgressDialog(task, progressViewModel1);
                dialog1.Title = MessageBuilder.BuildMessage("steCaption_MainWindow");
                result = dialog1.ShowDialog();
                // A non-null dialog result takes precedence over bSuccess; with a null result the
                // task's last bSuccess is returned.
                if (result.HasValue)
                {
                    bSuccess = result.Value;
                }
                return (bSuccess);
            }finally
            {
                UpgradeLog.StopLog();
            }
        }

        /// <summary>
        /// Bootloader Procedure
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public bool BtlProcedure(IPAddress ipAddress)
        {
            // Same two-dialog shape as UpgradeProcedure, but the first phase connects to the
            // bootloader through ConnectBtldrGC instead of a normal logon and reads no database
            // version. The later calls pass "0.000" as the current version and true as the
            // bootloader flag.
            try
            {
                var preconditionMsg = string.Empty;
                var trace = this.CS3Trace();
                trace.Info(msg => @"Start BootloaderProcedure");
                if (!this.CheckPreconditions(out preconditionMsg))
                {
                    trace.Error(msg => preconditionMsg);
                    MessageDialog.Show(MessageDialog.MessageDialogType.OK, preconditionMsg, String.Empty);
                    return (false);
                }

                // The log is opened only after the precondition check and closed in the finally
                // block below.
                UpgradeLog.StartLog(ipAddress.ToString());
                UpgradeLog.Log("Start BootloaderProcedure");
                Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

                bool bSuccess = false;
                ConnectionManager connectionmanager = new ConnectionManager(ipAddress.ToString());
                DatabaseManager databasemanager = new DatabaseManager(ipAddress.ToString());
                FolderManager foldermanager = new FolderManager();
                Util util = new Util(ipAddress.ToString(), dispatcher);

                eDeviceType eDevType = eDeviceType.eNoDevice;
                eConnectionType eConnType = eConnectionType.eNoConnectionType;
                string analyzername = "";

                ProgressDialog dialog1 = null;
                ProgressDialogViewModel progressViewModel1 = new ProgressDialogViewModel();
                // First phase under a one-minute timer: retry reachability, set up FTP mode, and
                // connect to the bootloader to learn eDevType. Timeout is checked after
                // reachability and after the bootloader connect, each time reporting
                // eErrSoftwareUpgradeTimeout.
                ProgressDialog.BackgroundTask task1 = (worker, vm) =>
                {
                    Vm = vm;
                    vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_ConnectTo", "Connect to") + @" " + ipAddress.ToString();
                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_LogonMessage_Bootloader", "Connect to bootloader of analyzer ...");
                    vm.IndeterminedProgress = true;
                    worker.ReportProgress(10);
                
                    util.StartTimer(1, 0);             // 1 minute
                    int i;
                    // Up to 20 attempts spaced 500 ms apart, about 10 seconds of sleep plus call
                    // time, stopping at the first success. bSuccess starts false from the outer
                    // declaration, which makes the first attempt run.
                    for (i = 0; i < 20 && bSuccess == false; i++)
                    {
                        bSuccess = connectionmanager.IsReachable(ipAddress.ToString());
                        System.Threading.Thread.Sleep(500);
                    }
                    if (!bSuccess)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrConnectFailed, eErrMsg.eErrNoError, "");
                        return (false);
                    }

                    // A reachability success that arrives after the one-minute timer ran out still
                    // fails here, with the timeout code instead of a connect error.
                    if (Util.Timeout == true)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrSoftwareUpgradeTimeout, eErrMsg.eErrNoError, "");
                        return (false);
                    }

                    // FTP setup gates the bootloader connect the same way it gates the logon in
                    // the upgrade path.
                    bSuccess = connectionmanager.SetupFtpTransferMode();
                    if (bSuccess)
                    {
                        // Login to Botloader
                        bSuccess = connectionmanager.ConnectBtldrGC(ref eDevType);
                    }
                    if (Util.Timeout == true)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrSoftwareUpgradeTimeout, eErrMsg.eErrNoError, "");
                        return (false);
                    }
                    if (!bSuccess)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                        return (false);
                    }

                    // The one-minute timer is stopped before returning success, so the second
                    // phase starts with its own 20-minute timer.
                    util.StopTimer();
                    return (bSuccess);
                };
                dialog1 = new ProgressDialog(task1, progressViewModel1);
                dialog1.Title = MessageBuilder.BuildMessage("steCaption_MainWindow");
                bool? result = dialog1.ShowDialog();

                if (!bSuccess || (result.HasValue && !result.Value))
                {
                    return (false);
                }
                // Unlike the upgrade path there is no version check, only a check that a device
                // type was found.
                if (eDevType == eDeviceType.eNoDevice)
                {
                    util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                    return (false);
                }

                fFileSelection fFileSel = fFileSelection.fNoFileSelection;
                string ToDbVersion = "0.000";
                bool bLogonGC = false;
                bool bIsBackup = false;
                bool bDoConversion = false;
                string amdfile = "";

                // Show Version Dialog and do File Selection
                Window owner = Application.Current.MainWindow;
                // The upgrade dialog receives "0.000" as current version and true as bootloader
                // flag; analyzername starts empty and may be filled by ref.
                bLogonGC = util.ShowUpgradeDialog(owner, foldermanager, databasemanager, connectionmanager, eDevType, "0.000", ref ToDbVersion,
                                                    ref fFileSel, ref bIsBackup, ref analyzername, ref bDoConversion, true);
                if (!bLogonGC)
                {
                    return (false);
                }

                // Do Reset ?
                bool bDoReset = false;
                // As in UpgradeProcedure, this result alone decides the outcome when no file step
                // is selected.
                bSuccess = util.SetReset(eDevType, fFileSel, ref bDoReset);


                // Do the Upgrade
                ProgressDialog.BackgroundTask task = (worker, vm) =>
                {
                    // Follows the upgrade task's per-step loop with these differences:
                    // PrepareTransfer gets "0.000" and false for the SAM flag, HandleUpgrades
                    // always runs in bootloader mode, and every device type waits with
                    // WaitForDatabase, without the WaitForDatabaseandSNE gating.
                    UpgradeLog.Log("MainProc::Bootloader Procedure - upgradeTask");
                    amdfile = analyzername;

                    // Prepare transfer to analyzer
                    fFileSelection fFileSelLast = fFileSelection.fNoFileSelection;
                    while (fFileSel != fFileSelection.fNoFileSelection)
                    {
                        // Set File(s)
                        bSuccess = util.PrepareFileSteps(eDevType, ref fFileSel, ref fFileSelLast);

                        vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_Procedure", @"{0} - Software Upgrade", ipAddress.ToString());
                        vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_PrepareSoftwareUpgradeMessage", "Prepare software upgrade ...");
                        worker.ReportProgress(30);

                        // The current version is fixed at "0.000" because no database version is
                        // read in this procedure.
                        bSuccess = foldermanager.PrepareTransfer(eDevType, fFileSelLast, "0.000", ToDbVersion, false);
                        if (!bSuccess)
                        {
                            util.ReportErrorMessage(eErrMsg.eErrPrepareTransferFailed, eErrMsg.eErrNoError, "");
                            return (false);
                        }

                        vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_UpgradeFilesMessage", "Upgrade files to the analyzer ...");
                        vm.IndeterminedProgress = false;
                        worker.ReportProgress(50);
                        connectionmanager.SetProgressDialogPar(worker, vm);
                        // The 20-minute timer restarts on each pass and bounds the SNE polling
                        // below.
                        util.StartTimer(20, 0);             // 20 minutes

                        eErrMsg eSubErr;
                        bool bResetByDevice;
                        // The bootloader flag is always true for this transfer.
                        bSuccess = connectionmanager.HandleUpgrades(foldermanager, eDevType, fFileSelLast, bIsBackup, ref amdfile, ToDbVersion, bDoConversion, out eSubErr, out bResetByDevice, true);
                        if (!bSuccess)
                        {
                            util.ReportErrorMessage(eErrMsg.eErrTransferFailed, eErrMsg.eErrNoError, "");
                            return (false);
                        }
                        // Same trigger as in the upgrade task: the reset block runs if bDoReset is
                        // set or the device reset itself.
                        if (bDoReset || bResetByDevice)
                        {
                            vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_Procedure", @"{0} - Software Upgrade", ipAddress.ToString());

                            // Set New DB and/or App Registry (SAM only)
                            if (eDevType == eDeviceType.eSam || eDevType == eDeviceType.eSam3)
                            {
                                bSuccess = connectionmanager.UpdateDeviceRegistry(eDevType);
                                if (!bSuccess)
                                {
                                    util.ReportErrorMessage(eErrMsg.eErrUpdateRegFailed, eErrMsg.eErrNoError, "");
                                    return (false);
                                }
                            }

                            if (bDoReset && !bResetByDevice)
                            {
                                // Do Reset Device via Ftp for MaxumCompact ?
                                bSuccess = connectionmanager.ResetDevice(eDevType);

                                // ******************************
                                // Close connection (for all devices !)
                                if (eConnType == eConnectionType.eFtp)
                                {
                                    bSuccess = connectionmanager.CloseFtpConnection();
                                }
                                else if (eConnType == eConnectionType.eMaxup)
                                {
                                    bSuccess = connectionmanager.CloseMaxupConnection();
                                }
                                else
                                {
                                    trace.Error(msg => @"Unknown connection type to close !");
                                }
                            }


                            // ******************************
                            // Wait for DB and SNE
                            // Wait for new database to be installed
                            vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_WaitForDbMessage", "Wait for database to be initialized ...");
                            worker.ReportProgress(70);
                            vm.IndeterminedProgress = true;

                            // Every device type waits for the database here, with WaitForDatabase
                            // rather than WaitForDatabase2; a failure ends the task with
                            // eErrWaitForDatabaseFailed.
                            bSuccess = databasemanager.WaitForDatabase();
                            if (!bSuccess)
                            {
                                util.ReportErrorMessage(eErrMsg.eErrWaitForDatabaseFailed, eErrMsg.eErrNoError, "");
                                return (false);
                            }
                            // Wait for SNE to be operable
                            if (eDevType != eDeviceType.eMaxumCIMFull && eDevType != eDeviceType.eMaxumEmSNECIM &&
                                eDevType != eDeviceType.eMaxumSIB3CIM && eDevType != eDeviceType.eMaxumEmSNESIB3CIM)
                            {
                                // The SNE wait is skipped for eMaxumCIMFull, eMaxumEmSNECIM,
                                // eMaxumSIB3CIM and eMaxumEmSNESIB3CIM; all other types poll
                                // below.
                                vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_WaitForSNEMessage", "Wait for SNE to be initialized ...");

                                worker.ReportProgress(80);
                                UpgradeLog.Log("MainProc::BootloaderProcedure - upgradeTask", "WaitForSNE");
                                bSuccess = false;
                                // Same 5-second poll as the upgrade path, bounded by Util.Timeout
                                // from this pass's 20-minute timer.
                                while (Util.Timeout == false && bSuccess == false)
                                {
                                    bSuccess = databasemanager.WaitforSNE(eDevType);
                                    System.Threading.Thread.Sleep(5000);
                                }
                                if (bSuccess)
                                {
                                    trace.Info(msg => "Wait for SNE returns " + bSuccess);
                                    UpgradeLog.Log("MainProc::BootloaderProcedure - upgradeTask", "WaitForSNE", "Returns: " + bSuccess);
                                }
                                else
                                {
                                    trace.Error(msg => "Wait for SNE fails ! Timeout !");
                                    UpgradeLog.Log("MainProc::BootloaderProcedure - upgradeTask", "WaitForSNE", "Returns: " + bSuccess);
                                }
                            }

                            vm.Caption = ipAddress.ToString();
                            vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SoftwareUpgradeSuccessMessage",
                                                                        "Software Upgrade finished successfully !");
                            worker.ReportProgress(100);
                            vm.IndeterminedProgress = false;
                        }

                        // Do File Selection
                        util.StopTimer();
                        // The false call updates fFileSel for the loop condition and sets the
                        // bSuccess seen by the final check after the last pass.
                        bSuccess = util.PrepareFileSteps(eDevType, ref fFileSel, ref fFileSelLast, false);
                    }

                    // Success requires both bSuccess and a clear Util.Timeout, as in the upgrade
                    // task.
                    if (bSuccess == true && Util.Timeout == false)
                    {
                        UpgradeLog.Log("MainProc::Bootloader Procedure - upgradeTask", "Bootloader Procedure successful.");
                        dispatcher.Invoke((Action)(() =>
                        {
                            string output = MessageBuilder.BuildMessage("steMessage_Upgrade_SoftwareUpgradeSuccessMessage",
                                                                        "Software Upgrade finished successfully !");
                            MessageDialog.Show(MessageDialog.MessageDialogType.TimerOK, output, String.Empty);
                        }));
                    }
                    else
                    {
                        UpgradeLog.Log("MainProc::Bootloader Procedure - upgradeTask", "Bootloader Procedure failed.");
                        util.ReportErrorMessage(eErrMsg.eErrSoftwareProcedureFailed, eErrMsg.eErrNoError, "");
                    }

                    // The trace lines are written separately from the log lines above and repeat
                    // the upgrade wording.
                    if (bSuccess == true)
                    {
                        trace.Info(msg => "UpgradeProcedure successful ");
                    }
                    else
                    {
                        trace.Error(msg => "UpgradeProcedure fails !");
                    }

                    return bSuccess;
                };

                dialog1 = new ProgressDialog(task, progressViewModel1);
                dialog1.Title = MessageBuilder.BuildMessage("steCaption_MainWindow");
                // As in the upgrade path, a non-null dialog result overrides the task's bSuccess.
                result = dialog1.ShowDialog();
                if (result.HasValue)
                {
                    bSuccess = result.Value;
                }
                return (bSuccess);
            }finally
            {
                UpgradeLog.StopLog();
            }
        }

        /// <summary>
        /// Single backup through BackupProcedureImpl; the cancel flag is dropped, and the index and
        /// count arguments are only read in multiple mode.
        /// </summary>
        public bool BackupProcedure(IPAddress ipAddress)
        {
            bool canceledByUser = false;
            return BackupProcedureImpl(ipAddress, out canceledByUser, false, 0, 0);
        }

        /// <summary>
        /// One step of a multiple backup: currentbackup is the zero-based index and countbackups
        /// the total, used for the caption and, at index 0, for asking the backup folder.
        /// canceledByUser is set true only when that folder prompt is declined.
        /// </summary>
        public bool MultipleBackupProcedure(IPAddress ipAddress , out bool canceledByUser , int currentbackup, int countbackups)
        {
            return BackupProcedureImpl(ipAddress, out canceledByUser, true, currentbackup, countbackups);
        }

        /// <summary>
        /// Backs up one analyzer database in one progress dialog: choose the local target, log on,
        /// save the database to flash and wait, copy the amd file to the target, validate it and
        /// close the connection. Single mode asks for a file path and shows its own success dialog;
        /// multiple mode builds the file name inside a shared folder and leaves the summary to the
        /// caller.
        /// </summary>
        private bool BackupProcedureImpl(IPAddress ipAddress, out bool canceledByUser, bool IsMultiple, int currentbackup, int countbackups)
        {
            try
            {
                var preconditionMsg = string.Empty;
                var trace = this.CS3Trace();
                trace.Info(msg => @"Start BackupProcedure");
                // canceledByUser is assigned before the precondition check because an out
                // parameter must be set on every return path, including the early return.
                canceledByUser = false;

                if (!this.CheckPreconditions(out preconditionMsg))
                {
                    trace.Error(msg => preconditionMsg);
                    MessageDialog.Show(MessageDialog.MessageDialogType.OK, preconditionMsg, String.Empty);
                    return (false);
                }
                UpgradeLog.StartLog(ipAddress.ToString());
                UpgradeLog.Log("Start BackupProcedure");
                Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

                bool bSuccess = false;
                ConnectionManager _connectionmanager = new ConnectionManager(ipAddress.ToString());
                DatabaseManager _databasemanager = new DatabaseManager(ipAddress.ToString());
                Util util = new Util(ipAddress.ToString(), dispatcher);

                eDeviceType eDevType = eDeviceType.eNoDevice;
                eConnectionType eConnType = eConnectionType.eNoConnectionType;
                string amdfile = "";
                string backupfolder = "";
                string DbVersion = "";

                // In single mode a false SaveDbFile ends the run with true before any dialog or
                // connection; otherwise amdfile holds the path chosen there.
                if (IsMultiple == false)
                {
                    bSuccess = _databasemanager.SaveDbFile(ref amdfile);
                    if (bSuccess == false) return true;
                }
                else
                {
                    // Only the first address of a multiple run asks for a folder; later addresses
                    // reuse FileHelper.GetLastAmdDirectory(). Declining the prompt sets
                    // canceledByUser and returns true.
                    if (currentbackup == 0)
                    {
                        bSuccess = _databasemanager.SelectBackupFolder(ref backupfolder);
                        if (bSuccess == false)
                        {
                            canceledByUser = true;
                            return true;
                        }
                    }
                    else
                    {
                        backupfolder = FileHelper.GetLastAmdDirectory();
                    }
                }


                ProgressDialog dialog1 = null;
                ProgressDialogViewModel progressViewModel1 = new ProgressDialogViewModel();
                // Runs the whole backup; every failure reports an error through
                // Util.ReportErrorMessage and returns false, which becomes the dialog result.
                ProgressDialog.BackgroundTask task1 = (worker, vm) =>
                {
                    Vm = vm;
                    vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_ConnectTo", "Connect to") + @" " + ipAddress.ToString();
                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_LogonMessage", "Logon to analyzer ...");
                    worker.ReportProgress(10);

                    // There is no reachability test here; the task goes straight to FTP setup and
                    // LogonGC.
                    bSuccess = _connectionmanager.SetupFtpTransferMode();

                    try
                    {
                        if (bSuccess)
                        {
                            // Login to analyzer
                            bSuccess = _connectionmanager.LogonGC(ref eDevType);
                        }
                    }
                    catch (System.Xml.XmlException e)
                    {
                        trace.LogException(e);
                        util.ReportErrorMessage(eErrMsg.eErrReadSystemInfoXmlCorrupted, eErrMsg.eErrNoError, "");
                        return (false);
                    }
                    catch (Exception e)
                    {
                        trace.LogException(e);
                        util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                        return (false);
                    }
                    if (!bSuccess)
                    {
                        // The logon failure uses eErrLogonBackupFailed and passes IsMultiple to
                        // the error report; the two exception paths above use the three-argument
                        // form.
                        util.ReportErrorMessage(eErrMsg.eErrLogonBackupFailed, eErrMsg.eErrNoError, "", IsMultiple);
                        return (false);
                    }


                    // This mapping differs from the upgrade one: eMaxumCompact and
                    // eMaxumCompactCIM close over FTP here, and only the two SRAM types use Maxup.
                    // Unknown types only log and, at the end, close through the Maxup branch.
                    switch (eDevType)
                    {
                        case eDeviceType.eMaxumCompact:
                        case eDeviceType.eMaxumCACSIB:
                        case eDeviceType.eSam:
                        case eDeviceType.eSam3:
                        case eDeviceType.eMaxumCIMFull:
                        case eDeviceType.eMaxumEmSNECIM:
                        case eDeviceType.eMaxumCACSIBCIM:
                        case eDeviceType.eMaxumCompactCIM:
                        case eDeviceType.eMaxumSIB3:
                        case eDeviceType.eMaxumEmSNESIB3:
                        case eDeviceType.eMaxumSIB3CIM:
                        case eDeviceType.eMaxumEmSNESIB3CIM:
                            eConnType = eConnectionType.eFtp;
                            break;
                        case eDeviceType.eMaxumSRAM:
                        case eDeviceType.eMaxumSRAMCIM:
                            eConnType = eConnectionType.eMaxup;
                            break;
                        default:
                            trace.Warn(msg => @"Unknown device or device not supported. Abort BackupProcedure !");
                            break;
                    }

                    if (IsMultiple == false)
                    {
                        vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_Backup", "{0} - Backup", ipAddress.ToString());
                    }
                    else
                    {
                        // The caption shows a one-based position: currentbackup 0 with
                        // countbackups 3 reads as "1 of 3".
                        vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_MultiBackupCaption", "{0} - Multiple Analyzer Backup - {1} of {2}", ipAddress.ToString(), currentbackup + 1, countbackups);
                    }

                    // Read DB version from analyzer
                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ReadDbVersionMessage", "Read version of database ...");
                    worker.ReportProgress(20);

                    string desc = "";
                    // desc receives the description read together with the versions; in multiple
                    // mode it is part of the generated backup file name.
                    bSuccess = _databasemanager.ReadVersionsFromDb(eDevType, ref DbVersion, ref desc);

                    if (IsMultiple == true)
                    {
                        // CreateBackupName fills amdfile by ref from the folder, the description
                        // and the address; in single mode amdfile keeps the path from SaveDbFile.
                        util.CreateBackupName(ref amdfile, backupfolder, desc, ipAddress.ToString());
                    }

                    // For the SRAM and Compact types a flash status entry is created first; its
                    // result is only traced, because SaveDbToFlash sets bSuccess next.
                    if (eDevType == eDeviceType.eMaxumSRAM || eDevType == eDeviceType.eMaxumSRAMCIM ||  eDevType == eDeviceType.eMaxumCompact || eDevType == eDeviceType.eMaxumCompactCIM)
                    {
                        // Create new Flash status in DB
                        bSuccess = _databasemanager.CreateFlashStatus();
                        trace.Info(msg => @"CreateFlashStatus returns: " + bSuccess);
                    }

                    // Save analyzer db to flash
                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveDbFlashMessage", "Save database to Flash ...");
                    worker.ReportProgress(30);
                    bSuccess = _databasemanager.SaveDbToFlash();

                    // Wait for flash to be saved
                    if (bSuccess)
                    {
                        vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveDbFlashWaitMessage", "Save database to Flash. \nWaiting to be ready ...");
                        worker.ReportProgress(40);
                        // The flash status is awaited only when the save request succeeded; either
                        // failure reports eErrDbSaveToFlash.
                        bSuccess = _databasemanager.WaitForFlashStatus();
                    }

                    if (!bSuccess)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrDbSaveToFlash, eErrMsg.eErrNoError, "", IsMultiple);
                        return (false);
                    }

                    // Copy analyzer amd file from analyzer
                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_BackupDbMessage", "Backup database from analyzer ...");
                    worker.ReportProgress(60);
                    // The spinner shows during the copy and is switched off afterward whether or
                    // not the copy worked.
                    vm.IndeterminedProgress = true;
                    bSuccess = _connectionmanager.BackupAMDFile(eDevType, amdfile);
                    vm.IndeterminedProgress = false;
                    if (!bSuccess)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrDbBackupFailed, eErrMsg.eErrNoError, "", IsMultiple);
                        return (false);
                    }

                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ValidateBackupDbMessage", "Validate backup database ...");
                    worker.ReportProgress(90);

                    // The downloaded file is checked locally; a failure ends the task before the
                    // connection is closed.
                    bSuccess = _databasemanager.ValidateLocalamdFile(amdfile);

                    if (!bSuccess)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrDbValidationFailed, eErrMsg.eErrNoError, "", IsMultiple);
                        return (false);
                    }


                    // Close connection
                    if (eConnType == eConnectionType.eFtp)
                    {
                        bSuccess = _connectionmanager.CloseFtpConnection();
                    }
                    else
                    {
                        bSuccess = _connectionmanager.CloseMaxupConnection();
                    }
                    // The close result decides the outcome; a failed close reports
                    // eErrBackupProcedureFailed with false as the last argument, in both modes.
                    if (bSuccess)
                    {
                        // In multiple mode no per-address success dialog is shown;
                        // MultipleBackupProcedure shows one summary at the end.
                        if (IsMultiple == false)
                        {
                            vm.Caption = ipAddress.ToString();
                            vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_BackupSuccessMessage", "Backup finished successful !");
                            worker.ReportProgress(100);

                            dispatcher.Invoke((Action)(() =>
                            {
                                string output = MessageBuilder.BuildMessage("steMessage_Upgrade_BackupSuccessMessage",
                                                                            "Backup finished successful !");
                                MessageDialog.Show(MessageDialog.MessageDialogType.TimerOK, output, String.Empty);
                            }));
                        }
                    }
                    else
                    {
                        util.ReportErrorMessage(eErrMsg.eErrBackupProcedureFailed, eErrMsg.eErrNoError, "", false);
                    }
                    if (bSuccess == true)
                    {
                        trace.Info(msg => "BackupProcedure successful ");
                        UpgradeLog.Log("BackupProcedure successful.");
                    }
                    else
                    {
                        trace.Error(msg => "BackupProcedure fails !");
                        UpgradeLog.Log("BackupProcedure fails !");
                    }

                    return bSuccess;
                };

                dialog1 = new ProgressDialog(task1, progressViewModel1);
                dialog1.Title = MessageBuilder.BuildMessage("steCaption_MainWindow");
                bool? result = dialog1.ShowDialog();
                if (result.HasValue)
                {
                    bSuccess = result.Value;
                }
                // A non-null dialog result takes precedence over the task's bSuccess.
                return (bSuccess);
            }finally
            {
                UpgradeLog.StopLog();
            }
        }

        /// <summary>
        /// Backs up each address in list order and then shows one summary dialog with a line per
        /// address. Returns the result of the last address only; an empty list returns true and
        /// shows just the header. If the folder prompt for the first address is declined, it
        /// returns true at once with no summary.
        /// </summary>
        public bool MultipleBackupProcedure(List<IPAddress> ipAddressList)
        {
            var preconditionMsg = string.Empty;
            var trace = this.CS3Trace();
            trace.Info(msg => @"Start MultipleBackupProcedure");
            // The preconditions are checked here once and again inside every per-address call.
            if (!this.CheckPreconditions(out preconditionMsg))
            {
                trace.Error(msg => preconditionMsg);
                MessageDialog.Show(MessageDialog.MessageDialogType.OK, preconditionMsg, String.Empty);
                return (false);
            }

            bool result = true;
            bool bSuccess = false;
            string stroutput = "";
            string reportheader = MessageBuilder.BuildMessage("steMessage_Upgrade_MultiBackupReport", "Report of Multiple Analyzer Backup:");

            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

            int count = ipAddressList.Count;
            int cursj = 0;
            stroutput = reportheader;

            for (int i = 0; i < count; i++)
            {
                IPAddress adresss = ipAddressList.ElementAt<IPAddress>(i);
                // bSuccess here receives canceledByUser, not a backup outcome; the backup outcome
                // is in result, which each pass overwrites.
                result = MultipleBackupProcedure(adresss, out bSuccess, i, count);
                // Only index 0 can set the cancel flag, so this exit happens before any backup has
                // run.
                if (bSuccess == true)
                {
                    trace.Info(msg => @"MultipleBackupProcedure canceled by user.");
                    return (true);
                }
                // cursj is the one-based number on the report line; for i = 0 it is 1.
                cursj = i + 1;
                if (result == true)
                {
                    stroutput = stroutput + MessageBuilder.BuildMessage("steMessage_Upgrade_MultiBackupSuccess", "{0}. Backup of Analyzer ({1}) : OK \n", cursj, adresss.ToString());
                }
                else
                {
                    // The failure line quotes Util._errorMessage as it stands after that address's
                    // run; it is cleared only once after the loop.
                    stroutput = stroutput + MessageBuilder.BuildMessage("steMessage_Upgrade_MultiBackupFailure", "{0}. Backup of Analyzer ({1}) : Error: {2} \n", cursj, adresss.ToString(), Util._errorMessage);
                }
            }
            Util._errorMessage = "";

            // The summary is shown through the dispatcher captured at the start of this method.
            dispatcher.Invoke((Action)(() =>
            {
                MessageDialog.Show(MessageDialog.MessageDialogType.TimerOK, stroutput, String.Empty);
            }));

            return (result);
        }

        /// <summary>
        /// Restores a local amd file to an analyzer. Database login, file choice and confirmation
        /// happen on the calling thread before any dialog; the progress task then logs on, compares
        /// schema versions, converts the file when needed and agreed, sends it, resets or restarts
        /// the device by type and closes the connection. Declined steps return true; failures
        /// return false.
        /// </summary>
        public bool RestoreProcedure(IPAddress ipAddress)
        {
            try
            {
                var preconditionMsg = string.Empty;
                var trace = this.CS3Trace();
                trace.Info(msg => @"Start RestoreProcedure");
                if (!this.CheckPreconditions(out preconditionMsg))
                {
                    trace.Error(msg => preconditionMsg);
                    MessageDialog.Show(MessageDialog.MessageDialogType.OK, preconditionMsg, String.Empty);
                    return (false);
                }

                UpgradeLog.StartLog(ipAddress.ToString());
				UpgradeLog.Log("Start RestoreProcedure");
                Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

                bool bSuccess = false;
                ConnectionManager _connectionmanager = new ConnectionManager(ipAddress.ToString());
                DatabaseManager _databasemanager = new DatabaseManager(ipAddress.ToString());
                Util util = new Util(ipAddress.ToString(), dispatcher);

                string amdfile = "";
                string amdfileversion = "";
                string outputdatabase = "";
                eDeviceType eDevType = eDeviceType.eNoDevice;
                eConnectionType eConnType = eConnectionType.eNoConnectionType;
                string DbVersion = "";

                // Set Admin Credentials
                bSuccess = _databasemanager.LoginToDatabase();
                // A failed login ends the procedure with true, before any file is chosen or sent.
                if (bSuccess == false)
                {
                    return true;
                }
                // Returns the chosen file path and the schema version recorded for it, which the
                // task compares with the analyzer's version.
                bSuccess = _databasemanager.OpenFileDialogDbFile(ref amdfile, ref amdfileversion);
                if (bSuccess == false)
                {
                    return true;
                }

                string question = MessageBuilder.BuildMessage("steMessage_Upgrade_QuestionRestoreMessage",
                        "All current data on the analyzer will be detroyed, and the analyzer will be rebooted upon completion of the restore operation.\n\nProceed with the restore operation?");

                // Only an explicit No stops here; any other result continues with the restore.
                System.Windows.MessageBoxResult res = MessageDialog.Show(MessageDialog.MessageDialogType.YesNo, question, String.Empty);
                if (res == MessageBoxResult.No)
                {
                    return true;
                }


                ProgressDialog dialog1 = null;
                ProgressDialogViewModel progressViewModel1 = new ProgressDialogViewModel();
                // Runs logon, version check, optional conversion, restore, device restart and
                // close; each reported failure returns false as the dialog result.
                ProgressDialog.BackgroundTask task1 = (worker, vm) =>
                {
                    Vm = vm;
                    vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_ConnectTo", "°Connect to") + @" " + ipAddress.ToString();
                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_LogonMessage", "Logon to analyzer ...");

                    worker.ReportProgress(10);

                    bSuccess = _connectionmanager.SetupFtpTransferMode();

                    try
                    {
                        if (bSuccess)
                        {
                            // Login to analyzer
                            bSuccess = _connectionmanager.LogonGC(ref eDevType);
                        }
                    }
                    catch (System.Xml.XmlException e)
                    {
                        trace.LogException(e);
                        util.ReportErrorMessage(eErrMsg.eErrReadSystemInfoXmlCorrupted, eErrMsg.eErrNoError, "");
                        return (false);
                    }
                    catch (Exception e)
                    {
                        trace.LogException(e);
                        util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                        return (false);
                    }
                    if (!bSuccess)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                        return (false);
                    }

                    // Same mapping as the upgrade path; unknown types keep eNoConnectionType and
                    // later close through the Maxup branch.
                    switch (eDevType)
                    {
                        case eDeviceType.eMaxumCACSIB:
                        case eDeviceType.eSam:
                        case eDeviceType.eSam3:
                        case eDeviceType.eMaxumCIMFull:
                        case eDeviceType.eMaxumEmSNECIM:
                        case eDeviceType.eMaxumCACSIBCIM:
                        case eDeviceType.eMaxumSIB3:
                        case eDeviceType.eMaxumEmSNESIB3:
                        case eDeviceType.eMaxumSIB3CIM:
                        case eDeviceType.eMaxumEmSNESIB3CIM:
                            eConnType = eConnectionType.eFtp;
                            break;
                        case eDeviceType.eMaxumCompact:
                        case eDeviceType.eMaxumSRAM:
                        case eDeviceType.eMaxumCompactCIM:
                        case eDeviceType.eMaxumSRAMCIM:
                            eConnType = eConnectionType.eMaxup;
                            break;
                        default:
                            trace.Warn(msg => @"Unknown device or device not supported. Abort Restore Procedure !");
                            break;
                    }

                    // Read DB version from analyzer
                    string desc = "";
                    vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_Restore", "{0} - Restore", ipAddress.ToString());
                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ReadDbVersionMessage", "Read version of database ...");
                    worker.ReportProgress(20);
                    // The analyzer's current schema version goes into DbVersion; this call's
                    // result stays in bSuccess and is checked after the optional conversion.
                    bSuccess = _databasemanager.ReadVersionsFromDb(eDevType, ref DbVersion, ref desc);
                    // Versions are compared after Util.ConvertToDecimal. On a mismatch the
                    // question is shown through the dispatcher; res2 starts as No, and Invoke
                    // returns only after the dialog has given its answer.
                    if (Util.ConvertToDecimal(amdfileversion) != Util.ConvertToDecimal(DbVersion))
                    {
                        MessageBoxResult res2 = MessageBoxResult.No;
                        dispatcher.Invoke((Action)(() =>
                      {
                          string output = MessageBuilder.BuildMessage("steMessage_Upgrade_QuestionRestoreMessage2",
                              "'{0}' has to be converted, because its database schema version {1} is different from the schema version {2} on {3}.\n\nDo you want to convert the file and proceed with restore?", amdfile, amdfileversion, DbVersion, ipAddress.ToString());
                          res2 = MessageDialog.Show(MessageDialog.MessageDialogType.YesNo, output, String.Empty);
                      }));
                        if (res2 == MessageBoxResult.No)
                        {
                            string direction = "";
                            // If the analyzer's converted version is larger than the file's, the
                            // notice says the analyzer's database is newer; otherwise it says
                            // older.
                            if (Util.ConvertToDecimal(DbVersion) > Util.ConvertToDecimal(amdfileversion))
                            {
                                direction = MessageBuilder.BuildMessage("steMessage_Upgrade_QuestionRestoreMessage31",
                                "'{0}' cannot be restored because the RTRDB on {1} is newer than the one that created this file.", amdfile, ipAddress.ToString());
                            }
                            else
                            {
                                direction = MessageBuilder.BuildMessage("steMessage_Upgrade_QuestionRestoreMessage32",
                                "'{0}' cannot be restored because the RTRDB on {1} is older than the one that created this file.", amdfile, ipAddress.ToString());
                            }
                            MessageBoxResult res3 = MessageBoxResult.OK;
                            dispatcher.Invoke((Action)(() =>
                            {
                                res3 = MessageDialog.Show(MessageDialog.MessageDialogType.TimerOK, direction, String.Empty);
                            }));
                            // After a declined conversion the restore ends with true, whatever
                            // the notice returns.
                            if (res3 == MessageBoxResult.OK)
                            {
                                return true;
                            }
                            return true;
                        }
                    }
                    // The comparison is repeated after the prompt; reaching here with a mismatch
                    // means the user agreed, so ConvertDb writes a converted copy and amdfile is
                    // switched to it for the restore.
                    if (Util.ConvertToDecimal(amdfileversion) != Util.ConvertToDecimal(DbVersion))
                    { // convert...
                        vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ConvertDbMessage", "Convert database to current version ...");
                        worker.ReportProgress(40);
                        bSuccess = _databasemanager.ConvertDb(amdfile, DbVersion, ref outputdatabase);
                        amdfile = outputdatabase;
                    }

                    // This check covers two sources: the conversion result when one ran, otherwise
                    // the version read, which is why the error code names both.
                    if (!bSuccess)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrDbConversionOrRead, eErrMsg.eErrNoError, "");
                        return (false);
                    }

                    // Copy analyzer amd to analyzer
                    vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_RestoreDbMessage", "Restore database to analyzer ...");
                    worker.ReportProgress(60);
                    vm.IndeterminedProgress = true;
                    // The spinner shows during the copy and is switched off afterward whether or
                    // not it worked.
                    bSuccess = _connectionmanager.RestoreAMDFile(eDevType, amdfile, false);
                    vm.IndeterminedProgress = false;
                    if (!bSuccess)
                    {
                        util.ReportErrorMessage(eErrMsg.eErrDbRestoreFailed, eErrMsg.eErrNoError, "");
                        return (false);
                    }

                    // After the copy the device is restarted by type: parameterless ResetDevice
                    // for the CACSIB, CIM and SIB3 types, RestartDatabase for SAM,
                    // MaxupResetDevice for Compact and SRAM. Unmatched types do nothing here, and
                    // each case's result is replaced by the close result below.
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
                            // Reset device
                            vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ResetGCMessage", "Reset analyzer ...");
                            worker.ReportProgress(80);
                            bSuccess = _connectionmanager.ResetDevice();
                            break;
                        case eDeviceType.eSam:
                        case eDeviceType.eSam3:
                            vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_RestartDbMessage", "Restart database ...");
                            worker.ReportProgress(80);
                            bSuccess = _connectionmanager.RestartDatabase();
                            break;
                        case eDeviceType.eMaxumCompact:
                        case eDeviceType.eMaxumSRAM:
                        case eDeviceType.eMaxumCompactCIM:
                        case eDeviceType.eMaxumSRAMCIM:
                            // Reset device
                            vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ResetGCMessage", "Reset analyzer ...");
                            worker.ReportProgress(80);
                            bSuccess = _connectionmanager.MaxupResetDevice();
                            break;
                    }

                    // Close connection
                    if (eConnType == eConnectionType.eFtp)
                    {
                        bSuccess = _connectionmanager.CloseFtpConnection();
                    }
                    else
                    {
                        bSuccess = _connectionmanager.CloseMaxupConnection();
                    }

                    // The close result decides the outcome: success shows the TimerOK dialog,
                    // failure reports eErrRestoreProcedureFailed.
                    if (bSuccess)
                    {
                        vm.Caption = ipAddress.ToString();
                        vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_RestoreSuccessMessage", "Restore finished successful !");
                        worker.ReportProgress(100);

                        dispatcher.Invoke((Action)(() =>
                        {
                            string output = MessageBuilder.BuildMessage("steMessage_Upgrade_RestoreSuccessMessage",
                                                                        "Restore finished successful !");
                            MessageDialog.Show(MessageDialog.MessageDialogType.TimerOK, output, String.Empty);
                        }));
                    }
                    else
                    {
                        util.ReportErrorMessage(eErrMsg.eErrRestoreProcedureFailed, eErrMsg.eErrNoError, "");
                    }
                    if (bSuccess == true)
                    {
                        trace.Info(msg => "RestoreProcedure successful ");
						UpgradeLog.Log("RestoreProcedure successful.");
                    }
                    else
                    {
                        trace.Error(msg => "RestoreProcedure fails !");
						UpgradeLog.Log("RestoreProcedure fails !");
                    }
                    return bSuccess;
                };

                dialog1 = new ProgressDialog(task1, progressViewModel1);
                dialog1.Title = MessageBuilder.BuildMessage("steCaption_MainWindow");
                bool? result = dialog1.ShowDialog();
                if (result.HasValue)
                {
                    bSuccess = result.Value;
                }
                return (bSuccess);
            }finally
            {
                UpgradeLog.StopLog();
            }
        }

        /// <summary>
        /// Saves the analyzer database to flash and waits for the flash status, in one progress
        /// dialog. It makes no precondition check and opens no upgrade log; either failure returns
        /// false from the task without an error dialog.
        /// </summary>
        public bool SaveToFlashProcedure(IPAddress ipAddress)
        {
            var trace = this.CS3Trace();
            trace.Info(msg => @"Start SaveToFlashProcedure");

            bool bSuccess = false;

            DatabaseManager _databasemanager = new DatabaseManager(ipAddress.ToString());

            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

            ProgressDialog dialog1 = null;
            ProgressDialogViewModel progressViewModel1 = new ProgressDialogViewModel();
            ProgressDialog.BackgroundTask task1 = (worker, vm) =>
            {
                Vm = vm;
                vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveDbToFlash", @"{0} - Save database to flash", ipAddress.ToString());
                vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveDbFlashMessage", "Save database to Flash ...");
                worker.ReportProgress(20);
                bSuccess = _databasemanager.SaveDbToFlash();
                if (!bSuccess)
                {
                    return (false);
                }
                vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveDbFlashWaitMessage", "Save database to Flash. \nWaiting to be ready ...");
                worker.ReportProgress(60);
                bSuccess = _databasemanager.WaitForFlashStatus();
                if (!bSuccess)
                {
                    return (false);
                }
                vm.Caption = ipAddress.ToString();
                vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveToFlashSuccessMessage", "Save to flash finished successful !");
                worker.ReportProgress(100);

                dispatcher.Invoke((Action)(() =>
                {
                    string output = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveToFlashSuccessMessage",
                                                                "Save to flash finished successful !");
                    MessageDialog.Show(MessageDialog.MessageDialogType.TimerOK, output, String.Empty);
                }));

                // Both failures return earlier, so bSuccess is true whenever this point is
                // reached.
                if (bSuccess == true)
                {
                    trace.Info(msg => "SaveToFlashProcedure  successful ");
                }
                else
                {
                    trace.Error(msg => "SaveToFlashProcedure fails !");
                }

                return bSuccess;
            };

            dialog1 = new ProgressDialog(task1, progressViewModel1);
            dialog1.Title = MessageBuilder.BuildMessage("steCaption_MainWindow");
            bool? result = dialog1.ShowDialog();
            // A non-null dialog result takes precedence over the task's bSuccess.
            if (result.HasValue)
            {
                bSuccess = result.Value;
            }
            return (bSuccess);
        }

        public bool SaveVirtualAnalyzerToAmd()
        {
            var trace = this.CS3Trace();
            trace.Info(msg => @"Start SaveVirtualAnalyzerToAmd");

            bool bSuccess = false;

            try
            {
                DatabaseManager _databasemanager = new DatabaseManager("127.0.0.1");

                string filename = "";
                bSuccess = _databasemanager.SaveDbFile(ref filename);
                if (bSuccess == false)
                {
                    return true;
                }

                bSuccess = _databasemanager.SaveLocalAmdFile(filename);
            }
            catch (Exception e)
            {
                trace.LogException(e);
                bSuccess = false;
            }

            if (bSuccess == true)
            {
                trace.Info(msg => "SaveVirtualAnalyzerToAmd  successful ");
            }
            else
            {
                trace.Error(msg => "SaveVirtualAnalyzerToAmd fails !");
            }


            return (bSuccess);
        }

        /// <summary>
        /// Fetches debug log files from the analyzer into the local system folder under the install
        /// path, then has FolderManager assemble and show them. It checks the preconditions but
        /// opens no upgrade log.
        /// </summary>
        public bool GetSysconDebugLog(IPAddress ipAddress)
        {
            var preconditionMsg = string.Empty;
            var trace = this.CS3Trace();
            trace.Info(msg => @"Start GetSysconDebugLog");

            if (!this.CheckPreconditions(out preconditionMsg))
            {
                trace.Error(msg => preconditionMsg);
                MessageDialog.Show(MessageDialog.MessageDialogType.OK, preconditionMsg, String.Empty);
                return (false);
            }

            bool bSuccess = false;

            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

            ConnectionManager connectionmanager = new ConnectionManager(ipAddress.ToString());
            FolderManager foldermanager = new FolderManager();
            Util util = new Util(ipAddress.ToString(), dispatcher);

            eDeviceType eDevType = eDeviceType.eNoDevice;

            ProgressDialog dialog1 = null;
            ProgressDialogViewModel progressViewModel1 = new ProgressDialogViewModel();
            ProgressDialog.BackgroundTask task1 = (worker, vm) =>
            {
                Vm = vm;
                vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_ConnectTo", "Connect to") + @" " + ipAddress.ToString();
                vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_LogonMessage", "Logon to analyzer ...");
                vm.IndeterminedProgress = true;
                worker.ReportProgress(10);

                // FTP setup gates the logon, as in the other procedures; exceptions map to the
                // same two error codes.
                bSuccess = connectionmanager.SetupFtpTransferMode();
                try
                {
                    if (bSuccess)
                    {
                        // Login to analyzer
                        bSuccess = connectionmanager.LogonGC(ref eDevType);
                    }
                }
                catch (System.Xml.XmlException e)
                {
                    trace.LogException(e);
                    util.ReportErrorMessage(eErrMsg.eErrReadSystemInfoXmlCorrupted, eErrMsg.eErrNoError, "");
                    return (false);
                }
                catch (Exception e)
                {
                    trace.LogException(e);
                    util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                    return (false);
                }
                if (!bSuccess)
                {
                    util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                    return (false);
                }

                switch (eDevType)
                {
                    case eDeviceType.eMaxumCompact:
                    case eDeviceType.eMaxumCACSIB:
                    case eDeviceType.eMaxumCIMFull:
                    case eDeviceType.eMaxumEmSNECIM:
                    case eDeviceType.eMaxumCACSIBCIM:
                    case eDeviceType.eMaxumCompactCIM:
                        break;

                    case eDeviceType.eMaxumSRAM:
                    case eDeviceType.eSam:
                    case eDeviceType.eSam3:
                    case eDeviceType.eMaxumSRAMCIM:
                        bSuccess = false;
                        break;
                    default:
                        bSuccess = false;
                        trace.Warn(msg => @"Unknown device or device not supported. Abort GetSysconDebugLog !");
                        break;
                }

                // Open Port21
                bSuccess = connectionmanager.LoginWithPort21();
                // Only a failed Port 21 login stops the task; the file steps after it run whatever
                // they return.
                if (!bSuccess)
                {
                    util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                    return (false);
                }

                vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_GetSysconDebugLog", "{0} - Get debug log from analyzer", ipAddress.ToString());
                bSuccess = connectionmanager.SetProgressDialogPar(worker, vm);

                string installPath = foldermanager.GetInstallPath();
                // The local folder is the install path with "/system/" appended as written.
                string localdebuglocation = installPath + @"/system/";

                // Delete local debuglog files in setuppath folder
                bSuccess = foldermanager.DeleteLocalDebugLogFiles(eDevType, localdebuglocation);

                // Get debuglog files from analyzer
                vm.IndeterminedProgress = false;
                bSuccess = connectionmanager.GetDebugLogFiles(eDevType, localdebuglocation);

                // Merge Files and Show in Notepad
                bSuccess = foldermanager.AssembleAndShowDebugLogFiles(eDevType, localdebuglocation);

                vm.Caption = ipAddress.ToString();

                // Close Port 21/23 connection
                connectionmanager.CloseFtpConnection();

                return (bSuccess);
            };
            dialog1 = new ProgressDialog(task1, progressViewModel1);
            dialog1.Title = MessageBuilder.BuildMessage("steCaption_MainWindow");
            // A non-null dialog result takes precedence over the task's bSuccess.
            bool? result = dialog1.ShowDialog();

            if (result.HasValue)
            {
                bSuccess = result.Value;
            }
            return (bSuccess);
        }

        /// <summary>
        /// Logs on, saves the database to flash, resets the analyzer and closes the connection in
        /// one progress dialog, with no precondition check and no upgrade log. The flash steps are
        /// not checked; only the reset and the close decide the result.
        /// </summary>
        public bool ResetAnalyzer(IPAddress ipAddress)
        {
            var trace = this.CS3Trace();
            trace.Info(msg => @"Start Reset Analyzer");

            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

            bool bSuccess = false;
            ConnectionManager connectionmanager = new ConnectionManager(ipAddress.ToString());
            DatabaseManager databasemanager = new DatabaseManager(ipAddress.ToString());
            Util util = new Util(ipAddress.ToString(), dispatcher);

            eDeviceType eDevType = eDeviceType.eNoDevice;
            eConnectionType eConnType = eConnectionType.eNoConnectionType;

            ProgressDialog dialog1 = null;
            ProgressDialogViewModel progressViewModel1 = new ProgressDialogViewModel();
            ProgressDialog.BackgroundTask task1 = (worker, vm) =>
            {
                Vm = vm;
                // The progress parameters are handed to the connection manager before logon,
                // whereas the other procedures do it just before their transfer step.
                connectionmanager.SetProgressDialogPar(worker, vm);

                vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_ConnectTo", "Connect to") + @" " + ipAddress.ToString();
                vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_LogonMessage", "Logon to analyzer ...");
                vm.IndeterminedProgress = true;

                bSuccess = connectionmanager.SetupFtpTransferMode();

                try
                {
                    if (bSuccess)
                    {
                        bSuccess = connectionmanager.LogonGC(ref eDevType);    // Login to analyzer
                    }

                    // The spinner is turned off right after logon inside the try, so an exception
                    // leaves it on while the error is reported.
                    vm.IndeterminedProgress = false;
                }
                catch (System.Xml.XmlException e)
                {
                    trace.LogException(e);
                    util.ReportErrorMessage(eErrMsg.eErrReadSystemInfoXmlCorrupted, eErrMsg.eErrNoError, "");
                    return (false);
                }
                catch (Exception e)
                {
                    trace.LogException(e);
                    util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                    return (false);
                }
                if (!bSuccess)
                {
                    util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                    return (false);
                }

                // This mapping lists fewer types than the upgrade one; the SIB3 types fall to the
                // default case and keep eNoConnectionType.
                switch (eDevType)
                {
                    case eDeviceType.eMaxumCACSIB:
                    case eDeviceType.eSam:
                    case eDeviceType.eSam3:
                    case eDeviceType.eMaxumCIMFull:
                    case eDeviceType.eMaxumEmSNECIM:
                    case eDeviceType.eMaxumCACSIBCIM:
                        eConnType = eConnectionType.eFtp;
                        break;
                    case eDeviceType.eMaxumCompact:
                    case eDeviceType.eMaxumSRAM:
                    case eDeviceType.eMaxumCompactCIM:
                    case eDeviceType.eMaxumSRAMCIM:
                        eConnType = eConnectionType.eMaxup;
                        break;
                    default:
                        trace.Warn(msg => @"Unknown device or device not supported. Abort Upgrade Procedure !");
                        break;
                }

                // Open Port21
                bSuccess = connectionmanager.LoginWithPort21();
                if (!bSuccess)
                {
                    util.ReportErrorMessage(eErrMsg.eErrLogonFailed, eErrMsg.eErrNoError, "");
                    return (false);
                }

                // Save analyzer db to flash
                vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveDbToFlash", @"{0} - Save database to flash", ipAddress.ToString());
                vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveDbFlashMessage", "Save database to Flash ...");
                worker.ReportProgress(30);
                // The save and wait results are overwritten by the reset below without being
                // checked.
                bSuccess = databasemanager.SaveDbToFlash();
                vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_SaveDbFlashWaitMessage", "Save database to Flash. \nWaiting to be ready ...");
                worker.ReportProgress(60);
                bSuccess = databasemanager.WaitForFlashStatus();

                // Reset analyzer
                vm.Caption = MessageBuilder.BuildMessage("steMessage_Upgrade_ResetAnalyzer", @"{0} - Reset analyzer", ipAddress.ToString());
                vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_ResetGCMessage", "Reset analyzer ...");
                worker.ReportProgress(80);
                vm.IndeterminedProgress = true;
                // ResetDevice gets the device type; the 3-second sleep runs before its result is
                // checked, whether or not it succeeded. A failure reports eErrUnknown.
                bSuccess = connectionmanager.ResetDevice(eDevType);
                System.Threading.Thread.Sleep(3000);
                vm.IndeterminedProgress = false;
                if (!bSuccess)
                {
                    util.ReportErrorMessage(eErrMsg.eErrUnknown, eErrMsg.eErrNoError, "");
                    return (false);
                }

                vm.Message = MessageBuilder.BuildMessage("steMessage_Upgrade_CloseConnectionMessage", "Closing connection to analyzer ...");
                worker.ReportProgress(100);
                // Progress is set to 100 directly as well as through ReportProgress.
                vm.Progress = 100;

                // Close connection
                if (eConnType == eConnectionType.eFtp)
                {
                    bSuccess = connectionmanager.CloseFtpConnection();
                }
                else if (eConnType == eConnectionType.eMaxup)
                {
                    bSuccess = connectionmanager.CloseMaxupConnection();
                }
                else
                {
                    trace.Error(msg => @"Unknown connection type to close !");
                }

                return (bSuccess);
            };



            dialog1 = new ProgressDialog(task1, progressViewModel1);
            dialog1.Title = MessageBuilder.BuildMessage("steCaption_MainWindow");
            bool? result = dialog1.ShowDialog();
            if (result.HasValue)
            {
                bSuccess = result.Value;
            }

            return (bSuccess);
        }

        /// <summary>
        /// Reads and writes the ActiveFtpMode application setting; the setter calls SaveEx right
        /// after assigning the new value.
        /// </summary>
        public bool ActiveFtpMode
        {
            get
            {
                return (Properties.Settings.Default.ActiveFtpMode);
            }
            set
            {
                Properties.Settings.Default.ActiveFtpMode = value;
                Properties.Settings.Default.SaveEx();
            }
        }
    }
}
