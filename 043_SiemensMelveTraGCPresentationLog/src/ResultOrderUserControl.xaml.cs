/*
 * Builds a WPF user control from its XAML markup and binds it to its own new ResultOrderVM.
 */
using System.Windows.Controls;
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for ResultOrderUserControl.xaml
    /// </summary>
    public partial class ResultOrderUserControl : UserControl
    {
        public ResultOrderUserControl()
        {
            InitializeComponent();
            // Each control instance creates a separate view model, so bindings in the markup read
            // from that instance.
            DataContext = new ResultOrderVM();
        }
    }
}
