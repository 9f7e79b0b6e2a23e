/*
 * Code-behind for the ProgramPage user control; its constructor only calls InitializeComponent to
 * build the elements declared in the XAML markup.
 */
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for ProgramPage.xaml
    /// </summary>
    public partial class ProgramPage : UserControl
    {
        public ProgramPage()
        {
            InitializeComponent();
        }
    }
}
