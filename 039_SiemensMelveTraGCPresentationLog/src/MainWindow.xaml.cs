namespace Siemens.MelveTra.GC.PresentationLogic.ElevatedConfig {
    using System.Windows;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.Common.SwKeyDotNet;
    using Siemens.MelveTra.GC.PresentationLogic.Dialogs;
    using Siemens.MelveTra.GC.PresentationLogic.UiBase;
    using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow() {
            this.InitializeComponent();
            this.Loaded += this.MainWindow_Loaded;
        }

        /// <summary>
        /// Handles the Loaded eventof the MainWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e) {
            // Checked again so that a non-admin run shows an error instead of the licence dialog.
            if (Siemens.MelveTra.GC.CommonUtilities.SetupHelper.IsRunAsAdmin) {
                // Init event log
                SetupHelper.InitEventLog();

                // The software key is initialised before the licence dialog is opened.
                SwKeyWrapper.DNSetSwKeyInit(SwKeyTest.Magic);
                BaseDialogNotTopMost license = new LicenseDialog() {
                    Topmost = true,
                    ShowInTaskbar = true
                };

                license.ShowDialog(this);
            } else {
                MessageDialog.Show(MessageDialog.MessageDialogType.OK, "steMessage_Error_AdminRightsRequired", string.Empty);
            }
            // The window has no content of its own, so it is closed in both branches once the
            // dialog returns.
            this.Close();
        }
    }
}
