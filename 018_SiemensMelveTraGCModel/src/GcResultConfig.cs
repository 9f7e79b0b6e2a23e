namespace Siemens.MelveTra.GC.Model
{
  using System;
  using System.ComponentModel;
  using System.Linq;

  using Csla;
  using Csla.Validation;

  using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
  using Siemens.MelveTra.GC.CommonUtilities;

  /// <summary>
  /// GcResultConfig business object (<see cref="GcResultConfig"/>).
  /// This is a generated <see cref="GcResultConfig"/> business object.
  /// </summary>
  [Serializable]
  public class GcResultConfig : GcBusinessBase<GcResultConfig>, IDtoGcResultConfig, ICopyPasteEncode, IDeferredDeletion, IHasIdentificationTag
  {
    #region Business Methods

    #region IHasIdentificationTag
    /// <summary>see IHasIdentificationTag</summary>
    public string IdentificationTag { get { return String.Format("{0}:GcResultConfig-{1}-{2}", ParentApplication.IdentificationTag, StreamId, Id); } }
    #endregion

    #region ICopyPasteEncode required Interface methods
    /// <summary>
    /// Encode the relevant information into a object for data transport
    /// </summary>
    /// <returns> </returns>
    public object EncodeToObject()
    {
      // Strings get better stuffed into Xml.  
      var encoded = Name;
      // Only the name travels through copy and paste; all other settings come from the item the
      // paste is applied to.
      return encoded;
    }

    /// <summary>
    /// Set the Value of an existing property based on the object provided.
    /// </summary>
    /// <param name="input">Information in an object about what the value should be.</param>
    void UpdateFromObject(object input)
    {
      // Strings get better stuffed into Xml.  
      Name = input.ToString();
    }

    /// <summary>Creates a proper instance of this object from the context and input provided from an object</summary>
    /// <param name="context">An instance of GcResultConfig that is the parent holder for this instance</param>
    /// <param name="input">Content to build the ResultConfig from</param>
    /// <returns>Fully populated instance of this object (not <see cref="GcBusinessBase{GcResultConfig}.IsNew"/>) or default</returns>
    public static object CreateFromObject(object context, object input)
    {
      // Any context that is not a GcResultConfig yields null rather than an exception.
      var self = context as GcResultConfig;
      if (self != null)
      {
        var p = self.Parent as GcResultConfigList;
        GcResultConfig newItem = null;
        if (p != null)
        {
          // The pasted item is created in the same list with the source item's stream and Id; only
          // the name is then copied from the clipboard content.
          newItem = p.AddItem(self.StreamId, self.Id);
        }

        // Returns null when the context has no GcResultConfigList parent or the list refuses the
        // new item, so callers must handle a null result.
        if (newItem != null)
          newItem.UpdateFromObject(input);
        return newItem;
      }
      return null;
    }
    #endregion

    /// <summary>Override Default introspects the type, name, and id</summary>
    /// <returns>
    /// Gets a string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      // A null name is shown as "(null)" so the text stays readable in logs.
      return string.Format("{0} {1} ({2})", Id, Name ?? "(null)", base.ToString());
    }

    #endregion // Business Methods

    #region Properties and Methods
    #region Properties
    /// <summary> 
    /// Gets the GC-1N Application ID. 
    /// </summary>
    public int ApplicationId { get { return ParentApplication.Id; } }
    /// <summary>
    /// Maintains metadata about <see cref="StreamId"/> property.
    /// </summary>
    private static readonly PropertyInfo<int> streamIdProperty = RegisterProperty<int>(p => p.StreamId);

    /// <summary> 
    /// Gets or sets the Stream Id. 
    /// </summary>
    /// <value>The Stream id.</value>
    public int StreamId
    {
      get { return GetProperty(streamIdProperty); }
      set { SetProperty(streamIdProperty, value); }
    }

    /// <summary> 
    /// Gets the Stream. 
    /// </summary>
    public GcStream Stream
    {
      get
      {
        // Looks the stream up by Id on every read; if no stream has that Id the lookup decides the
        // result.
        return ParentApplication != null ?
          ParentApplication.StreamList.GetStreamById(this.StreamId) :
          null;
      }
    }

    /// <summary>
    /// Maintains metadata about <see cref="Id"/> property.
    /// </summary>
    private static readonly PropertyInfo<int> idProperty = RegisterProperty<int>(p => p.Id);

    /// <summary> 
    /// Gets or sets the Id. 
    /// </summary>
    public int Id
    {
      get { return GetProperty(idProperty); }
      set { SetProperty(idProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="PeakId"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> peakIdProperty = RegisterProperty<int?>(p => p.PeakId);

    /// <summary> 
    /// Gets or sets the PK Id for linking results. 
    /// </summary>
    public int? PeakId
    {
      get { return GetProperty(peakIdProperty); }
      set { SetProperty(peakIdProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="ResultType"/> property.
    /// </summary>
    private static readonly PropertyInfo<ResultType> resultTypeProperty = RegisterProperty<ResultType>(p => p.ResultType);

    /// <summary> 
    /// Gets or sets the Type of result this object is: Peak, Calc, Error, Timer, State, Parameter, AI, 2nd Stream?. 
    /// </summary>
    public ResultType ResultType
    {
      get { return GetProperty(resultTypeProperty); }
      set { SetProperty(resultTypeProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="MethodId"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> methodIdProperty = RegisterProperty<int?>(p => p.MethodId);

    /// <summary> 
    /// Gets or sets the Method Id that is the Parent Object. 
    /// </summary>
    public int? MethodId
    {
      get { return GetProperty(methodIdProperty); }
      protected set { SetProperty(methodIdProperty, value); }
    }

    /// <summary> 
    /// Gets the Method ID that is the parent Object. 
    /// </summary>
    public GcMethodInfo Method
    {
      get
      {
        // Returns null when there is no parent application or no method Id, without calling the
        // list.
        return ParentApplication != null && (this.MethodId != null)
          ? ParentApplication.MethodList.GetMethodById(MethodId.Value)
          : null;
      }
    }

    /// <summary>
    /// Maintains metadata about <see cref="Channel"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> channelProperty = RegisterProperty<int?>(p => p.Channel);

    /// <summary> 
    /// Gets or sets the Channel key for this ResultConfig. 
    /// </summary>
    public int? Channel
    {
      get { return GetProperty(channelProperty); }
      protected set { SetProperty(channelProperty, value); }
    }

    /// <summary> 
    /// Gets the Detector that is the parent Object. 
    /// </summary>
    public GcDetector Detector
    {
      get
      {
        return ParentApplication != null && (this.Channel != null)
          ? ParentApplication.ApplicationHardware.DetectorList.GetDetectorById(Channel.Value)
          : null;
      }
    }

    /// <summary>
    /// Maintains metadata about <see cref="ProgramId"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> programIdProperty = RegisterProperty<int?>(p => p.ProgramId);

    /// <summary> 
    /// Gets or sets the Program Identifier that is the Parent Object. 
    /// </summary>
    public int? ProgramId
    {
      get { return GetProperty(programIdProperty); }
      set { SetProperty(programIdProperty, value); }
    }

    /// <summary> 
    /// Gets the Program associated with this result. 
    /// </summary>
    public GcProgram Program
    {
      get
      {
        // Checks ParentApplication but reads the program list from ParentAnalyzer, filtering by
        // application so programs of other applications with the same Id are not matched.
        return ParentApplication != null && ProgramId != null
          ? ParentAnalyzer.ProgramList.FirstOrDefault(p => p.ApplicationId == this.ApplicationId && p.Id == this.ProgramId)
          : null;
      }
    }
    /// <summary>
    /// Maintains metadata about <see cref="Name"/> property.
    /// </summary>
    private static readonly PropertyInfo<String> nameProperty = RegisterProperty<String>(p => p.Name);

    /// <summary> 
    /// Gets or sets the Name. 
    /// </summary>
    [GcTestProp("0.000", "9.000")]
    public String Name
    {
      get { return GetProperty(nameProperty); }
      set { SetProperty(nameProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="ValueUnits"/> property.
    /// </summary>
    private static readonly PropertyInfo<String> valueUnitsProperty = RegisterProperty<String>(p => p.ValueUnits);

    /// <summary> 
    /// Gets or sets the Value Units. 
    /// </summary>
    public String ValueUnits
    {
      get { return GetProperty(valueUnitsProperty); }
      set { SetProperty(valueUnitsProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="CycleRuntime"/> property.
    /// </summary>
    private static readonly PropertyInfo<DateTime?> cycleRuntimeProperty = RegisterProperty<DateTime?>(p => p.CycleRuntime);

    /// <summary> 
    /// Gets or sets the Cycle Runtime. 
    /// </summary>
    public DateTime? CycleRuntime
    {
      get { return GetProperty(cycleRuntimeProperty); }
      set { SetProperty(cycleRuntimeProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="BufferedValue"/> property.
    /// </summary>
    private static readonly PropertyInfo<double?> bufferedValueProperty = RegisterProperty<double?>(p => p.BufferedValue);

    /// <summary> 
    /// Gets or sets the Buffered Value. 
    /// </summary>
    public double? BufferedValue
    {
      get { return GetProperty(bufferedValueProperty); }
      set { SetProperty(bufferedValueProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="SavedTime"/> property.
    /// </summary>
    private static readonly PropertyInfo<DateTime?> savedTimeProperty = RegisterProperty<DateTime?>(p => p.SavedTime);

    /// <summary> 
    /// Gets or sets the Current (last) Saved Time. 
    /// </summary>
    public DateTime? SavedTime
    {
      get { return GetProperty(savedTimeProperty); }
      set { SetProperty(savedTimeProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="SavedValue"/> property.
    /// </summary>
    private static readonly PropertyInfo<BufferedDouble> savedValueProperty = RegisterProperty<BufferedDouble>(p => p.SavedValue);
    /// <summary> 
    /// Gets or sets the Current (last) Saved Value. 
    /// </summary>
    public string SavedValue
    {
      get
      {
        var val = GetProperty(savedValueProperty);
        // Decimal places are applied on every read, so a change to DecimalPlaces shows up in the
        // formatted text without reloading the stored value; an unset DecimalPlaces formats with 4
        // places.
        val.DecimalPlaces = this.DecimalPlacesOrDefault;
        return val.ToString();
      }
      // The string is cast to BufferedDouble rather than parsed here, so text that is not numeric
      // is still stored; the rule added in AddBusinessRules reports it through IsValid instead of
      // the setter throwing.
      set { SetProperty(savedValueProperty, (BufferedDouble)value); }
    }

    /// <summary> 
    /// Gets or sets the Current (last) Saved Value. 
    /// </summary>
    double? IDtoGcResultConfig.SavedValue
    {
      get
      {
        var val = GetProperty(savedValueProperty);
        // Gives the data layer a plain number, or null when nothing is held, instead of the
        // display string the public property returns.
        return val.HasValue ? val.Value : (double?)null;
      }
    }

    /// <summary>
    /// Maintains metadata about <see cref="LimitReference"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> limitReferenceProperty = RegisterProperty<int?>(p => p.LimitReference);

    /// <summary> 
    /// Gets or sets the Limit Reference. 
    /// </summary>
    public int? LimitReference
    {
      get { return GetProperty(limitReferenceProperty); }
      set { SetProperty(limitReferenceProperty, value); }
    }

    /// <summary> 
    /// Gets or sets the Limit associated with this Result. 
    /// </summary>
    public IGcLimitBase Limit
    {
      get
      {
        return ParentApplication != null &&
               this.LimitReference.HasValue
                 ? ParentApplication.LimitList.FindById(this.LimitReference.Value)
                 : null;
      }
      set
      {
        if (value != null)
        {
          // Only the limit's Id is stored; the getter looks the object up again in the
          // application's limit list each time.
          SetProperty(limitReferenceProperty, value.Id);
        }
        else
        {
          SetProperty(limitReferenceProperty, (int?)null);
        }

      }
    }

    /// <summary>
    /// Maintains metadata about <see cref="AoReference"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> aoReferenceProperty = RegisterProperty<int?>(p => p.AoReference);

    /// <summary> 
    /// Gets or sets the AO Reference. 
    /// </summary>
    public int? AoReference
    {
      get { return GetProperty(aoReferenceProperty); }
      set { SetProperty(aoReferenceProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="LogValue"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> logValueProperty = RegisterProperty<int?>(p => p.LogValue);

    /// <summary> 
    /// Gets or sets the Log Value. 
    /// </summary>
    public int? LogValue
    {
      get { return GetProperty(logValueProperty); }
      set { SetProperty(logValueProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="TransmitValue"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> transmitValueProperty = RegisterProperty<int?>(p => p.TransmitValue);

    /// <summary> 
    /// Gets or sets the Transmit Value. 
    /// </summary>
    public int? TransmitValue
    {
      get { return GetProperty(transmitValueProperty); }
      set { SetProperty(transmitValueProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="HostEngineeringUnitHigh"/> property.
    /// </summary>
    private static readonly PropertyInfo<double?> hostEngineeringUnitHighProperty = RegisterProperty<double?>(p => p.HostEngineeringUnitHigh);

    /// <summary> 
    /// Gets or sets the Host EU High Range. 
    /// </summary>
    public double? HostEngineeringUnitHigh
    {
      get { return GetProperty(hostEngineeringUnitHighProperty); }
      set { SetProperty(hostEngineeringUnitHighProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="DecimalPlaces"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> decimalPlacesProperty = RegisterProperty<int?>(p => p.DecimalPlaces);

    /// <summary> 
    /// Gets or sets the Decimal Places. 
    /// </summary>
    public int? DecimalPlaces
    {
      get { return GetProperty(decimalPlacesProperty); }
      set
      {
        SetProperty(decimalPlacesProperty, value);
        // SavedValue is formatted from DecimalPlaces, so bound views must be told to re-read it
        // whenever the decimal places change, even though its stored value did not.
        this.OnPropertyChanged(savedValueProperty.Name);
      }
    }

    /// <summary> 
    /// Gets the decimal places.  If <see cref="DecimalPlaces"/> has not been set then returns 4 spaces (default). 
    /// </summary>
    private int DecimalPlacesOrDefault
    {
      get
      {
        // Matches the 4 loaded by Child_Create, so a fetched record with no decimal places formats
        // the same as a new one.
        return DecimalPlaces.HasValue ? this.DecimalPlaces.Value : 4;
      }
    }

    /// <summary>
    /// Maintains metadata about <see cref="DoReference"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> doReferenceProperty = RegisterProperty<int?>(p => p.DoReference);

    /// <summary> 
    /// Gets or sets the DO Reference. 
    /// </summary>
    public int? DoReference
    {
      get { return GetProperty(doReferenceProperty); }
      set { SetProperty(doReferenceProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="CompareValue"/> property.
    /// </summary>
    private static readonly PropertyInfo<double?> compareValueProperty = RegisterProperty<double?>(p => p.CompareValue);

    /// <summary> 
    /// Gets or sets the Value to stabilized at. 
    /// </summary>
    public double? CompareValue
    {
      get { return GetProperty(compareValueProperty); }
      set { SetProperty(compareValueProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="CompareMargin"/> property.
    /// </summary>
    private static readonly PropertyInfo<double?> compareMarginProperty = RegisterProperty<double?>(p => p.CompareMargin);

    /// <summary> 
    /// Gets or sets the Acceptable difference from CompareValue. 
    /// </summary>
    public double? CompareMargin
    {
      get { return GetProperty(compareMarginProperty); }
      set { SetProperty(compareMarginProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="CompareMaxDrift"/> property.
    /// </summary>
    private static readonly PropertyInfo<double?> compareMaxDriftProperty = RegisterProperty<double?>(p => p.CompareMaxDrift);

    /// <summary> 
    /// Gets or sets the maximum desired range of drift (learning) over time. 
    /// </summary>
    public double? CompareMaxDrift
    {
      get { return GetProperty(compareMaxDriftProperty); }
      set { SetProperty(compareMaxDriftProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="CompareRefCompName"/> property.
    /// </summary>
    private static readonly PropertyInfo<String> compareRefCompNameProperty = RegisterProperty<String>(p => p.CompareRefCompName);

    /// <summary> 
    /// Gets or sets a reference to the component being compared to (name). 
    /// </summary>
    public String CompareRefCompName
    {
      get { return GetProperty(compareRefCompNameProperty); }
      set { SetProperty(compareRefCompNameProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="ProgramValue"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> programValueProperty = RegisterProperty<int?>(p => p.ProgramValue);

    /// <summary> 
    /// Gets or sets the Program Value. 
    /// </summary>
    public int? ProgramValue
    {
      get { return GetProperty(programValueProperty); }
      set { SetProperty(programValueProperty, value); }
    }
    /// <summary>
    /// Maintains metadata about <see cref="TriggerFormula"/> property.
    /// </summary>
    private static readonly PropertyInfo<int?> triggerFormulaProperty = RegisterProperty<int?>(p => p.TriggerFormula);

    /// <summary> 
    /// Gets or sets the Trigger Formula. 
    /// </summary>
    public int? TriggerFormula
    {
      get { return GetProperty(triggerFormulaProperty); }
      set { SetProperty(triggerFormulaProperty, value); }
    }

    /// <summary> 
    /// Provides ability to lookup and compare the current results to if they are allowed (limits) or not (non-conformity). 
    /// </summary>
    public GcResultState State
    {
      get
      {
        // The state is matched on application, stream and Id, the same three values that form this
        // object's key.
        return ParentApplication != null
          ? ParentApplication.ResultStateList.FirstOrDefault(p => p.ApplicationId == this.ApplicationId && p.StreamId == this.StreamId && p.Id == this.Id)
          : null;
      }
    }

    /// <summary>
    /// Argon-only: indicates whether the device supports pgmval property
    /// </summary>
    public bool SupportsPgmVal
    {
      // Reads the analyzer's capabilities directly, so this throws if no parent analyzer is set.
      get { return this.ParentAnalyzer.Capabilities.Capabilities.SupportsPgmVal; }
    }

    /// <summary>
    /// Argon-only: indicates whether the device supports formula property
    /// </summary>
    public bool SupportsFormula
    {
      get { return this.ParentAnalyzer.Capabilities.Capabilities.SupportsFormula; }
    }

    #endregion

    #region Constructor
    /// <summary>
    /// Use the factory methods to create instances.
    /// </summary>
    private GcResultConfig()
    {
    }

    /// <summary>
    /// Fires whenever a property of the business object changes. 
    /// </summary>
    /// <param name="propertyName">The property name.</param>
    protected override void OnPropertyChanged(string propertyName)
    {
      base.OnPropertyChanged(propertyName);
    }

    #endregion

    #region Data-Validation Rules

    /// <summary>
    /// Validates custom businessrules. To be overridden if needed.
    /// </summary>
    protected override void AddBusinessRules()
    {
      base.AddBusinessRules();

      ValidationRules.AddRule(PrimaryKeyCheck<GcResultConfig>, new RuleArgs(idProperty));
      // Changing StreamId re-runs the key check held on Id, because uniqueness depends on the pair
      // and not on Id alone.
      ValidationRules.AddDependentProperty(streamIdProperty, idProperty);
      ValidationRules.AddRule(
        (obj, args) =>
        {
          var prop = obj.FieldManager.GetRegisteredProperties().FirstOrDefault(p => p.Name == args.PropertyName);
          // The rule reads the property registered under the rule's own name, so it applies only
          // to SavedValue; a null value counts as invalid.
          var val = obj.GetProperty(prop) as BufferedDouble;
          // A missing value fails the rule; an empty but present BufferedDouble passes only if its
          // IsValid allows it, which the message describes as "numerical or empty".
          return val != null ? val.IsValid : false;
        },
        new RuleArgs(savedValueProperty)
        {
          Description = MessageBuilder.BuildMessage("steValidation_GcResultConfig_InvalidInputDouble", "Invalid input. Input must be numerical or empty."),
          Severity = RuleSeverity.Error
        });


    }

    /// <summary>
    /// Validates the primary key (<see cref="Id"/> and <see cref="StreamId"/>). 
    /// This measures against whether or not the combination of primary keys have been used yet by any other instance in the same parent collection. 
    /// <para>
    /// This method is intended to be used during validation checks (<see cref="AddBusinessRules"/>).
    /// </para>
    /// </summary>
    /// <typeparam name="T">Any type derived from <see cref="GcResultConfig"/>.</typeparam>
    /// <param name="target">The target object being validated.</param>
    /// <param name="e">The <see cref="Csla.Validation.RuleArgs" /> instance containing the event data.</param>
    /// <returns>True if valid.</returns>
    private static bool PrimaryKeyCheck<T>(T target, RuleArgs e)
        where T : GcResultConfig
    {
      var valid = true;
      var id = target.Id;
      var appId = target.ApplicationId;
      var streamId = target.StreamId;
      if (target.ParentObject != null)
      {
        // If the parent is not a GcResultConfigList this cast gives null and the Count call
        // throws.
        var parentList = target.ParentObject as GcResultConfigList;

        // The item itself is in the parent list, so one match is expected; only a second match
        // with the same Id, application and stream breaks uniqueness.
        int bad = parentList.Count(p => p.Id == id && p.ApplicationId == appId && p.StreamId == streamId);
        if (bad > 1)
        {
          valid = false;
        }
      }

      if (!valid)
      {
        // The message is filled only on failure, so a passing check leaves the previous
        // description in place.
        e.Description = MessageBuilder.BuildMessage(
            "steValidation_GcResultConfig_PrimaryKeyCheck",
            "PK not unique. (Application Id='{0}', ResultConfig Id='{1}', Stream Id='{2}')",
            appId, id, streamId);
      }
      return valid;
    }

    #endregion

    #region Factory Methods

    /// <summary> 
    /// Factory method. Loads a <see cref="GcResultConfig"/> object from the given SafeDataReader.
    /// </summary>
    /// <param name="application">The parent <see cref="GcApplication"/> this details is being built under.</param>
    /// <param name="elem">A <see cref="IDtoGcResultConfig"/> object that represents the data.</param>
    /// <returns>A reference to the fetched <see cref="GcResultConfig"/> object.</returns>
    internal static GcResultConfig BuildResultConfig(GcApplication application, IDtoGcResultConfig elem)
    {
      // Loaded through the data portal as a child, so the result is not marked new and is saved
      // with its parent list.
      return DataPortal.FetchChild<GcResultConfig>(application, elem);
    }

    /// <summary> 
    /// Factory method. Creates a new <see cref="GcResultConfig"/> object.
    /// </summary>
    /// <param name="application">The application.</param>
    /// <param name="streamId">The stream id.</param>
    /// <param name="nextId">The next id.</param>
    /// <param name="name">The name.</param>
    /// <returns>A reference to the created <see cref="GcResultConfig"/> object.</returns>
    internal static GcResultConfig CreateResultConfig(GcApplication application, int streamId, int nextId, string name = null)
    {
      // A null name is replaced with an empty string so new objects never hold a null Name.
      if (name == null) name = string.Empty;
      return DataPortal.CreateChild<GcResultConfig>(application, streamId, nextId, name);
    }
    #endregion

    #region Data Access

    /// <summary> 
    /// Creates a new object in the database.
    /// </summary>
    /// <param name="application">The parent <see cref="GcApplication"/> this details is being built under.</param>
    /// <param name="streamId">The stream id.</param>
    /// <param name="id">The id.</param>
    /// <param name="name">The name.</param>
    protected void Child_Create(GcApplication application, int streamId, int id, string name)
    {
      var method = OBJECT.CS3Trace(this);
      method.Debug(msg => "Begin");

      // Parent links are set first because Stream, Method, Limit, State and the Supports flags all
      // read them and would otherwise return null or throw.
      this.ParentApplication = application;
      this.ParentAnalyzer = application.ParentAnalyzer;

      // Marks the object as a child so it is saved through its parent list rather than on its own.
      MarkAsChild();
      // LoadProperty sets values without raising change events or marking the object dirty, so a
      // new object starts clean apart from being new.
      LoadProperty(streamIdProperty, streamId);
      LoadProperty(idProperty, id);
      LoadProperty(peakIdProperty, (int?)null);
      // New results default to a peak type with no method, channel or program, and a host high
      // range of 100.0.
      LoadProperty(resultTypeProperty, ResultType.LocalMaxum);
      LoadProperty(methodIdProperty, (int?)null);
      LoadProperty(channelProperty, (int?)null);
      LoadProperty(programIdProperty, (int?)null);
      LoadProperty(nameProperty, name);
      LoadProperty(valueUnitsProperty, string.Empty);
      // Ignore InstanceParams
      LoadProperty(savedValueProperty, new BufferedDouble());
      LoadProperty(limitReferenceProperty, (int?)null);
      LoadProperty(aoReferenceProperty, (int?)null);
      LoadProperty(logValueProperty, (int?)null);
      LoadProperty(transmitValueProperty, (int?)null);
      LoadProperty(hostEngineeringUnitHighProperty, 100.0);
      LoadProperty(decimalPlacesProperty, 4);
      LoadProperty(doReferenceProperty, (int?)null);
      LoadProperty(compareValueProperty, (double?)null);
      LoadProperty(compareMarginProperty, (double?)null);
      LoadProperty(compareMaxDriftProperty, (double?)null);
      LoadProperty(compareRefCompNameProperty, string.Empty);
      LoadProperty(programValueProperty, (int?)null);
      // Post Create Validation Rules
      this.CheckValidationRules();
      method.Debug(msg => "End");
    }

    /// <summary> 
    /// Loads a <see cref="GcResultConfig"/> object from the database.
    /// </summary>
    /// <param name="application">The parent <see cref="GcApplication"/> this details is being built under.</param>
    /// <param name="dto">A <see cref="IDtoGcResultConfig"/> object that represents the data.</param>
    protected void Child_Fetch(GcApplication application, IDtoGcResultConfig dto)
    {
      var method = OBJECT.CS3Trace(this);
      method.Debug(msg => "Begin");

      this.ParentApplication = application;
      this.ParentAnalyzer = application.ParentAnalyzer;

      MarkAsChild();
      // Primary Key Properties
      LoadProperty(streamIdProperty, dto.StreamId);
      LoadProperty(idProperty, dto.Id);
      // Individual Properties
      LoadProperty(peakIdProperty, dto.PeakId);
      LoadProperty(resultTypeProperty, dto.ResultType);
      LoadProperty(methodIdProperty, dto.MethodId);
      LoadProperty(channelProperty, dto.Channel);
      LoadProperty(programIdProperty, dto.ProgramId);
      LoadProperty(nameProperty, dto.Name);
      LoadProperty(valueUnitsProperty, dto.ValueUnits);
      LoadProperty(cycleRuntimeProperty, dto.CycleRuntime);
      LoadProperty(bufferedValueProperty, dto.BufferedValue);
      LoadProperty(savedTimeProperty, dto.SavedTime);
      // The stored number is turned into a BufferedDouble so it shares the same validation and
      // formatting as values typed in by the user.
      LoadProperty(savedValueProperty, (BufferedDouble)dto.SavedValue);
      LoadProperty(limitReferenceProperty, dto.LimitReference);
      LoadProperty(aoReferenceProperty, dto.AoReference);
      LoadProperty(logValueProperty, dto.LogValue);
      LoadProperty(transmitValueProperty, dto.TransmitValue);
      LoadProperty(hostEngineeringUnitHighProperty, dto.HostEngineeringUnitHigh);
      LoadProperty(decimalPlacesProperty, dto.DecimalPlaces);
      LoadProperty(doReferenceProperty, dto.DoReference);
      LoadProperty(compareValueProperty, dto.CompareValue);
      LoadProperty(compareMarginProperty, dto.CompareMargin);
      LoadProperty(compareMaxDriftProperty, dto.CompareMaxDrift);
      LoadProperty(compareRefCompNameProperty, dto.CompareRefCompName);
      LoadProperty(programValueProperty, dto.ProgramValue);
      // Post Create Validation Rules
      this.CheckValidationRulesIfEnabled();
      method.Debug(msg => "End");
    }

    /// <summary> 
    /// Updates in the database all changes made to the <see cref="GcResultConfig"/> object. 
    /// </summary>
    protected void Child_Update()
    {
      var method = OBJECT.CS3Trace(this);
      method.Debug(msg => "Begin");

      var acc = GetAccessor();
      acc.UpdateObject(this);

      method.Debug(msg => "End");
    }

    /// <summary> 
    /// Inserts a new <see cref="GcResultConfig"/> object in the database.
    /// </summary>
    protected void Child_Insert()
    {
      var method = OBJECT.CS3Trace(this);
      method.Debug(msg => "Begin");

      var acc = GetAccessor();
      acc.InsertObject(this);

      method.Debug(msg => "End");
    }

    /// <summary>
    /// Self deletes the <see cref="GcResultConfig"/> object from database.
    /// Add this <see cref="GcResultConfig"/> to the Parent Analyzer's DeferredDeletion list.
    /// Parent will collect up all deferred deletions for updating at a later time.
    /// </summary>
    protected void Child_DeleteSelf()
    {
      // force handling to defer deletion for later.
      this.ParentAnalyzer.AddForDeferredDeletion(this);
      // Clearing the limit link before saving means the row that stays until the deferred delete
      // runs no longer points to a limit, so that limit can be removed on its own.
      Limit = null;

      // The object is updated rather than deleted here; the real delete happens later through
      // DoDelete when the analyzer processes its deferred deletions in DeleteOrder.
      var acc = GetAccessor();
      acc.UpdateObject(this);
    }


    /// <summary> 
    /// Deletes the <see cref="GcResultConfig"/> object from the database. 
    /// </summary>
    public void DoDelete()
    {
      var method = OBJECT.CS3Trace(this);
      method.Debug(msg => "Begin");

      var acc = GetAccessor();
      acc.DeleteObject(this);

      method.Debug(msg => "End");
    }

    /// <summary>
    /// Gets Sorted DeleteOrder as dictated by <see cref="IDeferredDeletion.DeleteOrder"/>.
    /// </summary>
    public int DeleteOrder { get { return 65; } }

    #region Accessor
    /// <summary>
    /// Retrieve and setup Dal accessor properly.  Under constant pooling, this is the way to interact with the DAL.
    /// </summary>
    /// <returns>An accessor for the current Provider mode.</returns>
    private IDtoGcResultConfigAccessor GetAccessor()
    {
      // A new accessor is resolved for the analyzer's current implementation on every call, so
      // each save or delete uses the provider and connection active at that moment.
      var acc = (IDtoGcResultConfigAccessor)Lookup.CreateObject(typeof(IDtoGcResultConfigAccessor), this.ParentAnalyzer.Implementation);
      acc.SetConnection(this.ParentAnalyzer.GetConnection());
      return acc;
    }
    #endregion
    #endregion

    // ReSharper disable ConvertClosureToMethodGroup
  }
  // ReSharper restore ConvertClosureToMethodGroup

  #endregion
}
