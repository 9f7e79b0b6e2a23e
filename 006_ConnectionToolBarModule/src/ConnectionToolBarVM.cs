/*
 * View model behind the connection toolbar. It holds the address text, revalidates it on every
 * change, and exposes a sorted copy of the application's analyzer list for the drop-down. The
 * connect command parses the text and refuses addresses that IsLocalhostAddress rejects unless the
 * software key test passed. It then asks about unsaved changes, saves the typed address and
 * connects through ContextMediator. The open command loads a database file into a local process
 * and connects to the loopback address. After any connection change the text is synced to the
 * matching analyzer, and on exit the local process is killed.
 */
using System.Collections.ObjectModel;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using System.Net;
using System.Windows.Media;
using System.Linq;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Collections.Generic;
using System;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using ConnectionToolBarModule.Properties;
using System.Windows;
using Siemens.MelveTra.GC.ModelInterop;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.DbFileLoader;
using Microsoft.Win32;
using Siemens.MelveTra.Common.SwKeyDotNet;


namespace ConnectionToolBarModule
{
    public class ConnectionToolBarVM : INPC
    {
        #region Fields

        private const string LOCALHOST = "localhost";
        /// <summary>
        /// Set at the end of LoadSettings; StoreSettings writes the saved address only once this is
        /// true.
        /// </summary>
        private bool _loaded = false;
        private ObservableCollection<GcAnalyzerInfo> _analyzerInfoList;
        private string _currentIpText;
        private bool _isValidIpAddress;
        private Brush _foregroundBrush;
        /// <summary>
        /// Orders analyzers by address in ReloadAnalyzerList.
        /// </summary>
        private IpAddressComparer _ipAddrComparer = new IpAddressComparer();
        /// <summary>
        /// Set by OpenDbFile; ApplicationExit kills the process it holds.
        /// </summary>
        private LocalRtrdbProcessInfo _localRtrdbInfo;
        /// <summary>
        /// Bound through LoadDbScript and passed to DbFileLoader.LoadDbFile when a file is opened.
        /// </summary>
        private bool _loadDbScript = true;

        #endregion

        #region Constructor

        public ConnectionToolBarVM()
        {
            // Runs before the commands exist, so EvalIpText, triggered by setting CurrentIpText,
            // skips RaiseCanExecuteChanged through its null checks while still storing the initial
            // validity.
            LoadSettings();
            ReloadAnalyzerList();


            // Keeps CurrentIpText in step with connections made elsewhere in the application.
            ContextMediator.Instance.PostConnectionChanged += new EventHandler(Instance_PostConnectionChanged);

            // Cleanup
            Application.Current.Exit += ApplicationExit;

            #region Connect command

            ConnectCommand = 
                        new DelegateCommand(
                                    x =>
                                        {
                                           
                                            #region get and parse the ip address

                                            ///First replace string by something that can be parsed:
                                            string inText = CurrentIpText.ToLowerInvariant();
                                            // Example: "LocalHost" lowercases to "localhost" and
                                            // becomes 127.0.0.1. Other text, host names included,
                                            // must parse as an IP literal, or the command returns
                                            // without any message.
                                            if (LOCALHOST.Equals(inText))
                                            {
                                                inText = "127.0.0.1";
                                            }

                                            IPAddress ipAddress = null;
                                            bool parseOk = IPAddress.TryParse(inText, out ipAddress);
                                            if (!parseOk)
                                            {
                                                return;
                                            }

                                            #endregion

                                            #region Check for demo mode

                                            // The normalized string is tested, so without a passed
                                            // software key only addresses that IpAddressHelper
                                            // accepts as local go further; any other address shows
                                            // the demo-mode notice.
                                            string ipTextAfterParse = ipAddress.ToString();
                                            if (ipTextAfterParse != null && !SwKeyTest.SwKeyPassed && !IpAddressHelper.IsLocalhostAddress(ipTextAfterParse))
                                            {
                                                MessageDialog.Show(MessageDialog.MessageDialogType.Information, MessageBuilder.BuildMessage("steCaption_License_NotSupportedInDemoMode", "Not supported in DEMO mode."), string.Empty);
                                                return;
                                            }

                                            #endregion


                                            // Placed after validation, so the user is not asked
                                            // about unsaved changes for an address that would be
                                            // refused anyway.
                                            bool canDisconnect = DisconnectAllowed();
                                            if (!canDisconnect)
                                            {
                                                return;
                                            }



                                            #region Connect

                                            if (ipAddress != null)
                                            {
                                                // The address is saved before connecting, so it is
                                                // kept even if the connection then fails.
                                                StoreSettings();
                                                ConnectToDatabase(ipAddress.ToString(), -1);

                                            }

                                            #endregion

                                        },
                                    x =>
                                            {
                                                // Mirrors IsValidIpAddress, which EvalIpText updates
                                                // and announces with RaiseCanExecuteChanged.
                                                return IsValidIpAddress;
                                            }
                                    );

            #endregion

            #region Open Database File command

            OpenCommand = new DelegateCommand(
                                    x =>
                                        {
                                            // Opening a file replaces the current connection, so
                                            // the same save/undo prompt as connect runs first. The
                                            // command itself is always executable.
                                            bool canDisconnect = DisconnectAllowed();
                                            if (!canDisconnect)
                                            {
                                                return;
                                            }

                                            OpenDbFile();
                                        },
                                    x =>
                                            {
                                                return true;
                                            }
                                    );

            #endregion
        }

