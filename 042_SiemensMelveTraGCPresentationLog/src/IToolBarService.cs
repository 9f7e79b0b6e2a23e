namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// Service that allows to add a new tool bar
    /// </summary>
    public interface IToolBarService
    {
        /// <summary>
        /// Adds the tool bar to tray.
        /// </summary>
        /// <param name="toolBar">The tool bar.</param>
        bool AddToolBarToTray(ToolBar toolBar);

        /// <summary>
        /// Gets the tool bar.
        /// </summary>
        /// <param name="type">The type.</param>
        ToolBar GetToolBar(Type type);

        /// <summary>
        /// Initializes the tool bar.
        /// </summary>
        void InitToolBar();

        /// <summary>
        /// Saves the current toolbar layout so a later InitToolBar can restore it.
        /// </summary>
        void StoreToolBarPosition();
    }
}
