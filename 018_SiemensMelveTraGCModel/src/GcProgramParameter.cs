/*
 * Holds one program parameter as a CSLA child business object, identified by application id,
 * stream id and id, with a name, a value, an optional id in a queried table and the kind of table
 * to query. The two internal factory methods go through the data portal to Child_Create, which
 * fills defaults with -1 key parts, or to Child_Fetch, which copies a DTO; both store the parent
 * analyzer and mark the object as a child. Validation checks the application id against the
 * analyzer's application list and checks that the three-part key is unique among the items of the
 * parent list. Insert, update and delete each build an accessor for the analyzer's implementation
 * and hand it the object itself as the DTO.
 */
using System;
using System.ComponentModel;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Csla;
using Csla.Validation;
using System.Linq;
using System.Linq.Expressions;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// A business-object implementation of the table ProgramParameter
    /// </summary>
    [Serializable()]
    public class GcProgramParameter : GcBusinessBase<GcProgramParameter>, IDtoGcProgramParameter, IHasIdentificationTag
    {
        /// <summary>
        /// Static descriptors registered with CSLA; each property below reads and writes its value
        /// through one of these, and the rules are attached by descriptor.
        /// </summary>
        public static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);
        private static PropertyInfo<int> streamIdProperty = RegisterProperty<int>(o => o.StreamId);
        private static PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);
        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
        private static PropertyInfo<string> valueProperty = RegisterProperty<string>(o => o.Value);
        private static PropertyInfo<int?> idInQueriedTableProperty = RegisterProperty<int?>(o => o.IdInQueriedTable);
        public static PropertyInfo<ProgramParameterTableToQueryType> tableToQueryProperty = RegisterProperty<ProgramParameterTableToQueryType>(o => o.TableToQuery);

        /// <summary>
        /// Unique GC identification tag for this object
        /// </summary>
        public string IdentificationTag
        {
            // Parent analyzer tag followed by the three key parts, e.g. an analyzer tag "A1" with
            // keys 3, 2 and 7 gives "A1:GcProgram-3-2-7"; ParentAnalyzer must already be set,
            // which Child_Create and Child_Fetch do.
            get { return String.Format("{0}:GcProgram-{1}-{2}-{3}", this.ParentAnalyzer.IdentificationTag,
                this.ApplicationId, this.StreamId, this.Id); }
        }
        #region Overrides
        public override string ToString()
        {
            // A null name shows as "(null)", so Id 5 without a name reads "5 (null) (...)" with
            // the base text inside the parentheses.
            return String.Format("{0} {1} ({2})", this.Id, (this.Name != null ? this.Name : "(null)"), base.ToString());
        }
        #endregion

        #region Foreign Key Properties
        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }

        public int StreamId
        {
            get { return GetProperty(streamIdProperty); }
            set { SetProperty(streamIdProperty, value); }
        }

        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        public string Value
        {
            get { return GetProperty(valueProperty); }
            set { SetProperty(valueProperty, value); }
        }

        public int? IdInQueriedTable
        {
            get { return GetProperty(idInQueriedTableProperty); }
            set { SetProperty(idInQueriedTableProperty, value); }
        }

        public ProgramParameterTableToQueryType TableToQuery
        {
            get { return GetProperty(tableToQueryProperty); }
            set { SetProperty(tableToQueryProperty, value); }
        }
        #endregion

        #region Business Rules
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // The handler returns only a bool, so the failure description for an unknown
            // application id is fixed here when the rule is added.
            ValidationRules.AddRule<GcProgramParameter>(
                ApplicationIdExistsInApplicationInfoList, 
                new RuleArgs(GcProgramParameter.applicationIdProperty) { Description = MessageBuilder.BuildMessage("steValidation_InvalidApplicationId", "Invalid Application Id") });
            // PrimaryKeyCheck writes its own description into the rule arguments when it fails.
            ValidationRules.AddRule<GcProgramParameter>(PrimaryKeyCheck, new RuleArgs(GcProgramParameter.idProperty));
            // One-way dependencies: changing ApplicationId or StreamId reruns the rules on Id, so
            // the key check runs again whenever any part of the composite key changes.
            ValidationRules.AddDependentProperty(applicationIdProperty, idProperty, false);
            ValidationRules.AddDependentProperty(streamIdProperty, idProperty, false);
        }

        /// <summary>
        /// The target is itself in the parent list, so a match count above 1 means another item
        /// shares all three key parts; with two items keyed (1, 1, 4), both fail. Without a parent
        /// object the check passes.
        /// </summary>
        static bool PrimaryKeyCheck<T>(T target, RuleArgs e) where T: GcProgramParameter
        {
            bool retval = true;

            // Store the value into a local variable, in order to avoid ambiguity
            var id = target.Id;
            var appId = target.ApplicationId;
            var streamId = target.StreamId;

            if (target.ParentObject != null)
            {
                GcProgramParameterList parent = target.ParentObject as
                                               GcProgramParameterList;
                if ((parent.Where(p => p.Id == id && p.ApplicationId == appId && p.StreamId == streamId)).Count() > 1)
                {
                    retval = false;
                }
            }
            if (!retval)
            {
                // Arguments are passed in the order of the placeholders: application id, then
                // parameter id, then stream id.
                e.Description = MessageBuilder.BuildMessage("steValidation_GcProgramParameter_PrimaryKeyCheck", "PK not unique. (Application Id='{0}', ProgramParameter Id='{1}', Stream Id='{2}')", appId, id, streamId);
            }
            return retval;
        }
        #endregion

        #region Factory Methods
        /// <summary>
        /// Private so that instances are built through the factory methods below.
        /// </summary>
        private GcProgramParameter()
        { /* require use of factory method */ }

        internal static GcProgramParameter BuildProgramParameter(GcAnalyzer analyzer, IDtoGcProgramParameter elem)
        {
            // FetchChild calls Child_Fetch with the same analyzer and DTO.
            return Csla.DataPortal.FetchChild<GcProgramParameter>(analyzer, elem);
        }

        internal static GcProgramParameter CreateProgramParameter(GcAnalyzer analyzer, int nextId)
        {
            // CreateChild calls Child_Create; the id comes from the list's AddItem.
            return Csla.DataPortal.CreateChild<GcProgramParameter>(analyzer, nextId);
        }
        #endregion

        #region Data Access
        protected void Child_Create(GcAnalyzer analyzer, int id)
        {
            var log = this.CS3Trace();
            log.Debug(msg => "Begin");
            // Stored first, because IdentificationTag, GetAccessor and the application id rule all
            // read the parent analyzer.
            this.ParentAnalyzer = analyzer;
            MarkAsChild();
            // -1 marks application and stream as not yet chosen; the application id rule lets -1
            // pass, so a new item is not rejected before a real id is set.
            LoadProperty(applicationIdProperty, -1);
            LoadProperty(streamIdProperty, -1);
            LoadProperty(idProperty, id);
            // Name and Value start as empty strings rather than null, and TableToQuery starts at
            // its NULL member.
            LoadProperty(nameProperty, string.Empty);
            LoadProperty(valueProperty, string.Empty);
            LoadProperty(idInQueriedTableProperty, null);
            LoadProperty(tableToQueryProperty, ProgramParameterTableToQueryType.NULL);
            log.Debug(msg => "End");
        }

        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcProgramParameter dto)
        {
            var log = this.CS3Trace();
            log.Debug(msg => "Begin");
            this.ParentAnalyzer = analyzer;
            MarkAsChild(); 
            // LoadProperty sets values without running rules or marking the object changed, so a
            // fetched object starts as stored.
            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(streamIdProperty, dto.StreamId);
            LoadProperty(idProperty, dto.Id);
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(valueProperty, dto.Value);
            LoadProperty(idInQueriedTableProperty, dto.IdInQueriedTable);
            LoadProperty(tableToQueryProperty, dto.TableToQuery);
            log.Debug(msg => "End");
        }

        protected void Child_Update()
        {
            var log = this.CS3Trace();
            log.Debug(msg => "Begin");
            IDtoGcProgramParameterAccessor da = GetAccessor();
            // The object implements IDtoGcProgramParameter, so it is passed to the accessor
            // directly as the DTO.
            da.UpdateObject(this);
            log.Debug(msg => "End");
        }

        protected void Child_Insert()
        {
            var log = this.CS3Trace();
            log.Debug(msg => "Begin");
            IDtoGcProgramParameterAccessor da = GetAccessor();
            da.InsertObject(this);
            log.Debug(msg => "End");
        }

        protected void Child_DeleteSelf()
        {
            var log = this.CS3Trace();
            log.Debug(msg => "Begin");
            IDtoGcProgramParameterAccessor da = GetAccessor();
            da.DeleteObject(this);
            log.Debug(msg => "End");
        }

        /// <summary>
        /// Use this method to create the data accessor for the implementation of the parent analyzer.
        /// </summary>
        private IDtoGcProgramParameterAccessor GetAccessor()
        {
            // A new accessor is made on each call, resolved by interface type and the analyzer's
            // implementation, then bound to the analyzer's connection.
            IDtoGcProgramParameterAccessor da = (IDtoGcProgramParameterAccessor) Lookup.CreateObject(typeof(IDtoGcProgramParameterAccessor), ParentAnalyzer.Implementation);
            da.SetConnection(ParentAnalyzer.GetConnection());
            return da;
        }
        #endregion

        #region RuleHandler static methods
        static bool ApplicationIdExistsInApplicationInfoList(GcProgramParameter obj, RuleArgs args)
        {
            // -1 is the unset value from Child_Create and counts as valid; any other id must match
            // the Id of an entry in the analyzer's application list.
            if (obj.ApplicationId != -1)
            {
                return obj.ParentAnalyzer.ApplicationInfoList.Any(ai => ai.Id == obj.ApplicationId);
            }

            return true;
        }
        #endregion
    }
}
