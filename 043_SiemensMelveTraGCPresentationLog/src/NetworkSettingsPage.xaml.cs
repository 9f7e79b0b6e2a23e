/*
 * Code-behind for the network settings page, whose constructor only loads the layout defined in
 * XAML.
 */
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>Interaction logic for NetworkSettingsPage.xaml </summary>
    public partial class NetworkSettingsPage : UserControl
    {
        public NetworkSettingsPage()
        {
            InitializeComponent();
        }
    }
}
