/*
 * Represents one analog input assigned to an application of an analyzer, as a CSLA child business
 * object whose values live in registered properties. Child_Create fills a new instance from a
 * system analog input, and Child_Fetch fills one from a DTO; both set ParentAnalyzer first, which
 * State, Limit, persistence and the containment refresh all dereference. Child_Insert and
 * Child_Update write through an accessor resolved from the analyzer's implementation. Deletion
 * happens in two steps: Child_DeleteSelf registers the object with the analyzer and writes an
 * update, and DoDelete issues the actual delete. Validation rules on Id reject zero, duplicates
 * within the parent list and ids 101 to 499.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Csla;
using System.Windows.Markup;
using Csla.Validation;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;


namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// GcAnalogInput.
    /// </summary>
    [Serializable()]
    public class GcAnalogInput : GcBusinessBase<GcAnalogInput>, IDtoGcAppai, IDeferredDeletion, IHasIdentificationTag
    {
        /// <summary>
        /// Identification string in format parentApplicationTag:GcAnalogInput-analogInputId.
        /// </summary>
        public string IdentificationTag
        {
            get
            {
                // Dereferences ParentApplication, so the parent application must be set. For a
                // parent tag P and Id 7, the result is "P:GcAnalogInput-7".
                return String.Format("{0}:GcAnalogInput-{1}", ParentApplication.IdentificationTag, this.Id);
            }
        }

        /// <summary>
        /// The names of the Trains to which the AI belongs.
        /// </summary>
        public TrainRelation[] TrainRelations
        {
            get
            {
                // Computed on every read by TrainExtensions from this instance; nothing is cached
                // here.
                return TrainExtensions.TrainRelations(this);
            }
        }

        /// <summary>
        /// A single string giving the names of the Trains to which the AI belongs in the form of "(TrainName) & (TrainName)...".
        /// Null if no Train relations.
        /// </summary>
        public string TrainAssignments
        {
            get
            {
                return TrainExtensions.TrainAssignments(this);
            }
        }

        /// <summary>
        /// Joins ApplicationId and Id with spaces, so ApplicationId 3 and Id 12 give "GcAnalogInput
        /// 3 12".
        /// </summary>
        public override string ToString()
        {
            return "GcAnalogInput " + this.ApplicationId + " " + this.Id;
        }
        #region Business Methods

        #region GcAppai Property Definitions
        /// <summary>
        /// Each static PropertyInfo is registered once per type and backs the matching public
        /// property through GetProperty and SetProperty, so CSLA tracks dirty state, undo and
        /// rules.
        /// </summary>
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(new PropertyInfo<int>("ApplicationId", "ApplicationId"));
        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }

        private static PropertyInfo<int> idProperty = RegisterProperty<int>(new PropertyInfo<int>("Id", "Id"));
        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name", "Name"));
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        private static PropertyInfo<bool?> enableProperty = RegisterProperty<bool?>(new PropertyInfo<bool?>("Enable", "Enable"));
        [GcTestProp("0.000", "9.000")]
        public bool? Enable
        {
            get { return GetProperty(enableProperty); }
            set { SetProperty(enableProperty, value); }
        }
        private static PropertyInfo<string> hardwareIdProperty = RegisterProperty<string>(new PropertyInfo<string>("HardwareId", "HardwareId"));
        public string HardwareId
        {
            get { return GetProperty(hardwareIdProperty); }
            // The old value is read before SetProperty overwrites it, so the system input that
            // used to match and the one that now matches can both be refreshed. Without the first
            // refresh, the previous system input would keep its stale containment state.
            set 
            {
                var oldHardwareId = this.HardwareId;
                var newHardwareId = value;

                SetProperty(hardwareIdProperty, value);

                RefreshApplicationContainment(oldHardwareId);
                RefreshApplicationContainment(newHardwareId);
            }
        }

        /// <summary>
        /// Finds the first system analog input of the parent analyzer whose HardwareId equals the
        /// given value and asks it to refresh its containment. Nothing happens for a null or empty
        /// value, a missing ParentAnalyzer or no match.
        /// </summary>
        private void RefreshApplicationContainment(string prop)
        {
            if (!string.IsNullOrEmpty(prop) && this.ParentAnalyzer != null)
            {
                var item =
                    (from p in this.ParentAnalyzer.SystemHardware.SystemAnalogInputList
                     where p.HardwareId == prop 
                     select p)
                      .FirstOrDefault();
                if (item != null)
                {
                    item.RefreshApplicationContainment();                                             
                }
            }
        }



        /// <summary>
        /// Not stored on this object: it is looked up from the parent analyzer by the ApplicationId
        /// and Id pair on each read, so ParentAnalyzer must not be null.
        /// </summary>
        public GcAnalogInputState State
        {
            get
            {
                return this.ParentAnalyzer.GetAnalogInputState(ApplicationId, Id);
            }
        }

        /// <summary>
        /// These two cache fields are excluded from both undo snapshots and serialization. They are
        /// rebuilt lazily by HardwareIdDecoded after a round trip.
        /// </summary>
        [NotUndoable]
        [NonSerialized] // non-serialized
        private HardwareIdDecoder hardwareIdDecoded = null;
        [NotUndoable]
        [NonSerialized] // non-serialized
        private string hardwareIdDecodedFrom = null;
        public HardwareIdDecoder HardwareIdDecoded
        {
            get
            {
                // Decodes again when nothing is cached or when HardwareId has changed since the
                // last decode; the string comparison is by value. For example, changing HardwareId
                // from "A" to "B" forces a new decoder on the next read.
                if (hardwareIdDecoded == null || hardwareIdDecodedFrom != this.HardwareId)
                {
                    hardwareIdDecoded = new HardwareIdDecoder(this.HardwareId);
                    hardwareIdDecodedFrom = this.HardwareId;
                }
                return hardwareIdDecoded;
            }
        }

        /// <summary>
        /// Resolves the matching system analog input by HardwareId on each read. Returns null when
        /// there is no parent analyzer or no input with that id.
        /// </summary>
        public GcSystemAnalogInput System
        {
            get
            {
                var systemHardware = this.ParentAnalyzer;
                return (systemHardware != null)
                          ? (from p in this.ParentAnalyzer.SystemHardware.SystemAnalogInputList where p.HardwareId == this.HardwareId select p).FirstOrDefault()
                          : null;
            }
        }

        private static PropertyInfo<string> unitTextProperty = RegisterProperty<string>(new PropertyInfo<string>("UnitText", "UnitText"));
        [GcTestProp("0.000", "9.000")]
        public string UnitText
        {
            get { return GetProperty(unitTextProperty); }
            set { SetProperty(unitTextProperty, value); }
        }

        private static PropertyInfo<double?> zeroProperty = RegisterProperty<double?>(new PropertyInfo<double?>("Zero", "Zero"));
        [GcTestProp("0.000", "9.000")]
        public double? Zero
        {
            get { return GetProperty(zeroProperty); }
            set { SetProperty(zeroProperty, value); }
        }

        private static PropertyInfo<double?> fullScaleProperty = RegisterProperty<double?>(new PropertyInfo<double?>("FullScale", "FullScale"));
        [GcTestProp("0.000", "9.000")]
        public double? FullScale
        {
            get { return GetProperty(fullScaleProperty); }
            set { SetProperty(fullScaleProperty, value); }
        }

        /// <summary>
        /// The limit is stored as two ints, an application id and a limit id, where 0 means no
        /// limit. The getter resolves the application through the analyzer, then the limit within
        /// that application's LimitList.
        /// </summary>
        public GcLimit Limit
        {
            get
            {
                GcLimit limit = null;
                int limitApp = this.ReadProperty(limitAppProperty);
                int limitId = this.ReadProperty(limitIdProperty);
                // Both parts must be nonzero. For example, LimitApp 2 with LimitId 0 yields null
                // without touching the analyzer.
                if (limitId != 0 && limitApp != 0)
                {
                    GcApplication app = this.ParentAnalyzer.GetApplicationById(limitApp);
                    IGcLimitBase limitBase = app.LimitList.FindById(limitId);
                    // The "as" cast yields null when the found limit is not a GcLimit, so the
                    // getter can return null even with both ids set.
                    limit = limitBase as GcLimit;
                }
                return limit;
            }
            set
            {
                // Assigning null writes 0 to both ints, which is the same no-limit encoding the
                // getter and the LimitApp and LimitRef views test for.
                if (value != null)
                {
                    this.SetProperty(limitAppProperty, value.ApplicationId);
                    this.SetProperty(limitIdProperty, value.Id);

                }
                else
                {
                    this.SetProperty(limitAppProperty, 0);
                    this.SetProperty(limitIdProperty, 0);
                }
            }
        }

        /// <summary>
        /// Registered without a friendly name and with no public setter of its own. These values
        /// are written only through Limit or by Child_Fetch.
        /// </summary>
        private static PropertyInfo<int> limitIdProperty = RegisterProperty<int>(new PropertyInfo<int>("LimitId"));
        private static PropertyInfo<int> limitAppProperty = RegisterProperty<int>(new PropertyInfo<int>("LimitApp"));

        /// <summary>
        /// Nullable view of the stored int, with 0 mapped to null. Child_Fetch maps a null DTO
        /// value back to 0, so the encoding round-trips.
        /// </summary>
        public int? LimitApp
        {
            get {
                var id = this.ReadProperty(limitAppProperty);
                return (id == 0) ? (int?)null : id; 
            }
        }
        public int? LimitRef
        {
            get
            {
                var id = this.ReadProperty(limitIdProperty);
                return (id == 0) ? (int?)null : id;
            }
        }


        /// <summary>
        /// The averaging settings are plain stored values. Child_DeleteSelf resets AverageOption to
        /// Null and the three average ids to null.
        /// </summary>
        private static PropertyInfo<AverageOptionType> averageOptionTypeProperty = RegisterProperty<AverageOptionType>(new PropertyInfo<AverageOptionType>("AverageOption", "AverageOption"));
        public AverageOptionType AverageOption
        {
            get { return GetProperty(averageOptionTypeProperty); }
            set { SetProperty(averageOptionTypeProperty, value); }
        }
        private static PropertyInfo<AverageRateType> averageRateTypeProperty = RegisterProperty<AverageRateType>(new PropertyInfo<AverageRateType>("AverageRate", "AverageRate"));
        public AverageRateType AverageRate
        {
            get { return GetProperty(averageRateTypeProperty); }
            set { SetProperty(averageRateTypeProperty, value); }
        }

        private static PropertyInfo<int?> averageApplicationIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("AverageApplicationId", "AverageApplicationId"));
        public int? AverageApplicationId
        {
            get { return GetProperty(averageApplicationIdProperty); }
            set { SetProperty(averageApplicationIdProperty, value); }
        }

        private static PropertyInfo<int?> averageStreamIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("AverageStreamId", "AverageStreamId"));
        public int? AverageStreamId
        {
            get { return GetProperty(averageStreamIdProperty); }
            set { SetProperty(averageStreamIdProperty, value); }
        }

        private static PropertyInfo<int?> averageResultIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("AverageResultId", "AverageResultId"));
        public int? AverageResultId
        {
            get { return GetProperty(averageResultIdProperty); }
            set { SetProperty(averageResultIdProperty, value); }
        }

        #endregion GcAppai Property Definitions

        /// <summary>
        /// Returns true for every instance, so RunManualAveraging takes its first branch.
        /// </summary>
        public bool CanRunManualAveraging
        {
            get
            {
                return true;
            }
        }

        public void RunManualAveraging()
        {
            CS3Trace logger = this.CS3Trace();

            if (this.CanRunManualAveraging)
            {                
                // Toggles the request: pressButton is false only when the analyzer state reports
                // RunManualAverage as exactly true. A null or false state gives true.
                bool pressButton = !(this.State.RunManualAverage == true);
                logger.Info(buttonPressed => "[AppAiRunManualAveraging] ... (GcAnalogInput) execute command");
                // The analyzer, this input and the toggle flag are handed to GcIoCommand, which
                // carries out the I/O command for this element.
                GcIoCommand.Execute(this.ParentAnalyzer, this, pressButton, IoElement.RunManualAveraging);
            }
            else
            {
                logger.Info(buttonPressed => "[AppAiRunManualAveraging] ... (GcAnalogInput) not available");
            }
        }

        #endregion Business Methods

        #region Factory Methods
        /// <summary>
        /// DataPortal.FetchChild routes to Child_Fetch(analyzer, dto). The list argument is not
        /// passed on.
        /// </summary>
        internal static GcAnalogInput BuildAnalogInput(GcAnalyzer analyzer, GcAnalogInputList GcApplicationAnalogInput, IDtoGcAppai dto)
        {
            return DataPortal.FetchChild<GcAnalogInput>(analyzer, dto);
        }

        /// <summary>
        /// DataPortal.CreateChild routes to Child_Create(analyzer, element). ApplicationId is then
        /// assigned through the public setter, so unlike the loaded values it goes through
        /// SetProperty.
        /// </summary>
        internal static GcAnalogInput NewGcAnalogInput(GcAnalyzer analyzer, GcSystemAnalogInput element, GcApplication application)
        {
            var newAnalogInput = DataPortal.CreateChild<GcAnalogInput>(analyzer, element);
            newAnalogInput.ApplicationId = application.Id;

            return newAnalogInput;
        }
        #endregion


        #region Business Rules

        /// <summary>
        /// Both rules are attached to Id, so they run whenever Id changes through SetProperty or
        /// when rules are checked for it.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            this.ValidationRules.AddRule<GcAnalogInput>(NoDuplicateIds, new RuleArgs(idProperty));
            this.ValidationRules.AddRule<GcAnalogInput>(ExcludedIds, new RuleArgs(idProperty));
        }

        /// <summary>
        /// Invalid when Id is 0 or negative, or when it lies in 101 to 499 inclusive. For example,
        /// 100 and 500 pass, while 0, 101 and 499 fail.
        /// </summary>
        static bool ExcludedIds<T>(T target, RuleArgs e) where T : GcAnalogInput
        {
            var isValid = true;
            var targetId = target.ReadProperty(GcAnalogInput.idProperty);
            if (targetId > 0)
            {
                if (targetId >= 101 && targetId <= 499)
                    isValid = false;
            }
            else
                isValid = false;

            if (!isValid)
                e.Description = MessageBuilder.BuildMessage("steValidation_HardwareIO_IdMayNotBeInRange", "Id must be greater 0 and it is recommended to not be in range of 101 to 499");

            return isValid;
        }

        /// <summary>
        /// Invalid when Id is 0, or when another instance in the parent list has the same Id.
        /// ReferenceEquals stops the object from matching itself. Without a parent the rule passes,
        /// and the explicit cast throws if Parent is some other type.
        /// </summary>
        static bool NoDuplicateIds<T>(T target, RuleArgs e) where T : GcAnalogInput
        {
            var isValid = true;
            var parent = (GcAnalogInputList)target.Parent;
            if (parent != null)
            {
                var targetId = target.ReadProperty(GcAnalogInput.idProperty);
                // Treats an unassigned Id as a failure here as well, but only when a parent list
                // exists.
                if (targetId != 0)
                {
                    foreach (var itm in parent)
                    {
                        if (itm.Id == targetId)
                        {
                            if (!object.ReferenceEquals(itm, target))
                            {
                                isValid = false;
                                break;
                            }
                        }
                    }
                }
                else
                    isValid = false;
            }

            if (!isValid)
                e.Description = MessageBuilder.BuildMessage("steValidation_Hardware_IdMustBeUnique", "Id must be unique");

            return isValid;
        }

        #endregion Business Rules

        #region children

        /// <summary>
        /// ParentAnalyzer is set before anything else because later getters depend on it. Values
        /// are written with LoadProperty, which bypasses SetProperty and so does not go through
        /// rule checking or dirty marking. Id and Name come from the decoded hardware id, and Zero
        /// and FullScale get the defaults 0.0 and 100.0. ApplicationId is left for NewGcAnalogInput
        /// to assign.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, GcSystemAnalogInput element)
        {
            var logger = Logging.GetInstance();
            var eh = new EH(logger);

            this.ParentAnalyzer = analyzer;

            HardwareIdDecoder hwiDec = new HardwareIdDecoder(element.HardwareId);
            this.LoadProperty(hardwareIdProperty, element.HardwareId);
            this.LoadProperty(GcAnalogInput.idProperty, hwiDec.ProposedId);
            this.LoadProperty(GcAnalogInput.nameProperty, hwiDec.ProposedName);
            
            this.LoadProperty(GcAnalogInput.zeroProperty, 0.0);
            this.LoadProperty(GcAnalogInput.fullScaleProperty, 100.0);

            eh.Exit();
        }

        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcAppai dto)
        {
            var logger = Logging.GetInstance();
            var eh = new EH(logger);

            this.ParentAnalyzer = analyzer;
            // MarkAsChild makes the object behave as a CSLA child, so it is saved through its
            // parent collection rather than on its own.
            this.MarkAsChild();

            this.LoadProperty(GcAnalogInput.applicationIdProperty, dto.ApplicationId);
            this.LoadProperty(GcAnalogInput.idProperty, dto.Id);
            this.LoadProperty(GcAnalogInput.nameProperty, dto.Name);
            this.LoadProperty(GcAnalogInput.enableProperty, dto.Enable);

            this.LoadProperty(GcAnalogInput.hardwareIdProperty, dto.HardwareId);
            // Primes the decoder cache from the fetched hardware id, so HardwareIdDecoded can
            // serve it without decoding on demand.
            this.hardwareIdDecoded = new HardwareIdDecoder(dto.HardwareId);
            this.LoadProperty(GcAnalogInput.unitTextProperty, dto.UnitText);

            this.LoadProperty(GcAnalogInput.zeroProperty, dto.Zero);
            this.LoadProperty(GcAnalogInput.fullScaleProperty, dto.FullScale);

            // A null DTO limit becomes 0, the no-limit encoding used by Limit, LimitApp and
            // LimitRef.
            this.LoadProperty(GcAnalogInput.limitAppProperty, dto.LimitApp.GetValueOrDefault(0));
            this.LoadProperty(GcAnalogInput.limitIdProperty, dto.LimitRef.GetValueOrDefault(0));

            this.LoadProperty(GcAnalogInput.averageOptionTypeProperty, dto.AverageOption);
            this.LoadProperty(GcAnalogInput.averageRateTypeProperty, dto.AverageRate);
            this.LoadProperty(GcAnalogInput.averageApplicationIdProperty, dto.AverageApplicationId);
            this.LoadProperty(GcAnalogInput.averageStreamIdProperty, dto.AverageStreamId);
            this.LoadProperty(GcAnalogInput.averageResultIdProperty, dto.AverageResultId);


            eh.Exit();
        }

        protected void Child_Update()
        {
            var logger = Logging.GetInstance();
            var eh = new EH(logger);

            // The accessor is created through Lookup for the analyzer's implementation, and it
            // must receive the analyzer's connection before UpdateObject is called. The same
            // sequence is repeated in Child_Insert, Child_DeleteSelf and DoDelete.
            IDtoGcAppaiAccessor acc = (IDtoGcAppaiAccessor)Lookup.CreateObject(typeof(IDtoGcAppaiAccessor), this.ParentAnalyzer.Implementation);
            acc.SetConnection(this.ParentAnalyzer.GetConnection());
            acc.UpdateObject(this);

            eh.Exit();
        }

        protected void Child_Insert()
        {
            var logger = Logging.GetInstance();
            var eh = new EH(logger);

            IDtoGcAppaiAccessor acc = (IDtoGcAppaiAccessor)Lookup.CreateObject(typeof(IDtoGcAppaiAccessor), this.ParentAnalyzer.Implementation);
            acc.SetConnection(this.ParentAnalyzer.GetConnection());
            acc.InsertObject(this);

            eh.Exit();
        }

        protected void Child_DeleteSelf()
        {
            // For undo reasons it is indespensable to forget any hardware data 
            // only after button clicking "Apply", which means after leaving
            // this function and before modifiying "updateCounter"

            this.ParentAnalyzer.AddForDeferredDeletion(this);
            // The averaging fields are cleared through the public setters after registration with
            // the analyzer. The object is then written back with UpdateObject rather than deleted,
            // so the row stays until DoDelete runs.
            this.AverageApplicationId = null;
            this.AverageStreamId = null;
            this.AverageResultId = null;
            this.AverageOption = AverageOptionType.Null;

            IDtoGcAppaiAccessor acc = (IDtoGcAppaiAccessor)Lookup.CreateObject(typeof(IDtoGcAppaiAccessor), this.ParentAnalyzer.Implementation);
            acc.SetConnection(this.ParentAnalyzer.GetConnection());
            acc.UpdateObject(this);
        }

        #endregion children

        #region DataAccess methods

        /// <summary>
        /// Performs the actual removal through the accessor's DeleteObject, using the same Lookup
        /// and connection sequence as the other persistence methods.
        /// </summary>
        public void DoDelete()
        {
            var logger = Logging.GetInstance();
            var eh = new EH(logger);

            IDtoGcAppaiAccessor acc = (IDtoGcAppaiAccessor)Lookup.CreateObject(typeof(IDtoGcAppaiAccessor), this.ParentAnalyzer.Implementation);
            acc.SetConnection(this.ParentAnalyzer.GetConnection());
            acc.DeleteObject(this);

            eh.Exit();
        }

        #endregion DataAccess methods

        #region IDeferredDeletion members

        /// <summary>
        /// A fixed value of 60 for every instance, exposed to the analyzer's deferred-deletion
        /// handling through IDeferredDeletion.
        /// </summary>
        public int DeleteOrder
        {
            get { return 60; }
        }
        #endregion IDeferredDeletion members
    }
}
