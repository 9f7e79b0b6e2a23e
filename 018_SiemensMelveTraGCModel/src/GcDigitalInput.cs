/*
 * Models one digital-input entry of an application as a CSLA child business object, mapped to and
 * from an IDtoGcAppdi record. Child_Fetch loads it from a record, while Child_Create proposes an
 * id and a name from a system digital input's hardware id. Child_Update and Child_Insert write it
 * back through an accessor looked up for the analyzer's implementation. Child_DeleteSelf only
 * queues the object on the analyzer, and DoDelete performs the actual delete. State, System, Limit
 * and the containment refresh all reach through ParentAnalyzer. Validation requires a positive id
 * that is unique within the parent list and outside 101 to 499.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.ComponentModel;

using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcDigitalInput : GcBusinessBase<GcDigitalInput>, IDtoGcAppdi, IDeferredDeletion,IHasIdentificationTag
    {
        #region Business methods

        /// <summary>
        /// Builds on the parent application's tag. For example, a parent tag "X" and Id 7 give
        /// "X:GcDigitalInput-7".
        /// </summary>
        public string IdentificationTag
        {
            get { return string.Format("{0}:GcDigitalInput-{1}",ParentApplication.IdentificationTag, Id); }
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
            return "GcDigitalInput " + ApplicationId + " " + Id;
        }
        #region Properties

        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(typeof(GcDigitalInput), new PropertyInfo<int>("ApplicationId", "ApplicationId"));
        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }

        private static PropertyInfo<bool?> enableProperty = RegisterProperty<bool?>(typeof(GcDigitalInput), new PropertyInfo<bool?>("Enable", "Enable"));
        public bool? Enable
        {
            get { return GetProperty(enableProperty); }
            set { SetProperty(enableProperty, value); }
        }

        private static PropertyInfo<string> hardwareIdProperty = RegisterProperty<string>(typeof(GcDigitalInput), new PropertyInfo<string>("HardwareId", "HardwareId"));

        /// <summary>
        /// Neither serialized nor included in undo snapshots. It is cleared whenever HardwareId is
        /// set.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private HardwareIdDecoder hardwareIdDecoded;

        public string HardwareId
        {
            get { return GetProperty(hardwareIdProperty); }
            set 
            {
                // The old value is captured before the set, so that both the system input losing
                // this reference and the one gaining it can recompute containment.
                var oldValue = HardwareId;
                var newValue = value;
                SetProperty(hardwareIdProperty, value);
                hardwareIdDecoded = null;
                RefreshApplicationContainment(oldValue);
                RefreshApplicationContainment(newValue);
            }
        }

        /// <summary>
        /// Finds the system digital input with the given hardware id and asks it to refresh its
        /// application containment. It does nothing for a null or empty id, a missing parent
        /// analyzer, or no matching element.
        /// </summary>
        private void RefreshApplicationContainment(string prop)
        {
            if (string.IsNullOrEmpty(prop)) return;
            if (ParentAnalyzer == null) return;
            var systemHardware = ParentAnalyzer.SystemHardware.SystemDigitalInputList;
            IInternalSystemHardwareElement element = systemHardware.FirstOrDefault(p => p.HardwareId == prop);
            if (element == null) return;
            element.RefreshApplicationContainment();
        }

        public GcDigitalInputState State
        {
            get
            {
                // Looked up from the analyzer on every access by ApplicationId and Id, so the
                // result is never cached here.
                return this.ParentAnalyzer.GetDigitalInputState(ApplicationId, Id);
            }
        }
        public HardwareIdDecoder HardwareIdDecoded
        {
            get {
                // The decoder is built on demand and cached; it is not serialized, so after
                // deserialization it is rebuilt on first access.
                if (hardwareIdDecoded == null)
                {
                    hardwareIdDecoded = new HardwareIdDecoder(HardwareId);
                }
                return hardwareIdDecoded;
            }
        }
        public GcSystemDigitalInput System
        {
            get
            {
                // Returns null without a parent analyzer. Otherwise it returns the first system
                // digital input with an equal HardwareId, or null if none matches.
                var analyzer = ParentAnalyzer; if (analyzer != null)
                {
                    var lst = analyzer.SystemHardware.SystemDigitalInputList;
                    return lst.FirstOrDefault(p => p.HardwareId == this.HardwareId);
                }
                return null;
            }
        }
        private static PropertyInfo<int?> hrdwrappProperty = RegisterProperty<int?>(typeof(GcDigitalInput), new PropertyInfo<int?>("Hrdwrapp", "Hrdwrapp"));

        public int? Hrdwrapp
        {
            get { return GetProperty(hrdwrappProperty); }
            set { SetProperty(hrdwrappProperty, value); }
        }

        private static PropertyInfo<int?> hrdwrrefProperty = RegisterProperty<int?>(typeof(GcDigitalInput), new PropertyInfo<int?>("Hrdwrref", "Hrdwrref"));

        public int? Hrdwrref
        {
            get { return GetProperty(hrdwrrefProperty); }
            set { SetProperty(hrdwrrefProperty, value); }
        }

        private static PropertyInfo<int> idProperty = RegisterProperty<int>(typeof(GcDigitalInput), new PropertyInfo<int>("Id", "Id"));
        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        /// <summary>
        /// The limit reference is stored as two ints, an application and an id, with 0 meaning no
        /// limit. Limit, LimitApp and LimitRef all read this pair.
        /// </summary>
        private static PropertyInfo<int> limitIdProperty = RegisterProperty<int>(typeof(GcDigitalInput), new PropertyInfo<int>("LimitId"));
        private static PropertyInfo<int> limitAppProperty = RegisterProperty<int>(typeof(GcDigitalInput), new PropertyInfo<int>("LimitApp"));

        public GcLimit Limit
        {
            get
            {
                GcLimit limit = null;
                int app = ReadProperty(limitAppProperty);
                int limitId = ReadProperty(limitIdProperty);
                // Both parts must be nonzero. The application is then resolved through the
                // analyzer, and the found limit is returned only if it is a GcLimit; otherwise the
                // result is null.
                if (limitId != 0 && app != 0)
                {
                    GcApplication application = ParentAnalyzer.GetApplicationById(app);
                    IGcLimitBase limitBase = application.LimitList.FindById(limitId);
                    limit = limitBase as GcLimit;
                }
                return limit;
            }
            set
            {
                // Setting null writes 0 to both parts, the no-limit marker.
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
                int val = this.ReadProperty<int>(limitAppProperty);
                // Maps the stored 0 back to null. For example, a stored 0 gives null and a stored
                // 3 gives 3; LimitRef does the same for the id part.
                return val != 0 ? val : (int?)null;
            }
        }
        public int? LimitRef
        {
            get
            {
                int val = this.ReadProperty<int>(limitIdProperty);
                return val != 0 ? val : (int?)null; 
            }
        }

        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(typeof(GcDigitalInput), new PropertyInfo<string>("Name", "Name"));
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        private static PropertyInfo<string> text0Property = RegisterProperty<string>(typeof(GcDigitalInput), new PropertyInfo<string>("Text0", "Text0"));
        [GcTestProp("0.000", "9.000")]
        public string Text0
        {
            get { return GetProperty(text0Property); }
            set { SetProperty(text0Property, value); }
        }

        private static PropertyInfo<string> text1Property = RegisterProperty<string>(typeof(GcDigitalInput), new PropertyInfo<string>("Text1", "Text1"));
        [GcTestProp("0.000", "9.000")]
        public string Text1
        {
            get { return GetProperty(text1Property); }
            set { SetProperty(text1Property, value); }
        }
        #endregion
        /// <summary>
        /// True only when a state object exists and its value is true. A missing state, or a value
        /// that is null or false, gives false.
        /// </summary>
        public bool CanToggle
        {
            get
            {
                bool ret = false;
                if (this.State != null)
                {
                    var state = this.State.Value;
                    ret = (state != null && this.State.Value.GetValueOrDefault(false));
                }
                return ret;
            }
        }
        /// <summary>
        /// Runs the IO command with newValue only when CanToggle is true. Otherwise it only writes
        /// a trace message.
        /// </summary>
        public void SetValue(bool newValue)
        {
            var trace = OBJECT.CS3Trace(this);
            if (this.CanToggle)
            {
                trace.Info(buttonPressed => "[SetValue] in GcDigitalInput, execute command");
                GcIoCommand.Execute(this.ParentAnalyzer,this, newValue);
            }
            else
                trace.Info(buttonPressed => "[SetValue] in GcDigitalInput, cannot execute command");
        }

        /// <summary>
        /// Goes through the CSLA data portal to Child_Fetch, passing the analyzer, the application
        /// and the record.
        /// </summary>
        internal static GcDigitalInput BuildDigitalInput(GcAnalyzer analyzer, GcApplication app, GcDigitalInputList gcAppdi, IDtoGcAppdi dto)
        {
            return Csla.DataPortal.FetchChild<GcDigitalInput>(analyzer, app, dto);
        }
        /// <summary>
        /// Child_Create loads no ApplicationId, so it is set from the given application after
        /// creation.
        /// </summary>
        public static GcDigitalInput NewGcDigitalInput(GcAnalyzer analyzer, GcSystemDigitalInput element, GcApplication application)
        {
            var model = Csla.DataPortal.CreateChild<GcDigitalInput>(analyzer, element);
            model.ApplicationId = application.Id;
            return model;
        }


        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // Both rules are attached to the Id property, so CSLA re-runs them when Id is changed
            // through SetProperty.
            ValidationRules.AddRule<GcDigitalInput>(NoDuplicateIds, new Csla.Validation.RuleArgs(idProperty));
            ValidationRules.AddRule<GcDigitalInput>(ExcludedIds, new Csla.Validation.RuleArgs(idProperty));
        }

        /// <summary>
        /// Fails for ids of 0 or less and for ids 101 through 499 inclusive. For example, 100 and
        /// 500 pass, while 101 and -1 fail.
        /// </summary>
        private static bool ExcludedIds<T>(T target, Csla.Validation.RuleArgs e) where T : GcDigitalInput
        {
            bool success = true;
            int id = target.ReadProperty(idProperty);
            if (id > 0)
            {
                if (id >= 101 && id <= 499) success = false;
            }
            else success = false;

            if (!success)
            {
                e.Description = MessageBuilder.BuildMessage("steValidation_HardwareIO_IdMayNotBeInRange", "Id must be greater 0 and it is recommended to not be in range of 101 to 499");
            }
            return success;
        }
        /// <summary>
        /// Fails when another item in the parent list with a different reference has the same Id,
        /// or when Id is 0. Without a parent the rule passes. The loop stops at the first clash.
        /// </summary>
        private static bool NoDuplicateIds<T>(T target, Csla.Validation.RuleArgs e) where T : GcDigitalInput
        {
            bool success = true;
            GcDigitalInputList parent = (GcDigitalInputList) target.Parent;
            if (parent != null)
            {
                int id = target.ReadProperty(idProperty);
                if (id != 0)
                {
                    foreach (var child in parent)
                    {
                        if (child.Id == id && !object.ReferenceEquals(child,target))
                        {
                            success = false;
                            break;
                        }
                    }
                }
                else success = false;
            }
            if (!success)
            {
                e.Description = MessageBuilder.BuildMessage("steValidation_Hardware_IdMustBeUnique", "Id must be unique");
            }
            return success;
        }

        #region Data Access
        /// <summary>
        /// Only the hardware id, the id and name proposed by the decoder, and the OFF/ON texts are
        /// loaded. ApplicationId and the limit keep their defaults until the caller sets them.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, GcSystemDigitalInput element)
        {
            var logger = CommonUtilities.Logging.GetInstance();
            var eh = new EH(logger);
            ParentAnalyzer = analyzer;
            var decoder = new HardwareIdDecoder(element.HardwareId);
            this.LoadProperty(hardwareIdProperty, element.HardwareId);
            this.LoadProperty(idProperty, decoder.ProposedId);
            this.LoadProperty(nameProperty, decoder.ProposedName);
            this.LoadProperty(text0Property, "OFF");
            this.LoadProperty(text1Property, "ON");
            eh.Exit();
        }
        protected void Child_Fetch(GcAnalyzer analyzer, GcApplication app,IDtoGcAppdi dto)
        {
            var logger = CommonUtilities.Logging.GetInstance();
            var eh = new EH(logger);
            eh.Check_NotNull(dto, "dto was null");
            ParentAnalyzer = analyzer;
            // Marks the object as a child, so CSLA saves it through its parent rather than on its
            // own.
            MarkAsChild();
            this.LoadProperty(applicationIdProperty, dto.ApplicationId);
            this.LoadProperty(idProperty, dto.Id);
            this.LoadProperty(nameProperty, dto.Name);
            this.LoadProperty(enableProperty, dto.Enable);
            this.LoadProperty(hardwareIdProperty, dto.HardwareId);
            // The cached decoder is filled from the fetched id here; a later HardwareId change
            // clears it so it is rebuilt on next access.
            hardwareIdDecoded = new HardwareIdDecoder(dto.HardwareId);
            this.LoadProperty(text0Property, dto.Text0);
            this.LoadProperty(text1Property, dto.Text1);
            // Null limit parts from the record are stored as 0, the no-limit marker read by Limit.
            this.LoadProperty(limitAppProperty, dto.LimitApp.GetValueOrDefault(0));
            this.LoadProperty(limitIdProperty, dto.LimitRef.GetValueOrDefault(0));
            this.LoadProperty(hrdwrappProperty, dto.Hrdwrapp);
            this.LoadProperty(hrdwrrefProperty, dto.Hrdwrref);
            eh.Exit();
        }

        protected void Child_Update()
        {
            var logger = CommonUtilities.Logging.GetInstance();
            var eh = new EH(logger);
            // A new accessor is created per save and bound to the analyzer's current connection.
            // Child_Insert and DoDelete follow the same pattern.
            var accessor = (IDtoGcAppdiAccessor)Lookup.CreateObject(typeof(IDtoGcAppdiAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            accessor.UpdateObject(this);
            eh.Exit();
        }

        protected void Child_Insert()
        {
            var logger = CommonUtilities.Logging.GetInstance();
            var eh = new EH(logger);
            var accessor = (IDtoGcAppdiAccessor)Lookup.CreateObject(typeof(IDtoGcAppdiAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            accessor.InsertObject(this);
            eh.Exit();
        }

        /// <summary>
        /// No row is deleted here. The object is handed to the analyzer's deferred deletion, and
        /// DoDelete holds the actual delete call.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            this.ParentAnalyzer.AddForDeferredDeletion(this);
        }
        public void DoDelete()
        {
            var logger = CommonUtilities.Logging.GetInstance();
            var eh = new EH(logger);
            var accessor = (IDtoGcAppdiAccessor)Lookup.CreateObject(typeof(IDtoGcAppdiAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            accessor.DeleteObject(this);
            eh.Exit();
        }
        /// <summary>
        /// A fixed value of 60 is reported through IDeferredDeletion to the deferred-deletion
        /// handling.
        /// </summary>
        public int DeleteOrder
        {
            get { return 60; }
        }

        #endregion
        #region ctor
        /// <summary>
        /// Does no setup itself. The factory methods fill the object through the data portal.
        /// </summary>
        public GcDigitalInput()
        { }
        #endregion
        #endregion

    }
}
