/*
 * Declares LatestChrom and its CSLA list type LatestChromList; neither adds any members to its
 * base class.
 */
using System;

using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
	[Serializable()]
	public class LatestChrom : GcBusinessBase<LatestChrom>
	{

	}

	[Serializable()]
	public class LatestChromList : GcBusinessListBase<LatestChromList, LatestChrom>
	{

	}
}
