namespace Siemens.MelveTra.GC.PresentationLogic.Views
{
    using Siemens.MelveTra.GC.PresentationLogic.UiBase;

    /// <summary>
    /// Asks for an analyzer's IP address; its DataContext is an AddAnalyzerInfoViewModel, whose
    /// RequestClose the caller answers by closing the dialog.
    /// </summary>
    public partial class AddAnalyzerInfoDialog : BaseDialog
    {
        public AddAnalyzerInfoDialog()
        {
            InitializeComponent();
        }
    }
}
