using System;
using System.Windows;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// The upgrade dialog over an UpgradeDialogViewModel: the connected analyzer and its version,
    /// the upgrade package, the components to transfer, the database options and backup file, and
    /// the analyzer's applications with their hold command. OK closes it with true; closing it
    /// any way stops the view model's application observer.
    /// </summary>
    internal partial class UpgradeDialog : BaseDialog
    {
        public UpgradeDialog(UpgradeDialogViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
            Closed += (s, e) => vm.Closed();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
