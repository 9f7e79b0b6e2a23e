using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Read-only list of analog input states for one analyzer. It is filled once from the active
    /// data source and then changed only by that source's update, new and delete notifications.
    /// </summary>
    [Serializable()]
    public class GcAnalogInputStateList : GcReadOnlyListBase<GcAnalogInputStateList, GcAnalogInputState>
    {
        #region Business methods

        /// <summary>
        /// Kept for the life of the list so notifications keep arriving; disposed in Release.
        /// </summary>
        private ActiveDataSource<IDtoGcAnalogInputState, IDtoGcAnalogInputStateAccessor, DtoGcAnalogInputStateCriteria> _ads;

        /// <summary>
        /// Returns a GcAnalogInputState with the specified id from amongst the GcAnalogInputState objects in this list.  
        /// </summary>
        /// <param name="applicationId">The application the analog input belongs to</param>
        /// <param name="id">The requested analog input state id</param>
        /// <returns>A reference to the requested GcAnalogInputState object or null, if the GcAnalogInputState does not 
        /// exist in this list</returns>
        internal GcAnalogInputState GetById(int applicationId, int id)
        {
            // Matches on Id and ApplicationId together, as the notification handler does, since
            // an Id is only unique within its application.
            foreach (var item in this)
            {
                if (item.ApplicationId == applicationId && item.Id == id)
                    return item;
            }
            return null;
        }
        
        #endregion
        #region Factory methods

        /// <summary>
        /// Returns a list of analog input states from the data storage.
        /// </summary>
        /// <returns>Instance of the GcAnalogInputStateList class.</returns>
        public static GcAnalogInputStateList GetGcAnalogInputStateList(GcAnalyzer analyzer)
        {

            DtoGcAnalogInputStateCriteria criteria = new DtoGcAnalogInputStateCriteria();
            // The criteria object is created empty, so any filtering is left to the data source.
            return DataPortal.FetchChild<GcAnalogInputStateList>(criteria, analyzer);
        }
        #endregion

        #region Constructor

        private GcAnalogInputStateList()
        {
            /* require use of factory method */
        }
        #endregion

        void Child_Fetch(DtoGcAnalogInputStateCriteria criteria, GcAnalyzer analyzer)
        {
            Logging log = Logging.GetInstance();
            EH enterExitLog = new EH(log);

            _ads = new ActiveDataSource<IDtoGcAnalogInputState, IDtoGcAnalogInputStateAccessor, DtoGcAnalogInputStateCriteria>(analyzer);

            var dtoList = _ads.QueryActiveList(criteria);
            // List-changed events are switched off during the bulk load so bound views are not
            // refreshed once per item. IsReadOnly is lifted only while items are added.
            this.RaiseListChangedEvents = false;
            this.IsReadOnly = false;
            foreach (IDtoGcAnalogInputState dto in dtoList)
            {
                GcAnalogInputState gcAis = GcAnalogInputState.BuildAnalogInputState(analyzer, this, dto);
                this.Add(gcAis);
            }
            this.IsReadOnly = true;
            this.RaiseListChangedEvents = true;

            // The handler is attached only after the initial load, so notifications cannot change
            // the list while it is being filled.
            _ads.UpdateEvent += accessor_UpdateEvent;

            enterExitLog.Exit();
        }

        /// <summary>
        /// An item is identified by the pair Id and ApplicationId. Update and delete notifications
        /// with no match are ignored, as are null value objects.
        /// </summary>
        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcAnalogInputState> e)
        {
            IDtoGcAnalogInputState dto = e.ValueObject;

            // The finally block always restores the read-only state, even if building or
            // refreshing an item throws.
            this.IsReadOnly = false;
            try
            {
                if (dto != null)
                {
                    if (e.NotificationType == ActiveDataNotificationType.Update)
                    {
                        GcAnalogInputState gcAis = this.FirstOrDefault(p => p.Id == dto.Id && p.ApplicationId == dto.ApplicationId);
                        if (gcAis != null)
                        {
                            gcAis.Refresh(dto);
                        }
                    }

                    else if (e.NotificationType == ActiveDataNotificationType.Insert)
                    {
                        GcAnalogInputState gcAis = GcAnalogInputState.BuildAnalogInputState(_ads.Analyzer, this, dto);
                        // Change events are switched back on so that bound views see the added
                        // item.
                        this.RaiseListChangedEvents = true;
                        this.IsReadOnly = false;
                        this.Add(gcAis);
                        this.IsReadOnly = true;
                    }
                    else if (e.NotificationType == ActiveDataNotificationType.Delete)
                    {
                        GcAnalogInputState gcAis = this.FirstOrDefault(p => p.Id == dto.Id && p.ApplicationId == dto.ApplicationId);
                        if (gcAis != null)
                        {
                            this.IsReadOnly = false;
                            this.Remove(gcAis);
                            this.IsReadOnly = true;
                        }
                    }
                }
            }
            finally
            {
                this.IsReadOnly = true;
            }
        }

        /// <summary>
        /// The base release runs first, then the active data source is disposed, which ends further
        /// notifications. Release can be called on a list that was never fetched, since _ads is
        /// checked for null.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (_ads != null)
            {
                _ads.Dispose();
            }
        }
    }
}
