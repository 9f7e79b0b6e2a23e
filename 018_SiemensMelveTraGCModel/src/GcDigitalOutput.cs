/*
 * Represents one digital output of an application as an editable CSLA child object whose data is
 * loaded from and saved back through an accessor resolved from the parent analyzer. The stored
 * HardwareId links the output to a matching system-hardware element, and a cached decoder of that
 * id supplies proposed defaults on creation. The limit reference is kept as two integer
 * properties, with 0 meaning none. Runtime state and switching go through the analyzer. Deletion
 * is split in two: Child_DeleteSelf clears the limit and queues the object with the analyzer, and
 * DoDelete later removes the record.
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
    public class GcDigitalOutput : GcBusinessBase<GcDigitalOutput>, IDtoGcDigitalOutput, IDeferredDeletion, IHasIdentificationTag
    {
        /// <summary>
        /// ID
        /// </summary>
        private static readonly PropertyInfo<Int32> applicationIdProperty = RegisterProperty<Int32>(typeof(GcDigitalOutput), new PropertyInfo<Int32>("ApplicationId", "ApplicationId"));

        /// <summary>
        /// Enable RW
        /// </summary>
        private static readonly PropertyInfo<bool?> enableProperty = RegisterProperty<bool?>(typeof(GcDigitalOutput), new PropertyInfo<bool?>("Enable", "Enable"));

        /// <summary>
        /// HardwareId RW
        /// </summary>
        private static readonly PropertyInfo<String> hardwareIdProperty = RegisterProperty<String>(typeof(GcDigitalOutput), new PropertyInfo<String>("HardwareId", "HardwareId"));

        /// <summary>
        /// Cached decoder of HardwareId; it is excluded from serialization and undo snapshots, so
        /// it can be null after deserialization and the HardwareIdDecoded getter rebuilds it on
        /// first use.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private HardwareIdDecoder hardwareIdDecoded;

        /// <summary>
        /// Id RW
        /// </summary>
        private static readonly PropertyInfo<Int32> idProperty = RegisterProperty<Int32>(typeof(GcDigitalOutput), new PropertyInfo<Int32>("Id", "Id"));

        /// <summary>
        /// InjectionSetpoint RW
        /// </summary>
        private static readonly PropertyInfo<bool?> injectionSetpointProperty = RegisterProperty<bool?>(typeof(GcDigitalOutput), new PropertyInfo<bool?>("InjectionSetpoint", "InjectionSetpoint"));

        /// <summary>
        /// Limit
        /// </summary>
        private static readonly PropertyInfo<int> limitIdProperty = RegisterProperty<Int32>(typeof(GcDigitalOutput), new PropertyInfo<Int32>("LimitId"));

        /// <summary>
        /// Limit Application
        /// </summary>
        private static readonly PropertyInfo<int> limitAppProperty = RegisterProperty<Int32>(typeof(GcDigitalOutput), new PropertyInfo<Int32>("LimitApp"));

        /// <summary>
        /// Name
        /// </summary>
        private static readonly PropertyInfo<String> nameProperty = RegisterProperty<String>(typeof(GcDigitalOutput), new PropertyInfo<String>("Name", "Name"));

        /// <summary>
        /// Text0
        /// </summary>
        private static readonly PropertyInfo<String> text0Property = RegisterProperty<String>(typeof(GcDigitalOutput), new PropertyInfo<String>("Text0", "Text0"));

        /// <summary>
        /// Text1
        /// </summary>
        private static readonly PropertyInfo<String> text1Property = RegisterProperty<String>(typeof(GcDigitalOutput), new PropertyInfo<String>("Text1", "Text1"));

        /// <summary>
        /// UseStartupValue
        /// </summary>
        private static readonly PropertyInfo<bool?> useStartupValueProperty = RegisterProperty<bool?>(o => o.UseStartupValue);

        /// <summary>
        /// StartupValue
        /// </summary>
        private static readonly PropertyInfo<bool?> startupValueProperty = RegisterProperty<bool?>(o => o.StartupValue);

        public string IdentificationTag
        {
            // Builds on the parent application's tag, e.g. parent tag "App1" with Id 12 gives
            // "App1:GcDigitalOutput-12".
            get { return string.Format("{0}:GcDigitalOutput-{1}", ParentApplication.IdentificationTag, Id); }
        }

        public TrainRelation[] TrainRelations
        {
            get { return TrainExtensions.TrainRelations(this); }
        }

        public string TrainAssignments
        {
            get { return TrainExtensions.TrainAssignments(this); }
        }

        public override string ToString()
        {
            return "GcDigitalOutput " + this.ApplicationId + " " + this.Id;
        }

        public Int32 ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }

        public bool? Enable
        {
            get { return GetProperty(enableProperty); }
            set { SetProperty(enableProperty, value); }
        }

        public String HardwareId
        {
            get { return GetProperty(hardwareIdProperty); }
            set
            {
                // The old value must be read before SetProperty overwrites it, so that the
                // hardware element losing this output and the one gaining it are both refreshed.
                var oldProp = this.HardwareId;
                var newProp = value;
                SetProperty(hardwareIdProperty, value);
                // Clearing the cache makes the next read of HardwareIdDecoded decode the new id
                // instead of returning the previous one.
                hardwareIdDecoded = null;
                RefreshApplicationContainment(oldProp);
                RefreshApplicationContainment(newProp);
          
            }
        }

        private void RefreshApplicationContainment(string prop)
        {
            // Null or empty ids and objects without an analyzer (such as placeholders) are
            // skipped; otherwise the first system digital output with an equal HardwareId is
            // refreshed, and nothing happens if none matches.
            if (!string.IsNullOrEmpty(prop) && ParentAnalyzer != null)
            {
                var asobj = (IInternalSystemHardwareElement)this.ParentAnalyzer.SystemHardware.SystemDigitalOutputList.FirstOrDefault(p => p.HardwareId == prop);
                if (asobj != null)
                {
                    asobj.RefreshApplicationContainment();
                }
            }
        }
    

        public GcDigitalOutputState State
        {
            // Needs ParentAnalyzer to be set; the state is looked up by the pair ApplicationId and
            // Id, not by HardwareId.
            get { return ParentAnalyzer.GetDigitalOutputState(this.ApplicationId, this.Id); }
        }

        public HardwareIdDecoder HardwareIdDecoded
        {
            get
            {
                // The cached decoder is cleared when HardwareId is set and is rebuilt here
                // on demand.
                if (hardwareIdDecoded == null)
                    hardwareIdDecoded = new HardwareIdDecoder(HardwareId);
                return hardwareIdDecoded;
            }
        }

        public GcSystemDigitalOutput System
        {
            get
            {
                var analyzer = ParentAnalyzer;
                if (analyzer != null)
                {
                    var parent = analyzer.SystemHardware.SystemDigitalOutputList;
                    // Matching is by HardwareId equality, so this returns null when no analyzer is
                    // set or when no system output carries the same id.
                    return parent.FirstOrDefault(p => p.HardwareId == this.HardwareId);
                }
                return null;
            }
        }


        public Int32 Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        public bool? InjectionSetpoint
        {
            get { return GetProperty(injectionSetpointProperty); }
            set { SetProperty(injectionSetpointProperty, value); }
        }

        public GcLimit Limit
        {
            get
            {
                GcLimit limit = null;
                // ReadProperty is used so the two stored integers are read directly; 0 in either
                // one means no limit is referenced.
                int app = ReadProperty(limitAppProperty);
                int limitId = ReadProperty(limitIdProperty);
                // A limit is resolved only when both parts are nonzero, e.g. LimitApp 3 and
                // LimitId 7 look up application 3 and then limit 7 in its LimitList.
                if (limitId != 0 && app != 0)
                {
                    var application = ParentAnalyzer.GetApplicationById(app);
                    limit = application.LimitList.FindById(limitId);
                }
                return limit;
            }
            set
            {
                // A limit is stored by value as its application id and its own id, not as an
                // object reference; assigning null writes 0 to both.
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

        public int? LimitApp
        {
            get
            {
                // Converts the stored 0 back to null, mirroring Child_Fetch, which stores a null
                // dto value as 0.
                int ret = ReadProperty(limitAppProperty);
                return (ret == 0 ? null : new int?(ret));
            }
        }

        public int? LimitRef
        {
            get
            {
                // Same 0-to-null mapping as LimitApp, applied to the limit id.
                int ret = ReadProperty(limitIdProperty);
                return (ret == 0 ? null : new int?(ret));
            }
        }

        [GcTestProp("0.000", "9.000")]
        public String Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        [GcTestProp("0.000", "9.000")]
        public String Text0
        {
            get { return GetProperty(text0Property); }
            set { SetProperty(text0Property, value); }
        }

        [GcTestProp("0.000", "9.000")]
        public String Text1
        {
            get { return GetProperty(text1Property); }
            set { SetProperty(text1Property, value); }
        }

        public bool? UseStartupValue
        {
            get { return GetProperty(useStartupValueProperty); }
            set { SetProperty(useStartupValueProperty, value); }
        }

        public bool? StartupValue
        {
            get { return GetProperty(startupValueProperty); }
            set { SetProperty(startupValueProperty, value); }
        }

        public bool SupportsIoStartUp
        {
            // Needs ParentAnalyzer and its capabilities; the answer comes from the analyzer, not
            // from this output.
            get { return ParentAnalyzer.Capabilities.Capabilities.SupportsIoStartUp; }
        }

        public bool IsControllerOwned()
        {
            // A new decoder is built on every call rather than using the cached one.
            var test = new HardwareIdDecoder(this.HardwareId);
            return HardwareIdDecoder.IsControllerOwned(test);
        }

        public void Toggle()
        {
            try
            {
                // The current value comes from the live analyzer state; if State or its Value is
                // null, the resulting exception is caught below.
                var value = this.State.Value.Value;
                SetValue(!value);
            }
            catch (Exception ex)
            {
                // Every failure while reading state or sending the command is logged with its
                // message and swallowed, so a toggle that fails leaves no trace for the caller
                // beyond the log.
                OBJECT.CS3Trace(this).Error(Exception => ex.Message);
            }
        }

        public void SetValue(bool newValue)
        {
            CS3Trace cs3T = OBJECT.CS3Trace(this);
            // Sends the command through the analyzer and does not change any property of this
            // object; the debug entry is written only after Execute returns.
            GcIoCommand.Execute(ParentAnalyzer, this, newValue);
            cs3T.Debug(Msg => "Toggle_Initiated", Name => this.Name, NewValue => newValue);
        }


        #region Factory Methods

        /// <summary>
        /// UI
        /// </summary>
        private GcDigitalOutput()
        {
            /* Require use of factory methods */
        }

        public static GcDigitalOutput BuildPlaceholder()
        {
            // Goes through the private constructor directly, so no data-portal method runs and
            // ParentAnalyzer stays unset.
            return new GcDigitalOutput();
        }

        internal static GcDigitalOutput BuildDigitalOutput(GcAnalyzer analyzer, GcDigitalOutputList gcAppdo, IDtoGcDigitalOutput dto)
        {
            // The list argument is not passed on; CSLA routes the analyzer and dto to Child_Fetch.
            return DataPortal.FetchChild<GcDigitalOutput>(new object[] { analyzer, dto });
        }

        public static GcDigitalOutput NewGcDigitalOutput(GcAnalyzer analyzer, GcSystemDigitalOutput element, GcApplication application)
        {
            // CreateChild runs Child_Create with the analyzer and hardware element; ApplicationId
            // is assigned afterwards through the property setter because Child_Create does not
            // receive the application.
            var result = DataPortal.CreateChild<GcDigitalOutput>(new object[] { analyzer, element });
            result.ApplicationId = application.Id;
            return result;
        }


        #endregion

        #region Data Access

        #region Validation Rules

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // Both rules are keyed to idProperty, so they are re-checked when Id changes.
            this.ValidationRules.AddRule<GcDigitalOutput>(NoDuplicateIds<GcDigitalOutput>, new RuleArgs(idProperty));
            this.ValidationRules.AddRule<GcDigitalOutput>(ExcludedIds<GcDigitalOutput>, new RuleArgs(idProperty));
        }

        private static bool ExcludedIds<T>(T target, RuleArgs e) where T : GcDigitalOutput
        {
            var valid = true;
            var id = target.ReadProperty(idProperty);
            // Valid ids are positive and outside 101 to 499: for example 100 and 500 pass, while
            // 0, -1 and 250 fail.
            if (id > 0)
            {
                if (id >= 101 && id <= 499)
                {
                    valid = false;
                }
            }
            else
            {
                valid = false;
            }

            if (!valid)
            {
                // The text calls the range a recommendation, but the rule still returns false for
                // an id in that range.
                e.Description = MessageBuilder.BuildMessage("steValidation_HardwareIO_IdMayNotBeInRange", "Id must be greater 0 and it is recommended to not be in range of 101 to 499");
                return false;
            }
            return true;



        }

        private static bool NoDuplicateIds<T>(T target, RuleArgs e) where T : GcDigitalOutput
        {
            var valid = true;
            // An output without a parent list passes unconditionally; with a parent, an Id of 0
            // fails.
            var parent = (GcDigitalOutputList)target.Parent;
            if (parent != null)
            {
                var probeId = target.ReadProperty(idProperty);
                if (probeId != 0)
                {
                    foreach (var probe in parent)
                    {
                        // ReferenceEquals excludes the object itself, so only another entry in the
                        // same list with the same Id makes this fail; e.g. two entries both with
                        // Id 5 are each reported as invalid.
                        if (probe.Id == probeId && !ReferenceEquals(probe, target))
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
            if (!valid)
            {
                e.Description = MessageBuilder.BuildMessage("steValidation_Hardware_IdMustBeUnique", "Id must be unique");
            }
            return valid;

        }

        #endregion

        #region Save Methods

        protected void Child_Create(GcAnalyzer analyzer, GcSystemDigitalOutput element)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            // The analyzer must be stored before any code that reads ParentAnalyzer runs on this
            // object.
            ParentAnalyzer = analyzer;
            var sample = new HardwareIdDecoder(element.HardwareId);
            LoadProperty(hardwareIdProperty, element.HardwareId);
            // Id and Name start as the decoder's proposals for this hardware id, and the state
            // texts default to OFF and ON; other properties keep their type defaults.
            LoadProperty(idProperty, sample.ProposedId);
            LoadProperty(nameProperty, sample.ProposedName);
            LoadProperty(text0Property, "OFF");
            LoadProperty(text1Property, "ON");

            eh.Exit();
        }

        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcDigitalOutput dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");

            ParentAnalyzer = analyzer;
            // Child_Fetch calls MarkAsChild explicitly; Child_Create does not.
            MarkAsChild();
            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(idProperty, dto.Id);
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(enableProperty, dto.Enable);
            LoadProperty(hardwareIdProperty, dto.HardwareId);
            // The decoder is built eagerly here, unlike the lazy path in HardwareIdDecoded.
            hardwareIdDecoded = new HardwareIdDecoder(dto.HardwareId);
            LoadProperty(text0Property, dto.Text0);
            LoadProperty(text1Property, dto.Text1);
            // Null limit parts are stored as 0, the value the Limit, LimitApp and LimitRef getters
            // treat as none.
            LoadProperty(limitAppProperty, dto.LimitApp ?? 0);
            LoadProperty(limitIdProperty, dto.LimitRef ?? 0);
            LoadProperty(injectionSetpointProperty, dto.InjectionSetpoint);
            // Null startup flags are loaded as false, so a fetched object reports false rather
            // than null for these two.
            LoadProperty(useStartupValueProperty, dto.UseStartupValue ?? false);
            LoadProperty(startupValueProperty, dto.StartupValue ?? false);

            eh.Exit();
        }

        protected void Child_Update()
        {
            var log = Logging.GetInstance();
            var eh = new EH(log);
            // The accessor implementation is resolved from the analyzer's Implementation on each
            // save, and it needs a connection set before the update call.
            var objPort = (IDtoGcDigitalOutputAccessor)Lookup.CreateObject(typeof(IDtoGcDigitalOutputAccessor), ParentAnalyzer.Implementation);
            objPort.SetConnection(ParentAnalyzer.GetConnection());
            objPort.UpdateObject(this);
            eh.Exit();
        }

        protected void Child_Insert()
        {
            var log = Logging.GetInstance();
            var eh = new EH(log);

            // Same accessor resolution as Child_Update, but the record is inserted rather than
            // updated.
            var objPort = (IDtoGcDigitalOutputAccessor)Lookup.CreateObject(typeof(IDtoGcDigitalOutputAccessor), ParentAnalyzer.Implementation);
            objPort.SetConnection(ParentAnalyzer.GetConnection());
            objPort.InsertObject(this);

            eh.Exit();
        }

        protected void Child_DeleteSelf()
        {
            // The row is not deleted here: the object is handed to the analyzer for later removal
            // through DoDelete.
            ParentAnalyzer.AddForDeferredDeletion(this);
            this.Limit = null; //before we can do so we need to resolve reference
            var objPort = (IDtoGcDigitalOutputAccessor) Lookup.CreateObject(typeof (IDtoGcDigitalOutputAccessor), ParentAnalyzer.Implementation);
            objPort.SetConnection(ParentAnalyzer.GetConnection());
            // Saves the cleared limit reference through an update, so the stored row no longer
            // points at a limit before it is deleted.
            objPort.UpdateObject(this); 
          
        }

        public void DoDelete()
        {
            var log = Logging.GetInstance();
            var eh = new EH(log);

            var objPort = (IDtoGcDigitalOutputAccessor) Lookup.CreateObject(typeof (IDtoGcDigitalOutputAccessor), ParentAnalyzer.Implementation);
            objPort.SetConnection(ParentAnalyzer.GetConnection());
            // Performs the actual delete of the record queued in Child_DeleteSelf, using a fresh
            // accessor and connection from the analyzer.
            objPort.DeleteObject(this);
            eh.Exit();
        }

        public int DeleteOrder
        {
            // A constant returned for every digital output as part of IDeferredDeletion.
            get { return 60; }
        }

        #endregion

        #endregion
    }
}
