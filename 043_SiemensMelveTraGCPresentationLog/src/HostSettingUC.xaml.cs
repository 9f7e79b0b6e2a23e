using System;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for HostSettingUC.xaml
    /// </summary>
    public partial class HostSettingUC
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HostSettingUC()
        {
            // Builds the XAML content; HostSettingGrid stays null until this call returns.
            InitializeComponent();
        }
    }
}
