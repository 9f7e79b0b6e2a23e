using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System;
using Csla;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Manually invokes an archive of a result.
    /// </summary>
    [Serializable]
    public class GcAddResultToArchiveCommand : CommandBase
    {
        #region Constructors
        /// <summary>
        /// Prevent external instantiation of this class.
        /// </summary>
        private GcAddResultToArchiveCommand() { }
        #endregion
        #region Father methods
        /// <summary>
        /// Executes the command.
        /// </summary>
        public static bool Execute(GcAnalyzer analyzer, int applicationId, int streamId)
        {
            var c = new GcAddResultToArchiveCommand();
            c._analyzer = analyzer;
            c._applicationId = applicationId;
            c._streamId = streamId;
            // The returned command is not used; Execute reports true whether or not the analyzer
            // was null.
            c = DataPortal.Execute<GcAddResultToArchiveCommand>(c);
            return true;
        }
        #endregion
        #region Service methods
        /// <summary>
        /// Executes the command on the server.
        /// </summary>
        protected override void DataPortal_Execute()
        {
            // With no analyzer the command does nothing and no error is raised.
            if (_analyzer != null)
            {
                // Resolve command server-side
                var cmd = (ICmdAddResultToArchive)Lookup.CreateObject(typeof(ICmdAddResultToArchive), _analyzer.Implementation);
                // The connection must be set before Execute, which uses it to reach the analyzer.
                cmd.SetConnection(_analyzer.GetConnection());
                cmd.Execute(_analyzer, _applicationId, _streamId);
            }
        }
        #endregion
        /// <summary>
        /// The analyzer over which the operation takes place.
        /// </summary>
        private GcAnalyzer _analyzer;
        /// <summary>
        /// The application id of the result to put to the archive.
        /// </summary>
        private int _applicationId;
        /// <summary>
        /// The stream id of the result to put to the archive.
        /// </summary>
        private int _streamId;
    }
}
