/*
 * Drives the network main window. The presenter creates the main view, registers itself in the
 * container as IMainPresenterService, and adds File menu items for opening, saving and closing a
 * local database. It also adds Tools items for the data-logger service, group import, analyzer
 * upgrades and settings. The open, save-as and close commands enable themselves according to
 * whether the virtual analyzer is reachable, so LocalDatabaseChanged must run after each open or
 * close to make the menus re-query that state. OpenAnalyzerEvent requests are handed to the nested
 * launcher, which starts the portal process for the analyzer's address.
 */
namespace Siemens.MelveTra.GC.PresentationLogic
{
    using Siemens.MelveTra.Common.SwKeyDotNet;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.DataAccess.LocalDataAccess;
    using Siemens.MelveTra.GC.Model;
    using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
    using Siemens.MelveTra.GC.PresentationLogic.Events;
    using Siemens.MelveTra.GC.PresentationLogic.Properties;
    using Siemens.MelveTra.GC.PresentationLogic.Views;
    using Siemens.MelveTra.GC.Upgrade;
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Presentation.Commands;
    using Microsoft.Practices.Composite.UnityExtensions;
    using Unity;
    using Microsoft.Win32;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Windows;
    using System.Windows.Controls;
    using UiBase;
    
    public class NetworkPresenter :  IMainPresenterService
    {

        #region Fields
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// The open, save-as and close commands are kept as fields, unlike the Tools commands,
        /// because LocalDatabaseChanged must raise CanExecuteChanged on each of them.
        /// </summary>
        private readonly DelegateCommand OpenLocalDatabaseCmd;
        private readonly DelegateCommand SaveLocalDatabaseAsCmd;
        private readonly DelegateCommand CloseLocalDatabaseCmd;
        private readonly DelegateCommand NetworkSettingsCmd;
        private readonly NetworkMainView _mainView;
        #endregion

        #region Constructed
        public NetworkPresenter(IEventAggregator eventAggregator, IUnityContainer container)
        {
            _eventAggregator = eventAggregator;
            _mainView = new NetworkMainView(eventAggregator);
            _mainView.Loaded+= _mainView_Loaded;

            OpenLocalDatabaseCmd = new DelegateCommand(OpenDatabaseExec, OpenDatabaseCanExec);
            SaveLocalDatabaseAsCmd = new DelegateCommand(SaveLocalDatabaseAsExec, SaveLocalDatabaseAsCanExec);
            CloseLocalDatabaseCmd = new DelegateCommand(CloseDatabaseExec, CloseDatabaseCanExec);
            NetworkSettingsCmd = new DelegateCommand(NetworkSettingsExec);

            // Registering this instance means that anything resolving IMainPresenterService from
            // this container, such as NetworkSettingsExec, gets this presenter. Registration
            // happens when NetworkModule is constructed, so it is in place before Initialize runs.
            container.RegisterInstance(typeof(IMainPresenterService), this);
        }

        void _mainView_Loaded(object sender, RoutedEventArgs e)
        {
            //PostVirtualAnalyzerInfo because the Service to Gui connection is now established.
            VirtualAnalyzerTools.PostVirtualAnalyzerInfo();
        }

        #endregion

        public UserControl View { get { return _mainView; } }

