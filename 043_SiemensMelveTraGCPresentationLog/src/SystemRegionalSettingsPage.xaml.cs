/*
 * Code-behind for the regional settings page; its only logic is the constructor's
 * InitializeComponent call, which builds the content defined in XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaktionslogik für SystemRegionalSettingsPage.xaml
    /// </summary>
    public partial class SystemRegionalSettingsPage : UserControl
    {
        public SystemRegionalSettingsPage()
        {
            InitializeComponent();
        }
    }
}
