/*
 * A dialog for choosing the name and ID under which a method is exported, with chromatogram and
 * result options, next to a list of the application's database methods. Typing a name looks it up
 * among those database methods. A match takes that method's ID and switches the UI to replace
 * mode. A new name keeps the source method's ID, or the next ID free in the application's method
 * list if a database method already uses it. Selecting a list item, by mouse, arrow key or at
 * construction, copies its name and ID in replace mode. Export and double-click close with a true
 * result only once CheckOverwrite clears any ID clash.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using UiCommon.Views;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// Interaction logic for MethodExportDlg.xaml
    /// </summary>
    public partial class MethodExportDlg : Window, INotifyPropertyChanged
    {
        int _methodId;
        string _methodName = string.Empty;
        /// <summary>
        /// Initial option values shown when the dialog opens: delete stream chromatograms and
        /// create stream chromatograms on, delete reported results off, concentration results only.
        /// </summary>
        bool _deleteStreamChromatograms = true;
        bool _deleteReportedResults = false;
        bool _createStreamChromatograms = true;
        Common.ResultsType _resultsType = Common.ResultsType.ConcentrationResultsOnly;
        bool _saveOptions;
        /// <summary>
        /// The method handed in; its ApplicationId locates the application for every list lookup,
        /// and its Id is the starting point for a new ID.
        /// </summary>
        Method _method;

        public MethodExportDlg(Method met)
        {
            InitializeComponent();

            _method = met;

            this.Owner = Application.Current.MainWindow;

            this.DataContext = this;

            MethodName = met.Name;
            MethodId = met.Id;

            GcApplication app = AnalyzerContext.GetApplication(met.ApplicationId);
            // Only when the method is in its application's list is it preselected, which fills in
            // its name and ID and puts the UI in replace mode.
            int index = app.MethodList.IndexOf(met);
            if (index != -1)
            {
                _lvMethodList.SelectedValue = met;
                OnSelectMethod();
            }

            // Changes to the name text rerun the name lookup; changes to either text box refresh
            // EnableExportButton.
            this._txtMethodName.TextChanged += _txtMethodName_TextChanged;
            this._txtMethodName.GotFocus += TextBox_GotFocus;
            this._txtMethodId.TextChanged += _txtMethodId_TextChanged;
            this._txtMethodId.GotFocus += TextBox_GotFocus;

            Loaded += MethodExportDlg_Loaded;
        }

        void MethodExportDlg_Loaded(object sender, RoutedEventArgs e)
        {
            _txtMethodName.Focus();
            _txtMethodName.SelectAll();
        }

        #region Public Properties

        public string MethodName
        {
            get { return _methodName; }
            set
            {
                if (_methodName != value)
                {
                    _methodName = value;
                    OnPropertyChanged("MethodName");
                    // EnableExportButton reads both text boxes, so it is announced again whenever
                    // the name or the ID changes.
                    OnPropertyChanged("EnableExportButton");
                }
            }
        }

        public int MethodId
        {
            get { return _methodId; }
            set
            {
                if (_methodId != value)
                {
                    _methodId = value;
                    OnPropertyChanged("MethodId");
                    OnPropertyChanged("EnableExportButton");
                }
            }
        }

        public bool DeleteStreamChromatograms
        {
            get { return _deleteStreamChromatograms; }
            set
            {
                if (_deleteStreamChromatograms != value)
                {
                    _deleteStreamChromatograms = value;
                    OnPropertyChanged("DeleteStreamChromatograms");
                }
            }
        }

        public bool DeleteReportedResults
        {
            get { return _deleteReportedResults; }
            set
            {
                if (_deleteReportedResults != value)
                {
                    _deleteReportedResults = value;
                    OnPropertyChanged("DeleteReportedResults");
                }
            }
        }

        public bool CreateStreamChromatograms
        {
            get { return _createStreamChromatograms; }
            set
            {
                if (_createStreamChromatograms != value)
                {
                    _createStreamChromatograms = value;
                    OnPropertyChanged("CreateStreamChromatograms");
                }
            }
        }

        public Common.ResultsType ResultsType
        {
            get { return _resultsType; }
            set
            {
                if (_resultsType != value)
                {
                    _resultsType = value;
                    OnPropertyChanged("ResultsType");
                }
            }
        }

        public bool SaveOptions
        {
            get { return _saveOptions; }
            set
            {
                if (_saveOptions != value)
                {
                    _saveOptions = value;
                    OnPropertyChanged("SaveOptions");
                }
            }
        }

        /// <summary>
        /// Recomputed on every read. It keeps the methods whose Source has the Database bit set,
        /// whatever other bits are set (for example Memory|Database counts). It returns null when
        /// the application cannot be found.
        /// </summary>
        public Csla.LinqBindingList<Method> DatabaseMethodList
        {
            get
            {
                Csla.LinqBindingList<Method> result = null;
                GcApplication app = AnalyzerContext.GetApplication(this._method.ApplicationId);
                if (app != null)
                {
                    result = app.MethodList.Where(items => (((items.Source & Common.ObjectSource.Database) == Common.ObjectSource.Database))) as Csla.LinqBindingList<Method>;
                }
                return result;
            }
        }

        public bool EnableExportButton
        {
            get
            {
                // Checks the text boxes' current text rather than MethodName and MethodId; both
                // must be non-empty.
                return !string.IsNullOrEmpty(this._txtMethodName.Text) &&
                    !string.IsNullOrEmpty(this._txtMethodId.Text);
            }
        }
        #endregion

        #region Event Handling
        private void _btnExport_Click(object sender, RoutedEventArgs e)
        {
            // The dialog stays open when an ID clash is not confirmed.
            if (CheckOverwrite())
            {
                this.DialogResult = true;
            }
        }

        private void ListViewItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OnSelectMethod();
        }

        private void ListViewItem_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Delete:
                    Method item = (sender as ListViewItem).DataContext as Method;

                    if (item != null)
                    {
                        var source = Common.ObjectSource.Memory | Common.ObjectSource.Database;
                        var deleteSequenceEntries = false;
                        bool doDelete = true;
                        // Shift+Delete skips the dialog and deletes from both memory and the
                        // database without touching sequence entries.
                        bool displayDeleteDialog = (Keyboard.Modifiers & ModifierKeys.Shift) == 0;

                        //If the user has not entered the <Shift+Delete>, 
                        //display Remove/Delete GC Method dialog box

                        if (displayDeleteDialog)
                        {
                            MethodDeleteDlg dlg = new MethodDeleteDlg(item);

                            if (dlg.ShowDialog() == true)
                            {
                                source = dlg.DeleteMethodSource;
                                deleteSequenceEntries = dlg.DeleteSequenceEntries;
                            }
                            else
                            {
                                // Cancelling MethodDeleteDlg aborts the delete altogether.
                                doDelete = false;
                            }
                        }

                        if (doDelete && item.Delete(source, deleteSequenceEntries))
                        {
                            // If memory was not among the deleted sources, only the database list
                            // changed, so it is rebound. Otherwise the method has gone from memory
                            // too, and the dialog closes with a false result.
                            if ((source & Common.ObjectSource.Memory) == 0)
                            {
                                OnPropertyChanged("DatabaseMethodList");
                            }
                            else
                            {
                                DialogResult = false;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    break;
                case Key.Up:
                case Key.Down:
                    // Deferred at Background priority so the list view has moved its selection
                    // before OnSelectMethod reads SelectedValue.
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(OnSelectMethod));
                    break;
                case Key.Right:
                    break;
            }
        }

        private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (CheckOverwrite())
            {
                this.DialogResult = true;
            }
        }

        private void _txtMethodName_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool replaceMethod = false;
            // Matching is by exact, case-sensitive name among the database methods only.
            var result = DatabaseMethodList.FirstOrDefault(p => p.Name == _txtMethodName.Text);
            if (result == null)
            {
                int id = _method.Id;
                GcApplication app = AnalyzerContext.GetApplication(this._method.ApplicationId);
                // Example: the source method has ID 5, the name is new, and a database method
                // already has ID 5. If the application's list holds IDs 5 and 6, the loop stops at
                // 7. If no database method uses 5, the ID stays 5 even if a memory-only method has
                // it.
                if (DatabaseMethodList.FirstOrDefault(p => p.Id == id) != null)
                {
                    while (app.MethodList.FirstOrDefault(p => p.Id == id) != null)
                    {
                        ++id;
                    }
                }
                MethodId = id;
            }
            else
            {
                // An existing database name forces that method's ID, and the export replaces it.
                MethodId = result.Id;
                replaceMethod = true;
            }
            UpdateUI(replaceMethod);

            // Raised here as well, since the MethodId setter announces the change only when the ID
            // actually differs.
            OnPropertyChanged("EnableExportButton");
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        private void _txtMethodId_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Editing the ID refreshes only the button state; it does not rerun the name lookup,
            // so a clash is caught later by CheckOverwrite.
            OnPropertyChanged("EnableExportButton");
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

        void OnSelectMethod()
        {
            // Nothing happens when no item is selected or the selection is not a Method.
            Method method = _lvMethodList.SelectedValue as Method;

            if (method != null)
            {
                MethodName = method.Name;
                MethodId = method.Id;
                bool replaceMethod = true;
                UpdateUI(replaceMethod);
            }
        }

        void UpdateUI(bool replaceMethod)
        {
            // In replace mode the ID comes from the existing method, so it cannot be edited, and
            // the two delete checkboxes become available. A new method gets the reverse.
            if (replaceMethod)
            {
                _lblMethodId.IsEnabled = false;
                _txtMethodId.IsEnabled = false;

                _cbDelChrom.IsEnabled = true;
                _cbDelResults.IsEnabled = true;
            }
            else
            {
                _lblMethodId.IsEnabled = true;
                _txtMethodId.IsEnabled = true;

                _cbDelChrom.IsEnabled = false;
                _cbDelResults.IsEnabled = false;
            }
        }

        bool CheckOverwrite()
        {
            bool retValue = false;

            // The clash test compares IDs, not names, against the database methods only.
            var method = DatabaseMethodList.FirstOrDefault(p => p.Id == MethodId);
            if(method == null)
            {
                retValue = true;
            }
            else
            {
                // Yes is the default button, so pressing Enter confirms the overwrite.
                MessageBoxResult result = MessageBox.Show(
                    string.Format("The method with ID={0} already exists. Do you want overwite it?", MethodId),
                    "Confirm method overwrite",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.Yes);

                retValue = result == MessageBoxResult.Yes;
            }

            return retValue;
        }
    }
}
