/*
 * Models one analog output configured in an application as a CSLA child business object whose
 * values live in registered properties. It is either created from a system analog output
 * (Child_Create) or loaded from a data-transfer object (Child_Fetch). It is written through an
 * accessor that Lookup resolves for the parent analyzer's implementation and connection. Its
 * hardware id links it to the matching entry in the analyzer's system analog output list, and that
 * entry is told to refresh its application containment whenever the id changes. The limit
 * reference is stored as an application id and limit id pair. Deletion is deferred:
 * Child_DeleteSelf queues the object on the analyzer, and DoDelete later removes it through the
 * accessor.
 */
using System;
using System.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
  [Serializable]
  public class GcAnalogOutput : GcBusinessBase<GcAnalogOutput>, IDtoGcAppao, IDeferredDeletion, IHasIdentificationTag
  {
    public string IdentificationTag
    {
      // The tag extends the parent application's tag, so an output with Id 7 yields "<application
      // tag>:GcAnalogOutput-7".
      get { return String.Format("{0}:GcAnalogOutput-{1}", ParentApplication.IdentificationTag, Id); }
    }

    public TrainRelation[] TrainRelations
    {
      get { return TrainExtensions.TrainRelations(this); }
    }

    public string TrainAssignments
    {
      get { return TrainExtensions.TrainAssignments(this); }
    }

    public override String ToString()
    {
      return "GcAnalogOutput " + ApplicationId + " " + Id;
    }

    #region Properties

    /// <summary>
    /// Owning application's id; NewGcAnalogOutput sets it after creation, and Child_Fetch loads it
    /// from the dto.
    /// </summary>
    private static readonly PropertyInfo<Int32> applicationIdProperty =
      RegisterProperty<Int32>(typeof (GcAnalogOutput), new PropertyInfo<Int32>("ApplicationId", "ApplicationId"));

    /// <summary>
    /// Identifies the ApplicationId property.
    /// </summary>
    public Int32 ApplicationId
    {
      get { return GetProperty(applicationIdProperty); }
      set { SetProperty(applicationIdProperty, value); }
    }



    private static readonly PropertyInfo<Boolean?> enableProperty = RegisterProperty<Boolean?>(typeof (GcAnalogOutput), new PropertyInfo<Boolean?>("Enable", "Enable"));

    [GcTestProp(min: "0.000", max: "9.000")]
    public Boolean? Enable
    {
      get { return GetProperty(enableProperty); }
      set { SetProperty(enableProperty, value); }
    }



    private static readonly PropertyInfo<string> hardwareIdProperty = RegisterProperty<String>(typeof (GcAnalogOutput), new PropertyInfo<String>("HardwareId", "HardwareId"));

    public String HardwareId
    {
      get { return GetProperty(hardwareIdProperty); }
      set
      {
        // The old id is captured before SetProperty so that both the previously linked and the
        // newly linked system outputs can refresh which applications contain them.
        string prevProp = this.HardwareId;
        string newProp = value;
        SetProperty(hardwareIdProperty, value);
        // Clearing the cache makes HardwareIdDecoded decode the new id on its next read.
        this.hardwareIdDecoded = null;
        RefreshApplicationContainment(prevProp);
        RefreshApplicationContainment(newProp);
      }
    }

    /// <summary>
    /// Finds the system analog output with the given hardware id and asks it to refresh its
    /// application containment; a null or empty id, a missing analyzer or no match does nothing.
    /// </summary>
    private void RefreshApplicationContainment(string prop)
    {
      if (String.IsNullOrEmpty(prop) || ParentAnalyzer == null)
        return;

      var model = ParentAnalyzer.SystemHardware.SystemAnalogOutputList.FirstOrDefault(p => p.HardwareId == prop);

      if (model != null)
        model.RefreshApplicationContainment();
    }

    private static readonly PropertyInfo<Double?> fullScaleProperty = RegisterProperty<Double?>(typeof (GcAnalogOutput), new PropertyInfo<Double?>("FullScale", "FullScale"));

    [GcTestProp(min: "0.000", max: "9.000")]
    public Double? FullScale
    {
      get { return GetProperty(fullScaleProperty); }
      set { SetProperty(fullScaleProperty, value); }
    }

    /// <summary>
    /// Cached decoding of HardwareId; it is not undoable or serialized, and the HardwareId setter
    /// clears it so it is rebuilt from the new id on the next read.
    /// </summary>
    [NotUndoable] [NonSerialized] private HardwareIdDecoder hardwareIdDecoded;

    public HardwareIdDecoder HardwareIdDecoded
    {
      get
      {
        // Built lazily, so an object whose cache was cleared by the HardwareId setter rebuilds it
        // here from the current id.
        if (this.hardwareIdDecoded == null)
        {
                    this.hardwareIdDecoded = new HardwareIdDecoder(this.HardwareId);
        }
        return this.hardwareIdDecoded;
      }
    }

    /// <summary>
    /// Resolves the system analog output with the same hardware id in the parent analyzer; returns
    /// null when there is no analyzer or no entry matches.
    /// </summary>
    public GcSystemAnalogOutput System
    {
      get
      {
        GcAnalyzer analyzer = this.ParentAnalyzer;
        if (analyzer != null)
        {
          return analyzer.SystemHardware.SystemAnalogOutputList.FirstOrDefault(p => p.HardwareId == this.HardwareId);
        }
        else return null;
      }
    }
    private static readonly PropertyInfo<Int32> idProperty = RegisterProperty<Int32>(typeof (GcAnalogOutput), new PropertyInfo<Int32>("Id", "Id"));

    public Int32 Id
    {
      get { return GetProperty(idProperty); }
      set { SetProperty(idProperty, value); }
    }


    /// <summary>
    /// The limit is held as two integers, its application id and its own id, instead of an object
    /// reference, and 0 stands for no limit.
    /// </summary>
    private static readonly PropertyInfo<Int32> limitIdProperty = RegisterProperty<Int32>(typeof (GcAnalogOutput), new PropertyInfo<Int32>("LimitId"));
    private static readonly PropertyInfo<Int32> limitAppProperty = RegisterProperty<Int32>(typeof (GcAnalogOutput), new PropertyInfo<Int32>("LimitApp"));

    public GcLimit Limit
    {
      get
      {
        GcLimit limit = null;
        var ai = ReadProperty<Int32>(limitAppProperty);
        var id = ReadProperty<Int32>(limitIdProperty);
        // The limit is looked up only when both values are nonzero, through the application with
        // id ai and that application's LimitList; the result is null if the found entry is not a
        // GcLimit.
        if (id != 0 && ai != 0)
        {
          var ga = this.ParentAnalyzer.GetApplicationById(ai);
          var base1 = ga.LimitList.FindById(id);
          limit = base1 as GcLimit;
        }
        return limit;
      }
      set
      {
        // Assigning a limit stores its ApplicationId and Id; assigning null stores 0 in both,
        // which the getter, LimitApp and LimitRef treat as no limit.
        if (value != null)
        {
          SetProperty(limitAppProperty, value.ApplicationId);
          SetProperty(limitIdProperty, value.Id);
        }
        else
        {
          SetProperty(limitAppProperty, 0);
          SetProperty(limitIdProperty, 0);
        }
      }
    }

    /// <summary>
    /// Turns the stored 0 back into null, mirroring Child_Fetch, which maps a null dto value to 0.
    /// </summary>
    public Int32? LimitApp
    {
      get
      {
        var result = ReadProperty<Int32>(limitAppProperty);
        return result == 0 ? null : (Int32?) result;
      }
    }

    public Int32? LimitRef
    {
      get
      {
        var result = ReadProperty<Int32>(limitIdProperty);

        return result == 0 ? null : (Int32?) result;
      }
    }

    private static readonly PropertyInfo<string> nameProperty = RegisterProperty<String>(typeof (GcAnalogOutput), new PropertyInfo<String>("Name", "Name"));

    [GcTestProp(min: "0.000", max: "9.000")]
    public String Name
    {
      get { return GetProperty(nameProperty); }
      set { SetProperty(nameProperty, value); }
    }

    private static readonly PropertyInfo<String> unitTextProperty = RegisterProperty<String>(typeof (GcAnalogOutput), new PropertyInfo<String>("UnitText", "UnitText"));

    [GcTestProp(min: "0.000", max: "9.000")]
    public String UnitText
    {
      get { return GetProperty(unitTextProperty); }
      set { SetProperty(unitTextProperty, value); }
    }

    private static readonly PropertyInfo<Double?> setPointProperty = RegisterProperty<Double?>(typeof(GcAnalogOutput), new PropertyInfo<Double?>("SetPoint", "SetPoint"));
    public Double? SetPoint
    {
      get { return GetProperty(setPointProperty); }
      set { SetProperty(setPointProperty, value); }
    }

    private static readonly PropertyInfo<Double?> zeroProperty = RegisterProperty<Double?>(typeof (GcAnalogOutput), new PropertyInfo<Double?>("Zero", "Zero"));

    [GcTestProp(min: "0.000", max: "9.000")]
    public Double? Zero
    {
      get { return GetProperty(zeroProperty); }
      set { SetProperty(zeroProperty, value); }
    }

    /// <summary>
    /// Registered through a lambda, so the property name is taken from the member itself.
    /// </summary>
    private static readonly PropertyInfo<Boolean?> useStartupValueProperty = RegisterProperty<Boolean?>(c => c.UseStartupValue);

    public Boolean? UseStartupValue
    {
      get { return GetProperty(useStartupValueProperty); }
      set { SetProperty(useStartupValueProperty, value); }
    }

    private static readonly PropertyInfo<Double?> startupValueProperty = RegisterProperty<Double?>(c => c.StartupValue);

    public Double? StartupValue
    {
      get { return GetProperty(startupValueProperty); }
      set { SetProperty(startupValueProperty, value); }
    }

    public Boolean SupportsIoStartUp
    {
      // Reads the analyzer's capabilities, so ParentAnalyzer must be set before this is used.
      get { return ParentAnalyzer.Capabilities.Capabilities.SupportsIoStartUp; }
    }

    public GcAnalogOutputState State
    {
      // The state is looked up on the analyzer by the pair ApplicationId and Id, so changing
      // either points to a different state.
      get { return ParentAnalyzer.GetAnalogOutputState(this.ApplicationId, this.Id); }
    }

    #endregion

    #region Create and Fetch

    /// <summary>
    /// FetchChild runs Child_Fetch with the analyzer and the dto; the list argument is not passed
    /// on.
    /// </summary>
    internal static GcAnalogOutput BuildAnalogOutput(GcAnalyzer analyzer, GcAnalogOutputList gcAppao,
                                                     IDtoGcAppao dto)
    {
      return DataPortal.FetchChild<GcAnalogOutput>(analyzer, dto);
    }

    /// <summary>
    /// CreateChild runs Child_Create, and ApplicationId is then assigned through its setter because
    /// Child_Create does not load it.
    /// </summary>
    public static GcAnalogOutput NewGcAnalogOutput(GcAnalyzer analyzer, GcSystemAnalogOutput element,
                                                   GcApplication application)
    {
      var temp = DataPortal.CreateChild<GcAnalogOutput>(analyzer, element);
      temp.ApplicationId = application.Id;
      return temp;
    }

    #endregion

    #region Business rules

    /// <summary>
    /// Both rules are keyed to the Id property and are checked when Id changes.
    /// </summary>
    protected override void AddBusinessRules()
    {
      base.AddBusinessRules();
      ValidationRules.AddRule<GcAnalogOutput>(NoDuplicateIds, new RuleArgs(idProperty));
      ValidationRules.AddRule<GcAnalogOutput>(ExcludedIds, new RuleArgs(idProperty));
    }

    /// <summary>
    /// Fails for ids of 0 or less and for ids 101 through 499 inclusive; for example 100 and 500
    /// pass, while 0 and 101 fail. The description is set only on failure.
    /// </summary>
    private static bool ExcludedIds<T>(T target, RuleArgs e) where T : GcAnalogOutput
    {
      var retBool = true;
      var id = target.ReadProperty(idProperty);
      if (id > 0)
      {
        if (id >= 101 && id <= 499)
        {
          retBool = false;
        }
      }
      else
      {
        retBool = false;
      }
      if (!retBool)
        e.Description = MessageBuilder.BuildMessage("steValidation_HardwareIO_IdMayNotBeInRange",
                                                    "Id must be greater 0 and it is recommended to not be in range of 101 to 499");
      return retBool;
    }

    /// <summary>
    /// Compares the id with every sibling in the parent list, skipping the target itself by
    /// reference. An Id of 0 fails, and without a parent list the rule passes.
    /// </summary>
    private static bool NoDuplicateIds<T>(T target, RuleArgs e) where T : GcAnalogOutput
    {
      var retBool = true;
      var parent = (GcAnalogOutputList) (object) target.Parent;
      if (parent != null)
      {
        var id = target.ReadProperty(idProperty);
        if (id != 0)
        {
          foreach (var aopp in parent)
          {
            if (aopp.Id == id && !ReferenceEquals(aopp, target))
            {
              retBool = false;
              break;
            }
          }
        }
        else
        {
          retBool = false;
        }
      }
      if (!retBool)
        e.Description = MessageBuilder.BuildMessage("steValidation_Hardware_IdMustBeUnique", "Id must be unique");
      return retBool;
    }

    #endregion

    /// <summary>
    /// Id and Name come from the decoder's proposals for the system output's hardware id, with Zero
    /// defaulting to 0.0 and FullScale to 100.0. LoadProperty is used so the values are set without
    /// going through the setters and their side effects.
    /// </summary>
    protected void Child_Create(GcAnalyzer analyzer, GcSystemAnalogOutput element)
    {
      EH eh = new EH(Logging.GetInstance());
      this.ParentAnalyzer = analyzer;
      HardwareIdDecoder decoder = new HardwareIdDecoder(element.HardwareId);
      this.LoadProperty(hardwareIdProperty, element.HardwareId);
      this.LoadProperty(idProperty, decoder.ProposedId);
      this.LoadProperty(nameProperty, decoder.ProposedName);
      this.LoadProperty(zeroProperty, 0.0);
      this.LoadProperty(fullScaleProperty, 100.0);
      eh.Exit();
    }

    protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcAppao dto)
    {
      EH eh = new EH(Logging.GetInstance());
      eh.Check_NotNull(dto, "dto was null");
      this.ParentAnalyzer = analyzer;
      this.MarkAsChild();
      this.LoadProperty(applicationIdProperty, dto.ApplicationId);
      this.LoadProperty(idProperty, dto.Id);
      this.LoadProperty(nameProperty, dto.Name);
      this.LoadProperty(enableProperty, dto.Enable);
      this.LoadProperty(hardwareIdProperty, dto.HardwareId);
      // The cache is filled directly, because the HardwareId setter, which would clear it and
      // refresh containment, is bypassed by LoadProperty.
      hardwareIdDecoded = new HardwareIdDecoder(dto.HardwareId);
      this.LoadProperty(unitTextProperty, dto.UnitText);
      this.LoadProperty(setPointProperty, dto.SetPoint);
      this.LoadProperty(zeroProperty, dto.Zero);
      this.LoadProperty(fullScaleProperty, dto.FullScale);
      // Null limit values from the dto become 0, the marker for no limit.
      this.LoadProperty(limitAppProperty, dto.LimitApp ?? 0);
      this.LoadProperty(limitIdProperty, dto.LimitRef ?? 0);
      // Null startup settings become false and 0.0, so fetched objects never hold null here, while
      // newly created ones do until these values are set.
      this.LoadProperty(useStartupValueProperty, dto.UseStartupValue ?? false);
      this.LoadProperty(startupValueProperty, dto.StartupValue ?? 0.0);
      eh.Exit();
    }

    
    /// <summary>
    /// Resolves the accessor for the analyzer's implementation, hands it the analyzer's connection
    /// and passes this object itself, which implements IDtoGcAppao, as the data to write.
    /// </summary>
    protected void Child_Update()
    {
      EH eh = new EH(Logging.GetInstance());
      IDtoGcAppaoAccessor dao = (IDtoGcAppaoAccessor) Lookup.CreateObject(typeof (IDtoGcAppaoAccessor),
                                                                          this.ParentAnalyzer.Implementation);
      dao.SetConnection(this.ParentAnalyzer.GetConnection());
      dao.UpdateObject(this);
      eh.Exit();
    }

    /// <summary>
    /// Follows the same accessor steps as Child_Update but inserts the row.
    /// </summary>
    protected void Child_Insert()
    {
      EH eh = new EH(Logging.GetInstance());
      IDtoGcAppaoAccessor dao = (IDtoGcAppaoAccessor) Lookup.CreateObject(typeof (IDtoGcAppaoAccessor),
                                                                          this.ParentAnalyzer.Implementation);
      dao.SetConnection(this.ParentAnalyzer.GetConnection());
      dao.InsertObject(this);
      eh.Exit();
    }

    /// <summary>
    /// Nothing is removed here; the analyzer keeps the object in a queue and DoDelete performs the
    /// actual deletion.
    /// </summary>
    protected void Child_DeleteSelf()
    {
      this.ParentAnalyzer.AddForDeferredDeletion(this);
    }

    /// <summary>
    /// Runs the accessor delete for this object using the analyzer's implementation and connection,
    /// like Child_Update and Child_Insert.
    /// </summary>
    public void DoDelete()
    {
      EH eh = new EH(Logging.GetInstance());
      IDtoGcAppaoAccessor dao = (IDtoGcAppaoAccessor) Lookup.CreateObject(typeof (IDtoGcAppaoAccessor),
                                                                          this.ParentAnalyzer.Implementation);
      dao.SetConnection(this.ParentAnalyzer.GetConnection());
      dao.DeleteObject(this);
      eh.Exit();
    }

    /// <summary>
    /// A constant 60 reported through IDeferredDeletion.
    /// </summary>
    public int DeleteOrder
    {
      get { return 60; }
    }
  }
}
