/*
 * Manages which analog outputs of the analyzer's system hardware (left grid) are part of the
 * current application (right grid): it adds selected outputs, removes unassigned ones, and
 * reassigns a hardware id. On each load and each application switch, initData rebuilds two
 * collection views whose sources are bound by path to the WindowContext singleton. Both views are
 * filtered by HWFilter.Global, and its PropertyChanged triggers a refresh. All edits go to the
 * application's list, which getToList reads back from the right grid's view.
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
    internal class AnalogOutputAddRemoveUserControl : AddRemoveUserControl
    {
        public AnalogOutputAddRemoveUserControl()
        {
            Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContext.Instance.ApplicationChanged += new EventHandler(Instance_ApplicationChanged);
            // A view re-evaluates its filter only when refreshed, so a change in HWFilter.Global
            // is pushed to both grids here. Grids with no collection view yet are skipped.
            HWFilter.Global.PropertyChanged += (s, e) =>
            {
                if (FromDataGrid.ItemsSource is ICollectionView ics)
                    ics.Refresh();
                if (ToDataGrid.ItemsSource is ICollectionView icst)
                    icst.Refresh();
            };

        }

        private void Instance_ApplicationChanged(object sender, EventArgs e)
        {
            initData();
        }

        protected override void AddRemoveUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            base.AddRemoveUserControl_Loaded(sender, e);

            // When the control is shown again, the columns already exist and are kept. The data
            // binding is still rebuilt.
            if (this.FromDataGrid.Columns.Count < 1)  // First time loaded
                initColumns();

            initData();
        }

        protected override void AddButton_Click(object sender, RoutedEventArgs e)
        {
            WindowContext wc = WindowContext.Instance;
            GcAnalyzer analyzer = wc.CurrentAnalyzer;

            GcApplication app = wc.CurrentApplication;

            GcAnalogOutput aop = null;
            // Returns early when the right grid has no GcAnalogOutputList behind it, for example
            // before initData has bound it or after clearData.
            if (getToList() == null)
                return;

            // Turning list events off during the loop and calling ResetBindings afterwards
            // produces one refresh of the grid rather than one per added output.
            getToList().RaiseListChangedEvents = false;
            foreach (GcSystemAnalogOutput aiop in this.FromDataGrid.SelectedItems)
            {
                if (aiop != null)
                    aop = getToList().NewAnalogOutput(aiop);
            }
            getToList().RaiseListChangedEvents = true;
            getToList().ResetBindings();

            // Only the last output created in the loop is selected and brought into view.
            if (aop != null)
            {
                this.ToDataGrid.SelectedItem = aop;
                this.ToDataGrid.BringItemIntoView(aop);
            }
        }

        protected override void RemoveButton_Click(object sender, RoutedEventArgs e)
        {        // Binding stale after removal, so do it manually
            // The selection is copied into a separate list first, because removing items from the
            // source can alter SelectedItems during enumeration.
            List<GcAnalogOutput> RemoveList = new List<GcAnalogOutput>();
            foreach (GcAnalogOutput aop in this.ToDataGrid.SelectedItems)
            {
                // An output is removable only if it has no State or its BelongsTo array has length
                // zero. Other selected outputs remain.
                if (aop.State == null || aop.State.BelongsTo.Length == 0) { RemoveList.Add(aop); }
            }
            foreach (GcAnalogOutput aop in RemoveList)
            {
                getToList().RemoveItem(aop);
            }
        }

        private void initColumns()
        {
            AssignCommonGridColumns(FromDataGrid, ToDataGrid);
        }

        /// <summary>
        /// Both grids get brand-new views on every call. A missing analyzer or application clears
        /// both grids instead of binding them.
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
                    DataGridCollectionViewSource dataGridCollectionViewSource = null;

                    dataGridCollectionViewSource = new DataGridCollectionViewSource();
                    // The path binding keeps the source current if CurrentAnalyzer or its
                    // SystemHardware is replaced later.
                    BindingHelper.SetBinding(dataGridCollectionViewSource, CollectionViewSource.SourceProperty, wc, "CurrentAnalyzer.SystemHardware.SystemAnalogOutputList");
                    dataGridCollectionViewSource.Filter += HWFilter.Global.Filter;
                    FromDataGrid.ItemsSource = dataGridCollectionViewSource.View;

                    dataGridCollectionViewSource = new DataGridCollectionViewSource();

                    BindingHelper.SetBinding(dataGridCollectionViewSource, CollectionViewSource.SourceProperty, wc, "CurrentApplication.ApplicationHardware.AnalogOutputList");
                    dataGridCollectionViewSource.Filter += HWFilter.Global.Filter;
                    ToDataGrid.ItemsSource = dataGridCollectionViewSource.View;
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

        private GcSystemAnalogOutputList getFromList()
        {
            object o = FromDataGrid.ItemsSource;
            DataGridCollectionView dgcv = o as DataGridCollectionView;
            GcSystemAnalogOutputList list = null;
            if (dgcv != null)
                list = dgcv.SourceCollection as GcSystemAnalogOutputList;
            return list;
        }

        /// <summary>
        /// Yields the GcAnalogOutputList under the right grid's view, or null if the grid is
        /// unbound or bound to something else.
        /// </summary>
        private GcAnalogOutputList getToList()
        {
            object o = ToDataGrid.ItemsSource;
            DataGridCollectionView dgcv = o as DataGridCollectionView;
            GcAnalogOutputList list = null;
            if (dgcv != null)
                list = dgcv.SourceCollection as GcAnalogOutputList;
            return list;
        }

        private void clearData()
        {
            FromDataGrid.ClearValue(DataGridControl.ItemsSourceProperty);
            ToDataGrid.ClearValue(DataGridControl.ItemsSourceProperty);
        }

        /// <summary>
        /// The exact type check means that subclasses of GcSystemAnalogOutput or GcAnalogOutput
        /// return null, not their HardwareId.
        /// </summary>
        protected override string getCurrentHardwareId(object o)
        {
            if (o == null || o.GetType() == null)
                return null;

            if (o.GetType().Equals(typeof(GcSystemAnalogOutput)))
                return ((GcSystemAnalogOutput)o).HardwareId;

            if (o.GetType().Equals(typeof(GcAnalogOutput)))
                return ((GcAnalogOutput)o).HardwareId;

            return null;
        }

        /// <summary>
        /// Requires a single selected row on each side. The application output then receives the
        /// system output's HardwareId, and ResetBindings redraws the grid, which would otherwise
        /// show the old value.
        /// </summary>
        protected override void ReassignButton_Click(object sender, RoutedEventArgs e)
        {
            WindowContext wc = WindowContext.Instance;
            GcAnalyzer analyzer = wc.CurrentAnalyzer;

            GcApplication app = wc.CurrentApplication;

            if (FromDataGrid.SelectedItems.Count != 1 || ToDataGrid.SelectedItems.Count != 1)
                return;

            GcSystemAnalogOutput fc = FromDataGrid.SelectedItems[0] as GcSystemAnalogOutput;
            GcAnalogOutput tc = ToDataGrid.SelectedItems[0] as GcAnalogOutput;
            if (fc != null && tc != null)
                tc.HardwareId = fc.HardwareId;
            else
                return;


            getToList().ResetBindings();

        }
    }
}
