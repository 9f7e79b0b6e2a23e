/*
 * Collects selection criteria for a printer record. Each write-only property hands its value to
 * the base class under a fixed string name, so a caller sets only the properties it wants to key
 * or filter on.
 */
using System;
using System.Xml.Serialization;
using DbAccess.Common;
using GcBL;
using GcCU;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
   using System;


   internal class DaoGcPrinterPrimaryKey : SelectionKeyBase
   {
      /// <summary>
      /// There are no getters, so values cannot be read back through this class. The nullable
      /// properties still call AddProperty when they are given null.
      /// </summary>
      public Int32 Printer_id { set { base.AddProperty("Printer_id", value); } }
      public string Printer_name { set { base.AddProperty("Printer_name", value); } }
      public Nullable<Int32> Loop { set { base.AddProperty("Loop", value); } }
      public Nullable<Int32> Unit { set { base.AddProperty("Unit", value); } }
      public string Address { set { base.AddProperty("Address", value); } }
      public Nullable<Int32> Status { set { base.AddProperty("Status", value); } }
      public Nullable<Int32> Adhref { set { base.AddProperty("Adhref", value); } }
      public Nullable<Int32> Type { set { base.AddProperty("Type", value); } }
      public Nullable<Boolean> Alarms_def { set { base.AddProperty("Alarms_def", value); } }
      public Nullable<Boolean> Results_def { set { base.AddProperty("Results_def", value); } }
      public Nullable<Boolean> Calibration_def { set { base.AddProperty("Calibration_def", value); } }
   }
}
