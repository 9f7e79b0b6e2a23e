using System;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.SmoothingModule
{
    /// <summary>
    /// Interaction logic for SmoothingWaveletParameterUserControl.xaml
    /// </summary>
    public partial class SmoothingWaveletParameterUserControl : UserControl
    {
        /// <summary>
        /// Panel shown below the chart for wavelet denoising: the denoising percentage with its
        /// allowed range and recommendation, bound to the dialog's view model.
        /// </summary>
        public SmoothingWaveletParameterUserControl()
        {
            InitializeComponent();
        }
    }
}
