/*
 * Sets an analyzer's clock. Execute converts the given UTC time into the analyzer's own time,
 * stores it with the analyzer, and runs the command through the CSLA data portal.
 * DataPortal_Execute then resolves the implementation-specific command for that analyzer, gives it
 * the connection and forwards the analyzer and time. Execute returns true whenever the data portal
 * call does not throw.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;


namespace Siemens.MelveTra.GC.Model
{

    /// <summary>
    /// GC System Info Set-Date-and-Time Command
    /// </summary>
    [Serializable]
    public class GcSystemInfoSetDateTimeCommand : CommandBase
    {
        private DateTime _dateTime;
        private GcAnalyzer _analyzer;

        #region Business Methods

        #endregion

        #region Common

        private GcSystemInfoSetDateTimeCommand()
        { 
            // Prevent direct creation.
        }

        #endregion

        #region Factory Methods

        public static bool Execute(GcAnalyzer analyzer, DateTime dateTime)
        {
            GcSystemInfoSetDateTimeCommand cmd = new GcSystemInfoSetDateTimeCommand();
            // Conversion happens before the data portal call, so DataPortal_Execute receives a
            // time already in analyzer terms.
            cmd._dateTime = ConvertUtcToAnalyzerTime(analyzer, dateTime);
            cmd._analyzer = analyzer;
            // The command returned by the data portal is assigned but not read further.
            cmd = DataPortal.Execute<GcSystemInfoSetDateTimeCommand>(cmd);
            return true;
        }

        // converts given UTC time into the time of the given analyzer
        private static DateTime ConvertUtcToAnalyzerTime(GcAnalyzer analyzer, DateTime dateTime)
        {
            // The handler is built to use the analyzer's own time settings, and the conversion
            // forces those settings.
            GcTimeHandler timeHandler = GcTimeHandler.BuildTimeHandler(analyzer, LocalTimeMode.UseSettingsFromAnalyzer);
            return timeHandler.ConvertToDisplayTime(dateTime, TimeHandlerConversionMode.ForceAnalyzerSettings);
        }

        #endregion

        #region Data Access

        protected override void DataPortal_Execute()
        {
            // With no analyzer nothing is sent to the device.
            if (_analyzer != null)
            {
                // Get the implementation from the configuration
                ICmdSystemInfoSetDateTime cmdSystemInfoSetDateTime = 
                    (ICmdSystemInfoSetDateTime)Lookup.CreateObject(typeof(ICmdSystemInfoSetDateTime), _analyzer.Implementation);

                // Set its credentials
                cmdSystemInfoSetDateTime.SetConnection(_analyzer.GetConnection());
                // Forward the request.
                cmdSystemInfoSetDateTime.Execute(_analyzer, _dateTime);
            }
        }

        #endregion
    }

}
