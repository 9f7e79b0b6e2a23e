using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Returns false when archiving the result fails.
    /// </summary>
    public interface ICmdAddResultToArchive
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="analyzer">The instrument (dtogcanalyzer).</param>
        /// <param name="applicatonId">The application id.</param>
        /// <param name="streamId">The stream id.</param>
        /// <returns>true, if it was successful, otherwise false.</returns>
        bool Execute(IDtoGcAnalyzer analyzer, int applicatonId, int streamId);

        /// <summary>
        /// Sets the connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        void SetConnection(object connection);

        /// <summary>
        /// Gets the connection.
        /// </summary>
        object GetConnection();
    }
}
