/*
 * Edits one detector's SmoothArray, set through Model, in a WPF grid. Add builds an item of the
 * chosen function and Delete removes the current item. Parameter runs the smoothing parameter
 * dialog on the detector's chromatogram and copies the result back. The chromatogram below the
 * grid is placed in a named region of RegionManager and is shown or hidden with the check box.
 * Whenever it is shown, or the selection changes, the current item is published as
 * CurrentSmoothItemChanged. Model's setter places the chromatogram only if RegionManager is
 * already set; setting RegionManager later does not redo this.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Composite.Regions;
using Common;
using Siemens.MelveTra.GC.GcModel;
using UiCommon.Views;

namespace Siemens.MelveTra.GC.SmoothingModule
{
    /// <summary>
    /// The smoothing items of one detector of a method: added, deleted and edited in the grid, the
    /// parameter of the current item found with the smoothing parameter dialog, and the detector's
    /// chromatogram shown below with the current item marked.
    /// </summary>
    public partial class SmoothingConfigurationView : UserControlBase
    {
        /// <summary>
        /// Region that receives the chromatogram view; the same name is used to show it and to
        /// dispose the region's views.
        /// </summary>
        private const string ChromatogramRegionName = "SmoothingConfigurationChromatogramRegion";

        private SmoothArray _model;
        private IRegionManager _regionManager;
        private string _viewTitle = string.Empty;

        public SmoothingConfigurationView()
        {
            InitializeComponent();
            // Boxcar is preselected, so Add has a function before the user picks one.
            _cboFunction.SelectedItem = SmoothFunctionType.Boxcar;
            DataContext = this;
        }

        public IRegionManager RegionManager
        {
            get { return _regionManager; }
            set
            {
                // Raises the change notification only when a different manager is assigned.
                if (_regionManager != value)
                {
                    _regionManager = value;
                    OnPropertyChanged("RegionManager");
                }
            }
        }

        public SmoothArray Model
        {
            get { return _model; }
            set
            {
                _model = value;
                RefreshViewTitle();
                // An empty property name tells the bindings to refresh every property, so the grid
                // picks up the new array's items.
                OnPropertyChanged(string.Empty);
                // Applies the check box state again, so the chromatogram area matches the new
                // detector.
                ShowChromatogram(_cbChromatogram.IsChecked == true);
            }
        }

        public string ViewTitle
        {
            get { return _viewTitle; }
            set
            {
                if (_viewTitle != value)
                {
                    _viewTitle = value;
                    OnPropertyChanged("ViewTitle");
                }
            }
        }

        public SmoothItem CurrentItem
        {
            // Follows the grid selection; null when nothing, or something that is not a
            // SmoothItem, is selected.
            get { return _dataGrid.SelectedItem as SmoothItem; }
        }

        protected override void Dispose(bool disposing)
        {
            if (RegionManager != null)
            {
                // Views placed in the chromatogram region are disposed together with this view.
                ServiceManager.GetAppNavService().DisposeAllRegionViews(RegionManager.Regions[ChromatogramRegionName]);
            }
            base.Dispose(disposing);
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is added without a detector array or a chosen function.
            if (Model == null || _cboFunction.SelectedItem == null)
                return;

            // A new item starts with the recommended width of the smallest convolution, 7 points.
            SmoothItem item = SmoothItem.BuildSmoothItem((SmoothFunctionType)_cboFunction.SelectedItem, 7);
            Model.SmoothItemList.Add(item);
            // Selecting the new item makes it current, which raises SelectionChanged and publishes
            // it.
            _dataGrid.SelectedItem = item;
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            SmoothItem item = CurrentItem;
            if (Model != null && item != null)
            {
                Model.SmoothItemList.Remove(item);
            }
        }

        /// <summary>
        /// Opens the parameter dialog for the current item on the detector's loaded chromatogram;
        /// the item takes the parameter and noise window confirmed there.
        /// </summary>
        private void Parameter_Click(object sender, RoutedEventArgs e)
        {
            SmoothItem item = CurrentItem;
            if (Model == null || item == null)
                return;

            GcApplication app = AnalyzerContext.GetParentApplication(Model);
            // Uses the first chromatogram of the application that has this detector's Id; the
            // dialog needs its DetTraceInfo.
            Chromatogram chrom = app == null ? null :
                app.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == Model.DetectorId);
            if (chrom == null || chrom.DetTraceInfo == null)
            {
                MessageBox.Show("Load a chromatogram of this detector first.");
                return;
            }

            SmoothingParameterDlg dlg = new SmoothingParameterDlg(chrom, Model, item);
            dlg.Owner = Application.Current.MainWindow;
            // Only a confirmed dialog changes anything. The three fields are copied onto the
            // existing item, so the list keeps the same object.
            if (dlg.ShowDialog() == true)
            {
                SmoothItem edited = dlg.Model.SmoothItem;
                item.Parameter = edited.Parameter;
                item.FromTime = edited.FromTime;
                item.ToTime = edited.ToTime;
            }
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SmoothItem item = CurrentItem;
            if (item != null)
            {
                // Tells listeners, such as the chromatogram, which item is now current.
                item.PublishEvent(EventNames.CurrentSmoothItemChanged);
            }
        }

        private void Chromatogram_Click(object sender, RoutedEventArgs e)
        {
            ShowChromatogram(_cbChromatogram.IsChecked == true);
        }

        private void ChromSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Collapsing from the splitter also clears the check box, so both stay in step.
            _cbChromatogram.IsChecked = false;
            ShowChromatogram(false);
        }

        private void ShowChromatogram(bool show)
        {
            // Rows 2 and 3 of the layout hold the chromatogram area. A zero height collapses them,
            // while Auto and a star height let row 3 fill the remaining space.
            _grid.RowDefinitions[2].Height = show ? GridLength.Auto : new GridLength(0);
            _grid.RowDefinitions[3].Height = show ? new GridLength(1, GridUnitType.Star) : new GridLength(0);

            GcApplication app = AnalyzerContext.GetParentApplication(Model);
            if (app != null && RegionManager != null)
            {
                // The service is also called with show false, so hiding goes through it as well.
                ServiceManager.GetChromatogramService().ShowSingleChromatogram(
                    RegionManager.Regions[ChromatogramRegionName], app.Id, Model.DetectorId, show);
                SmoothItem item = CurrentItem;
                if (show && item != null)
                {
                    // Published again after showing, so the newly shown chromatogram can mark the
                    // current item.
                    item.PublishEvent(EventNames.CurrentSmoothItemChanged);
                }
            }
        }

        private void RefreshViewTitle()
        {
            // Falls back to the plain title when there is no model or no detector.
            AppDetector detector = Model == null ? null : Model.Detector;
            ViewTitle = detector == null ? "Smoothing" :
                string.Format("Smoothing for {0}({1})", detector.Name, detector.Id);
        }
    }
}
