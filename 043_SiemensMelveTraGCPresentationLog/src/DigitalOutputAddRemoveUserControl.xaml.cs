/*
 * Lets the user move digital outputs from the current analyzer's system list (FromDataGrid) into
 * the current application's digital output list (ToDataGrid). InitData binds both grids to views
 * filtered by the global hardware filter, on Loaded and on each application change. It clears both
 * grids when no analyzer or application is selected. RefreshGridViews re-applies the filter, both
 * after binding and whenever the filter's properties change. The button handlers change the
 * application list found behind the To grid's view, and only once InitData has bound it.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
	internal class DigitalOutputAddRemoveUserControl : AddRemoveUserControl
	{
		public DigitalOutputAddRemoveUserControl()
		{
			WindowContext.Instance.ApplicationChanged += Instance_ApplicationChanged;
			// The filter object is global, so any change to its properties re-runs filtering on
			// both grids here.
			PropertyChangedEventHandler pceh = (s, e) => {
								this.RefreshGridViews();
							};
			HWFilter.Global.PropertyChanged += pceh;
		}

		private void RefreshGridViews()
		{
			// Either grid may still be unbound, so each view is refreshed only if present.
			var vw = FromDataGrid.ItemsSource as ICollectionView;
			if (vw != null)
				vw.Refresh();
			vw = ToDataGrid.ItemsSource as ICollectionView;
			if (vw != null)
				vw.Refresh();
		}

		void Instance_ApplicationChanged(object sender, EventArgs e)
		{
			InitData();
		}

		protected override void AddRemoveUserControl_Loaded(object sender, RoutedEventArgs e)
		{
			base.AddRemoveUserControl_Loaded(sender, e);
			// Guards against adding the columns again when Loaded fires more than once.
			if (FromDataGrid.Columns.Count < 1)
				InitColumns();
			InitData();
		}

		protected override void AddButton_Click(object sender, RoutedEventArgs e)
		{
			var windowContext = WindowContext.Instance;
			var analyzer = windowContext.CurrentAnalyzer;
			var application = windowContext.CurrentApplication;

			GcDigitalOutput last = null;
			if (getToList() == null)
				return;
			// Notifications are held back during the loop and replaced by one ResetBindings, so
			// adding n outputs causes one grid update instead of n.
			getToList().RaiseListChangedEvents = false;
			foreach (GcSystemDigitalOutput hw in FromDataGrid.SelectedItems)
				if (hw != null)
					last = getToList().NewDigitalOutput(hw);
			getToList().RaiseListChangedEvents = true;
			getToList().ResetBindings();
			// The output made from the final selected item is selected and scrolled into view.
			if (last != null)
			{
				ToDataGrid.SelectedItem = last;
				ToDataGrid.BringItemIntoView(last);
			}
		}

		protected override void RemoveButton_Click(object sender, RoutedEventArgs e)
		{
			var removeList = new List<GcDigitalOutput>();
			// Outputs whose State exists with a non-empty BelongsTo are skipped. The removal list
			// is built first so removal does not alter SelectedItems mid-loop.
			foreach (GcDigitalOutput output in ToDataGrid.SelectedItems)
				if (output.State == null || output.State.BelongsTo.Length <= 0)
					removeList.Add(output);
			foreach (var output in removeList)
				getToList().RemoveItem(output);
		}

		private void InitColumns()
		{
			AssignCommonGridColumns(FromDataGrid, ToDataGrid);
		}

		private void InitData()
		{
			var wc = WindowContext.Instance;
			var analyzer = wc.CurrentAnalyzer;
			var application = wc.CurrentApplication;

			// Without both an analyzer and an application, the grids are emptied instead of bound.
			if (analyzer == null || application == null)
			{
				ClearData();
				return;
			}
			var dgcvsFrom = new DataGridCollectionViewSource ();
			// Path bindings keep the source in step with WindowContext's current analyzer, and
			// likewise for the application below.
			BindingHelper.SetBinding(dgcvsFrom, CollectionViewSource.SourceProperty, wc,
				"CurrentAnalyzer.SystemHardware.SystemDigitalOutputList");
			dgcvsFrom.Filter += HWFilter.Global.Filter;
			FromDataGrid.ItemsSource = dgcvsFrom.View;
			var dgcvsTo = new DataGridCollectionViewSource ();
			BindingHelper.SetBinding(dgcvsTo, CollectionViewSource.SourceProperty, wc, "CurrentApplication.ApplicationHardware.DigitalOutputList");
			dgcvsTo.Filter += HWFilter.Global.Filter;
			ToDataGrid.ItemsSource = dgcvsTo.View;
			// Refreshing right after binding applies the filter's current state to the new views.
			RefreshGridViews();
		}

		/// <summary>
		/// Returns the list behind the From view, or null when no view is set or the source has
		/// another type.
		/// </summary>
		private GcSystemDigitalOutputList GetFromList()
		{
			var fromItems = FromDataGrid.ItemsSource;
			var gcdgvs = fromItems as DataGridCollectionView;
			GcSystemDigitalOutputList fromList = null;
			if (gcdgvs != null)
				fromList = gcdgvs.SourceCollection as GcSystemDigitalOutputList;
			return fromList;
		}

		private GcDigitalOutputList getToList()
		{
			var toItems = ToDataGrid.ItemsSource;
			var gcdgvs = toItems as DataGridCollectionView;
			GcDigitalOutputList toList = null;
			if (gcdgvs != null)
				toList = gcdgvs.SourceCollection as GcDigitalOutputList;
			return toList;
		}


		private void ClearData()
		{
			FromDataGrid.ItemsSource = null;
			ToDataGrid.ItemsSource = null;
		}

		protected override string getCurrentHardwareId(object o)
		{
			// Only exact types match; any other object, including a subclass instance, gives null.
			if (o == null || o.GetType() == null)
				return null;
			if (o.GetType().Equals(typeof(GcSystemDigitalOutput)))
				return (o as GcSystemDigitalOutput).HardwareId;
			else if (o.GetType().Equals(typeof(GcDigitalOutput)))
				return (o as GcDigitalOutput).HardwareId;
			return null;
		}

		protected override void ReassignButton_Click(object sender, RoutedEventArgs e)
		{
			var windowContext = WindowContext.Instance;
			var analyzer = windowContext.CurrentAnalyzer;
			var application = windowContext.CurrentApplication;

			// Reassign acts only when exactly one row is selected in each grid.
			if (FromDataGrid.SelectedItems.Count != 1 || ToDataGrid.SelectedItems.Count != 1)
				return;

			GcSystemDigitalOutput hw_ = FromDataGrid.SelectedItems[0] as GcSystemDigitalOutput;
			GcDigitalOutput item_ = ToDataGrid.SelectedItems[0] as GcDigitalOutput;
			if (hw_ != null && item_ != null)
				item_.HardwareId = hw_.HardwareId;
			else
				return;
			// Refreshes bindings so the changed HardwareId shows in the To grid.
			getToList().ResetBindings();
		}
	}
}
