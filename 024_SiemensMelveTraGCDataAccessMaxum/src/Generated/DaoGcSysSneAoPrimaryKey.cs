using System;
using DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
/// <summary>
/// Each property is write-only and passes its name and value to AddProperty. This class keeps no
/// state of its own, so nothing set here can be read back from it.
/// </summary>
internal class DaoGcSysSneAoPrimaryKey:
   SelectionKeyBase
{
   /// <summary>
   /// Hrdwr_id
   /// </summary>
   public string Hrdwr_id
   {
      // The quoted string is the name that gets passed, so renaming a property leaves it
      // unchanged. A null value is passed on as null, not skipped.
      set { AddProperty( "Hrdwr_id", value ); }
   }

   /// <summary>
   /// Adhref
   /// </summary>
   public Int32 ? Adhref
   {
      set { AddProperty( "Adhref", value ); }
   }

   /// <summary>
   /// Status
   /// </summary>
   public Int32 ? Status
   {
      set { AddProperty( "Status", value ); }
   }

   /// <summary>
   /// Exclusive
   /// </summary>
   public bool ? Exclusive
   {
      set { AddProperty( "Exclusive", value ); }
   }

   /// <summary>
   /// Type
   /// </summary>
   public Int32 ? Type
   {
      set { AddProperty( "Type", value ); }
   }

   /// <summary>
   /// Chanformat
   /// </summary>
   public Int32 ? Chanformat
   {
      set { AddProperty( "Chanformat", value ); }
   }

   /// <summary>
   /// Timestamp
   /// </summary>
   public DateTime ? Timestamp
   {
      set { AddProperty( "Timestamp", value ); }
   }

   /// <summary>
   /// Fracfs_value
   /// </summary>
   public double ? Fracfs_value
   {
      set { AddProperty( "Fracfs_value", value ); }
   }

   /// <summary>
   /// Rawvalue
   /// </summary>
   public Int32 ? Rawvalue
   {
      set { AddProperty( "Rawvalue", value ); }
   }

   /// <summary>
   /// Rampable
   /// </summary>
   public bool ? Rampable
   {
      set { AddProperty( "Rampable", value ); }
   }

   /// <summary>
   /// Datatype
   /// </summary>
   public Int32 ? Datatype
   {
      set { AddProperty( "Datatype", value ); }
   }

   /// <summary>
   /// Module_id
   /// </summary>
   public string Module_id
   {
      set { AddProperty( "Module_id", value ); }
   }

   /// <summary>
   /// Channel
   /// </summary>
   public Int32 ? Channel
   {
      set { AddProperty( "Channel", value ); }
   }

   /// <summary>
   /// Pic_id
   /// </summary>
   public Int32 ? Pic_id
   {
      set { AddProperty( "Pic_id", value ); }
   }
}
}
