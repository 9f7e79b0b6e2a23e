/*
 * Keeps a read-only, live list of result storage records for one application.
 * GetGcResultStorageStateList puts the application id into a criteria object and has the data
 * portal run Child_Fetch. Child_Fetch queries an active data source, builds one child per DTO and
 * then subscribes to the source's update event. From then on accessor_UpdateEvent applies insert,
 * update and delete notifications, lifting IsReadOnly only around each change and stamping
 * LastUpdate. Release disposes the data source.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.Model
{
	/// <summary>
	/// <para>
	/// Represents a collection of GC result storage state items. </para>
	/// </summary>
    /// <seealso cref="Siemens.MelveTra.GC.Model.GcResultStorageState">GcResultStorageState Class</seealso>
    /// This class is code generated.
	[Serializable()]
	public class GcResultStorageStateList : GcReadOnlyListBase<GcResultStorageStateList, GcResultStorageState>
	{
        #region <<PROPERTIES_LISTMEMES>>
		
		/// <summary>
		/// Time of the last fetch or applied notification; it is set from DateTime.Now, so it is
		/// local time.
		/// </summary>
		private DateTime _lastUpdate;
		/// <summary>
		/// Data source that returns the first query and raises the later change notifications; it
		/// is kept for the list's lifetime and disposed in Release.
		/// </summary>
		private ActiveDataSource<IDtoGcResultStorageState, IDtoGcResultStorageStateAccessor, DtoGcResultStorageStateCriteria> _ads = null;
		
		#endregion

        #region Methods

        #region LastUpdate

        /// <value>Property <c>LastUpdate</c> of type <c>DateTime</c></value>
		public DateTime LastUpdate
		{
        	get{ return _lastUpdate;}
		    set { SetProperty("LastUpdate", ref _lastUpdate, value); }
		}
		
		#endregion LastUpdate

        #endregion Methods

        #region Constructor

        #region no parameters
		/// <summary>
		/// <para>
		/// Initializes a new GcResultStorageStateList collection.
		/// </para>
		/// </summary>
        /// <remarks>
        /// <seealso cref="Siemens.MelveTra.GC.Model.GcResultStorageState.BuildResultStorageState">GcResultStorageState.BuildResultStorageState Method</seealso>
        /// </remarks>
        private GcResultStorageStateList()
        {
        }

		#endregion

		#endregion Constructor

		#region Parent-Child Factory Methods

        /// <summary>
        /// Only the application id is set on the criteria, so the fetch returns the records of that
        /// one application.
        /// </summary>
        internal static GcResultStorageStateList GetGcResultStorageStateList(GcAnalyzer analyzer, int applicationId)
        {
            DtoGcResultStorageStateCriteria criteria = new DtoGcResultStorageStateCriteria();
            criteria.ApplicationId = applicationId;
            GcResultStorageStateList resultStorageStateList = DataPortal.FetchChild<GcResultStorageStateList>(criteria, analyzer);
            return resultStorageStateList;
        }

		#endregion

		#region Data Access - Fetch

		/// <summary>
		/// <para> Loads a GcResultStorageStateList collection from the 
		/// database, based on the supplied criteria structure. </para>
		/// </summary>
		/// <param name="criteria">Structure containing criteria values.</param>
		private void Child_Fetch(DtoGcResultStorageStateCriteria criteria, GcAnalyzer analyzer)
		{
			_ads = new ActiveDataSource<IDtoGcResultStorageState, IDtoGcResultStorageStateAccessor, DtoGcResultStorageStateCriteria>(analyzer);
			var dtos = _ads.QueryActiveList(criteria);

			// List-changed events are turned off while the first items go in, and the read-only
			// flag is lifted because the base list rejects Add while it is set.
			RaiseListChangedEvents = false;
			IsReadOnly = false;
			LastUpdate = DateTime.Now;
			foreach (var dto in dtos)
			{
				var item = GcResultStorageState.BuildResultStorageState(analyzer, dto);
				Add(item);
			}
			IsReadOnly = true;

            // The handler is attached only after the first items are in, so notifications act on
            // the loaded list.
            _ads.UpdateEvent += accessor_UpdateEvent;
			RaiseListChangedEvents = true;
		}

		/// <summary>
		/// A notification without a DTO is ignored, and an update or delete whose key matches no
		/// item is dropped.
		/// </summary>
		void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcResultStorageState> e)
		{
			var dto = e.ValueObject;
			if (dto != null)
			{
				// Modified and Deleted find their target by the record's key: ApplicationId,
				// CycleRuntime and Id.
				if (e.NotificationType == ActiveDataNotificationType.Update)
				{
					// set the property values
					var item = this.FirstOrDefault(p => p.ApplicationId == dto.ApplicationId && p.CycleRuntime == dto.CycleRuntime && p.Id == dto.Id);
					if (item != null)
					{
                        IsReadOnly = false;
				        LastUpdate = DateTime.Now;
				        item.Refresh(dto);
                        IsReadOnly = true;
                    }
				}
				else if (e.NotificationType == ActiveDataNotificationType.Insert)
				{
					// New items use the analyzer kept by the data source, because the handler has
					// no analyzer parameter of its own.
					var item = GcResultStorageState.BuildResultStorageState(_ads.Analyzer, dto);

					RaiseListChangedEvents = true;
                    IsReadOnly = false;
				    LastUpdate = DateTime.Now;
				    Add(item);
				    IsReadOnly = true;
				}
				else if (e.NotificationType == ActiveDataNotificationType.Delete)
				{
					var item = this.FirstOrDefault(p => p.ApplicationId == dto.ApplicationId && p.CycleRuntime == dto.CycleRuntime && p.Id == dto.Id);
					if (item != null)
					{
                        IsReadOnly = false;
				        LastUpdate = DateTime.Now;
				        Remove(item);
                        IsReadOnly = true;
                    }
				}
			}
		}

        /// <summary>
        /// Base cleanup runs first; then the data source is disposed if a fetch created one.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if(_ads != null ) _ads.Dispose();
        }

		#endregion
	}


}