        #region Methods
        internal void Initialize()
        {
           var event1 = _eventAggregator.GetEvent<ActionAvailableEvent>();

            // Menus are added only when a shell is available. The OpenAnalyzerEvent subscription
            // and the first command refresh below run either way.
            IExtendedShellService shellService = WindowContextHelper.GetShell();
            string menuId;
            if (shellService != null)
            {
                // file menu
                menuId = "steMenu_File";
                // file/open
                shellService.MenuService.AddMenu(
                    string.Format("{0}:150/{1}:100", menuId, "steMenu_File_OpenLocalDb"),
                    OpenLocalDatabaseCmd);

                // Both File entries share OpenLocalDatabaseCmd. This second one passes false as
                // its parameter, so OpenDatabaseExec opens the file without loading database
                // scripts.
                var menu = shellService.MenuService.AddMenu(
                    string.Format("{0}:150/{1}:101", menuId, "steMenu_File_OpenLocalDbNoScripts"),
                    OpenLocalDatabaseCmd);
                menu.CommandParameter = false;

                // file/save as
                shellService.MenuService.AddMenu(
                    string.Format("{0}:150/{1}:105", menuId, "steMenu_File_SaveLocalDbAs"),
                    SaveLocalDatabaseAsCmd);

                // file/close
                shellService.MenuService.AddMenu(
                    string.Format("{0}:150/{1}:110", menuId, "steMenu_File_CloseLocalDb"),
                    CloseLocalDatabaseCmd);
                
                // tool menu
                menuId = "steMenu_Tools";


                // tool/Start Dataloger Service
                shellService.MenuService.AddMenu(
                    string.Format("{0}:200/{1}:10", menuId, "steMenu_Tools_StartDataloggerService"), 
                    new DelegateCommand(StartDataLoggerServiceCommandExecute, CommandCanExecute));

                // tool/Configure Datalogger
                shellService.MenuService.AddMenu(
                    string.Format("{0}:200/{1}:15", menuId, "steMenu_Tools_ConfigureDatalogger"), 
                    new DelegateCommand(ConfigureDataLoggerCommandExecute, CommandCanExecute));
                
                // Separator
                shellService.MenuService.AddSeparator(string.Format("{0}:200/---:19", menuId));

                // tool/Import Groups
                shellService.MenuService.AddMenu(
                    string.Format("{0}:200/{1}:800", menuId, "steMenu_Tools_ImportGroupsFromSM"), 
                    new DelegateCommand(ImportGroupsCommandExecute, CommandCanExecute));

                // tool/Upgrade 
                shellService.MenuService.AddMenu(
                    string.Format("{0}:200/{1}:900", menuId, "steMenu_Tools_UpgradeAnalyzer"),
                    new DelegateCommand(UpgradeCommandExecute, CommandCanExecute));

                // tool/UpgradBootloader
                if (Settings.Default.ShowUpgradeBootloader)
                {
                    // This is the only menu item that depends on a user setting. Like the plain
                    // upgrade item, it asks for an address through GetIpAddress.
                    shellService.MenuService.AddMenu(
                        string.Format("{0}:200/{1}:901", menuId, "steMenu_Tools_UpgradeByBootloader"),
                        new DelegateCommand(UpgradeByBootloaderCommandExecute, CommandCanExecute));
                }

                // tool/Settings 
                shellService.MenuService.AddMenu(
                    string.Format("{0}:200/{1}:999", menuId, "steMenu_Tools_Settings"),
                    NetworkSettingsCmd);
            }

            //open portal window und analyzer from external program
            var openAnalyzerEvent= _eventAggregator.GetEvent<OpenAnalyzerEvent>();
            // With Prism's default subscription options, the handler runs on the thread that
            // publishes the event.
            openAnalyzerEvent.Subscribe(this.OpenAnalyzerEventHandler);

            // Initial refresh, so the File commands reflect whether a virtual analyzer is already
            // reachable at startup.
            LocalDatabaseChanged();
        }

        public void OpenAnalyzerEventHandler(OpenAnalyzerEventArgument arg)
        {
            // A new launcher is created for each request. It keeps no state between calls.
            var gcControlLauncher = new LaunchExternal();
            gcControlLauncher.launchGcControlProcess(arg.AnalyzerInfo);    
        }

        private void StartDataLoggerServiceCommandExecute(object o)
        {
            string arguments = string.Empty;
            Process extProc = new Process();

            // The path is the install folder plus the Services subfolder and the data-logger
            // executable. The process starts with empty arguments and is not waited for.
            string portalExeFilePath = FileHelper.GetInstallPath() + "\\Services" + @"\GasChromDataLogger.exe";
            extProc.StartInfo = new ProcessStartInfo(portalExeFilePath, arguments);
            extProc.Start();
        }

        private void ConfigureDataLoggerCommandExecute(object o)
        {

            // The dialog is shown modally, without an owner window set.
            ConfigureDataLoggerDialog dlg = new ConfigureDataLoggerDialog();
            dlg.ShowDialog();
        }

        private void UpgradeCommandExecute(object o)
        {
            // GetIpAddress returns null when the dialog is cancelled or gives no address. In that
            // case no upgrade starts.
            IPAddress ipAddress = this.GetIpAddress("steCaption_UpgradeAnalyzerDialog");
            //start the Upgrade procedure
            if (ipAddress != null)
            {
                MainProc mProc = new MainProc();
                mProc.UpgradeProcedure(ipAddress);
            }
        }

