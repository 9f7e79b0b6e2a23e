/*
 * Holds one record's fields as nullable values. Assigning any property also passes that field's
 * lowercase name to AddUsedField, inherited from DaoGcBase. Reading a property only returns its
 * backing field, so a read never marks a field. A field is marked only after its setter runs, even
 * when the value assigned is null or equals the starting value. ToString reports only the hardware
 * id.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
  using System;
  using Siemens.MelveTra.GC.CommonUtilities;

  internal class DaoGcSysDviDo : DaoGcBase {
    /// <summary>
    /// ToString calls _hrdwr_id.ToString(), so it needs this field to be non-null. It therefore
    /// starts as an empty string, while the other fields start as null to mean not yet set.
    /// </summary>
    private string    _hrdwr_id      = "";
    private int?      _adhref        = null;
    private int?      _status        = null;
    private Boolean?  _exclusive     = null;
    private int?      _type          = null;
    private int?      _chanformat    = null;
    private Boolean?  _value         = null;
    private int?      _pulse_duration = null;
    private int?      _pulse_polarity_neg = null;
    private int?      _dotimerref    = null;
    private Boolean?  _use_failsafe  = null;
    private Boolean?  _failsafe_value = null;
    private int?      _scanrate      = null;
    private int?      _dvi_id        = null;

    public String     Hrdwr_id      {get {return _hrdwr_id;} 
                                // The name passed is lowercase, unlike the property name. For
                                // example, Hrdwr_id = "X" passes "hrdwr_id".
                                set    {_hrdwr_id = value ; AddUsedField("hrdwr_id");}}
    public int?      Adhref         {get {return _adhref;} 
                                set    {_adhref = value ; AddUsedField("adhref");}}
    public int?      Status         {get {return _status;} 
                                set    {_status = value ; AddUsedField("status");}}
    public Boolean?  Exclusive      {get {return _exclusive;} 
                                set    {_exclusive = value ; AddUsedField("exclusive");}}
    public int?      Type           {get {return _type;} 
                                set    {_type = value ; AddUsedField("type");}}
    public int?      Chanformat     {get {return _chanformat;} 
                                set    {_chanformat = value ; AddUsedField("chanformat");}}
    public Boolean?  Value          {get {return _value;} 
                                set    {_value = value ; AddUsedField("value");}}
    /// <summary>
    /// Underscores in multi-word names stay as they are, for example "pulse_duration" and
    /// "pulse_polarity_neg".
    /// </summary>
    public int?      Pulse_duration {get {return _pulse_duration;} 
                                set    {_pulse_duration = value ; AddUsedField("pulse_duration");}}
    public int?      Pulse_polarity_neg {get {return _pulse_polarity_neg;} 
                                set    {_pulse_polarity_neg = value ; AddUsedField("pulse_polarity_neg");}}
    public int?      Dotimerref     {get {return _dotimerref;} 
                                set    {_dotimerref = value ; AddUsedField("dotimerref");}}
    public Boolean?  Use_failsafe   {get {return _use_failsafe;} 
                                set    {_use_failsafe = value ; AddUsedField("use_failsafe");}}
    public Boolean?  Failsafe_value {get {return _failsafe_value;} 
                                set    {_failsafe_value = value ; AddUsedField("failsafe_value");}}
    public int?      Scanrate       {get {return _scanrate;} 
                                set    {_scanrate = value ; AddUsedField("scanrate");}}
    public int?      Dvi_id         {get {return _dvi_id;} 
                                set    {_dvi_id = value ; AddUsedField("dvi_id");}}

    /// <summary>
    /// For hardware id AB this returns "DaoGcSysDviDo: hrdwr_id=AB, ", ending with a comma and a
    /// space. No other field appears in the text.
    /// </summary>
    public override String ToString() {
      return "DaoGcSysDviDo: hrdwr_id=" + _hrdwr_id.ToString() + ", " ;
    }
  }
}
