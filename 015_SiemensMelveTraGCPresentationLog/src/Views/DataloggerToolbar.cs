/*
 * Toolbar for the data logger controls. It binds to a new DLConfigToolBarVM and makes Return or
 * Tab in a combo box move focus onward.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Siemens.MelveTra.GC.PresentationLogic.Views {
	/// <summary>
	/// Interaction logic for DataloggerToolbar.xaml
	/// </summary>
	public partial class DataloggerToolbar : ToolBar {
		public DataloggerToolbar() {
			InitializeComponent();

			this.DataContext = new DLConfigToolBarVM();
		}

		private void ComboBox_PreviewKeyDown(object sender, KeyEventArgs e) {
			UIElement element = e.OriginalSource as UIElement;
			// Marking the key handled keeps the combo box from acting on it; focus then moves to
			// the next element in tab order.
			if (e.Key == Key.Return || e.Key == Key.Tab) {
				e.Handled = true;
				element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
			}
		}

	}
}
