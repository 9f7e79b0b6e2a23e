/*
 * Builds a selection key for sequence rows. Each write-only property sends its column name and the
 * assigned value to AddProperty, which is inherited from SelectionKeyBase, so only the columns a
 * caller assigns take part in the key.
 */
#pragma warning disable 1591
#pragma warning disable 649

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
	using DbAccess;
	
	/// <summary>
	/// DaoGcSequencePrimaryKey.
	/// </summary>
	internal class DaoGcSequencePrimaryKey:SelectionKeyBase
	{
		public int Application_id
		{
			set
			{
				this.AddProperty("Application_id", value);
			}
		}
		
		public int Id
		{
			set
			{
				this.AddProperty("Id", value);
			}
		}
		
		/// <summary>
		/// Name is a string, so a null assignment reaches AddProperty unchanged.
		/// </summary>
		public string Name
		{
			set
			{
				this.AddProperty("Name", value);
			}
		}
		
		public System.Nullable<int> Type
		{
			set
			{
				this.AddProperty("Type", value);
			}
		}
		
		public System.Nullable<bool> Stopatend
		{
			set
			{
				this.AddProperty("Stopatend", value);
			}
		}
		
		public System.Nullable<int> Seqpgm
		{
			set
			{
				this.AddProperty("Seqpgm", value);
			}
		}
		
		public System.Nullable<int> Seqpgmtype
		{
			set
			{
				this.AddProperty("Seqpgmtype", value);
			}
		}
	}

}
#pragma warning restore 1591
