/*
 * Code-behind for a user control that only loads its XAML layout. It has no state, bindings or
 * commands of its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for SneControllerPage.xaml
    /// </summary>
    public partial class SneControllerPage : UserControl
    {
        public SneControllerPage()
        {
            InitializeComponent();
        }
    }
}
