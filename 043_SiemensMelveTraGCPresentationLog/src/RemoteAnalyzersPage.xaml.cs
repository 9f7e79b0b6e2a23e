/*
 * Loads the page's markup through InitializeComponent. The code-behind adds nothing else.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for RemoteAnalyzersPage.xaml
    /// </summary>
    public partial class RemoteAnalyzersPage : UserControl
    {
  
        public RemoteAnalyzersPage()
        {
            InitializeComponent();
        }
     
    }
}
