/*
 * Holds one statistics-monitoring configuration record that belongs to an analyzer, as a CSLA
 * child business object with ten registered properties. Instances come only through the two
 * internal factories. CreateStatMonConfig fills defaults through Child_Create, and
 * BuildStatMonConfig copies a DTO through Child_Fetch; both store the owning analyzer and mark the
 * object as a child. The parent analyzer is the shared state behind the identification tag, the
 * State lookup, the duplicate-id rule and the accessor that Child_Insert, Child_Update and
 * Child_DeleteSelf use to persist the object during a CSLA child save.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcStatMonConfig : GcBusinessBase<GcStatMonConfig>, IDtoGcStatMonConfig, IHasIdentificationTag
    {
        /// <summary>
        /// Identification tag
        /// </summary>
        public string IdentificationTag
        {
            get
            {
                // Combines the parent's tag with this Id, so parent tag "A1" and Id 3 give
                // "A1:GcStatMonConfig-3"; it reads ParentAnalyzer directly, so a parent must be
                // set.
                return string.Format("{0}:GcStatMonConfig-{1}", ParentAnalyzer.IdentificationTag, Id);
            }
        }

        /// <summary>
        /// Each property is registered once per type as a static PropertyInfo. The public setters
        /// go through SetProperty, which runs the rules attached to that property and marks the
        /// object dirty; the data-access methods use LoadProperty instead, which does neither.
        /// </summary>
        private static PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);
        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        private static PropertyInfo<StatusOptionType> statusOptionProperty = RegisterProperty<StatusOptionType>(o => o.StatusOption);
        /// <summary>
        /// Status Option
        /// </summary>
        public StatusOptionType StatusOption
        {
            get { return GetProperty(statusOptionProperty); }
            set { SetProperty(statusOptionProperty, value); }
        }

        private static PropertyInfo<string> sourceKeyProperty = RegisterProperty<string>(o => o.SourceKey);
        /// <summary>
        /// Source Key
        /// </summary>
        public string SourceKey
        {
            get { return GetProperty(sourceKeyProperty); }
            set { SetProperty(sourceKeyProperty, value); }
        }

        
        private static PropertyInfo<SourceAttributeType> sourceAttributeProperty = RegisterProperty<SourceAttributeType>(o => o.SourceAttribute);
        /// <summary>
        /// Source Attribute
        /// </summary>
        public SourceAttributeType SourceAttribute
        {
            get { return GetProperty(sourceAttributeProperty); }
            set { SetProperty(sourceAttributeProperty, value); }
        }

        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
        /// <summary>
        /// Name
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        private static PropertyInfo<ScanOptionType> scanOptionProperty = RegisterProperty<ScanOptionType>(o => o.ScanOption);
        /// <summary>
        /// Scan Option
        /// </summary>
        public ScanOptionType ScanOption
        {
            get { return GetProperty(scanOptionProperty); }
            set { SetProperty(scanOptionProperty, value); }
        }

        /// <summary>
        /// Action, MaxValues and ParamOffset are nullable and start as null in Child_Create.
        /// </summary>
        private static PropertyInfo<int?> actionProperty = RegisterProperty<int?>(o => o.Action);
        /// <summary>
        /// Action
        /// </summary>
        public int? Action
        {
            get { return GetProperty(actionProperty); }
            set { SetProperty(actionProperty, value); }
        }

        private static PropertyInfo<int?> maxValuesProperty = RegisterProperty<int?>(o => o.MaxValues);
        /// <summary>
        /// Max Values
        /// </summary>
        public int? MaxValues
        {
            get { return GetProperty(maxValuesProperty); }
            set { SetProperty(maxValuesProperty, value); }
        }


        private static PropertyInfo<string> reportProperty = RegisterProperty<string>(o => o.Report);
        /// <summary>
        /// Report
        /// </summary>
        public string Report
        {
            get { return GetProperty(reportProperty); }
            set { SetProperty(reportProperty, value); }
        }


        private static PropertyInfo<int?> paramOffsetProperty = RegisterProperty<int?>(o => o.ParamOffset);
        /// <summary>
        /// Parameter offset
        /// </summary>
        public int? ParamOffset
        {
            get { return GetProperty(paramOffsetProperty); }
            set { SetProperty(paramOffsetProperty, value); }
        }

        /// <summary>
        /// State
        /// </summary>
        public GcStatMonState State
        {
            // Matches a state entry to this configuration by equal Id in the parent's state list,
            // and returns null when no entry has that Id.
            get { return ParentAnalyzer.StatMonStateList.FirstOrDefault(p => p.Id==Id); }
        }

        /// <summary>
        /// Add Business Rules
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // The rule is attached to idProperty, so it is checked again whenever Id is set
            // through its setter. It passes when there is no parent or no config list. Otherwise
            // it counts the entries in the parent's list with the same Id, this object included if
            // it is in the list, so ids 1, 2, 2 give a count of 2 for either Id-2 object and break
            // the rule.
            ValidationRules.AddRule(
              delegate(GcStatMonConfig obj, RuleArgs args)
              {
                  if ((obj.ParentAnalyzer != null) && (obj.ParentAnalyzer.StatMonConfigList != null))
                  {
                      // The description is set before the result is known; CSLA only reports it
                      // when the rule returns false.
                      args.Description = "Duplicate id error";
                      return obj.ParentAnalyzer.StatMonConfigList.Count(x => x.Id == obj.Id) <= 1;
                  }
                  else
                  {
                      return true;
                  }
              },
              idProperty
            );

        }        

        /// <summary>
        /// Don't allow create without parent
        /// </summary>
        private GcStatMonConfig()
        { /* Require use of factory method */ }

        /// <summary>
        /// Build a statmon config
        /// </summary>
        internal static GcStatMonConfig BuildStatMonConfig(GcAnalyzer analyzer, IDtoGcStatMonConfig elem)
        {
            // The data portal creates the instance and calls Child_Fetch with these two arguments.
            return DataPortal.FetchChild<GcStatMonConfig>(analyzer, elem);
        }

        /// <summary>
        /// Create a statmon config
        /// </summary>
        internal static GcStatMonConfig CreateStatMonConfig(GcAnalyzer analyzer, int nextId)
		{
			// Runs Child_Create with the analyzer and a caller-chosen id;
			// GcStatMonConfigList.AddItem supplies the next id.
			return DataPortal.CreateChild<GcStatMonConfig>(analyzer, nextId);
		}

        #region Data Access
        /// <summary>
        /// Called when creating instance of this class
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, int id)
        {
            OBJECT.CS3Trace(this).Debug(msg => "Begin");
            // The parent is stored first because the identification tag, State, the duplicate rule
            // and GetAccessor all read it.
            ParentAnalyzer = analyzer;
            // MarkAsChild makes the object save through its parent instead of on its own.
            MarkAsChild();
            // LoadProperty sets values without running rules or marking the object dirty. A new
            // item therefore starts from these defaults: NULL enum options, empty strings, the
            // StoredAtEndOfCycle scan option and null numbers.
            LoadProperty(idProperty, id);
            LoadProperty(statusOptionProperty, StatusOptionType.NULL);
            LoadProperty(sourceKeyProperty, string.Empty);
            LoadProperty(sourceAttributeProperty, SourceAttributeType.NULL);
            LoadProperty(nameProperty, string.Empty);
            LoadProperty(scanOptionProperty, ScanOptionType.StoredAtEndOfCycle);
            LoadProperty(actionProperty, null);
            LoadProperty(maxValuesProperty, null);
            LoadProperty(reportProperty, string.Empty);
            LoadProperty(paramOffsetProperty, null);
            OBJECT.CS3Trace(this).Debug(msg => "End");
        }

        /// <summary>
        /// Load object from DTO
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcStatMonConfig dto)
        {
            OBJECT.CS3Trace(this).Debug(msg => "Begin");
            ParentAnalyzer = analyzer;
            MarkAsChild();
            // Copies each DTO field one-to-one, and no rule is run on the loaded values here.
            LoadProperty(idProperty, dto.Id);
            LoadProperty(statusOptionProperty, dto.StatusOption);
            LoadProperty(sourceKeyProperty, dto.SourceKey);
            LoadProperty(sourceAttributeProperty, dto.SourceAttribute);
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(scanOptionProperty, dto.ScanOption);
            LoadProperty(actionProperty, dto.Action);
            LoadProperty(maxValuesProperty, dto.MaxValues);
            LoadProperty(reportProperty, dto.Report);
            LoadProperty(paramOffsetProperty, dto.ParamOffset);
            OBJECT.CS3Trace(this).Debug(msg => "End");
        }

        /// <summary>
        /// Called when updating instance of this class
        /// </summary>
		protected void Child_Update()
        {
            OBJECT.CS3Trace(this).Debug(msg => "Begin");
            // A fresh accessor is obtained for every save operation. This object itself is passed
            // as the DTO, since it implements IDtoGcStatMonConfig.
            IDtoGcStatMonConfigAccessor accessor = GetAccessor();
            accessor.UpdateObject(this);            
            OBJECT.CS3Trace(this).Debug(msg => "End");
        }

        /// <summary>
        /// Called when inserting instance of this class
        /// </summary>
        protected void Child_Insert()
        {
            OBJECT.CS3Trace(this).Debug(msg => "Begin");
            IDtoGcStatMonConfigAccessor accessor = GetAccessor();
            accessor.InsertObject(this);
            OBJECT.CS3Trace(this).Debug(msg => "End");
        }

        /// <summary>
        /// Called when deleting instance of this class
        /// </summary>
        protected void Child_DeleteSelf()
        {
            OBJECT.CS3Trace(this).Debug(msg => "Begin");
            IDtoGcStatMonConfigAccessor accessor = GetAccessor();
            accessor.DeleteObject(this);
            OBJECT.CS3Trace(this).Debug(msg => "End");
        }

        private IDtoGcStatMonConfigAccessor GetAccessor()
        {
            // The accessor type is resolved from the interface and the parent's Implementation
            // value, then given the parent's connection; both steps need ParentAnalyzer to be set.
            IDtoGcStatMonConfigAccessor accessor = (IDtoGcStatMonConfigAccessor)Lookup.CreateObject(typeof(IDtoGcStatMonConfigAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            return accessor;
        }

        #endregion
    }
}
