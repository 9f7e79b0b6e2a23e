/*
 * Lets the user assign temperature controllers from the current analyzer's system hardware to the
 * current application. FromDataGrid lists the analyzer's system-hardware temperature controllers.
 * ToDataGrid lists the application's controllers, filtered by the global train filter. initData
 * binds both grids by property paths on WindowContext and runs again on every Loaded and every
 * application change. getToList recovers the application's list from the grid's collection view,
 * and the Add, Remove and Reassign handlers edit that list. Reassign copies the hardware id of one
 * selected source onto one selected target.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    class TemperatureAddRemoveUserControl : AddRemoveUserControl
    {
        /// <summary>
        /// Handler that refreshes the assigned list when the global train filter changes.
        /// </summary>
        private PropertyChangedEventHandler trainFilterChangedHandler;

        #region #------- Constructor

        /// <summary>
        /// Constructor with initializing
        /// </summary>
        public TemperatureAddRemoveUserControl()
        {
            // Rebinding on each application change keeps both grids pointing at the lists of the
            // newly selected application.
            WindowContext.Instance.ApplicationChanged += Instance_ApplicationChanged;
        }

        #endregion Constructor

        #region #------- Eventhandling

        /// <summary>
        /// New application set. Reset all local values
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Instance_ApplicationChanged(Object sender, EventArgs e)
        {
            initData();
        }

        protected override void AddRemoveUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            base.AddRemoveUserControl_Loaded(sender, e);

            // Columns are created only once. Loaded can fire again when the control is re-shown,
            // and this check keeps a second set of columns from being added.
            if (FromDataGrid.Columns.Count < 1)
            {
                initColumns();
            }

            initData();
        }

        protected override void AddButton_Click(object sender, RoutedEventArgs e)
        {
            WindowContext context = WindowContext.Instance;
            GcApplication selectedApplication = context.CurrentApplication;

            GcTemperatureController gcTC = null;
            // getToList returns null when ToDataGrid has no DataGridCollectionView source, for
            // example after clearData. In that case there is nothing to add to.
            if (getToList() == null)
                return;

            // Change notifications are suspended while several elements are added. The single
            // ResetBindings call afterwards sends one refresh instead of one per added item.
            getToList().RaiseListChangedEvents = false;

            foreach (GcSystemHardwareElement shElement in FromDataGrid.SelectedItems)
            {
                // Elements already used by the current application are skipped, so the same
                // hardware is not assigned twice.
                if (shElement == null || shElement.IsUsedInApplication(selectedApplication.Id))
                    continue;
                // gcTC keeps only the last controller added. For example, if three elements are
                // selected and one is already used, two are added and the second of them is
                // selected and scrolled into view.
                gcTC = getToList().AddGcTemperatureController(shElement);
            }

            getToList().RaiseListChangedEvents = true;
            getToList().ResetBindings();


            if (gcTC != null)
            {
                ToDataGrid.SelectedItem = gcTC;
                ToDataGrid.BringItemIntoView(gcTC);
            }
        }

        protected override void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // The selection is copied first because removing items from the bound list can change
            // ToDataGrid.SelectedItems while it is being enumerated.
            List<GcTemperatureController> itemsToRemove = new List<GcTemperatureController>();

            foreach (GcTemperatureController tc in ToDataGrid.SelectedItems)
            {
                itemsToRemove.Add(tc);
            }

            foreach (GcTemperatureController tc in itemsToRemove)
            {
                getToList().RemoveItem(tc);
            }
        }

        #endregion Eventhandling

        #region #------- Control handling

        private void initColumns()
        {
            AssignCommonGridColumns(FromDataGrid, ToDataGrid);
        }

        /// <summary>
        /// When either the current analyzer or the current application is null, both grids are
        /// unbound instead of keeping lists from an earlier selection.
        /// </summary>
        private void initData()
        {
            // Load available temperature controllers into Datagrid FromDataGrid.
            // Damit aus der Systemconfiguration Temperaturregler hinzugefügt werden können 
            // müssen Binding Expressions verwendet werden!
            WindowContext windowContext = WindowContext.Instance;
            if (windowContext != null)
            {
                GcAnalyzer selectedAnalyzer = windowContext.CurrentAnalyzer;
                GcApplication selectedApplication = windowContext.CurrentApplication;

                if (selectedAnalyzer != null && selectedApplication != null)
                {
                    DataGridCollectionViewSource dgcvs = new DataGridCollectionViewSource();
                    BindingHelper.SetBinding(dgcvs, CollectionViewSource.SourceProperty, windowContext, "CurrentAnalyzer.SystemHardware.SystemHardwareTemperatureControllerList");
                    FromDataGrid.ItemsSource = dgcvs.View;

                    dgcvs = new DataGridCollectionViewSource();
                    BindingHelper.SetBinding(dgcvs, CollectionViewSource.SourceProperty, windowContext, "CurrentApplication.ApplicationHardware.TemperatureControllerList");
                    ToDataGrid.ItemsSource = dgcvs.View;
                    // Only the application's list is filtered by train. The system-hardware list
                    // on the left always shows every controller.
                    dgcvs.Filter += TrainFilter.Global.Filter;

                    // initData runs on every Loaded and every application change. Removing the
                    // previous handler first stops handlers from piling up, each of which would
                    // refresh an outdated view.
                    if (trainFilterChangedHandler != null)
                        TrainFilter.Global.PropertyChanged -= trainFilterChangedHandler;

                    // The lambda captures this call's dgcvs, so a train-filter change refreshes
                    // the current ToDataGrid view. Exceptions from the refresh are logged and do
                    // not propagate to whatever raised PropertyChanged.
                    trainFilterChangedHandler =
                        (s, e) =>
                        {
                            try
                            {
                                if (dgcvs.View != null)
                                    dgcvs.View.Refresh();
                            }
                            catch (Exception ex)
                            {
                                Siemens.MelveTra.GC.CommonUtilities.OBJECT.CS3Trace((Object) this).Error(Exception => ex.Message);
                            }
                        };
                    TrainFilter.Global.PropertyChanged += trainFilterChangedHandler;
                }
                else
                    clearData();
            }
            else
                clearData();
        }

        /// <summary>
        /// Returns null if FromDataGrid's source is not a DataGridCollectionView or its source
        /// collection is not a GcSystemHardwareElementList.
        /// </summary>
        private GcSystemHardwareElementList getFromList()
        {
            Object o = FromDataGrid.ItemsSource;
            DataGridCollectionView dgcv = o as DataGridCollectionView;

            GcSystemHardwareElementList SystemHardwareTemperatureControllerList = null;

            if (dgcv != null)
                SystemHardwareTemperatureControllerList = dgcv.SourceCollection as GcSystemHardwareElementList;

            return SystemHardwareTemperatureControllerList;
        }

        /// <summary>
        /// Returns the application's temperature controller list behind ToDataGrid, or null under
        /// the same conditions as getFromList. The add, remove and reassign handlers all go through
        /// this method.
        /// </summary>
        private GcTemperatureControllerList getToList()
        {
            Object o = ToDataGrid.ItemsSource;
            DataGridCollectionView dgcv = o as DataGridCollectionView;

            GcTemperatureControllerList TemperatureControllerList = null;

            if (dgcv != null)
                TemperatureControllerList = dgcv.SourceCollection as GcTemperatureControllerList;
            return TemperatureControllerList;
        }

        private void clearData()
        {
            FromDataGrid.ClearValue(ItemsControl.ItemsSourceProperty);
            ToDataGrid.ClearValue(ItemsControl.ItemsSourceProperty);
        }

        #endregion Control handling

        /// <summary>
        /// Gets the hardware id of a grid item.
        /// </summary>
        /// <param name="o">The grid item.</param>
        /// <returns>The hardware id, or null if the item is of another type.</returns>
        protected override string getCurrentHardwareId(Object o)
        {
            if (o == null || o.GetType() == null) return null;
            // The comparison is on the exact type, so an instance of a derived type falls through
            // and yields null.
            if (o.GetType().Equals(typeof (GcSystemHardwareElement)))
                return ((GcSystemHardwareElement) o).HardwareId;

            if (o.GetType().Equals(typeof (GcTemperatureController)))
                return ((GcTemperatureController) o).HardwareId;

            return null;
        }

        /// <summary>
        /// Handles the Click event of the ReassignButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        protected override void ReassignButton_Click(object sender, RoutedEventArgs e)
        {
            // set the hardware id of the selected target according to the selected source
            WindowContext context = WindowContext.Instance;

            // Reassignment needs exactly one selected item in each grid. With any other selection
            // the click does nothing.
            if (FromDataGrid.SelectedItems.Count != 1 || ToDataGrid.SelectedItems.Count != 1) return;

            GcSystemHardwareElement shElem = FromDataGrid.SelectedItems[0] as GcSystemHardwareElement;
            GcTemperatureController tcElem = ToDataGrid.SelectedItems[0] as GcTemperatureController;

            if (shElem != null && tcElem != null)
            {
                // Only the hardware id is copied. Every other setting of the target controller
                // stays as it was.
                tcElem.HardwareId = shElem.HardwareId;
            }
            else
                return;

            // ResetBindings makes the bound view reread the list, so the grid shows the new
            // hardware id.
            getToList().ResetBindings();
        }
    }
}
