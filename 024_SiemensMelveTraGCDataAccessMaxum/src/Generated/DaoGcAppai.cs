namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  using System;
  using System.Data.Common;

  /// <summary>
  /// Data access object for class DaoGcAppai.
  /// </summary>
  internal class DaoGcAppai : DaoGcBase
  {
    /// <summary>
    /// The two key fields are value types and read as 0 until assigned. Their getters cannot tell 0
    /// from unset, so only the AddUsedField call in the setter shows that they were set.
    /// </summary>
    private Int32 _application_id;
    private Int32 _id;
    private String _name;
    /// <summary>
    /// Nullable fields start as null, so their getters return null for any column that has not been
    /// assigned.
    /// </summary>
    private Nullable<Int32> _io_status = null;
    private Nullable<Boolean> _enable = null;
    private String _hrdwr_id;
    private String _unittext;
    private Nullable<Double> _value = null;
    private Nullable<Double> _zero = null;
    private Nullable<Double> _fullscale = null;
    private Nullable<Int32> _limitapp = null;
    private Nullable<Int32> _limitref = null;
    private Nullable<Int32> _hrdwrapp = null;
    private Nullable<Int32> _hrdwrref = null;
    private Nullable<Double> _avg_value = null;
    private Nullable<Int32> _numpoints = null;
    private Nullable<Boolean> _average = null;
    private Nullable<Int32> _avg_option = null;
    private Nullable<Int32> _avg_rate = null;
    private Nullable<Int32> _avgresapp = null;
    private Nullable<Int32> _avgresstr = null;
    private Nullable<Int32> _avgresref = null;
    /// <summary>The application_id property maps to the database column GC_AppAI.application_id.</summary>
    public Int32 Application_id
    {
      get { return _application_id; }
      // Every setter stores the value and then marks its column through AddUsedField, even when
      // the value is null or unchanged. Getters mark nothing. The quoted literal, not the property
      // name, is what gets marked, so it must match the column named in the summary.
      set { _application_id = value; AddUsedField("application_id"); }
    }

    /// <summary>The id property maps to the database column GC_AppAI.id.</summary>
    public Int32 Id
    {
      get { return _id; }
      // Id and Application_id together form the pair that ToString reports as the primary key.
      set { _id = value; AddUsedField("id"); }
    }

    /// <summary>The name property maps to the database column GC_AppAI.name.</summary>
    public String Name
    {
      get { return _name; }
      set { _name = value; AddUsedField("name"); }
    }

    /// <summary>The io_status property maps to the database column GC_AppAI.io_status.</summary>
    public Nullable<Int32> Io_status
    {
      get { return _io_status; }
      set { _io_status = value; AddUsedField("io_status"); }
    }

    /// <summary>The enable property maps to the database column GC_AppAI.enable.</summary>
    public Nullable<Boolean> Enable
    {
      get { return _enable; }
      set { _enable = value; AddUsedField("enable"); }
    }

    /// <summary>The hrdwr_id property maps to the database column GC_AppAI.hrdwr_id.</summary>
    public String Hrdwr_id
    {
      get { return _hrdwr_id; }
      set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }
    }

    /// <summary>The unittext property maps to the database column GC_AppAI.unittext.</summary>
    public String Unittext
    {
      get { return _unittext; }
      set { _unittext = value; AddUsedField("unittext"); }
    }

    /// <summary>The value property maps to the database column GC_AppAI.value.</summary>
    public Nullable<Double> Value
    {
      get { return _value; }
      // No check ties Value to the Zero and Fullscale range, so any double, including NaN, is
      // stored and marked as given.
      set { _value = value; AddUsedField("value"); }
    }

    /// <summary>The zero property maps to the database column GC_AppAI.zero.</summary>
    public Nullable<Double> Zero
    {
      get { return _zero; }
      set { _zero = value; AddUsedField("zero"); }
    }

    /// <summary>The fullscale property maps to the database column GC_AppAI.fullscale.</summary>
    public Nullable<Double> Fullscale
    {
      get { return _fullscale; }
      set { _fullscale = value; AddUsedField("fullscale"); }
    }

    /// <summary>The limitapp property maps to the database column GC_AppAI.limitapp.</summary>
    public Nullable<Int32> Limitapp
    {
      get { return _limitapp; }
      set { _limitapp = value; AddUsedField("limitapp"); }
    }

    /// <summary>The limitref property maps to the database column GC_AppAI.limitref.</summary>
    public Nullable<Int32> Limitref
    {
      get { return _limitref; }
      set { _limitref = value; AddUsedField("limitref"); }
    }

    /// <summary>The hrdwrapp property maps to the database column GC_AppAI.hrdwrapp.</summary>
    public Nullable<Int32> Hrdwrapp
    {
      get { return _hrdwrapp; }
      set { _hrdwrapp = value; AddUsedField("hrdwrapp"); }
    }

    /// <summary>The hrdwrref property maps to the database column GC_AppAI.hrdwrref.</summary>
    public Nullable<Int32> Hrdwrref
    {
      get { return _hrdwrref; }
      set { _hrdwrref = value; AddUsedField("hrdwrref"); }
    }

    /// <summary>The avg_value property maps to the database column GC_AppAI.avg_value.</summary>
    public Nullable<Double> Avg_value
    {
      get { return _avg_value; }
      set { _avg_value = value; AddUsedField("avg_value"); }
    }

    /// <summary>The numpoints property maps to the database column GC_AppAI.numpoints.</summary>
    public Nullable<Int32> Numpoints
    {
      get { return _numpoints; }
      set { _numpoints = value; AddUsedField("numpoints"); }
    }

    /// <summary>The average property maps to the database column GC_AppAI.average.</summary>
    public Nullable<Boolean> Average
    {
      get { return _average; }
      set { _average = value; AddUsedField("average"); }
    }

    /// <summary>The avg_option property maps to the database column GC_AppAI.avg_option.</summary>
    public Nullable<Int32> Avg_option
    {
      get { return _avg_option; }
      set { _avg_option = value; AddUsedField("avg_option"); }
    }

    /// <summary>The avg_rate property maps to the database column GC_AppAI.avg_rate.</summary>
    public Nullable<Int32> Avg_rate
    {
      get { return _avg_rate; }
      set { _avg_rate = value; AddUsedField("avg_rate"); }
    }

    /// <summary>
    /// The avgresapp property maps to the database column GC_AppAI.avgresapp.</summary>
    public Nullable<Int32> Avgresapp
    {
      get { return _avgresapp; }
      set { _avgresapp = value; AddUsedField("avgresapp"); }
    }

    /// <summary>
    /// The avgresstr property maps to the database column GC_AppAI.avgresstr.</summary>
    public Nullable<Int32> Avgresstr
    {
      get { return _avgresstr; }
      set { _avgresstr = value; AddUsedField("avgresstr"); }
    }

    /// <summary>
    /// The avgresref property maps to the database column GC_AppAI.avgresref.</summary>
    public Nullable<Int32> Avgresref
    {
      get { return _avgresref; }
      set { _avgresref = value; AddUsedField("avgresref"); }
    }

    /// <summary>
    /// Returns the string representation this instance's primary key.
    /// </summary>
    /// <returns>The string representation this instance's primary key.</returns>
    public override String ToString()
    {
       // Only the two key fields appear, each followed by a separator, so the text ends with ", ".
       // For example, application_id 3 and id 7 give "DaoGcAppai: application_id=3, id=7, ".
       return "DaoGcAppai: " + "application_id" + "=" + _application_id + ", " + "id" + "=" + _id + ", ";
    }

  }

}
