using System;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Noise estimate of one window of the noise search: the window's index and its RMS noise.
    /// Estimates sort by noise, quietest first.
    /// </summary>
    class CNoiseEst : IComparable
    {
        public Int32 Index { get; set; }
        public Double Noise { get; set; }

        public Int32 CompareTo(object obj)
        {
            return Noise.CompareTo(((CNoiseEst)obj).Noise);
        }
    }
}
