using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Internal to this assembly, so callers outside it can only catch it as ApplicationException.
    /// </summary>
    class DbAccessErrorGetField : System.ApplicationException
    {
        /// <summary>
        /// Exception class constructor.
        /// </summary>
        /// <param name="message">Message that will be displayed</param>
        public DbAccessErrorGetField(string message)
            : base(message)
        {
        }
       }
}
