/*
 * Holds one record's column values in private backing fields; each property setter stores the
 * value and then reports the lowercase column name to the inherited AddUsedField, while getters
 * only return the field. The reported names therefore follow which properties a caller assigns,
 * not which ones hold non-null values. ToString shows only the hardware id.
 */
using System;
using Siemens.MelveTra.GC.BusinessLayer.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
  internal class DaoGcSysSneDo : DaoGcBase {

  #region Fields
  /// <summary>
  /// Starts as an empty string, so Hrdwr_id reads as "" before any assignment, whereas _module_id
  /// starts as null.
  /// </summary>
  private String _hrdwr_id = "";
  private Int32? _adhref = default(Int32?);
  private Int32? _status = default(Int32?);
  private Boolean? _exclusive = default(Boolean?);
  private Int32? _type = default(Int32?);
  private Int32? _chanformat = default(Int32?);
  /// <summary>
  /// Nullable value types default to null, so an unassigned field reads back as null, the same as
  /// one explicitly set to null.
  /// </summary>
  private DateTime? _timestamp = default(DateTime?);
  private Boolean? _value = default(Boolean?);
  private Int32? _pulse_duration = default(Int32?);
  private Int32? _pulse_polarity_neg = default(Int32?);
  private Int32? _dotimerref = default(Int32?);
  private Int32? _scanrate = default(Int32?);
  private String _module_id = default(String);
  private Int32? _channel = default(Int32?);
  private Int32? _pic_id = default(Int32?);
  #endregion
  #region Properties

  #region Hrdwr_id public string
  public String Hrdwr_id {
 get { return _hrdwr_id; }
 // The value is stored before AddUsedField is called, and assigning null or the current value
 // still reports the name.
 set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }
  }
  #endregion
  #region Adhref public int?
  public Int32? Adhref {
 get { return _adhref; }
 set { _adhref = value; AddUsedField("adhref"); }
  }
  #endregion
  #region Status public int?
  public Int32? Status {
 get { return _status; }
 set { _status = value; AddUsedField("status"); }
  }
  #endregion
  #region Exclusive public bool?
  public Boolean? Exclusive {
 get { return _exclusive; }
 set { _exclusive = value; AddUsedField("exclusive"); }
  }
  #endregion
  #region Type public int?
  public Int32? Type {
 get { return _type; }
 set { _type = value; AddUsedField("type"); }
  }
  #endregion
  #region Chanformat public int?
  public Int32? Chanformat {
 get { return _chanformat; }
 set { _chanformat = value; AddUsedField("chanformat"); }
  }
  #endregion
  #region Timestamp public DateTime?
  public DateTime? Timestamp {
 get { return _timestamp; }
 set { _timestamp = value; AddUsedField("timestamp"); }
  }
  #endregion
  #region Value public bool?
  public Boolean? Value {
 get { return _value; }
 set { _value = value; AddUsedField("value"); }
  }
  #endregion
  #region Pulse_duration public int?
  public Int32? Pulse_duration {
 get { return _pulse_duration; }
 set { _pulse_duration = value; AddUsedField("pulse_duration"); }
  }
  #endregion
  #region Pulse_polarity_neg public int?
  public Int32? Pulse_polarity_neg {
 get { return _pulse_polarity_neg; }
 set { _pulse_polarity_neg = value; AddUsedField("pulse_polarity_neg"); }
  }
  #endregion
  #region Dotimerref public int?
  public Int32? Dotimerref {
 get { return _dotimerref; }
 set { _dotimerref = value; AddUsedField("dotimerref"); }
  }
  #endregion
  #region Scanrate public int?
  public Int32? Scanrate {
 get { return _scanrate; }
 set { _scanrate = value; AddUsedField("scanrate"); }
  }
  #endregion
  #region Module_id public string
  public String Module_id {
 get { return _module_id; }
 set { _module_id = value; AddUsedField("module_id"); }
  }
  #endregion
  #region Channel public int?
  public Int32? Channel {
 get { return _channel; }
 set { _channel = value; AddUsedField("channel"); }
  }
  #endregion
  #region Pic_id public int?
  public Int32? Pic_id {
 get { return _pic_id; }
 set { _pic_id = value; AddUsedField("pic_id"); }
  }
  #endregion

  #endregion
  /// <summary>
  /// Only _hrdwr_id is included, followed by a trailing ", ". For hrdwr_id "A1" the result is
  /// "DaoGcSysSneDo: hrdwr_id=A1, ", and a null id concatenates as empty, giving "DaoGcSysSneDo:
  /// hrdwr_id=, ".
  /// </summary>
  public override String ToString(){
    return "DaoGcSysSneDo: hrdwr_id=" + _hrdwr_id + ", " ;
  }
  }
}
