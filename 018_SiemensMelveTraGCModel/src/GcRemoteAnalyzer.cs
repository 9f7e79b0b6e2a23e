/*
 * Wraps one remote-analyzer record that belongs to a parent GcAnalyzer as a CSLA child business
 * object with validated properties. Instances come only from the two factory methods, which go
 * through the CSLA data portal into Child_Create (defaults plus a given Id) or Child_Fetch (values
 * copied from a DTO). Both set ParentAnalyzer, which the identification tag, the duplicate-Id rule
 * and GetAccessor all read. When the parent is saved, the data portal calls Child_Insert,
 * Child_Update or Child_DeleteSelf, and each one gets a fresh accessor bound to the parent's
 * connection.
 */
using System;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Linq.Expressions;
using System.Linq;


namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcRemoteAnalyzer : GcBusinessBase<GcRemoteAnalyzer>, IDtoGcRemoteAnalyzer, IHasIdentificationTag
    {
        #region IHasIdentificationTag member

        /// <summary>
        /// Builds the tag from the parent's tag and this Id; for a parent tag "A" and Id 3 it
        /// yields "A:GcRemoteAnalyzer-3". ParentAnalyzer must already be set.
        /// </summary>
        public string IdentificationTag
        {
            get
            {
                return String.Format("{0}:GcRemoteAnalyzer-{1}", ParentAnalyzer.IdentificationTag, Id);
            }
        }

        #endregion

        #region Business Methods

        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(o => o.Id);
        public int Id
        {
            get { return GetProperty(IdProperty); }
            set { SetProperty(IdProperty, value); }
        }

        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(o => o.Name);
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(NameProperty); }
            set { SetProperty(NameProperty, value); }
        }

        private static PropertyInfo<RemoteAnalyzerType> TypeProperty = RegisterProperty<RemoteAnalyzerType>(o => o.Type);
        public RemoteAnalyzerType Type
        {
            get { return GetProperty(TypeProperty); }
            set { SetProperty(TypeProperty, value); }
        }

        private static PropertyInfo<string> IpAdddressProperty = RegisterProperty<string>(o => o.IpAdddress);
        public string IpAdddress
        {
            get { return GetProperty(IpAdddressProperty); }
            set { SetProperty(IpAdddressProperty, value); }
        }

        private static PropertyInfo<Int32?> LoopProperty = RegisterProperty<Int32?>(o => o.Loop);
        [GcTestProp("0.000", "9.000")]
        public Int32? Loop
        {
            get { return GetProperty(LoopProperty); }
            set { SetProperty(LoopProperty, value); }
        }

        private static PropertyInfo<Int32?> UnitProperty = RegisterProperty<Int32?>(o => o.Unit);
        [GcTestProp("0.000", "9.000")]
        public Int32? Unit
        {
            get { return GetProperty(UnitProperty); }
            set { SetProperty(UnitProperty, value); }
        }

        private static PropertyInfo<RemoteAnalyzerStatus> StatusProperty = RegisterProperty<RemoteAnalyzerStatus>(o => o.Status);
        public RemoteAnalyzerStatus Status
        {
            get { return GetProperty(StatusProperty); }
            set { SetProperty(StatusProperty, value); }
        }

        private static PropertyInfo<string> VersionProperty = RegisterProperty<string>(o => o.Version);
        [GcTestProp("0.000", "9.000")]
        public string Version
        {
            get { return GetProperty(VersionProperty); }
            set { SetProperty(VersionProperty, value); }
        }

        private static PropertyInfo<DateTime?> LastBroadcastProperty = RegisterProperty<DateTime?>(o => o.LastBroadcast);
        public DateTime? LastBroadcast
        {
            get { return GetProperty(LastBroadcastProperty); }
            set { SetProperty(LastBroadcastProperty, value); }
        }

        #endregion

        #region Business Rules

        /// <summary>
        /// Rules run when properties are set through SetProperty. Loop must stay within 0..8 and
        /// Unit within 0..31, and Id must be unique among the parent's remote analyzers.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule<GcRemoteAnalyzer>(UniqueIdInAnalyzerInList, new RuleArgs(IdProperty));

            ValidationRules.AddRule(CommonRules.IntegerMinValue,
              new CommonRules.IntegerMinValueRuleArgs(LoopProperty, 0));
            ValidationRules.AddRule(CommonRules.IntegerMaxValue,
              new CommonRules.IntegerMaxValueRuleArgs(LoopProperty, 8));

            ValidationRules.AddRule(CommonRules.IntegerMinValue,
              new CommonRules.IntegerMinValueRuleArgs(UnitProperty, 0));
            ValidationRules.AddRule(CommonRules.IntegerMaxValue,
              new CommonRules.IntegerMaxValueRuleArgs(UnitProperty, 31));

        }

        /// <summary>
        /// Counts the parent's list entries whose Id equals this one's, and that count includes
        /// this object. So the result is valid while the count is at most 1. For Ids 1, 2, 2, both
        /// items with Id 2 count 2 and fail. With no parent or no list, the rule passes.
        /// </summary>
        static bool UniqueIdInAnalyzerInList(GcRemoteAnalyzer obj, RuleArgs args)
        {
            bool retval = true;

            if ( obj.ParentAnalyzer != null && obj.ParentAnalyzer.RemoteAnalyzerList != null )
            {
                // The description is set before the check; it only matters when the rule fails.
                args.Description = "Duplicate id error";
                retval = obj.ParentAnalyzer.RemoteAnalyzerList.Count(x => (x.Id == obj.Id)) <= 1;
            }

            return retval;
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Private so that objects are made only through the data portal factories below.
        /// </summary>
        private GcRemoteAnalyzer()
        { /* require use of factory methods */ }

        /// <summary>
        /// FetchChild passes both arguments on to Child_Fetch.
        /// </summary>
        internal static GcRemoteAnalyzer BuildRemoteAnalyzer(GcAnalyzer analyzer, IDtoGcRemoteAnalyzer elem)
        {
            return DataPortal.FetchChild<GcRemoteAnalyzer>(analyzer, elem);
        }

        /// <summary>
        /// CreateChild passes the parent and Id on to Child_Create; callers supply an unused Id, as
        /// GcRemoteAnalyzerList.AddItem does.
        /// </summary>
        internal static GcRemoteAnalyzer CreateRemoteAnalyzer(GcAnalyzer analyzer, int nextId)
        {
            return DataPortal.CreateChild<GcRemoteAnalyzer>(analyzer, nextId);
        }

        /// <summary>
        /// LoadProperty sets values without running rules or marking the object dirty, so a new
        /// item starts with empty strings, Unknown enums and null numbers and dates.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, int id)
        {
            var wrapper = this.CS3Trace();
            wrapper.Debug(msg => "Begin");
            ParentAnalyzer = analyzer;
            MarkAsChild();
            LoadProperty(IdProperty, id);
            LoadProperty(NameProperty, string.Empty);
            LoadProperty(TypeProperty, RemoteAnalyzerType.Unknown);
            LoadProperty(IpAdddressProperty, string.Empty);
            LoadProperty(LoopProperty, default(Int32?));
            LoadProperty(UnitProperty, default(Int32?));
            LoadProperty(StatusProperty, RemoteAnalyzerStatus.Unknown);
            LoadProperty(VersionProperty, string.Empty);
            LoadProperty(LastBroadcastProperty, default(DateTime?));
            wrapper.Debug(msg => "End");
        }

        /// <summary>
        /// Copies every DTO field as is; no rule runs until a property is later changed through its
        /// setter.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcRemoteAnalyzer dto)
        {
            var wrapper = this.CS3Trace();
            wrapper.Debug(msg => "Begin");
            ParentAnalyzer = analyzer;
            MarkAsChild();
            LoadProperty(IdProperty, dto.Id);
            LoadProperty(NameProperty, dto.Name);
            LoadProperty(TypeProperty, dto.Type);
            LoadProperty(IpAdddressProperty, dto.IpAdddress);
            LoadProperty(LoopProperty, dto.Loop);
            LoadProperty(UnitProperty, dto.Unit);
            LoadProperty(StatusProperty, dto.Status);
            LoadProperty(VersionProperty, dto.Version);
            LoadProperty(LastBroadcastProperty, dto.LastBroadcast);
            wrapper.Debug(msg => "End");
        }

        /// <summary>
        /// Self insert, update and delete methods.
        /// </summary>
        protected void Child_Update()
        {
            var wrapper = this.CS3Trace();
            wrapper.Debug(msg => "Begin");
            // The accessor is resolved per call from the parent's Implementation, so
            // ParentAnalyzer must be set.
            IDtoGcRemoteAnalyzerAccessor dao = GetAccessor();
            dao.UpdateObject(this);
            wrapper.Debug(msg => "End");
        }

        protected void Child_Insert()
        {
            var wrapper = this.CS3Trace();
            wrapper.Debug(msg => "Begin");
            IDtoGcRemoteAnalyzerAccessor dao = GetAccessor();
            dao.InsertObject(this);
            wrapper.Debug(msg => "End");
        }

        protected void Child_DeleteSelf()
        {
            var wrapper = this.CS3Trace();
            wrapper.Debug(msg => "Begin");
            IDtoGcRemoteAnalyzerAccessor dao = GetAccessor();
            dao.DeleteObject(this);
            wrapper.Debug(msg => "End");
        }

        #endregion

        private IDtoGcRemoteAnalyzerAccessor GetAccessor()
        {
            // The accessor is created for the parent's Implementation and bound to the parent's
            // connection, so writes go through the parent's data source.
            IDtoGcRemoteAnalyzerAccessor dao = (IDtoGcRemoteAnalyzerAccessor)Lookup.CreateObject(typeof(IDtoGcRemoteAnalyzerAccessor), ParentAnalyzer.Implementation);
            dao.SetConnection(ParentAnalyzer.GetConnection());
            return dao;
        }
    }
}
