using System;
using System.Threading;

namespace Tests.Stubs
{
    internal static class Wait
    {
        /// <summary>Checks the condition every 100 ms until it holds (true) or the time is up (false).</summary>
        public static bool Until(Func<bool> condition, int seconds)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                if (condition())
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }
    }
}
