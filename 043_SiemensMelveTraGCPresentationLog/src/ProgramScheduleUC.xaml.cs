/*
 * Code-behind that loads the control's XAML and gives each instance its own ProgramScheduleVM.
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
    /// Interaction logic for ProgramScheduleUC.xaml
    /// </summary>
    public partial class ProgramScheduleUC : UserControl
    {
        public ProgramScheduleUC()
        {
            InitializeComponent();

            // Set after InitializeComponent, and this local value overrides any DataContext
            // inherited from the parent.
            this.DataContext = new ProgramScheduleVM();
        }
    }
}