        private void UpgradeByBootloaderCommandExecute(object o)
        {
            // Same dialog flow as UpgradeCommandExecute, but this one runs the bootloader
            // procedure instead.
            IPAddress ipAddress = this.GetIpAddress("steCaption_UpgradeByBootloaderDialog");
            //start the Upgrade procedure
            if (ipAddress != null)
            {
                MainProc mProc = new MainProc();
                mProc.BtlProcedure(ipAddress);
            }
        }

        private IPAddress GetIpAddress(string dialogTitelId)
        {
            AddAnalyzerInfoDialog dialog = new AddAnalyzerInfoDialog();
            string defaultIpAddress = "0.0.0.0";
            AddAnalyzerInfoViewModel dialogModel = new AddAnalyzerInfoViewModel(defaultIpAddress);
            dialogModel.DialogTitle = MessageBuilder.BuildMessage(dialogTitelId);
            dialogModel.DialogHelpKeyword = "";

            // The handler is declared before it is assigned, so the lambda can unsubscribe itself.
            // On the first RequestClose it detaches and closes the dialog, which ends ShowDialog.
            EventHandler handler = null;
            handler = (sender, e) =>
                          {
                              dialogModel.RequestClose -= handler;
                              dialog.Close();
                          };
            dialogModel.RequestClose += handler;

            dialog.DataContext = dialogModel;
            dialog.ShowDialog(WindowContextHelper.GetShell());

            if (dialogModel.Ok && dialogModel.Address != null)
            {
                return dialogModel.Address;
            }
            else
            {
                return null;
            }
        }

        private void ImportGroupsCommandExecute(object o)
        {
            // The importer is given the main view's view model to work on.
            NetworkGroupsImporter nwg = new NetworkGroupsImporter(_mainView.ViewModel);
            nwg.DoImport();
        }

        /// <summary>
        /// Shared by every Tools command except settings, which has no CanExecute at all, so all of
        /// these items stay enabled.
        /// </summary>
        private bool CommandCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// Open is enabled only while no virtual analyzer is reachable. Save-as and close use the
        /// opposite test, so at any one check either open or the other two are enabled.
        /// </summary>
        private bool OpenDatabaseCanExec(object arg)
        {
            if (VirtualAnalyzerTools.VirtualAnalyzerReachable())
            {
                //already opened
                return false;
            }

            return true;
        }

        /// <summary>
        /// obj is null from the first File entry, which keeps scripts on, and false from the "no
        /// scripts" entry. A non-bool parameter also keeps the default of true.
        /// </summary>
        private void OpenDatabaseExec(object obj)
        {
            bool loadDbScripts = true;
            //we need one or as optional parameter to 
            //start up without loading database scripts in debug mode

            if(obj != null && obj is bool)
            {
                loadDbScripts = (bool) obj;
            }

            OpenLocalDatabase(loadDbScripts);
            // Enablement is refreshed after every attempt, even if no file was chosen or opening
            // failed, because OpenLocalDatabase catches its own exceptions.
            LocalDatabaseChanged();
        }

