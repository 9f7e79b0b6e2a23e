/*
 * Lets the user move digital inputs from the current analyzer's system list (FromDataGrid) into
 * the current application's digital input list (ToDataGrid). initData binds both grids to filtered
 * views through WindowContext, on Loaded and whenever the application changes. Changes to the
 * global hardware filter refresh both views. The Add, Remove and Reassign handlers reach the
 * application list through the To grid's view, so they act only after initData has bound it.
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
	internal class DigitalInputAddRemoveUserControl : AddRemoveUserControl
	{
		public DigitalInputAddRemoveUserControl()
		{
			WindowContext.Instance.ApplicationChanged += Instance_ApplicationChanged;
			// Re-runs the filter on both views when a property of the global hardware filter
			// changes; a grid may have no view yet before initData runs, hence the null checks.
			PropertyChangedEventHandler pceh = (s, e) => {
				var vw = FromDataGrid.ItemsSource as ICollectionView;
				if (vw != null)
					vw.Refresh();
				vw = ToDataGrid.ItemsSource as ICollectionView;
				if (vw != null)
					vw.Refresh();
			};
			HWFilter.Global.PropertyChanged += pceh;
		}

		void Instance_ApplicationChanged(object sender, EventArgs e)
		{
			initData();
		}

		protected override void AddRemoveUserControl_Loaded(object sender, RoutedEventArgs e)
		{
			base.AddRemoveUserControl_Loaded(sender, e);
			// Columns are assigned only once, so a repeated Loaded does not add them twice, while
			// the data is rebound every time.
			if (FromDataGrid.Columns.Count < 1)
				initColumns();
			initData();
		}

		protected override void AddButton_Click(object sender, RoutedEventArgs e)
		{
			var windowContext = WindowContext.Instance;
			var analyzer = windowContext.CurrentAnalyzer;
			var application = windowContext.CurrentApplication;

			GcDigitalInput last = null;
			if (getToList() == null)
				return;
			// Change notifications are suspended while several inputs are added, so the grid is
			// not updated per item; ResetBindings then sends one reset.
			getToList().RaiseListChangedEvents = false;
			foreach (GcSystemDigitalInput hw in FromDataGrid.SelectedItems)
				if (hw != null)
					last = getToList().NewDigitalInput(hw);
			getToList().RaiseListChangedEvents = true;
			getToList().ResetBindings();
			// last is the entry made for the final selected item, e.g. selecting three system
			// inputs selects and scrolls to the third new entry.
			if (last != null)
			{
				ToDataGrid.SelectedItem = last;
				ToDataGrid.BringItemIntoView(last);
			}
		}

		protected override void RemoveButton_Click(object sender, RoutedEventArgs e)
		{
			var removeList = new List<GcDigitalInput>();
			// Only inputs with no State, or with an empty State.BelongsTo, are removed; the others
			// stay selected without notice. Items are gathered first so SelectedItems is not
			// enumerated while removal changes the list.
			foreach (GcDigitalInput input in ToDataGrid.SelectedItems)
				if (input.State == null || input.State.BelongsTo.Length <= 0)
					removeList.Add(input);
			foreach (var input in removeList)
				getToList().RemoveItem(input);
		}

		private void initColumns()
		{
			AssignCommonGridColumns(FromDataGrid, ToDataGrid);
		}

		private void initData()
		{
			var wc = WindowContext.Instance;
			if (wc != null)
			{
				var analyzer = wc.CurrentAnalyzer;
				var application = wc.CurrentApplication;

				if (analyzer != null && application != null)
				{
					// Both sources bind by property path, so they follow whichever analyzer and
					// application WindowContext holds, and both use the same global hardware
					// filter.
					DataGridCollectionViewSource dgcvs = null;
					dgcvs = new DataGridCollectionViewSource();
					BindingHelper.SetBinding(dgcvs, CollectionViewSource.SourceProperty, wc,
						"CurrentAnalyzer.SystemHardware.SystemDigitalInputList");
					dgcvs.Filter += HWFilter.Global.Filter;
					FromDataGrid.ItemsSource = dgcvs.View;

					dgcvs = new DataGridCollectionViewSource();
					BindingHelper.SetBinding(dgcvs, CollectionViewSource.SourceProperty, wc,
						"CurrentApplication.ApplicationHardware.DigitalInputList");
					dgcvs.Filter += HWFilter.Global.Filter;
					ToDataGrid.ItemsSource = dgcvs.View;
				}
				else
					clearData();
			}
			if (wc == null)
				clearData();
		}

		/// <summary>
		/// Unwraps the grid's view to its source list; returns null when no view is set or the
		/// source is another type.
		/// </summary>
		private GcSystemDigitalInputList getFromList()
		{
			var fromItems = FromDataGrid.ItemsSource;
			var gcdgvs = fromItems as DataGridCollectionView;
			GcSystemDigitalInputList fromList = null;
			if (gcdgvs != null)
				fromList = gcdgvs.SourceCollection as GcSystemDigitalInputList;
			return fromList;
		}

		private GcDigitalInputList getToList()
		{
			var toItems = ToDataGrid.ItemsSource;
			var gcdgvs = toItems as DataGridCollectionView;
			GcDigitalInputList toList = null;
			if (gcdgvs != null)
				toList = gcdgvs.SourceCollection as GcDigitalInputList;
			return toList;
		}

		private void clearData()
		{
			FromDataGrid.ClearValue(ItemsControl.ItemsSourceProperty);
			ToDataGrid.ClearValue(ItemsControl.ItemsSourceProperty);
		}

		/// <summary>
		/// Matches exact runtime types only, so an instance of a subclass yields null.
		/// </summary>
		protected override string getCurrentHardwareId(object o)
		{
			if (o == null || o.GetType() == null)
				return null;
			if (o.GetType().Equals(typeof(GcSystemDigitalInput)))
				return (o as GcSystemDigitalInput).HardwareId;
			else if (o.GetType().Equals(typeof(GcDigitalInput)))
				return (o as GcDigitalInput).HardwareId;
			return null;
		}

		protected override void ReassignButton_Click(object sender, RoutedEventArgs e)
		{
			var windowContext = WindowContext.Instance;
			var analyzer = windowContext.CurrentAnalyzer;
			var application = windowContext.CurrentApplication;

			// Reassign needs exactly one selected row in each grid; otherwise nothing changes.
			if (FromDataGrid.SelectedItems.Count != 1 || ToDataGrid.SelectedItems.Count != 1)
				return;

			GcSystemDigitalInput hw_ = FromDataGrid.SelectedItems[0] as GcSystemDigitalInput;
			GcDigitalInput item_ = ToDataGrid.SelectedItems[0] as GcDigitalInput;
			if (hw_ != null && item_ != null)
				item_.HardwareId = hw_.HardwareId;
			else
				return;
			// ResetBindings makes the To grid show the new HardwareId.
			getToList().ResetBindings();
		}
	}
}
