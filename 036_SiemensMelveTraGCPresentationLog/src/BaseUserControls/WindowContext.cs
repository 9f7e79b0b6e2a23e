/*
 * Keeps the window-wide selection state of the presentation layer in WPF dependency properties on
 * one shared instance: the connected analyzer, application, method, stream, navigation view,
 * authorization role and busy flag. Setters write ids and connections into ContextMediator, and
 * this class reacts to its PropertyChanged notifications by loading the matching analyzer,
 * application or method into its own properties. OnPropertyChanged turns those property changes
 * into CLR events. A connection passes through a login dialog, DoConnect, a new time handler and a
 * role lookup, and the old analyzer is disposed only after its successor is in place. Because the
 * instance is built in a static initializer that resolves services from UnityProvider.Container,
 * that container must be configured before Instance is first read.
 */
#region Namespaces
using MethodInfo = Siemens.MelveTra.GC.Model.GcMethodInfo;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using Csla;
using Microsoft.Practices.Composite.Events;
using Unity;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.ModelInterop;
using Siemens.MelveTra.GC.PresentationLogic.Dialogs;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
#endregion

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Implements IAnalyzerNameProvider so that other code can fetch the analyzer name through the
    /// container; the constructor registers this instance for that interface.
    /// </summary>
    public class WindowContext : DependencyObject, IAnalyzerNameProvider, IDisposable
    {
        #region Fields

        public static readonly DependencyProperty NavigationBarWidthProperty =
            DependencyProperty.Register("NavigationBarWidth", typeof(GridLength), typeof(WindowContext));

        /// <summary>
        /// Defaults to true, so the navigation bar starts expanded.
        /// </summary>
        public static readonly DependencyProperty NavigationBarIsExpandedProperty =
            DependencyProperty.Register("NavigationBarIsExpanded", typeof(bool), typeof(WindowContext), new UIPropertyMetadata(true));

        /// <summary>
        /// Has no public setter, so it is written only inside this class: by the connection
        /// handling, by SetCurrentAnalyzer, or cleared on failure.
        /// </summary>
        public static readonly DependencyProperty CurrentAnalyzerProperty =
            DependencyProperty.Register("CurrentAnalyzer", typeof(GcAnalyzer), typeof(WindowContext), new UIPropertyMetadata(null));

        public static readonly DependencyProperty NavigationViewsProperty =
            DependencyProperty.Register("NavigationViews", typeof(ObservableCollection<INavigationView>), typeof(WindowContext), new UIPropertyMetadata(null));

        public static readonly DependencyProperty CurrentNavigationViewProperty =
            DependencyProperty.Register("CurrentNavigationView", typeof(INavigationView), typeof(WindowContext), new UIPropertyMetadata(null));

        public static readonly DependencyProperty CurrentApplicationProperty =
            DependencyProperty.Register("CurrentApplication", typeof(GcApplication), typeof(WindowContext), new UIPropertyMetadata(null));

        public static readonly DependencyProperty SelectedMethodProperty =
            DependencyProperty.Register("SelectedMethod", typeof(GcMethodInfo), typeof(WindowContext), new UIPropertyMetadata(null));

        public static readonly DependencyProperty SelectedStreamProperty =
            DependencyProperty.Register("SelectedStream", typeof(GcStream), typeof(WindowContext), new UIPropertyMetadata(null));

        /// <summary>
        /// Stays Undefined until a successful connection looks up the role for the current user.
        /// </summary>
        public static readonly DependencyProperty AuthorizedRoleProperty =
            DependencyProperty.Register("AuthorizedRole", typeof(AuthorizationRoles), typeof(WindowContext), new UIPropertyMetadata(AuthorizationRoles.Undefined));

        /// <summary>
        /// Private, so only IsBusyHandler can turn the busy flag on and off; outside code reads it
        /// through IsBusy.
        /// </summary>
        private static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(WindowContext), new UIPropertyMetadata(false));

        /// <summary>
        /// Shows "---" until the memory timer ticks for the first time.
        /// </summary>
        public static readonly DependencyProperty MemoryProperty =
            DependencyProperty.Register("Memory", typeof(string), typeof(WindowContext), new UIPropertyMetadata("---"));

        /// <summary>
        /// Built in the static initializer, so the constructor's mediator subscriptions, container
        /// registrations and event subscription run the first time the type is touched.
        /// </summary>
        private static WindowContext _context = new WindowContext();

        /// <summary>
        /// Filled by Login after the dialog is acknowledged and passed to GcAnalyzer.GetGcAnalyzer
        /// in DoConnect; only ClearAuthorizationContext sets them back to null.
        /// </summary>
        private string _username;
        private string _password;

        /// <summary>
        /// Registered in the container as ITimeHandlerProvider, so code resolving that interface
        /// sees each handler swap made by SetTimeHandler.
        /// </summary>
        private TimeHandlerProvider _timehandlerProvider = new TimeHandlerProvider();

        /// <summary>
        /// Created and started only by InitDebugMode; it drives the Memory display.
        /// </summary>
        private DispatcherTimer _timer;

        #endregion Fields

        #region Constructors

        private WindowContext()
        {
            GridLengthConverter gridLengthConverter = new GridLengthConverter();
            // A plain number converts to a pixel GridLength, so the bar starts 300
            // device-independent pixels wide.
            NavigationBarWidth = (GridLength)gridLengthConverter.ConvertFrom(300);

            NavigationViews = new ObservableCollection<INavigationView>();

            // Sets the initial current navigation view
            BindingHelper.SetBinding(this, CurrentNavigationViewProperty, this, "NavigationViews/");

            // Monitoring changes in the ContextMediator
            ContextMediator.Instance.PropertyChanged += ContextMediator_PropertyChanged;
            ContextMediator.Instance.PostConnectionChanged += ContextMediator_PostConnectionChanged;

            // Registered before any connection exists, so resolvers get the provider itself and
            // read its CurrentTimeHandler later, after SetTimeHandler has filled it.
            UnityProvider.Container.RegisterInstance<ITimeHandlerProvider>(_timehandlerProvider);
            UnityProvider.Container.RegisterInstance<IAnalyzerNameProvider>(this);

            IEventAggregator eventAggregator = UnityProvider.Container.Resolve<IEventAggregator>();
            var loginEvent = eventAggregator.GetEvent<LoginRequestedEvent>();
            // LoginRequestedEvent subscribers receive the argument and signal refusal through its
            // Cancel flag; see OnLoginRequested.
            loginEvent.Subscribe(OnLoginRequested);
        }

        #endregion Constructors

        #region Properties

        public GridLength NavigationBarWidth
        {
            get { return (GridLength)GetValue(NavigationBarWidthProperty); }
            set { SetValue(NavigationBarWidthProperty, value); }
        }

        public bool NavigationBarIsExpanded
        {
            get { return (bool)GetValue(NavigationBarIsExpandedProperty); }
            set { SetValue(NavigationBarIsExpandedProperty, value); }
        }

        public GcAnalyzer CurrentAnalyzer
        {
            get { return (GcAnalyzer)GetValue(CurrentAnalyzerProperty); }
        }

        public ITimeHandler TimeHandler
        {
            get { return _timehandlerProvider.CurrentTimeHandler; }
        }

        /// <summary>
        /// Installs the new handler before disposing the old one, so the provider never hands out a
        /// handler that has already been disposed. Passing null clears the provider and disposes
        /// whatever was there.
        /// </summary>
        private void SetTimeHandler(GcTimeHandler timeHandler)
        {
            var oldTimeHandler = _timehandlerProvider.CurrentTimeHandler;
            _timehandlerProvider.CurrentTimeHandler = timeHandler;
            if (oldTimeHandler != null)
                ((IDisposable)oldTimeHandler).Dispose();
        }

        public ObservableCollection<INavigationView> NavigationViews
        {
            get { return (ObservableCollection<INavigationView>)GetValue(NavigationViewsProperty); }
            set { SetValue(NavigationViewsProperty, value); }
        }

        public INavigationView CurrentNavigationView
        {
            get
            {
                return (INavigationView)GetValue(CurrentNavigationViewProperty);
            }
            private set
            {
                // Moves the current item of the default collection view, and the binding set in
                // the constructor carries it into CurrentNavigationViewProperty. A view that is
                // not in NavigationViews leaves the current view unchanged.
                ICollectionView cwNavigationViews = CollectionViewSource.GetDefaultView(NavigationViews);
                INavigationView newView = value;
                if (cwNavigationViews != null && cwNavigationViews.Contains(newView))
                {
                    cwNavigationViews.MoveCurrentTo(newView);
                }
            }
        }

        /// <summary>
        /// Attempts to change the current navigation view
        /// </summary>
        /// <param name="newView"></param>
        /// <returns></returns>
        public bool TryChangeCurrentView(INavigationView newView)
        {
            // The outgoing view re-raises its logical path change before the switch, so listeners
            // see its final path before the new view takes over.
            INavigationView currentView = CurrentNavigationView;
            if (currentView != null && currentView.CurrentLogicalPath != null)
            {
                // force a CurrentLogicalPathChanged event for the current logical path
                currentView.ForceCurrentLogicalPathChanged();
            }
            
            // succeeded starts as true and nothing changes it, so the view is always switched,
            // NavigationViewChanged is always raised and the method returns true. This also
            // happens when the private setter ignored a view that is not in the list.
            bool succeeded = true;
            if (succeeded)
            {
                CurrentNavigationView = newView;
                // raise event for list of navigation views
                EventHandler navigationViewChanged = NavigationViewChanged;
                if (navigationViewChanged != null)
                {
                    navigationViewChanged(this, new EventArgs());
                }
            }

            return succeeded;
        }

        public GcApplication CurrentApplication
        {
            get { return (GcApplication)GetValue(CurrentApplicationProperty); }
        }

        /// <summary>
        /// The setter only writes the method id to ContextMediator. The getter changes once
        /// OnNewMethod runs for that id and loads the method into SelectedMethodProperty.
        /// </summary>
        public MethodInfo SelectedMethod
        {
            get { return (MethodInfo)GetValue(SelectedMethodProperty); }
            set { SetCurrentMethod(value); }
        }

        public GcStream SelectedStream
        {
            get { return (GcStream)GetValue(SelectedStreamProperty); }
            set { SetValue(SelectedStreamProperty, value); }
        }

        public AuthorizationRoles AuthorizedRole
        {
            get { return (AuthorizationRoles)GetValue(AuthorizedRoleProperty); }
            set { SetValue(AuthorizedRoleProperty, value); }
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
        }

        /// <summary>
        /// Each read creates a new busy marker and raises the busy count. Wrap the read in a using
        /// block so that Dispose runs exactly once for each read.
        /// </summary>
        public IDisposable BusyTimespan
        {
            get
            {
                return new IsBusyHandler();
            }
        }

        public string Memory
        {
            get { return (string)GetValue(MemoryProperty); }
            set { SetValue(MemoryProperty, value); }
        }

        public static WindowContext Instance
        {
            get { return _context; }
        }

        #endregion Properties

        #region Events

        public event EventHandler AnalyzerChanged;
        public event EventHandler ApplicationChanged;
        public event EventHandler SelectedMethodChanged;
        public event EventHandler NavigationViewChanged;

        #endregion Events

        #region Methods

        /// <summary>
        /// Counts nested busy scopes in a static counter. For example, with two markers open the
        /// count is 2: disposing the first leaves IsBusy true, and disposing the second brings the
        /// count to 0 and queues the reset.
        /// </summary>
        private class IsBusyHandler : IDisposable
        {
            private static int _count = 0;

            public IsBusyHandler()
            {
                _count++;
                // Sets the flag directly and again through a Send-priority dispatch. The empty
                // Background-priority Invoke then blocks until the dispatcher has handled all
                // higher-priority work, including rendering, so the busy look is painted before
                // the caller's work starts.
                Instance.SetValue(IsBusyProperty, true);
                // Introduced to give the framework the chance to repaint the whole window
                Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(delegate
                {
                    Instance.SetValue(IsBusyProperty, true);
                }));
                Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
                {
                }));
            }

            public void Dispose()
            {
                _count--;
                if (_count == 0)
                {
                    // The reset is queued at Background priority instead of run inline, so it
                    // happens only after pending rendering and input have been processed.
                    Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
                    {
                        // Reset the window
                        Instance.SetValue(IsBusyProperty, false);
                    }));
                }
            }
        }

        private void InitDebugMode()
        {
            _timer = new DispatcherTimer();
            // Ticks once a second.
            _timer.Interval = new TimeSpan(0, 0, 1);
            _timer.Tick += _timer_Tick;
            _timer.Start();
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Passing false reads the managed heap size without forcing a collection.
            long totalMemory = System.GC.GetTotalMemory(false);

            // Integer division truncates, so 2,500,000 bytes becomes 2441 and is shown as "2441
            // kB".
            totalMemory /= 1024;

            Memory = String.Format("{0} kB", totalMemory);
        }

        /// <summary>
        /// The three checks are independent, so each notification runs at most one of the loaders,
        /// chosen by the name of the mediator property that changed.
        /// </summary>
        private void ContextMediator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Connection"))
                OnNewConnection();
            if (e.PropertyName.Equals("ApplicationId"))
                OnNewApplication();
            if (e.PropertyName.Equals("MethodId"))
                OnNewMethod();
        }

        private void ContextMediator_PostConnectionChanged(object sender, EventArgs e)
        {
            // Picks the application with the smallest Id. For example, ids 7, 3 and 5 give 3.
            // Writing it to the mediator lets OnNewApplication load that application when the
            // mediator reports the ApplicationId change.
            if (CurrentAnalyzer != null && CurrentAnalyzer.ApplicationInfoList.Count > 0)
            {
                var firstAppInf = CurrentAnalyzer.ApplicationInfoList
                    .OrderBy(p => p.Id)
                    .ElementAt(0);
                ContextMediator.Instance.ApplicationId = firstAppInf.Id;
            }
        }

        public void OnLoginRequested(LoginRequestedEventArgument arg)
        {            
            // Cancel is the inverse of the login result, so a dismissed dialog cancels the
            // request.
            if (Login(arg.IpAddress))
            {
                arg.Cancel = false;
            }
            else
            {
                arg.Cancel = true;
            }
        }

        public void OnNewConnection()
        {
            // OsC 6630 I-PAG-OSC65C
            // Clear this, because we need a Connection
            // This will be set again in this method
            SetTimeHandler(null);

            // The handle is built before the null check. A null mediator connection clears the
            // analyzer and stops there, and so does the time handler cleared just above.
            ConnectionHandle connection = new ConnectionHandle(ContextMediator.Instance.Connection);
            if (ContextMediator.Instance.Connection == null)
            {
                SetValue(CurrentAnalyzerProperty, null);
                return;
            }
            // A connection that is not connected leaves CurrentAnalyzer unchanged, but the time
            // handler has already been cleared.
            if (connection.IsConnected)
            {
                // OsC 8907 I-PAG-OSC85B
                bool isSameAnalyzer = connection.IsSameAnalyzer(CurrentAnalyzer);
                // This allow us to not only get rid of the model but also to work with DomainNotifier
                GcAnalyzer analyzerToDispose = CurrentAnalyzer;

                ExceptionData ed = null;
                // DoConnect logs any exception and returns null together with the logged data in
                // ed, so the failure branch below turns it into a user message.
                GcAnalyzer analyzer = DoConnect(connection, out ed);
                if (analyzer != null)
                {
                    // The analyzer is cached referenced on IPGLB
                    ContextMediator.Instance.AnalyzerKey = ((IAnalyzerRegisterObject)analyzer).AnalyzerKey;

                    // The time handler and role are set before CurrentAnalyzerProperty, so
                    // AnalyzerChanged subscribers that run in OnPropertyChanged already see both
                    // for the new analyzer.
                    var settingsService = UnityProvider.Container.Resolve<IBaseApplicationSettingsService>();
                    // This call was split from SetCurrentAnalyzer
                    // The idea is to allow callers to set an analyzer w/o resetting the method
                    SetTimeHandler(GcTimeHandler.BuildTimeHandler(analyzer, settingsService));

                    // Determine the Authorization Level
                    AuthorizationRoles role = GcIsInRoleProvider.GetAuthorizationLevel(Csla.ApplicationContext.User, analyzer);
                    SetValue(AuthorizedRoleProperty, role);

                    SetValue(CurrentAnalyzerProperty, analyzer);

                    // A method may not be loaded yet for the analyzer
                    var mainPresenterService = UnityProvider.Container.Resolve<IMainPresenterService>();
                    if (mainPresenterService != null && !isSameAnalyzer)
                    {
                        NavigationArgument arg = new NavigationArgument(KnownViewTypes.NONE);
                        // Navigates to KnownViewTypes.NONE only when the analyzer is a different
                        // one; reconnecting to the same analyzer keeps the current view.
                        mainPresenterService.NavigationService.NavigateTo(arg);
                    }

                    // OsC 15722 I-PAG-OSC128B
                    // No need to load the current app and method
                    
                    if (analyzerToDispose != null)
                    {
                        // The old analyzer is disposed only after the new one is in the property,
                        // so bindings never point at a disposed analyzer in between.
                        analyzerToDispose.Dispose();
                    }
                }
                else
                {
                    // Clear the analyzer - It failed

                    SetValue(CurrentAnalyzerProperty, null);
                    if (analyzerToDispose != null)
                    {
                        analyzerToDispose.Dispose();
                    }
                    if (ed != null)
                    {
                        // Only user-message and validation failures have their innermost message
                        // appended. Any other failure, or no exception data, falls through to the
                        // generic apology.
                        if (ed.InnermostException is UserMessageException || ed.InnermostException is Csla.Validation.ValidationException)
                        {
                            string msg = MessageBuilder.BuildMessage("steMessage_User_NoConnection", "Couldn't establish connection") + " " + ed.InnermostMessage;
                            throw new UserMessageException(msg);
                        }
                    }
                    string defaultMessage = MessageBuilder.BuildMessage("steMessage_User_NoConnection", "Couldn't establish connection") + " " + MessageBuilder.BuildMessage("steMessage_Error_SorryForInconvenience", "Sorry for the inconvenience.");
                    throw new UserMessageException(defaultMessage);
                }                
            }
        }

        public void OnNewApplication()
        {
            int? applicationId = ContextMediator.Instance.ApplicationId;
            // Expects CurrentNavigationView to be set whenever an analyzer and an application id
            // are both present, because the path reset below dereferences it.
            if (CurrentAnalyzer != null && applicationId.HasValue)
            {
                GcApplication app = CurrentAnalyzer.GetApplicationById(applicationId.Value);
                SetValue(CurrentApplicationProperty, app);

                // Since the current application has changed, reset the current path
                CurrentNavigationView.ResetCurrentPath();
            }
            else
            {
                SetValue(CurrentApplicationProperty, null);
            }
        }

        public void OnNewMethod()
        {
            int? applicationId = ContextMediator.Instance.ApplicationId;
            int? methodId = ContextMediator.Instance.MethodId;
            // A method is loaded only when the analyzer, the application id and the method id are
            // all present; any missing piece clears the selection.
            if (CurrentAnalyzer != null && applicationId.HasValue && methodId.HasValue)
            {
                GcApplication app = CurrentAnalyzer.GetApplicationById(applicationId.Value);
                // The method could be null - when going from a small method to a large method
                if (app != null)
                {
                    GcMethodInfo method = app.MethodList.GetMethodById(methodId.Value);
                    SetValue(SelectedMethodProperty, method);
                }
                else
                {
                    SetValue(SelectedMethodProperty, null);
                }
            }
            else
            {
                SetValue(SelectedMethodProperty, null);
            }
        }

        private bool Login(string ipAddress)
        {
            // hasAnalyzer stays false, so the condition is true on every call and the dialog is
            // shown for each login request.
            bool hasAnalyzer = false;
            // Introduced May 2013
            // It seems that this task moved from the ControlService.Connect
            // to here .. but per connection request it not per first connection
            // Example connection to same analyzer on non-wan connection should allow without login
            if (!HasAuthorizationContext() || !hasAnalyzer)
            {
                LoginDialogHandler handler = new LoginDialogHandler();
                LoginDialogHandler.LoginDialogData loginDialogData = handler.DisplayLoginDialog(ipAddress);
                if (loginDialogData.DialogAcknowledged)
                {
                    // The credentials are kept in memory for DoConnect and also pushed to
                    // ContextMediator.
                    _username = loginDialogData.Username;
                    _password = loginDialogData.Password;
                    ContextMediator.Instance.PropagateLoginContext(_username, _password);
                    return true;
                }
                else
                {
                    return false;
                }               
            }
            return true;
        }
        private GcAnalyzer DoConnect(ConnectionHandle connection, out ExceptionData ed)
        {
            // A fresh trace object is used for logging here; the analyzer stays null on every path
            // that throws.
            ExceptionData ex = null;
            CS3Trace cs3trace = new CS3Trace(null);
            GcAnalyzer analyzer =null;
            try
            {
                // Exceptions are logged and returned through ed with a null analyzer. On a
                // normal return ed is null.
                if (connection.IsConnected == false)
                {
                    // An unconnected handle is routed through the same catch and log path as a
                    // failure from GetGcAnalyzer.
                    throw new UserMessageException(String.Format("Connection failed. Couldn't connect to {0}", connection.IpAddress,connection.Port));
                }
                analyzer = GcAnalyzer.GetGcAnalyzer(connection.Connection, connection.DbVersion, _username, _password);
                // The analyzer is registered and put into edit mode before it is returned, so
                // callers always receive it already in that state.
                AnalyzerExtension.Register(analyzer);
                analyzer.BeginEdit(); // OsC 8907
            }
            catch (UserMessageException e)
            {
                // We catch this exception just in order to log it
                // The exception is raised to the UI
                ex = cs3trace.LogException(e);
                analyzer = null;
            }
            catch (Exception e)
            {
                ex = cs3trace.LogException(e);
                analyzer = null;
            }
			// ed is null on a normal return and holds the logged exception data when an exception
			// was caught.
			ed = ex;
            return analyzer;
        }

        // Show some custom busy GUI while the BackgroundWorker has not finished
        public void ShowBusyWait(BackgroundWorker bgWorker)
        {
            DispatcherFrame df;
            using (IsBusyHandler bh = new IsBusyHandler())
            {
                while (bgWorker.IsBusy == true)
                {
                    // Each pass pushes a nested frame that ends once a Background-priority
                    // callback runs, which comes after pending input and rendering. IsBusy on the
                    // worker is then checked again, so the UI stays responsive without returning
                    // to the caller.
                    df = new DispatcherFrame();
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), df);
                    Dispatcher.PushFrame(df);
                }
            }
        }

        /// <summary>
        /// Setting Continue to false makes the matching Dispatcher.PushFrame return; the null
        /// return only satisfies DispatcherOperationCallback.
        /// </summary>
        public object ExitFrame(object f)
        {
            ((DispatcherFrame)f).Continue = false;

            return null;
        }

        /// <summary>
        /// Dependency property callbacks fire only when a value actually changes, so this raises
        /// both events without changing anything so that listeners can reload the same analyzer and
        /// application.
        /// </summary>
        public void RefreshCurrentAnalyzer()
        {
            // raise event for analyzer
            EventHandler analyzerChanged = AnalyzerChanged;
            if (analyzerChanged != null)
            {
                analyzerChanged(this, new EventArgs());
            }
            // raise event for currentApplication
            EventHandler applicationChanged = ApplicationChanged;
            if (applicationChanged != null)
            {
                applicationChanged(this, new EventArgs());
            }
        }

        public void SetCurrentAnalyzer(GcAnalyzer analyzer)
        {
            CS3Trace cs3trace = OBJECT.CS3Trace(this);
            if (analyzer != null)
            {
                // OsC 10021 - The Mode could have modified the Heat ID
                // To avoid this, we don't want it to enter this method
                // The connection calls here .. so we could raise a new event
                // PageResetRecalc where we could call SetCurrentAnalyzer
                // Prior to resetting the connection
                bool autoRefresh = true;
                // If the settings service resolves to null, autoRefresh stays true and the
                // connection path below is taken.
                var settings = UnityProvider.Container.Resolve<IBaseApplicationSettingsService>();
                if (settings != null)
                {
                    autoRefresh = settings.AutoRefreshOnSave;                    
                }
                if (autoRefresh == false)
                {
                    // prevent the connection from changing, which will cleanup the HeatId
                    cs3trace.InfoHigh((object begin) => "SetValue");
                    // Sets the analyzer directly, without passing through the mediator, so
                    // OnNewConnection does not run: no new time handler, role lookup or navigation
                    // reset.
                    SetValue(CurrentAnalyzerProperty, analyzer);
                    cs3trace.InfoHigh((object end) => "SetValue");
                    return;
                }

                cs3trace.InfoHigh((object begin) => "SetCurrentConnection");
                // The analyzer's connection goes through the mediator, which leads to
                // OnNewConnection and a fresh analyzer built from that connection.
                SetCurrentConnection(analyzer.GetConnection());
                cs3trace.InfoHigh((object end) => "SetCurrentConnection");
            }
            else
            {
                // Which will call CloseConnection and raise the event
                SetCurrentConnection(null);
            }
        }

        // This method is still used in 
        // LoginDialog ValidateConnection
        // and in here (WindowContext)
        public bool SetCurrentConnection(object connection)
        {
            // Both branches write the argument to ContextMediator, and the method returns true on
            // every call. The work that follows a connection change happens in OnNewConnection
            // when the mediator reports it.
            if (connection != null)
            {
                ContextMediator.Instance.Connection = connection;
            }
            else
            {
                ContextMediator.Instance.Connection = null;
            }
            return true;
        }

        public void SetCurrentApplication(int? applicationId)
        {
            if (applicationId.HasValue)
            {
                ContextMediator.Instance.ApplicationId = applicationId;
            }
            else
            {
                ContextMediator.Instance.ApplicationId = null;
            }
        }

        /// <summary>
        /// A null application maps to a null id, which clears the application selection through the
        /// mediator.
        /// </summary>
        public void SetCurrentApplication(GcApplication app)
        {
            int? id = null;
            if (app != null)
            {
                id = app.Id;
            }
            SetCurrentApplication(id);
        }

        /// <summary>
        /// Static, so it works only through ContextMediator and never touches the instance's
        /// SelectedMethodProperty directly.
        /// </summary>
        private static void SetCurrentMethod(GcMethodInfo value)
        {
            if (value != null)
            {
                ContextMediator.Instance.MethodId = value.Id;
            }
            else
            {
                ContextMediator.Instance.MethodId = null;
            }
        }

        /// <summary>
        /// Turns dependency property changes into CLR events. Because WPF calls this only when the
        /// effective value changes, setting the same analyzer again raises nothing.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == CurrentAnalyzerProperty)
            {
                if (AnalyzerChanged != null)
                {
                    AnalyzerChanged(this, new EventArgs());
                }
            }
            else if (e.Property == CurrentApplicationProperty)
            {
                if (ApplicationChanged != null)
                {
                    ApplicationChanged(this, new EventArgs());
                }
            }
            else if (e.Property == SelectedMethodProperty)
            {
                if (SelectedMethodChanged != null)
                {
                    SelectedMethodChanged(this, new EventArgs());
                }
            }
            else if (e.Property == CurrentNavigationViewProperty)
            {
                if (CurrentNavigationView != null)
                {
                    // The view's ToString text becomes BaseDataGrid.CurrentViewName, and an empty
                    // string is stored when there is no view.
                    BaseDataGrid.CurrentViewName = CurrentNavigationView.ToString();
                }
                else
                {
                    BaseDataGrid.CurrentViewName = string.Empty;
                }
            }
        }

        // Indicates if an authorization context - a username and password is present
        private bool HasAuthorizationContext()
        {
            // Both values must be non-null; a username without a password does not count.
            return (_username != null) && (_password != null);
        }

        // When a connection is invalid, we need to clear any current acquired Security context
        // in order to force a new login
        // This is the only place the Password and Username are set to null
        public void ClearAuthorizationContext()
        {
            _username = null;
            _password = null;
        }

        /// <summary>
        /// Clears the mediator connection before disposing the analyzer, so the connection-change
        /// handling runs while the analyzer is still usable. With no analyzer nothing is done.
        /// </summary>
        public void Dispose()
        {
            GcAnalyzer analyzer = CurrentAnalyzer;
            if (analyzer != null)
            {
                SetCurrentConnection(null);
                analyzer.Dispose();
            }
        }

        /// <summary>
        /// Returns true only when there is an analyzer with a connection and
        /// ConnectionHandle.Reconnect returns a new connection. In that case the new connection
        /// goes through the mediator and navigation is reset to an empty view.
        /// </summary>
        public bool Reconnect()
        {
            bool rv=false;
            if (CurrentAnalyzer != null && CurrentAnalyzer.GetConnection()!=null)
            {
                ConnectionHandle connection = new ConnectionHandle(CurrentAnalyzer.GetConnection());
                object newconnection = connection.Reconnect();
                if (newconnection != null)
                {
                    SetCurrentConnection(newconnection);
                    var mainPresenterService = UnityProvider.Container.Resolve<IMainPresenterService>();
                    if (mainPresenterService != null)
                    {
                        NavigationArgument arg = new NavigationArgument(KnownViewTypes.NONE);
                        mainPresenterService.NavigationService.NavigateTo(arg);
                    }
                    rv=true;
                }
            }
            return rv;
        }

        // OsC 9971 This is called during the idle pulse when the timerTick comes
        // to determinne if the connection had switched connection
        // we don't want to retry and perform work here, we just want to know if the
        // Connection had moved while we were idle
        internal bool ProbeCurrentAnalyzerConnection()
        {
            // Requires CurrentAnalyzer to be set; with null, GetConnection is called on a null
            // reference and throws.
            ConnectionHandle connection = new ConnectionHandle(CurrentAnalyzer.GetConnection());
            return connection.ProbeCurrentAnalyzerConnection();
        }

        public string GetAnalyzerName()
        {
            // Gives placeholders instead of null, e.g. no analyzer gives "(null)" and a name of "
            // " gives "(unknown)".
            if (CurrentAnalyzer == null)
            {
                return "(null)";
            }

            string name = CurrentAnalyzer.Name;
            if (string.IsNullOrWhiteSpace(name))
            {
                return "(unknown)";
            }

            return CurrentAnalyzer.Name;
        }
        #endregion Methods

    }
}