        private void LocalDatabaseChanged()
        {
            // Makes the bound menu items re-query OpenDatabaseCanExec, SaveLocalDatabaseAsCanExec
            // and CloseDatabaseCanExec.
            OpenLocalDatabaseCmd.RaiseCanExecuteChanged();
            SaveLocalDatabaseAsCmd.RaiseCanExecuteChanged();
            CloseLocalDatabaseCmd.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Lets the user pick an existing database file and starts it as the local virtual analyzer
        /// process, which is stored in ApplicationContext. Afterwards it posts analyzer info. Any
        /// exception is shown in a critical dialog with a read-only hint instead of being passed
        /// on.
        /// </summary>
        private void OpenLocalDatabase(bool loadDbScripts)
        {
            string fileName = null;
            
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Title = MessageBuilder.BuildMessage("steHeader_FileSelectBox_OpenDbFile", "Open Database File");
                
                // The filter lists *.amd and *.dat first and falls back to all files. The labels
                // come from message resources, with English text as the fallback.
                fileDialog.Filter = string.Format(
                    "{0} (*.amd, *.dat)|*.amd;*.dat|{1} (*.*)|*.*",
                    MessageBuilder.BuildMessage("steFilter_FileSelectBox_DatabaseFiles", "Database files"),
                    MessageBuilder.BuildMessage("steFilter_FileSelectBox_AllFile", "All Files"));

                fileDialog.CheckFileExists = true;

                if (fileDialog.ShowDialog() == true)
                {
                    fileName = fileDialog.FileName;
                    ApplicationContext appCtxt = ApplicationContext.Instance;
                    appCtxt.LocalDatabaseProcess = VirtualAnalyzerTools.OpenAMDFileAsLocalDatabase(
                                    fileName, loadDbScripts, 0);
                    
                    // Cuts the file name down to its last part; for example, C:\Data\plant.amd
                    // becomes plant.amd. A name without a backslash stays as it is.
                    if (fileName.Contains("\\"))
                    {
                        fileName = fileName.Substring(1 + fileName.LastIndexOf('\\'));
                    }
                    // Reached only when a file was chosen and opening did not throw.
                    VirtualAnalyzerTools.PostVirtualAnalyzerInfo();
                }
            }
            catch (Exception ex)
            {
                MessageDialog.Show(MessageDialog.MessageDialogType.Critical,
                                   ex.GetType().ToString(),
                                   ex.Message +
                                   MessageBuilder.BuildMessage("steMessage_Error_DbFileProbablyReadOnly") );
            }
        }

        /// <summary>
        /// Close is enabled only while a virtual analyzer is reachable.
        /// </summary>
        private bool CloseDatabaseCanExec(object arg)
        {
            if (VirtualAnalyzerTools.VirtualAnalyzerReachable())
            {
                //already opened
                return true;
            }

            return false;
        }

        private void CloseDatabaseExec(object obj)
        {
            CloseLocalDatabase();
            LocalDatabaseChanged();
        }

        /// <summary>
        /// Asks for confirmation first. If this application hosts the database, it stops that
        /// process; otherwise it asks again and closes all local databases. Both paths then post
        /// analyzer info with true. Unlike opening, exceptions here are logged and passed on.
        /// </summary>
        private void CloseLocalDatabase()
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info(msg => "Begin");
            

            try
            {
                ApplicationContext appCtxt = ApplicationContext.Instance;
                    {
                        MessageBoxResult r = MessageDialog.Show(
                            MessageDialog.MessageDialogType.Question,
                            MessageBuilder.BuildMessage("steDialog_CloseLocalDbWarning",
                                                        "You are about to stop a running virtual analyzer. This might be used by different applications. Any unsaved data will be lost. To store the current state of the virtual analyzer you have to use 'File/Save Local Database as ..."),
                            null);
                        // Only Cancel aborts at this first prompt; any other result carries on.
                        if (r == MessageBoxResult.Cancel)
                        {
                            return;
                        }

                        if(appCtxt.IsHostingLocalDatabase)
                        {
                            VirtualAnalyzerTools.CloseLocalDatabase(appCtxt.LocalDatabaseProcess);
                            // Cleared so the context no longer refers to the stopped process.
                            appCtxt.LocalDatabaseProcess = null;
                        }
                        else
                        {
                            r = MessageDialog.Show(
                                MessageDialog.MessageDialogType.Question,
                                MessageBuilder.BuildMessage("steDialog_CloseExternallyStartedLocalDatabase",
                                    "Close all external Databases?"),
                                null);
                            // At this second prompt anything other than OK aborts, the reverse of
                            // the check on the first prompt.
                            if(r == MessageBoxResult.OK)
                            {
                                VirtualAnalyzerTools.CloseAllLocalDatabases();
                            }
                            else
                            {
                                return;
                            }
                        }

                        VirtualAnalyzerTools.PostVirtualAnalyzerInfo(true);
                    }
            }
            catch (Exception ex)
            {
                trace.LogException(ex);
                // throw; keeps the original stack trace. When an exception is thrown, the closing
                // "End" trace is never written.
                throw;
            }
            trace.Info(msg => "End");
        }

        /// <summary>
        /// IMainPresenterService members this presenter does not provide return null here, as do
        /// NavigationService and GetContentPage further down.
        /// </summary>
        public UserControl GetUserControl()
        {
            return null;
        }

        public WindowContext GetWindowContext()
        {
            // Returns null when the view's DataContext is not a WindowContext, because the as cast
            // yields null in that case.
            return _mainView.DataContext as WindowContext;
        }

