/*
 * Lets the user copy analog inputs from the current analyzer's system hardware (left grid) into
 * the current application's analog input list (right grid), remove them, or point one at another
 * system input. initData binds both grids to new collection views that follow property paths on
 * the WindowContext singleton; it runs on every Loaded and on every ApplicationChanged. Both views
 * share the global HWFilter, and its PropertyChanged refreshes them. The button handlers edit the
 * list behind the right view, which they get through getToList.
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
    internal class AnalogInputAddRemoveUserControl : AddRemoveUserControl
    {
        public AnalogInputAddRemoveUserControl()
        {
            Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContext.Instance.ApplicationChanged += new EventHandler(Instance_ApplicationChanged);
            // Changing the filter criteria does not re-run an existing view's filter, so both
            // views are refreshed here. The pattern checks skip a grid that is not yet bound to a
            // collection view.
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

            // Loaded can fire more than once. Columns are added only while the left grid has none,
            // but the data is rebound on every load.
            if (this.FromDataGrid.Columns.Count < 1)  // First time loaded
                initColumns();

            initData();
        }

        protected override void AddButton_Click(object sender, RoutedEventArgs e)
        {
            WindowContext wc = WindowContext.Instance;
            GcAnalyzer analyzer = wc.CurrentAnalyzer;

            GcApplication app = wc.CurrentApplication;

            GcAnalogInput aip = null;
            if (getToList() == null)
                return;

            // Change notifications are muted while several inputs are created, and one reset is
            // raised afterwards. For example, three selected rows give three NewAnalogInput calls
            // but only one grid reload.
            getToList().RaiseListChangedEvents = false;
            foreach (GcSystemAnalogInput aiip in this.FromDataGrid.SelectedItems)
            {
                if (aiip != null)
                    aip = getToList().NewAnalogInput(aiip);
            }
            getToList().RaiseListChangedEvents = true;
            getToList().ResetBindings();

            // aip holds only the input created last, so when several are added, the last one is
            // selected and scrolled into view.
            if (aip != null)
            {
                this.ToDataGrid.SelectedItem = aip;
                this.ToDataGrid.BringItemIntoView(aip);
            }
        }

        protected override void RemoveButton_Click(object sender, RoutedEventArgs e)
        {        // Binding stale after removal, so do it manually
            // Candidates are gathered first because removing items from the source list can change
            // SelectedItems while it is being enumerated.
            List<GcAnalogInput> RemoveList = new List<GcAnalogInput>();
            foreach (GcAnalogInput aip in this.ToDataGrid.SelectedItems)
            {
                // Only inputs with no State, or with an empty State.BelongsTo array, are removed.
                // A selected input that belongs to something stays in the list without notice.
                if (aip.State == null || aip.State.BelongsTo.Length == 0) { RemoveList.Add(aip); }
            }
            foreach (GcAnalogInput aip in RemoveList)
            {
                getToList().RemoveItem(aip);
            }
        }

        private void initColumns()
        {
            AssignCommonGridColumns(FromDataGrid, ToDataGrid);
        }

        /// <summary>
        /// Each call replaces both ItemsSource values with new views. If there is no current
        /// analyzer or application, both grids are emptied instead.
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
                    // The source is bound by path on WindowContext rather than assigned once, so
                    // it follows later changes to CurrentAnalyzer or its SystemHardware.
                    BindingHelper.SetBinding(dataGridCollectionViewSource, CollectionViewSource.SourceProperty, wc, "CurrentAnalyzer.SystemHardware.SystemAnalogInputList");
                    dataGridCollectionViewSource.Filter += HWFilter.Global.Filter;
                    FromDataGrid.ItemsSource = dataGridCollectionViewSource.View;

                    dataGridCollectionViewSource = new DataGridCollectionViewSource();

                    BindingHelper.SetBinding(dataGridCollectionViewSource, CollectionViewSource.SourceProperty, wc, "CurrentApplication.ApplicationHardware.AnalogInputList");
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

        /// <summary>
        /// Returns the list behind the left grid's view. It returns null when ItemsSource is not a
        /// DataGridCollectionView or when its source is another collection type.
        /// </summary>
        private GcSystemAnalogInputList getFromList()
        {
            object o = FromDataGrid.ItemsSource;
            DataGridCollectionView dgcv = o as DataGridCollectionView;
            GcSystemAnalogInputList list = null;
            if (dgcv != null)
                list = dgcv.SourceCollection as GcSystemAnalogInputList;
            return list;
        }

        private GcAnalogInputList getToList()
        {
            object o = ToDataGrid.ItemsSource;
            DataGridCollectionView dgcv = o as DataGridCollectionView;
            GcAnalogInputList list = null;
            if (dgcv != null)
                list = dgcv.SourceCollection as GcAnalogInputList;
            return list;
        }

        private void clearData()
        {
            FromDataGrid.ClearValue(DataGridControl.ItemsSourceProperty);
            ToDataGrid.ClearValue(DataGridControl.ItemsSourceProperty);
        }

        /// <summary>
        /// Types are compared exactly with GetType().Equals, so an instance of a class derived from
        /// either type yields null, as an unknown object does.
        /// </summary>
        protected override string getCurrentHardwareId(object o)
        {
            if (o == null || o.GetType() == null)
                return null;

            if (o.GetType().Equals(typeof(GcSystemAnalogInput)))
                return ((GcSystemAnalogInput)o).HardwareId;

            if (o.GetType().Equals(typeof(GcAnalogInput)))
                return ((GcAnalogInput)o).HardwareId;

            return null;
        }

        /// <summary>
        /// Acts only when exactly one row is selected in each grid; two left rows and one right
        /// row, for example, do nothing. The right input takes the left input's HardwareId, and
        /// ResetBindings makes the grid show the new value.
        /// </summary>
        protected override void ReassignButton_Click(object sender, RoutedEventArgs e)
        {
            WindowContext wc = WindowContext.Instance;
            GcAnalyzer analyzer = wc.CurrentAnalyzer;

            GcApplication app = wc.CurrentApplication;

            if (FromDataGrid.SelectedItems.Count != 1 || ToDataGrid.SelectedItems.Count != 1)
                return;

            GcSystemAnalogInput fc = FromDataGrid.SelectedItems[0] as GcSystemAnalogInput;
            GcAnalogInput tc = ToDataGrid.SelectedItems[0] as GcAnalogInput;
            if (fc != null && tc != null)
                tc.HardwareId = fc.HardwareId;
            else
                return;


            getToList().ResetBindings();
        }
    }
}
