/*
 * Signature for handlers of the delta-available event.
 */
using System;

namespace Brimetia.PolyProvider
{
	public delegate void PolyDeltaAvailableEventHandler(Object sender, PolyDeltaAvailableEventargs e);
}
