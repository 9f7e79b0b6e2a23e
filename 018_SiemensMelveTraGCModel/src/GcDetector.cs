/*
 * Models one detector of an analyzer application as an editable CSLA child business object,
 * exposing its configuration values, its live state and three hardware commands. Configuration
 * values are registered CSLA properties that are either loaded from a DTO in Child_Fetch or
 * proposed from a system hardware element's decoded hardware id in Child_Create. Saving goes
 * through an accessor looked up from the parent analyzer's implementation, while deletion is
 * handed to the analyzer and carried out later through DoDelete. ParentAnalyzer is the shared hub
 * for state, applications, system hardware, connections and IO commands, so it has to be set
 * before those members are used.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System;
using System.Linq;
using Csla;
using Csla.Validation;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Implements IDeferredDeletion through DoDelete and DeleteOrder, and IHasIdentificationTag
    /// through IdentificationTag.
    /// </summary>
    [Serializable()]
    public class GcDetector : GcBusinessBase<GcDetector>, IDtoGcDetector, IDeferredDeletion, IHasIdentificationTag
    {
        public string IdentificationTag
        {
            // Prefixes the parent application's tag to this detector's Id; for example, a parent
            // tag "X" and Id 3 give "X:GcDetector-3".
            get { return String.Format("{0}:GcDetector-{1}", ParentApplication.IdentificationTag, Id); }
        }

        public TrainRelation[] TrainRelations
        {
            get { return TrainExtensions.TrainRelations(this); }
        }

        public string TrainAssignments
        {
            get { return TrainExtensions.TrainAssignments(this); }
        }

        public string ApplicationName
        {
            get
            {
                // Looks up the application by this detector's ApplicationId; when nothing matches,
                // the empty string is returned instead of null.
                var application = this.ParentAnalyzer.GetApplicationById(this.ApplicationId);
                if (application != null)
                {
                    return application.Name;
                }
                return "";
            }
        }

        /// <summary>
        /// Kept out of serialization and CSLA undo snapshots, so after deserialization the field is
        /// null and the getter rebuilds the decoder from HardwareId on first use.
        /// </summary>
        [NonSerialized()]
        [NotUndoable()]
        private HardwareIdDecoder hardwareIdDecoded;
        public HardwareIdDecoder HardwareIdDecoded
        {
            get
            {
                // The decoder is created once and reused until setting HardwareId clears it.
                if (this.hardwareIdDecoded == null)
                {
                    this.hardwareIdDecoded = new HardwareIdDecoder(this.HardwareId);
                }

                return this.hardwareIdDecoded;
            }
        }

        public GcSystemHardwareElement System
        {
            get
            {
                if (null != this.ParentAnalyzer)
                {
                    // Matches on HardwareId and returns the first system hardware detector found,
                    // or null when there is no parent analyzer or no match.
                    return this.ParentAnalyzer.SystemHardware.SystemHardwareDetectorList.FirstOrDefault(p => p.HardwareId == this.HardwareId);
                }
                return null;
            }
        }

        #region Business Properties

        /// <summary>
        /// Each business property follows the same CSLA pattern: a static PropertyInfo registered
        /// once per type, read through GetProperty and written through SetProperty, which marks the
        /// object dirty on change. The factory methods use LoadProperty instead, so loaded values
        /// do not count as edits.
        /// </summary>
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);
        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }

        private static PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);
        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        private static PropertyInfo<String> hardwareIdProperty = RegisterProperty<String>(o => o.HardwareId);
        public String HardwareId
        {
            get { return GetProperty(hardwareIdProperty); }
            set
            {
                // The old value has to be captured before SetProperty so that the element the
                // detector leaves can also be refreshed.
                var prevHwId = this.HardwareId;
                var newHwId = value;

                SetProperty(hardwareIdProperty, value);
                // Clearing the cached decoder makes HardwareIdDecoded rebuild from the new id on
                // its next read.
                this.hardwareIdDecoded = null;

                // Both the previous and the new hardware elements are refreshed. For example,
                // moving from id A to id B updates element A, which no longer holds this detector,
                // and element B, which now does.
                RefreshApplicationContainment(prevHwId);
                RefreshApplicationContainment(newHwId);
            }
        }

        /// <summary>
        /// Refreshes the system hardware detector whose HardwareId equals the given id. It does
        /// nothing for a null or empty id, before a parent analyzer is set, or when no element
        /// matches.
        /// </summary>
        private void RefreshApplicationContainment(string prop)
        {
            if (string.IsNullOrEmpty(prop) || this.ParentAnalyzer == null)
            {
                return;
            }

            IInternalSystemHardwareElement hardwareElement = this.ParentAnalyzer.SystemHardware.SystemHardwareDetectorList.FirstOrDefault(p => p.HardwareId == prop);
            if (hardwareElement != null)
            {
                hardwareElement.RefreshApplicationContainment();
            }
        }




        private static PropertyInfo<String> nameProperty = RegisterProperty<String>(o => o.Name);
        [GcTestProp("0.000", "9.000")]
        public String Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }


        private static PropertyInfo<DetectorType> detectorTypeProperty = RegisterProperty<DetectorType>(o => o.DetectorType);
        public DetectorType DetectorType
        {
            get { return GetProperty(detectorTypeProperty); }
            set { SetProperty(detectorTypeProperty, value); }
        }

        private static PropertyInfo<Double?> minSamplePeriodProperty = RegisterProperty<Double?>(o => o.MinSamplePeriod);
        [GcTestProp("0.000", "9.000")]
        public Double? MinSamplePeriod
        {
            get { return GetProperty(minSamplePeriodProperty); }
            set { SetProperty(minSamplePeriodProperty, value); }
        }

        private static PropertyInfo<Double?> maxSamplePeriodProperty = RegisterProperty<Double?>(o => o.MaxSamplePeriod);
        [GcTestProp("0.000", "9.000")]
        public Double? MaxSamplePeriod
        {
            get { return GetProperty(maxSamplePeriodProperty); }
            set { SetProperty(maxSamplePeriodProperty, value); }
        }

        private static PropertyInfo<Double?> balanceLimitProperty = RegisterProperty<Double?>(o => o.BalanceLimit);
        [GcTestProp("0.000", "9.000")]
        public Double? BalanceLimit
        {
            get { return GetProperty(balanceLimitProperty); }
            set { SetProperty(balanceLimitProperty, value); }
        }

        private static PropertyInfo<bool> supportsManualIgniteProperty = RegisterProperty<bool>(o => o.SupportsManualIgnite);
        public bool SupportsManualIgnite
        {
            get { return GetProperty(supportsManualIgniteProperty); }
            set { SetProperty(supportsManualIgniteProperty, value); }
        }

        private static PropertyInfo<bool?> disableBiasProperty = RegisterProperty<bool?>(o => o.DisableBias);
        public bool? DisableBias
        {
            get { return GetProperty(disableBiasProperty); }
            set { SetProperty(disableBiasProperty, value); }
        }


        private static PropertyInfo<bool> supportsDisableBiasProperty = RegisterProperty<bool>(o => o.SupportsDisableBias);
        public bool SupportsDisableBias
        {
            get { return GetProperty(supportsDisableBiasProperty); }
            set { SetProperty(supportsDisableBiasProperty, value); }
        }

		private static PropertyInfo<bool> supportsBalanceWriteProperty = RegisterProperty<bool>(o => o.SupportsBalanceWrite);
		public bool SupportsBalanceWrite
        {
			get { return GetProperty(supportsBalanceWriteProperty); }
			set { SetProperty(supportsBalanceWriteProperty, value); }
        }

		private static PropertyInfo<Double?> BalanceWriteProperty = RegisterProperty<Double?>(o => o.BalanceWrite);
		public Double? BalanceWrite
        {
			get { return GetProperty(BalanceWriteProperty); }
			set { SetProperty(BalanceWriteProperty, value); }
        }

        private static PropertyInfo<bool> supportsForceBalanceProperty = RegisterProperty<bool>(o => o.SupportsForceBalance);
        public bool SupportsForceBalance
        {
            get { return GetProperty(supportsForceBalanceProperty); }
            set { SetProperty(supportsForceBalanceProperty, value); }
        }



        private static PropertyInfo<bool?> selectGainProperty = RegisterProperty<bool?>(o => o.SelectGain);
        public bool? SelectGain
        {
            get { return GetProperty(selectGainProperty); }
            set { SetProperty(selectGainProperty, value); }
        }


        private static PropertyInfo<bool> supportsSelectGainProperty = RegisterProperty<bool>(o => o.SupportsSelectGain);
        public bool SupportsSelectGain
        {
            get { return GetProperty(supportsSelectGainProperty); }
            set { SetProperty(supportsSelectGainProperty, value); }
        }


        private static PropertyInfo<bool?> invertSignalProperty = RegisterProperty<bool?>( o => o.InvertSignal );
        public bool? InvertSignal
        {
            get { return GetProperty(invertSignalProperty); }
            set { SetProperty(invertSignalProperty, value); }
        }

        private static PropertyInfo<bool> supportsInvertSignalProperty = RegisterProperty<bool>( o => o.SupportsInvertSignal );
        public bool SupportsInvertSignal
        {
            get { return GetProperty(supportsInvertSignalProperty); }
            set { SetProperty(supportsInvertSignalProperty, value); }
        }



        private static PropertyInfo<bool> supportsBridgeVoltageProperty = RegisterProperty<bool>(o => o.SupportsBridgeVoltage);
        public bool SupportsBridgeVoltage
        {
            get { return GetProperty(supportsBridgeVoltageProperty); }
            set { SetProperty(supportsBridgeVoltageProperty, value); }
        }


        private static PropertyInfo<Double?> bridgeVoltageProperty = RegisterProperty<Double?>(o => o.BridgeVoltage);
        public Double? BridgeVoltage
        {
            get { return GetProperty(bridgeVoltageProperty); }
            set { SetProperty(bridgeVoltageProperty, value); }
        }

        private static PropertyInfo<bool> supportsBridgeEnableProperty = RegisterProperty<bool>(o => o.SupportsBridgeEnable);
        public bool SupportsBridgeEnable
        {
            get { return GetProperty(supportsBridgeEnableProperty); }
            set { SetProperty(supportsBridgeEnableProperty, value); }
        }


        private static PropertyInfo<bool> supportsBridgeGainProperty = RegisterProperty<bool>(o => o.SupportsBridgeGain);
        public bool SupportsBridgeGain
        {
            get { return GetProperty(supportsBridgeGainProperty); }
            set { SetProperty(supportsBridgeGainProperty, value); }
        }


        private static PropertyInfo<BridgeGainValues> bridgeGainProperty = RegisterProperty<BridgeGainValues>(o => o.BridgeGain);
        public BridgeGainValues BridgeGain
        {
            get { return GetProperty(bridgeGainProperty); }
            set { SetProperty(bridgeGainProperty, value); }
        }


        #endregion
        #region Operational Properties
        /// <summary>
        /// Not stored on this object; every read asks the parent analyzer for the current state
        /// keyed by ApplicationId and Id.
        /// </summary>
        public GcDetectorState State
        {
            get
            {
                return this.ParentAnalyzer.GetDetectorState(this.ApplicationId, this.Id);
            }
        }
        #endregion

        #region CommandMethods
        /// <summary>
        /// Returns true without consulting SupportsForceBalance or State.
        /// </summary>
        public Boolean CanForceBalance
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Sends a single true value for the DetectorForceBalance IO element through GcIoCommand,
        /// targeting this detector on its parent analyzer; the outcome is only traced.
        /// </summary>
        public void ForceBalance()
        {
            CS3Trace cS3Trace = this.CS3Trace();
            if (this.CanForceBalance)
            {
                bool toggleValue = true;

                cS3Trace.Info(buttonPressed => "[DetectorForceBalance] ... (GcDetector) execute command");

                GcIoCommand.Execute(this.ParentAnalyzer, this, toggleValue, IoElement.DetectorForceBalance);
            }
            else
            {
                cS3Trace.Info(buttonPressed => "[DetectorForceBalance] ... (GcDetector) not available");
            }
        }

        /// <summary>
        /// Returns true unconditionally, so Ignite always takes the execute branch.
        /// </summary>
        public Boolean CanIgnite
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Same flow as ForceBalance, but targeting the DetectorIgnite IO element.
        /// </summary>
        public void Ignite()
        {
            CS3Trace cS3Trace = this.CS3Trace();
            if (this.CanIgnite)
            {
                bool toggleValue = true; // always true for ignite

                cS3Trace.Info(buttonPressed => "[DetectorIgnite] ... (GcDetector) execute command");

                GcIoCommand.Execute(this.ParentAnalyzer, this, toggleValue, IoElement.DetectorIgnite);
            }
            else
            {
                cS3Trace.Info(buttonPressed => "[DetectorIgnite] ... (GcDetector) not available");
            }
        }

        /// <summary>
        /// Allowed only when the detector supports bridge enable and the analyzer currently reports
        /// a bridge enable value. A null value means the current state is unknown and there is
        /// nothing to invert.
        /// </summary>
        public Boolean CanBridgeToggle
        {
            get
            {
                if (this.SupportsBridgeEnable)
                {
                    return this.State.BridgeEnable != null;
                }
                return false;
            }
        }

        public void BridgeToggle()
        {
            CS3Trace cS3Trace = this.CS3Trace();
            if (this.CanBridgeToggle)
            {
                cS3Trace.Info(buttonPressed => "[DetectorBridgeToggle] ... (GcDetector) execute command");

                // The cast relies on CanBridgeToggle having seen a non-null value; the command
                // carries the opposite of the reported state, so a bridge reported as true is sent
                // false.
                bool toggleValue = !(bool)this.State.BridgeEnable;

                GcIoCommand.Execute(this.ParentAnalyzer, this, toggleValue, IoElement.DetectorBridgeToggle);
            }
            else
            {
                cS3Trace.Info(buttonPressed => "[DetectorBridgeToggle] ... (GcDetector) ToggleValue not available");
            }
        }

        #endregion

        #region Business Rules
        /// <summary>
        /// Id must lie in the inclusive range 0 to 19, and NoDuplicateIds additionally rejects 0
        /// and repeats among siblings whenever the detector sits in a list.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(idProperty, 0));
            ValidationRules.AddRule(CommonRules.IntegerMaxValue, new CommonRules.IntegerMaxValueRuleArgs(idProperty, 19));
            ValidationRules.AddRule<GcDetector>(NoDuplicateIds<GcDetector>, new RuleArgs(idProperty));

        }

        /// <summary>
        /// Validates the Id against every detector in the parent list. A detector with no parent
        /// list passes. Id 0 inside a list fails. Otherwise the check fails as soon as another
        /// instance with the same Id is found; for example, if siblings hold Ids 1 and 2, a new
        /// detector with Id 2 is invalid.
        /// </summary>
        private static bool NoDuplicateIds<T>(T target, RuleArgs e) where T : GcDetector
        {
            bool valid = true;
            // Parent is cast through object so the CSLA parent reference can be treated as the
            // concrete detector list.
            GcDetectorList detectorList = (GcDetectorList)(object)target.Parent;

            if (detectorList != null)
            {
                // ReadProperty reads the stored value directly rather than going through the
                // public getter.
                int tid = target.ReadProperty<int>(idProperty);
                if (tid != 0)
                {
                    foreach (GcDetector det in detectorList)
                    {
                        // The reference check skips the target itself, so a detector never
                        // conflicts with its own entry in the list.
                        if (det.Id == tid && !object.ReferenceEquals(det, target))
                        {
                            valid = false;
                            break;
                        }
                    }
                }
                else
                {
                    valid = false;
                }
            }
            if (valid == false)
            {
                // Sets a localized message under the given key with the English fallback text,
                // shared by both the zero-id and the duplicate-id failures.
                e.Description = MessageBuilder.BuildMessage("steValidation_Hardware_IdMustBeUnique", "Id must be unique");
            }
            return valid;
        }

        #endregion

        #region Factory Methods
        /// <summary>
        /// Creates the detector through the CSLA data portal, which routes to Child_Fetch with the
        /// analyzer and DTO; the list argument is not passed on.
        /// </summary>
        internal static GcDetector BuildGcAppDetector(GcAnalyzer analyzer, GcDetectorList gcAppDetector, IDtoGcDetector dto)
        {
            return DataPortal.FetchChild<GcDetector>(analyzer, dto);
        }

        /// <summary>
        /// Builds a new detector from a system hardware element. Only the hardware id and the Id
        /// and Name proposed by decoding that id are filled in, so ApplicationId and all settings
        /// keep their defaults.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, GcSystemHardwareElement element)
        {
            Logging l = Logging.GetInstance();
            EH eh = new EH(l);
            {
                this.ParentAnalyzer = analyzer;
                // LoadProperty bypasses the HardwareId setter, so no application containment
                // refresh happens here and the cached decoder field stays empty.
                LoadProperty(hardwareIdProperty, element.HardwareId);
                var tempHardwareIdDecoded = new HardwareIdDecoder(element.HardwareId);

                LoadProperty(idProperty, tempHardwareIdDecoded.ProposedId);
                LoadProperty(nameProperty, tempHardwareIdDecoded.ProposedName);
            }
            eh.Exit();
        }

        /// <summary>
        /// Fills every business property from the DTO after checking that the DTO is not null and
        /// binding the parent analyzer, and marks the object as a CSLA child so it is saved as part
        /// of its parent.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcDetector dto)
        {
            Logging l = Logging.GetInstance();
            EH eh = new EH(l);
            {
                eh.Check_NotNull(dto, "dto was nul");
                this.ParentAnalyzer = analyzer;
                MarkAsChild();
                LoadProperty(applicationIdProperty, dto.ApplicationId);
                LoadProperty(idProperty, dto.Id);
                LoadProperty(hardwareIdProperty, dto.HardwareId);
	            // Because LoadProperty skipped the setter, the decoder cache is primed here
	            // directly from the DTO's hardware id.
	            this.hardwareIdDecoded = new HardwareIdDecoder(dto.HardwareId);
                LoadProperty(nameProperty, dto.Name);
                LoadProperty(detectorTypeProperty, dto.DetectorType);
                LoadProperty(minSamplePeriodProperty, dto.MinSamplePeriod);
                LoadProperty(maxSamplePeriodProperty, dto.MaxSamplePeriod);
                LoadProperty(balanceLimitProperty, dto.BalanceLimit);
                LoadProperty(supportsManualIgniteProperty, dto.SupportsManualIgnite);
                LoadProperty(disableBiasProperty, dto.DisableBias);
                LoadProperty(supportsDisableBiasProperty, dto.SupportsDisableBias);
				LoadProperty(BalanceWriteProperty, dto.BalanceWrite);
				LoadProperty(supportsBalanceWriteProperty, dto.SupportsBalanceWrite);

                // Check to see if the parent analyter is a Record.  If so, we won't support force balance.
                if (this.ParentAnalyzer.Type == Network.AnalyzerStatusInterface.NetworkAnalyzerType.VirtualAnalyzer)
                {
                    // SupportsForceBalance is the one capability not taken from the DTO: it is
                    // derived from the analyzer type alone.
                    LoadProperty(supportsForceBalanceProperty, false);
                }
                else
                {
                    LoadProperty(supportsForceBalanceProperty, true);
                }
                LoadProperty(selectGainProperty, dto.SelectGain);
                LoadProperty(supportsSelectGainProperty, dto.SupportsSelectGain);

                LoadProperty(invertSignalProperty, dto.InvertSignal);
                LoadProperty(supportsInvertSignalProperty, dto.SupportsInvertSignal);

                LoadProperty(bridgeVoltageProperty, dto.BridgeVoltage);
                LoadProperty(supportsBridgeVoltageProperty, dto.SupportsBridgeVoltage);

                LoadProperty(supportsBridgeEnableProperty, dto.SupportsBridgeEnable);
                LoadProperty(bridgeGainProperty, dto.BridgeGain);
                LoadProperty(supportsBridgeGainProperty, dto.SupportsBridgeGain);
            }
            eh.Exit();
        }

        protected void Child_Update()
        {
            // The accessor implementation is resolved from the parent analyzer's Implementation
            // and given the analyzer's connection before the update is written.
            IDtoGcDetectorAccessor accessor = Lookup.CreateObject(typeof(IDtoGcDetectorAccessor), this.ParentAnalyzer.Implementation) as IDtoGcDetectorAccessor;
            {
                accessor.SetConnection(this.ParentAnalyzer.GetConnection());
                accessor.UpdateObject(this);
            }
        }

        /// <summary>
        /// Uses the same accessor lookup and connection setup as Child_Update, but inserts the
        /// detector as a new record.
        /// </summary>
        protected void Child_Insert()
        {
            IDtoGcDetectorAccessor accessor = Lookup.CreateObject(typeof(IDtoGcDetectorAccessor), this.ParentAnalyzer.Implementation) as IDtoGcDetectorAccessor;
            {
                accessor.SetConnection(this.ParentAnalyzer.GetConnection());
                accessor.InsertObject(this);
            }
        }

        /// <summary>
        /// Only queues this detector on the parent analyzer; the actual database work happens later
        /// when the analyzer calls DoDelete.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            // this assures that any database deletion takes place as the last thing 
            this.ParentAnalyzer.AddForDeferredDeletion(this);
        }

        /// <summary>
        /// Performs the queued deletion through the looked-up accessor. It silently does nothing
        /// when the detector has no parent analyzer.
        /// </summary>
        public void DoDelete()
        {
            if (this.ParentAnalyzer == null)
            {
                return;
            }
            IDtoGcDetectorAccessor accessor = Lookup.CreateObject(typeof(IDtoGcDetectorAccessor), this.ParentAnalyzer.Implementation) as IDtoGcDetectorAccessor;
            {
                accessor.SetConnection(this.ParentAnalyzer.GetConnection());
                accessor.DeleteObject(this);
            }
        }
        /// <summary>
        /// Constant value reported as this object's deletion order through IDeferredDeletion.
        /// </summary>
        public int DeleteOrder
        {
            get { return 70; }
        }
        #endregion
    }
}
