using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Holds the data templates of the reporting dialog; ReportingFeature copies them into the
    /// application's resources.
    /// </summary>
    public partial class ReportingUC : UserControl
    {
        public ReportingUC()
        {
            InitializeComponent();
        }
    }
}
