using System.Windows.Threading;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    public static class DispatcherHelper
    {
        /// <summary>
        /// Processes the pending work of the current dispatcher down to background priority, then
        /// returns.
        /// </summary>
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        private static object ExitFrame(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
    }
}
