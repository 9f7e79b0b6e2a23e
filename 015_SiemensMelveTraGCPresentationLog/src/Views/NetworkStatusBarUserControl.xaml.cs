/*
 * Code-behind for a WPF status bar control that only loads its XAML layout when constructed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace Siemens.MelveTra.GC.PresentationLogic.Views
{
    /// <summary>
    /// Interaction logic for NetworkStatusBarUserControl.xaml
    /// </summary>
    public partial class NetworkStatusBarUserControl : UserControl
    {
        public NetworkStatusBarUserControl()
        {
            // Builds the XAML-defined content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
