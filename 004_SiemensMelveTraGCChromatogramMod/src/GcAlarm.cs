namespace Siemens.MelveTra.GC.ChromatogramModule
{
    /// <summary>
    /// Alarm and warning numbers of a stream's last cycle, as the stream reports them.
    /// </summary>
    internal static class GcAlarm
    {
        /// <summary>No alarm or warning: the stream's default value.</summary>
        public const int GoodCondition = 0;
    }
}
