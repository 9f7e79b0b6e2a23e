/*
 * Code-behind for a WPF user control that only loads its XAML layout and sets no DataContext, so
 * its bindings use the context it inherits from its parent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Model;
using System.Windows.Markup;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for ProgramParameterUserControl.xaml
    /// </summary>
    public partial class ProgramParameterUserControl : UserControl
    {
        public ProgramParameterUserControl()
        {
            InitializeComponent();
        }
    }
}
