/*
 * A confirmation dialog for deleting a method, owned by the main window, whose check boxes bind to
 * its own flags. Defaults are set from the method's storage flags: database deletion is on only if
 * the method is in the database, file deletion is off, memory deletion is on, and sequence entries
 * are kept. DeleteMethodSource merges the chosen flags into one ObjectSource mask, and the Yes
 * button closes the dialog with a true result.
 */
using System.Windows;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;
using Common;

namespace UiCommon.Views
{
    // ReSharper disable RedundantNameQualifier
    public partial class MethodDeleteDlg : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public MethodDeleteDlg(Method met)
        {
            InitializeComponent();

            Owner = Application.Current.MainWindow;
            _tbMessage.Text = "Do you want to delete method \"" + met.Name + "\"?";

            // A method not stored in the database hides its check box and keeps the flag false, so
            // the mask never asks for a database delete.
            if ((met.Source & ObjectSource.Database) == ObjectSource.None)
            {
                DeleteDatabase = false;
                _chkDeleteDatabase.Visibility = Visibility.Collapsed;
            }
            else
            {
                DeleteDatabase = true;
            }

            // File deletion starts off either way, and its check box is hidden when the method has
            // no file copy.
            if ((met.Source & ObjectSource.File) == ObjectSource.None)
            {
                _chkDeleteFile.Visibility = Visibility.Collapsed;
            }

            DeletedFile = false;
            DeleteMemory = true;
            DeleteSequenceEntries = false;
            // These properties raise no notifications, so all defaults are assigned before the
            // DataContext is set, and the bindings then read these values.
            DataContext = this;

            Title = "Confirm Method Deletion";
            if (met != null)
            {
                GcApplication app = AnalyzerContext.GetParentApplication(met);
                if (app != null)
                {
                    // For an application "A" with Id 2 and a method "M" with Id 5, the title
                    // becomes "Confirm Method Deletion - A(2) - M(5)".
                    Title += string.Format(" - {0}({1}) - {2}({3})", app.Name, app.Id, met.Name, met.Id);
                }
            }
        }

        public bool DeleteSequenceEntries { get; set; }

        /// <summary>
        /// Each set flag adds one bit: database and memory set, file clear, gives Database |
        /// Memory, and all three clear gives None.
        /// </summary>
        public Common.ObjectSource DeleteMethodSource
        {
            get
            {
                ObjectSource deleteSource = ObjectSource.None;
                if (DeleteDatabase)
                    deleteSource |= ObjectSource.Database;

                if (DeletedFile)
                    deleteSource |= ObjectSource.File;

                if (DeleteMemory)
                    deleteSource |= ObjectSource.Memory;

                return deleteSource;
            }
        }

        public bool DeleteDatabase { get; set; }

        public bool DeletedFile { get; set; }

        public bool DeleteMemory { get; set; }

        private void _btnYes_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a dialog opened with ShowDialog and returns true to its
            // caller.
            DialogResult = true;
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