        /// <summary>
        /// A non-empty StartupConnection application property takes priority over the saved
        /// address. Either assignment runs validation through the CurrentIpText setter.
        /// </summary>
        private void LoadSettings()
        {
            string startupAdress = GetCommandLineAddress();
            if (startupAdress != null)
            {
                CurrentIpText = startupAdress;
            }
            else
            {
                CurrentIpText = Settings.Default.ConnectionToolbarCurrentIp;
            }
            _loaded = true;
        }
        /// <summary>
        /// Returns null when there is no Application, or when the property is missing, not a
        /// string, or empty.
        /// </summary>
        private string GetCommandLineAddress()
        {
            string startupAddress = null;
            Application current = Application.Current;
            if (current != null)
            {
                string connection = current.Properties["StartupConnection"] as string;
                if (!string.IsNullOrEmpty(connection))
                {
                    startupAddress = connection;
                }
            }
            return startupAddress;
        }

        /// <summary>
        /// Persists the text as typed, so "localhost" is stored as "localhost", not as 127.0.0.1.
        /// </summary>
        private void StoreSettings()
        {
            if (_loaded)
            {
                Settings.Default.ConnectionToolbarCurrentIp = CurrentIpText;
                Settings.Default.SaveEx();
            }
        }

        private bool DisconnectAllowed()
        {
            // An executable SaveAll command is taken to mean there are unsaved changes.
            bool dataChanged = BaseCompositeCommands.SaveAllCommand.CanExecute(null);
            // There are some unsaved changes: Ask the user if they should be saved now

            if (dataChanged)
            {
                // Yes saves everything and No undoes globally; both then defer to
                // CanConnectionChange. Cancel, or closing the box, returns false and aborts the
                // caller.
                var result = MessageBox.Show(WindowContextHelper.GetShell(),
                "Do you want to save the recent changes.",
                null, MessageBoxButton.YesNoCancel);

                if (result == MessageBoxResult.Yes)
                {
                    // Save All
                    BaseCompositeCommands.SaveAllCommand.Execute(null);
                    return ContextMediator.Instance.CanConnectionChange();

                }
                else if (result == MessageBoxResult.No)
                {
                    // Undo all changes
                    BaseCompositeCommands.GlobalUndoCommand.Execute(null);
                    return ContextMediator.Instance.CanConnectionChange();
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // With no pending changes, only the mediator decides.
                bool CanDisconnect = ContextMediator.Instance.CanConnectionChange();
                return CanDisconnect;
            }
        }

        private void Instance_PostConnectionChanged(object sender, EventArgs e)
        {
            SetCurrentConnectionOnCollectionView();
        }

        #endregion



        #region Methods

        private void SetCurrentConnectionOnCollectionView()
        {
            // Wraps the mediator's current connection to read its IP address string.
            ConnectionHandle newCon = new ConnectionHandle(ContextMediator.Instance.Connection);


            if (newCon != null)
            {
                GcAnalyzerInfoList collection = ApplicationContext.Instance.AnalyzerInfoList;
                // Matches on the address's string form. With no match, CurrentIpText is left as it
                // is.
                var analyzerInfo = collection.FirstOrDefault(p => p.Address.ToString() == newCon.IpAddress);

                if (analyzerInfo != null)
                {
                    CurrentIpText = analyzerInfo.Address.ToString();
                }

            }
        }

        internal void ReloadAnalyzerList()
        {
            // Copies the shared list, orders it with IpAddressComparer and publishes it as a new
            // ObservableCollection. The binding is then replaced through a single property change.
            List<GcAnalyzerInfo> l = new List<GcAnalyzerInfo>();
            foreach (var item in ApplicationContext.Instance.AnalyzerInfoList)
            {
                l.Add(item);
            }

            var sortList = l.OrderBy(p => p.Address, _ipAddrComparer);

            AnalyzerInfoList = new ObservableCollection<GcAnalyzerInfo>(sortList);

        }
        #endregion

        #region Properties

        public ObservableCollection<GcAnalyzerInfo> AnalyzerInfoList
        {
            get { return _analyzerInfoList; }
            set { SetField(ref _analyzerInfoList, value, "AnalyzerInfoList"); }
        }

        public string CurrentIpText
        {
            get { return _currentIpText; }
            // Every assignment, including from LoadSettings and the post-connection sync,
            // revalidates the text and recolours it.
            set { SetField(ref _currentIpText, value, "CurrentIpText"); EvalIpText(); }
        }

        public bool IsValidIpAddress
        {
            get { return _isValidIpAddress; }
            set
            {
                SetField(ref _isValidIpAddress, value, "IsValidIpAddress");
            }
        }

        public bool LoadDbScript
        {
            get { return _loadDbScript; }
            set { SetField(ref _loadDbScript, value, "LoadDbScript"); }
        }
        #endregion

        private void EvalIpText()
        {
            if (_currentIpText != null && _currentIpText.Length > 0)
            {


                //First replace string by something that can be parsed:
                string inText = CurrentIpText.ToLowerInvariant();
                if (LOCALHOST.Equals(inText))
                {
                    inText = "127.0.0.1";
                }

                IPAddress ipAddress;
                if (IPAddress.TryParse(inText, out ipAddress))
                {
                    IsValidIpAddress = true;
                    this.ForegroundBrush = Brushes.Green;

                    if (ConnectCommand != null)
                    {
                        ConnectCommand.RaiseCanExecuteChanged();
                    }


                    // Returning here skips the invalid branch below.
                    return;
                }
            }

            IsValidIpAddress = false;
            this.ForegroundBrush = Brushes.Red;
            if (ConnectCommand != null)
            {
                ConnectCommand.RaiseCanExecuteChanged();
            }
        }

        public Brush ForegroundBrush
        {
            get { return _foregroundBrush; }
            set { SetField(ref _foregroundBrush, value, "ForegroundBrush"); }
        }

        public DelegateCommand ConnectCommand { get; private set; }

        public DelegateCommand OpenCommand { get; private set; }

        #region Connection related methods

        /// <summary>
        /// Re-parses the string and registers the address in ApplicationContext's analyzer list
        /// before connecting, so it appears on the next reload even if the connect fails. An error
        /// dialog is shown only when a failed connect returns non-empty error text.
        /// </summary>
        private void ConnectToDatabase(string ipAddressString, int dbPort, bool? pbRequired = null)
        {
            //Connect
            IPAddress ipAddress = null;
            bool parseOk = IPAddress.TryParse(ipAddressString, out ipAddress);
            if (parseOk)
            {
                AdhAwareAddress aaIpAddress = new AdhAwareAddress(ipAddress);
                ApplicationContext.Instance.AddAnalyzerInfo(aaIpAddress);

                #region Connect To DataBase

                string errorText = string.Empty;
                bool cswConnectOk = ContextMediator.Instance.Connect(ipAddressString, out errorText);

                if (!cswConnectOk && !string.IsNullOrEmpty(errorText))
                {
                    MessageDialog.Show(MessageDialog.MessageDialogType.Error, "steMessage_Error_ConnectionFailed", errorText);

                }

                #endregion


            }
            else
            {
                //Error
                string errorText = "Invalid address";
                MessageDialog.Show(MessageDialog.MessageDialogType.Error, "steMessage_Error_ConnectionFailed", errorText);
            }
        }

        private void OpenDbFile()
        {
            //Open OpenFileDialog
            // Configure open file dialog box
            CS3Trace trace = this.CS3Trace();
            trace.Info();

            var dlg = new OpenFileDialog();
            dlg.Title = "Open Database File";
            dlg.Filter = "Database files (*.amd;*.dat)|*.amd;*.dat|All files (*.*)|*.*"; // Filter files by extension
            dlg.CheckFileExists = true;

            // Show open file dialog box
            var result = dlg.ShowDialog();

            if (result == true)
            {
                try
                {
                    // When the current analyzer is on loopback, the mediator is marked as about to
                    // close while the file loads. The finally block clears the flag whether
                    // loading succeeds or throws.
                    if (WindowContext.Instance.CurrentAnalyzer != null && IPAddress.IsLoopback(WindowContext.Instance.CurrentAnalyzer.IpAddress))
                    {
                        ContextMediator.Instance.SetAboutToClose(true);
                    }

                    // The returned process info is kept so ApplicationExit can kill the process
                    // later.
                    _localRtrdbInfo = DbFileLoader.LoadDbFile(dlg.FileName, true, LoadDbScript, false);

                    // Connects over loopback to the database just loaded.
                    ConnectToDatabase("127.0.0.1", _localRtrdbInfo.DbPort);
                }
                catch (Exception ex)
                {

                    // Failures from either loading or connecting end up here and are shown with
                    // the exception.
                    MessageDialog.ShowError(ex, MessageBuilder.BuildMessage("steMessage_CouldntCloseLocalDb"));
                    return;
                }
                finally
                {
                    ContextMediator.Instance.SetAboutToClose(false);
                }




            }
        }
        #endregion

        /// <summary>
        /// Kills the process started by OpenDbFile, if any, and waits one second before terminating
        /// the PB process.
        /// </summary>
        private void ApplicationExit(object sender, ExitEventArgs e)
        {
           
              if (_localRtrdbInfo != null && _localRtrdbInfo.LocalRtrdbProcess!= null)
              {

                  _localRtrdbInfo.LocalRtrdbProcess.Kill();
                TimeSpan ts = new TimeSpan(0, 0, 1);
              System.Threading.Thread.Sleep(ts);
              }

            PbConnection.TerminatePBProcess(true);
        }



    }
}
