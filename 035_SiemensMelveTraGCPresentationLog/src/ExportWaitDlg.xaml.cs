/*
 * A modal wait dialog, owned by the main window, that pauses a running application while it is
 * open. It closes itself with a true result when the application reports a SneMode change and
 * IsSneRunning is false. It records the application's running state when it opens and exposes
 * RunAfterExport for bindings and for the caller. It listens to the application's PropertyChanged
 * only from Loaded until it closes. Cancel restores the recorded running state and then closes
 * with a false result.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// Interaction logic for ExportWaitDlg.xaml
    /// </summary>
    public partial class ExportWaitDlg : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Set to true only when the application was running at construction; nothing here sets it
        /// back to false.
        /// </summary>
        bool _runAfterExport;
        /// <summary>
        /// Running state captured once at construction; Cancel compares the live state against it
        /// to decide whether to hold or resume.
        /// </summary>
        bool _isAppRunning;

        public ExportWaitDlg(int appId, Common.ExportObjectType objectType, int objectId)
        {
            InitializeComponent();

            this.Owner = Application.Current.MainWindow;

            Analyzer = AnalyzerContext.Analyzer;
            GcApplication = AnalyzerContext.GetApplication(appId);

            // Read before Hold is called, so it records the state the dialog found rather than the
            // paused one.
            _isAppRunning = GcApplication.IsAppRunning;

            // We pause the application if it is running.
            if(_isAppRunning)
            {
                this.RunAfterExport = _isAppRunning;

                // put the long operation in the pause state
                GcApplication.Hold();
            }

            // Bindings in the XAML resolve against the dialog's own properties, such as
            // RunAfterExport.
            DataContext = this;

            // Subscribing only when Loaded, and unsubscribing on Closed, which covers every way
            // the window closes, keeps the application from holding a handler after the dialog is
            // gone. A second removal of an absent handler is a no-op.
            this.Loaded += ExportWaitDlg_Loaded;
            this.Closed += (s, args) => UnregisterEventHandlers();
        }

        public bool RunAfterExport
        {
            get
            {
                return _runAfterExport;
            }
            set
            {
                // PropertyChanged is raised only on a real change, so rebinding the same value
                // stays silent.
                if (_runAfterExport != value)
                {
                    _runAfterExport = value;
                    OnPropertyChanged("RunAfterExport");
                }
            }
        }

        public Analyzer Analyzer { get; private set; }
        public GcApplication GcApplication { get; private set; }

        private void ExportWaitDlg_Loaded(object sender, RoutedEventArgs e)
        {
            RegisterEventHandlers();
        }

        private void GcApplication_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property names are ignored; the wait ends only when SneMode changes and the
            // application reports SNE is no longer running.
            if (e.PropertyName == "SneMode")
            {
                if (!GcApplication.IsSneRunning)
                {
                    UnregisterEventHandlers();
                    // On a window shown with ShowDialog, setting DialogResult closes it and makes
                    // ShowDialog return true.
                    this.DialogResult = true;
                }
            }
        }

        private void _btnCancel_Click(object sender, RoutedEventArgs e)
        {
            var isAppRunning = GcApplication.IsAppRunning;

            // If the application was stopped at opening but runs now, it is held again. If it was
            // running at opening (and so was held) but is stopped now, it is resumed. If the two
            // states match, nothing is done.
            if (isAppRunning && !_isAppRunning)
            {
                GcApplication.Hold();
            }
            else if (!isAppRunning && _isAppRunning)
            {
                GcApplication.Run();
            }

            // Unsubscribing before closing stops a late SneMode change from setting DialogResult a
            // second time.
            UnregisterEventHandlers();
            this.DialogResult = false;
        }

        #region Event Handling
        void RegisterEventHandlers()
        {
            GcApplication.PropertyChanged += new PropertyChangedEventHandler(GcApplication_PropertyChanged);
        }

        void UnregisterEventHandlers()
        {
            GcApplication.PropertyChanged -= GcApplication_PropertyChanged;
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
