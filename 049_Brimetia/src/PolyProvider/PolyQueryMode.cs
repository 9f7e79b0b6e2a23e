using System;

namespace Brimetia.PolyProvider
{
	/// <summary>
	/// Flags combine. None is zero, a static query: the absence of every other mode.
	/// </summary>
	[Flags]
	public enum PolyQueryMode
	{
		None = 0x00,
		Active = 0x01,
		Updateable = 0x02,
		DeltaMerge = 0x04
	}
}
