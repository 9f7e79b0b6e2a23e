/*
 * Times a block from a watch's creation to its disposal. GetPerformanceWatch returns an already
 * started watch. Dispose writes the watch's id, its additional text and the elapsed milliseconds
 * as an info trace.
 */
using System.Diagnostics;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Hands out watches that trace how long a block took, from creation to Dispose.
    /// </summary>
    public static class PerformanceWatchFactory
    {
        public static IPerformanceWatch GetPerformanceWatch(string id, string additional)
        {
            return new PerformanceWatch(id, additional);
        }

        private class PerformanceWatch : IPerformanceWatch
        {
            /// <summary>
            /// The stopwatch starts when the watch is constructed and is never reset, so each
            /// LogTimespan call reports the time since creation.
            /// </summary>
            private readonly Stopwatch _stopwatch = Stopwatch.StartNew();
            private readonly string _id;
            private readonly string _additional;

            public PerformanceWatch(string id, string additional)
            {
                _id = id;
                _additional = additional;
            }

            public void LogTimespan(string id, string additional)
            {
                long elapsed = _stopwatch.ElapsedMilliseconds;
                new CS3Trace(null).Info(Watch => id, Additional => additional, Milliseconds => elapsed);
            }

            public void Dispose()
            {
                LogTimespan(_id, _additional);
            }
        }
    }
}
