/*
 * Code-behind for a dialog derived from BaseDialog, with its layout declared in XAML.
 */
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.Dialogs
{
    /// <summary>
    /// Interaction logic for ExampleDialog.xaml
    /// </summary>
    public partial class ExampleDialog : Siemens.MelveTra.GC.PresentationLogic.UiBase.BaseDialog
    {
        public ExampleDialog()
        {
            // Skipping this leaves the XAML-declared controls uncreated.
            InitializeComponent();
        }
    }
}
