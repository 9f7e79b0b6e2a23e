/*
 * Code-behind for the host page; its constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>Interaction logic for HostPage.xaml </summary>
    public partial class HostPage : UserControl
    {
        public HostPage()
        {
            InitializeComponent();
        }
    }
}
