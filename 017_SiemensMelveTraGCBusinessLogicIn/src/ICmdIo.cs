using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// ioType and ioElement together select the I/O kind, and newValue is a boolean state.
    /// </summary>
    public interface ICmdIo
    {
        /// <summary>
        /// Set the analyzer io.
        /// </summary>
        /// <param name="applicationId">The application id.</param>
        /// <param name="ioElement">The io element to set, can be Analog Input, Analog Output, Digital Input, Digital Outputs</param>
        /// <param name="ioId">The id of the io.</param>
        /// <param name="newValue">The new io value.</param>
        bool Execute(int applicationId, IoCommandIoType ioType, IoElement ioElement, int ioId, bool newValue);

        void SetConnection(object connection);
        object GetConnection();
    }
}
