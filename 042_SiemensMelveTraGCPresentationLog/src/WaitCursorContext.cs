namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Threading;

    /// <summary>
    /// Context, in which a wait cursor should be used.
    /// </summary>
    public class WaitCursorContext : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Counter, how often the wait cursor is used. If > 0, then the wait cursor is displayed.
        /// </summary>
        private static int _count;
        #endregion Private Fields

        #region c'tors
        /// <summary>
        /// Initializes a new instance of the <see cref="WaitCursorContext"/> class.
        /// Shows the wait cursor.
        /// </summary>
        public WaitCursorContext()
        {
            // The static counter nests contexts, so only the first one sets the cursor and only
            // the last one resets it. It is not thread-safe.
            _count++;
            if (1 == _count)
            {
                Mouse.OverrideCursor = Cursors.Wait;
            }
        }
        #endregion c'tors

        #region IDisposable Members
        /// <summary>
        /// Performs tasks defined by the dispose method.
        /// </summary>
        public void Dispose()
        {
            Dispatcher dispatcher = Dispatcher.FromThread(Thread.CurrentThread);
            if (null != dispatcher)
            {
                // The reset is queued at Input priority so the cursor stays until pending work on
                // this dispatcher has run.
                dispatcher.BeginInvoke(new Action(
                () =>
                {
                    this.DoReset();
                })
                , DispatcherPriority.Input);
            }
            else 
            {
                this.DoReset();    
            }
        }

        /// <summary>
        /// Application usually doesn't need to do this.
        /// The currently visible cursor will established by just using it.
        /// </summary>
        public static void StartWaitCursor()
        {
            // Shows the wait cursor only until the queued reset runs, which is after the current
            // dispatcher work.
            new WaitCursorContext().Dispose();
        }

        /// <summary>
        /// Resets the cursor. This is done by the dispose method usually.
        /// </summary>
        private void DoReset()
        {
            // Disposing twice decrements twice and can push the count below zero, so the cursor is
            // then never reset.
            _count--;
            if (0 == _count)
            {
                Mouse.OverrideCursor = null;
            }
        }
        #endregion IDisposable Members
    }
}
