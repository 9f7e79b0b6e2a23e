/*
 * Code-behind for ProgramUC; its constructor only builds the control's XAML-declared elements
 * through InitializeComponent.
 */
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class ProgramUC : UserControl
    {
        public ProgramUC()
        {
            InitializeComponent();
        }
    }
}
