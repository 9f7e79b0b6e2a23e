/*
 * Code-behind for the application overview page; the constructor only loads the page's XAML
 * content through InitializeComponent.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// Interaction logic for ApplicationOverviewPage.xaml
    /// </summary>
    public partial class ApplicationOverviewPage : UserControl
    {
        public ApplicationOverviewPage()
        {
            InitializeComponent();
        }
    }
}
