/*
 * Loads the control's markup through InitializeComponent. The code-behind adds no handlers,
 * properties or data context of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for RemoteAnalyzerUC.xaml
    /// </summary>
    public partial class RemoteAnalyzerUC : UserControl
    {
        public RemoteAnalyzerUC()
        {
            InitializeComponent();
        }

    }
}
