/*
 * Printer page control whose code-behind does nothing beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaktionslogik für PrinterPage.xaml
    /// </summary>
    public partial class PrinterPage : UserControl
    {
        public PrinterPage()
        {
            InitializeComponent();
        }
    }
}
