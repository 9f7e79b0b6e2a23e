using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// StreamCommandType selects the action applied to the stream.
    /// </summary>
    public interface ICmdStream
    {
        /// <summary>
        /// Sets the connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        void SetConnection(object connection);

        /// <summary>
        /// Gets the connection.
        /// </summary>
        object GetConnection();

        /// <summary>
        /// Does the execute.
        /// </summary>
        /// <param name="applicationId">The application id.</param>
        /// <param name="streamId">The stream id.</param>
        /// <param name="type">The type.</param>
        void Execute(int applicationId, int streamId, StreamCommandType type);
    }
}
