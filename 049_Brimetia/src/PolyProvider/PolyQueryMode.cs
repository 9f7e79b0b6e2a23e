using System;

namespace Brimetia.PolyProvider
{
	/// <summary>
	/// Flags combine. Static is zero, so it is the absence of every other mode.
	/// </summary>
	[Flags]
	public enum PolyQueryMode
	{
		Static = 0x00,
		Active = 0x01,
		Updateable = 0x02,
		DeltaMerge = 0x04
	}
}
