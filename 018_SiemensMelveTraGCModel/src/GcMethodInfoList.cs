using System;
using System.Collections.Generic;
using System.Linq;
using Csla;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Method Info List class.
    /// </summary>
    [Serializable]
    public class GcMethodInfoList : GcBusinessListBase<GcMethodInfoList, GcMethodInfo>
    {
       

        #region fields

        private ActiveDataSource<IDtoGcMethod, IDtoGcMethodAccessor, DtoGcMethodCriteria> _ads = null;

        #endregion

        #region Public methods

        /// <summary>
        /// return the requested method
        /// </summary>
        /// <param name="methodId"></param>
        /// <returns></returns>
        public GcMethodInfo GetMethodById(int methodId)
        {
            foreach(GcMethodInfo methodInfo in Items)
            {
                if(methodInfo.Id == methodId)
                {
                    return methodInfo;
                }
            }
            // An unknown id never yields null. A placeholder built for the parent analyzer and
            // application with the requested id is returned instead.
            return GcMethodInfo.CreateDummyMethodInfo(ParentAnalyzer, ParentApplication, methodId);
        }

        #endregion /public methods


        /// <summary>
        /// Returns all methods for a specific analyzer and application
        /// </summary>
        public static GcMethodInfoList GetGcMethodListbyApplication(GcAnalyzer analyzer, GcApplication app)
        {
            MethodListFetchCriteria criteria = new MethodListFetchCriteria(analyzer, app);
            return DataPortal.Fetch<GcMethodInfoList>(criteria);
        }
        public static GcMethodInfoList CreateNew()
        {
            // Creates an empty child list with no data source, so it gets no updates from the data
            // service.
            return DataPortal.CreateChild<GcMethodInfoList>();
        }

        private GcMethodInfoList()
        {

        }

        /// <summary>
        /// Invoked by the data portal for GetGcMethodListbyApplication. Only methods whose
        /// application id equals the criteria application's id are queried.
        /// </summary>
        private void DataPortal_Fetch(MethodListFetchCriteria criteria)
        {
            using (new EH(Logging.GetInstance()))
            {
                GcAnalyzer analyzer = criteria.Analyzer;
                GcApplication application = criteria.Application;

                // query for methods with application id
                DtoGcMethodCriteria getCriteria = new DtoGcMethodCriteria();
                getCriteria.ApplicationId = criteria.Application.Id;
                _ads = new ActiveDataSource<IDtoGcMethod, IDtoGcMethodAccessor, DtoGcMethodCriteria>(analyzer);
                IList<IDtoGcMethod> list = _ads.QueryActiveList(getCriteria);
                // The handler is attached after the initial query, so the list follows inserts,
                // changes and deletions from the data service for as long as _ads lives.
                _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcMethod>>(_ads_UpdateEvent);

                // List change notifications are off while the fetched methods are added, then
                // turned back on, so bound views get no event per item during the load.
                this.RaiseListChangedEvents = false;
                // Methods are added in ascending id order, whatever order the data service returns
                // them in.
                foreach (var dto in list.OrderBy(p => p.Id))
                {
                    GcMethodInfo method = GcMethodInfo.BuildGcMethodInfo(analyzer, application, this, dto);
                    this.Add(method);
                }

                this.RaiseListChangedEvents = true;
            }
        }

        /// <summary>
        /// Handle update events from the data service
        /// </summary>
        private void _ads_UpdateEvent(object sender, GenericEventArgs<IDtoGcMethod> e)
        {
            IDtoGcMethod dto = e.ValueObject;
            if (dto != null)
            {// Skip the null data
                switch (e.NotificationType)
                {
                    case ActiveDataNotificationType.Update:
                    {// Update notification event
                        // Determine if the new method entry is similar to existed. if so, update the existed one.
                        GcMethodInfo existedMethodInfo = (from p in this where (p.Id == dto.Id && p.ApplicationId == dto.ApplicationId) select p).FirstOrDefault<GcMethodInfo>();
                        if (existedMethodInfo != null)
                        {// Its the same one, seems that something happened(such as maintance database, restore database, duplicate of creation, saving of different values...and so on). 
                            existedMethodInfo.Refresh(dto);
                        }
                        break;
                    }
                    case ActiveDataNotificationType.Insert:
                    {// Add new method notification event
                            
                        GcMethodInfo GcMethod = GcMethodInfo.BuildGcMethodInfo(this._ads.Analyzer, this.ParentApplication, this, dto);
                        // Notifications are turned on before adding so bound views see the
                        // inserted method. Inserted methods go to the end, so the list is only
                        // sorted by id until the first insert.
                        RaiseListChangedEvents = true;
                        this.Add(GcMethod);
                
                        break;
                    }
                    case ActiveDataNotificationType.Delete:
                    {// Delete method notification event
                        GcMethodInfo p = (from item in this where (item.Id == dto.Id && item.ApplicationId == dto.ApplicationId) select item).FirstOrDefault<GcMethodInfo>();
                        if (p != null)
                        {
                            this.Remove(p);
                            // Dell the entry from the collection of deleted list(ie. DeletedList) in order to update the datagrid.
                            // Usally, all of the entries existed in the collection of deleted list(ie. DeletedList) will update the database while saving changes. So no need to update the 
                            // database while deleting is needed. So, this function will not send a event to update the database.
                            this.DeletedList.Clear();
                        }
                        
                        break;
                    }
                }
            }
        }

        #region base class overrides + IDisposable

        /// <summary>
        /// Dispose off internal classes etc.
        /// Keep the object around as we need to serialize it
        /// </summary>
        public override void Release()
        {
            // Disposing the data source is expected to detach the update subscription, so the list
            // stops following the data service after Release.
            base.Release();
            //unsubscribe events
            if (_ads != null)
            {
                _ads.Dispose();
            }
        }
        #endregion /base class overrides + IDispose

        #region Private Classes
        /// <summary>
        /// Carries the analyzer and application to DataPortal_Fetch. The analyzer also provides the
        /// connection for the data source.
        /// </summary>
        protected class MethodListFetchCriteria
        {
            public GcAnalyzer Analyzer { get; private set; }
            public GcApplication Application { get; private set; }

            public MethodListFetchCriteria(GcAnalyzer analyzer, GcApplication application)
            {
                this.Analyzer = analyzer;
                this.Application = application;
            }
        }
        #endregion /Private Classes
    }
}
