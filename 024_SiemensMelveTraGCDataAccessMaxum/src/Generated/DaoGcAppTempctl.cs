using System;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  /* 
   * DaoGcAppTempctlBase:
   * Maxum database Code generation. 
   * Database access to Maxum table. 
   * Its based on the Schem-File  overview_tables_Maxum.xml. 
   * ATTENTION - CODE CHANGE IS NOT ALLOWED! 
   */
  /// <summary>
  /// Database access. DaoGcAppTempctlKey is an key instance of this type. Primary access is possible by calling  EbnGcData.GetDaoGcAppTempctl(DaoGcAppTempctlKey key)
  /// </summary>
  internal  class DaoGcAppTempctl : DaoGcBase 
  {
    /// <summary>
    /// One row of GC_APP_TEMPCTL. Every setter stores its value and then calls AddUsedField with
    /// the lowercase column name. So any assignment makes that call, even of null or of the value
    /// already held. Getters only return the field and never call AddUsedField.
    /// </summary>
    private int _application_id; 
    private int _id; 
    private System.String _hrdwr_id; 
    private System.String _name; 
    private System.String _ezname; 

    /* 
     * Table GC_APP_TEMPCTL, Column application_id
     * Is primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: False 
     * 
     * Additionally, there might be the following properties 
     * Has maximum value: 9900000 
     * Has minimum value: 1 
     */

    /// <summary>
    /// Column application_id, Table GC_APP_TEMPCTL, CC_APPLICATION_ID
    /// <para>Is primary key defined in Table</para> 
    /// 
    ///</summary>
    public int Application_id
    { 
      // A fresh instance returns 0 here until the setter runs. That is below the minimum of 1
      // listed for application_id.
      get
      {
        return _application_id;
      }

      // The field is written before AddUsedField runs, so the new value is already in place when
      // the column is marked.
      set
      { 

        // No range check is made. The values 0, negatives and anything above 9900000 are stored as
        // given.
        _application_id = value;
        // The literal is the column spelling "application_id", not the property name. Renaming the
        // property does not change it.
        AddUsedField("application_id");
      }
    }
    // End  Application_id 
    /* 
     * Table GC_APP_TEMPCTL, Column id
     * Is primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: False 
     * 
     * Additionally, there might be the following properties 
     * Has maximum value: 2300000 
     * Has minimum value: 1 
     */

    /// <summary>
    /// Column id, Table GC_APP_TEMPCTL,
    /// <para>Is primary key defined in Table</para> 
    /// 
    ///</summary>
    public int Id
    { 
      // A fresh instance returns 0 here, below the minimum of 1 listed for id.
      get
      {
        return _id;
      }

      set
      { 

        // Any int is stored. The 1 to 2300000 range listed above is not enforced here.
        _id = value;
        AddUsedField("id");
      }
    }
    // End  Id 
    /* 
     * Table GC_APP_TEMPCTL, Column ezid
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _ezid = default(System.Nullable< int >); 

    /// <summary>
    /// Column ezid, Table GC_APP_TEMPCTL, MEM_EZTYPE
    /// 
    ///</summary>
    public System.Nullable< int > Ezid
    { 
      // Returns null both when ezid was never assigned and when null was assigned. The getter
      // cannot tell these apart.
      get
      {
        return _ezid;
      }

      set
      { 

        // Assigning null marks ezid exactly as a number would. An explicit null differs from an
        // unset field only by this AddUsedField call.
        _ezid = value;
        AddUsedField("ezid");
      }
    }
    // End  Ezid 
    /* 
     * Table GC_APP_TEMPCTL, Column hrdwr_id
     * Not primary key. 
     * Column Type: VARCHAR2, VARCHAR  of used type java.lang.String. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     * Maximum string length: 12 
     */

    /// <summary>
    /// Column hrdwr_id, Table GC_APP_TEMPCTL, CC_HARDWARE
    /// 
    ///</summary>
    public System.String Hrdwr_id
    { 
      // Returns null until assigned, since the field has no initializer.
      get
      {
        return _hrdwr_id;
      }

      set
      { 

        // Stored without trimming or a length check. A 13-character value is accepted here
        // although the column allows 12.
        _hrdwr_id = value;
        AddUsedField("hrdwr_id");
      }
    }
    // End  Hrdwr_id 
    /* 
     * Table GC_APP_TEMPCTL, Column name
     * Not primary key. 
     * Column Type: VARCHAR2, VARCHAR  of used type java.lang.String. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     * Maximum string length: 12 
     */

    /// <summary>
    /// Column name, Table GC_APP_TEMPCTL, CC_NAME
    /// 
    ///</summary>
    public System.String Name
    { 
      get
      {
        return _name;
      }

      set
      { 

        // Same as hrdwr_id: the 12-character limit of the column is not checked before storing.
        _name = value;
        AddUsedField("name");
      }
    }
    // End  Name 
    /* 
     * Table GC_APP_TEMPCTL, Column type
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _type = default(System.Nullable< int >); 

    /// <summary>
    /// Column type, Table GC_APP_TEMPCTL, CC_CTLR_TYPE
    /// 
    ///</summary>
    public System.Nullable< int > Type
    { 
      get
      {
        return _type;
      }

      set
      { 

        _type = value;
        AddUsedField("type");
      }
    }
    // End  Type 
    /* 
     * Table GC_APP_TEMPCTL, Column ezname
     * Not primary key. 
     * Column Type: VARCHAR2, VARCHAR  of used type java.lang.String. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     * Maximum string length: 63 
     */

    /// <summary>
    /// Column ezname, Table GC_APP_TEMPCTL, CC_EZ_NAME
    /// 
    ///</summary>
    public System.String Ezname
    { 
      get
      {
        return _ezname;
      }

      set
      { 

        // A 64-character value is stored here although the column allows 63.
        _ezname = value;
        AddUsedField("ezname");
      }
    }
    // End  Ezname 
    /* 
     * Table GC_APP_TEMPCTL, Column meas
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _meas = default(System.Nullable< double >); 

    /// <summary>
    /// Column meas, Table GC_APP_TEMPCTL, CC_MEAS
    /// 
    ///</summary>
    public System.Nullable< double > Meas
    { 
      get
      {
        return _meas;
      }

      set
      { 

        // Stored as given. NaN and infinities are not rejected.
        _meas = value;
        AddUsedField("meas");
      }
    }
    // End  Meas 
    /* 
     * Table GC_APP_TEMPCTL, Column measapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _measapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column measapp, Table GC_APP_TEMPCTL, CC_MEAS_APP
    /// 
    ///</summary>
    public System.Nullable< int > Measapp
    { 
      get
      {
        return _measapp;
      }

      set
      { 

        _measapp = value;
        AddUsedField("measapp");
      }
    }
    // End  Measapp 
    /* 
     * Table GC_APP_TEMPCTL, Column measref
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _measref = default(System.Nullable< int >); 

    /// <summary>
    /// Column measref, Table GC_APP_TEMPCTL, CC_MEAS_INDEX
    /// 
    ///</summary>
    public System.Nullable< int > Measref
    { 
      get
      {
        return _measref;
      }

      set
      { 

        _measref = value;
        AddUsedField("measref");
      }
    }
    // End  Measref 
    /* 
     * Table GC_APP_TEMPCTL, Column status
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _status = default(System.Nullable< int >); 

    /// <summary>
    /// Column status, Table GC_APP_TEMPCTL, CC_STATUS
    /// 
    ///</summary>
    public System.Nullable< int > Status
    { 
      get
      {
        return _status;
      }

      set
      { 

        _status = value;
        AddUsedField("status");
      }
    }
    // End  Status 
    /* 
     * Table GC_APP_TEMPCTL, Column temptype
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _temptype = default(System.Nullable< int >); 

    /// <summary>
    /// Column temptype, Table GC_APP_TEMPCTL, CC_TEMP_TYPE
    /// 
    ///</summary>
    public System.Nullable< int > Temptype
    { 
      get
      {
        return _temptype;
      }

      set
      { 

        _temptype = value;
        AddUsedField("temptype");
      }
    }
    // End  Temptype 
    /* 
     * Table GC_APP_TEMPCTL, Column unitstype
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _unitstype = default(System.Nullable< int >); 

    /// <summary>
    /// Column unitstype, Table GC_APP_TEMPCTL, CC_UNITS_TYPE
    /// 
    ///</summary>
    public System.Nullable< int > Unitstype
    { 
      get
      {
        return _unitstype;
      }

      set
      { 

        _unitstype = value;
        AddUsedField("unitstype");
      }
    }
    // End  Unitstype 
    /* 
     * Table GC_APP_TEMPCTL, Column setread
     * Not primary key. 
     * Column Type: INTEGER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _setread = default(System.Nullable< double >); 

    /// <summary>
    /// Column setread, Table GC_APP_TEMPCTL, CC_SET_READBACK
    /// 
    ///</summary>
    public System.Nullable< double > Setread
    { 
      get
      {
        return _setread;
      }

      set
      { 

        _setread = value;
        AddUsedField("setread");
      }
    }
    // End  Setread 
    /* 
     * Table GC_APP_TEMPCTL, Column setwrite
     * Not primary key. 
     * Column Type: INTEGER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _setwrite = default(System.Nullable< double >); 

    /// <summary>
    /// Column setwrite, Table GC_APP_TEMPCTL, CC_SET_WRITE
    /// 
    ///</summary>
    public System.Nullable< double > Setwrite
    { 
      get
      {
        return _setwrite;
      }

      set
      { 

        _setwrite = value;
        AddUsedField("setwrite");
      }
    }
    // End  Setwrite 
    /* 
     * Table GC_APP_TEMPCTL, Column setaoapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _setaoapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column setaoapp, Table GC_APP_TEMPCTL, CC_SET_APP
    /// 
    ///</summary>
    public System.Nullable< int > Setaoapp
    { 
      get
      {
        return _setaoapp;
      }

      set
      { 

        _setaoapp = value;
        AddUsedField("setaoapp");
      }
    }
    // End  Setaoapp 
    /* 
     * Table GC_APP_TEMPCTL, Column setaoref
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _setaoref = default(System.Nullable< int >); 

    /// <summary>
    /// Column setaoref, Table GC_APP_TEMPCTL, CC_SET_INDEX
    /// 
    ///</summary>
    public System.Nullable< int > Setaoref
    { 
      get
      {
        return _setaoref;
      }

      set
      { 

        _setaoref = value;
        AddUsedField("setaoref");
      }
    }
    // End  Setaoref 
    /* 
     * Table GC_APP_TEMPCTL, Column rampread
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _rampread = default(System.Nullable< double >); 

    /// <summary>
    /// Column rampread, Table GC_APP_TEMPCTL, MEM_COHPSOH_RAMP_READBACK
    /// 
    ///</summary>
    public System.Nullable< double > Rampread
    { 
      get
      {
        return _rampread;
      }

      set
      { 

        _rampread = value;
        AddUsedField("rampread");
      }
    }
    // End  Rampread 
    /* 
     * Table GC_APP_TEMPCTL, Column rampwrite
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _rampwrite = default(System.Nullable< double >); 

    /// <summary>
    /// Column rampwrite, Table GC_APP_TEMPCTL, MEM_COTADD_RAMP_WRITE
    /// 
    ///</summary>
    public System.Nullable< double > Rampwrite
    { 
      get
      {
        return _rampwrite;
      }

      set
      { 

        _rampwrite = value;
        AddUsedField("rampwrite");
      }
    }
    // End  Rampwrite 
    /* 
     * Table GC_APP_TEMPCTL, Column rampaoapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _rampaoapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column rampaoapp, Table GC_APP_TEMPCTL, MEM_COREG_RAMP_APP
    /// 
    ///</summary>
    public System.Nullable< int > Rampaoapp
    { 
      get
      {
        return _rampaoapp;
      }

      set
      { 

        _rampaoapp = value;
        AddUsedField("rampaoapp");
      }
    }
    // End  Rampaoapp 
    /* 
     * Table GC_APP_TEMPCTL, Column rampaoref
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _rampaoref = default(System.Nullable< int >); 

    /// <summary>
    /// Column rampaoref, Table GC_APP_TEMPCTL, MEM_COPAOR_RAMP_INDEX
    /// 
    ///</summary>
    public System.Nullable< int > Rampaoref
    { 
      get
      {
        return _rampaoref;
      }

      set
      { 

        _rampaoref = value;
        AddUsedField("rampaoref");
      }
    }
    // End  Rampaoref 
    /* 
     * Table GC_APP_TEMPCTL, Column devread
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _devread = default(System.Nullable< double >); 

    /// <summary>
    /// Column devread, Table GC_APP_TEMPCTL, MEM_COHPSOH_DEVIATION_READBACK
    /// 
    ///</summary>
    public System.Nullable< double > Devread
    { 
      get
      {
        return _devread;
      }

      set
      { 

        _devread = value;
        AddUsedField("devread");
      }
    }
    // End  Devread 
    /* 
     * Table GC_APP_TEMPCTL, Column devwrite
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _devwrite = default(System.Nullable< double >); 

    /// <summary>
    /// Column devwrite, Table GC_APP_TEMPCTL, MEM_COTADD_DEV_WRITE
    /// 
    ///</summary>
    public System.Nullable< double > Devwrite
    { 
      get
      {
        return _devwrite;
      }

      set
      { 

        _devwrite = value;
        AddUsedField("devwrite");
      }
    }
    // End  Devwrite 
    /* 
     * Table GC_APP_TEMPCTL, Column devaoapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _devaoapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column devaoapp, Table GC_APP_TEMPCTL, MEM_COREG_DEV_APP
    /// 
    ///</summary>
    public System.Nullable< int > Devaoapp
    { 
      get
      {
        return _devaoapp;
      }

      set
      { 

        _devaoapp = value;
        AddUsedField("devaoapp");
      }
    }
    // End  Devaoapp 
    /* 
     * Table GC_APP_TEMPCTL, Column devaoref
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _devaoref = default(System.Nullable< int >); 

    /// <summary>
    /// Column devaoref, Table GC_APP_TEMPCTL, MEM_COPAOR_DEV_INDEX
    /// 
    ///</summary>
    public System.Nullable< int > Devaoref
    { 
      get
      {
        return _devaoref;
      }

      set
      { 

        _devaoref = value;
        AddUsedField("devaoref");
      }
    }
    // End  Devaoref 
    /* 
     * Table GC_APP_TEMPCTL, Column gainread
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _gainread = default(System.Nullable< double >); 

    /// <summary>
    /// Column gainread, Table GC_APP_TEMPCTL, MEM_COHPSOH_GAIN_READBACK
    /// 
    ///</summary>
    public System.Nullable< double > Gainread
    { 
      get
      {
        return _gainread;
      }

      set
      { 

        _gainread = value;
        AddUsedField("gainread");
      }
    }
    // End  Gainread 
    /* 
     * Table GC_APP_TEMPCTL, Column gainwrite
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _gainwrite = default(System.Nullable< double >); 

    /// <summary>
    /// Column gainwrite, Table GC_APP_TEMPCTL, MEM_COREALPWM_GAIN_WRITE
    /// 
    ///</summary>
    public System.Nullable< double > Gainwrite
    { 
      get
      {
        return _gainwrite;
      }

      set
      { 

        _gainwrite = value;
        AddUsedField("gainwrite");
      }
    }
    // End  Gainwrite 
    /* 
     * Table GC_APP_TEMPCTL, Column gainaoapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _gainaoapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column gainaoapp, Table GC_APP_TEMPCTL, MEM_COURELM_GAIN_APP
    /// 
    ///</summary>
    public System.Nullable< int > Gainaoapp
    { 
      get
      {
        return _gainaoapp;
      }

      set
      { 

        _gainaoapp = value;
        AddUsedField("gainaoapp");
      }
    }
    // End  Gainaoapp 
    /* 
     * Table GC_APP_TEMPCTL, Column gainaoref
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _gainaoref = default(System.Nullable< int >); 

    /// <summary>
    /// Column gainaoref, Table GC_APP_TEMPCTL, MEM_COPAOR_GAIN_INDEX
    /// 
    ///</summary>
    public System.Nullable< int > Gainaoref
    { 
      get
      {
        return _gainaoref;
      }

      set
      { 

        _gainaoref = value;
        AddUsedField("gainaoref");
      }
    }
    // End  Gainaoref 
    /* 
     * Table GC_APP_TEMPCTL, Column enable
     * Not primary key. 
     * Column Type: INTEGER  of used type boolean. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< bool > _enable = default(System.Nullable< bool >); 

    /// <summary>
    /// Column enable, Table GC_APP_TEMPCTL, CC_ENABLE
    /// 
    ///</summary>
    public System.Nullable< bool > Enable
    { 
      get
      {
        return _enable;
      }

      set
      { 

        // Null, true and false all lead to the same AddUsedField("enable") call. Only the stored
        // field differs.
        _enable = value;
        AddUsedField("enable");
      }
    }
    // End  Enable 
    /* 
     * Table GC_APP_TEMPCTL, Column runread
     * Not primary key. 
     * Column Type: INTEGER  of used type boolean. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< bool > _runread = default(System.Nullable< bool >); 

    /// <summary>
    /// Column runread, Table GC_APP_TEMPCTL, CC_RUN_READBACK
    /// 
    ///</summary>
    public System.Nullable< bool > Runread
    { 
      get
      {
        return _runread;
      }

      set
      { 

        _runread = value;
        AddUsedField("runread");
      }
    }
    // End  Runread 
    /* 
     * Table GC_APP_TEMPCTL, Column rundoapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _rundoapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column rundoapp, Table GC_APP_TEMPCTL, CC_RUN_APP
    /// 
    ///</summary>
    public System.Nullable< int > Rundoapp
    { 
      get
      {
        return _rundoapp;
      }

      set
      { 

        _rundoapp = value;
        AddUsedField("rundoapp");
      }
    }
    // End  Rundoapp 
    /* 
     * Table GC_APP_TEMPCTL, Column rundoref
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _rundoref = default(System.Nullable< int >); 

    /// <summary>
    /// Column rundoref, Table GC_APP_TEMPCTL, MEM_COPDIR_RUN
    /// 
    ///</summary>
    public System.Nullable< int > Rundoref
    { 
      get
      {
        return _rundoref;
      }

      set
      { 

        _rundoref = value;
        AddUsedField("rundoref");
      }
    }
    // End  Rundoref 
    /* 
     * Table GC_APP_TEMPCTL, Column maxread
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _maxread = default(System.Nullable< double >); 

    /// <summary>
    /// Column maxread, Table GC_APP_TEMPCTL, MEM_COHPSOH_MAXPWM_READBACK
    /// 
    ///</summary>
    public System.Nullable< double > Maxread
    { 
      get
      {
        return _maxread;
      }

      set
      { 

        _maxread = value;
        AddUsedField("maxread");
      }
    }
    // End  Maxread 
    /* 
     * Table GC_APP_TEMPCTL, Column maxwrite
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _maxwrite = default(System.Nullable< double >); 

    /// <summary>
    /// Column maxwrite, Table GC_APP_TEMPCTL, MEM_COTADD_MAXPWM_WRITE
    /// 
    ///</summary>
    public System.Nullable< double > Maxwrite
    { 
      get
      {
        return _maxwrite;
      }

      set
      { 

        _maxwrite = value;
        AddUsedField("maxwrite");
      }
    }
    // End  Maxwrite 
    /* 
     * Table GC_APP_TEMPCTL, Column maxaoapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _maxaoapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column maxaoapp, Table GC_APP_TEMPCTL, MEM_COREG_MAXPWM_APP
    /// 
    ///</summary>
    public System.Nullable< int > Maxaoapp
    { 
      get
      {
        return _maxaoapp;
      }

      set
      { 

        _maxaoapp = value;
        AddUsedField("maxaoapp");
      }
    }
    // End  Maxaoapp 
    /* 
     * Table GC_APP_TEMPCTL, Column maxaoref
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _maxaoref = default(System.Nullable< int >); 

    /// <summary>
    /// Column maxaoref, Table GC_APP_TEMPCTL, MEM_COPAOR_MAXPWM_INDEX
    /// 
    ///</summary>
    public System.Nullable< int > Maxaoref
    { 
      get
      {
        return _maxaoref;
      }

      set
      { 

        _maxaoref = value;
        AddUsedField("maxaoref");
      }
    }
    // End  Maxaoref 
    /* 
     * Table GC_APP_TEMPCTL, Column pwm
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _pwm = default(System.Nullable< double >); 

    /// <summary>
    /// Column pwm, Table GC_APP_TEMPCTL, MEM_PWM
    /// 
    ///</summary>
    public System.Nullable< double > Pwm
    { 
      get
      {
        return _pwm;
      }

      set
      { 

        _pwm = value;
        AddUsedField("pwm");
      }
    }
    // End  Pwm 
    /* 
     * Table GC_APP_TEMPCTL, Column pwmaiapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _pwmaiapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column pwmaiapp, Table GC_APP_TEMPCTL, MEM_COPWMMEXT_AI_APP
    /// 
    ///</summary>
    public System.Nullable< int > Pwmaiapp
    { 
      get
      {
        return _pwmaiapp;
      }

      set
      { 

        _pwmaiapp = value;
        AddUsedField("pwmaiapp");
      }
    }
    // End  Pwmaiapp 
    /* 
     * Table GC_APP_TEMPCTL, Column pwmairef
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _pwmairef = default(System.Nullable< int >); 

    /// <summary>
    /// Column pwmairef, Table GC_APP_TEMPCTL, MEM_COPWMMEXT_AI_INDEX
    /// 
    ///</summary>
    public System.Nullable< int > Pwmairef
    { 
      get
      {
        return _pwmairef;
      }

      set
      { 

        _pwmairef = value;
        AddUsedField("pwmairef");
      }
    }
    // End  Pwmairef 
    /* 
     * Table GC_APP_TEMPCTL, Column targetai
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _targetai = default(System.Nullable< double >); 

    /// <summary>
    /// Column targetai, Table GC_APP_TEMPCTL, MEM_TARGET_AI
    /// 
    ///</summary>
    public System.Nullable< double > Targetai
    { 
      get
      {
        return _targetai;
      }

      set
      { 

        _targetai = value;
        AddUsedField("targetai");
      }
    }
    // End  Targetai 
    /* 
     * Table GC_APP_TEMPCTL, Column targetaiapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _targetaiapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column targetaiapp, Table GC_APP_TEMPCTL, MEM_COSOHDUP_AI_APP
    /// 
    ///</summary>
    public System.Nullable< int > Targetaiapp
    { 
      get
      {
        return _targetaiapp;
      }

      set
      { 

        _targetaiapp = value;
        AddUsedField("targetaiapp");
      }
    }
    // End  Targetaiapp 
    /* 
     * Table GC_APP_TEMPCTL, Column targetairef
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _targetairef = default(System.Nullable< int >); 

    /// <summary>
    /// Column targetairef, Table GC_APP_TEMPCTL, MEM_COSOHDUP_AI_INDEX
    /// 
    ///</summary>
    public System.Nullable< int > Targetairef
    { 
      get
      {
        return _targetairef;
      }

      set
      { 

        _targetairef = value;
        AddUsedField("targetairef");
      }
    }
    // End  Targetairef 
    /* 
     * Table GC_APP_TEMPCTL, Column dev
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _dev = default(System.Nullable< double >); 

    /// <summary>
    /// Column dev, Table GC_APP_TEMPCTL, MEM_DEV
    /// 
    ///</summary>
    public System.Nullable< double > Dev
    { 
      get
      {
        return _dev;
      }

      set
      { 

        _dev = value;
        AddUsedField("dev");
      }
    }
    // End  Dev 
    /* 
     * Table GC_APP_TEMPCTL, Column devaiapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _devaiapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column devaiapp, Table GC_APP_TEMPCTL, MEM_COSOHERR_SOH_AI_APP
    /// 
    ///</summary>
    public System.Nullable< int > Devaiapp
    { 
      get
      {
        return _devaiapp;
      }

      set
      { 

        _devaiapp = value;
        AddUsedField("devaiapp");
      }
    }
    // End  Devaiapp 
    /* 
     * Table GC_APP_TEMPCTL, Column devairef
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _devairef = default(System.Nullable< int >); 

    /// <summary>
    /// Column devairef, Table GC_APP_TEMPCTL, MEM_COSOHERR_SOH_AI_INDEX
    /// 
    ///</summary>
    public System.Nullable< int > Devairef
    { 
      get
      {
        return _devairef;
      }

      set
      { 

        _devairef = value;
        AddUsedField("devairef");
      }
    }
    // End  Devairef 
    /* 
     * Table GC_APP_TEMPCTL, Column heater_on
     * Not primary key. 
     * Column Type: INTEGER  of used type boolean. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< bool > _heater_on = default(System.Nullable< bool >); 

    /// <summary>
    /// Column heater_on, Table GC_APP_TEMPCTL, MEM_CPPWMONDIG0_PWM_ON
    /// 
    ///</summary>
    public System.Nullable< bool > Heater_on
    { 
      get
      {
        return _heater_on;
      }

      set
      { 

        _heater_on = value;
        // The literal keeps the underscore of the column name, "heater_on", as "application_id"
        // and "sne_master" do.
        AddUsedField("heater_on");
      }
    }
    // End  Heater_on 
    /* 
     * Table GC_APP_TEMPCTL, Column ondiapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _ondiapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column ondiapp, Table GC_APP_TEMPCTL, MEM_DIAPP
    /// 
    ///</summary>
    public System.Nullable< int > Ondiapp
    { 
      get
      {
        return _ondiapp;
      }

      set
      { 

        _ondiapp = value;
        AddUsedField("ondiapp");
      }
    }
    // End  Ondiapp 
    /* 
     * Table GC_APP_TEMPCTL, Column ondiref
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _ondiref = default(System.Nullable< int >); 

    /// <summary>
    /// Column ondiref, Table GC_APP_TEMPCTL, MEM_DIREF
    /// 
    ///</summary>
    public System.Nullable< int > Ondiref
    { 
      get
      {
        return _ondiref;
      }

      set
      { 

        _ondiref = value;
        AddUsedField("ondiref");
      }
    }
    // End  Ondiref 
    /* 
     * Table GC_APP_TEMPCTL, Column tlimit
     * Not primary key. 
     * Column Type: INTEGER  of used type boolean. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< bool > _tlimit = default(System.Nullable< bool >); 

    /// <summary>
    /// Column tlimit, Table GC_APP_TEMPCTL, MEM_LIMDIIN
    /// 
    ///</summary>
    public System.Nullable< bool > Tlimit
    { 
      get
      {
        return _tlimit;
      }

      set
      { 

        _tlimit = value;
        AddUsedField("tlimit");
      }
    }
    // End  Tlimit 
    /* 
     * Table GC_APP_TEMPCTL, Column limdiapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _limdiapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column limdiapp, Table GC_APP_TEMPCTL, MEM_COLIMDIAPP
    /// 
    ///</summary>
    public System.Nullable< int > Limdiapp
    { 
      get
      {
        return _limdiapp;
      }

      set
      { 

        _limdiapp = value;
        AddUsedField("limdiapp");
      }
    }
    // End  Limdiapp 
    /* 
     * Table GC_APP_TEMPCTL, Column limdiref
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _limdiref = default(System.Nullable< int >); 

    /// <summary>
    /// Column limdiref, Table GC_APP_TEMPCTL, MEM_COLIMDIREF
    /// 
    ///</summary>
    public System.Nullable< int > Limdiref
    { 
      get
      {
        return _limdiref;
      }

      set
      { 

        _limdiref = value;
        AddUsedField("limdiref");
      }
    }
    // End  Limdiref 
    /* 
     * Table GC_APP_TEMPCTL, Column ots
     * Not primary key. 
     * Column Type: INTEGER  of used type boolean. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< bool > _ots = default(System.Nullable< bool >); 

    /// <summary>
    /// Column ots, Table GC_APP_TEMPCTL, MEM_OTSDI0_DI
    /// 
    ///</summary>
    public System.Nullable< bool > Ots
    { 
      get
      {
        return _ots;
      }

      set
      { 

        _ots = value;
        AddUsedField("ots");
      }
    }
    // End  Ots 
    /* 
     * Table GC_APP_TEMPCTL, Column otsdiapp
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _otsdiapp = default(System.Nullable< int >); 

    /// <summary>
    /// Column otsdiapp, Table GC_APP_TEMPCTL, MEM_COOTSDIAPP
    /// 
    ///</summary>
    public System.Nullable< int > Otsdiapp
    { 
      get
      {
        return _otsdiapp;
      }

      set
      { 

        _otsdiapp = value;
        AddUsedField("otsdiapp");
      }
    }
    // End  Otsdiapp 
    /* 
     * Table GC_APP_TEMPCTL, Column otsdiref
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _otsdiref = default(System.Nullable< int >); 

    /// <summary>
    /// Column otsdiref, Table GC_APP_TEMPCTL, MEM_COOTSDIREF
    /// 
    ///</summary>
    public System.Nullable< int > Otsdiref
    { 
      get
      {
        return _otsdiref;
      }

      set
      { 

        _otsdiref = value;
        AddUsedField("otsdiref");
      }
    }
    // End  Otsdiref 
    /* 
     * Table GC_APP_TEMPCTL, Column rampable
     * Not primary key. 
     * Column Type: INTEGER  of used type boolean. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< bool > _rampable = default(System.Nullable< bool >); 

    /// <summary>
    /// Column rampable, Table GC_APP_TEMPCTL, CC_RAMP_ENABLE
    /// 
    ///</summary>
    public System.Nullable< bool > Rampable
    { 
      get
      {
        return _rampable;
      }

      set
      { 

        _rampable = value;
        AddUsedField("rampable");
      }
    }
    // End  Rampable 
    /* 
     * Table GC_APP_TEMPCTL, Column equilibrate
     * Not primary key. 
     * Column Type: INTEGER  of used type boolean. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< bool > _equilibrate = default(System.Nullable< bool >); 

    /// <summary>
    /// Column equilibrate, Table GC_APP_TEMPCTL, MEM_COEQUILIBRATE
    /// 
    ///</summary>
    public System.Nullable< bool > Equilibrate
    { 
      get
      {
        return _equilibrate;
      }

      set
      { 

        _equilibrate = value;
        AddUsedField("equilibrate");
      }
    }
    // End  Equilibrate 
    /* 
     * Table GC_APP_TEMPCTL, Column sne_master
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _sne_master = default(System.Nullable< int >); 

    /// <summary>
    /// Column sne_master, Table GC_APP_TEMPCTL, MEM_CPDREMSTER
    /// 
    ///</summary>
    public System.Nullable< int > Sne_master
    { 
      get
      {
        return _sne_master;
      }

      set
      { 

        _sne_master = value;
        AddUsedField("sne_master");
      }
    }
    // End  Sne_master 
    /* 
     * Table GC_APP_TEMPCTL, Column devicemin
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _devicemin = default(System.Nullable< double >); 

    /// <summary>
    /// Column devicemin, Table GC_APP_TEMPCTL, MEM_COHPSOH_DEVICE_MIN
    /// 
    ///</summary>
    public System.Nullable< double > Devicemin
    { 
      get
      {
        return _devicemin;
      }

      set
      { 

        _devicemin = value;
        AddUsedField("devicemin");
      }
    }
    // End  Devicemin 
    /* 
     * Table GC_APP_TEMPCTL, Column devicemax
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _devicemax = default(System.Nullable< double >); 

    /// <summary>
    /// Column devicemax, Table GC_APP_TEMPCTL, MEM_COHPSOH_DEVICE_MAX
    /// 
    ///</summary>
    public System.Nullable< double > Devicemax
    { 
      get
      {
        return _devicemax;
      }

      set
      { 

        _devicemax = value;
        AddUsedField("devicemax");
      }
    }
    // End  Devicemax 
    /* 
     * Table GC_APP_TEMPCTL, Column maxwait
     * Not primary key. 
     * Column Type: INTEGER  of used type int. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< int > _maxwait = default(System.Nullable< int >); 

    /// <summary>
    /// Column maxwait, Table GC_APP_TEMPCTL, MEM_COHPSOH_MAX_WAIT
    /// 
    ///</summary>
    public System.Nullable< int > Maxwait
    { 
      get
      {
        return _maxwait;
      }

      set
      { 

        // Maxwait is an int column while the neighbouring waitdelta is a double. Assigning either
        // marks only its own column.
        _maxwait = value;
        AddUsedField("maxwait");
      }
    }
    // End  Maxwait 
    /* 
     * Table GC_APP_TEMPCTL, Column waitdelta
     * Not primary key. 
     * Column Type: NUMBER  of used type double. 
     * Nullable: True 
     * 
     * Additionally, there might be the following properties 
     */

    private System.Nullable< double > _waitdelta = default(System.Nullable< double >); 

    /// <summary>
    /// Column waitdelta, Table GC_APP_TEMPCTL, MEM_COHPSOH_WAIT_DELTA
    /// 
    ///</summary>
    public System.Nullable< double > Waitdelta
    { 
      get
      {
        return _waitdelta;
      }

      set
      { 

        _waitdelta = value;
        AddUsedField("waitdelta");
      }
    }
    // End  Waitdelta 
    /// <summary>
    /// Diagnostic representation of this instance. 
    /// </summary>
    /// <returns>string with all key - value pairs. </returns>
    public override string ToString()
    {
      // Only the two primary key columns appear, whatever else was set. For example,
      // application_id 12 and id 3 give "DaoGcAppTempctl: application_id=12, id=3, " with a
      // trailing comma and space. Before either setter runs, both print as 0.
      return "DaoGcAppTempctl: application_id=" + _application_id.ToString() + ", id=" + _id.ToString() + ", ";     
    }
  }
  // End DaoGcAppTempctlBase

}
