/*
 * WPF user control that loads its XAML layout, then binds it to its own new ExternalResultsVM
 * instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for ExternalResultUC.xaml
    /// </summary>
    public partial class ExternalResultUC : UserControl
    {
        public ExternalResultUC()
        {
            // Builds the XAML-declared elements before the data context is assigned below.
            InitializeComponent();
            DataContext = new ExternalResultsVM();
        }
    }
}
