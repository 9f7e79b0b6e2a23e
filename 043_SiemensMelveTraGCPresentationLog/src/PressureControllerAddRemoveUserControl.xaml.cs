/*
 * Lets the user move pressure controllers from the current analyzer's system hardware list
 * (FromDataGrid) into the current application's pressure controller list (ToDataGrid). initData
 * binds both grids through WindowContext, on Loaded and on each application change. Only the To
 * view is filtered, by the global train filter. The toViewSource field always holds the latest To
 * view source, so one train-filter handler, hooked once, refreshes whichever view is current. Add
 * skips hardware already used by the current application, and Remove deletes every selected
 * controller.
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
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
	internal class PressureControllerAddRemoveUserControl : AddRemoveUserControl
	{
		/// <summary>
		/// Latest To view source; rewritten by each initData so the train-filter handler never
		/// refreshes an outdated view.
		/// </summary>
		private DataGridCollectionViewSource toViewSource;
		/// <summary>
		/// Set once the train-filter handler is attached, so repeated initData calls do not
		/// subscribe again.
		/// </summary>
		private bool trainFilterHooked;

		public PressureControllerAddRemoveUserControl()
		{
			WindowContext.Instance.ApplicationChanged += Instance_ApplicationChanged;
		}

		void Instance_ApplicationChanged(object sender, EventArgs e)
		{
			initData();
		}

		protected override void AddRemoveUserControl_Loaded(object sender, RoutedEventArgs e)
		{
			base.AddRemoveUserControl_Loaded(sender, e);
			// Assigns columns only on the first load; data is rebound on every load.
			if (FromDataGrid.Columns.Count < 1)
				initColumns();
			initData();
		}

		protected override void AddButton_Click(object sender, RoutedEventArgs e)
		{
			var windowContext = WindowContext.Instance;
			var analyzer = windowContext.CurrentAnalyzer;
			var application = windowContext.CurrentApplication;

			GcPressureController last = null;
			if (getToList() == null)
				return;
			// Notifications are paused while adding and replaced by a single ResetBindings
			// afterwards.
			getToList().RaiseListChangedEvents = false;
			foreach (GcSystemHardwareElement hw in FromDataGrid.SelectedItems)
				if (hw != null && !hw.IsUsedInApplication(application.Id))
					last = getToList().AddGcPressureController(hw);
			getToList().RaiseListChangedEvents = true;
			getToList().ResetBindings();
			if (last != null)
			{
				ToDataGrid.SelectedItem = last;
				ToDataGrid.BringItemIntoView(last);
			}
		}

		protected override void RemoveButton_Click(object sender, RoutedEventArgs e)
		{
			var removeList = new List<GcPressureController>();
			// Every selected controller is removed, with no further check; they are copied first
			// so removal does not change SelectedItems during the loop.
			foreach (GcPressureController input in ToDataGrid.SelectedItems)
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
					DataGridCollectionViewSource dgcvs = null;
					dgcvs = new DataGridCollectionViewSource ();
					// The From grid gets no filter and shows the whole system pressure controller
					// list.
					BindingHelper.SetBinding(dgcvs, CollectionViewSource.SourceProperty, wc,
						"CurrentAnalyzer.SystemHardware.SystemHardwarePressureControllerList");
					FromDataGrid.ItemsSource = dgcvs.View;
					dgcvs = new DataGridCollectionViewSource ();
					BindingHelper.SetBinding(dgcvs, CollectionViewSource.SourceProperty, wc,
						"CurrentApplication.ApplicationHardware.PressureControllerList");
					ToDataGrid.ItemsSource = dgcvs.View;
					// Only the application's list is narrowed by the train filter.
					dgcvs.Filter += TrainFilter.Global.Filter;
					toViewSource = dgcvs;
					if (!trainFilterHooked)
					{
						trainFilterHooked = true;
						// The handler reads toViewSource at call time rather than capturing dgcvs,
						// so it refreshes the view bound by the most recent initData.
						TrainFilter.Global.PropertyChanged += (s, e) =>
						{
							try
							{
								var source = toViewSource;
								if (source != null && source.View != null)
									source.View.Refresh();
							}
							catch (Exception ex)
							{
								// A failing refresh is logged by its message and not rethrown, so
								// the filter change still completes.
								OBJECT.CS3Trace(this).Error(Exception => ex.Message);
							}
						};
					}
				}
				else
					clearData();
			}
			if (wc == null)
				clearData();
		}

		/// <summary>
		/// Returns the list behind the From view, or null when unbound or of another type.
		/// </summary>
		private GcSystemHardwareElementList getFromList()
		{
			var fromItems = FromDataGrid.ItemsSource;
			var gcdgvs = fromItems as DataGridCollectionView;
			GcSystemHardwareElementList fromList = null;
			if (gcdgvs != null)
				fromList = gcdgvs.SourceCollection as GcSystemHardwareElementList;
			return fromList;
		}

		private GcPressureControllerList getToList()
		{
			var toItems = ToDataGrid.ItemsSource;
			var gcdgvs = toItems as DataGridCollectionView;
			GcPressureControllerList toList = null;
			if (gcdgvs != null)
				toList = gcdgvs.SourceCollection as GcPressureControllerList;
			return toList;
		}

		private void clearData()
		{
			FromDataGrid.ClearValue(ItemsControl.ItemsSourceProperty);
			ToDataGrid.ClearValue(ItemsControl.ItemsSourceProperty);
		}

		protected override string getCurrentHardwareId(object o)
		{
			if (o == null || o.GetType() == null)
				return null;
			// Exact type comparison: a subclass of GcSystemHardwareElement or GcPressureController
			// yields null.
			if (o.GetType().Equals(typeof(GcSystemHardwareElement)))
				return (o as GcSystemHardwareElement).HardwareId;
			else if (o.GetType().Equals(typeof(GcPressureController)))
				return (o as GcPressureController).HardwareId;
			return null;
		}

		protected override void ReassignButton_Click(object sender, RoutedEventArgs e)
		{
			var windowContext = WindowContext.Instance;
			var analyzer = windowContext.CurrentAnalyzer;
			var application = windowContext.CurrentApplication;

			// Reassign needs exactly one selected row in each grid.
			if (FromDataGrid.SelectedItems.Count != 1 || ToDataGrid.SelectedItems.Count != 1)
				return;

			GcSystemHardwareElement hw_ = FromDataGrid.SelectedItems[0] as GcSystemHardwareElement;
			GcPressureController item_ = ToDataGrid.SelectedItems[0] as GcPressureController;
			if (hw_ != null && item_ != null)
				item_.HardwareId = hw_.HardwareId;
			else
				return;
			// Shows the copied HardwareId in the To grid.
			getToList().ResetBindings();
		}
	}
}
