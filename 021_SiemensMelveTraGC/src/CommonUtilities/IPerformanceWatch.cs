using System;

// ReSharper disable CheckNamespace
namespace Siemens.MelveTra.GC.CommonUtilities
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// This interface is the same as the C++ interface IPerformanceWatch.h.
    /// 
    /// Whenever this interface changes, please pass this information to the C++ developers.
    /// </summary>
    public interface IPerformanceWatch : IDisposable
    {
        /// <summary>
        /// Extends IDisposable, so wrap instances in using to make Dispose always run.
        /// </summary>
        void LogTimespan(string id, string additional);
    }
}
