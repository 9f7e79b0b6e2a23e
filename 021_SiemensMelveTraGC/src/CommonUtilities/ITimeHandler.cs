/*
 * Converts DateTime values between display time and internal time under a chosen conversion mode.
 * It reports its local-time mode as a string, takes new settings as an untyped object, and is
 * disposable.
 */
using System;


namespace Siemens.MelveTra.GC.CommonUtilities
{
    public interface ITimeHandler : IDisposable
    {
        /// <summary>
        /// When no mode is given, the conversion uses UseCurrentSettings; the reverse conversion
        /// must always be given a mode.
        /// </summary>
        DateTime ConvertToDisplayTime(DateTime dt, TimeHandlerConversionMode mode = TimeHandlerConversionMode.UseCurrentSettings);
        DateTime ConvertToInternalTime(DateTime dt, TimeHandlerConversionMode mode);
        string LocalTimeMode { get; }
        void UpdateTimeHandler(object settings);
    }
}
