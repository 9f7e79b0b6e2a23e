using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// The primary navigation above the main window's regions: its buttons raise the view commands
    /// that MainUserControl handles.
    /// </summary>
    public partial class PrimaryNavigationUserControl : UserControl
    {
        public PrimaryNavigationUserControl()
        {
            InitializeComponent();
        }
    }
}
