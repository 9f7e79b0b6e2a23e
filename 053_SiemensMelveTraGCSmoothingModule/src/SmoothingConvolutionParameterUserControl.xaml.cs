using System.Windows.Controls;

namespace Siemens.MelveTra.GC.SmoothingModule
{
    /// <summary>
    /// Panel shown below the chart for convolution smoothing: the smoothing width with its allowed
    /// and recommended ranges, bound to the dialog's view model.
    /// </summary>
    public partial class SmoothingConvolutionParameterUserControl : UserControl
    {
        public SmoothingConvolutionParameterUserControl()
        {
            InitializeComponent();
        }
    }
}
