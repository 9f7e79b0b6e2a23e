/*
 * Adds a SaveEx extension that writes a trace message, saves the application settings and logs any
 * exception instead of letting it reach the caller.
 */
using System;
using System.Configuration;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public static class SettingsExtension
    {
        public static void SaveEx(this ApplicationSettingsBase settings)
        {
            var traceUtility = new CS3Trace(null);

            try
            {
                traceUtility.Info(msg => "Saving ApplicationSettings.");
                settings.Save();
            }
            catch (Exception ex)
            {
                // Failures are only logged, so a caller gets no sign that the save did not happen.
                traceUtility.LogException(ex);
            }
        }
    }
}
