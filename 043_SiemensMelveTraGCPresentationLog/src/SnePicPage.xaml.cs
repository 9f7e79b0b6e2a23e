/*
 * Code-behind for a user control whose content comes from its XAML, which the constructor loads
 * through InitializeComponent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class SnePicPage : UserControl
    {
        #region Initialization
        public SnePicPage()
        {
            InitializeComponent();
        }

        #endregion
    }
}
