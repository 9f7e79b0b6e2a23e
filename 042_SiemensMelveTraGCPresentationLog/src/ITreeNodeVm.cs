namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interface for node view models
    /// </summary>
    public interface ITreeNodeVm : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the text to be displayed in tree node
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        String Text { get; }

        /// <summary>
        /// Gets or sets a value indicating whether node is expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is expanded]; otherwise, <c>false</c>.
        /// </value>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether node is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is selected]; otherwise, <c>false</c>.
        /// </value>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets if node is enabled
        /// </summary>
        bool IsEnabled {get; set; }

        /// <summary>
        /// Gets the visibility of the node
        /// </summary>
        Visibility Visibility { get; }

        /// <summary>
        /// Gets a value indicating whether node is modified.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is modified]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// Should be reset by calling LoadChildren()
        /// </remarks>
        bool IsModified { get; }

        /// <summary>
        /// Gets a list of child nodes
        /// </summary>
        /// <value>
        /// The children.
        /// </value>
        IList<ITreeNodeVm> Children { get; }

        /// <summary>
        /// Gets the node id.
        /// </summary>
        /// <value>
        /// The node id.
        /// </value>
        string NodeId { get; }

        /// <summary>
        /// Gets or sets an argument
        /// </summary>
        object NodeArgument { get; set; }

        /// <summary>
        /// Gets the node's context menu. Can be null.
        /// </summary>
        /// <value>
        /// The context menu.
        /// </value>
        ContextMenu ContextMenu { get; }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        ITreeNodeVm Parent { get; }

        /// <summary>
        /// Loads the children nodes
        /// </summary>
        /// <param name="lazyLoadGrandChildren">Indicates if lazy loading is ok (<c>true</c>, <c>false</c> or <c>null</c> to use level configuration form GC.Commonutilities.dll.config file</param>
        void LoadChildren(bool? lazyLoadGrandChildren);

        /// <summary>
        /// Sets the search result
        /// </summary>
        /// <param name="text">Searched text</param>
        /// <returns>Determines if node should be visible</returns>
        bool ContainsText(string text);

        /// <summary>
        /// Delete current node in DB and delete associated nodes
        /// </summary>
        /// <param name="confirm">Indicates if user should be prompted for deletion</param>
        /// <returns>Determines if node has been deleted</returns>
        bool Delete(bool confirm);
    }
}
