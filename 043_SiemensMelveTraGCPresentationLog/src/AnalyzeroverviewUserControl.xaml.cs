using System;

using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AnalyzerOverviewUserControl.xaml
    /// </summary>
    public partial class AnalyzerOverviewUserControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerOverviewUserControl"/> class.
        /// </summary>
        public AnalyzerOverviewUserControl()
        {
            InitializeComponent();
            // Each instance builds its own view model, replacing any DataContext inherited from a
            // parent or set in XAML.
            this.DataContext = new AnalyzerOverviewVM();
        }
    }
}
