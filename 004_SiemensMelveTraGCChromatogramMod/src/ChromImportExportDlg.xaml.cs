/*
 * A WPF dialog in which the user picks where a chromatogram of one GC application is loaded from
 * or saved to: the latest, archived or simulation store. The radio buttons set ChromSourceTarget,
 * which raises change notifications and calls Update to switch grid columns and window width.
 * ChromCollectionViewSource builds one cached view per target on first access and hooks its
 * CurrentChanged to re-evaluate EnableImportExportButton. On Load/Save or a double-click,
 * OnClosing copies the selection into StreamId and CycleTimeUtc and sets DialogResult, so a caller
 * reads those properties after the dialog returns. The Delete key removes the selected
 * chromatograms after a confirmation that defaults to No.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Siemens.MelveTra.GC.GcModel;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    public partial class ChromImportExportDlg : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The three stores; ChromCollectionViewSource, EnableImportExportButton, Update,
        /// UpdateReturnProperties, DeleteCurrentChromatogram and OnClosing each switch on this
        /// value.
        /// </summary>
        public enum ChromSourceTargetType { Latest, Archived, Simulation };

        /// <summary>
        /// Latest is the default, which is why the constructor calls Update itself; the
        /// ChromSourceTarget setter only calls it on a change.
        /// </summary>
        private ChromSourceTargetType _chromSourceTarget = ChromSourceTargetType.Latest;
        /// <summary>
        /// Each view source is created on first access and kept for the dialog's lifetime, so
        /// switching targets and back keeps that target's sorting and current row.
        /// </summary>
        private DataGridCollectionViewSource _latestChromCollectionViewSource;
        private DataGridCollectionViewSource _archivedChromCollectionViewSource;
        private DataGridCollectionViewSource _simulationChromCollectionViewSource;
        /// <summary>
        /// Holds the archived cycle time that the caller reads after the dialog closes; it is
        /// written from the selected archived row.
        /// </summary>
        private DateTime _cycleTimeUtc;

        private GcApplication _gcApplication;
        private ObservableCollection<StreamVm> _latestChromVmList;
        private ObservableCollection<StreamVm> _simulationChromVmList;
        /// <summary>
        /// True means load, false means save; it changes the title, labels, the enable rule, the
        /// visible panels and the prompts in OnClosing.
        /// </summary>
        private bool _import;
        /// <summary>
        /// All three label options start on, so LabelPreview first shows every line.
        /// </summary>
        private bool _showStreamName = true;
        private bool _showCycleTime = true;
        private bool _showAlarm = true;

        public ChromImportExportDlg(GcApplication app, bool import)
        {
            // The named controls used below are only assigned by InitializeComponent, so it must
            // run before any of them is touched.
            InitializeComponent();

            _gcApplication = app;
            _import = import;
            string str = import ? "Load chromatogram from" : "Save chromatogram to";
            // For a load from an application with Name "A1" and Id 3, the title becomes "Load
            // chromatogram from <analyzer name> - A1(3)".
            this.Title = string.Format("{0} {1} - {2}({3})", str, AnalyzerContext.Analyzer.Name, app.Name, app.Id);
            _lblSourceTarget.Content = import ? "Source:" : "Target:";
            _btnImportExport.Content = import ? "Load" : "Save";

            // Sets the columns and width for the default Latest target, since the setter has not
            // run yet.
            Update();

            Owner = Application.Current.MainWindow;
            // Bindings in the window resolve against this dialog's own properties.
            DataContext = this;
        }

        public ChromSourceTargetType ChromSourceTarget
        {
            get { return _chromSourceTarget; }
            set
            {
                // Choosing the target that is already selected does nothing, so no view is rebuilt
                // and no notification fires.
                if (_chromSourceTarget != value)
                {
                    _chromSourceTarget = value;
                    // Tells the grid to swap to the other cached view and the button to
                    // re-evaluate before Update adjusts the columns.
                    OnPropertyChanged("ChromCollectionViewSource");
                    OnPropertyChanged("EnableImportExportButton");

                    Update();
                }
            }
        }

        public bool EnableImportExportButton
        {
            get
            {
                // The base rule needs a view with a current row; the cases below narrow or, for
                // saving to the archive, replace it.
                bool enabled = ChromCollectionViewSource != null && ChromCollectionViewSource.View.CurrentItem != null;
                switch (ChromSourceTarget)
                {
                    case ChromSourceTargetType.Latest:
                        if (enabled)
                        {
                            var streamVm = ChromCollectionViewSource.View.CurrentItem as StreamVm;
                            // HasChrom is compared as the text "No", so loading from a stream
                            // without a chromatogram is disabled, while saving is allowed for any
                            // stream row.
                            if (_import && streamVm.HasChrom == "No") enabled = false;
                        }
                        break;
                    case ChromSourceTargetType.Archived:
                        // When loading from the archive the base rule stands; when saving, the
                        // result depends only on the date text, so any text DateTime.TryParse
                        // accepts enables the button even with no row selected.
                        if (!_import)
                        {
                            string strArchiveTime = _txtArchiveDate.Text;

                            if (string.IsNullOrEmpty(strArchiveTime)) enabled = false;
                            else
                            {
                                DateTime dt;
                                if (DateTime.TryParse(strArchiveTime, out dt)) enabled = true;
                                else enabled = false;
                            }
                        }
                        break;
                    case ChromSourceTargetType.Simulation:
                        if (enabled)
                        {
                            var streamVm = ChromCollectionViewSource.View.CurrentItem as StreamVm;
                            if (_import && streamVm.HasChrom == "No") enabled = false;
                        }
                        break;
                }
                return enabled;
            }
        }

        /// <summary>
        /// The getter has side effects: the first read for a target builds its view, so even
        /// evaluating EnableImportExportButton can create one.
        /// </summary>
        public DataGridCollectionViewSource ChromCollectionViewSource
        {
            get
            {
                switch (ChromSourceTarget)
                {
                    case ChromSourceTargetType.Latest:
                        if (_latestChromCollectionViewSource == null)
                        {
                            _latestChromVmList = new ObservableCollection<StreamVm>();
                            foreach (Stream stream in _gcApplication.StreamList)
                            {
                                // Latest and Simulation wrap the same stream list, but this one
                                // passes the chromatogram table and the simulation view passes
                                // sim_chrom, so HasChrom reflects each store.
                                _latestChromVmList.Add(new StreamVm(stream, AnalyzerContext.Analyzer.DbConnection.chromatogram));
                            }

                            _latestChromCollectionViewSource = new DataGridCollectionViewSource();
                            _latestChromCollectionViewSource.Source = _latestChromVmList;
                            _latestChromCollectionViewSource.SortDescriptions.Add(new SortDescription("Id", ListSortDirection.Ascending));
                            // After sorting by Id ascending, the stream with the lowest Id starts
                            // as the current row.
                            _latestChromCollectionViewSource.View.MoveCurrentToFirst();
                            // The handler is attached after MoveCurrentToFirst, so the initial
                            // move does not raise it; later selection changes re-evaluate the
                            // button.
                            _latestChromCollectionViewSource.View.CurrentChanged += (s, e) =>
                                {
                                    OnPropertyChanged("EnableImportExportButton");
                                };
                        }
                        return _latestChromCollectionViewSource;

                    case ChromSourceTargetType.Archived:
                        if (_archivedChromCollectionViewSource == null)
                        {
                            _archivedChromCollectionViewSource = new DataGridCollectionViewSource();
                            // The view wraps the application's ArchivedChromCycleList as the
                            // source; rows are ordered by newest cycle first, then by stream id
                            // within a cycle.
                            _archivedChromCollectionViewSource.Source = _gcApplication.ArchivedChromCycleList;
                            _archivedChromCollectionViewSource.SortDescriptions.Add(new SortDescription("CycleTime", ListSortDirection.Descending));
                            _archivedChromCollectionViewSource.SortDescriptions.Add(new SortDescription("StreamId", ListSortDirection.Ascending));
                            _archivedChromCollectionViewSource.View.MoveCurrentToFirst();
                            _archivedChromCollectionViewSource.View.CurrentChanged += (s, e) =>
                                {
                                    ArchivedChromCycle archChromCycle = _archivedChromCollectionViewSource.View.CurrentItem as ArchivedChromCycle;
                                    if (archChromCycle != null)
                                    {
                                        // Copying the selected row's time through the CycleTimeUtc
                                        // setter raises its change notification for anything bound
                                        // to it.
                                        CycleTimeUtc = archChromCycle.CycleTimeUtc;
                                    }

                                    OnPropertyChanged("EnableImportExportButton");
                                };
                        }
                        return _archivedChromCollectionViewSource;

                    case ChromSourceTargetType.Simulation:
                        if (_simulationChromCollectionViewSource == null)
                        {
                            _simulationChromVmList = new ObservableCollection<StreamVm>();
                            foreach (Stream stream in _gcApplication.StreamList)
                            {
                                _simulationChromVmList.Add(new StreamVm(stream, AnalyzerContext.Analyzer.DbConnection.sim_chrom));
                            }

                            _simulationChromCollectionViewSource = new DataGridCollectionViewSource();
                            _simulationChromCollectionViewSource.Source = _simulationChromVmList;
                            _simulationChromCollectionViewSource.SortDescriptions.Add(new SortDescription("Id", ListSortDirection.Ascending));
                            _simulationChromCollectionViewSource.View.MoveCurrentToFirst();
                            _simulationChromCollectionViewSource.View.CurrentChanged += (s, e) =>
                                {
                                    OnPropertyChanged("EnableImportExportButton");
                                };
                        }
                        return _simulationChromCollectionViewSource;
                }

                // Reached only for a value outside the three enum members.
                return null;
            }
        }

        /// <summary>
        /// Filled by UpdateReturnProperties for Latest and Simulation and for archive loads; it
        /// raises no change notification.
        /// </summary>
        public int StreamId { get; set; }

        public DateTime CycleTimeUtc
        {
            get { return _cycleTimeUtc; }
            set
            {
                // Notifies on every set, even when the value is unchanged.
                _cycleTimeUtc = value;
                OnPropertyChanged("CycleTimeUtc");
            }
        }

        public bool ShowStreamName
        {
            get { return _showStreamName; }
            set
            {
                _showStreamName = value;
                // Each label option raises LabelPreview rather than its own name, because the
                // preview text is what changes.
                OnPropertyChanged("LabelPreview");
            }
        }

        public bool ShowCycleTime
        {
            get { return _showCycleTime; }
            set
            {
                _showCycleTime = value;
                OnPropertyChanged("LabelPreview");
            }
        }

        public bool ShowAlarm
        {
            get { return _showAlarm; }
            set
            {
                _showAlarm = value;
                OnPropertyChanged("LabelPreview");
            }
        }

        public string LabelPreview
        {
            get
            {
                // With all three options on, this builds "Detector Name\nStream Name (Cycle
                // Time)\nAlarm"; with only ShowCycleTime on it builds "Detector Name\nCycle Time".
                string result = "Detector Name";

                if (ShowStreamName)
                {
                    result += "\nStream Name";
                }

                if (ShowCycleTime)
                {
                    // The cycle time goes in parentheses on the stream-name line when that line
                    // exists, otherwise on its own line.
                    if (ShowStreamName)
                    {
                        result += " (Cycle Time)";
                    }
                    else
                    {
                        result += "\nCycle Time";
                    }
                }

                if (ShowAlarm)
                {
                    result += "\nAlarm";
                }

                return result;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Delete anywhere in the window runs the same confirmed deletion of the current item
            // as a Delete on a data row.
            if (e.Key == Key.Delete)
            {
                DeleteCurrentChromatogram();
            }
            base.OnKeyDown(e);
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Dispatches on the radio button's Name, so a renamed button matches no case and
            // leaves the target unchanged.
            switch ((sender as RadioButton).Name)
            {
                case "_rbLatest":
                    ChromSourceTarget = ChromSourceTargetType.Latest;
                    break;

                case "_rbArchived":
                    ChromSourceTarget = ChromSourceTargetType.Archived;
                    break;

                case "_rbSimulation":
                    ChromSourceTarget = ChromSourceTargetType.Simulation;
                    break;
            }
        }

        private void _btnImportExport_Click(object sender, RoutedEventArgs e)
        {
            // Both the button and a row double-click go through OnClosing, which can return
            // without closing the dialog.
            OnClosing();
        }

        private void DataRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OnClosing();
        }

        private void DataRow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                DeleteCurrentChromatogram();
                e.Handled = true;
            }
        }

        private void DataRow_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing a row that is already current raises no CurrentChanged, so saving to the
            // archive copies the cycle time here as well.
            if (!_import && ChromSourceTarget == ChromSourceTargetType.Archived)
            {
                ArchivedChromCycle archChromCycle = _archivedChromCollectionViewSource.View.CurrentItem as ArchivedChromCycle;

                if (archChromCycle != null)
                {
                    CycleTimeUtc = archChromCycle.CycleTimeUtc;
                }
            }
            // Raised in every mode, not only on the archived target.
            OnPropertyChanged("EnableImportExportButton");
        }

        private void _txtArchiveDate_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The save-to-archive enable rule reads the text box directly rather than a notifying
            // property, so each edit has to re-raise the button state.
            OnPropertyChanged("EnableImportExportButton");
        }

        #region "INotifyPropertyChanged Members"

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged has no subscribers until bindings attach, hence the null check.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Shows the stream columns for Latest, the archive time and source columns for Archived,
        /// and a reduced stream set for Simulation, and sizes the window to fit each.
        /// </summary>
        private void Update()
        {
            switch (ChromSourceTarget)
            {
                case ChromSourceTargetType.Latest:
                    _dgcStreamName.Visible = true;
                    _dgcStreamId.Visible = true;
                    _dgcAlarm.Visible = true;
                    _dgcWarning.Visible = true;
                    _dgcCycleTime.Visible = true;
                    _dgcArchiveCycleTime.Visible = false;
                    _dgcArchiveSource.Visible = false;
                    _dgcHasChrom.Visible = true;
                    // Label options appear only when loading from the latest store, and the
                    // archive date panel only when saving to the archive.
                    _chromLabelOptions.Visibility = _import ? Visibility.Visible : Visibility.Collapsed;
                    _spArchiveDate.Visibility = Visibility.Collapsed;
                    this.Width = 540;
                    break;

                case ChromSourceTargetType.Archived:
                    _dgcStreamName.Visible = false;
                    _dgcStreamId.Visible = false;
                    _dgcAlarm.Visible = false;
                    _dgcWarning.Visible = false;
                    _dgcCycleTime.Visible = false;
                    _dgcArchiveCycleTime.Visible = true;
                    _dgcArchiveSource.Visible = true;
                    _dgcHasChrom.Visible = false;
                    _chromLabelOptions.Visibility = Visibility.Collapsed;
                    _spArchiveDate.Visibility = _import ? Visibility.Collapsed : Visibility.Visible;
                    this.Width = 280;
                    break;

                case ChromSourceTargetType.Simulation:
                    _dgcStreamName.Visible = true;
                    _dgcStreamId.Visible = true;
                    _dgcAlarm.Visible = false;
                    _dgcWarning.Visible = false;
                    _dgcCycleTime.Visible = false;
                    _dgcArchiveCycleTime.Visible = false;
                    _dgcArchiveSource.Visible = false;
                    _dgcHasChrom.Visible = true;
                    _chromLabelOptions.Visibility = Visibility.Collapsed;
                    _spArchiveDate.Visibility = Visibility.Collapsed;
                    this.Width = 300;
                    break;
            }
        }

        /// <summary>
        /// Copies the current row into StreamId and CycleTimeUtc; saving to the archive touches
        /// neither, so CycleTimeUtc keeps whatever the last selection or row focus set.
        /// </summary>
        private void UpdateReturnProperties()
        {
            switch (ChromSourceTarget)
            {
                case ChromSourceTargetType.Latest:
                case ChromSourceTargetType.Simulation:
                    // The button's enabled rule requires a current row for these targets, but a
                    // delete may run without one.
                    StreamVm streamVm = ChromCollectionViewSource.View.CurrentItem as StreamVm;
                    if (streamVm != null) StreamId = streamVm.Model.Id;
                    break;

                case ChromSourceTargetType.Archived:
                    if (_import)
                    {
                        ArchivedChromCycle archChromCycle = ChromCollectionViewSource.View.CurrentItem as ArchivedChromCycle;

                        if (archChromCycle != null)
                        {
                            CycleTimeUtc = archChromCycle.CycleTimeUtc;
                            StreamId = archChromCycle.StreamId;
                        }
                    }
                    break;
            }
        }

        private void DeleteCurrentChromatogram()
        {
            // Runs first so StreamId matches the current row, because the Latest and Simulation
            // branches delete by StreamId rather than by the row itself.
            UpdateReturnProperties();

            switch (ChromSourceTarget)
            {
                case ChromSourceTargetType.Latest:
                    string strCaption = string.Format("{0} - {1}", AnalyzerContext.Analyzer.Name, _gcApplication.Name);
                    StreamVm streamVm = ChromCollectionViewSource.View.CurrentItem as StreamVm;
                    // Only a stream whose HasChrom is "Yes" is offered for deletion, and the
                    // prompt's default button is No.
                    if (streamVm != null && streamVm.HasChrom == "Yes" && (MessageBox.Show(string.Format("Do you want to delete latest chromatograms for stream '{0}'?", streamVm.Model.Name), strCaption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Yes))
                    {
                        _gcApplication.ChromatogramArray.DeleteAnalyzerLatestChromatograms(StreamId);
                    }
                    break;

                case ChromSourceTargetType.Archived:
                    ArchivedChromCycle archChromCycle = ChromCollectionViewSource.View.CurrentItem as ArchivedChromCycle;
                    if (archChromCycle != null && (MessageBox.Show(string.Format("Do you want to delete chromatograms archived at '{0}'?", archChromCycle.CycleTimeUtc.ToString("yyyy-MM-dd HH:mm:ss")), string.Format("{0} - {1}", AnalyzerContext.Analyzer.Name, _gcApplication.Name), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Yes))
                    {
                        // Only the row's cycle time is passed, not its stream id.
                        _gcApplication.ChromatogramArray.DeleteAnalyzerArchiveChromatograms(archChromCycle.CycleTimeUtc);
                    }
                    break;

                case ChromSourceTargetType.Simulation:
                    string strSimCaption = string.Format("{0} - {1}", AnalyzerContext.Analyzer.Name, _gcApplication.Name);
                    StreamVm streamVmSim = ChromCollectionViewSource.View.CurrentItem as StreamVm;
                    // The extra null test on HasChrom does not change the result, because
                    // comparing null with "Yes" is already false.
                    if (streamVmSim != null && streamVmSim.HasChrom != null
                        && streamVmSim.HasChrom == "Yes"
                        && MessageBox.Show(string.Format("Do you want to delete simulation chromatograms for stream '{0}'?",
                        streamVmSim.Model.Name), strSimCaption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No)
                        == MessageBoxResult.Yes)
                    {
                        _gcApplication.ChromatogramArray.DeleteAnalyzerSimulationChromatograms(StreamId);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returning early keeps the dialog open; reaching the end sets DialogResult, which closes
        /// the window and returns true from ShowDialog.
        /// </summary>
        private void OnClosing()
        {
            UpdateReturnProperties();

            switch (ChromSourceTarget)
            {
                case ChromSourceTargetType.Latest:
                case ChromSourceTargetType.Simulation:
                    StreamVm streamVm = ChromCollectionViewSource.View.CurrentItem as StreamVm;

                    if (_import)
                    {
                        // Loading from a stream without a chromatogram silently keeps the dialog
                        // open, for a double-click that the disabled button would not stop.
                        if (streamVm.HasChrom == "No")
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (streamVm.HasChrom == "Yes")
                        {
                            string str = ChromSourceTarget == ChromSourceTargetType.Latest ? "Latest" : "Simulation";
                            // Saving over an existing chromatogram asks first; the default answer
                            // No keeps the dialog open.
                            if (MessageBox.Show(string.Format("{0} chromatogram already exists for stream '{1}'.\nDo you want to replace it?",
                                str, streamVm.Model.Name), Title, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.No)
                            {
                                return;
                            }
                        }
                    }
                    // An archived source or target takes no checks here and closes directly.
                    break;
            }

            // Setting DialogResult only works on a window shown with ShowDialog; on a window shown
            // any other way WPF throws.
            this.DialogResult = true;
        }
    }
}
