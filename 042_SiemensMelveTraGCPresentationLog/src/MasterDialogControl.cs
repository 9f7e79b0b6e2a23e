namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows.Controls;

    /// <summary>
    /// The standard frame of a dialog: a header line above the dialog's own content. The content
    /// is what the XAML places inside the element, or what is set as ContentRegion.
    /// </summary>
    public class MasterDialogControl : HeaderedContentControl
    {
        /// <summary>
        /// Gets or sets the dialog's own content (the same as Content).
        /// </summary>
        public object ContentRegion
        {
            get { return Content; }
            set { Content = value; }
        }
    }
}
