/*
 * Code-behind for an analyzer overview user control whose constructor only loads its
 * markup-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AnalyzerOverviewPage.xaml
    /// </summary>
    public partial class AnalyzerOverviewPage : UserControl
    {
        public AnalyzerOverviewPage()
        {
            this.InitializeComponent();
        }
    }
}
