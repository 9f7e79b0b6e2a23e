namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A step in the navigation. 
    /// </summary>
    /// <remarks>
    /// A navigation step is a <see cref="ITreeNodeVm"/>. But the <see cref="ITreeNodeVm"/> does not fully
    /// support navigation, so we need some more functionality.
    /// </remarks>
    public interface INavigationStep : ITreeNodeVm
    {
        /// <summary>
        /// Gets the sort index.
        /// </summary>
        /// <value>
        /// The sort index.
        /// </value>
        int SortIndex { get; }

        /// <summary>
        /// Evaluates this instance.
        /// </summary>
        void Evaluate();
        
        /// <summary>
        /// Determines whether this instance is active.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </returns>
        bool IsActive { get; }

        /// <summary>
        /// Activates this instance.
        /// </summary>
        void Activate();

        /// <summary>
        /// Gets the node command.
        /// </summary>
        /// <value>
        /// The node command.
        /// </value>
        ICommand NodeCommand { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has a dummy child.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has a dummy child; otherwise, <c>false</c>.
        /// </value>
        bool HasDummyChild { get; }
    }
}
