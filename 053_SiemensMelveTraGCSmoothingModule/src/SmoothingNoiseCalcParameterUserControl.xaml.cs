using System.Windows.Controls;

namespace Siemens.MelveTra.GC.SmoothingModule
{
    /// <summary>
    /// Panel shown below the chart for the noise calculation: the noise window's start and end
    /// times with the number of noise points they hold, bound to the dialog's view model.
    /// </summary>
    public partial class SmoothingNoiseCalcParameterUserControl : UserControl
    {
        public SmoothingNoiseCalcParameterUserControl()
        {
            InitializeComponent();
        }
    }
}
