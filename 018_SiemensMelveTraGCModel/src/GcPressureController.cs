/*
 * Models one pressure controller channel of a gas chromatograph analyzer as a CSLA child business
 * object. Its fields are registered once in the static constructor and read and written through
 * GetProperty, SetProperty and LoadProperty. Child_Create builds a new channel from a system
 * hardware element and the configured pressure unit, and Child_Fetch loads one from a DTO.
 * Child_Insert, Child_Update and DoDelete pass the object itself, as its own DTO, to a data
 * accessor created for the parent analyzer, while Child_DeleteSelf only queues it on the analyzer.
 * Setpoint, MaximumDeviationAO, MaximumPressureAO and WaitDelta stay in the unit fixed at create
 * or fetch time and are converted to and from the current UnitsType on every read and write.
 * Changing HardwareId clears the cached decoder and refreshes the application containment of the
 * system elements matching the old and new ids.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using System.Linq;

    using Csla;
    using Csla.Validation;

    using Unity;

    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// The generated class for a Gas Chromatograph's Pressure Controller channel.
    /// </summary>
    [Serializable]
    public class GcPressureController : GcBusinessBase<GcPressureController>, IDtoGcPressureController, IDeferredDeletion, IHasIdentificationTag
    {
        /// <summary>
        /// Stores the DecodedHardwareId.
        /// </summary>
        [NonSerialized, Csla.NotUndoable]
        private HardwareIdDecoder hardwareIdDecoded;

        /// <summary>
        /// CSLA property descriptors, assigned once in the static constructor. Each public property
        /// below goes through one of them, and Child_Create and Child_Fetch fill them with
        /// LoadProperty, which skips the setters' unit conversion, decoder reset and containment
        /// refresh.
        /// </summary>
        private static PropertyInfo<int> applicationIdProperty;
        private static PropertyInfo<int> idProperty;
        private static PropertyInfo<int?> ezIdProperty;
        private static PropertyInfo<string> hardwareIdProperty;
        private static PropertyInfo<string> nameProperty;
        private static PropertyInfo<int?> typeProperty;
        private static PropertyInfo<string> ezNameProperty;
        private static PropertyInfo<bool?> pwmenwriteProperty;
        private static PropertyInfo<bool> supportsValueProperty;
        private static PropertyInfo<PressureControllerType> pressureCtrlTypeProperty;
        private static PropertyInfo<UnitsTypePressure> unitsTypeProperty;
        private static PropertyInfo<bool> supportsOutOfControlProperty;
        private static PropertyInfo<bool> supportsRunHoldProperty;
        /// <summary>
        /// The Setpoint, MaximumDeviationAO, MaximumPressureAO and WaitDelta descriptors hold their
        /// values in _internalUnit, not in UnitsType, so their raw value can differ from what the
        /// public property returns once UnitsType has been changed.
        /// </summary>
        private static PropertyInfo<double?> setpointProperty;
        private static PropertyInfo<bool> supportsSetpointProperty;
        private static PropertyInfo<double?> maximumDeviationAOProperty;
        private static PropertyInfo<double?> maximumPressureAOProperty;
        private static PropertyInfo<bool> supportsMaximumPressureAOProperty;
        private static PropertyInfo<bool?> rampableProperty;
        private static PropertyInfo<bool?> waitEnabledProperty;
        private static PropertyInfo<int?> sneMasterProperty;
        /// <summary>
        /// MinimumPressureEzchrom and MaximumPressureEzchrom, like PowerMeter, have plain getters
        /// and setters, so their values are stored and returned exactly as given, with no unit
        /// conversion.
        /// </summary>
        private static PropertyInfo<double?> minimumPressureEzchromProperty;
        private static PropertyInfo<double?> maximumPressureEzchromProperty;
        private static PropertyInfo<int?> waitMaximumProperty;
        private static PropertyInfo<double?> waitDeltaProperty;
        private static PropertyInfo<double?> powerMeterProperty;
        private static PropertyInfo<bool> supportsPowerMeterProperty;
        private static PropertyInfo<bool> supportsMaximumDeviationAIValueProperty;
        private static PropertyInfo<bool> supportsMaximumPressureAIValueProperty;
        private static PropertyInfo<bool> supportsMaximumDeviationAOProperty;

        /// <summary>
        /// The unit in which the pressure values are stored.
        /// </summary>
        private UnitConversion.PressureUnit _internalUnit;

        #region Properties

        /// <summary>
        /// Gets the PressureController's unique identification tag.
        /// </summary>
        public string IdentificationTag 
        { 
            get 
            { 
                // Joins the parent application's tag and this channel's Id; for example, an
                // application tag "A" and Id 31 give "A:GcAnalogInput-31". The result changes
                // whenever Id changes.
                return string.Format("{0}:GcAnalogInput-{1}", ParentApplication.IdentificationTag, Id); 
            } 
        }

        /// <summary>
        /// Gets the TrainRelations the PressureController is contained in.
        /// </summary>
        public TrainRelation[] TrainRelations
        {
            get
            {
                // Computed by TrainExtensions on every read from this object; the class keeps no
                // copy of the result.
                return TrainExtensions.TrainRelations(this);
            }
        }

        /// <summary>
        /// Gets the TrainAssignments the PressureController is contained in.
        /// </summary>
        public string TrainAssignments
        {
            get
            {
                // Like TrainRelations, evaluated by TrainExtensions on each read rather than
                // stored here.
                return TrainExtensions.TrainAssignments(this);
            }
        }

        /// <summary>
        /// Gets the Name of the application the PressureController is contained in.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                // Looks the application up by ApplicationId on the parent analyzer. When no
                // application has that id, an empty string is returned instead of null.
                var app = ParentAnalyzer.GetApplicationById(ApplicationId);
                if (app != null)
                {
                    return app.Name;
                }
                return "";
            }
        }

        /// <summary>
        /// Gets the decoded HardwareId.
        /// </summary>
        public HardwareIdDecoder HardwareIdDecoded
        {
            get
            {
                // The decoder is built on first use and cached. It is marked NonSerialized and
                // NotUndoable, so it is rebuilt after deserialization. The HardwareId setter
                // clears it.
                if (hardwareIdDecoded == null)
                {
                    hardwareIdDecoded = new HardwareIdDecoder(HardwareId);
                }

                return hardwareIdDecoded;
            }
        }

        /// <summary>
        /// Gets the corresponding System element.
        /// </summary>
        public GcSystemHardwareElement System
        {
            get
            {
                var ana = ParentAnalyzer;
                if (ana != null)
                {
                    // Matches system pressure controller elements by exact HardwareId string
                    // equality and returns the first match. The result is null when no parent
                    // analyzer is set or when no element carries this id.
                    return ana.SystemHardware.SystemHardwarePressureControllerList.FirstOrDefault(p => p.HardwareId == this.HardwareId);
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the ApplicationId property.
        /// </summary>
        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Id property.
        /// </summary>
        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        /// <summary>
        /// Gets or sets the EzId property.
        /// </summary>
        public int? EzId
        {
            get { return GetProperty(ezIdProperty); }
            set { SetProperty(ezIdProperty, value); }
        }

        /// <summary>
        /// Gets or sets the HardwareId property.
        /// </summary>
        public string HardwareId
        {
            get { return GetProperty(hardwareIdProperty); }
            set
            {
                // The old id has to be captured before SetProperty overwrites it, because both the
                // element that loses this channel and the element that gains it must refresh their
                // containment.
                var oldhwid = HardwareId;
                var newhwid = value;
                SetProperty(hardwareIdProperty, value);
                // Clearing the cache makes HardwareIdDecoded build a decoder from the new id on
                // its next read, so it never reports the previous id's decoding.
                hardwareIdDecoded = null;
                RefreshApplicationContainment(oldhwid);
                RefreshApplicationContainment(newhwid);
            }
        }

        /// <summary>
        /// Finds the system pressure controller element whose HardwareId equals the given id and
        /// asks it to refresh its application containment. A null or empty id, a missing parent
        /// analyzer, or an id with no matching element all leave everything untouched. For example,
        /// changing HardwareId from X to Y refreshes the X element first, then the Y element.
        /// </summary>
        private void RefreshApplicationContainment(string prop)
        {
            if (string.IsNullOrEmpty(prop) || ParentAnalyzer == null)
            {
                return;
            }
            IInternalSystemHardwareElement controller = ParentAnalyzer.SystemHardware.SystemHardwarePressureControllerList.FirstOrDefault(p => p.HardwareId == prop);
            if (controller != null)
            {
                controller.RefreshApplicationContainment();
            }
        }

        /// <summary>
        /// Gets or sets the Name property.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Type property.
        /// </summary>
        public int? Type
        {
            get { return GetProperty(typeProperty); }
            set { SetProperty(typeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Ezname property.
        /// </summary>
        public string EzName
        {
            get { return GetProperty(ezNameProperty); }
            set { SetProperty(ezNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Pwmenwrite property.
        /// </summary>
        public bool? Pwmenwrite
        {
            get { return GetProperty(pwmenwriteProperty); }
            set { SetProperty(pwmenwriteProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SupportsValue property.
        /// </summary>
        public bool SupportsValue
        {
            get { return GetProperty(supportsValueProperty); }
            set { SetProperty(supportsValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the PressureCtrlType property.
        /// </summary>
        public PressureControllerType PressureCtrlType
        {
            get { return GetProperty(pressureCtrlTypeProperty); }
            set { SetProperty(pressureCtrlTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Unitstype property.
        /// </summary>
        public UnitsTypePressure UnitsType
        {
            get { return GetProperty(unitsTypeProperty); }
            set { SetProperty(unitsTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SupportsOutOfControl property.
        /// </summary>
        public bool SupportsOutOfControl
        {
            get { return GetProperty(supportsOutOfControlProperty); }
            set { SetProperty(supportsOutOfControlProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SupportsRunHold property.
        /// </summary>
        public bool SupportsRunHold
        {
            get { return GetProperty(supportsRunHoldProperty); }
            set { SetProperty(supportsRunHoldProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Setpoint property.
        /// </summary>
        public double? Setpoint
        {
            get
            {
                var prop = setpointProperty;
                // The stored value is in _internalUnit and is converted to the current UnitsType
                // on every read, so changing UnitsType changes what this returns while the stored
                // number stays the same.
                return this.ConvertToUnitType(prop);
            }

            set
            {
                // The incoming value is taken to be in the current UnitsType and is converted to
                // _internalUnit before storing. Example: with _internalUnit bar and UnitsType
                // PSig, writing about 14.5 stores about 1.0, and reading converts it back to about
                // 14.5.
                value = this.ConvertToInternalUnit(value);
                SetProperty(setpointProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SupportsSetpoint property.
        /// </summary>
        public bool SupportsSetpoint
        {
            get { return GetProperty(supportsSetpointProperty); }
            set { SetProperty(supportsSetpointProperty, value); }
        }

        /// <summary>
        /// Gets or sets the MaximumDeviationAO property.
        /// </summary>
        public double? MaximumDeviationAO
        {
            get
            {
                var prop = maximumDeviationAOProperty;
                // Same read path as Setpoint: the raw value in _internalUnit is returned in the
                // current UnitsType, or null when unset.
                return this.ConvertToUnitType(prop);
            }

            set
            {
                // Converted into _internalUnit before SetProperty, so the rules and the stored
                // value always see the internal unit.
                value = this.ConvertToInternalUnit(value);
                SetProperty(maximumDeviationAOProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the MaximumPressureAO property.
        /// </summary>
        public double? MaximumPressureAO
        {
            get
            {
                var prop = maximumPressureAOProperty;
                // Read with the same _internalUnit to UnitsType conversion as Setpoint.
                return this.ConvertToUnitType(prop);
            }

            set
            {
                // Stored in _internalUnit after conversion from the current UnitsType.
                value = this.ConvertToInternalUnit(value);
                SetProperty(maximumPressureAOProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SupportsMaximumPressureAO property.
        /// </summary>
        public bool SupportsMaximumPressureAO
        {
            get { return GetProperty(supportsMaximumPressureAOProperty); }
            set { SetProperty(supportsMaximumPressureAOProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Rampable property.
        /// </summary>
        public bool? Rampable
        {
            get { return GetProperty(rampableProperty); }
            set { SetProperty(rampableProperty, value); }
        }

        /// <summary>
        /// Gets or sets the WaitEnabled property.
        /// </summary>
        public bool? WaitEnabled
        {
            get { return GetProperty(waitEnabledProperty); }
            set { SetProperty(waitEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SneMaster property.
        /// </summary>
        public int? SneMaster
        {
            get { return GetProperty(sneMasterProperty); }
            set { SetProperty(sneMasterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the MinimumPressureEzchrom property.
        /// </summary>
        public double? MinimumPressureEzchrom
        {
            // Unlike Setpoint, this value is neither converted on read nor on write.
            get { return GetProperty(minimumPressureEzchromProperty); }
            set { SetProperty(minimumPressureEzchromProperty, value); }
        }

        /// <summary>
        /// Gets or sets the MaximumPressureEzchrom property.
        /// </summary>
        public double? MaximumPressureEzchrom
        {
            get { return GetProperty(maximumPressureEzchromProperty); }
            set { SetProperty(maximumPressureEzchromProperty, value); }
        }

        /// <summary>
        /// Gets or sets the WaitMaximum property.
        /// </summary>
        public int? WaitMaximum
        {
            get { return GetProperty(waitMaximumProperty); }
            set { SetProperty(waitMaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the WaitDelta property.
        /// </summary>
        public double? WaitDelta
        {
            get
            {
                var prop = waitDeltaProperty;
                // WaitDelta is treated as a pressure difference and uses the same unit conversion
                // as Setpoint.
                return this.ConvertToUnitType(prop);
            }

            set
            {
                // A null WaitDelta passes through ConvertToInternalUnit unchanged and is stored as
                // null.
                value = this.ConvertToInternalUnit(value);
                SetProperty(waitDeltaProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the PowerMeter property.
        /// </summary>
        public double? PowerMeter
        {
            // Stored and returned as given; PowerMeter takes part in no unit conversion.
            get { return GetProperty(powerMeterProperty); }
            set { SetProperty(powerMeterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SupportsPowerMeter property.
        /// </summary>
        public bool SupportsPowerMeter
        {
            get { return GetProperty(supportsPowerMeterProperty); }
            set { SetProperty(supportsPowerMeterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SupportsMaximumDeviationAIValue property.
        /// </summary>
        public bool SupportsMaximumDeviationAIValue
        {
            get { return GetProperty(supportsMaximumDeviationAIValueProperty); }
            set { SetProperty(supportsMaximumDeviationAIValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SupportsMaximumPressureAIValue property.
        /// </summary>
        public bool SupportsMaximumPressureAIValue
        {
            get { return GetProperty(supportsMaximumPressureAIValueProperty); }
            set { SetProperty(supportsMaximumPressureAIValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SupportsMaximumDeviationAO property.
        /// </summary>
        public bool SupportsMaximumDeviationAO
        {
            get { return GetProperty(supportsMaximumDeviationAOProperty); }
            set { SetProperty(supportsMaximumDeviationAOProperty, value); }
        }

        /// <summary>
        /// Gets the State of the PressureController.
        /// </summary>
        public GcPressureControllerState State
        {
            get
            {
                // Delegates to the parent analyzer with the current ApplicationId and Id, so
                // changing either of them makes later reads look up a different state.
                return this.ParentAnalyzer.GetPressureControllerState(ApplicationId, Id);
            }
        }
        #endregion Properties

        #region Business Methods

        /// <summary>
        /// Enlists business rules for validation.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // Base rules are registered first. Id is then limited to 30 through 39 inclusive, and
            // the duplicate check is attached to the same property.
            base.AddBusinessRules();
            // Example: Id 29 or 40 breaks one of these two range rules, while 30 and 39 pass both.
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(GcPressureController.idProperty, 30));
            ValidationRules.AddRule(CommonRules.IntegerMaxValue, new CommonRules.IntegerMaxValueRuleArgs(GcPressureController.idProperty, 39));
            // The duplicate check runs alongside the range rules, so an Id of 0 is reported both
            // as out of range and as not unique.
            ValidationRules.AddRule<GcPressureController>(NoDuplicateIds, new RuleArgs(idProperty));
        }

        /// <summary>
        /// Fails when another item in the parent GcPressureControllerList, compared by reference,
        /// has the same Id, or when the Id is 0. A controller with no parent always passes. Parent
        /// must be a GcPressureControllerList or null, otherwise the cast throws. Example: two
        /// controllers in one list both with Id 32 each fail, because each finds the other, while a
        /// lone controller with Id 32 passes.
        /// </summary>
        private static bool NoDuplicateIds<T>(T target, RuleArgs e) where T : GcPressureController
        {
            var success = true;
            var list = (GcPressureControllerList)target.Parent;
            if (list != null)
            {
                // ReadProperty takes the raw field value, without the authorization checks
                // GetProperty would apply.
                var id = target.ReadProperty(idProperty);
                if (id != 0)
                {
                    // The scan stops at the first clash; the target itself is skipped by
                    // reference, so an equal but separate object with the same Id still counts as
                    // a duplicate.
                    foreach (var item in list)
                    {
                        if (item.Id == id && !ReferenceEquals(item, target))
                        {
                            success = false;
                            break;
                        }
                    }
                }
                else
                {
                    success = false;
                }
            }

            if (!success)
            {
                // The description is set only when the rule fails, and the zero-Id case reports
                // the same uniqueness message as a real duplicate.
                e.Description = MessageBuilder.BuildMessage("steValidation_Hardware_IdMustBeUnique", "Id must be unique");
            }

            return success;
        }

        internal static GcPressureController BuildGcPressureController(GcAnalyzer analyzer, GcPressureControllerList GcPressureController, IDtoGcPressureController dto)
        {
            // FetchChild routes through the CSLA data portal to Child_Fetch with the analyzer and
            // the DTO.
            return DataPortal.FetchChild<GcPressureController>(analyzer, dto);
        }
        #endregion Business Methods

        #region Data Access

        /// <summary>
        /// Create a new object from the provided data.
        /// </summary>
        /// <param name="analyzer">The analyzer for this GcPressureController.</param>
        protected void Child_Create(GcAnalyzer analyzer, GcSystemHardwareElement element)
        {
            var log = Logging.GetInstance();
            var eh = new EH(log);
            // The analyzer is attached before the hardware id is loaded, so lookups made through
            // ParentAnalyzer afterwards find it set.
            ParentAnalyzer = analyzer;
            // A separate decoder supplies the proposed Id and Name from the element's hardware id.
            // It is not put into the cache field, so HardwareIdDecoded builds its own decoder on
            // first read.
            var d = new HardwareIdDecoder(element.HardwareId);
            // LoadProperty is used instead of the HardwareId setter, so creation triggers no
            // containment refresh and no decoder reset.
            LoadProperty(hardwareIdProperty, element.HardwareId);
            LoadProperty(idProperty, d.ProposedId);
            LoadProperty(nameProperty, d.ProposedName);
            UnitsTypePressure un = UnitsTypePressure.PSig;
            // The application-wide pressure unit setting, resolved from the Unity container,
            // chooses the new channel's UnitsType. Any value the switch does not list falls back
            // to PSig, as does ePsig itself.
            var appsettings = UnityProvider.Container.Resolve<IBaseApplicationSettingsService>();
            switch (appsettings.PressureUnit)
            {
                case PressureUnits.eBar: un = UnitsTypePressure.Bar; break;
                case PressureUnits.eKgsPerSq_cm: un = UnitsTypePressure.Kgcm2; break;
                case PressureUnits.ePsig: un = UnitsTypePressure.PSig; break;
                case PressureUnits.eKPa: un = UnitsTypePressure.KPa; break;
                default: un = UnitsTypePressure.PSig; break;
            }

            // UnitsType and _internalUnit start out as the same unit, so stored and shown pressure
            // values are identical until UnitsType is changed later.
            LoadProperty(unitsTypeProperty, un);
            _internalUnit = ConvertToUtilsEnum(un);
            eh.Exit();
        }

        /// <summary>
        /// Loads a GcPressureController object from the database, based on given criteria.
        /// </summary>
        /// <param name="analyzer">The analyzer for this GcPressureController.</param>
        /// <param name="dto">The GcPressureController DTO.</param>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcPressureController dto)
        {
            var log = Logging.GetInstance();
            var eh = new EH(log);
            // The DTO is checked for null through EH before anything is read from it.
            eh.Check_NotNull(dto, "dto was null");
            ParentAnalyzer = analyzer;
            // MarkAsChild makes CSLA treat this object as a child that is saved through its parent
            // rather than on its own.
            MarkAsChild();
            // UnitsType and _internalUnit are both set from the DTO before the pressure values are
            // loaded. Because LoadProperty skips conversion, the DTO's pressure values are taken
            // to be in that unit already.
            LoadProperty(unitsTypeProperty, dto.UnitsType);
            _internalUnit = ConvertToUtilsEnum(dto.UnitsType);

            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(maximumPressureEzchromProperty, dto.MaximumPressureEzchrom);
            LoadProperty(minimumPressureEzchromProperty, dto.MinimumPressureEzchrom);
            LoadProperty(maximumDeviationAOProperty, dto.MaximumDeviationAO);
            LoadProperty(pressureCtrlTypeProperty, dto.PressureCtrlType);
            LoadProperty(ezIdProperty, dto.EzId);
            LoadProperty(ezNameProperty, dto.EzName);
            LoadProperty(pwmenwriteProperty, dto.Pwmenwrite);
            LoadProperty(hardwareIdProperty, dto.HardwareId);
            // Unlike Child_Create, the decoder cache is filled here at once from the DTO's
            // hardware id.
            hardwareIdDecoded = new HardwareIdDecoder(dto.HardwareId);
            // Id is loaded raw, so the range and duplicate rules are not run for it during the
            // fetch itself.
            LoadProperty(idProperty, dto.Id);
            LoadProperty(waitMaximumProperty, dto.WaitMaximum);
            LoadProperty(maximumPressureAOProperty, dto.MaximumPressureAO);
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(rampableProperty, dto.Rampable);
            LoadProperty(setpointProperty, dto.Setpoint);
            LoadProperty(sneMasterProperty, dto.SneMaster);
            LoadProperty(typeProperty, dto.Type);
            LoadProperty(waitDeltaProperty, dto.WaitDelta);
            LoadProperty(waitEnabledProperty, dto.WaitEnabled);
            LoadProperty(supportsMaximumDeviationAIValueProperty, dto.SupportsMaximumDeviationAIValue);
            LoadProperty(supportsMaximumPressureAOProperty, dto.SupportsMaximumPressureAO);
            LoadProperty(supportsValueProperty, dto.SupportsValue);
            LoadProperty(supportsOutOfControlProperty, dto.SupportsOutOfControl);
            LoadProperty(supportsPowerMeterProperty, dto.SupportsPowerMeter);
            LoadProperty(supportsRunHoldProperty, dto.SupportsRunHold);
            LoadProperty(supportsSetpointProperty, dto.SupportsSetpoint);
            LoadProperty(supportsMaximumPressureAIValueProperty, dto.SupportsMaximumPressureAIValue);
            LoadProperty(supportsMaximumDeviationAOProperty, dto.SupportsMaximumDeviationAO);
            eh.Exit();
        }

        /// <summary>
        /// Updates in the database all changes made to the GcPressureController object.
        /// </summary>
        protected void Child_Update()
        {
            var log = Logging.GetInstance();
            var eh = new EH(log);
            // An accessor is created for the parent analyzer's Implementation, given the
            // analyzer's connection, and then handed this object, which serves as its own DTO
            // through IDtoGcPressureController.
            var dal = (IDtoGcPressureControllerAccessor)Lookup.CreateObject(typeof(IDtoGcPressureControllerAccessor), ParentAnalyzer.Implementation);
            dal.SetConnection(ParentAnalyzer.GetConnection());
            dal.UpdateObject(this);
            eh.Exit();
        }

        /// <summary>
        /// Inserts a new GcPressureController object in the database.
        /// </summary>
        protected void Child_Insert()
        {
            // Same accessor setup as Child_Update, ending in InsertObject instead of UpdateObject.
            var dal = (IDtoGcPressureControllerAccessor)Lookup.CreateObject(typeof(IDtoGcPressureControllerAccessor), ParentAnalyzer.Implementation);
            dal.SetConnection(ParentAnalyzer.GetConnection());
            dal.InsertObject(this);
        }

        /// <summary>
        /// Deletes the GcPressureController object from database.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            // No database work happens here: the object is only handed to the parent analyzer as
            // an IDeferredDeletion entry. The actual delete is done by DoDelete.
            ParentAnalyzer.AddForDeferredDeletion(this);
        }

        /// <summary>
        /// Deletes the GcPressureController object from database.
        /// </summary>
        public void DoDelete()
        {
            // Performs the real database delete with the same accessor setup as Child_Update and
            // Child_Insert.
            var dal = (IDtoGcPressureControllerAccessor)Lookup.CreateObject(typeof(IDtoGcPressureControllerAccessor), ParentAnalyzer.Implementation);
            dal.SetConnection(ParentAnalyzer.GetConnection());
            dal.DeleteObject(this);
        }

        /// <summary>
        /// Gets the delete oder index.
        /// </summary>
        public int DeleteOrder
        {
            // A constant 70, reported through IDeferredDeletion as this object's delete order
            // index.
            get { return 70; }
        }
        #endregion Data Access

        #region GcUnitConversion

        /// <summary>
        /// Converts a BusinessLogic enum type to utility enum type.
        /// </summary>
        /// <param name="unit">UnitType to be converted.</param>
        /// <returns>PressureUnit enum that is the equisalent of input.</returns>
        public static UnitConversion.PressureUnit ConvertToUtilsEnum(UnitsTypePressure unit)
        {
            // Maps each of the four business-layer pressure units to its UnitConversion
            // counterpart. Any other value maps to PressureUnit.NULL.
            switch (unit)
            {
                case UnitsTypePressure.PSig:
                    return UnitConversion.PressureUnit.psi;
                case UnitsTypePressure.Kgcm2:
                    return UnitConversion.PressureUnit.kgcm2;
                case UnitsTypePressure.Bar:
                    return UnitConversion.PressureUnit.bar;
                case UnitsTypePressure.KPa:
                    return UnitConversion.PressureUnit.kPa;
                default:
                    return UnitConversion.PressureUnit.NULL;
            }
        }

        /// <summary>
        /// Called when a property gets changed.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // The base notification goes out first. A UnitsType change then also raises
            // notifications for the four converted properties, whose shown values depend on
            // UnitsType even though their stored values do not change.
            base.OnPropertyChanged(propertyName);
            // The compared name is the one registered in the static constructor, "Unitstype". The
            // nested calls pass other names, so they never re-enter this branch.
            if (propertyName == unitsTypeProperty.Name)
            {
                ConvertToUtilsEnum(UnitsType);
                OnPropertyChanged(setpointProperty.Name);
                OnPropertyChanged(maximumPressureAOProperty.Name);
                OnPropertyChanged(maximumDeviationAOProperty.Name);
                OnPropertyChanged(waitDeltaProperty.Name);
            }
        }

        /// <summary>
        /// Converts a value given in the current UnitsType into _internalUnit, and null passes
        /// through as null. While UnitsType still equals the unit it had at create or fetch time,
        /// this converts between identical units.
        /// </summary>
        private double? ConvertToInternalUnit(double? value)
        {
            if (value.HasValue)
            {
                value = UnitConversion.ConvertPressure(value.Value, ConvertToUtilsEnum(UnitsType), _internalUnit);
            }

            return value;
        }

        /// <summary>
        /// Reads the raw stored value and converts it from _internalUnit to the current UnitsType;
        /// an unset value gives null without calling the converter.
        /// </summary>
        private double? ConvertToUnitType(PropertyInfo<double?> property)
        {
            var val = GetProperty(property);
            if (val.HasValue)
            {
                return UnitConversion.ConvertPressure(val.Value, _internalUnit, ConvertToUtilsEnum(UnitsType));
            }

            return null;
        }

        #endregion

        #region Static Constructor

        /// <summary>
        /// Runs once per type before any instance is used, so every descriptor field is set before
        /// a getter, setter or rule can touch it. The string names given here are the ones compared
        /// in OnPropertyChanged.
        /// </summary>
        static GcPressureController()
        {
            applicationIdProperty = RegisterProperty<int>(typeof(GcPressureController), new PropertyInfo<int>("ApplicationId", "ApplicationId"));
            idProperty = RegisterProperty<int>(typeof(GcPressureController), new PropertyInfo<int>("Id", "Id"));
            ezIdProperty = RegisterProperty<int?>(typeof(GcPressureController), new PropertyInfo<int?>("EzId", "EzId"));
            hardwareIdProperty = RegisterProperty<string>(typeof(GcPressureController), new PropertyInfo<string>("HardwareId", "HardwareId"));
            nameProperty = RegisterProperty<string>(typeof(GcPressureController), new PropertyInfo<string>("Name", "Name"));
            typeProperty = RegisterProperty<int?>(typeof(GcPressureController), new PropertyInfo<int?>("Type", "Type"));
            ezNameProperty = RegisterProperty<string>(typeof(GcPressureController), new PropertyInfo<string>("Ezname", "Ezname"));
            pwmenwriteProperty = RegisterProperty<bool?>(typeof(GcPressureController), new PropertyInfo<bool?>("Pwmenwrite", "Pwmenwrite"));
            supportsValueProperty = RegisterProperty<bool>(typeof(GcPressureController), new PropertyInfo<bool>("SupportsValue"));
            pressureCtrlTypeProperty = RegisterProperty<PressureControllerType>(typeof(GcPressureController), new PropertyInfo<PressureControllerType>("PressureCtrlType", "PressureCtrlType"));
            unitsTypeProperty = RegisterProperty<UnitsTypePressure>(typeof(GcPressureController), new PropertyInfo<UnitsTypePressure>("Unitstype", "Unitstype"));
            supportsOutOfControlProperty = RegisterProperty<bool>(typeof(GcPressureController), new PropertyInfo<bool>("SupportsOutOfControl"));
            supportsRunHoldProperty = RegisterProperty<bool>(typeof(GcPressureController), new PropertyInfo<bool>("SupportsRunHold"));
            setpointProperty = RegisterProperty<double?>(typeof(GcPressureController), new PropertyInfo<double?>("Setpoint"));
            supportsSetpointProperty = RegisterProperty<bool>(typeof(GcPressureController), new PropertyInfo<bool>("SupportsSetpoint"));
            maximumDeviationAOProperty = RegisterProperty<double?>(typeof(GcPressureController), new PropertyInfo<double?>("MaximumDeviationAO"));
            maximumPressureAOProperty = RegisterProperty<double?>(typeof(GcPressureController), new PropertyInfo<double?>("MaximumPressureAO"));
            supportsMaximumPressureAOProperty = RegisterProperty<bool>(typeof(GcPressureController), new PropertyInfo<bool>("SupportsMaximumPressureAO"));
            rampableProperty = RegisterProperty<bool?>(typeof(GcPressureController), new PropertyInfo<bool?>("Rampable", "Rampable"));
            waitEnabledProperty = RegisterProperty<bool?>(typeof(GcPressureController), new PropertyInfo<bool?>("WaitEnabled"));
            sneMasterProperty = RegisterProperty<int?>(typeof(GcPressureController), new PropertyInfo<int?>("SneMaster"));
            minimumPressureEzchromProperty = RegisterProperty<double?>(typeof(GcPressureController), new PropertyInfo<double?>("MinimumPressureEzchrom"));
            maximumPressureEzchromProperty = RegisterProperty<double?>(typeof(GcPressureController), new PropertyInfo<double?>("MaximumPressureEzchrom"));
            waitMaximumProperty = RegisterProperty<int?>(typeof(GcPressureController), new PropertyInfo<int?>("WaitMaximum"));
            waitDeltaProperty = RegisterProperty<double?>(typeof(GcPressureController), new PropertyInfo<double?>("WaitDelta"));
            powerMeterProperty = RegisterProperty<double?>(typeof(GcPressureController), new PropertyInfo<double?>("PowerMeter"));
            supportsPowerMeterProperty = RegisterProperty<bool>(typeof(GcPressureController), new PropertyInfo<bool>("SupportsPowerMeter"));

            // These three register through a lambda that selects the C# property, instead of a
            // type plus PropertyInfo pair like the fields above.
            supportsMaximumDeviationAIValueProperty = RegisterProperty<bool>(o => o.SupportsMaximumDeviationAIValue, "SupportsMaximumDeviationAIValue");
            supportsMaximumPressureAIValueProperty = RegisterProperty<bool>(o => o.SupportsMaximumPressureAIValue, "SupportsMaximumPressureAIValue");
            supportsMaximumDeviationAOProperty = RegisterProperty<bool>(o => o.SupportsMaximumDeviationAO, "SupportsMaximumDeviationAOProperty");
        }
        #endregion Static Constructor
    }
}
