/*
 * Supplies a context menu with a single disabled "Go to ..." entry, so the menu shows but offers
 * no action.
 */
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class MenuProvider
    {
        public static ContextMenu BuildDummyMenu() {
            ContextMenu contextMenu = new ContextMenu();

            MenuItem goto_item = new MenuItem();
            goto_item.Header = "Go to ...";
            goto_item.IsEnabled = false;
            contextMenu.Items.Add(goto_item);
            
            return contextMenu;
        }
    }
}
