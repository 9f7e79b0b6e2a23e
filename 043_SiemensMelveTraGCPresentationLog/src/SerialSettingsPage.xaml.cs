/*
 * Loads the page's markup through InitializeComponent. The code-behind adds nothing else.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for SerialSettingsPage.xaml
    /// </summary>
    public partial class SerialSettingsPage : UserControl
    {
        public SerialSettingsPage()
        {
            InitializeComponent();
        }
    }
}
