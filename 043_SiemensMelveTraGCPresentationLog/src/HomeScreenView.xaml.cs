/*
 * Code-behind for a user control that only loads its XAML layout in the constructor and adds no
 * logic of its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class HomeScreenView : UserControl
    {
        public HomeScreenView()
        {
            InitializeComponent();
        }
    }
}
