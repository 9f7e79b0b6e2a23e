/*
 * Holds one temperature controller of a GcAnalyzer as a CSLA child business object, with
 * registered properties, validation rules and data-portal handlers. Instances are created from a
 * system hardware element in Child_Create or loaded from a DTO in Child_Fetch. Both set
 * ParentAnalyzer, which most computed members and every persistence method read.
 * Temperature-valued properties are stored in the unit held in _internalUnit and converted to or
 * from UnitsType on every get and set. Deletion is two-step: Child_DeleteSelf only queues the
 * object with the analyzer, and DoDelete later removes it through the accessor.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Csla;
using Csla.Validation;
using Unity;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
  [Serializable()]
  public class GcTemperatureController : GcBusinessBase<GcTemperatureController>, IDtoGcTemperatureController, IDeferredDeletion, IHasIdentificationTag
  {
    /// <summary>
    /// Combines the parent application's tag with this controller's Id, so two controllers under
    /// one application are told apart only by Id.
    /// </summary>
    public string IdentificationTag { get { return string.Format("{0}:GcAnalogInput-{1}", ParentApplication.IdentificationTag, this.Id); } }

    /// <summary>
    /// Both train members delegate to TrainExtensions and are recomputed on each read.
    /// </summary>
    public TrainRelation[] TrainRelations { get { return TrainExtensions.TrainRelations(this); } }

    public string TrainAssignments { get { return TrainExtensions.TrainAssignments(this); } }

    public string ApplicationName
    {
      get
      {
        // Looks the application up on the analyzer by ApplicationId and yields an empty string,
        // not null, when no application matches.
        var app = ParentAnalyzer.GetApplicationById(ApplicationId);
        if (app != null) return app.Name;
        return "";
      }
    }

    /// <summary>
    /// Cache for HardwareIdDecoded. It is excluded from serialization and from CSLA undo, so after
    /// deserializing or undoing it may be null and is rebuilt on the next read.
    /// </summary>
    [NonSerialized()]
    [NotUndoable()]
    private HardwareIdDecoder hardwareIdDecoded = null;

    /// <summary>
    /// Gets a reference to the <see cref="HardwareIdDecoder"/> object for
    /// the GC Temperature Controller.
    /// </summary>
    public HardwareIdDecoder HardwareIdDecoded
    {
      get
      {
        // Lazily decodes HardwareId on first access. The HardwareId setter clears the cache so the
        // next read decodes the new id.
        if (hardwareIdDecoded == null)
        {
          hardwareIdDecoded = new HardwareIdDecoder(this.HardwareId);
        }
        return hardwareIdDecoded;
      }
    }

    /// <summary>
    /// Parent System for this GC Temperature Controller
    /// </summary>
    public GcSystemHardwareElement System
    {
      get
      {
        var analyzer = ParentAnalyzer;
        if (analyzer != null)
        {
          // Matches the system hardware temperature controller by HardwareId. The result is null
          // when no analyzer is set or no element has this id.
          return analyzer.SystemHardware.SystemHardwareTemperatureControllerList.FirstOrDefault(p => p.HardwareId == this.HardwareId);
        }
        return null;
      }
    }


    #region Business Methods

    private static PropertyInfo<int> ApplicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);

    public int ApplicationId
    {
      get { return GetProperty(ApplicationIdProperty); }
      set { SetProperty(ApplicationIdProperty, value); }
    }

    private static PropertyInfo<bool> SupportsMaximumDeviationAIProperty = RegisterProperty<bool>(o => o.SupportsMaximumDeviationAI);

    public bool SupportsMaximumDeviationAI
    {
      get { return GetProperty(SupportsMaximumDeviationAIProperty); }
      set { SetProperty(SupportsMaximumDeviationAIProperty, value); }
    }

    private static PropertyInfo<bool> SupportsMaximumDeviationAOProperty = RegisterProperty<bool>(o => o.SupportsMaximumDeviationAO);

    public bool SupportsMaximumDeviationAO
    {
      get { return GetProperty(SupportsMaximumDeviationAOProperty); }
      set { SetProperty(SupportsMaximumDeviationAOProperty, value); }
    }

    private static PropertyInfo<double?> MaximumTemperatureEzchromProperty = RegisterProperty<double?>(o => o.MaximumTemperatureEzchrom);

    public double? MaximumTemperatureEzchrom
    {
      get { return GetProperty(MaximumTemperatureEzchromProperty); }
      set { SetProperty(MaximumTemperatureEzchromProperty, value); }
    }

    private static PropertyInfo<double?> MinimumTemperatureEzchromProperty = RegisterProperty<double?>(o => o.MinimumTemperatureEzchrom);

    public double? MinimumTemperatureEzchrom
    {
      get { return GetProperty(MinimumTemperatureEzchromProperty); }
      set { SetProperty(MinimumTemperatureEzchromProperty, value); }
    }

    private static PropertyInfo<double?> MaximumDeviationAOProperty = RegisterProperty<double?>(o => o.MaximumDeviationAO);

    public double? MaximumDeviationAO
    {
      get
      {
        // Stored in _internalUnit and returned in UnitsType. The relative conversion is used, the
        // same as for TemperatureRampWriteAO, while Setpoint and MaximumTemperatureAO use the
        // absolute one.
        double? val = GetProperty(MaximumDeviationAOProperty);
        return ConvertToUnitType(val,true);
      }
      set
      {
        // Converts the caller's value back to _internalUnit before storing it, so the stored field
        // never holds display units.
        value = ConvertToInternalUnit(value,true);
        SetProperty(MaximumDeviationAOProperty, value);
      }
    }

    private static PropertyInfo<bool?> EnableProperty = RegisterProperty<bool?>(o => o.Enable);

    public bool? Enable
    {
      get { return GetProperty(EnableProperty); }
      set { SetProperty(EnableProperty, value); }
    }

    private static PropertyInfo<bool> SupportsGainWriteAOProperty = RegisterProperty<bool>(o => o.SupportsGainWriteAO);

    public bool SupportsGainWriteAO
    {
      get { return GetProperty(SupportsGainWriteAOProperty); }
      set { SetProperty(SupportsGainWriteAOProperty, value); }
    }

    private static PropertyInfo<double?> GainReadAIProperty = RegisterProperty<double?>(o => o.GainReadAI);

    public double? GainReadAI
    {
      get { return GetProperty(GainReadAIProperty); }
      set { SetProperty(GainReadAIProperty, value); }
    }

    private static PropertyInfo<double?> GainWriteAOProperty = RegisterProperty<double?>(o => o.GainWriteAO);

    public double? GainWriteAO
    {
      get { return GetProperty(GainWriteAOProperty); }
      set { SetProperty(GainWriteAOProperty, value); }
    }

    private static PropertyInfo<string> HardwareIdProperty = RegisterProperty<string>(o => o.HardwareId);

    public string HardwareId
    {
      get { return GetProperty(HardwareIdProperty); }
      set
      {
        // Captures the old id before SetProperty overwrites it, so both the element losing this
        // controller and the element gaining it can be refreshed.
        string prop = this.HardwareId;
        string val = value;
        SetProperty(HardwareIdProperty, value);
        // Drops the cached decoder so HardwareIdDecoded reflects the new id.
        hardwareIdDecoded = null;
        RefreshApplicationContainment(prop);
        RefreshApplicationContainment(val);
      }
    }

    /// <summary>
    /// Asks the matching system hardware temperature controller element to recompute its
    /// application containment. It does nothing for a null or empty id, when no analyzer is set, or
    /// when no element matches.
    /// </summary>
    private void RefreshApplicationContainment(string prop)
    {
      if (string.IsNullOrEmpty(prop) || ParentAnalyzer==null)
      {
        return;
      }
      IInternalSystemHardwareElement childElement = ParentAnalyzer.SystemHardware.SystemHardwareTemperatureControllerList.FirstOrDefault(p => p.HardwareId == prop);
      if (childElement != null)
      {
        childElement.RefreshApplicationContainment();
      }
    }

    /// <summary>
    /// Restricted to 20 through 29 and required to be unique among siblings by the rules in
    /// AddBusinessRules.
    /// </summary>
    private static PropertyInfo<int> IdProperty = RegisterProperty<int>(o => o.Id);

    public int Id
    {
      get { return GetProperty(IdProperty); }
      set { SetProperty(IdProperty, value); }
    }

    private static PropertyInfo<bool> SupportsTemperatureLimitDIProperty = RegisterProperty<bool>(o => o.SupportsTemperatureLimitDI);

    public bool SupportsTemperatureLimitDI
    {
      get { return GetProperty(SupportsTemperatureLimitDIProperty); }
      set { SetProperty(SupportsTemperatureLimitDIProperty, value); }
    }

    private static PropertyInfo<bool> SupportsMaximumTemperatureAOProperty = RegisterProperty<bool>(o => o.SupportsMaximumTemperatureAO);

    public bool SupportsMaximumTemperatureAO
    {
      get { return GetProperty(SupportsMaximumTemperatureAOProperty); }
      set { SetProperty(SupportsMaximumTemperatureAOProperty, value); }
    }

    /// <summary>
    /// Unlike the four temperature properties, WaitMaximum, WaitDelta, the gain values and the
    /// Ezchrom limits are stored and returned without unit conversion.
    /// </summary>
    private static PropertyInfo<int?> WaitMaximumProperty = RegisterProperty<int?>(o => o.WaitMaximum);

    public int? WaitMaximum
    {
      get { return GetProperty(WaitMaximumProperty); }
      set { SetProperty(WaitMaximumProperty, value); }
    }

    private static PropertyInfo<double?> MaximumTemperatureAOProperty = RegisterProperty<double?>(o => o.MaximumTemperatureAO);

    public double? MaximumTemperatureAO
    {
      get
      {
        // Absolute conversion, because this is a temperature value and not a difference.
        double? val = GetProperty(MaximumTemperatureAOProperty);
        return ConvertToUnitType(val,false);
      }
      set
      {
        value = ConvertToInternalUnit(value,false);
        SetProperty(MaximumTemperatureAOProperty, value);
      }
    }

    private static PropertyInfo<bool> SupportsValueProperty = RegisterProperty<bool>(o => o.SupportsValue);

    public bool SupportsValue
    {
      get { return GetProperty(SupportsValueProperty); }
      set { SetProperty(SupportsValueProperty, value); }
    }

    private static PropertyInfo<string> NameProperty = RegisterProperty<string>(o => o.Name);

    /// <summary>
    /// Name ( Min Length: 0, Max Length: 9 )
    /// </summary>
    [GcTestProp("0.000", "9.000")]
    public string Name
    {
      get { return GetProperty(NameProperty); }
      set { SetProperty(NameProperty, value); }
    }

    private static PropertyInfo<bool> SupportsOverTemperatureShutoffDIProperty = RegisterProperty<bool>(o => o.SupportsOverTemperatureShutoffDI);

    public bool SupportsOverTemperatureShutoffDI
    {
      get { return GetProperty(SupportsOverTemperatureShutoffDIProperty); }
      set { SetProperty(SupportsOverTemperatureShutoffDIProperty, value); }
    }

    private static PropertyInfo<bool> SupportsHeaterOnProperty = RegisterProperty<bool>(o => o.SupportsHeaterOn);

    public bool SupportsHeaterOn
    {
      get { return GetProperty(SupportsHeaterOnProperty); }
      set { SetProperty(SupportsHeaterOnProperty, value); }
    }

    private static PropertyInfo<bool> SupportsPowerMeterProperty = RegisterProperty<bool>(o => o.SupportsPowerMeter);

    public bool SupportsPowerMeter
    {
      get { return GetProperty(SupportsPowerMeterProperty); }
      set { SetProperty(SupportsPowerMeterProperty, value); }
    }
    private static PropertyInfo<bool?> RampableProperty = RegisterProperty<bool?>(o => o.Rampable);

    public bool? Rampable
    {
      get { return GetProperty(RampableProperty); }
      set { SetProperty(RampableProperty, value); }
    }

    private static PropertyInfo<bool> SupportsTemperatureRampProperty = RegisterProperty<bool>(o => o.SupportsTemperatureRamp);

    public bool SupportsTemperatureRamp
    {
      get { return GetProperty(SupportsTemperatureRampProperty); }
      set { SetProperty(SupportsTemperatureRampProperty, value); }
    }

    private static PropertyInfo<double?> TemperatureRampWriteAOProperty = RegisterProperty<double?>(o => o.TemperatureRampWriteAO);

    public double? TemperatureRampWriteAO
    {
      get
      {
        // Relative conversion, like MaximumDeviationAO.
        double? val = GetProperty(TemperatureRampWriteAOProperty);
        return ConvertToUnitType(val, true);
      }
      set
      {
        value = ConvertToInternalUnit(value, true);
        SetProperty(TemperatureRampWriteAOProperty, value);
      }
    }

    private static PropertyInfo<bool> SupportsSetpointProperty = RegisterProperty<bool>(o => o.SupportsSetpoint);

    public bool SupportsSetpoint
    {
      get { return GetProperty(SupportsSetpointProperty); }
      set { SetProperty(SupportsSetpointProperty, value); }
    }

    private static PropertyInfo<double?> SetpointProperty = RegisterProperty<double?>(o => o.Setpoint);

    public double? Setpoint
    {
      get
      {
        // Stored in _internalUnit and returned in UnitsType using the absolute conversion.
        double? val = GetProperty(SetpointProperty);
        return ConvertToUnitType(val,false);
      }
      set
      {
        value = ConvertToInternalUnit(value,false);
        SetProperty(SetpointProperty, value);
      }
    }

    /// <summary>
    /// Turns a value given in UnitsType into the stored unit. Null passes through unchanged. A
    /// value is also returned unchanged when UnitsType equals _internalUnit, or when _internalUnit
    /// is neither Fahrenheit nor Celsius.
    /// </summary>
    private double? ConvertToInternalUnit(double? value, bool relative)
    {
      if (value.HasValue)
      {
        if (this.UnitsType == _internalUnit)
        {
          return value;
        }
        else
        {
          // When _internalUnit is Fahrenheit and UnitsType differs, the value passes through
          // ConvertFahrenheitToCelsius, or its relative variant. Each branch is the inverse of the
          // matching branch in ConvertToUnitType, so a value set and then read back round-trips.
          if (_internalUnit == UnitsTypeTemperature.Fahrenheit)
          {
            if (!relative)
            {
              value = UnitConversion.ConvertFahrenheitToCelsius(value.Value);
            }
            else
            {
              value = UnitConversion.ConvertRelativeFahrenheitToCelsius(value.Value);
            }
          }
          if (_internalUnit == UnitsTypeTemperature.Celsius)
          {
            if (!relative)
            {
              value = UnitConversion.ConvertCelsiusToFahrenheit(value.Value);
            }
            else
            {
              value = UnitConversion.ConvertRelativeCelsiusToFahrenheit(value.Value);
            }
          }
        }
      }
      return value;
    }

    /// <summary>
    /// Turns a stored value into UnitsType for the getters. Null stays null, and equal units return
    /// the value unchanged. Unlike ConvertToInternalUnit, it returns null when _internalUnit is
    /// neither Fahrenheit nor Celsius.
    /// </summary>
    private double? ConvertToUnitType(double? val, bool relative)
    {
      if (val.HasValue)
      {
        if (this.UnitsType == _internalUnit)
        {
          return val;
        }
        else
        {
          if (_internalUnit == UnitsTypeTemperature.Fahrenheit)
          {
            if (!relative)
            {
              // Inverse of the call in ConvertToInternalUnit for the same _internalUnit and
              // relative flag.
              return UnitConversion.ConvertCelsiusToFahrenheit(val.Value);
            }
            else
            {
              return UnitConversion.ConvertRelativeCelsiusToFahrenheit(val.Value);
            }
          }
          if (_internalUnit == UnitsTypeTemperature.Celsius)
          {
            if (!relative)
            {
              return UnitConversion.ConvertFahrenheitToCelsius(val.Value);
            }
            else
            {
              return UnitConversion.ConvertRelativeFahrenheitToCelsius(val.Value);
            }
          }
          return null;
        }
      }
      return null;
    }

    private static PropertyInfo<bool> SupportsMaximumTemperatureAIProperty = RegisterProperty<bool>(o => o.SupportsMaximumTemperatureAI);

    public bool SupportsMaximumTemperatureAI
    {
      get { return GetProperty(SupportsMaximumTemperatureAIProperty); }
      set { SetProperty(SupportsMaximumTemperatureAIProperty, value); }
    }

    private static PropertyInfo<TemperatureControllerType> TemperatureCtrlTypeProperty = RegisterProperty<TemperatureControllerType>(o => o.TemperatureCtrlType);

    public TemperatureControllerType TemperatureCtrlType
    {
      get { return GetProperty(TemperatureCtrlTypeProperty); }
      set { SetProperty(TemperatureCtrlTypeProperty, value); }
    }

    private static PropertyInfo<int?> TypeProperty = RegisterProperty<int?>(o => o.Type);

    public int? Type
    {
      get { return GetProperty(TypeProperty); }
      set { SetProperty(TypeProperty, value); }
    }

    private static PropertyInfo<UnitsTypeTemperature> UnitsTypeProperty = RegisterProperty<UnitsTypeTemperature>(o => o.UnitsType);

    public UnitsTypeTemperature UnitsType
    {
      get { return GetProperty(UnitsTypeProperty); }
      set { SetProperty(UnitsTypeProperty, value); }
    }

    private static PropertyInfo<double?> WaitDeltaProperty = RegisterProperty<double?>(o => o.WaitDelta);

    public double? WaitDelta
    {
      get { return GetProperty(WaitDeltaProperty); }
      set { SetProperty(WaitDeltaProperty, value); }
    }

    /// <summary>
    /// Registered under the name and friendly name "Equilibrate" rather than "WaitEnabled". Rule
    /// descriptions and change notifications for this property therefore carry "Equilibrate".
    /// </summary>
    private static PropertyInfo<bool?> waitEnabledProperty = RegisterProperty<bool?>(typeof(GcTemperatureController), new PropertyInfo<bool?>("Equilibrate", "Equilibrate"));

    public bool? WaitEnabled
    {
      get { return GetProperty(waitEnabledProperty); }
      set { SetProperty(waitEnabledProperty, value); }
    }

    public GcTemperatureControllerState State
    {
      get
      {
        // Controller state is not held here. It is looked up on the analyzer by the pair
        // ApplicationId and Id, so changing either changes which state is returned.
        return ParentAnalyzer.GetTemperatureControllerState(this.ApplicationId,this.Id);
      }
    }

    protected override void OnPropertyChanged(string propertyName)
    {
      base.OnPropertyChanged(propertyName);
      // Changing UnitsType leaves the stored values and _internalUnit untouched but changes what
      // the four converted getters return. Change notifications are raised for them so bound views
      // re-read the values.
      if (propertyName == UnitsTypeProperty.Name)
      {
        var unitType = UnitsType;
        this.OnPropertyChanged(SetpointProperty.Name);
        this.OnPropertyChanged(TemperatureRampWriteAOProperty.Name);
        this.OnPropertyChanged(MaximumTemperatureAOProperty.Name);
        this.OnPropertyChanged(MaximumDeviationAOProperty.Name);
      }
    }

    #endregion

    #region Validation Rules

    protected override void AddBusinessRules()
    {
      base.AddBusinessRules();
      
      // Id must lie in the range 20 to 29 inclusive. For example, 19 and 30 both fail.
      ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(GcTemperatureController.IdProperty, 20));
      ValidationRules.AddRule(CommonRules.IntegerMaxValue, new CommonRules.IntegerMaxValueRuleArgs(GcTemperatureController.IdProperty, 29));
      // Uniqueness is checked against the sibling controllers in the parent list.
      ValidationRules.AddRule<GcTemperatureController>(NoDuplicateIds<GcTemperatureController>, new RuleArgs(IdProperty));

    }

    /// <summary>
    /// Passes when the object has no parent list. Fails when Id is 0, or when another instance in
    /// the list has the same Id; ReferenceEquals keeps the object from matching itself. For
    /// example, with siblings 21 and 22, setting this Id to 22 fails and 23 passes.
    /// </summary>
    private static bool NoDuplicateIds<T>(T target, RuleArgs e) where T : GcTemperatureController
    {
      bool res = true;
      // ReadProperty reads the field directly, without the getter or authorization checks.
      var list = (GcTemperatureControllerList)target.Parent;
      if (list!=null)
      {
        var id = target.ReadProperty(IdProperty);
        if (id != 0)
        {
          foreach (var child in list)
          {
            if (child.Id == id && !ReferenceEquals(child, target))
            {
              res = false;
              break;
            }
          }
        }
        else
        {
          res = false;
        }
      }
      if (!res)
      { e.Description = MessageBuilder.BuildMessage("steValidation_Hardware_IdMustBeUnique", "Id must be unique"); }
      return res;

    }


    #endregion

    #region Factory Methods

    internal static GcTemperatureController BuildGcTemperatureController(GcAnalyzer analyzer, GcTemperatureControllerList GcTemperatureController, IDtoGcTemperatureController dto)
    {
      // CSLA routes this to Child_Fetch with the analyzer and DTO. The list argument is not passed
      // on.
      return DataPortal.FetchChild<GcTemperatureController>(analyzer, dto);
    }


    #endregion

    #region Data Access

    /// <summary>
    /// Unit in which the converted temperature fields are stored. It defaults to Fahrenheit and is
    /// fixed by Child_Create or Child_Fetch; changing UnitsType later does not update it.
    /// </summary>
    private UnitsTypeTemperature _internalUnit = UnitsTypeTemperature.Fahrenheit;

    /// <summary>
    /// Builds a new controller for a system hardware element. Id and Name are the decoder's
    /// proposals, which the Id rules may still reject.
    /// </summary>
    protected void Child_Create(GcAnalyzer analyzer, GcSystemHardwareElement element)
    {
      Logging logger = Logging.GetInstance();
      EH eh = new EH(logger);
      //Executes when a new object is created. 
      ParentAnalyzer = analyzer;
      HardwareIdDecoder hardwareIdDecoder = new HardwareIdDecoder(element.HardwareId);
      // LoadProperty bypasses the HardwareId setter, so no containment refresh runs while the
      // object is still being built.
      this.LoadProperty(HardwareIdProperty, element.HardwareId);
      this.LoadProperty(IdProperty, hardwareIdDecoder.ProposedId);
      this.LoadProperty(NameProperty, hardwareIdDecoder.ProposedName);

      var unitTypeForTemps = UnitsTypeTemperature.Fahrenheit;
      // The temperature unit comes from the application settings service resolved through the
      // Unity container. Any value other than Fahrenheit or Celsius falls back to Fahrenheit.
      var iBaseApplicationSettingsService = Siemens.MelveTra.GC.CommonUtilities.UnityProvider.Container.Resolve<IBaseApplicationSettingsService>();
      switch (iBaseApplicationSettingsService.TemperatureUnit)
      {
        case TemperatureUnits.Fahrenheit:
          unitTypeForTemps = UnitsTypeTemperature.Fahrenheit;
          break;
        case TemperatureUnits.Celsius:
          unitTypeForTemps = UnitsTypeTemperature.Celsius;
          break;
        default:
          unitTypeForTemps = UnitsTypeTemperature.Fahrenheit;
          break;
      }
      this.LoadProperty<UnitsTypeTemperature>(UnitsTypeProperty, unitTypeForTemps);
      // UnitsType and _internalUnit start equal, so values pass through unconverted until the user
      // changes UnitsType.
      _internalUnit = unitTypeForTemps;
      eh.Exit();
    }

    /// <summary>
    /// Loads the controller from a DTO. LoadProperty stores each value raw, so DTO temperatures are
    /// taken as already being in _internalUnit.
    /// </summary>
    protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcTemperatureController dto)
    {
      Logging logger = Logging.GetInstance();
      EH eh = new EH(logger);

      eh.Check_NotNull(dto, "dto was null");
      ParentAnalyzer = analyzer;
      this.MarkAsChild();
      // Loads the units before any temperature field so _internalUnit matches the unit of the
      // DTO's stored values.
      this.LoadProperty(UnitsTypeProperty, dto.UnitsType);
      _internalUnit = dto.UnitsType;
      this.LoadProperty<int>(ApplicationIdProperty, dto.ApplicationId);
      this.LoadProperty<bool>(SupportsMaximumDeviationAIProperty, dto.SupportsMaximumDeviationAI);
      this.LoadProperty<bool>(SupportsMaximumDeviationAOProperty, dto.SupportsMaximumDeviationAO);
      this.LoadProperty<double?>(MinimumTemperatureEzchromProperty, dto.MinimumTemperatureEzchrom);
      this.LoadProperty<double?>(MaximumTemperatureEzchromProperty, dto.MaximumTemperatureEzchrom);
      this.LoadProperty<double?>(MaximumDeviationAOProperty, dto.MaximumDeviationAO);
      this.LoadProperty<bool?>(EnableProperty, dto.Enable);
      this.LoadProperty<bool>(SupportsGainWriteAOProperty, dto.SupportsGainWriteAO);
      this.LoadProperty<double?>(GainReadAIProperty, dto.GainReadAI);
      this.LoadProperty<double?>(GainWriteAOProperty, dto.GainWriteAO);
      this.LoadProperty<string>(HardwareIdProperty, dto.HardwareId);
      // Fills the decoder cache directly, since LoadProperty skipped the setter that would have
      // cleared it.
      this.hardwareIdDecoded = new HardwareIdDecoder(dto.HardwareId);
      this.LoadProperty<int>(IdProperty, dto.Id);
      this.LoadProperty<bool>(SupportsTemperatureLimitDIProperty, dto.SupportsTemperatureLimitDI);
      this.LoadProperty<bool>(SupportsMaximumTemperatureAOProperty, dto.SupportsMaximumTemperatureAO);
      this.LoadProperty<int?>(WaitMaximumProperty, dto.WaitMaximum);
      this.LoadProperty<double?>(MaximumTemperatureAOProperty, dto.MaximumTemperatureAO);
      this.LoadProperty<bool>(SupportsValueProperty, dto.SupportsValue);
      this.LoadProperty<string>(NameProperty, dto.Name);
      this.LoadProperty<bool>(SupportsOverTemperatureShutoffDIProperty, dto.SupportsOverTemperatureShutoffDI);
      this.LoadProperty<bool>(SupportsHeaterOnProperty, dto.SupportsHeaterOn);
      this.LoadProperty<bool>(SupportsPowerMeterProperty, dto.SupportsPowerMeter);
      this.LoadProperty<bool?>(RampableProperty, dto.Rampable);
      this.LoadProperty<bool>(SupportsTemperatureRampProperty, dto.SupportsTemperatureRamp);
      this.LoadProperty<double?>(TemperatureRampWriteAOProperty, dto.TemperatureRampWriteAO);
      this.LoadProperty<bool>(SupportsSetpointProperty, dto.SupportsSetpoint);
      this.LoadProperty<double?>(SetpointProperty, dto.Setpoint);
      this.LoadProperty<bool>(SupportsMaximumTemperatureAIProperty, dto.SupportsMaximumTemperatureAI);
      this.LoadProperty<TemperatureControllerType>(TemperatureCtrlTypeProperty, dto.TemperatureCtrlType);
      this.LoadProperty<int?>(TypeProperty, dto.Type);
      this.LoadProperty<double?>(WaitDeltaProperty, dto.WaitDelta);
      this.LoadProperty<bool?>(waitEnabledProperty, dto.WaitEnabled);
      eh.Exit();
    }

    protected void Child_Update()
    {
      // Insert, Update and DoDelete all create an accessor for the analyzer's Implementation and
      // give it the analyzer's connection. The object itself is then passed as the DTO.
      var accessor = (IDtoGcTemperatureControllerAccessor)Lookup.CreateObject(typeof(IDtoGcTemperatureControllerAccessor), ParentAnalyzer.Implementation);
      accessor.SetConnection(ParentAnalyzer.GetConnection());
      accessor.UpdateObject(this);
    }

    protected void Child_Insert()
    {
      var accessor = (IDtoGcTemperatureControllerAccessor)Lookup.CreateObject(typeof(IDtoGcTemperatureControllerAccessor), ParentAnalyzer.Implementation);
      accessor.SetConnection(ParentAnalyzer.GetConnection());
      accessor.InsertObject(this);
    }

    protected void Child_DeleteSelf()
    {
      // Nothing is deleted here. The analyzer queues the object, and the actual delete happens
      // later through DoDelete.
      ParentAnalyzer.AddForDeferredDeletion(this);
    }

    public void DoDelete()
    {
      var accessor = (IDtoGcTemperatureControllerAccessor)Lookup.CreateObject(typeof(IDtoGcTemperatureControllerAccessor), ParentAnalyzer.Implementation);
      accessor.SetConnection(ParentAnalyzer.GetConnection());
      accessor.DeleteObject(this);
    }

    /// <summary>
    /// The same constant 70 for every instance, exposed alongside DoDelete for deferred deletion.
    /// </summary>
    public int DeleteOrder { get { return 70; } }

    #endregion
  }
}
