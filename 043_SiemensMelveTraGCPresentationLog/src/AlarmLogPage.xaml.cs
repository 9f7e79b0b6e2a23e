/*
 * Code-behind for an alarm log user control. Its constructor only loads the markup-defined content
 * through InitializeComponent and sets no data context.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.Model;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AlarmLogPage.xaml
    /// </summary>
    public partial class AlarmLogPage : UserControl
    {
        public AlarmLogPage()
        {
            InitializeComponent();
        }
    }
}
