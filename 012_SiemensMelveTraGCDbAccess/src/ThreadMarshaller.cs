namespace Siemens.MelveTra.GC.DbAccess
{
    using System;
    using System.Threading;

    /// <summary>
    /// Runs callbacks on the thread that created the marshaller, through that thread's
    /// synchronization context (the UI thread of a WinForms or WPF program). A thread without a
    /// context gets its callbacks on the thread pool.
    /// </summary>
    public class ThreadMarshaller : IDisposable
    {
        private SynchronizationContext _context;
        private bool _disposed;

        public ThreadMarshaller()
        {
            _context = SynchronizationContext.Current;
        }

        /// <summary>
        /// Queues the callback and returns at once. After Dispose nothing is queued anymore.
        /// </summary>
        public void Post(SendOrPostCallback callback, object state)
        {
            if (_disposed)
                return;

            if (_context != null)
                _context.Post(callback, state);
            else
                ThreadPool.QueueUserWorkItem(s => callback(s), state);
        }

        public void Dispose()
        {
            _disposed = true;
            _context = null;
        }
    }
}
