/*
 * Datalogger configuration page whose code-behind only loads its XAML.
 */
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class DataloggerConfigurationPage : UserControl
    {
        public DataloggerConfigurationPage()
        {
            InitializeComponent();
        }
    }
}
