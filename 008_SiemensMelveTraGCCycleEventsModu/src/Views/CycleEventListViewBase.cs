/*
 * Base user control for grids of cycle events whose rows are view models of type T. The rows live
 * in an observable collection that feeds an Xceed DataGridCollectionViewSource. The control
 * follows a Cycle model and passes on its property changes. It listens to the application settings
 * and train filter services, and refreshes the view when the time unit or the cycle window
 * changes. Times are stored in seconds and converted to display units on the way in and out.
 * Validation is delegated to the model through IDataErrorInfo, and Dispose removes the handlers
 * added by the constructor and by the Model setter.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Collections.ObjectModel;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.CycleEventsModule.Views
{
    /// <summary>
    /// Generic base class whose derived views fill _eventVmList with row view models of type T and
    /// can override the settings, model and train filter hooks.
    /// </summary>
    public class CycleEventListViewBase<T> : UiCommon.Views.UserControlBase, IDataErrorInfo
    {
        #region Constructor and properties

        public CycleEventListViewBase()
        {
            _eventVmList = new ObservableCollection<T>();
            CycleEventCollectionViewSource = new DataGridCollectionViewSource();
            // The view source wraps the collection itself, so rows added to or removed from
            // _eventVmList later show up in the grid without rebinding.
            CycleEventCollectionViewSource.Source = _eventVmList;
            _appSettingsService = Common.ServiceManager.GetApplicationSettingsService();
            // These service subscriptions stay in place for the control's lifetime and are removed
            // only in Dispose.
            _appSettingsService.PropertyChanged += new PropertyChangedEventHandler(OnAppSettingsPropertyChanged);

            _trainFilterService = Common.ServiceManager.Container.Resolve<ITrainFilterService>();
            _trainFilterService.PropertyChanged += new PropertyChangedEventHandler(OnTrainFilterPropertyChanged);

            // Sets the subtitle from the current time unit, because the handler only updates it
            // when the setting changes later.
            RefreshTimeUnitSubtitle();
        }

        public IRegionManager RegionManager
        {
            get
            {
                return _regionManager;
            }
            set
            {
                // Change notification is raised only when a different region manager is assigned.
                if (_regionManager != value)
                {
                    _regionManager = value;
                    OnPropertyChanged("RegionManager");
                }
            }
        }
        private IRegionManager _regionManager;

        public Cycle Model
        {
            get
            {
                return _model;
            }
            set
            {
                if (_model != value)
                {
                    // Runs before the field is overwritten so the handler receives both cycles and
                    // can move the PropertyChanged subscription from the old one to the new one.
                    OnModelChanged(_model, value);
                    _model = value;
                    // An empty property name tells bindings that every property may have changed,
                    // since most values on this control are read from the model.
                    OnPropertyChanged(string.Empty);
                }
            }
        }
        private Cycle _model;
        protected IBaseApplicationSettingsService _appSettingsService;
        protected ObservableCollection<T> _eventVmList;
        protected ITrainFilterService _trainFilterService;

        public DataGridCollectionViewSource CycleEventCollectionViewSource
        {
            get;
            set;
        }

        private string _timeUnitSubtitle = string.Empty;
        public string TimeUnitSubtitle
        {
            get
            {
                return _timeUnitSubtitle;
            }
            set
            {
                if (_timeUnitSubtitle != value)
                {
                    _timeUnitSubtitle = value;
                    OnPropertyChanged("TimeUnitSubtitle");
                }
            }
        }

        /// <summary>
        /// Returns 0 when no model is set; otherwise the model's start time in seconds is converted
        /// to the configured display unit.
        /// </summary>
        public double CycleStartTime
        {
            get
            {
                double value = 0;
                if (Model != null)
                {
                    value = Common.DisplayValueConversion.SecondsToDisplayTime(Model.CycleStartTime);
                }
                return value;
            }
            set
            {
                // With no model the assigned value is dropped; otherwise it is converted back to
                // seconds before storing, and the view is refreshed so the grid rereads its rows.
                if (Model != null)
                {
                    Model.CycleStartTime = Common.DisplayValueConversion.DisplayTimeToSeconds(value);
                    RefreshCollectionViewSource();
                }
            }
        }

        /// <summary>
        /// Mirrors CycleStartTime for the stop time, with the same 0 default and the same seconds
        /// conversion.
        /// </summary>
        public double CycleStopTime
        {
            get
            {
                double value = 0;
                if (Model != null)
                {
                    value = Common.DisplayValueConversion.SecondsToDisplayTime(Model.CycleStopTime);
                }
                return value;
            }
            set
            {
                if (Model != null)
                {
                    Model.CycleStopTime = Common.DisplayValueConversion.DisplayTimeToSeconds(value);
                    RefreshCollectionViewSource();
                }
            }
        }
        #endregion

        #region Public and protected methods

        protected virtual void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only the subtitle and the two time properties depend on the time unit, so just
                // those are re-announced.
                case "TimeUnit":
                    RefreshTimeUnitSubtitle();
                    OnPropertyChanged("CycleStartTime");
                    OnPropertyChanged("CycleStopTime");
                    break;
                default:
                    // Any other setting re-announces all properties.
                    OnPropertyChanged(string.Empty);
                    break;
            }
            // Runs for every setting change so the grid rows redraw, for example with converted
            // times.
            RefreshCollectionViewSource();
        }

        protected virtual void OnModelChanged( Cycle oldValue, Cycle newValue )
        {
            // Detaching from the old cycle stops a cycle that has been replaced from still raising
            // notifications on this control.
            if ( oldValue != null )
                oldValue.PropertyChanged -= OnModelPropertyChanged;
            if ( newValue != null )
                newValue.PropertyChanged += OnModelPropertyChanged;
        }

        /// <summary>
        /// Empty hook that derived views override to react to train filter changes.
        /// </summary>
        protected virtual void OnTrainFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Undoes the subscriptions made in the constructor and in the Model setter.
            _appSettingsService.PropertyChanged -= OnAppSettingsPropertyChanged;
            _trainFilterService.PropertyChanged -= OnTrainFilterPropertyChanged;
            if ( Model != null )
                Model.PropertyChanged -= OnModelPropertyChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Syncs the check box with the requested state, lays out the grid, and asks the
        /// chromatogram service to show or hide the graph in "CycleGraphRegion", so RegionManager
        /// must be set. Work happens only if the check box changed or forceToRefresh is true.
        /// </summary>
        protected void ShowCycleGraph(Cycle cycle, bool show, bool forceToRefresh, Grid grid, CheckBox checkBox, string cycleEventTypeName, string eventTypeName, bool updateExistingCycleGraph)
        {
            Cursor oldCursor = Mouse.OverrideCursor;
            // The wait cursor is kept until the end, and the previous override is then put back.
            Mouse.OverrideCursor = Cursors.Wait;
            bool isUpdated = false;
            // An unchecked or indeterminate box counts as needing an update when showing. For
            // example, with show true and IsChecked null, GetValueOrDefault(false) gives false, so
            // the box is checked and isUpdated becomes true.
            if (show && (!checkBox.IsChecked.GetValueOrDefault(false) || !checkBox.IsChecked.HasValue))
            {
                checkBox.IsChecked = true;
                isUpdated = true;
            }
            else if (!show && (checkBox.IsChecked.GetValueOrDefault(true) || !checkBox.IsChecked.HasValue))
            {
                checkBox.IsChecked = false;
                isUpdated = true;
            }
            if (isUpdated || forceToRefresh)
            {
                if (show)
                {
                    // The grid needs at least four rows. Showing splits the space equally between
                    // rows 1 and 3 and lets row 2 size to its content, while hiding collapses rows
                    // 2 and 3 to zero pixels and leaves row 1 as it is.
                    grid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
                    grid.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Auto);
                    grid.RowDefinitions[3].Height = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    grid.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Pixel);
                    grid.RowDefinitions[3].Height = new GridLength(0, GridUnitType.Pixel);
                }
                if (cycle != null)
                {
                    // The graph is identified by the application id and id of the cycle's parent
                    // method.
                    Method m = AnalyzerContext.GetParentMethod(cycle);
                    Common.ServiceManager.GetChromatogramService().ShowCycleGraph(RegionManager.Regions["CycleGraphRegion"], m.ApplicationId, m.Id, cycleEventTypeName, eventTypeName, show, updateExistingCycleGraph);
                }
            }
            Mouse.OverrideCursor = oldCursor;
        }

        /// <summary>
        /// When an empty cell gets focus, the bound property is looked up by reflection, and if it
        /// is a float or double, 0 of that exact type is written to the cell and pushed to the
        /// source item.
        /// </summary>
        protected void DataCell_GotFocus(object sender, RoutedEventArgs e)
        {
            DataCell cell = sender as DataCell;
            if (cell.Content == null)
            {
                Binding bind = BindingOperations.GetBinding(cell, DataCell.ContentProperty);
                BindingExpression bindExpr = cell.GetBindingExpression(DataCell.ContentProperty);
                if ( bindExpr.DataItem != null )
                {
                    Type t = bindExpr.DataItem.GetType();
                    PropertyInfo propertyInfo = null;
                    // A path that uses a property descriptor as a parameter carries the property
                    // name in its first parameter rather than in the path text.
                    if (bind.Path.PathParameters.Count > 0)
                    {
                        PropertyDescriptor pathParameter = bind.Path.PathParameters[0] as PropertyDescriptor;
                        propertyInfo = t.GetProperty(pathParameter.Name);
                    }
                    else
                    {
                        propertyInfo = t.GetProperty(bind.Path.Path);
                    }
                    if (propertyInfo != null)
                    {
                        if (propertyInfo.PropertyType == typeof(float))
                        {
                            cell.Content = (float)0;
                            // UpdateSource is needed because the content was set in code, not
                            // typed in, so the binding would otherwise not write the zero back.
                            bindExpr.UpdateSource();
                        }
                        else if (propertyInfo.PropertyType == typeof(double))
                        {
                            cell.Content = (double)0;
                            bindExpr.UpdateSource();
                        }
                    }
                }
            }
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passes the model's property name straight through, so bindings on same-named
            // properties of this control update.
            OnPropertyChanged(e.PropertyName);
        }

        protected void RowSelector_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RowSelector rowSelector = (RowSelector)sender;
            // Clicking the row selector of a row being edited ends the edit: it is cancelled if
            // the row has a validation error and committed otherwise.
            if (rowSelector.IsBeingEdited)
            {
                DataRow dataRow = rowSelector.DataContext as DataRow;
                if (dataRow != null)
                {
                    if (dataRow.HasValidationError)
                        dataRow.CancelEdit();
                    else
                        dataRow.EndEdit();
                }
            }
        }

        protected void NumericTextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Escape reverts the numeric box's last edit.
            if (e.Key == Key.Escape)
            {
                Xceed.Wpf.Controls.NumericTextBox numericTextBox = (Xceed.Wpf.Controls.NumericTextBox)sender;
                numericTextBox.Undo();
            }
        }

        protected void GridSplitter_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            GridSplitter gs = (GridSplitter)sender;
            // The splitter takes the "SplitterColor" brush while dragged and goes back to
            // "BorderColor" when the drag completes.
            gs.Background = (SolidColorBrush)Resources["SplitterColor"];
        }

        protected void GridSplitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            GridSplitter gs = (GridSplitter)sender;
            gs.Background = (SolidColorBrush)Resources["BorderColor"];
        }

        protected void RefreshCollectionViewSource()
        {
            // View can be null before the source has created one, so the refresh is skipped in
            // that case.
            var collectionViewSource = CycleEventCollectionViewSource.View;
            if (collectionViewSource != null)
            {
                collectionViewSource.Refresh();
            }
        }

        private void RefreshTimeUnitSubtitle()
        {
            // The subtitle is the text for the current time unit wrapped in parentheses.
            TimeUnitSubtitle = string.Format("({0})", EnumValueStringConversion.EnumValueToString(_appSettingsService.TimeUnit));
        }

        #endregion

        /// <summary>
        /// Empty hook that derived views override to end grid editing.
        /// </summary>
        internal virtual void EndEdit()
        {
        }

        /// <summary>
        /// Returns null when there is no model; otherwise the model's own object-level error text.
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.Error
        {
            get 
            {
                string error = null;
                if (Model != null)
                {
                    error = ((IDataErrorInfo)Model).Error;
                }
                return error;
            }
        }


        /// <summary>
        /// Per-property validation forwards the property name to the model, and returns null when
        /// no model is set.
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string error = null;
                if (Model != null)
                {
                    error = ((IDataErrorInfo)Model)[propertyName];
                }
                return error;
            }
        }
    }
}
