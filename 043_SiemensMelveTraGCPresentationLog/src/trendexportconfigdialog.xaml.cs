using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
	/// <summary>
	/// Interaction logic for TrendExportConfigDialog.xaml
	/// </summary>
	public partial class TrendExportConfigDialog : BaseDialog
	{
        public TrendExportConfigDialog()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            this.OkButton.Click += new RoutedEventHandler(OkButton_Click);
        }

        /// <summary>
        /// Setting DialogResult to true is what lets ShowExportDialog apply the edited settings.
        /// Cancel needs no handler because of IsCancel.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

	}
}
