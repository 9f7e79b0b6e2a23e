/*
 * Runs or cancels one program instance on an analyzer through a CSLA command. Execute copies its
 * arguments into a fresh command and sends it through DataPortal.Execute. DataPortal_Execute then
 * looks up the ICmdProgramRunCancel implementation for the analyzer's Implementation and sets its
 * connection. It forwards all values, including the run flag.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// GcProgramRunCancelCommand (CommandBase).
    /// </summary>
    [Serializable()]
    public class GcProgramRunCancelCommand : CommandBase
    {
        #region Business Methods

        private GcAnalyzer _analyzer;
        private int _applicationId;
        private int _programId;
        private int _programInstance;
        private bool _run;

        private GcProgramRunCancelCommand() { /* require use of factory method */ }


        public static bool Execute(GcAnalyzer analyzer, int applicationId, int programId, int programInstance, bool run)
        {
            GcProgramRunCancelCommand cmd = new GcProgramRunCancelCommand();
            cmd._analyzer = analyzer;
            cmd._applicationId = applicationId;
            cmd._programId = programId;
            cmd._programInstance = programInstance;
            cmd._run = run;

            cmd = DataPortal.Execute<GcProgramRunCancelCommand>(cmd);

            // True is returned whenever DataPortal.Execute returns; an exception from it
            // propagates, since nothing here catches it.
            return true;
        }
        #endregion

        #region Data Access

        // called to execute the command
        protected override void DataPortal_Execute()
        {
            // With a null analyzer the command does nothing and raises no error.
            if (_analyzer != null)
            {
                ICmdProgramRunCancel prc = (ICmdProgramRunCancel)Lookup.CreateObject(typeof(ICmdProgramRunCancel), _analyzer.Implementation);
                prc.SetConnection(_analyzer.GetConnection());
                prc.Execute(_analyzer, _applicationId, _programId, _programInstance, _run);
            }
        }

        #endregion
    }
}
