/*
 * Exception type for the provider layer, constructible only within its own assembly.
 */
using System;

namespace Brimetia.PolyProvider
{
	public class PolyProviderException : Exception
	{
        internal PolyProviderException() { }

        internal PolyProviderException(String msg) : base(msg) { }
	}
}
