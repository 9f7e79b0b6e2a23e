using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class OpcUserControl : UserControl
    {
        public OpcUserControl()
        {
            // Builds the grid of the analyzer's OPC streams from the XAML; without it nothing loads.
            InitializeComponent();
        }
    }
}
