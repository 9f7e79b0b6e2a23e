using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// A menu item that the shell's menu service places by its sequence id.
    /// </summary>
    public class MenuItemEx : MenuItem, ISequenceElement
    {
        public int SequenceId { get; set; }
    }

    /// <summary>
    /// A named menu separator that the shell's menu service places by its sequence id, so that
    /// plug-ins can add their items next to it.
    /// </summary>
    public class SeparatorEx : Separator, ISequenceElement
    {
        public int SequenceId { get; set; }
    }

    public static class MenuItemCollectionExtensions
    {
        /// <summary>
        /// True when an element of the collection carries the given name.
        /// </summary>
        public static bool MenuItemExist(this ItemCollection items, string name)
        {
            return items.OfType<FrameworkElement>().Any(p => p.Name == name);
        }
    }
}
