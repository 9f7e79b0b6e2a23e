/*
 * Dialog that hosts the result order control and, on OK, runs that control's view model OK command
 * before closing.
 */
using System.Windows;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class ResultOrderDialog : BaseDialog
    {
        public ResultOrderDialog()
            : base()
        {
            this.InitializeComponent();

            this.OkButton.Click += new System.Windows.RoutedEventHandler(OkButton_Click);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            ResultOrderVM vm = this.ResultOrderUC.DataContext as ResultOrderVM;
            if (vm != null)
            {
                // If the data context is not a ResultOrderVM, the dialog stays open and nothing
                // runs.
                vm.OkCommand.Execute(new object());
                this.Close();
            }
        }
    }
}
