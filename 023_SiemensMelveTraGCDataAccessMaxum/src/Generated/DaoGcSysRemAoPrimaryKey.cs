/*
 * Hands named field values to the AddProperty method inherited from SelectionKeyBase. Every
 * property is write-only and nothing is stored here, so only the properties a caller actually
 * assigns are ever passed to the base.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  internal class DaoGcSysRemAoPrimaryKey: SelectionKeyBase
  {
    public string Hrdwr_id
    {
      // The name passed is the property name, spelled with the same capitals as declared here,
      // whereas DaoGcSysRemDi records lower-case field names.
      set { base.AddProperty("Hrdwr_id", value); }
    }

    /// <summary>
    /// Because the property is nullable, assigning null still calls AddProperty, with a null value.
    /// </summary>
    public int? Adhref
    {
      set { base.AddProperty("Adhref", value); }
    }

    public int? Status
    {
      set { base.AddProperty("Status", value); }
    }

    public bool? Exclusive
    {
      set { base.AddProperty("Exclusive", value); }
    }

    public int? Type
    {
      set { base.AddProperty("Type", value); }
    }

    public int? Chanformat
    {
      set { base.AddProperty("Chanformat", value); }
    }

    public double? Fracfs_value
    {
      set { base.AddProperty("Fracfs_value", value); }
    }

    public int? Rawvalue
    {
      set { base.AddProperty("Rawvalue", value); }
    }

    public bool? Rampable
    {
      set { base.AddProperty("Rampable", value); }
    }

    public int? Datatype
    {
      set { base.AddProperty("Datatype", value); }
    }

    public bool? Use_failsafe
    {
      set { base.AddProperty("Use_failsafe", value); }
    }

    public double? Failsafe_value
    {
      set { base.AddProperty("Failsafe_value", value); }
    }

    public string Rem_hrdwr_id
    {
      set { base.AddProperty("Rem_hrdwr_id", value); }
    }

    public int? Rem_name
    {
      set { base.AddProperty("Rem_name", value); }
    }

    public string Linkref
    {
      // A string property, so it has no nullable wrapper, but null can still be assigned and
      // passed on.
      set { base.AddProperty("Linkref", value); }
    }

  }
}
