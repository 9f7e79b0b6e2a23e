/*
 * Code-behind for the network settings window. It creates its own NetworkSettingsViewModel as
 * DataContext, and on OK writes the view model's values to settings and closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace Siemens.MelveTra.GC.PresentationLogic
{
	/// <summary>
	/// Interaction logic for NetworkSettingsDialog.xaml
	/// </summary>
	public partial class NetworkSettingsDialog : Window
	{
		public NetworkSettingsDialog()
		{
			InitializeComponent();

			var vm = new NetworkSettingsViewModel();
			vm.View = this;
			this.DataContext = vm;

			OkButton.Click += OkButton_Click;
			// Forces the interval text box to read MonitorInterval right after the DataContext is
			// set.
			monitorInterval.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
		}

		void OkButton_Click(object sender, RoutedEventArgs e)
		{
			var vm = this.DataContext as NetworkSettingsViewModel;
			// Only the OK path writes settings; closing the window any other way discards the
			// edits.
			if (vm != null) {
				vm.Write();
			}

			Close();
		}


	}
}
