/*
 * WPF view for a TrendVM that shows the view model's charts as tiles in one tile view. The charts
 * share their left edge, X cursor and X axis, and only the last chart shows X labels. The tiles
 * are dropped and rebuilt whenever the control loads or its data context changes. The control
 * answers the view model's ExportFilenameEvent with a save dialog and hands the chosen path back
 * through ExportFilename.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for TrendUC.xaml
    /// </summary>
    public partial class TrendUC : UserControl
    {
        /// <summary>
        /// The view model currently subscribed to, kept so its export handler can be detached when
        /// the data context changes.
        /// </summary>
        private TrendVM _vm = null;

        public TrendUC()
        {
            InitializeComponent();
            // This is only the style before a view model is known; UpdateView replaces it based on
            // IsGridTileChecked.
            this.TileView.Grid.Style = CustomControl.DrawingButtonStyle.GridTile;
            this.TileView.ShowGridStyleButtons = false;

            this.TileView.SynchronizeChartScreenLocationLeft = true;
            this.TileView.SynchronizeChartCursorX = true;
            this.TileView.SynchronizeChartAxisX = true;
            this.TileView.ShowXAxisTicksAndLabelsOnlyOnLastChart = true;

            // The tiles are cleared before the rebuild so that loading the control again does not
            // add the same charts twice.
            this.Loaded += delegate(object sender, RoutedEventArgs args)
            {
                this.TileView.RemoveAll();
                UpdateView();
            };
    
            this.Unloaded += delegate(object sender, RoutedEventArgs args)
            {
                // Drops all chart tiles. They are added again by UpdateView on load or after a data
                // context change.
                this.TileView.RemoveAll();
            };

            this.DataContextChanged += TrendUC_DataContextChanged;
        }

        private void UpdateView()
        {
            // With no TrendVM as data context the tile view is left empty.
            TrendVM vm = this.DataContext as TrendVM;
            if (vm == null)
                return;

            this.TileView.Grid.Style = vm.IsGridTileChecked ? CustomControl.DrawingButtonStyle.GridTile : CustomControl.DrawingButtonStyle.HorizontalTile;

            // CreateCharts builds the trends only on its first call, so later rebuilds add the
            // same chart instances again.
            vm.CreateCharts();
            foreach (var chart in vm.Charts)
                this.TileView.Add(chart, false);

            this.TileView.ShowAll();
        }

        void TrendUC_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The old view model is detached first so that its export requests no longer open a
            // dialog from this control.
            if (this._vm != null)
            {
                this._vm.ExportFilenameEvent -= _vm_ExportFilenameEvent;
            }

            this._vm = this.DataContext as TrendVM;
            if (this._vm != null)
            {
                this._vm.ExportFilenameEvent += _vm_ExportFilenameEvent;
            }

            this.TileView.RemoveAll();
            UpdateView();
        }

        void _vm_ExportFilenameEvent(object sender, EventArgs e)
        {
            // TrendVM raises this event with itself as the sender, so the cast yields the view
            // model that asks for a filename.
            var vm = sender as TrendVM;
            // The serial number is used as the name part unless an analyzer is currently selected.
            string analyzerName = vm.SerialNumber;
            if (WindowContext.Instance.CurrentAnalyzer != null)
                analyzerName = WindowContext.Instance.CurrentAnalyzer.Name;

            // For example, analyzer "GC1", application 3 and stream 2 give "GC1-3-2", which
            // becomes "GC1-3-2.txt".
            string filename = GetExportFilename(analyzerName, vm.ApplicationId, vm.StreamId);

            // Configure save file dialog box
            var dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = filename; // Default file name
            dlg.DefaultExt = ".txt"; // Default file extension
            dlg.Title = "Export trend data to file ...";
            dlg.Filter = "Text Files|*.txt|All Files|*.*"; // Filter files by extension

            // The dialog starts in the folder last remembered for the analyzer, but only if that
            // folder still exists.
            string lastFolder = GC.CommonUtilities.AnalyzerDependentPathSettings.Instance.GetAnalyzerFolder();
            if (!String.IsNullOrWhiteSpace(lastFolder))
            {
                System.IO.DirectoryInfo includedFolder = new System.IO.DirectoryInfo(GC.CommonUtilities.AnalyzerDependentPathSettings.Instance.GetAnalyzerFolder());
                if (includedFolder.Exists)
                {
                    dlg.InitialDirectory = includedFolder.FullName;
                }
            }

            // ExportFilename is set only on OK with an existing folder. Otherwise it stays empty
            // as TrendVM left it, and TrendVM then abandons the export.
            if (dlg.ShowDialog() == true)
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(dlg.FileName);
                if (fi.Directory.Exists)
                {
                    GC.CommonUtilities.AnalyzerDependentPathSettings.Instance.SetAnalyzerFolder(fi.DirectoryName);
                    vm.ExportFilename = dlg.FileName;
                }
            }
        }

        private string GetExportFilename(string analyzerName, int applicId, int streamId)
        {
            // Each part is joined with a hyphen before being passed to the helper that makes the
            // name usable as a file name.
            string filename = String.Format("{0}-{1}-{2}", analyzerName, applicId.ToString(), streamId.ToString());
            filename = GC.CommonUtilities.FileHelper.EnsureValidFileName(filename);
            filename = System.IO.Path.ChangeExtension(filename, ".txt");

            return filename;
        }

        /// <summary>
        /// These handlers only switch the tile layout; they do not rebuild the tiles.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.TileView.Grid.Style = CustomControl.DrawingButtonStyle.GridTile;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            this.TileView.Grid.Style = CustomControl.DrawingButtonStyle.HorizontalTile;
        }
    }
}
