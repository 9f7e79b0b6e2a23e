/*
 * Code-behind for a settings page with no logic of its own; the constructor only loads the
 * XAML-defined content.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaktionslogik für SystemControlSettingsPage.xaml
    /// </summary>
    public partial class SystemControlSettingsPage : UserControl
    {
        public SystemControlSettingsPage()
        {
            InitializeComponent();
        }
    }
}
