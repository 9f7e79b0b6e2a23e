/*
 * Child list of Group objects with no behavior of its own; code inside the assembly creates an
 * empty one through NewGroupList, which marks it as a child.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.GcModel
{
	[Serializable]
	public class GroupList : GcBusinessListBase<GroupList, Group>
	{

		#region Factory Methods
		internal static GroupList NewGroupList()
		{
			return new GroupList();
		}

		#endregion

		#region Constructor
		private GroupList()
		{
			this.MarkAsChild();
		}
		#endregion

	}
}
