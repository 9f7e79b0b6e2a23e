/*
 * Forwards a chosen id to the view model in the control's "VM" resource.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    using System.Windows.Controls;
    using System.Windows.Data;

    public partial class ModbusMapItemUC : UserControl
    {
        public ModbusMapItemUC()
        {
            InitializeComponent();
        }

        internal void SetCurrentValue(int id)
        {
            // FindResource throws if the key is missing; any other mismatch just skips the call.
            var parent = this.FindResource("VM") as ObjectDataProvider;

            var vm = parent?.ObjectInstance as ModbusMapItemVM;

            vm?.SetCurrentById(id);
        }
    }
}
