namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows.Controls;

    /// <summary>
    /// Interface of the <see cref="StatusBarService"/>
    /// </summary>
    public interface IStatusBarService
    {
        /// <summary>
        /// Adds to status bar.
        /// </summary>
        /// <param name="statusBarUserControl">The status bar user control.</param>
        bool AddToStatusBar(UserControl statusBarUserControl);
    }
}
