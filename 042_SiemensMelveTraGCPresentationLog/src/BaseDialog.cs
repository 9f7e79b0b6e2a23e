using System;
using System.Linq;
using System.Windows;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Derived from WPF's Window
    /// </summary>
    public class BaseDialog : Window
    {
        /// <summary>
        /// Shows a dialog
        /// </summary>
        /// <returns> Result of showing the dialog </returns>
        /// <remarks> makes sure that title of window will not be overriden by DataTemplate properties </remarks>
        [Obsolete("please use ShowDialog(Window parent) instead for providing correct owner information", false)]
        public new bool? ShowDialog()
        {
            // Shows the dialog without setting owner, title, position or Topmost.
            return base.ShowDialog();
        }

        /// <summary>
        /// Shows a dialog with the parent defined; apply parents title and if parent is null, center screen
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public new bool? ShowDialog(Window parent)
        {
           // With a parent, the dialog takes the parent's title. Without one, it keeps its own
           // title.
           return (parent != null) ? ShowDialogWithTitle(parent, parent.Title) : ShowDialogWithTitle(null, this.Title);       
        }

        /// <summary>
        /// Shows a dialog with the parent defined; apply custom(!) title and if parent is null, center screen
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public bool? ShowDialogWithTitle(Window parent, string title)
        {
            // Owner stays unset when parent is null, but CenterOwner and Topmost are applied
            // either way.
            if (parent != null)
            {
                this.Owner = parent;
            }
            
            this.Title = title;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Topmost keeps the dialog above all windows, not only above its owner.
            if (this.ShowTopmost)
            {
                this.Topmost = true;
            }
            return base.ShowDialog();
        }

        /// <summary>
        /// Whether ShowDialogWithTitle makes the dialog topmost; a dialog that is not keeps the
        /// Topmost value it has.
        /// </summary>
        protected virtual bool ShowTopmost
        {
            get { return true; }
        }

        /// <summary>
        /// Sizes the dialog to 90% of the parent's rendered size, e.g. 1000x800 gives 900x720.
        /// Parent must not be null here.
        /// </summary>
        public bool? ShowDialogMaxSize(Window parent)
        {
            this.Width = parent.ActualWidth * 0.9;
            this.Height = parent.ActualHeight * 0.9;

            return ShowDialog(parent);
        }


        /// <summary>
        /// Applies the standard dialog layout, which is two buttons (Save, Cancel)
        /// </summary>
        public void ApplyStandardLayout()
        {
            // Replaces any existing content with the standard Save/Cancel frame.
            this.Content = new MasterDialogControl(); 
        }

        /// <summary>
        /// Gets the Master Dialog Control of the standard dialog layout, in order to customize the dialog 
        /// adaptively.
        /// </summary>
        public MasterDialogControl GetMasterDialogControl()
        {
            // Null when the content is not the standard layout.
            if (this.Content is MasterDialogControl)
                return this.Content as MasterDialogControl;

            return null;
        }
    }
}
