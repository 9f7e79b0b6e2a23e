// Stand-in for the native chromatography engine (EZChromEngine), which can not be had here.
// IT COMPUTES NO CHROMATOGRAPHY: it ignores the method and trace pages the model hands it and
// analyzes nothing, so every result size is 0 (the model then keeps its previous results), slope
// and peak-area calculations report failure (0) with zero values, and a calibration update
// returns the calibration unchanged. It only lets the model and the calibration module run.
using System;
using System.Runtime.InteropServices;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public static class EZChromEngine
    {
        // The pages of an analysis are not kept, as nothing is computed from them.
        public static void ReleaseAllBuf() { }

        public static void SetMif(byte[] page, int size) { }

        public static void SetInt(byte[] page, int size) { }

        public static void SetTrc(byte[] page, int size) { }

        public static void SetRun(byte[] page, int size) { }

        public static void SetNpk(byte[] page, int size) { }

        public static void SetGrp(byte[] page, int size) { }

        public static void SetPrf(byte[] page, int size) { }

        public static void SetSmo(byte[] page, int size) { }

        public static void SetSds(byte[] page, int size) { }

        /// <summary>Analyzes nothing: no peak, group, smoothing or SimDis result is produced.</summary>
        public static void Analyze()
        {
        }

        public static void GetResultSizes(out int pkrSize, out int grrSize, out int npkSize, out int grpSize)
        {
            pkrSize = grrSize = npkSize = grpSize = 0;
        }

        public static void GetSmoothResultSizes(out int trcSize, out int unsmoothSize)
        {
            trcSize = unsmoothSize = 0;
        }

        public static void GetSimdisResultsSize(out int sdrSize)
        {
            sdrSize = 0;
        }

        public static void GetSimdisSetupSize(out int sdsSize)
        {
            sdsSize = 0;
        }

        // With every result size 0 there is nothing to copy into the caller's pages.
        public static void GetPkr(byte[] page, int size) { }

        public static void GetGrr(byte[] page, int size) { }

        public static void GetNpk(byte[] page, int size) { }

        public static void GetGrp(byte[] page, int size) { }

        public static void GetTrc(byte[] page, int size) { }

        public static void GetSdr(byte[] page, int size) { }

        public static void GetSds(byte[] page, int size) { }

        /// <summary>Slope of a trace window: not computed; 0 tells the caller it failed.</summary>
        public static int CalcSlopeSensitivity(byte[] trace, int size, float startTime, float stopTime, out int expectedSign, out int maxSlopeSensitivity)
        {
            expectedSign = 0;
            maxSlopeSensitivity = 0;
            return 0;
        }

        /// <summary>Area of a peak in a trace window: not computed; the area is 0 and 0 is returned.</summary>
        public static int CalcPeakArea(byte[] trace, int size, float integrationStart, float integrationStop, float peakStart, float peakStop, out float area)
        {
            area = 0;
            return 0;
        }

        /// <summary>
        /// Recalculates a calibration page: the stand-in returns it unchanged, in an unmanaged
        /// buffer of size bytes that the caller frees with FreeUnmanagedBuffer.
        /// </summary>
        public static IntPtr UpdateCalibration(byte[] calibration, ref int size)
        {
            IntPtr buffer = Marshal.AllocHGlobal(Math.Max(size, 1));
            Marshal.Copy(calibration, 0, buffer, size);
            return buffer;
        }

        public static void FreeUnmanagedBuffer(IntPtr buffer)
        {
            Marshal.FreeHGlobal(buffer);
        }
    }
}
