/*
 * Code-behind for the serial settings control; its constructor only loads the layout defined in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>Interaction logic for SerialSettingsUserControl.xaml </summary>
    public partial class SerialSettingsUserControl : UserControl
    {
        public SerialSettingsUserControl()
        {
            InitializeComponent();
        }
    }
}