        public Window GetParentWindow()
        {
            return WindowContextHelper.GetShell();
        }

        public void StartupComplete()
        {
            // NetworkModule calls this last in its Initialize.
            WindowContextHelper.GetShell().StartupComplete();
        }

        public INavigationService NavigationService { get { return null; } }

        /// <summary>
        /// Starts the portal process for an analyzer and holds native helpers for restoring and
        /// focusing a window.
        /// </summary>
        private class LaunchExternal
        {
            [System.Runtime.InteropServices.DllImport("user32.dll")] private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
            [System.Runtime.InteropServices.DllImport("user32.dll")] public static extern bool SetForegroundWindow(IntPtr hWnd);

            private static void showWindow(IntPtr pWndHandle)
            {
                // Restore minimized window and bring in foreground.
                ShowWindow(pWndHandle, 1);
                SetForegroundWindow(pWndHandle);
            }

            /// <summary>
            /// Rejects non-localhost addresses while the software key test has not passed, showing
            /// a demo-mode warning. Otherwise it starts the portal executable from the install
            /// folder, with the install folder as working directory, or warns with the missing
            /// path. A null analyzer does nothing, and any exception ends in a critical dialog.
            /// </summary>
            public void launchGcControlProcess(GcAnalyzerInfo analyzer)
            {
                try
                {
                    if (analyzer != null)
                    {
                        bool alreadyRunning = false;

                        var ipAddressString = analyzer.Address.ToString();
                        if (ipAddressString != null && !SwKeyTest.SwKeyPassed && !IpAddressHelper.IsLocalhostAddress(ipAddressString))
                        {
                            MessageDialog.Show(MessageDialog.MessageDialogType.Warning,
                                               MessageBuilder.BuildMessage("steCaption_License_NotSupportedInDemoMode",
                                                                           "Not supported in DEMO mode."),
                                               string.Empty);
                            return;
                        }

                        if (!alreadyRunning)
                        {
                            string arguments = string.Concat("/analyzer:", analyzer.Address);

                            Process extProc = new Process();

                            string portalExeFilePath = FileHelper.BuildPath(
                                FileHelper.GetInstallPath(), "GasChromPortal.exe");
                            if (File.Exists(portalExeFilePath))
                            {
                                extProc.StartInfo = new ProcessStartInfo(portalExeFilePath, arguments);
                                extProc.StartInfo.WorkingDirectory = FileHelper.GetInstallPath();
                                extProc.Start();
                            }
                            else
                            {
                                string title = MessageBuilder.BuildMessage("steMessage_AnaylzerConnectionFailed", "Unable to connect to Analyzer");
                                string message = MessageBuilder.BuildMessage("steMessage_CanNotFindFile", "Can not find file '{0}'");
                                MessageDialog.Show(MessageDialog.MessageDialogType.Warning, title, message, portalExeFilePath);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageDialog.Show(MessageDialog.MessageDialogType.Critical,
                                       ex.GetType().ToString(),
                                       ex.Message + MessageBuilder.BuildMessage("steMessage_Error_NoLocalDbRunning"));
                }
            }
        }

        private void SaveLocalDatabaseAsExec(object o)
        {
            MainProc mProc = new MainProc();
            // This command is enabled only while the virtual analyzer is reachable; MainProc
            // carries out the actual save.
            mProc.SaveVirtualAnalyzerToAmd();
        }

        private bool SaveLocalDatabaseAsCanExec(object o)
        {
            if (VirtualAnalyzerTools.VirtualAnalyzerReachable())
            {
                //already opened
                return true;
            }

            return false;
        }

        private void NetworkSettingsExec(object obj)
        {
            NetworkSettingsDialog dlg = new NetworkSettingsDialog();
            // Resolves the presenter registered in the constructor, normally this same instance,
            // so the dialog is owned by the shell window.
            IMainPresenterService mainPresenter = UnityProvider.Container.Resolve<IMainPresenterService>();
            dlg.Owner = mainPresenter.GetParentWindow();
            dlg.ShowDialog();
        }


        #region IMainPresenter implementation
        public FrameworkElement GetContentPage(KnownViewTypes viewType, string nodeId)
        {
            // No content page is supplied for any view type or node.
            return null;
        }
        #endregion
        #endregion

    }
}
