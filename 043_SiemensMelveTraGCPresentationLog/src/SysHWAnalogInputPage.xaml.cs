/*
 * Builds the analog input page. It creates a view model as the data context and selects that
 * model's current item. When the model raises its add-hardware event, the page shows the add-item
 * dialog over the parent window with the channel types the model supplies.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using OBJECT = Siemens.MelveTra.GC.CommonUtilities.OBJECT;
using UIUTIL = Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContextHelper;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class SysHWAnalogInputPage : UserControl
    {
        /// <summary>
        /// Intializes the UserControl
        /// </summary>
        public SysHWAnalogInputPage()
        {
            OBJECT.CS3Trace(this);
            InitializeComponent();
            SysHWAnalogInputVM vm = new SysHWAnalogInputVM();
            this.DataContext = vm;
            vm.SetCurrentItem();
            vm.AddHardwareEvent += (s, args) => {
                AddHardwareItemDialog dlg = new AddHardwareItemDialog();
                dlg.HardwareChannelTypeList = args.HardwareChannelTypes;
                dlg.ShowDialog(UIUTIL.GetParentWindow(this));
                // The dialog's data goes back to the view model through the same event arguments
                // it raised.
                args.Result = dlg.Data;
            };
        }
    }
}
