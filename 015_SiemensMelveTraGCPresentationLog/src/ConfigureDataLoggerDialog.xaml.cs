using System.Windows;
using System.Windows.Forms;

namespace Siemens.MelveTra.GC.PresentationLogic
{
	/// <summary>
	/// The data logger's archive folder dialog over a ConfigureDataLoggerDialogVM: the folder is
	/// chosen in a folder browser, OK saves it through the view model, Cancel discards it.
	/// </summary>
	public partial class ConfigureDataLoggerDialog : Window
	{
		public ConfigureDataLoggerDialog()
		{
			InitializeComponent();

			var vm = new ConfigureDataLoggerDialogVM();
			vm.QueryArchivePath += QueryArchivePath;
			vm.CloseWindow += Close;
			DataContext = vm;
		}

		private void QueryArchivePath(ConfigureDataLoggerDialogVM.MyData data)
		{
			using (var dialog = new FolderBrowserDialog()) {
				dialog.SelectedPath = data.ArchivesDirectory;
				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					data.ArchivesDirectory = dialog.SelectedPath;
					data.Ok = true;
				}
			}
		}
	}
}
