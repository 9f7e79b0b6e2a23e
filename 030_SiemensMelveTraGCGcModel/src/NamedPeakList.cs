/*
 * Child list of NamedPeak objects with no behavior of its own; code inside the assembly creates an
 * empty one through NewNamedPeakList, which marks it as a child.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.GcModel
{
	[Serializable]
	public class NamedPeakList : GcBusinessListBase<NamedPeakList, NamedPeak>
	{
		#region Factory Methods
		internal static NamedPeakList NewNamedPeakList()
		{
			return new NamedPeakList();
		}

		#endregion

		#region Constructor
		private NamedPeakList()
		{
			this.MarkAsChild();
		}
		#endregion

	}
}
