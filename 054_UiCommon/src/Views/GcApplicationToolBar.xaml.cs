/*
 * A WPF toolbar that tracks which application is chosen in its combo box, makes that choice the
 * analyzer's default application, and raises change notifications for "SelectedApplication" and
 * "CycleClock" so bindings refresh. Its run/hold button toggles the chosen application between
 * running and held. When the toolbar's band or band index changes, it asks the shell service, if
 * one can be resolved from the container, to store the toolbar positions.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Microsoft.Practices.Composite.UnityExtensions;

namespace UiCommon.Views
{
    public partial class GcApplicationToolBar : ToolBar, INotifyPropertyChanged
    {
        private GcApplication _selectedApplication;
        public event PropertyChangedEventHandler PropertyChanged;

        public GcApplicationToolBar()
        {
            InitializeComponent();
        }

        #region Public Properties

        public GcApplication SelectedApplication
        {
            get 
            { 
                return _selectedApplication; 
            }
            // Only a combo box selection change assigns this, so the toolbar's choice is always
            // the one the user picked.
            private set
            {
                 // Reselecting the same item leaves the analyzer default alone and raises no
                 // notifications.
                 if (_selectedApplication != value)
                { 
                    _selectedApplication = value;
                    // The analyzer default is updated before notifying, so listeners that read it
                    // see the new application.
                    AnalyzerContext.Analyzer.DefaultApplication = _selectedApplication;
                    OnPropertyChanged("SelectedApplication");
                    OnPropertyChanged("CycleClock");
                }
             }
         }

        #endregion Public Properties

        #region Event Handlers

        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Application.Current.Exit += new ExitEventHandler(Application_Exit);
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
        }

        #endregion Event Handlers

        private void _cboApplications_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection yields null, which is stored and passed on to the analyzer as
            // the default.
            SelectedApplication = (GcApplication)((ComboBox)e.OriginalSource).SelectedItem;
        }

        private void _btnRunHold_Click(object sender, RoutedEventArgs e)
        {
            // The combo box is read directly, and a missing or non-application item ends the click
            // with no action.
            GcApplication app = _cboApplications.SelectedItem as GcApplication;
            if (app == null)
                return;

            if (app.IsAppRunning)
                app.Hold();
            else
                app.Run();
        }

        /// <summary>
        /// This overrides the dependency-property hook; it is separate from the string overload
        /// below that raises PropertyChanged.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Band and band index change when the toolbar is moved within its tray, so only those
            // changes persist positions.
            if (e.Property == ToolBar.BandProperty || e.Property == ToolBar.BandIndexProperty)
            {
                IExtendedShellService shellService = 
                    UnityContainerHelper.TryResolve<IExtendedShellService>(UnityProvider.Container);
                // When no shell service is resolved, the position is not stored.
                if (shellService != null)
                {
                    shellService.ToolBarService.StoreToolBarPosition();
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
