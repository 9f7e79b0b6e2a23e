/*
 * Dialog for choosing which analyzers appear in a user network view. The left grid lists every
 * analyzer in the source list. The right grid shows a working copy, preset to those whose address
 * is in the filter list. Add, Remove and row double-clicks move selected items between the two
 * grids; only the copy changes, and the source list is only read. After the dialog closes,
 * GetResultList returns the addresses of the chosen analyzers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Siemens.MelveTra.GC.PresentationLogic;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.CommonUtilities;
using Xceed.Wpf.DataGrid;
namespace Siemens.MelveTra.GC.PresentationLogic.Views
{
	/// <summary>
	/// Interaction logic for ConfigureUserNetworkViewDialog.xaml
	/// </summary>
	public partial class ConfigureUserNetworkViewDialog : BaseDialog
	{

		/// <summary>
		/// Working selection shown in the target grid; it holds the same analyzer objects that the
		/// source list holds.
		/// </summary>
		private ObservableCollection<GcAnalyzerInfo> tempList;
		private GcAnalyzerInfoList list;

		public ConfigureUserNetworkViewDialog(GcAnalyzerInfoList sourceList, IEnumerable<AdhAwareAddress> filterList)
		{
			InitializeComponent();

			list = sourceList;
			tempList = new ObservableCollection<GcAnalyzerInfo>();

			// A null filter gives an empty starting selection; otherwise items keep source-list
			// order.
			if (filterList != null) {
				foreach (GcAnalyzerInfo item in sourceList) {
					if (filterList.Contains(item.Address)) {
						tempList.Add(item);
					}
				}
			}

			this.Loaded += ConfigureUserNetworkViewDialog_Loaded;
		}

		/// <summary>
		/// Grids are filled and buttons wired only on Loaded, so clicks have no effect before then.
		/// Both grids sort by Address in descending order using IpAddressComparer rather than text
		/// order.
		/// </summary>
		void ConfigureUserNetworkViewDialog_Loaded(object sender, RoutedEventArgs e)
		{
			Xceed.Wpf.DataGrid.DataGridCollectionViewSource view = new Xceed.Wpf.DataGrid.DataGridCollectionViewSource();
			view.Source = list;
			DataGridItemProperty adressItemProp = new DataGridItemProperty() {
				Name = "Address",
				SortComparer = new IpAddressComparer()
			};
			view.ItemProperties.Add(adressItemProp);
			view.SortDescriptions.Add(new SortDescription(
				"Address",
				ListSortDirection.Descending));

			SourceGrid.ItemsSource = view.View;

			Xceed.Wpf.DataGrid.DataGridCollectionViewSource view1 = new Xceed.Wpf.DataGrid.DataGridCollectionViewSource();
			view1.Source = tempList;
			DataGridItemProperty adressItemProp2 = new DataGridItemProperty() {
				Name = "Address",
				SortComparer = new IpAddressComparer()
			};
			view1.ItemProperties.Add(adressItemProp2);
			view1.SortDescriptions.Add(new SortDescription(
				"Address",
				ListSortDirection.Descending));
			TargetGrid.ItemsSource = view1.View;


			this.AddButton.Click += AddButton_Click;
			this.RemoveButton.Click += RemoveButton_Click;
			this.OkButton.Click += OkButton_Click;

		}

		void OkButton_Click(object sender, RoutedEventArgs e)
		{
			// Only OK sets DialogResult to true, so the caller can tell confirming apart from
			// cancelling.
			this.DialogResult = true;
			this.Close();
		}

		void RemoveButton_Click(object sender, RoutedEventArgs e)
		{
			removeItemFromDestinationGrid();
		}

		void removeItemFromDestinationGrid()
		{
			//! foreach doesw not work here.. "collection was modified"  :/
			List<GcAnalyzerInfo> resources = new List<GcAnalyzerInfo>();
			foreach (GcAnalyzerInfo item in this.TargetGrid.SelectedItems) {
				resources.Add(item);
			}
			// Removing items can change the grid's selection, so the loop runs over the snapshot
			// taken above.
			foreach (GcAnalyzerInfo item in resources) {
				tempList.Remove(item);
			}
		}

		void AddButton_Click(object sender, RoutedEventArgs e)
		{
			addItemFromSourceToDestinationList();
		}

		private void addItemFromSourceToDestinationList()
		{
			foreach (GcAnalyzerInfo item in this.SourceGrid.SelectedItems) {
				// Items already in the selection are skipped, so adding the same analyzer twice
				// creates no duplicate.
				if (item != null && item != null && !tempList.Contains(item)) {
					tempList.Add(item);
				}
			}
		}

		private void SourceDataRow_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			addItemFromSourceToDestinationList();
		}

		private void DestinationDataRow_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			removeItemFromDestinationGrid();
		}

		/// <summary>
		/// Addresses come out in the order they were added to the selection, not in the grid's
		/// sorted order; an empty selection gives an empty list.
		/// </summary>
		public List<AdhAwareAddress> GetResultList()
		{
			List<AdhAwareAddress> ret = new List<AdhAwareAddress>();

			foreach (GcAnalyzerInfo item in tempList) {
				ret.Add(item.Address);
			}

			return ret;
		}


	}
}
