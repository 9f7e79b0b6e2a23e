/*
 * Holds one EZChrom result group as a read-only CSLA child object: every value is registered as a
 * static CSLA property and exposed through a getter only. BuildEzchromResultGroup routes through
 * the data portal into Child_Fetch, which records the parent application and analyzer, marks the
 * object as a child and loads every value from a DTO. Refresh later overwrites those values from a
 * newer DTO. Deletion is two-step: Child_DeleteSelf only queues the object with the parent
 * analyzer, and DoDelete later removes it through an accessor resolved for that analyzer's
 * implementation and connection.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    ///<summary>
    /// Business-level class for an EZChrom result group
    ///</summary>
    [Serializable]
    public class GcEzchromResultGroup : GcBusinessBase<GcEzchromResultGroup>, IDtoGcEzchromResultGroup, IDeferredDeletion,
        IHasIdentificationTag
    {
        #region Properties

        /// <summary>
        /// Each property below pairs a static PropertyInfo with a getter-only public property, so
        /// outside code cannot assign values; they are written only by LoadProperty in Child_Fetch
        /// or SetProperty in Refresh. The lambda passed to RegisterProperty ties the registration
        /// to the public property's name.
        /// </summary>
        private static readonly PropertyInfo<int> applicationIdProperty = 
            RegisterProperty<int>( o => o.ApplicationId );

        /// <summary>
        /// Application Id
        /// </summary>
        public int ApplicationId
        {
            // GetProperty reads the value CSLA stores for the registered field; before Child_Fetch
            // runs it holds the type's default, here 0.
            get { return GetProperty( applicationIdProperty ); }
        }

        private static readonly PropertyInfo<int> streamIdProperty =
            RegisterProperty<int>( o => o.StreamId );

        /// <summary>
        /// Stream Id
        /// </summary>
        public int StreamId
        {
            get { return GetProperty( streamIdProperty ); }
        }

        private static readonly PropertyInfo<int> methodIdProperty =
            RegisterProperty<int>( o => o.MethodId );

        /// <summary>
        /// EZChrom Method Id
        /// </summary>
        public int MethodId
        {
            get { return GetProperty( methodIdProperty ); }
        }

        private static readonly PropertyInfo<int> channelIdProperty =
            RegisterProperty<int>( o => o.ChannelId );

        /// <summary>
        /// Channel Id
        /// </summary>
        public int ChannelId
        {
            get { return GetProperty( channelIdProperty ); }
        }

        private static readonly PropertyInfo<int> groupIdProperty =
            RegisterProperty<int>( o => o.GroupId );

        /// <summary>
        /// EZChrom Result Group Id
        /// </summary>
        public int GroupId
        {
            get { return GetProperty( groupIdProperty ); }
        }

        /// <summary>
        /// Nullable, so a DTO without a runtime loads null here rather than a default date.
        /// </summary>
        private static readonly PropertyInfo<DateTime?> cycleRuntimeProperty =
            RegisterProperty<DateTime?>( o => o.CycleRuntime );

        /// <summary>
        /// Cycle Runtime
        /// </summary>
        public DateTime? CycleRuntime
        {
            get { return GetProperty( cycleRuntimeProperty ); }
        }

        private static readonly PropertyInfo<string> groupNameProperty =
            RegisterProperty<string>( o => o.GroupName );

        /// <summary>
        /// Result Group Name
        /// </summary>
        public string GroupName
        {
            get { return GetProperty( groupNameProperty ); }
        }

        private static readonly PropertyInfo<GroupType> groupTypeProperty =
            RegisterProperty<GroupType>( o => o.GroupType );

        /// <summary>
        /// Result Group Type
        /// </summary>
        public GroupType GroupType
        {
            get { return GetProperty( groupTypeProperty ); }
        }

        private static readonly PropertyInfo<string> concentrationUnitsProperty =
            RegisterProperty<string>( o => o.ConcentrationUnits );

        /// <summary>
        /// Concentration Units
        /// </summary>
        public string ConcentrationUnits
        {
            get { return GetProperty( concentrationUnitsProperty ); }
        }

        /// <summary>
        /// Nullable int; a null from the DTO is kept as null, not turned into zero.
        /// </summary>
        private static readonly PropertyInfo<int?> quantizeProperty =
            RegisterProperty<int?>( o => o.Quantize );

        /// <summary>
        /// Quantize
        /// </summary>
        public int? Quantize
        {
            get { return GetProperty( quantizeProperty ); }
        }

        /// <summary>
        /// Enum-typed properties such as this one, FitError, ConcentrationError and GroupType take
        /// whatever enum value the DTO supplies; no range check is made here.
        /// </summary>
        private static readonly PropertyInfo<ConcentrationFlagType> concentrationFlagsProperty =
            RegisterProperty<ConcentrationFlagType>( o => o.ConcentrationFlags );

        /// <summary>
        /// Concentration Flags
        /// </summary>
        public ConcentrationFlagType ConcentrationFlags
        {
            get { return GetProperty( concentrationFlagsProperty ); }
        }

        /// <summary>
        /// The nullable doubles from here on are copied straight from the DTO; no value is computed
        /// or validated in this class.
        /// </summary>
        private static readonly PropertyInfo<double?> concentrationProperty =
            RegisterProperty<double?>( o => o.Concentration );

        /// <summary>
        /// Concentration
        /// </summary>
        public double? Concentration
        {
            get { return GetProperty( concentrationProperty ); }
        }

        private static readonly PropertyInfo<double?> normalConcentrationProperty =
            RegisterProperty<double?>( o => o.NormalConcentration );

        /// <summary>
        /// Normal Concentration
        /// </summary>
        public double? NormalConcentration
        {
            get { return GetProperty( normalConcentrationProperty ); }
        }

        private static readonly PropertyInfo<double?> groupQValueProperty =
            RegisterProperty<double?>( o => o.GroupQValue );

        /// <summary>
        /// Group Q Value
        /// </summary>
        public double? GroupQValue
        {
            get { return GetProperty( groupQValueProperty ); }
        }

        private static readonly PropertyInfo<FitErrorType> fitErrorProperty =
            RegisterProperty<FitErrorType>( o => o.FitError );

        /// <summary>
        /// Fit Error
        /// </summary>
        public FitErrorType FitError
        {
            get { return GetProperty( fitErrorProperty ); }
        }

        private static readonly PropertyInfo<ConcentrationErrorType> concentrationErrorProperty =
            RegisterProperty<ConcentrationErrorType>( o => o.ConcentrationError );

        /// <summary>
        /// Concentration Error
        /// </summary>
        public ConcentrationErrorType ConcentrationError
        {
            get { return GetProperty( concentrationErrorProperty ); }
        }

        private static readonly PropertyInfo<double?> areaPercentProperty =
            RegisterProperty<double?>( o => o.AreaPercent );

        /// <summary>
        /// Area Percent
        /// </summary>
        public double? AreaPercent
        {
            get { return GetProperty( areaPercentProperty ); }
        }

        /// <summary>
        /// This field backs HeightPercent; Child_Fetch and Refresh both refer to it by this name,
        /// so a rename must change all three places.
        /// </summary>
        private static readonly PropertyInfo<double?> heighPercentProperty =
            RegisterProperty<double?>( o => o.HeightPercent );

        /// <summary>
        /// Height Percent
        /// </summary>
        public double? HeightPercent
        {
            get { return GetProperty( heighPercentProperty ); }
        }

        private static readonly PropertyInfo<double?> correctedAreaProperty =
            RegisterProperty<double?>( o => o.CorrectedArea );

        /// <summary>
        /// Corrected Area
        /// </summary>
        public double? CorrectedArea
        {
            get { return GetProperty( correctedAreaProperty ); }
        }

        private static readonly PropertyInfo<double?> groupAreaProperty =
            RegisterProperty<double?>( o => o.GroupArea );

        /// <summary>
        /// Group Area
        /// </summary>
        public double? GroupArea
        {
            get { return GetProperty( groupAreaProperty ); }
        }

        private static readonly PropertyInfo<double?> currentRFProperty =
            RegisterProperty<double?>( o => o.CurrentRF );

        /// <summary>
        /// Current RF
        /// </summary>
        public double? CurrentRF
        {
            get { return GetProperty( currentRFProperty ); }
        }

        #endregion

        #region Overrides, Statics, Factory Methods, and Constructors

        /// <summary>
        /// The Identification Tag for this object
        /// </summary>
        public string IdentificationTag
        {
            get
            {
                // Requires ParentApplication, which is only assigned in Child_Fetch. For example,
                // a parent tag "A", StreamId 2, MethodId 5 and GroupId 7 give
                // "A:GcEzchromResultGroup-2-5-7". ChannelId is not part of the tag, so two groups
                // differing only by channel produce the same string.
                return string.Format( "{0}:GcEzchromResultGroup-{1}-{2}-{3}", ParentApplication.IdentificationTag,
                    StreamId, MethodId, GroupId );
            }
        }

        /// <summary>
        /// The string representation of the object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null GroupName prints as "(null)"; for GroupId 3 with no name the result is "3
            // (null) (" followed by the base string and ")".
            return String.Format( "{0} {1} ({2})", GroupId, GroupName ?? "(null)", base.ToString() );
        }

        /// <summary>
        /// Private constructor to support factory method
        /// </summary>
        private GcEzchromResultGroup()
        {
        }

        /// <summary>
        /// Internal factory method for creating an EZChrom result group object
        /// </summary>
        /// <returns></returns>
        internal static GcEzchromResultGroup BuildEzchromResultGroup( GcApplication application,
            IDtoGcEzchromResultGroup elem )
        {
            // CSLA's DataPortal.FetchChild builds the instance through the private constructor and
            // then calls the Child_Fetch overload whose parameters match these two arguments.
            return DataPortal.FetchChild<GcEzchromResultGroup>( application, elem );
        }


        /// <summary>
        /// Loads the properties from the dto
        /// </summary>
        /// <param name="application">The application to which this result group belongs</param>
        /// <param name="dto">The dto from which to create it</param>
        protected void Child_Fetch( GcApplication application, IDtoGcEzchromResultGroup dto )
        {
            var log = this.CS3Trace();
            log.Debug( msg => "Begin" );

            // The parents are set first because IdentificationTag, Child_DeleteSelf and
            // GetAccessor all rely on them; an object built any other way would leave them unset.
            ParentAnalyzer = application.ParentAnalyzer;
            ParentApplication = application;

            // MarkAsChild tells CSLA the object is persisted through its parent rather than saved
            // on its own.
            MarkAsChild();

            // LoadProperty writes the value without authorization checks, business rules or change
            // tracking, so a freshly fetched object is not marked dirty.
            LoadProperty( applicationIdProperty, dto.ApplicationId );
            LoadProperty( streamIdProperty, dto.StreamId );
            LoadProperty( methodIdProperty, dto.MethodId );
            LoadProperty( channelIdProperty, dto.ChannelId );
            LoadProperty( groupIdProperty, dto.GroupId );
            LoadProperty( cycleRuntimeProperty, dto.CycleRuntime );
            LoadProperty( groupNameProperty, dto.GroupName );
            LoadProperty( groupTypeProperty, dto.GroupType );
            LoadProperty( concentrationUnitsProperty, dto.ConcentrationUnits );
            LoadProperty( quantizeProperty, dto.Quantize );
            LoadProperty( concentrationFlagsProperty, dto.ConcentrationFlags );
            LoadProperty( concentrationProperty, dto.Concentration );
            LoadProperty( normalConcentrationProperty, dto.NormalConcentration );
            LoadProperty( groupQValueProperty, dto.GroupQValue );
            LoadProperty( fitErrorProperty, dto.FitError );
            LoadProperty( concentrationErrorProperty, dto.ConcentrationError );
            LoadProperty( areaPercentProperty, dto.AreaPercent );
            LoadProperty( heighPercentProperty, dto.HeightPercent );
            LoadProperty( correctedAreaProperty, dto.CorrectedArea );
            LoadProperty( groupAreaProperty, dto.GroupArea );
            LoadProperty( currentRFProperty, dto.CurrentRF );
            log.Debug( msg => "End" );
        }

        /// <summary>
        /// Updates the properties of this result group from a DTO
        /// </summary>
        /// <param name="dto">The DTO from which to update this result group</param>
        internal void Refresh( IDtoGcEzchromResultGroup dto )
        {
            var log = this.CS3Trace();
            log.Debug( msg => "Begin" );

            // Unlike Child_Fetch, SetProperty goes through CSLA's normal setter path, which runs
            // authorization and rules and marks the object dirty when a value actually changes.
            // Refresh does not touch ParentApplication or ParentAnalyzer, so it only makes sense
            // on an object already fetched, and a different ApplicationId here does not move it to
            // another parent.
            SetProperty( applicationIdProperty, dto.ApplicationId );
            SetProperty( streamIdProperty, dto.StreamId );
            SetProperty( methodIdProperty, dto.MethodId );
            SetProperty( channelIdProperty, dto.ChannelId );
            SetProperty( groupIdProperty, dto.GroupId );
            SetProperty( cycleRuntimeProperty, dto.CycleRuntime );
            SetProperty( groupNameProperty, dto.GroupName );
            SetProperty( groupTypeProperty, dto.GroupType );
            SetProperty( concentrationUnitsProperty, dto.ConcentrationUnits );
            SetProperty( quantizeProperty, dto.Quantize );
            SetProperty( concentrationFlagsProperty, dto.ConcentrationFlags );
            SetProperty( concentrationProperty, dto.Concentration );
            SetProperty( normalConcentrationProperty, dto.NormalConcentration );
            SetProperty( groupQValueProperty, dto.GroupQValue );
            SetProperty( fitErrorProperty, dto.FitError );
            SetProperty( concentrationErrorProperty, dto.ConcentrationError );
            SetProperty( areaPercentProperty, dto.AreaPercent );
            SetProperty( heighPercentProperty, dto.HeightPercent );
            SetProperty( correctedAreaProperty, dto.CorrectedArea );
            SetProperty( groupAreaProperty, dto.GroupArea );
            SetProperty( currentRFProperty, dto.CurrentRF );
            log.Debug( msg => "End" );
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Marks this result group to be deleted
        /// </summary>
        protected void Child_DeleteSelf()
        {
            // Nothing is removed here; the object is handed to the parent analyzer's
            // deferred-deletion list, and the real delete happens only when DoDelete is called
            // later.
            ParentAnalyzer.AddForDeferredDeletion( this );
        }

        /// <summary>
        /// Called by the deferred deletion routine, does the actual deleting
        /// </summary>
        public void DoDelete()
        {
            var log = this.CS3Trace();
            log.Debug( msg => "Begin" );

            // A new accessor is resolved on every call, so it always reflects the analyzer's
            // current implementation and connection.
            var accessor = GetAccessor();
            // The accessor receives the whole object rather than its key values.
            accessor.DeleteObject( this );
            log.Debug( msg => "End" );
        }

        /// <summary>
        /// The delete order for parent models
        /// </summary>
        public int DeleteOrder
        {
            // Fixed value of 80, exposed through IDeferredDeletion for the code that processes
            // deferred deletions.
            get { return 80; }
        }

        private IDtoGcEzchromResultGroupAccessor GetAccessor()
        {
            // Lookup.CreateObject is asked for an implementation of the accessor interface keyed
            // by the analyzer's Implementation value; the cast throws InvalidCastException if the
            // returned object does not implement that interface.
            var accessor = (IDtoGcEzchromResultGroupAccessor) Lookup.CreateObject(
                typeof ( IDtoGcEzchromResultGroupAccessor ), ParentAnalyzer.Implementation );
            // The connection is set before returning so callers receive an accessor that is ready
            // to use; ParentAnalyzer must be set, or this line and the one above fail.
            accessor.SetConnection( ParentAnalyzer.GetConnection() );
            return accessor;
        }

        #endregion
    }
}
