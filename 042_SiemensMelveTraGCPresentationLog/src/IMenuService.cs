namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;

    /// <summary>
    /// Menu service for managing menu items
    /// </summary>
    public interface IMenuService
    {
        /// <summary>
        /// Finds the menu.
        /// </summary>
        /// <param name="Path">The path.</param>
        MenuItem FindMenu(string Path);

        /// <summary>
        /// Adds the menu as child.
        /// </summary>
        /// <param name="Parent">For behind and in front, the new sibling.<br/>
        /// For inside the new enclosed.</param>
        /// <param name="Item">The new menu item.</param>
        /// <param name="SequenceMode">The sequence mode.</param>
        /// <param name="SeparatorMode">The separator mode.</param>
        bool AddMenuAsChild(MenuItem Parent, MenuItem Item, MenuSequence SequenceMode = MenuSequence.End, MenuSeparator SeparatorMode = MenuSeparator.NoSeparator);

        /// <summary>
        /// Adds the menu next to sibling.
        /// </summary>
        /// <param name="Anchor">The anchor.</param>
        /// <param name="Item">The menu item.</param>
        /// <param name="SequenceMode">The sequence mode, default - Behind.</param>
        /// <param name="SeparatorMode">The separator mode.</param>
        bool AddMenuNextToSibling(MenuItem Anchor, MenuItem Item, MenuSequence SequenceMode = MenuSequence.End, MenuSeparator SeparatorMode = MenuSeparator.NoSeparator);

        /// <summary>
        /// Adds the menu.
        /// </summary>
        /// <param name="IdPath">The id path.</param>
        /// <param name="command">The command.</param>
        MenuItem AddMenu(string IdPath, ICommand command);

        /// <summary>
        /// Adds the separator.
        /// </summary>
        /// <param name="IdPath">The id path.</param>
        Separator AddSeparator(string IdPath);

        // the following three methods are just here due to messy inheritance issus from SBMS
        bool Add(string path, MenuItem item);
        /// <summary>
        /// The meaning of separator is not documented here; it only matches the older inherited
        /// members.
        /// </summary>
        bool Add(string path, MenuItem item, int separator);
        /// <summary>
        /// Returns a bool, so a missing item can be reported without an exception.
        /// </summary>
        bool Remove(MenuItem item);
    }
}
