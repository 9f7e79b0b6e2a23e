using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
 /// <summary>
 /// This is a data access objects for the selection key of table 'gc_sys_ai'
 /// The description could be found in the generic class
 /// </summary>
 internal class DaoGcSysAiPrimaryKey : SelectionKeyBase
 {
  #region property  Hrdwr_id

  /// <summary>
  /// property Hrdwr_id (string)
  /// </summary>
  public string Hrdwr_id { set { AddProperty("Hrdwr_id", value); } }
  
  #endregion
  #region property  Adhref

  /// <summary>
  /// property Adhref (int?)
  /// </summary>
  public int? Adhref { set { AddProperty("Adhref", value); } }
  
  #endregion
  #region property  Status

  /// <summary>
  /// property Status (int?)
  /// </summary>
  public int? Status { set { AddProperty("Status", value); } }
  
  #endregion
  #region property  Exclusive

  /// <summary>
  /// property Exclusive (bool?)
  /// </summary>
  public bool? Exclusive { set { AddProperty("Exclusive", value); } }
  
  #endregion
  #region property  Type

  /// <summary>
  /// property Type (int?)
  /// </summary>
  public int? Type { set { AddProperty("Type", value); } }
  
  #endregion
  #region property  Chanformat

  /// <summary>
  /// property Chanformat (int?)
  /// </summary>
  public int? Chanformat { set { AddProperty("Chanformat", value); } }
  
  #endregion
  #region property  Timestamp

  /// <summary>
  /// property Timestamp (DateTime?)
  /// </summary>
  public DateTime? Timestamp { set { AddProperty("Timestamp", value); } }
  
  #endregion
  #region property  Fracfs_value

  /// <summary>
  /// property Fracfs_value (double?)
  /// </summary>
  public double? Fracfs_value { set { AddProperty("Fracfs_value", value); } }
  
  #endregion
  #region property  Rawvalue

  /// <summary>
  /// property Rawvalue (int?)
  /// </summary>
  public int? Rawvalue { set { AddProperty("Rawvalue", value); } }
  
  #endregion
  #region property  Datatype

  /// <summary>
  /// property Datatype (int?)
  /// </summary>
  public int? Datatype { set { AddProperty("Datatype", value); } }
  
  #endregion
  #region property  Scanenable

  /// <summary>
  /// property Scanenable (bool?)
  /// </summary>
  public bool? Scanenable { set { AddProperty("Scanenable", value); } }
  
  #endregion
  #region property  Scanrate

  /// <summary>
  /// property Scanrate (int?)
  /// </summary>
  public int? Scanrate { set { AddProperty("Scanrate", value); } }
  
  #endregion
 }
}
