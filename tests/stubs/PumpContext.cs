/*
 * Queues posted callbacks instead of running them, so a test can drain them on its own thread
 * until a condition holds or a timeout passes.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Tests.Stubs
{
    /// <summary>Runs the callbacks posted to it on the thread that calls RunUntil.</summary>
    internal sealed class PumpContext : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _posted = new BlockingCollection<Action>();

        public override void Post(SendOrPostCallback d, object state)
        {
            _posted.Add(() => d(state));
        }

        public bool RunUntil(Func<bool> done, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (!done() && DateTime.UtcNow < end)
            {
                // The 100 ms wait lets the loop check done and the deadline again even when
                // nothing is posted.
                if (_posted.TryTake(out Action action, 100))
                    action();
            }
            // Checked once more so a callback run just before the deadline still counts.
            return done();
        }
    }
}
