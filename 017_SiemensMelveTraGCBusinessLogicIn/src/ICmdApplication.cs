using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// The meaning and runtime type of newValue depend on applicationCommandType.
    /// </summary>
    public interface ICmdApplication
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="applicationId">The application id.</param>
        /// <param name="applicationCommandType">Type of the application command.</param>
        /// <param name="newValue">The new value.</param>
        bool Execute(int applicationId, ApplicationCommandType applicationCommandType, object newValue);

        void SetConnection(object connection);
        object GetConnection();
    }
}
