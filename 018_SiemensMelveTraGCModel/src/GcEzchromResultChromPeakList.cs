/*
 * Keeps an in-memory, read-only list of the EZChrom peak results for one application and keeps it
 * in step with the data source. GetEzchromResultChromPeak runs Child_Fetch. Child_Fetch queries
 * the active DTOs by application id, builds one peak per DTO, and then subscribes to the data
 * source's update events. The handler refreshes, adds or removes peaks by matching five key
 * fields, lifts IsReadOnly only around each change, and stamps LastUpdate. Release disposes the
 * data source after the base release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;


namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcEzchromResultChromPeakList : GcReadOnlyListBase<GcEzchromResultChromPeakList, GcEzchromResultChromPeak>
    {
        #region Properties

        /// <summary>
        /// Holds default(DateTime) until Child_Fetch runs, then is restamped with local time on
        /// load and on each change the handler makes.
        /// </summary>
        private DateTime _lastUpdate = new DateTime();
        public DateTime LastUpdate
        {
            get
            {
                return _lastUpdate;
            }
            set
            {
                SetProperty("LastUpdate", ref _lastUpdate, value);
            }
        }

        /// <summary>
        /// Null until Child_Fetch runs; it answers the initial query and raises the change events
        /// that the list listens to.
        /// </summary>
        private ActiveDataSource<IDtoGcEzchromResultChromPeak, IDtoGcEzchromResultChromPeakAccessor, DtoGcEzchromResultChromPeakCriteria> _ads = null;

        #endregion

        #region Factory Methods

        private GcEzchromResultChromPeakList()
        { /* Require use of factory methods */ }

        internal static GcEzchromResultChromPeakList GetEzchromResultChromPeak(GcAnalyzer analyzer, GcApplication application)
        {
            return DataPortal.FetchChild<GcEzchromResultChromPeakList>(analyzer, application);
        }

        #endregion

        #region Data Access

        private void Child_Fetch(GcAnalyzer analyzer, GcApplication application)
        {
            _ads = new ActiveDataSource<IDtoGcEzchromResultChromPeak, IDtoGcEzchromResultChromPeakAccessor, DtoGcEzchromResultChromPeakCriteria>(analyzer);
            
            ParentObject = application;

            // The criteria filter only by application id, so every peak of the application, across
            // all streams, methods and channels, is loaded.
            DtoGcEzchromResultChromPeakCriteria crit = new DtoGcEzchromResultChromPeakCriteria();
            crit.ApplicationId = application.Id;
            IList<IDtoGcEzchromResultChromPeak> dtoList = _ads.QueryActiveList(crit);

            // allow list modification without sending events
            this.RaiseListChangedEvents = false;
            IsReadOnly = false;
            LastUpdate = DateTime.Now;

            foreach (IDtoGcEzchromResultChromPeak dto in dtoList)
            {
                GcEzchromResultChromPeak objItem = GcEzchromResultChromPeak.BuildEzchromResultChromPeak(application, dto);
                this.Add(objItem);
            }

            IsReadOnly = true;

            // register for data source change notifications
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcEzchromResultChromPeak>>(_ads_UpdateEvent);

            // reinstate event handling
            this.RaiseListChangedEvents = true;

        }

        /// <summary>
        /// Events with a null ValueObject are ignored, and so are notification types other than
        /// Update, Insert and Delete.
        /// </summary>
        void _ads_UpdateEvent(object sender, GenericEventArgs<IDtoGcEzchromResultChromPeak> e)
        {
            if (e.ValueObject != null)
            {
                IDtoGcEzchromResultChromPeak dto = e.ValueObject;
                switch (e.NotificationType)
                {
                    case ActiveDataNotificationType.Update:
                        IsReadOnly = false;
                        LastUpdate = DateTime.Now;
                        IsReadOnly = true;

                        // Takes the first peak whose five key fields all match the DTO; if none
                        // matches, the update is dropped and not added as a new item.
                        GcEzchromResultChromPeak peakModifiedItem = (from p in this
                                   where 
                                    p.ApplicationId == dto.ApplicationId &&
                                    p.StreamId == dto.StreamId &&
                                    p.MethodId == dto.MethodId &&
                                    p.ChannelId == dto.ChannelId &&
                                    p.PeakIndex == dto.PeakIndex 
                                   select p).FirstOrDefault();
                        if (peakModifiedItem != null)
                        {
                            peakModifiedItem.Refresh(dto);
                        }
                        break;
                    case ActiveDataNotificationType.Insert:
                        // The new peak is built against the application that the analyzer finds
                        // for the DTO's ApplicationId, not against the list's own ParentObject.
                        GcApplication someApplication = _ads.Analyzer.ApplicationInfoList.GetApplicationInfoById(dto.ApplicationId).Application;
                        GcEzchromResultChromPeak objItem = GcEzchromResultChromPeak.BuildEzchromResultChromPeak(someApplication, dto);

                        // List-changed events are switched on before the Add so listeners are told
                        // about the new item.
                        this.RaiseListChangedEvents = true;
                        IsReadOnly = false;
                        LastUpdate = DateTime.Now;
                        this.Add(objItem);
                        IsReadOnly = true;
                        break;
                    case ActiveDataNotificationType.Delete:
                        // Uses the same key match as Update; a delete for a peak that is not in
                        // the list changes neither the list nor LastUpdate.
                        GcEzchromResultChromPeak dItem = (from p in this
                                   where
                                    p.ApplicationId == dto.ApplicationId &&
                                    p.StreamId == dto.StreamId &&
                                    p.MethodId == dto.MethodId &&
                                    p.ChannelId == dto.ChannelId &&
                                    p.PeakIndex == dto.PeakIndex 
                                    select p).FirstOrDefault();
                        if (dItem != null)
                        {
                            IsReadOnly = false;
                            LastUpdate = DateTime.Now;
                            this.Remove(dItem);
                            IsReadOnly = true;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The base release runs first; _ads is disposed only if Child_Fetch created it.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (_ads != null)
            {
                _ads.Dispose();
            }
        }
        #endregion
    }
}
