using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	/// Selection key for train. Each property is write-only and records a filter value in the base
	/// class when it is set, so only the properties that are assigned take part in the selection.
	/// </summary>
	internal class DaoGcTrainPrimaryKey : SelectionKeyBase
	{
		public int Application_id
		{
			set { base.AddProperty("Application_id", value); }
		}

		public int Train_id
		{
			set { base.AddProperty("Train_id", value); }
		}

		public string Train_name
		{
			set { base.AddProperty("Train_name", value); }
		}

	}
}
