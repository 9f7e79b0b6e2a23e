using System.Windows.Controls;
using System.Windows.Input;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// The list of the analyzer's system hardware of one kind, with Add and Remove buttons. The
    /// buttons raise AddIoItemCommand and RemoveIoItemCommand; the page that holds the control
    /// binds both and adds or removes the channel.
    /// </summary>
    public partial class SystemHardwareSelectionAddRemoveUserControl : UserControl
    {
        public static RoutedUICommand AddIoItemCommand = new RoutedUICommand("Add", "AddIoItem", typeof(SystemHardwareSelectionAddRemoveUserControl));
        public static RoutedUICommand RemoveIoItemCommand = new RoutedUICommand("Remove", "RemoveIoItem", typeof(SystemHardwareSelectionAddRemoveUserControl));

        public SystemHardwareSelectionAddRemoveUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid that lists the hardware (its items are bound by the page).
        /// </summary>
        public BaseDataGrid DataGrid
        {
            get { return HardwareGrid; }
        }

        /// <summary>
        /// The same grid, whose selection Remove acts on.
        /// </summary>
        public BaseDataGrid SelectionGrid
        {
            get { return HardwareGrid; }
        }
    }
}
