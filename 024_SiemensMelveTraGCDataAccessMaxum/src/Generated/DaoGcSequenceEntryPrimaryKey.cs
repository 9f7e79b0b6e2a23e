/*
 * Builds a selection key for sequence-entry rows, and callers fill it in by assigning to
 * write-only properties. Each setter passes a fixed column name and the assigned value to
 * AddProperty, which is inherited from SelectionKeyBase. The key therefore holds only the columns
 * a caller actually assigns. No property has a getter, so values cannot be read back through this
 * class.
 */
#pragma warning disable 1591
#pragma warning disable 649

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
	using DbAccess;
	
	/// <summary>
	/// DaoGcSequenceEntryPrimaryKey.
	/// </summary>
	internal class DaoGcSequenceEntryPrimaryKey:SelectionKeyBase
	{
		/// <summary>
		/// The column name string matches the property name exactly, including case and
		/// underscores. Renaming the property leaves the key column unchanged, but editing the
		/// string changes it.
		/// </summary>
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
		
		public int Sqid
		{
			set
			{
				this.AddProperty("Sqid", value);
			}
		}
		
		/// <summary>
		/// Nullable setters pass the value through as given, so assigning null still calls
		/// AddProperty with a null value for this column.
		/// </summary>
		public System.Nullable<bool> Enable
		{
			set
			{
				this.AddProperty("Enable", value);
			}
		}
		
		public System.Nullable<int> Method_id
		{
			set
			{
				this.AddProperty("Method_id", value);
			}
		}
		
		public System.Nullable<int> Interrupt
		{
			set
			{
				this.AddProperty("Interrupt", value);
			}
		}
		
		public System.Nullable<int> State
		{
			set
			{
				this.AddProperty("State", value);
			}
		}
		
		public System.Nullable<int> Stream_state
		{
			set
			{
				this.AddProperty("Stream_state", value);
			}
		}
		
		public string Screenstatus
		{
			set
			{
				this.AddProperty("Screenstatus", value);
			}
		}
		
		public System.Nullable<int> Curr_cal
		{
			set
			{
				this.AddProperty("Curr_cal", value);
			}
		}
		
		public System.Nullable<int> Run_type
		{
			set
			{
				this.AddProperty("Run_type", value);
			}
		}
		
		public System.Nullable<int> Stream_app
		{
			set
			{
				this.AddProperty("Stream_app", value);
			}
		}
		
		public System.Nullable<int> Stream_id
		{
			set
			{
				this.AddProperty("Stream_id", value);
			}
		}
		
		public System.Nullable<int> Smapp
		{
			set
			{
				this.AddProperty("Smapp", value);
			}
		}
		
		public System.Nullable<int> Smstream
		{
			set
			{
				this.AddProperty("Smstream", value);
			}
		}
		
		public System.Nullable<int> Smmethod
		{
			set
			{
				this.AddProperty("Smmethod", value);
			}
		}
	}

}
#pragma warning restore 1591
