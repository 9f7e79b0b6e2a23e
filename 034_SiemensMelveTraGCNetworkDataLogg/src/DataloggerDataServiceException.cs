using System;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    /// <summary>
    /// Raised by the data service when a query of the archives fails; the message is the cause's.
    /// </summary>
    public class DataloggerDataServiceException : Exception
    {
        public DataloggerDataServiceException(string message) : base(message)
        {
        }
    }
}
