using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// The run flag tells whether a program is currently running.
    /// </summary>
    public interface ICmdProgramRunCancel
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="analyzer">The instrument.</param>
        /// <param name="applicatonId">The application id.</param>
        /// <param name="programId">The program id.</param>
        /// <param name="programInstance">The program instance.</param>
        /// <param name="run">if set to <c>true</c> if there is right now a running program, otherwise false.</param>
        bool Execute(IDtoGcAnalyzer analyzer, int applicatonId, int programId, int programInstance, bool run);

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
