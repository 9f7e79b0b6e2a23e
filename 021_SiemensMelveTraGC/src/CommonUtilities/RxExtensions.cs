namespace Siemens.MelveTra.GC.CommonUtilities
{
    using System;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Threading;
    using System.Windows.Threading;

    /// <summary>
    /// These are some extensions to the Rx
    /// </summary>
	public static class RxExtensions
	{
        /// <summary>
        /// Observable.Interval doesn't work for what we need to do, because the scheduled event should be posted after some processing is performed
        /// </summary>
        /// <param name="scheduler">IScheduler to use to generate the recurring events</param>
        /// <param name="interval">An IntervalSpan that represents the interval at which events will occur</param>
        /// <param name="action">The action to be executed at each Interval</param>
        /// <returns>A System.IDisposable that represents a subscription to the timeout event stream.</returns>
	    public static IDisposable ScheduleRecurringAction(this IScheduler scheduler, TimeSpan interval, Action action)
	    {
            // The next run is scheduled only after action returns, so the interval runs from the
            // end of one call to the start of the next and calls never overlap. If action throws,
            // scheduleNext is not reached and the recurrence stops. Disposing the result cancels
            // pending runs.
            return scheduler.Schedule(interval, scheduleNext =>
            {
                action();
                scheduleNext(interval);
            });
	    }

	    public static void BeginInvokeAction(this Dispatcher dispatcher, Action action)
	    {
	        dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
	    }

        /// <summary>
        /// Runs the action on the dispatcher's thread and waits for it; on that thread itself it
        /// runs at once. An exception of the action is thrown to the caller.
        /// </summary>
        public static void InvokeAction(this Dispatcher dispatcher, Action action)
        {
            // Waiting for the queued call on the dispatcher's own thread would block it forever,
            // so the action runs directly here.
            if (dispatcher.CheckAccess()) { action(); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                // Send is the highest dispatcher priority. The exception is captured on the
                // dispatcher thread so it can be rethrown on the caller's thread.
                dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => { try { action(); } catch (Exception ex) { error = ex; } finally { done.Set(); } }));
                done.Wait();
            }
            if (error != null) throw error;
        }
	}
}
