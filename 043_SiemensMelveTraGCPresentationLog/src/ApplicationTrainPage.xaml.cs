/*
 * Train page control whose code-behind only loads its XAML.
 */
using System;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class ApplicationTrainPage : UserControl
    {
        public ApplicationTrainPage()
        {
            InitializeComponent();
        }
    }
}
