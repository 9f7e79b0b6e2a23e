/*
 * Builds a selection key for the GC_Analyzer table from write-only properties. Each setter passes
 * a fixed column name and the assigned value to the inherited AddProperty, so only the properties
 * a caller assigns reach it, and nothing can be read back.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  using System;

  /// <summary>The primary key of the GC_Analyzer table.</summary>
  internal class DaoGcAnalyzerPrimaryKey : SelectionKeyBase
  {
    /// <summary>
    /// Write-only, like every property here; the name passed to AddProperty matches the property
    /// name exactly.
    /// </summary>
    public int Anlz_id
    {
      set { AddProperty("Anlz_id", value); }
    }

    public string Anlz_name
    {
      set { AddProperty("Anlz_name", value); }
    }

    /// <summary>
    /// Nullable, so null can be assigned and is passed to AddProperty unchanged.
    /// </summary>
    public Nullable<int> Type
    {
      set { AddProperty("Type", value); }
    }

    public string Ip_address
    {
      set { AddProperty("Ip_address", value); }
    }

    public Nullable<int> Loop
    {
      set { AddProperty("Loop", value); }
    }

    public Nullable<int> Unit
    {
      set { AddProperty("Unit", value); }
    }

    public Nullable<int> Status
    {
      set { AddProperty("Status", value); }
    }

    public Nullable<int> Local_ip
    {
      set { AddProperty("Local_ip", value); }
    }

    public Nullable<int> Adhref
    {
      set { AddProperty("Adhref", value); }
    }

    public string Remref
    {
      set { AddProperty("Remref", value); }
    }

    public Nullable<int> Hae_app
    {
      set { AddProperty("Hae_app", value); }
    }

    public Nullable<int> Hae_strm
    {
      set { AddProperty("Hae_strm", value); }
    }

    public Nullable<int> Hae_evt
    {
      set { AddProperty("Hae_evt", value); }
    }

    public string Version
    {
      set { AddProperty("Version", value); }
    }

    /// <summary>
    /// Assigning a property twice calls AddProperty twice with the same name; the base class
    /// decides which value counts.
    /// </summary>
    public Nullable<DateTime> Last_broadcast
    {
      set { AddProperty("Last_broadcast", value); }
    }

  }

}
