/*
 * Implements the application's main WPF window and registers it in the Unity container as
 * IExtendedShellService and IMenuService, so plugins reach the menu, toolbar tray and status bar
 * through it. The save, undo, refresh and close commands bound here work on the current analyzer
 * in the shared WindowContext singleton. Each first publishes a RequestEndEditEvent so open
 * editors commit their input, then saves, undoes or reconnects the analyzer inside a busy scope.
 * Menu items come from "/"-separated "caption:id" paths, are found or built on demand, and are
 * kept sorted by id; a second "|"-separated path style finds existing items by name. Zoom, window
 * size and state, logo visibility and toolbar positions live in application settings, and toolbars
 * registered before InitToolBar wait there until it adds them in their saved band order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;    
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Practices.Composite.Events;
using Unity;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.Common.SwKeyDotNet;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.Properties;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class Shell : Window, IExtendedShellService, IMenuService
    {
        // Required for SharePoint, but does not have any side effect.
        public static RoutedCommand HideLogoCommand = new RoutedCommand();
        // End Required for SharePoint

        // ---------------- menu guiding
        const double MAX_ZOOMFACTOR = 1.2;
        /// <summary>
        /// Ctrl+wheel zoom is clamped to 0.8 to 1.2, two 0.1 steps either side of 1.0. Two steps up
        /// give 1.0 + 0.1 + 0.1 = 1.2000000000000002 in double arithmetic, and the upper clamp sets
        /// that to exactly 1.2.
        /// </summary>
        const double MIN_ZOOMFACTOR = 0.8;
        #region ZoomFactor
        // Using WPF Style (WPF-Dependency-Property)
        // define property name
        public static readonly DependencyProperty ZoomFactorProperty = DependencyProperty.Register("ZoomFactor", typeof(double), typeof(Shell), new UIPropertyMetadata(1.0));
        // provide access to wpf-property
        public double ZoomFactor
        {
            // Stored as a dependency property so bindings and styles see every change; the default
            // of 1.0 comes from the metadata in the registration above.
            get { return (double)GetValue(ZoomFactorProperty); }
            set { SetValue(ZoomFactorProperty, value); }
        }
        // -------------------------------------------------
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs args)
        {
            // key down ist not enough, so use this
            base.OnPreviewMouseWheel(args);
            // The Ctrl state is read from the keyboard device when the wheel event arrives. The
            // override runs in the tunneling preview phase, so it sees wheel events for the whole
            // window. The event is never marked handled, so the control under the mouse still
            // scrolls as well.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                // Only the sign of Delta counts, so any notch size moves the zoom by exactly 0.1.
                // Starting at 1.0, three notches up give 1.1, then 1.2, then 1.3, and the third
                // value is clamped back to 1.2.
                ZoomFactor += (args.Delta > 0 ? 0.1 : -0.1);
                if (ZoomFactor < MIN_ZOOMFACTOR) ZoomFactor = MIN_ZOOMFACTOR;
                if (ZoomFactor > MAX_ZOOMFACTOR) ZoomFactor = MAX_ZOOMFACTOR;
            }
        }
        // set zoom to original size (middle mouse button clicked)
        protected override void OnPreviewMouseDown(MouseButtonEventArgs args)
        {
            // key down ist not enough, so use this
            base.OnPreviewMouseDown(args);
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                // Ctrl plus a pressed middle button resets the zoom to 1.0. Other buttons leave
                // the zoom unchanged, and the event is not marked handled.
                if (args.MiddleButton == MouseButtonState.Pressed)
                {
                    ZoomFactor = 1.0;
                }
            }
        }
        #endregion
        // ---------------------------------------------

        private readonly IUnityContainer _container;
        /// <summary>
        /// Set only by the container constructor. When it is null, the command handlers skip
        /// publishing RequestEndEditEvent.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Assigned in InitializeInternals by both constructors to the WindowContext singleton,
        /// which also becomes the window's DataContext.
        /// </summary>
        private WindowContext _windowContext;
        
        /// <summary>
        /// Created only by the container constructor, after InitializeComponent has produced
        /// ToolBarTray. With the parameterless constructor this field and the status bar service
        /// stay null, and the IExtendedShellService properties return null.
        /// </summary>
        private ToolBarService _toolBarService;
        private StatusBarService _statusBarService;

        /// <summary>
        /// Builds the visual tree and binds the DataContext only. It does not register services or
        /// composite commands and does not restore window settings.
        /// </summary>
        public Shell()
        {
            using (new EH(Logging.GetInstance()))
            {
                InitializeComponent();
                InitializeInternals();
            }
        }

        /// <summary>
        /// The order matters: the container is published and the event aggregator resolved before
        /// the markup is loaded. The logo and the toolbar and status bar services need the named
        /// elements that InitializeComponent creates. Services are registered before the Loaded
        /// subscription, and saved settings are applied last.
        /// </summary>
        public Shell(IUnityContainer container)
        {
            using (new EH(Logging.GetInstance()))
            {
                _container = container;
                // Set before InitializeComponent, so anything created from the markup that reads
                // UnityProvider.Container already sees this container.
                UnityProvider.Container = container;
                _eventAggregator = _container.Resolve<IEventAggregator>();
                InitializeComponent();
                // Must follow InitializeComponent because it sets the Visibility of the Logo
                // element defined in the markup.
                InitLogoVisibility();
                InitializeInternals();
                // Both services wrap elements from the markup and are handed out later through the
                // IExtendedShellService properties.
                _toolBarService = new ToolBarService(ToolBarTray);
                _statusBarService = new StatusBarService(StatusBar);

                // register services, so that PLG-Plugins can use them
                _container.RegisterInstance<IExtendedShellService>(this);
                // The same window instance is registered under two interfaces, so resolving either
                // one returns this shell.
                _container.RegisterInstance<IMenuService>(this);

                // Adds this window's routed commands to the global composite commands. OnClosing
                // relies on this when it asks SaveAllCommand.CanExecute whether unsaved changes
                // remain.
                BaseCompositeCommands.SaveAllCommand.RegisterCommand(ApplicationCommands.Save);
                BaseCompositeCommands.GlobalUndoCommand.RegisterCommand(BaseCommands.UndoAllCommand);
                BaseCompositeCommands.GlobalRefreshCommand.RegisterCommand(BaseCommands.RefreshCommand);

                // Runs the licence check once the window has loaded.
                Loaded += Shell_Loaded;

                // Called after InitializeComponent, so the saved size and state replace whatever
                // the markup specified.
                RestoreWindowSettings();
            }
        }

        /// <summary>
        /// Closing can be stopped twice: by Cancel in the save prompt, or by ContextMediator
        /// refusing a connection change. Yes saves through the composite command and No closes
        /// without saving; either way the connection check still runs afterwards. Window settings
        /// are written on every closing attempt, including cancelled ones.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // CanExecute(null) is true when at least one registered save command can run. For this
            // window that is the Save binding, which is enabled while the analyzer reports
            // IsObjectModified.
            var hasChangesLeftToSave = BaseCompositeCommands.SaveAllCommand.CanExecute(null);
            if (hasChangesLeftToSave)
            {
                // YesNoCancel maps to three outcomes: Yes saves and continues closing, No
                // continues without saving, and any other result cancels.
                var aceptedClose = MessageDialog.Show(MessageDialog.MessageDialogType.YesNoCancel,
                                                      "steMessage_ExitApplicationWithSave",
                                                      string.Empty);
                if (aceptedClose == MessageBoxResult.Yes)
                {
                    BaseCompositeCommands.SaveAllCommand.Execute(null);
                }
                else if (aceptedClose == MessageBoxResult.No)
                {
                    // no target save wished
                }
                else
                {
                    e.Cancel = true;
                }
            }
            // Checked even when the user already answered Yes or No, so a refused connection
            // change keeps the window open after a save.
            if (
                !ContextMediator.Instance.CanConnectionChange())
            {
                e.Cancel = true;
            }

            // Runs before base.OnClosing and regardless of e.Cancel.
            SaveWindowSettings();
            base.OnClosing(e);
        }

        /// <summary>
        /// Writes the window state and the bounds as a Rect of Left, Top, Width and Height, then
        /// persists them with SaveEx.
        /// </summary>
        private void SaveWindowSettings()
        {
            Settings.Default.WindowState = WindowState;
            Settings.Default.WindowPos = new Rect(Left, Top, Width, Height);
            Settings.Default.SaveEx();
        }

        /// <summary>
        /// Restores the state and the size, but always places the window at the top-left corner. A
        /// saved Rect(300, 200, 1024, 768) yields a 1024 x 768 window at 0,0, because the saved
        /// Left and Top are not read.
        /// </summary>
        private void RestoreWindowSettings()
        {
            WindowState = Settings.Default.WindowState;

            Rect winPos = Settings.Default.WindowPos;
            Left = 0;
            Top = 0;
            Width = winPos.Width;
            Height = winPos.Height;
        }

        /// <summary>
        /// The check runs on Loaded, so the window passed to SwKeyTest.TestForValidLicence is fully
        /// built.
        /// </summary>
        private void Shell_Loaded(object sender, RoutedEventArgs e)
        {
            SwKeyTest.TestForValidLicence(this);
        }

        /// <summary>
        /// Shared by both constructors. MainRegion stays collapsed until StartupComplete makes it
        /// visible again.
        /// </summary>
        private void InitializeInternals()
        {
            // Do not show main window content on load, to avoid flickering with "Login View" after splash screen disappears.
            MainRegion.Visibility = Visibility.Collapsed;
            // Some demos need also the call of shall.StartupComplete, so this eventhandler does not choose to hides the splash screen
            // if unknown demos crash we should import this eventhandler again
            Loaded += Shell_Loaded;
            // Markup bindings resolve against the same WindowContext singleton that the command
            // handlers use through this field.
            _windowContext = WindowContext.Instance;
            DataContext = _windowContext;
        }

        /// <summary>
        /// CanExecute handler that enables its command unconditionally.
        /// </summary>
        private void CommandBinding_AlwaysCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Close runs OnClosing, so the unsaved-changes prompt and the connection check also apply
        /// to this command.
        /// </summary>
        private void CommandBinding_CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Refresh is enabled only for a loaded analyzer without unsaved changes, so it cannot
        /// discard pending edits by reconnecting.
        /// </summary>
        private void FileRefreshCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (_windowContext != null &&
                _windowContext.CurrentAnalyzer != null &&
                _windowContext.CurrentAnalyzer.IsDirty == false)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Tests the connection and asks the editors to finish editing. If that leaves the analyzer
        /// dirty, it reports an error. Otherwise it reloads by setting the current connection again
        /// to the analyzer's own connection.
        /// </summary>
        private void FileRefreshCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CS3Trace c3Trace = OBJECT.CS3Trace(this);

            c3Trace.Info();
            
            // Do a connection test, instead wait until the next test fails
            ContextMediator.Instance.TestConnectionState(true);
            
            // Committing pending edits can make the analyzer dirty even though Refresh was
            // enabled, which is why IsDirty is checked again below.
            if (_eventAggregator != null)
            {
                var evt = _eventAggregator.GetEvent<RequestEndEditEvent>();
                evt.Publish(new object());
            }

            // now save to clear dirty flag
            if (_windowContext != null &&
                _windowContext.CurrentAnalyzer != null)
            {
                GcAnalyzer analyzer = _windowContext.CurrentAnalyzer;
                // Refreshing now would throw away the edits that were just committed, so the
                // refresh stops with an error instead.
                if (analyzer.IsDirty)
                {
                    // still dirty
                    MessageDialog.Show(MessageDialog.MessageDialogType.Error,
                                       "steMessage_Error_UnSavedModificationsFound",
                                       string.Empty);
                    return;
                }
                // BusyTimespan is held only for the reconnect and disposed when the using block
                // ends, even if the reconnect throws.
                using (_windowContext.BusyTimespan)
                {
                    // normal refresh didn't work, so try connection refresh.
                    _windowContext.SetCurrentConnection(analyzer.GetConnection());
                }
            }
        }

        /// <summary>
        /// Commits pending input, probes the connection, then validates in order: invalid, then not
        /// dirty, then not savable. It may ask for an automatic hold, saves through SaveEx, and
        /// reconnects on failure. It then restores the run modes and the selected application on
        /// the resulting analyzer. Every early return leaves the analyzer untouched.
        /// </summary>
        private void FileSaveCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CS3Trace c3Trace = OBJECT.CS3Trace(this);
            c3Trace.Info();

            // Do a connection test, instead wait until the next test fails
            ContextMediator.Instance.TestConnectionState(true);
            
            // Moving focus to FocusDummy and back makes the focused control lose focus. That
            // pushes bindings which update on LostFocus into the model before the save reads it.
            IInputElement currentFocusedElement = FocusManager.GetFocusedElement(this);
            FocusDummy.Focus();
            if (currentFocusedElement != null)
                currentFocusedElement.Focus();

            // Together with the End trace below, this brackets the save for tracing. End is not
            // written when one of the early returns is taken.
            c3Trace.Info((msg) => "Begin");
            
            // Published after the focus round-trip, so editors that commit on this event see the
            // latest text as well.
            if (_eventAggregator != null)
            {
                var evt = _eventAggregator.GetEvent<RequestEndEditEvent>();
                evt.Publish(new object());
            }

            // now save to clear dirty flag
            if (_windowContext != null &&
                _windowContext.CurrentAnalyzer != null)
            {

                //refresh analyzer to get the latest application version from db
                _windowContext.ProbeCurrentAnalyzerConnection();

                // Read only after ProbeCurrentAnalyzerConnection, so every check below uses
                // whatever CurrentAnalyzer holds after the probe.
                GcAnalyzer analyzer = _windowContext.CurrentAnalyzer;
                // When the analyzer is invalid and the user answers Yes, the IsDirty and IsSavable
                // checks below are skipped and the save goes ahead.
                if (!analyzer.IsValid)
                {
                    // Produces one line per broken-rule message, each preceded by a newline, which
                    // goes in front of the appended question text.
                    var brokenRules = FormatBrokenRules(analyzer.GetMessagesFromAllBrokenRules());
                    // A critical broken rule blocks the save outright. Other broken rules only ask
                    // the user, and only Yes continues with the save. No and Cancel abort.
                    if (analyzer.HasCriticalBrokenRule())
                    {
                        MessageDialog.Show(MessageDialog.MessageDialogType.Error,
                                       "steMessage_Question_ValidationIssues",
                                       brokenRules + MessageBuilder.BuildMessage("steMessage_CriticalValidationIssuesCantSave", "\n\nCan't save due to these issues."));
                        return;
                    }

                    MessageBoxResult result = MessageDialog.Show(MessageDialog.MessageDialogType.YesNoCancel,
                                                   "steMessage_Question_ValidationIssues",
                                                   brokenRules + MessageBuilder.BuildMessage("steMessage_Question_ValidationIssuesSave", "\n\nDo you want to save?"));
                    // Both No and Cancel abort here, leaving the analyzer untouched.
                    if (result != MessageBoxResult.Yes)
                        return;
                }
                else if (!analyzer.IsDirty)
                {
                    // A valid analyzer without changes has nothing to save, so an error is shown
                    // and nothing is written.
                    MessageDialog.Show(MessageDialog.MessageDialogType.Error,
                                       "steMessage_Question_AnalyzerValidNotDirty",
                                       string.Empty);
                    return;

                }
                else if (!analyzer.IsSavable)
                {
                    MessageDialog.Show(MessageDialog.MessageDialogType.Error,
                                       "steMessage_Question_AnalyzerValidNotSavable",
                                       string.Empty);
                    return;
                }

                // Automatic Hold
                List<int> setToRunList = null;
                // SetToRunList is read whatever the answer. On cancel, every listed application
                // found by id in the current analyzer gets SetRun before returning; ids that are
                // not found are skipped.
                if (analyzer.IsHoldNeededForSave)
                {
                    SaveAfterEndOfCycleDialog dia = new SaveAfterEndOfCycleDialog();
                    bool? answer = dia.ShowDialog(this);
                    setToRunList = dia.SetToRunList;
                    // ShowDialog returns null when the dialog closes without a DialogResult, so a
                    // closed window counts as Cancel too.
                    if (answer == null || answer.Value == false)
                    {
                        // User hat auf Cancel gedrückt
                        if (setToRunList != null)
                        {
                            foreach (int id in setToRunList)
                            {
                                // if something fails, then try next dataset
                                GcApplicationInfo appInfo =
                                    _windowContext.CurrentAnalyzer.ApplicationInfoList.FirstOrDefault(p => p.Id == id);
                                if (appInfo != null)
                                {
                                    appInfo.Application.NewRunMode(GcSetRunMode.SetRun);
                                }
                            }
                        }
                        return;
                    }
                }

                // The busy scope covers the save, the reconnect, the run-mode restore and the
                // reselection of the application.
                using (_windowContext.BusyTimespan)
                {
                    // Precondition: Pointing to solid/wet DataModel

                    // backup current application
                    int? backupApplicationId = null;
                    // Only the id is kept. The save can replace the analyzer and its application
                    // objects, so the application is looked up again by id afterwards.
                    if (_windowContext.CurrentApplication != null)
                    {
                        backupApplicationId = _windowContext.CurrentApplication.Id;
                    }

                    GcAnalyzer updatedAnalyzer = null;
                    try
                    {
                        // Some business errors show up only as exceptions from SaveEx; the catch
                        // turns them into an error dialog with technical details.
                        updatedAnalyzer = _windowContext.CurrentAnalyzer.SaveEx();
                    }
                    catch (Exception ex)
                    {
                        // Some business errors (also deep in DA-Save) are only reportet here and not via .IsValid
                        var exData = c3Trace.LogException(ex);

                        // Message layout: the localised save-problems text, a blank line,
                        // "Technical Details", then the innermost exception message. The full
                        // details go into the dialog's expandable part.
                        StringBuilder txt = new StringBuilder(MessageBuilder.BuildMessage("steMessage_SaveProblems"));
                        txt.Append(Environment.NewLine);
                        txt.Append(Environment.NewLine);
                        txt.Append("Technical Details");
                        txt.Append(Environment.NewLine);
                        txt.Append(exData.InnermostMessage);

                        c3Trace.Error((msg) => txt.ToString());
                        MessageDialog.ShowHideDetails(MessageDialog.MessageDialogType.Error, txt.ToString(), exData.DetailedInformation);
                    }

                    // A null result takes the reconnect branch, whether SaveEx threw or returned
                    // null. Reconnecting resets the analyzer's state from the connection.
                    if (updatedAnalyzer != null) // no exception, all fine
                    {
                        // Reconnect (Db-Id, Db-Version and current application is restored)
                        _windowContext.SetCurrentAnalyzer(updatedAnalyzer);
                    }
                    else if (updatedAnalyzer == null) // Exception, ie. conflict occured during save
                    {
                        // Reconnect without conflict state (actual application has been reset)
                        _windowContext.SetCurrentConnection(_windowContext.CurrentAnalyzer.GetConnection());
                        // Later code reads updatedAnalyzer.ApplicationInfoList, so after a failed
                        // save it must refer to the freshly reconnected analyzer.
                        updatedAnalyzer = _windowContext.CurrentAnalyzer;
                    }
                    // The time handler takes its settings from whichever analyzer is current after
                    // the save or the reconnect.
                    if (_windowContext.CurrentAnalyzer != null)
                    {
                        _windowContext.TimeHandler.UpdateTimeHandler(_windowContext.CurrentAnalyzer.SystemSettings.SystemInfoSettings);
                    }



                    // These are the applications that the hold dialog returned. They are set back
                    // to SetRun on the new analyzer, looked up by id because the save may have
                    // produced new objects.
                    if (setToRunList != null)
                    {
                        foreach (int id in setToRunList)
                        {
                            // if something fails, then try next dataset
                            GcApplicationInfo appInfo =
                                _windowContext.CurrentAnalyzer.ApplicationInfoList.FirstOrDefault(p => p.Id == id);
                            if (appInfo != null)
                            {
                                appInfo.Application.NewRunMode(GcSetRunMode.SetRun);
                            }
                        }
                    }

                    // backup current application
                    if (backupApplicationId != null)
                    {
                        // If the backed-up application is missing after the save, the selection
                        // stays as SetCurrentAnalyzer or SetCurrentConnection left it.
                        var app =
                            updatedAnalyzer.ApplicationInfoList.FirstOrDefault(a => a.Id == backupApplicationId);
                        if (app != null)
                        {
                            _windowContext.SetCurrentApplication(app.Application);
                        }
                    }
                }
            }
            c3Trace.Info((msg) => "End");
        }

        /// <summary>
        /// Each message is prefixed with "\n": ["A", "B"] gives "\nA\nB", and an empty list gives
        /// an empty string.
        /// </summary>
        private string FormatBrokenRules(IList<string> brokenRules)
        {
            var ret = string.Empty;
            foreach (string brokenRule in brokenRules)
            {
                ret += "\n" + brokenRule;
            }
            return ret;
        }

        private void FileSaveCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = FileSaveCmdCanExecuteImpl();
        }

        /// <summary>
        /// Enabling uses IsObjectModified, while FileSaveCmdExecuted tests IsValid, IsDirty and
        /// IsSavable. An enabled Save can therefore still end in one of the error dialogs.
        /// </summary>
        private bool FileSaveCmdCanExecuteImpl()
        {
            if (_windowContext != null &&
                _windowContext.CurrentAnalyzer != null &&
                _windowContext.CurrentAnalyzer.IsObjectModified == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Commits pending edits and, if the analyzer is dirty, undoes the whole model. It then
        /// selects the application again by its previous id and refreshes the analyzer. The busy
        /// scope covers all of these steps.
        /// </summary>
        private void FileUndoCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CS3Trace c3Trace = OBJECT.CS3Trace(this);
            c3Trace.Info();
            
            // Do a connection test, instead wait until the next test fails
            ContextMediator.Instance.TestConnectionState(true);

            using (_windowContext.BusyTimespan)
            {
                // Request end edit
                if (_eventAggregator != null)
                {
                    var evt = _eventAggregator.GetEvent<RequestEndEditEvent>();
                    evt.Publish(new object());
                }

                if (_windowContext != null &&
                    _windowContext.CurrentAnalyzer != null &&
                    _windowContext.CurrentAnalyzer.IsDirty)
                {
                    // -1 stands for no selected application. It is passed to FindCurrentApp, so
                    // what gets selected after the undo then depends on GetApplicationById(-1).
                    int currentAppId = -1;
                    if (_windowContext.CurrentApplication != null)
                    {
                        currentAppId = _windowContext.CurrentApplication.Id;
                    }
                    c3Trace.Info((currentApplication) => currentAppId);

                    // Redo the complete DataModel using the original
                    _windowContext.CurrentAnalyzer.UndoEx();

                    // The application is fetched again after UndoEx, so the selection refers to an
                    // object in the undone model and not to the one selected before.
                    var gcApplication = FindCurrentApp(currentAppId);

                    // Run PostConstructor (Messages, BrokenRule-Actions, Activation Actions), because Undo does not call Post-Constructor
                    _windowContext.SetCurrentApplication(gcApplication);

                    // Runs after the application is set, so the refresh sees the selection already
                    // made.
                    _windowContext.RefreshCurrentAnalyzer();
                }
            }
        }

        /// <summary>
        /// Reads the same WindowContext singleton as the _windowContext field. Returns null when no
        /// analyzer is loaded.
        /// </summary>
        private GcApplication FindCurrentApp(int currentAppId)
        {
            if (WindowContext.Instance.CurrentAnalyzer != null)
            {
                var gcApplication = WindowContext.Instance.CurrentAnalyzer.
                    GetApplicationById(currentAppId);

                return gcApplication;
            }
            return null;
        }

        /// <summary>
        /// Undo is enabled only while the analyzer is dirty, which matches the guard inside
        /// FileUndoCmdExecuted.
        /// </summary>
        private void FileUndoCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (_windowContext != null &&
                _windowContext.CurrentAnalyzer != null &&
                _windowContext.CurrentAnalyzer.IsDirty == true)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Toggles the logo and stores the new state in ShowLogo. Any exception is logged and
        /// swallowed. The command is always marked handled, so routing stops here.
        /// </summary>
        private void HideLogoCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CS3Trace c3trace = new CS3Trace(null);
            try
            {
                ToggleLogoVisibility();

                Settings.Default.ShowLogo = IsLogoVisible;
                Settings.Default.SaveEx();
            }
            catch (Exception ex)
            {
                c3trace.LogException(ex);
            }
            e.Handled = true;
        }

        private void HideLogoCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Applies the stored ShowLogo setting at startup; the toggle command keeps that setting up
        /// to date.
        /// </summary>
        private void InitLogoVisibility()
        {
            var isLogoVisible = Settings.Default.ShowLogo;
            if (isLogoVisible)
            {
                ShowLogo();
            }
            else
            {
                HideLogo();
            }
        }

        private void ToggleLogoVisibility()
        {
            if (IsLogoVisible)
            {
                HideLogo();
            }
            else
            {
                ShowLogo();
            }
        }

        /// <summary>
        /// Only Visible counts as shown; Hidden and Collapsed both read as not visible.
        /// </summary>
        private bool IsLogoVisible
        {
            get
            {
                return Logo.Visibility == Visibility.Visible;
            }
        }

        private void ShowLogo()
        {
            Logo.Visibility = Visibility.Visible;
        }

        private void HideLogo()
        {
            // Hidden, not Collapsed, keeps the logo's layout space, so the layout around it does
            // not move when it is toggled.
            Logo.Visibility = Visibility.Hidden;
        }

        #region IMenuService
        /// <summary>
        /// Immutable once constructed, since every property has a private setter.
        /// </summary>
        private class ActionAvailableArgument : IActionAvailableArgument
        {
            public ActionAvailableArgument(string idPath, ICommand command, bool remove)
            {
                IdPath = idPath;
                ConnectedCommand = command;
                RemoveAction = remove;
            }

            public string IdPath { get; private set; }
            public ICommand ConnectedCommand { get; private set; }
            public bool RemoveAction { get; private set; }
        }

        /// <summary>
        /// Finds or builds the element for a "/"-separated "caption:id" path. The command is set
        /// only when that element is a MenuItemEx and Command is not null. The element is returned
        /// even when no command was set, and null when it is not a MenuItemEx.
        /// </summary>
        MenuItem IMenuService.AddMenu(string IdPath, ICommand Command)
        {
            MenuItemEx m = FindOrBuildParentFromPath(MenuRoot, IdPath) as MenuItemEx;
            if (m != null && Command != null)
            {
                m.Command = Command;
            }
            return m;
        }

        // Plugins may add separators including a name.
        // This allows later plugins to add own items to the different groups
        // The seperator name must be cut off before searching the menu.
        Separator IMenuService.AddSeparator(string idPath)
        {
            if (idPath == null)
            {
                return null;
            }
            // Removes the caption from the last segment but keeps its id. "File:10/Group1:30"
            // becomes "File:10/:30", and the empty caption makes the builder create a separator.
            idPath = RemoveSeparatorCaptionFromIdPath(idPath);

            // The result is cast to Separator, so null comes back whenever the last path element
            // is not a Separator.
            FrameworkElement f = FindOrBuildParentFromPath(MenuRoot, idPath);
            return f as Separator;
        }

        /// <summary>
        /// Only the last segment is reduced to ":id", and only when it contains ':' after position
        /// 0. Paths without ':' and paths already ending in ":30" are returned unchanged.
        /// </summary>
        private static string RemoveSeparatorCaptionFromIdPath(string idPath)
        {
            string[] s = idPath.Split(new char[] { '/' });
            string last = s.Last();

            int pos = last.IndexOf(':');
            if (pos > 0)
            {
                string seperatedId = last.Substring(pos);
                idPath = idPath.Replace(last, seperatedId);
            }
            return idPath;
        }

        // Plugins may use path-separator "|" instead of menu path separator "/".
        // This path separator allows plugins to add the given item behind (|) or 
        // to add the item to the beginning (|) the top menu, without know and use the
        // additional arguments "MenuSequence" and "MenuSeparator".
        bool IMenuService.Add(string path, MenuItem item)
        {
            // Separator value 0 means no separator is inserted.
            return ((IMenuService)this).Add(path, item, 0);
        }

        /// <summary>
        /// Splits the path on '|', dropping empty parts, and finds the last named item. A leading
        /// '|' inserts the new item before it, a trailing '|' inserts after it, and otherwise the
        /// item goes into its submenu. A negative separator adds a separator before the new item,
        /// and a positive one adds a separator after it. Returns true whenever the target was
        /// found, even if the item was skipped as already present.
        /// </summary>
        bool IMenuService.Add(string path, MenuItem item, int separator)
        {
            bool isSuccess = false;
            if (!(string.IsNullOrEmpty(path)))
            {
                string[] hierarchy = path.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                // Searche Menu recursive
                int index = -1;
                // On success, index is the position of the last matched item within the returned
                // collection.
                ItemCollection target = FindTargetMenuItem(MenuRoot.Items, hierarchy, 0, out index);
                if (target != null)
                {
                    if (path.StartsWith("|"))
                    {
                        // The item is added only if MenuItemExist does not report item.Name in
                        // this collection, so a repeated call changes nothing.
                        if (!target.MenuItemExist(item.Name))
                        {
                            MenuItem previous = null; // Only "About" is defined using "|Name"
                            if (previous != null && previous.DataContext != null)
                            {
                                int prevId = ExtractId(previous.DataContext.ToString());

                                item.DataContext = ":" + (prevId - 1); // About -- put at very end
                            }
                            // Inserting at index places the new item directly in front of the
                            // matched item.
                            target.Insert(index, item);
                            if (separator < 0)
                            {
                                // Adds a separator between the new item and the element before it,
                                // unless that element is already a separator or the item is first.
                                if (index > 0 && target[index - 1].GetType() != typeof(Separator))
                                {
                                    target.Insert(index, new Separator());
                                }
                            }
                            else if (separator > 0)
                            {
                                // target[index + 1] is the matched item that was pushed down, so a
                                // separator goes between the new item and it.
                                if (index < target.Count - 1 &&
                                    target[index + 1].GetType() != typeof(Separator))
                                {
                                    target.Insert(index + 1, new Separator());
                                }
                            }
                        }
                    }
                    else if (path.EndsWith("|"))
                    {
                        if (!target.MenuItemExist(item.Name))
                        {
                            // The new item goes directly behind the matched item, which stays at
                            // index.
                            target.Insert(index + 1, item);
                            if (separator < 0)
                            {
                                // Inserting at index puts the separator in front of the matched
                                // item, giving the order separator, matched item, new item.
                                if (target[index].GetType() != typeof(Separator))
                                {
                                    target.Insert(index, new Separator());
                                }
                            }
                            else if (separator > 0)
                            {
                                // target[index + 2] is the element following the new item. A
                                // separator goes in front of it unless it already is one or the
                                // new item is last.
                                if (index < target.Count - 2 &&
                                    target[index + 2].GetType() != typeof(Separator))
                                {
                                    target.Insert(index + 2, new Separator());
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a '|' at either end, the matched item's own submenu becomes the
                        // target and the new item is appended to it.
                        target = (target[index] as MenuItem).Items;
                        if (!target.MenuItemExist(item.Name))
                        {
                            int addIndex = target.Add(item);
                            // Only a negative separator is handled here: it inserts a separator in
                            // front of the appended item when the item before it is not one. A
                            // positive value has no effect in this branch.
                            if (separator < 0 && addIndex > 0 &&
                                target[addIndex - 1].GetType() != typeof(Separator))
                            {
                                target.Insert(addIndex, new Separator());
                            }
                        }
                    }
                    isSuccess = true;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Removes the item wherever it appears in the menu tree, then cleans up the separators
        /// around the gap. Returns false when the item is not found.
        /// </summary>
        bool IMenuService.Remove(MenuItem item)
        {
            bool isSuccess = false;
            int itemIndex = -1;

            ItemCollection collection = FindMenuItem(MenuRoot.Items, item, out itemIndex);
            if (collection != null)
            {
                collection.RemoveAt(itemIndex);
                // if index is above end, then a deleted last menu item exists
                //if previous is a Separator, then delete also the Separator
                if (itemIndex == collection.Count)
                {
                    if (itemIndex > 0 && collection[itemIndex - 1].GetType() == typeof(Separator))
                    {
                        collection.RemoveAt(itemIndex - 1);
                    }
                }
                else if (itemIndex < collection.Count)
                {
                    // if index is 0 (zero), then delete first first separator
                    if (itemIndex == 0)
                    {
                        if (collection[itemIndex].GetType() == typeof(Separator))
                        {
                            collection.RemoveAt(itemIndex);
                        }
                    }
                    // if removed Menu is surrounded by separators, then delete one
                    else if (collection[itemIndex - 1].GetType() == typeof(Separator) &&
                        collection[itemIndex].GetType() == typeof(Separator))
                    {
                        collection.RemoveAt(itemIndex);
                    }
                }

                isSuccess = true;
            }

            return isSuccess;
        }

        /// <summary>
        /// Depth-first search by reference over MenuItem elements only. Returns the collection
        /// holding the first match and its index, or null and -1.
        /// </summary>
        private ItemCollection FindMenuItem(ItemCollection startItemCollection, MenuItem item, out int itemIndex)
        {
            ItemCollection targetCollection = null;
            itemIndex = -1;

            for (int menuIndex = 0; menuIndex < startItemCollection.Count; menuIndex++)
            {
                MenuItem menuItem = startItemCollection[menuIndex] as MenuItem;
                if (menuItem != null)
                {
                    if (menuItem == item) // Ref 
                    {
                        // Match
                        targetCollection = startItemCollection;
                        itemIndex = menuIndex;
                    }
                    else
                    {
                        // Recursive Search
                        targetCollection = FindMenuItem(menuItem.Items, item, out itemIndex);
                    }
                    if (targetCollection != null)
                    {
                        break;
                    }
                }
            }
            return targetCollection;
        }

        /// <summary>
        /// Compares each path segment case-insensitively with MenuItem.Name, level by level. For
        /// "guide|step" it finds the "guide" item, then "step" among its children. If a descent
        /// fails, later siblings with the same name are still tried.
        /// </summary>
        private ItemCollection FindTargetMenuItem(ItemCollection startItemCollection, string[] path, int startPathIndex, out int itemIndex)
        {
            ItemCollection targetCollection = null;
            itemIndex = -1;

            for (int menuIndex = 0; menuIndex < startItemCollection.Count; menuIndex++)
            {
                MenuItem menuItem = startItemCollection[menuIndex] as MenuItem;
                if (menuItem != null)
                {
                    string menuItemName = menuItem.Name; // e.g. guide
                    if (string.Compare(menuItemName, path[startPathIndex], true) == 0)
                    {
                        if (startPathIndex < path.Length - 1)
                        {
                            // Hierarchy continues (e.g. guide/step)
                            targetCollection = FindTargetMenuItem(menuItem.Items, path, startPathIndex + 1, out itemIndex);
                        }
                        else
                        {
                            // Match
                            targetCollection = startItemCollection;
                            itemIndex = menuIndex;
                        }
                        if (targetCollection != null)
                        {
                            break;
                        }
                    }
                }
            }
            return targetCollection;
        }
        // Only part-implemented
        MenuItem IMenuService.FindMenu(string path)
        {
            MenuItem menu = null;
            string[] hierarchy = path.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            // Searche Menu recursive
            int index = -1;
            ItemCollection target = FindTargetMenuItem(MenuRoot.Items, hierarchy, 0, out index);
            // Checks that index is inside the returned collection before reading it. Returns null
            // when the path matches nothing or the element is not a MenuItem.
            if (target != null && target.Count > index && index >= 0)
            {
                menu = target[index] as MenuItem;
            }
            return menu;
        }

        /// <summary>
        /// Inserts the item into the parent's children at the front (Start) or the back (End).
        /// Returns false for a null parent and for any other sequence mode.
        /// </summary>
        bool IMenuService.AddMenuAsChild(MenuItem parent, MenuItem item, MenuSequence sequenceMode, MenuSeparator separatorMode)
        {
            if (parent != null)
            {
                // Every insert goes to position 0, so later inserts land in front of earlier ones.
                // AboveAndBelow gives Separator, item, Separator; Above alone gives item,
                // Separator; Below alone gives Separator, item.
                if (sequenceMode == MenuSequence.Start)
                {
                    // when last item was a separator, insert new item behind (to separator above) 
                    if (separatorMode == MenuSeparator.Above || separatorMode == MenuSeparator.AboveAndBelow)
                    {
                        parent.Items.Insert(0, new Separator());
                    }
                    parent.Items.Insert(0, item);
                    // when last item was a separator, insert new item in front of (only part with the separator below)
                    if (separatorMode == MenuSeparator.Below || separatorMode == MenuSeparator.AboveAndBelow)
                    {
                        parent.Items.Insert(0, new Separator());
                    }
                    return true;
                }
                // Add appends in call order, so Above gives Separator, item and Below gives item,
                // Separator at the end of the children.
                if (sequenceMode == MenuSequence.End)
                {
                    // when last item was a separator, insert new item behind (to separator above) 
                    if (separatorMode == MenuSeparator.Above || separatorMode == MenuSeparator.AboveAndBelow)
                    {
                        parent.Items.Add(new Separator());
                    }
                    parent.Items.Add(item);
                    // when last item was a separator, insert new item in front of (only part with the separator below)
                    if (separatorMode == MenuSeparator.Below || separatorMode == MenuSeparator.AboveAndBelow)
                    {
                        parent.Items.Add(new Separator());
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Inserts the item into the sibling's parent at the sibling's position, or just after it
        /// for End. Every insert uses the same index, so later inserts land in front of earlier
        /// ones. With AboveAndBelow the result there is Separator, item, Separator; with Above
        /// alone the separator follows the item. Returns false for a null sibling.
        /// </summary>
        bool IMenuService.AddMenuNextToSibling(MenuItem sibling, MenuItem item, MenuSequence sequenceMode, MenuSeparator separatorMode)
        {
            if (sibling != null)
            {
                ItemsControl parentMenuItem = sibling.Parent as ItemsControl;
                // The parent is read from the sibling's logical Parent as an ItemsControl, which
                // is the Menu itself for top-level items.
                int insertIndex = parentMenuItem.Items.IndexOf(sibling);
                if (sequenceMode == MenuSequence.End)
                {
                    insertIndex++;
                }
                // when last item was a separator, insert new item behind (to separator above)
                if (separatorMode == MenuSeparator.Above || separatorMode == MenuSeparator.AboveAndBelow)
                {
                    parentMenuItem.Items.Insert(insertIndex, new Separator());
                }
                parentMenuItem.Items.Insert(insertIndex, item);
                // when last item was a separator, insert new item in front of (only part with the separator below)
                if (separatorMode == MenuSeparator.Below || separatorMode == MenuSeparator.AboveAndBelow)
                {
                    parentMenuItem.Items.Insert(insertIndex, new Separator());
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resolves each "/"-separated segment level by level and builds whatever is missing.
        /// Example: "File:10/Save:20" finds or creates "File" at top level, then "Save" inside it.
        /// Returns the element for the last segment.
        /// </summary>
        private FrameworkElement FindOrBuildParentFromPath(Menu menu, string path)
        {
            string[] splittedPath = path.Split(new char[] { '/' });
            FrameworkElement[] menuPath = new FrameworkElement[splittedPath.Length];
            ItemCollection topLevelItemCollection = menu.Items;
            FindOrBuildImpl(0, splittedPath, menuPath, topLevelItemCollection);
            for (int i = 1; i < splittedPath.Length; i++)
            {
                FrameworkElement parentMenuItem = menuPath[i - 1];
                // A level whose element is not a MenuItem gets no children searched or built, so
                // its entry in menuPath stays null.
                if (parentMenuItem is MenuItem)
                {
                    ItemCollection itemCollection = ((MenuItem)parentMenuItem).Items;
                    FindOrBuildImpl(i, splittedPath, menuPath, itemCollection);
                }
            }
            return menuPath[menuPath.Length - 1];
        }

        /// <summary>
        /// Finds the element for one path segment in a collection and stores it in menuPath[index];
        /// if none matches, a new element is built and inserted in id order.
        /// </summary>
        private void FindOrBuildImpl(int index, string[] splittedPath, FrameworkElement[] menuPath, ItemCollection collection)
        {
            //
            // Try to find 
            //
            foreach (FrameworkElement element in collection)
            {
                // Sequence elements match by computed id and name, so a changed caption still
                // finds the same item. Other MenuItems match only if their DataContext equals the
                // raw segment string. The loop does not stop at a match, so the last matching
                // element wins.
                if (element is ISequenceElement)
                {
                    ISequenceElement item = element as ISequenceElement;
                    if (item != null)
                    {
                        bool isFound = false;

                        int id = ExtractId(splittedPath[index]);
                        string name = ExtractMenuName(splittedPath, index);
                        if (id == item.SequenceId &&
                            name == item.Name)
                        {
                            isFound = true;
                        }

                        if (isFound)
                        {
                            menuPath[index] = item as FrameworkElement;
                        }
                    }
                }
                else if (element is MenuItem)
                {
                    MenuItem item = element as MenuItem;
                    if (item != null && 
                        element.DataContext != null &&
                        splittedPath[index].Equals(element.DataContext))
                    {
                        menuPath[index] = item;
                    }
                }
            }

            //
            // If not found, then insert new menu item or separator
            //
            if (menuPath[index] == null)
            {
                SeparatorEx sep = null;
                MenuItemEx menuItem = new MenuItemEx();
                // New items get the segment's id as SequenceId and a name derived from the ids of
                // every segment so far. "File:10/Save:20" gives level 1 the id 20 and the name
                // "menu_10_20_".
                menuItem.SequenceId = ExtractId(splittedPath[index]);
                menuItem.Name = ExtractMenuName(splittedPath, index);

                string caption = ExtractCaption(splittedPath[index]);
                // An empty caption, as in ":30", creates a SeparatorEx with the same name and
                // sequence id. Only the separator goes into the collection; menuPath still holds
                // the MenuItemEx built with it.
                if (caption.Length == 0)
                {
                    menuItem.Header = "---";
                    sep = new SeparatorEx();
                    sep.Name = menuItem.Name;
                    sep.SequenceId = menuItem.SequenceId;
                }
                else
                {
                    // The caption is used as a message key and passed again as the second
                    // argument, so the header comes from MessageBuilder.
                    menuItem.Header = MessageBuilder.BuildMessage(caption, caption);
                }

                if (index == 0)
                {
                    // Only top-level items get the "topLevelMenu" style. FindResource throws if
                    // that resource cannot be found.
                    Style topLevelMenuStyle = FindResource("topLevelMenu") as Style;
                    menuItem.Style = topLevelMenuStyle;
                }

                menuPath[index] = menuItem;

                if (sep != null)
                {
                    AddToCollection(collection, sep);
                    sep = null;
                    return;
                }
                AddToCollection(collection, menuPath[index]);
            }
        }


        /// <summary>
        /// Pairs a menu element with its sort key so AddToCollection can reorder the collection.
        /// </summary>
        private class SortIdItem
        {
            public int SortId { get; set; }
            public object Item { get; set; }
            public SortIdItem(int id, object item)
            {
                SortId = id;
                Item = item;
            }
        }

        /// <summary>
        /// An ISequenceElement's SequenceId takes priority. Other elements take the id from a
        /// "caption:id" string DataContext. A non-string DataContext gives int.MaxValue, which
        /// sorts the element to the end.
        /// </summary>
        private static SortIdItem BuildSortIdItem(FrameworkElement newItem)
        {
            string s = newItem.DataContext as string;
            int id = ExtractId(s);
            if (newItem is ISequenceElement)
            {
                id = (newItem as ISequenceElement).SequenceId;
            }

            return new SortIdItem(id, newItem);
        }

        /// <summary>
        /// Returns the number after the only ':' in the text, and int.MaxValue for anything else.
        /// "Save:20" gives 20; null, "Save", "Save:x" and "a:b:3" all give int.MaxValue.
        /// </summary>
        private static int ExtractId(string combinedSource)
        {
            if (combinedSource == null)
            {
                return int.MaxValue;
            }
            string[] s = combinedSource.Split(new char[] { ':' });
            int i;
            if (s.Length == 2 && int.TryParse(s[1], out i))
            {
                return i;
            }
            return int.MaxValue;
        }

        /// <summary>
        /// Only ids go into the name, so "File:10/Save:20" and "Datei:10/Speichern:20" both produce
        /// "menu_10_20_". A segment without an id adds "2147483647_".
        /// </summary>
        private static string ExtractMenuName(string[] path, int index)
        {
            StringBuilder name = new StringBuilder("menu_", 100);
            for (int i = 0; i <= index; i++)
            {
                name.Append(ExtractId(path[i]));
                name.Append("_");
            }
            return name.ToString();
        }

        /// <summary>
        /// Returns the text before the only ':': "Save:20" gives "Save" and ":30" gives the empty
        /// string, which means separator. Anything without exactly one ':', such as "Help", is
        /// returned whole.
        /// </summary>
        private static string ExtractCaption(string combinedSource)
        {
            string[] s = combinedSource.Split(new char[] { ':' });
            if (s.Length == 2)
            {
                return s[0];
            }
            return combinedSource;
        }

        /// <summary>
        /// Rebuilds the whole collection sorted by id. Existing ids 10 and 30 with a new 20 give
        /// 10, 20, 30. OrderBy keeps the existing order for equal ids, so the new element ends up
        /// after existing ones with the same id.
        /// </summary>
        private static void AddToCollection(ItemCollection collection, FrameworkElement newItem)
        {
            List<SortIdItem> temp = new List<SortIdItem>();
            foreach (FrameworkElement element in collection)
            {
                temp.Add(BuildSortIdItem(element));
            }
            temp.Add(BuildSortIdItem(newItem));

            var ordered = temp.OrderBy(item => item.SortId);
            collection.Clear();
            foreach (SortIdItem item in ordered)
            {
                collection.Add(item.Item);
            }
        }

        #endregion IMenuService

        #region IExtendedShellService
        IMenuService IExtendedShellService.MenuService
        {
            // The shell serves as its own menu service.
            get { return this; }
        }

        IToolBarService IExtendedShellService.ToolBarService
        {
            // Null when the window was built with the parameterless constructor; the same holds
            // for the status bar service below.
            get { return _toolBarService; }
        }

        IStatusBarService IExtendedShellService.StatusBarServie
        {
            get { return _statusBarService; }
        }
        #endregion IExtendedShellService

        /// <summary>
        /// Undoes the collapse done in InitializeInternals and shows the main region.
        /// </summary>
        public void StartupComplete()
        {
            MainRegion.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Toolbars registered before InitToolBar wait in a list. InitToolBar applies their saved
        /// positions, adds them to the tray in order and switches to adding each later toolbar
        /// directly.
        /// </summary>
        class ToolBarService : IToolBarService
        {
            private readonly ToolBarTray _tray;
            /// <summary>
            /// False until InitToolBar has run; decides between queueing and adding directly, and
            /// blocks StoreToolBarPosition before then.
            /// </summary>
            private bool _initialized = false;
            private readonly List<ToolBar> _waiting = new List<ToolBar>();

            public ToolBarService(ToolBarTray tray)
            {
                _tray = tray;
            }

            public ToolBarTray ToolBarTray
            {
                get { return _tray; }
            }

            /// <summary>
            /// Always returns true when queueing. After initialisation it adds the toolbar
            /// immediately and logs a warning.
            /// </summary>
            public bool AddToolBarToTray(ToolBar toolBar)
            {
                CS3Trace c3Trace = OBJECT.CS3Trace(this);
                if (!_initialized)
                {
                    _waiting.Add(toolBar);
                }
                else
                {
                    // ok but normal => Logymo
                    c3Trace.Warn((msg) => "Adding toolbar after InitToolBar.");
                    return InternalAddToolBarToTray(toolBar);
                }
                return true;
            }

            /// <summary>
            /// Each saved entry has the form "name:band:bandIndex". It matches a waiting toolbar by
            /// Name, or by type name when Name is empty. An entry that cannot be split or parsed is
            /// logged and skipped.
            /// </summary>
            public void InitToolBar()
            {
                CS3Trace c3Trace = OBJECT.CS3Trace(this);
                
                c3Trace.Info();
                ToolBarConfig settings = Settings.Default.ToolBarSettings;
                if (settings != null)
                {
                    foreach (string setting in settings)
                    {
                        try
                        {
                            string[] pos = setting.Split(':');
                            string id = pos[0];
                            // only restore position by name
                            // do not use default anymore                    
                            var toolBar = _waiting.FirstOrDefault(p => (id.Equals(p.Name)) ||
                                                                       (string.IsNullOrEmpty(p.Name) &&
                                                                        id.Equals(p.GetType().Name)));
                            if (toolBar != null)
                            {
                                // if exists, then restore position
                                toolBar.Band = Convert.ToInt32(pos[1]);
                                toolBar.BandIndex = Convert.ToInt32(pos[2]);
                            }
                        }
                        catch (Exception ex)
                        {
                            c3Trace.LogException(ex);
                        }
                    }
                }

                // Sortiere die Toolbars, je nachdem wo sie hin sollen, dann erst hinzufügen!
                IOrderedEnumerable<ToolBar> ordered = _waiting.OrderBy(p => (p.Band * 100) + p.BandIndex);
                foreach (ToolBar toolBar in ordered)
                {
                    InternalAddToolBarToTray(toolBar);
                }
                
                _initialized = true;
            }

            /// <summary>
            /// Applies "SimpleToolBarStyle" from the tray's resources, which throws if that
            /// resource cannot be found. Only Button items directly in the toolbar receive the
            /// "menuForeground" brush. Always returns true.
            /// </summary>
            public bool InternalAddToolBarToTray(ToolBar toolBar)
            {
                // simulates new toolbar look
                toolBar.Style = _tray.FindResource("SimpleToolBarStyle") as Style;
                // Its nessessary to do this brutally (using direct brushes)
                // it is also possible to define the style, template etc in toolbar class
                foreach (var item in toolBar.Items)
                {
                    Control c = item as Control;
                    if (c != null)
                    {
                        Button b = c as Button;
                        if (b != null)
                        {
                            var newFore = b.TryFindResource("menuForeground") as Brush;
                            if (newFore != null)
                            {
                                b.Foreground = newFore;
                            }
                        }
                    }
                }
                _tray.ToolBars.Add(toolBar);

                return true;
            }

            public ToolBar GetToolBar(Type type)
            {
                // Matches the exact runtime type, not subclasses, and returns the first such
                // toolbar or null.
                return _tray.ToolBars.FirstOrDefault(p => p.GetType() == type);
            }

            public void StoreToolBarPosition()
            {
                // if initilized is false, then nothing has changes
                if (!_initialized)
                {
                    return;
                }

                // Writes one "name:band:bandIndex" entry per toolbar in the tray, for example
                // "MainToolBar:0:1". A toolbar without a Name falls back to its type name, the
                // same key InitToolBar looks for.
                ToolBarConfig settings = new ToolBarConfig();
                foreach (ToolBar toolbar in _tray.ToolBars)
                {
                    string name = toolbar.Name;
                    if (string.IsNullOrEmpty(name))
                    {
                        // if name is not set, use type.Name instead
                        name = toolbar.GetType().Name;
                    }
                    string entry = (String.Format("{0}:{1}:{2}", name, toolbar.Band, toolbar.BandIndex));
                    settings.Add(entry);
                }

                Settings.Default.ToolBarSettings = settings;
                Settings.Default.SaveEx();
            }
        }

        /// <summary>
        /// Adds user controls to the end of the status bar; AddToStatusBar always returns true.
        /// </summary>
        class StatusBarService : IStatusBarService
        {
            private readonly StatusBar _statusBar;
            public StatusBarService(StatusBar statusBar)
            {
                _statusBar = statusBar;
            }

            public bool AddToStatusBar(UserControl statusBarUserControl)
            {
                _statusBar.Items.Add(statusBarUserControl);
                return true;
            }
        }


    }
}
