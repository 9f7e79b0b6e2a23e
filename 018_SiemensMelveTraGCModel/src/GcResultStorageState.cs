/*
 * Holds one result storage record as a CSLA business object that is filled from a DTO and kept in
 * step with later DTOs. The list class creates each item through BuildResultStorageState, which
 * asks the data portal to run Child_Fetch. Child_Fetch attaches the analyzer, marks the item as a
 * child and copies all twelve DTO fields with LoadProperty. Refresh later overwrites the same
 * twelve fields from a newer DTO through SetProperty, so bound views are told about each change.
 * The registered property infos are the one backing store that both paths write to.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
	/// <summary>
	/// <para>
	/// Represents one GC result storage state item. </para>
	/// </summary>
    /// <seealso cref="Siemens.MelveTra.GC.Model.GcResultStorageStateList">GcResultStorageStateList Class</seealso>
    /// This class is code generated.
	[Serializable()]
	public class GcResultStorageState : GcBusinessBase<GcResultStorageState>, IDtoGcResultStorageState, IHasIdentificationTag
	{
        #region <<ATTRIBUTE_DEFINITIONS>>

        /// <summary>
        /// Static registrations give CSLA the metadata for each managed field; GetProperty,
        /// SetProperty and LoadProperty below read and write values through these objects rather
        /// than through private fields.
        /// </summary>
        private static readonly PropertyInfo<Int32> applicationIdProperty = RegisterProperty<Int32>(p => p.ApplicationId);
        private static readonly PropertyInfo<DateTime> cycleRuntimeProperty = RegisterProperty<DateTime>(p => p.CycleRuntime);
        /// <summary>
        /// ApplicationId, CycleRuntime and Id together form the key that the owning list uses to
        /// find this item when an update or delete notification arrives.
        /// </summary>
        private static readonly PropertyInfo<Int32> idProperty = RegisterProperty<Int32>(p => p.Id);
        /// <summary>
        /// Channel, StreamId, MethodId, ProgramId, SavedValue and BufferedValue are nullable, so a
        /// DTO may leave them without a value.
        /// </summary>
        private static readonly PropertyInfo<int?> channelProperty = RegisterProperty<int?>(p => p.Channel);
        private static readonly PropertyInfo<ResultStorageType> resultTypeProperty = RegisterProperty<ResultStorageType>(p => p.ResultType);
        private static readonly PropertyInfo<int?> streamIdProperty = RegisterProperty<int?>(p => p.StreamId);
        private static readonly PropertyInfo<int?> methodIdProperty = RegisterProperty<int?>(p => p.MethodId);
        private static readonly PropertyInfo<int?> programIdProperty = RegisterProperty<int?>(p => p.ProgramId);
        private static readonly PropertyInfo<string> nameProperty = RegisterProperty<string>(p => p.Name);
        private static readonly PropertyInfo<string> valueUnitsProperty = RegisterProperty<string>(p => p.ValueUnits);
        private static readonly PropertyInfo<double?> savedValueProperty = RegisterProperty<double?>(p => p.SavedValue);
        private static readonly PropertyInfo<double?> bufferedValueProperty = RegisterProperty<double?>(p => p.BufferedValue);

        #endregion

        #region  MAKRO_IDENTIFICATION_TAG

        public string IdentificationTag
        {
            get
            {
                // Joins the parent application's tag with stream, method and record id.
                // String.Format writes a null int? as empty text, so parent tag A, StreamId 3,
                // MethodId null and Id 7 give A:GcResultStorageState-3--7. ParentApplication has
                // to be non-null here, or the member access throws.
                return String.Format("{0}:GcResultStorageState-{1}-{2}-{3}", ParentApplication.IdentificationTag, StreamId, MethodId, Id);
            }
        }

#endregion

        #region <<ATTRIBUTE_PROPERTYS>>

        /// <value>Property applicationId</value>
    		public int ApplicationId
		    {
			    get { return GetProperty(applicationIdProperty); }
		        // SetProperty goes through CSLA, which raises property-change notification and
		        // marks the object dirty; LoadProperty is the variant that writes without those
		        // side effects.
		        set { SetProperty(applicationIdProperty, value);}
		    }

        /// <value>Property cycleRuntime</value>
    		public DateTime CycleRuntime
		    {
			    get { return GetProperty(cycleRuntimeProperty); }
		        set { SetProperty(cycleRuntimeProperty, value);}
		    }

        /// <value>Property id</value>
    		public int Id
		    {
			    get { return GetProperty(idProperty); }
		        set { SetProperty(idProperty, value);}
		    }

        /// <value>Property channel</value>
        public int? Channel
        {
            get { return GetProperty(channelProperty); }
            set { SetProperty(channelProperty, value); }
        }

        /// <value>Property resultType</value>
        public ResultStorageType ResultType
        {
            get { return GetProperty(resultTypeProperty); }
            set { SetProperty(resultTypeProperty, value); }
        }

        /// <value>Property streamId</value>
        public int? StreamId
        {
            get { return GetProperty(streamIdProperty); }
            set { SetProperty(streamIdProperty, value); }
        }

        /// <value>Property methodId</value>
        public int? MethodId
        {
            get { return GetProperty(methodIdProperty); }
            set { SetProperty(methodIdProperty, value); }
        }

        /// <value>Property programId</value>
        public int? ProgramId
        {
            get { return GetProperty(programIdProperty); }
            set { SetProperty(programIdProperty, value); }
        }

        /// <value>Property name</value>
    		public string Name
		    {
			    get { return GetProperty(nameProperty); }
		        set { SetProperty(nameProperty, value);}
		    }

        /// <value>Property valueUnits</value>
    		public string ValueUnits
		    {
			    get { return GetProperty(valueUnitsProperty); }
		        set { SetProperty(valueUnitsProperty, value);}
		    }

        /// <value>Property savedValue</value>
        public double? SavedValue
        {
            get { return GetProperty(savedValueProperty); }
            set { SetProperty(savedValueProperty, value); }
        }

        /// <value>Property bufferedValue</value>
        public double? BufferedValue
        {
            get { return GetProperty(bufferedValueProperty); }
            set { SetProperty(bufferedValueProperty, value); }
        }

        #endregion

		#region Factory Methods

		/// <summary>
		/// <para>
		/// Initializes a new GcResultStorageState object.
		/// </para>
		/// </summary>
        /// <remarks>
        /// <seealso cref="Siemens.MelveTra.GC.Model.GcResultStorageState.BuildResultStorageState">GcResultStorageState.BuildResultStorageState Method</seealso>
        /// </remarks>
		private GcResultStorageState()
		{/* Force use of factory methods */}

		/// <summary>
		/// This is the only way to create an item, because the constructor is private. The data
		/// portal builds the instance and calls the Child_Fetch overload whose parameters match
		/// analyzer and elem.
		/// </summary>
		internal static GcResultStorageState BuildResultStorageState(GcAnalyzer analyzer, IDtoGcResultStorageState elem)
		{
			return DataPortal.FetchChild<GcResultStorageState>(analyzer, elem);
		}

		#endregion

		#region Data Access

		/// <summary>
		/// Loads a GcResultStorageState object from the DTO returned by the server.
		/// </summary>
		/// <param name="dto">The GcResultStorageState DTO.</param>
		protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcResultStorageState dto)
		{
			// Per-instance trace logger, used to write Begin and End debug entries around the
			// load.
			var LogTime = OBJECT.CS3Trace(this);
			LogTime.Debug(msg => "Begin");

			// Stores the analyzer so later code on this item can reach the analyzer it belongs to.
			this.ParentAnalyzer = analyzer;
			// Flags the object as a child of its list, so it takes part in its parent's lifecycle
			// and is not handled as a root object.
			MarkAsChild();

			// LoadProperty writes straight into the managed fields without change notifications or
			// dirty marking, so a freshly fetched item starts out unchanged.
			LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(cycleRuntimeProperty, dto.CycleRuntime);
            LoadProperty(idProperty, dto.Id);
            LoadProperty(channelProperty, dto.Channel);
            LoadProperty(resultTypeProperty, dto.ResultType);
            LoadProperty(streamIdProperty, dto.StreamId);
            LoadProperty(methodIdProperty, dto.MethodId);
            LoadProperty(programIdProperty, dto.ProgramId);
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(valueUnitsProperty, dto.ValueUnits);
            LoadProperty(savedValueProperty, dto.SavedValue);
            LoadProperty(bufferedValueProperty, dto.BufferedValue);

			LogTime.Debug(msg => "End");
		}


		/// <summary>
		/// Applies a pushed DTO to this item; a notification whose ValueObject is null leaves the
		/// item as it is.
		/// </summary>
		void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcResultStorageState> e)
		{
			if (e.ValueObject != null)
				Refresh(e.ValueObject);
		}

		/// <summary>
		/// Overwrites every field from the DTO through SetProperty, so each value that differs
		/// raises PropertyChanged. The list's update handler has already matched the DTO to this
		/// item by ApplicationId, CycleRuntime and Id; this method makes no such check itself.
		/// </summary>
		internal void Refresh(IDtoGcResultStorageState dto)
		{
			SetProperty(applicationIdProperty, dto.ApplicationId);
            SetProperty(cycleRuntimeProperty, dto.CycleRuntime);
            SetProperty(idProperty, dto.Id);
            SetProperty(channelProperty, dto.Channel);
            SetProperty(resultTypeProperty, dto.ResultType);
            SetProperty(streamIdProperty, dto.StreamId);
            SetProperty(methodIdProperty, dto.MethodId);
            SetProperty(programIdProperty, dto.ProgramId);
            SetProperty(nameProperty, dto.Name);
            SetProperty(valueUnitsProperty, dto.ValueUnits);
            SetProperty(savedValueProperty, dto.SavedValue);
            SetProperty(bufferedValueProperty, dto.BufferedValue);

		}

		#endregion
        
#region  OnPropertyChanged
        /// <summary>
        /// Called directly after a property has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property changed.</param>
        protected override void OnPropertyChanged(string propertyName)
        {

            // Forwards to the base implementation so the PropertyChanged event is still raised
            // after each change.
            base.OnPropertyChanged(propertyName);
        }
        #endregion

        #region  OnPropertyChanging
        /// <summary>
        /// Called directly before a property changes.
        /// </summary>
        /// <param name="propertyName">Name of the property changing.</param>
        protected override void OnPropertyChanging(string propertyName)
        {

            // Forwards to the base implementation so PropertyChanging is still raised before the
            // new value is stored.
            base.OnPropertyChanging(propertyName);
        }
        #endregion
}


}
