namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows;

    /// <summary>
    /// A modeless window owned by the given window: it stays in front of it, is not shown in the
    /// task bar, and closes with it.
    /// </summary>
    public class ChildWindow : Window
    {
        public ChildWindow(Window parent)
        {
            Owner = parent;
            ShowInTaskbar = false;
        }
    }
}
