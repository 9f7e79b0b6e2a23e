namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Csla;
    using Csla.Wpf;
    using Microsoft.Win32;
    using Microsoft.Practices.Composite.Presentation.Regions;

    /// <summary>
    /// Argument describing an action that has become available or is to be removed
    /// </summary>
    public interface IActionAvailableArgument
    {
        /// <summary>
        /// Gets the id path.
        /// </summary>
        /// <value>
        /// The id path.
        /// </value>
        string IdPath { get; }

        /// <summary>
        /// Gets the connected command.
        /// </summary>
        /// <value>
        /// The connected command.
        /// </value>
        ICommand ConnectedCommand { get; }

        /// <summary>
        /// Gets a value indicating whether action should be removed.
        /// </summary>
        /// <value>
        /// <c>true</c> if action should be removed; otherwise, <c>false</c>.
        /// </value>
        bool RemoveAction { get; }
    }
}
