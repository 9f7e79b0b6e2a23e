using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// The list of an application's hardware of one kind on the application hardware pages. The
    /// page binds the grid's items and reads its current item; the grid follows the global
    /// hardware filter set above it.
    /// </summary>
    public partial class ApplicationHardwareSelectionUserControl : UserControl
    {
        public ApplicationHardwareSelectionUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid that lists the hardware.
        /// </summary>
        public BaseDataGrid DataGrid
        {
            get { return HardwareGrid; }
        }
    }
}
