/*
 * Lists the current application's digital outputs that the controller does not own, sorted by Id,
 * and toggles one when its button is clicked. The list is rebuilt on construction and on every
 * ApplicationChanged event from the WindowContext singleton.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AppValvesUserControl.xaml
    /// </summary>
    public partial class AppValvesUserControl : UserControl
    {
        public static RoutedCommand ToggleCommand = new RoutedCommand("ToogleCommand", typeof(AppValvesUserControl));

        public AppValvesUserControl()
        {
            InitializeComponent();
            InitData();
            WindowContext.Instance.ApplicationChanged += (sender, e) =>
            {
                InitData();
            };
        }

        private void InitData()
        {
            GcApplication app = WindowContext.Instance.CurrentApplication;
            if (app == null)
            {
                // With no application selected, the view gets no data rather than keeping a stale
                // list.
                DataContext = null;
                return;
            }
            GcApplicationHardware hw = app.ApplicationHardware;
            // ToArray fixes the filtered set, so outputs added to the hardware later appear only
            // after the next InitData.
            var avLed = hw.DigitalOutputList.Where(dout => !dout.IsControllerOwned()).OrderBy(dout=>dout.Id).ToArray();
            DataContext = avLed;
        }

        private void OnToggleClick(object sender, RoutedEventArgs e)
        {
            var b = (FrameworkElement)sender;
            // Each button's DataContext must be one of the outputs from the array above; any other
            // element makes the cast throw.
            GcDigitalOutput dout = (GcDigitalOutput)b.DataContext;
            dout.Toggle();
        }
        
    }
}
