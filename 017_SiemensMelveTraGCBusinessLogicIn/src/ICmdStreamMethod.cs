using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// The action applies to one method of one stream.
    /// </summary>
    public interface ICmdStreamMethod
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
        /// <param name="methodId">The method id.</param>
        /// <param name="_type">The type.</param>
        void Execute(int applicationId, int streamId, int methodId,  StreamMethodCommandType _type);

    }
}
