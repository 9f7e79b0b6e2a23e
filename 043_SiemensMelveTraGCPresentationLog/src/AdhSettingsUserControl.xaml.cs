/*
 * Settings control whose code-behind only loads its XAML.
 */
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AdhSettingsUserControl.xaml
    /// </summary>
    public partial class AdhSettingsUserControl : UserControl
    {
        public AdhSettingsUserControl()
        {
            InitializeComponent();
        }
    }
}
