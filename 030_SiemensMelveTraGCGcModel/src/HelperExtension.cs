namespace Siemens.MelveTra.GC.GcModel
{
    using System;

    internal static class HelperExtension
    {
        // General function get time for the given index
        internal static float IndexToTime(this ChromStgChan trace, int dwIndex)
        {
            // Example: index 10 with a period of 0.1 and a delay of 2 gives 3.0.
            return dwIndex * trace.SamplePeriod + trace.Delay;
        }

        // Does checks of delay time and then calls RawTimeToIndex
        internal static int TimeToIndexDP(this ChromStgChan trace, float fTime)
        {
            // Times before the delay map to index 0.
            if (fTime < trace.Delay)
            {
                return 0;
            }

            return RawTimeToIndex(trace, (float)(fTime - trace.Delay));
        }

        internal static int RawTimeToIndex(this ChromStgChan trace, float fTime)
        {
            if (trace.SamplePeriod <= 0)
            {
                return 0;
            }

            // Rounds half up: 0.26 / 0.1 + 0.5 = 3.1, which gives index 3.
            return (int)Math.Floor((fTime / trace.SamplePeriod) + 0.5f);
        }
    }
}
