/*
 * Represents one system digital output of an analyzer as a CSLA child business object. Instances
 * come from CreateObject, which gives fresh defaults through Child_Create, or from
 * BuildSystemDigitalOutput, which loads a DTO through Child_Fetch. Updates, inserts and deletes go
 * through an IDtoGcSysDoAccessor resolved for the parent analyzer's implementation and connection.
 * Two lazy caches sit beside the CSLA properties: a decoded form of HardwareId, which the
 * HardwareId setter clears, and a list of the ids of applications that use an output with the same
 * HardwareId, built on first use by scanning the analyzer's applications. A validation rule fails
 * when a hardware id occurs more than once in the parent list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

using Csla;
using Csla.Core;
using Csla.Validation;


namespace Siemens.MelveTra.GC.Model
{
  /// <summary>
  /// System digital output
  /// </summary>
  [Serializable]
  public class GcSystemDigitalOutput : 
    GcBusinessBase<GcSystemDigitalOutput> , 
    IDtoGcSysDo,
    IHasIdentificationTag,
    IInternalSystemHardwareElement,
    ISystemHardwareElement
  {

    #region Identification tag
    public string IdentificationTag
    {
      get
      {
        // With an analyzer tag "GC1" and hardware id "3.1", the result is
        // "GC1:GcSystemDigitalOutput-3.1".
        return string.Format("{0}:GcSystemDigitalOutput-{1}", ParentAnalyzer.IdentificationTag, this.HardwareId);
      }
    }

    #endregion



    #region Business Properties and Methods

    public int? Adhref
    {
      get
      {
        return GetProperty(adhrefProperty);
      }
      // wird nur intern gesetzt
    }

    /// <summary>
    /// A null value means not loaded yet, so the next getApplicationIdList call rebuilds the list;
    /// Child_Fetch resets it to null.
    /// </summary>
    private List<int> _applicationIdList = null;

    /// <summary>
    /// Because this field is NonSerialized, it is null after deserialization, and HardwareIdDecoded
    /// rebuilds it on demand.
    /// </summary>
    [NonSerialized]
    [NotUndoable]
    private HardwareIdDecoder hardwareIdDecoded;

    [NonSerialized]
    [NotUndoable]
    private GcAnalyzer __analyzer;

    /// <summary>
    /// The first call scans the analyzer's applications; later calls return the same list instance,
    /// so AddApplicationIdToList changes the cached list in place.
    /// </summary>
    private List<int> getApplicationIdList()
    {
      if (_applicationIdList == null)
      {
        _applicationIdList = fetchApplicationIdList();
      }
      return _applicationIdList;
    }

    /// <summary>
    /// Triggers the application scan if the cache is still empty.
    /// </summary>
    public bool IsUsedInApplication(int appId)
    {
      return SystemHardwareUtils.IsInList(getApplicationIdList(), appId);
    }

    /// <summary>
    /// Loads the cache first if needed, then raises change notifications for the two string
    /// properties derived from it so bound views refresh.
    /// </summary>
    internal void AddApplicationIdToList(int appId)
    {
      SystemHardwareUtils.AddIdToList(getApplicationIdList(), appId);
      OnPropertyChanged("ApplicationNames");
      OnPropertyChanged("ApplicationIds");
  
    }

    /// <summary>
    /// Unlike getApplicationIdList, this always rescans and replaces the cache, for use after
    /// applications changed.
    /// </summary>
    public void RefreshApplicationContainment()
    {
      _applicationIdList = fetchApplicationIdList();
      OnPropertyChanged("ApplicationNames");
      OnPropertyChanged("ApplicationIds");
    }

    public string ApplicationIds
    {
      // Built from the cached list on every read; nothing is stored.
      get { return SystemHardwareUtils.GetListOfApplicationIdsAsString(getApplicationIdList(), this.ParentAnalyzer); }
    }

    public string ApplicationNames
    {
      get { return SystemHardwareUtils.GetListOfApplicationNamesAsString(getApplicationIdList(), this.ParentAnalyzer); }
    }

    public string HardwareId
    {
      get
      {
        return GetProperty(hrdwrIdProperty);
      }
      set
      {
        SetProperty(hrdwrIdProperty, value);
        // Dropping the decoded copy makes the next HardwareIdDecoded read decode the new id rather
        // than the old one.
        hardwareIdDecoded = null;
      }
    }

    /// <summary>
    /// The HardwareId, decoded
    /// </summary>
    public HardwareIdDecoder HardwareIdDecoded
    {
      get
      {
        if (hardwareIdDecoded == null)
        {
          // Decoded from the current HardwareId and kept until the HardwareId setter clears it.
          hardwareIdDecoded = new HardwareIdDecoder(this.HardwareId);
        }
        return hardwareIdDecoded;
      }
    }

    

    [GcTestProp("0.000", "9.000")]
    public int? PulseDuration
    {
      get
      {
        return GetProperty(pulseDurationProperty);
      }
      set
      {
        SetProperty(pulseDurationProperty, value);
      }
    }


    public IoPulsePolarity PulsePolarityNeg
    {
      get
      {
        return GetProperty(pulsePolarityNegProperty);
      }
      set
      {
        SetProperty(pulsePolarityNegProperty, value);
      }
    }



    public int? Scanrate
    {
      get
      {
        return GetProperty(scanrateProperty);
      }
      set
      {
        SetProperty(scanrateProperty, value);
      }
    }

    /// <summary>
    /// Some digital outputs do not support scanrate change (on the final destination); this property
    /// provides info about this
    /// </summary>
    public bool SupportsScanrate
    {
      get
      {
        // An AdhOptichrom output supports scanrate whatever its hardware id; for any other type,
        // the decoded id's IsRemote flag decides.
        if (Type == IoType.AdhOptichrom)
        {
          return true;
        }
        else
        {

          if (HardwareIdDecoded != null)
          {
            return HardwareIdDecoded.IsRemote;
          }
          else
          {
            return false;
          }
        }
      }
    }





    public IoType Type
    {
      get
      {
        return GetProperty(typeProperty);
      }
      set
      {
        SetProperty(typeProperty, value);
      }
    }

    public IoStatus Status
    {
      get
      {
        return GetProperty(statusProperty);
      }
      // wird nur intern gesetzt
    }



    public bool? Value
    {
      get
      {
        return GetProperty(valueProperty);
      }
      set
      {
        SetProperty(valueProperty, value);
      }
    }
    /// <summary>
    /// Flag, that indicates, that the digital output supports write value
    /// (It is not enough to have IsDummy = true, because massflow controllers will return 
    /// read only objects with this flag
    /// </summary>
    public bool SupportsWriteValue
    {
      get
      {
        // only dummy is ok
        return this.HardwareIdDecoded.IsDummy;
        
      }
    }

    public bool? Exclusive
    {
      get
      {
        return GetProperty(exclusiveProperty);
      }
      set
      {
        SetProperty(exclusiveProperty, value);
      }
    }

    public DateTime? Timestamp
    {
      get
      {
        return GetProperty(timestampProperty);
      }
      set
      {
        SetProperty(timestampProperty, value);
      }
    }

    public bool SupportsTimestamp
    {
      get
      {
        // Taken from the parent analyzer's capabilities, so every output of one analyzer gives the
        // same answer.
        return ParentAnalyzer.Capabilities.Capabilities.SupportsTimestamp;
      }
    }

   




    #endregion

    #region Business Rules
    protected override void AddBusinessRules()
    {
      base.AddBusinessRules();

      ValidationRules.AddRule(
        (GcSystemDigitalOutput obj, RuleArgs args) =>
        {
          bool res = true;
          // When ParentObject is not a list of this type, for example on a standalone object, the
          // rule passes.
          IList<GcSystemDigitalOutput> parent = obj.ParentObject as IList<GcSystemDigitalOutput>;
          if (parent != null)
          {
            // The count includes obj itself, so a value of at most 1 means unique; two outputs
            // both with id "X" give a count of 2 and each fails. Ids are compared with string ==,
            // so two null ids also count as duplicates.
            res = parent.Count(x => x.HardwareId == obj.HardwareId) <= 1;
            if (!res)
            {
              args.Description = "Duplicate id error";
            }
          }
          return res;
        }      
        , new RuleArgs(hrdwrIdProperty));
     

    }
    /// <summary>
    /// The duplicate-id rule reads sibling objects, so its result can change without this object's
    /// own properties changing; callers can rerun it here.
    /// </summary>
    public void ValidationCheckRules()
    {
      this.ValidationRules.CheckRules();
    }
    #endregion

    #region Factory Methods
    /// <summary>
    /// Constructor
    /// </summary>
    private GcSystemDigitalOutput()
    { /* require use of factory methods */ }

    /// <summary>
    /// Tells if the system hardware component is really controller owned (and not a predefined board)
    /// </summary>
    public bool IsControllerOwned()
    {
      // Uses the lazily decoded id, so the first call may decode HardwareId.
      return HardwareIdDecoder.IsControllerOwned(HardwareIdDecoded);
    }


    internal static GcSystemDigitalOutput BuildSystemDigitalOutput(GcAnalyzer analyzer, GcSystemDigitalOutputList gcSysDo, IDtoGcSysDo dto)
    {
      // DataPortal.FetchChild routes to Child_Fetch(analyzer, dto).
      return DataPortal.FetchChild<GcSystemDigitalOutput>(analyzer, dto);
    }
 

    /// <summary>
    /// Factory Method - use to instantiate new instances
    /// </summary>
    /// <param name="gcAnalyzer">The analyzer of the instance</param>
    /// <param name="hardwareId">The hardware id of the instance</param>
    /// <param name="type">The type of the instance</param>
    public static GcSystemDigitalOutput CreateObject(GcAnalyzer gcAnalyzer, string hardwareId, IoType type)
    {
      // DataPortal.CreateChild routes to Child_Create with these three arguments.
      return DataPortal.CreateChild<GcSystemDigitalOutput>(gcAnalyzer, hardwareId, type);
    }

    #endregion


    #region DataPortal

    /// <summary>
    /// DataPortal call to create an Object
    /// </summary>
    /// <param name="analyzer">analyzer of the Object</param>
    /// <param name="hardwareId">hardware id of the Object</param>
    /// <param name="type">type of the Object</param>
    protected void Child_Create(GcAnalyzer analyzer, string hardwareId, IoType type)
    {
      const string ModuleName = "GcSysDo";

      EH eh;
      Logging cslog = Logging.GetInstance();

      eh = new EH(cslog);
      // ParentAnalyzer must be set here, because Child_Update, Child_Insert and Child_DeleteSelf
      // use it to resolve their accessor and connection.
      ParentAnalyzer = analyzer;
      LoadProperty(typeProperty, type);
      LoadProperty(hrdwrIdProperty, hardwareId);
      // New outputs start as non-exclusive with scanrate 0; the other properties keep their
      // defaults.
      LoadProperty(exclusiveProperty, false);
      LoadProperty(scanrateProperty, 0);
     
      // The decoder is built directly, because LoadProperty bypasses the HardwareId setter.
      hardwareIdDecoded = new HardwareIdDecoder(hardwareId);
      string moduleId = hardwareIdDecoded.ModuleId;


      eh.Exit();
    }

    /// <summary>
    /// DataPortal call to fetch an existing IDtoGcSysDo
    /// </summary>
    /// <param name="analyzer">analyzer</param>
    /// <param name="dto">Template</param>
    protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcSysDo dto)
    {
      const string ModuleName = "GcSysDo";

      EH eh;
      Logging cslog = Logging.GetInstance();

      eh = new EH(cslog);
      // Checked before any DTO member is read.
      eh.Check_NotNull(dto, "dto was null");
      LoadProperty(hrdwrIdProperty, dto.HardwareId);
      // LoadProperty does not go through the HardwareId setter, so the decoded cache is rebuilt
      // here from the DTO's id.
      hardwareIdDecoded = new HardwareIdDecoder(dto.HardwareId);
      LoadProperty(typeProperty, dto.Type);
      LoadProperty(valueProperty, dto.Value);
      LoadProperty(statusProperty, dto.Status);
      LoadProperty(pulseDurationProperty, dto.PulseDuration);

      LoadProperty(pulsePolarityNegProperty, dto.PulsePolarityNeg);
      LoadProperty(scanrateProperty, dto.Scanrate);
      LoadProperty(timestampProperty, dto.Timestamp);

      LoadProperty(exclusiveProperty, dto.Exclusive);

      // Forces the application list to be rebuilt from current applications on first use after a
      // reload.
      _applicationIdList = null; // not loaded yet
      // Rules run once after every field is loaded, so the object's broken-rule state is known
      // right after the fetch.
      ValidationRules.CheckRules();
      this.__analyzer = analyzer;
      eh.Exit();
    }

    /// <summary>
    /// DataPortal call to Update an object
    /// </summary>
    private void Child_Update()
    {
      // The accessor is resolved on each call from the analyzer's Implementation, and its
      // connection is set before UpdateObject receives this object, which implements IDtoGcSysDo,
      // as its DTO.
      IDtoGcSysDoAccessor idto = (IDtoGcSysDoAccessor)Lookup.CreateObject(typeof(IDtoGcSysDoAccessor), ParentAnalyzer.Implementation);
      idto.SetConnection(ParentAnalyzer.GetConnection());
      idto.UpdateObject(this);

    }

    /// <summary>
    /// DataPortal call to create an object
    /// </summary>
    private void Child_Insert()
    {
      // Same resolution as Child_Update; the object itself is passed as the DTO to insert.
      IDtoGcSysDoAccessor idto = (IDtoGcSysDoAccessor)Lookup.CreateObject(typeof(IDtoGcSysDoAccessor), ParentAnalyzer.Implementation);
      idto.SetConnection(ParentAnalyzer.GetConnection());
      idto.InsertObject(this);
    }


    /// <summary>
    /// DataPortal call to delete an object
    /// </summary>
    private void Child_DeleteSelf()
    {
      // Same resolution as Child_Update; the object itself is passed as the DTO to delete.
      IDtoGcSysDoAccessor idto = (IDtoGcSysDoAccessor)Lookup.CreateObject(typeof(IDtoGcSysDoAccessor), ParentAnalyzer.Implementation);
      idto.SetConnection(ParentAnalyzer.GetConnection());
      idto.DeleteObject(this);
    }

    #endregion

    #region private methods


    private List<int> fetchApplicationIdList()
    {
      List<int> appIds = checkSystemDigitalOutputForApplicationId(this.ParentAnalyzer);
      return appIds;
    }

    /// <summary>
    /// An application counts when any output in its ApplicationHardware.DigitalOutputList has this
    /// object's HardwareId; Contains keeps each id only once. For example, two matching outputs in
    /// application 4 and one in application 7 give [4, 7]. Each call walks every output of every
    /// application.
    /// </summary>
    private List<int> checkSystemDigitalOutputForApplicationId(GcAnalyzer analyzer)
    {
      List<int> res = new List<int>();

      GcApplicationInfoList aiList = analyzer.ApplicationInfoList;
      GcApplication app;

      foreach (GcApplicationInfo ai in aiList)
      {
        app = ai.Application;
        foreach (GcDigitalOutput aDo in app.ApplicationHardware.DigitalOutputList)
        {
          if (aDo.HardwareId == this.HardwareId && !res.Contains(aDo.ApplicationId))
          {
            res.Add(aDo.ApplicationId);
          }
        }
      } 
      return res;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Property metadata is registered once per type; the name strings for the pulse properties
    /// differ from their C# property names.
    /// </summary>
    private static PropertyInfo<int?> adhrefProperty = RegisterProperty<int?>(typeof(GcSystemDigitalOutput), new PropertyInfo<int?>("Adhref", "Adhref"));
    private static PropertyInfo<string> hrdwrIdProperty = RegisterProperty<string>(typeof(GcSystemDigitalOutput), new PropertyInfo<string>("HardwareId", "HardwareId"));
    private static PropertyInfo<int?> pulseDurationProperty = RegisterProperty<int?>(typeof(GcSystemDigitalOutput), new PropertyInfo<int?>("Pulse_duration", "Pulse_duration"));
    private static PropertyInfo<IoPulsePolarity> pulsePolarityNegProperty = RegisterProperty<IoPulsePolarity>(typeof(GcSystemDigitalOutput), new PropertyInfo<IoPulsePolarity>("Pulse_polarity_neg", "Pulse_polarity_neg"));
    private static PropertyInfo<int?> scanrateProperty = RegisterProperty<int?>(typeof(GcSystemDigitalOutput), new PropertyInfo<int?>("Scanrate", "Scanrate"));
    private static PropertyInfo<IoType> typeProperty = RegisterProperty<IoType>(typeof(GcSystemDigitalOutput), new PropertyInfo<IoType>("Type", "Type"));
    private static PropertyInfo<IoStatus> statusProperty = RegisterProperty<IoStatus>(typeof(GcSystemDigitalOutput), new PropertyInfo<IoStatus>("Status", "Status"));
    private static PropertyInfo<bool?> valueProperty = RegisterProperty<bool?>(typeof(GcSystemDigitalOutput), new PropertyInfo<bool?>("Value", "Value"));
    private static PropertyInfo<bool?> exclusiveProperty = RegisterProperty<bool?>(typeof(GcSystemDigitalOutput), new PropertyInfo<bool?>("Exclusive", "Exclusive"));
    private static PropertyInfo<DateTime?> timestampProperty = RegisterProperty<DateTime?>(typeof(GcSystemDigitalOutput), new PropertyInfo<DateTime?>("Timestamp", "Timestamp"));
    #endregion
  }
}
