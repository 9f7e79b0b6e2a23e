/*
 * Lets the user assign detectors from the current analyzer's system hardware (left grid) to the
 * current application's detector list (right grid), remove them, or change which hardware a
 * detector refers to. initData binds both grids to new collection views on every Loaded and every
 * ApplicationChanged; their sources follow property paths on the WindowContext singleton. Only the
 * right view is filtered, by TrainFilter.Global. Its refresh handler is rebuilt with each binding,
 * and the trainFilterHandler field tracks it. The button handlers change the list behind the right
 * view, which they reach through getToList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Reactive;

using Siemens.MelveTra.GC.CommonUtilities;

using Xceed.Wpf.DataGrid;

using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

using Siemens.MelveTra.GC.BusinessLogic;

using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    internal class DetectorAddRemoveUserControl : AddRemoveUserControl
    {
        /// <summary>
        /// Holds the handler currently subscribed to TrainFilter.Global.PropertyChanged, so the
        /// next initData can unsubscribe it before subscribing a new one.
        /// </summary>
        private PropertyChangedEventHandler trainFilterHandler;

        public DetectorAddRemoveUserControl()
        {
            Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContext.Instance.ApplicationChanged += new EventHandler(Instance_ApplicationChanged);
        }

        private void Instance_ApplicationChanged(object sender, EventArgs e)
        {
            initData();
        }

        protected override void AddRemoveUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            base.AddRemoveUserControl_Loaded(sender, e);

            if (this.FromDataGrid.Columns.Count < 1)  // First time loaded
                initColumns();

            initData();
        }

        protected override void AddButton_Click(object sender, RoutedEventArgs e)
        {
            WindowContext wc = WindowContext.Instance;
            GcAnalyzer analyzer = wc.CurrentAnalyzer;

            GcApplication app = wc.CurrentApplication;

            GcDetector detector = null;
            if (getToList() == null)
                return;

            getToList().RaiseListChangedEvents = false;
            // Detectors are added in one batch with notifications muted, and a single reset
            // follows. The selected detector is the last one added.
            foreach (GcSystemHardwareElement de in this.FromDataGrid.SelectedItems)
            {
                // A system element already used in the current application is skipped. Selecting
                // two elements where one is already used adds only the other.
                if (de != null && !de.IsUsedInApplication(app.Id))
                    detector = getToList().AddGcDetector(de);
            }

            getToList().RaiseListChangedEvents = true;
            getToList().ResetBindings();

            if (detector != null)
            {
                this.ToDataGrid.SelectedItem = detector;
                this.ToDataGrid.BringItemIntoView(detector);
            }

        }

        protected override void RemoveButton_Click(object sender, RoutedEventArgs e)
        {        // Binding stale after removal, so do it manually
            List<GcDetector> RemoveList = new List<GcDetector>();
            // Unlike the analog lists, every selected detector is removed, with no state check.
            // The selection is copied first because removal can change SelectedItems during the
            // loop.
            foreach (GcDetector detector in this.ToDataGrid.SelectedItems)
            {
                RemoveList.Add(detector);
            }
            foreach (GcDetector detector in RemoveList)
            {
                getToList().RemoveItem(detector);
            }
        }

        private void initColumns()
        {
            AssignCommonGridColumns(FromDataGrid, ToDataGrid);
        }

        /// <summary>
        /// Each call replaces both views. If the analyzer or application is missing, both grids are
        /// cleared.
        /// </summary>
        private void initData()
        {
            WindowContext wc = WindowContext.Instance;
            if (wc != null)
            {
                GcAnalyzer analyzer = wc.CurrentAnalyzer;
                GcApplication app = wc.CurrentApplication;

                if (analyzer != null && app != null)
                {
                    DataGridCollectionViewSource dgcvs = null;

                    dgcvs = new DataGridCollectionViewSource();
                    BindingHelper.SetBinding(dgcvs, CollectionViewSource.SourceProperty, wc, "CurrentAnalyzer.SystemHardware.SystemHardwareDetectorList");
                    // The left view has no filter, so all system detector elements are listed
                    // regardless of TrainFilter.
                    FromDataGrid.ItemsSource = dgcvs.View;

                    dgcvs = new DataGridCollectionViewSource();
                    BindingHelper.SetBinding(dgcvs, CollectionViewSource.SourceProperty, wc, "CurrentApplication.ApplicationHardware.DetectorList");
                    ToDataGrid.ItemsSource = dgcvs.View;
                    dgcvs.Filter += TrainFilter.Global.Filter;
                    // The previous handler is detached first. Without this, each rebind would add
                    // another handler that keeps refreshing a view that is no longer shown.
                    if (trainFilterHandler != null)
                        TrainFilter.Global.PropertyChanged -= trainFilterHandler;
                    // The lambda captures this call's dgcvs, so it refreshes only the right view
                    // created here.
                    trainFilterHandler = new PropertyChangedEventHandler((s, e) =>
                    {
                        // Refresh errors are caught and their message is logged, so they do not
                        // propagate out of the filter's PropertyChanged event.
                        try
                        {
                            if (dgcvs.View != null)
                                dgcvs.View.Refresh();
                        }
                        catch (Exception ex)
                        {
                            OBJECT.CS3Trace(this).Error(Exception => ex.Message);
                        }
                    });
                    TrainFilter.Global.PropertyChanged += trainFilterHandler;
                }
                else
                {
                    clearData();
                }
            }

            if (wc == null)
            {
                clearData();
            }
        }

        private GcSystemHardwareElementList getFromList()
        {
            object o = FromDataGrid.ItemsSource;
            DataGridCollectionView dgcv = o as DataGridCollectionView;
            GcSystemHardwareElementList list = null;
            if (dgcv != null)
                list = dgcv.SourceCollection as GcSystemHardwareElementList;
            return list;
        }

        /// <summary>
        /// Gives the GcDetectorList behind the right grid's view, or null when the grid is unbound
        /// or holds another source type.
        /// </summary>
        private GcDetectorList getToList()
        {
            object o = ToDataGrid.ItemsSource;
            DataGridCollectionView dgcv = o as DataGridCollectionView;
            GcDetectorList list = null;
            if (dgcv != null)
                list = dgcv.SourceCollection as GcDetectorList;
            return list;
        }

        private void clearData()
        {
            FromDataGrid.ClearValue(DataGridControl.ItemsSourceProperty);
            ToDataGrid.ClearValue(DataGridControl.ItemsSourceProperty);
        }

        /// <summary>
        /// The types must match exactly: GcSystemHardwareElement for the left grid and GcDetector
        /// for the right. Derived types and any other object return null.
        /// </summary>
        protected override string getCurrentHardwareId(object o)
        {
            if (o == null || o.GetType() == null)
                return null;

            if (o.GetType().Equals(typeof(GcSystemHardwareElement)))
                return ((GcSystemHardwareElement)o).HardwareId;

            if (o.GetType().Equals(typeof(GcDetector)))
                return ((GcDetector)o).HardwareId;

            return null;
        }

        /// <summary>
        /// Does nothing unless exactly one row is selected in each grid and both rows have the
        /// expected types. The detector then takes the element's HardwareId, and ResetBindings
        /// refreshes the right grid.
        /// </summary>
        protected override void ReassignButton_Click(object sender, RoutedEventArgs e)
        {
            WindowContext wc = WindowContext.Instance;
            GcAnalyzer analyzer = wc.CurrentAnalyzer;

            GcApplication app = wc.CurrentApplication;

            if (FromDataGrid.SelectedItems.Count != 1 || ToDataGrid.SelectedItems.Count != 1)
                return;

            GcSystemHardwareElement fc = FromDataGrid.SelectedItems[0] as GcSystemHardwareElement;
            GcDetector de = ToDataGrid.SelectedItems[0] as GcDetector;
            if (fc != null && de != null)
                de.HardwareId = fc.HardwareId;
            else
                return;

            getToList().ResetBindings();

        }
    }
}
