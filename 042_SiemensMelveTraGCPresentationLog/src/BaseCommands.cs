/*
 * Exposes two shared static routed commands, undo-all and refresh, for elements to bind and
 * handle.
 */
using System.Windows.Input;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    public class BaseCommands
    {
        public static RoutedCommand UndoAllCommand = new RoutedCommand();
        public static RoutedCommand RefreshCommand = new RoutedCommand();
    }
}
