/*
 * Modbus configuration page that can be navigated to with an int. Activate passes that int to
 * ModbusMapItemUC.SetCurrentValue and ignores null or non-int arguments.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaktionslogik für ModbusConfigurationPage.xaml
    /// </summary>
    public partial class ModbusConfigurationPage : UserControl, INavigationAware
    {
        public ModbusConfigurationPage()
        {
            InitializeComponent();
        }

        public void Activate(object argument)
        {
            if (argument != null && argument is int)
            {
                int index = (int)argument;
                ModbusMapItemUC.SetCurrentValue(index);
            }
        }
    }
}
