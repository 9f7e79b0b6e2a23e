using System;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Exception bearbeitet Anwenderdaten. Ausgabe in Textebox 
    /// Benutzer kann informiert werden.
    /// </summary>
	public class DaoGcCommonException : System.ApplicationException
	{
        #region Public methods

        /// <summary>
        /// Exception class constructor.
        /// </summary>
		/// <param name="message">Message that will be displayed</param>
        public DaoGcCommonException(string message) : base(message)
        {
        }

        /// <summary>
        /// Exception class constructor.
        /// </summary>
        /// <param name="message">Message that will be displayed</param>
        /// <param name="innerException">Inner exception</param>
        public DaoGcCommonException(string message, System.Exception innerException) : base(message)
        {
            // The inner exception is only logged and is not passed to the base constructor, so
            // InnerException stays null.
            OBJECT.CS3Trace(this).LogException(innerException);
        }

        #endregion Public methods
	}
}
