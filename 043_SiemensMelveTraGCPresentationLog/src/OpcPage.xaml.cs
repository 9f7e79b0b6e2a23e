using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary> Interaction logic for OpcPage.xaml </summary>
    public partial class OpcPage : UserControl
    {
        /// <summary>
        /// Layout and bindings are all in the XAML; nothing else happens here.
        /// </summary>
        public OpcPage()
        {
            InitializeComponent();
        }
    }
}
