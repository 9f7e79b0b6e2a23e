/*
 * Builds a selection key for digital-input rows: each write-only property hands its own name and
 * the given value to AddProperty. A key therefore carries only the criteria a caller actually
 * sets.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
   internal class DaoGcSysDviDiPrimaryKey : SelectionKeyBase
	{
      /// <summary>
      /// These setters have no getters and no backing fields, so whatever AddProperty does with the
      /// name and value pair is the only record of the value. Nullable types let a caller pass null
      /// explicitly.
      /// </summary>
      public String Hrdwr_id
      {
         set { AddProperty("Hrdwr_id", value); }
      }
      public System.Nullable<System.Int32> Adhref
      {
         set { AddProperty("Adhref", value); }
      }
      public System.Nullable<System.Int32> Status
      {
         set { AddProperty("Status", value); }
      }
      public System.Nullable<System.Boolean> Exclusive
      {
         set { AddProperty("Exclusive", value); }
      }
      public System.Nullable<System.Int32> Type
      {
         set { AddProperty("Type", value); }
      }
      public System.Nullable<System.Int32> Chanformat
      {
         set { AddProperty("Chanformat", value); }
      }
      public System.Nullable<System.DateTime> Timestamp
      {
          set { AddProperty("Timestamp", value); }
      }
      public System.Nullable<System.Boolean> Value
      {
         set { AddProperty("Value", value); }
      }
      public System.Nullable<System.Boolean> Scanenable
      {
         set { AddProperty("Scanenable", value); }
      }
      public System.Nullable<System.Int32> Scanrate
      {
         set { AddProperty("Scanrate", value); }
      }
      public System.Nullable<System.Int32> Dvi_id
      {
          set { AddProperty("Dvi_id", value); }
      }

		/// <summary>
		/// Adds nothing itself, so criteria come only from the property setters.
		/// </summary>
		public DaoGcSysDviDiPrimaryKey()
		{
			
		}
	}
}
