/*
 * Sends a flash status reset to an analyzer through the CSLA data portal. Execute packs the
 * analyzer and status into a new command and hands it to DataPortal.Execute, which runs
 * DataPortal_Execute. That method creates the implementation-specific
 * ICmdSystemInfoFlashStatusReset, gives it the analyzer's connection and runs it.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;

    [Serializable()]
    public class GcSystemInfoFlashResetCommand : Csla.CommandBase
    {
        FlashStatusType _status;
        GcAnalyzer _analyzer;

        private GcSystemInfoFlashResetCommand()
        {
            /* require use of factory methods */
        }

        /// <summary>
        /// Returns true whenever the data portal call returns without throwing; the command object
        /// it returns is not inspected.
        /// </summary>
        public static bool Execute(GcAnalyzer analyzer, FlashStatusType status)
        {
            GcSystemInfoFlashResetCommand cmd = new GcSystemInfoFlashResetCommand();
            cmd._status = status;
            cmd._analyzer = analyzer;

            cmd = Csla.DataPortal.Execute<GcSystemInfoFlashResetCommand>(cmd);
            return true;
        }

        protected override void DataPortal_Execute()
        {
            // With a null analyzer nothing is sent, yet Execute still returns true.
            if (_analyzer != null)
            {
                // The analyzer's Implementation selects the concrete command type, and its
                // connection is set before Execute runs.
                ICmdSystemInfoFlashStatusReset cmd = (ICmdSystemInfoFlashStatusReset)Lookup.CreateObject(typeof(ICmdSystemInfoFlashStatusReset), _analyzer.Implementation);
                cmd.SetConnection(_analyzer.GetConnection());
                cmd.Execute(_analyzer, _status);
            }
        }
    }
}
