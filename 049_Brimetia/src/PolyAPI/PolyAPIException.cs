namespace Brimetia.PolyAPI
{
	using System;
	using Diag = System.Diagnostics;
	
    /// <summary>
    /// Base class for API exceptions.
    /// </summary>
	public class PolyAPIException: Exception
	{
        /// <summary>
        /// Internal only construction.
        /// </summary>
        internal PolyAPIException()
        {
        }

        /// <summary>
        /// Constructor taking explanation string.
        /// </summary>
        internal PolyAPIException(string msg) : base(msg)
        {
        }
	}
}
