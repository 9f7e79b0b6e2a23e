namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows;

    /// <summary>
    /// A dialog like <see cref="BaseDialog"/> that is not made topmost when it is shown: it keeps
    /// the Topmost value it has (false unless the caller sets it).
    /// </summary>
    public class BaseDialogNotTopMost : BaseDialog
    {
        /// <summary>
        /// Shows the dialog with the parent as owner and the parent's title; without a parent, with
        /// its own title.
        /// </summary>
        public new bool? ShowDialog(Window parent)
        {
            return ShowDialogWithTitle(parent, (parent != null) ? parent.Title : this.Title);
        }

        /// <summary>
        /// Shows the dialog centered on the parent (if any) with the given title.
        /// </summary>
        public new bool? ShowDialogWithTitle(Window parent, string title)
        {
            if (parent != null)
            {
                this.Owner = parent;
            }

            this.Title = title;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            return ((Window)this).ShowDialog();
        }
    }
}
