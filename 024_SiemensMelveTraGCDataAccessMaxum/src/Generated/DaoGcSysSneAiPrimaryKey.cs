using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
   /// <summary>
   /// Write-only selection key: each setter hands AddProperty a column name and a value, and
   /// nothing can be read back. Names keep the property's casing, unlike the lower-case names
   /// DaoGcSysSneAo passes to AddUsedField.
   /// </summary>
   internal class DaoGcSysSneAiPrimaryKey : SelectionKeyBase
   {
      /// <summary>
      /// setter for Hrdwr_id (VARCHAR)
      /// </summary>
      public string Hrdwr_id
      {
         // Assigning null still calls AddProperty, with a null value. A property that is never
         // assigned makes no call.
         set { AddProperty("Hrdwr_id", value); }
      }
      /// <summary>
      /// setter for Adhref (INT)
      /// </summary>
      public int? Adhref
      {
         set { AddProperty("Adhref", value); }
      }
      /// <summary>
      /// setter for Status (INT)
      /// </summary>
      public int? Status
      {
         set { AddProperty("Status", value); }
      }
      /// <summary>
      /// setter for Exclusive (BIT)
      /// </summary>
      public bool? Exclusive
      {
         set { AddProperty("Exclusive", value); }
      }
      /// <summary>
      /// setter for Type (INT)
      /// </summary>
      public int? Type
      {
         set { AddProperty("Type", value); }
      }
      /// <summary>
      /// setter for Chanformat (INT)
      /// </summary>
      public int? Chanformat
      {
         set { AddProperty("Chanformat", value); }
      }
      /// <summary>
      /// setter for Timestamp (DATETIME)
      /// </summary>
      public DateTime? Timestamp
      {
         set { AddProperty("Timestamp", value); }
      }
      /// <summary>
      /// setter for Fracfs_value (FLOAT)
      /// </summary>
      public double? Fracfs_value
      {
         set { AddProperty("Fracfs_value", value); }
      }
      /// <summary>
      /// setter for Rawvalue (INT)
      /// </summary>
      public int? Rawvalue
      {
         set { AddProperty("Rawvalue", value); }
      }
      /// <summary>
      /// setter for Datatype (INT)
      /// </summary>
      public int? Datatype
      {
         set { AddProperty("Datatype", value); }
      }
      /// <summary>
      /// setter for Scanenable (BIT)
      /// </summary>
      public bool? Scanenable
      {
         // Scanenable and Scanrate exist on this key but not on DaoGcSysSneAo, which has Rampable
         // instead.
         set { AddProperty("Scanenable", value); }
      }
      /// <summary>
      /// setter for Scanrate (INT)
      /// </summary>
      public int? Scanrate
      {
         set { AddProperty("Scanrate", value); }
      }
      /// <summary>
      /// setter for Module_id (CHAR)
      /// </summary>
      public string Module_id
      {
         set { AddProperty("Module_id", value); }
      }
      /// <summary>
      /// setter for Channel (INT)
      /// </summary>
      public int? Channel
      {
         set { AddProperty("Channel", value); }
      }
      /// <summary>
      /// setter for Pic_id (INT)
      /// </summary>
      public int? Pic_id
      {
         set { AddProperty("Pic_id", value); }
      }
   }
}
