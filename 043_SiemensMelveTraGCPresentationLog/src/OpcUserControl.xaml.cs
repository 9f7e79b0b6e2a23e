using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class OpcUserControl : UserControl
    {
        public OpcUserControl()
        {
            // Builds the empty Grid from the XAML; without it nothing loads.
            InitializeComponent();
        }
    }
}
