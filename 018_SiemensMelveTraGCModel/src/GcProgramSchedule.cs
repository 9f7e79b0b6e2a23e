/*
 * Holds one program schedule entry as a CSLA child business object: nine managed properties, two
 * validation rules, and the child data-portal methods that create, load, insert, update and delete
 * it. The object is built only through the two internal factories, which go through DataPortal to
 * Child_Create or Child_Fetch. Both of those set ParentAnalyzer and load values without triggering
 * rules, then run all rules once. The rules, IdentificationTag and GetAccessor all read
 * ParentAnalyzer, so it must be set before any of them runs.
 */
using System;
using System.Reflection;
using System.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// The class also exposes itself through the schedule DTO interface, so the same instance can
    /// be handed straight to the accessor for persistence.
    /// </summary>
    [Serializable()]
    public class GcProgramSchedule : GcBusinessBase<GcProgramSchedule>, IDtoGcProgramSchedule, IHasIdentificationTag
    {

        #region Member variables

        /// <summary>
        /// Each registration ties a CSLA PropertyInfo to a public property; GetProperty,
        /// SetProperty and LoadProperty use these fields to store values.
        /// </summary>
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);
        private static PropertyInfo<int> programIdProperty = RegisterProperty<int>(o => o.ProgramId);
        private static PropertyInfo<int> programReferenceProperty = RegisterProperty<int>(o => o.ProgramReference);
        private static PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);
        private static PropertyInfo<string> scheduleTimeProperty = RegisterProperty<string>(o => o.ScheduleTime);
        private static PropertyInfo<int?> scheduleDayProperty = RegisterProperty<int?>(o => o.ScheduleDay);
        private static PropertyInfo<int?> numberOfUnitsProperty = RegisterProperty<int?>(o => o.NumberOfUnits);
        private static PropertyInfo<ProgramScheduleTimeUnitType> timeUnitProperty = RegisterProperty<ProgramScheduleTimeUnitType>(o => o.TimeUnit);
        private static PropertyInfo<ProgramScheduleMode> scheduleModeProperty = RegisterProperty<ProgramScheduleMode>(o => o.ScheduleMode);

        #endregion

        #region Properties

        public string IdentificationTag
        {
            // For a parent tag "A", ApplicationId 3, ProgramId 7 and Id 1, this yields
            // "A:GcProgramSchedule-3-7-1".
            get { return string.Format("{0}:GcProgramSchedule-{1}-{2}-{3}", ParentAnalyzer.IdentificationTag, ApplicationId, ProgramId, Id); }
        }

        public override string ToString() { return string.Format("{0} ({1})", Id, base.ToString()); }

        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            // SetProperty, unlike the LoadProperty calls used while loading, goes through CSLA's
            // change handling, so rules and dirty tracking apply to user edits.
            set { SetProperty(applicationIdProperty, value); }
        }

        public int ProgramId
        {
            get { return GetProperty(programIdProperty); }
            set { SetProperty(programIdProperty, value); }
        }

        public int ProgramReference
        {
            get { return GetProperty(programReferenceProperty); }
            set { SetProperty(programReferenceProperty, value); }
        }

        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        public string ScheduleTime
        {
            get { return GetProperty(scheduleTimeProperty); }
            set { SetProperty(scheduleTimeProperty, value); }
        }

        public Nullable<int> ScheduleDay
        {
            get { return GetProperty(scheduleDayProperty); }
            set { SetProperty(scheduleDayProperty, value); }
        }

        public Nullable<int> NumberOfUnits
        {
            get { return GetProperty(numberOfUnitsProperty); }
            set { SetProperty(numberOfUnitsProperty, value); }
        }

        public ProgramScheduleTimeUnitType TimeUnit
        {
            get { return GetProperty(timeUnitProperty); }
            set { SetProperty(timeUnitProperty, value); }
        }

        public ProgramScheduleMode ScheduleMode
        {
            get { return GetProperty(scheduleModeProperty); }
            set { SetProperty(scheduleModeProperty, value); }
        }

        #endregion

        #region Validation

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // The ApplicationId message is fixed at registration, while CheckProgramId sets its
            // own severity and message only when it fails.
            ValidationRules.AddRule<GcProgramSchedule>(CheckApplicationId, new RuleArgs(applicationIdProperty) { Description = MessageBuilder.BuildMessage("steMessage_Validation_InvalidApplicationId") });
			ValidationRules.AddRule<GcProgramSchedule>(CheckProgramId<GcProgramSchedule>, new RuleArgs(programIdProperty));
        }

        /// <summary>
        /// An ApplicationId of 0 always passes; any other value, including the -1 that Child_Create
        /// loads when no application is given, passes only if ApplicationInfoList has an entry with
        /// that Id.
        /// </summary>
        private static bool CheckApplicationId(GcProgramSchedule obj, RuleArgs args)
        {
            //  first, is the ApplicationId being specified?
            if (obj.ApplicationId != 0)
            {
                //  now, does that application exist?
                return obj.ParentAnalyzer.ApplicationInfoList.Any(ai => ai.Id == obj.ApplicationId);
            }

            //  everything is fine
            return true;
        }

        /// <summary>
        /// Passes only when ProgramList contains a program whose Id equals ProgramId; a new item's
        /// ProgramId of 0 fails unless such a program exists.
        /// </summary>
        private static bool CheckProgramId<T>(T target, RuleArgs e) where T : GcProgramSchedule
        {
            //  assume failure
            bool retval = false;

            // get program
            var program = target.ParentAnalyzer.ProgramList.FirstOrDefault(p => p.Id == target.ProgramId);
            if (program != null)
            {
                retval = true;
            }

            if (!retval)
            {
                // Severity and message are set only on failure, so a passing check leaves the
                // RuleArgs defaults untouched.
                e.Severity = RuleSeverity.Error;
                e.Description = MessageBuilder.BuildMessage("steMessage_Validation_UnknownProgramId");
            }

            return retval;
        }

        #endregion

        #region Construction

        /// <summary>
        /// The private constructor forces creation through the factories below, so ParentAnalyzer
        /// is always set by a Child_ method.
        /// </summary>
        private GcProgramSchedule()
        {
        }

        internal static GcProgramSchedule BuildProgramSchedule(GcAnalyzer analyzer, IDtoGcProgramSchedule elem)
        {
            // The array order (analyzer, dto) must match the Child_Fetch parameter list so the
            // data portal can find it.
            return DataPortal.FetchChild<GcProgramSchedule>(new object[] { analyzer, elem });
        }

        internal static GcProgramSchedule CreateProgramSchedule(GcAnalyzer analyzer, GcApplication application, int nextId)
        {
            // The array order (analyzer, application, id) must match the Child_Create parameters;
            // application may be null.
            return DataPortal.CreateChild<GcProgramSchedule>(new object[] { analyzer, application, nextId});
        }

        #endregion

        #region Data Access
        /// <summary>
        /// Fills defaults with LoadProperty, which does not run rules, and then checks all rules
        /// once at the end so the new object starts with a complete broken-rule state.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, GcApplication application, int id)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            //  save the parent analyzer
            ParentAnalyzer = analyzer;

            //  create me
            MarkAsChild();

            // set appid
            int appid = -1;

            // With no application the id stays at -1.
            if (application != null)
            {
                appid = application.Id;
            }

            // load properties
            LoadProperty(applicationIdProperty, appid);
            // ProgramId 0 must be changed to a known program before CheckProgramId passes.
            LoadProperty(programIdProperty, 0);
            LoadProperty(programReferenceProperty, 0);
            LoadProperty(idProperty, id);
            LoadProperty(scheduleTimeProperty, string.Empty);
            // The new item's ScheduleDay defaults to 127, its time unit to Day and its mode to
            // Cyclic.
            LoadProperty(scheduleDayProperty, 127);
            LoadProperty(numberOfUnitsProperty, null);
            LoadProperty(timeUnitProperty, ProgramScheduleTimeUnitType.Day);
            LoadProperty(scheduleModeProperty, ProgramScheduleMode.Cyclic);

            //  run checks
            ValidationRules.CheckRules();

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Copies every field from the DTO as-is, with no conversion, then validates against the
        /// analyzer's current application and program lists.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcProgramSchedule dto)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            //  save the parent analyzer
            ParentAnalyzer = analyzer;

            //  create me child
            MarkAsChild();

            // load all the properties
            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(programIdProperty, dto.ProgramId);
            LoadProperty(programReferenceProperty, dto.ProgramReference);
            LoadProperty(idProperty, dto.Id);
            LoadProperty(scheduleTimeProperty, dto.ScheduleTime);
            LoadProperty(scheduleDayProperty, dto.ScheduleDay);
            LoadProperty(numberOfUnitsProperty, dto.NumberOfUnits);
            LoadProperty(timeUnitProperty, dto.TimeUnit);
            LoadProperty(scheduleModeProperty, dto.ScheduleMode);

            //  run checks
            ValidationRules.CheckRules();

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// The data portal calls this during a parent save for an existing item that has changed.
        /// </summary>
        protected void Child_Update()
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            //  update the data
            var accessor = GetAccessor();
            accessor.UpdateObject(this);

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// The data portal calls this during a parent save for an item that is still marked new.
        /// </summary>
        protected void Child_Insert()
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            //  insert the data
            var accessor = GetAccessor();
            accessor.InsertObject(this);

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// The data portal calls this during a parent save for an item that has been marked
        /// deleted.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            //  delete the data

            var accessor = GetAccessor();
            accessor.DeleteObject(this);

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Each call resolves a new accessor for the analyzer's Implementation and attaches the
        /// analyzer's connection, so insert, update and delete all use that connection.
        /// </summary>
        private IDtoGcProgramScheduleAccessor GetAccessor()
        {
            var accessor = (IDtoGcProgramScheduleAccessor)Lookup.CreateObject(typeof(IDtoGcProgramScheduleAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            return accessor;
        }


        #endregion
    } // class
} // namespace
