/*
 * Selection key for train_element queries: each setter records its value under the property's name
 * through AddProperty, and the properties are write-only, so only assigned ones are recorded.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	internal class DaoGcTrainElementPrimaryKey : SelectionKeyBase
	{
		public int Application_id
		{
			set { base.AddProperty("Application_id", value); }
		}

		public int Train_id
		{
			set { base.AddProperty("Train_id", value); }
		}

		public int Element_id
		{
			set { base.AddProperty("Element_id", value); }
		}

		public int? Element_type
		{
			set { base.AddProperty("Element_type", value); }
		}

		public int? Element_reference_id
		{
			set { base.AddProperty("Element_reference_id", value); }
		}

		public string Element_name
		{
			set { base.AddProperty("Element_name", value); }
		}

	}
}
