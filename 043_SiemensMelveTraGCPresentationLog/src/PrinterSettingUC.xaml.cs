/*
 * Loads the control's markup through InitializeComponent and adds no behaviour beyond that.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for PrinterSettingUC.xaml
    /// </summary>
    public partial class PrinterSettingUC : UserControl
    {
        public PrinterSettingUC()
        {
            InitializeComponent();
        }
    }
}
