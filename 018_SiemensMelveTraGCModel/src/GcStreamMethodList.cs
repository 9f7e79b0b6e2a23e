/*
 * A child list of stream-method links that belong to one analyzer, either all of them or only
 * those of one application. The factory methods build a criteria object and go through the data
 * portal to Child_Fetch. Child_Fetch queries the accessor and wraps each DTO as a child. Find
 * looks up a link by its stream and method pair, and AddStreamMethod appends a newly created link.
 */
using System;
using System.Collections.Generic;
using Csla;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcStreamMethodList : GcBusinessListBase<GcStreamMethodList, GcStreamMethod>
    {
        /// <summary>
        /// Returns the first link with both ids matching, or null when there is none.
        /// </summary>
        internal GcStreamMethod Find(int streamId, int methodId)
        {
            return 
                this.FirstOrDefault(
                p => p.StreamId == streamId &&
                     p.MethodId == methodId);
        }

        /// <summary>
        /// The new child starts with the defaults set by GcStreamMethod.Child_Create. The list does
        /// not check for an existing pair first, so duplicates are possible.
        /// </summary>
        internal GcStreamMethod AddStreamMethod(GcAnalyzer analyzer, GcApplication application, GcStream stream, GcMethodInfo methodInfo)
        {
            GcStreamMethod gcStreamMethod = GcStreamMethod.CreateGcStreamMethod(analyzer,stream,methodInfo, application);
            this.Add(gcStreamMethod);

            return gcStreamMethod;
        }
        
        #region Factory Methods

        public static GcStreamMethodList GetGcStreamMethodListbyApplication(GcAnalyzer analyzer, int applicationId)
        {
            DtoGcStreamMethodCriteria criteria = new DtoGcStreamMethodCriteria();
            criteria.ApplicationId = applicationId;

            return DataPortal.FetchChild<GcStreamMethodList>(criteria, analyzer);            
        }

        /// <summary>
        /// Differs from the by-application factory only in leaving ApplicationId unset in the
        /// criteria.
        /// </summary>
        public static GcStreamMethodList GetGcStreamMethodListByAnalyzer(GcAnalyzer analyzer)
        {
            DtoGcStreamMethodCriteria criteria = new DtoGcStreamMethodCriteria();
            return DataPortal.FetchChild<GcStreamMethodList>(criteria, analyzer);
        }

        private GcStreamMethodList()
        { /* Require use of factory methods */ }

        #endregion
        #region Data Access

        /// <summary>
        /// Only ApplicationId is carried into a fresh criteria object for the query. List-changed
        /// events are switched off while the items are added and switched back on afterwards, so
        /// listeners get no per-item notification during the load.
        /// </summary>
        private void Child_Fetch(DtoGcStreamMethodCriteria criteria, GcAnalyzer analyzer)
        {
            Logging m_log = Logging.GetInstance();
            EH h = new EH(m_log);
            this.MarkAsChild();

            IDtoGcStreamMethodAccessor da = (IDtoGcStreamMethodAccessor)Lookup.CreateObject(typeof(IDtoGcStreamMethodAccessor), analyzer.Implementation);
            da.SetConnection(analyzer.GetConnection());
            DtoGcStreamMethodCriteria dtoCriteria = new DtoGcStreamMethodCriteria();
            dtoCriteria.ApplicationId = criteria.ApplicationId;
            IList<IDtoGcStreamMethod> items = da.QueryList(dtoCriteria);

            this.RaiseListChangedEvents = false;
            foreach (var item in items)
            {
                GcStreamMethod n = GcStreamMethod.BuildGcStreamMethod(analyzer, this, item);
                this.Add(n);
            }
            this.RaiseListChangedEvents = true;
            
            h.Exit();
        }

        /// <summary>
        /// Saving is left to each child's own insert, update and delete methods.
        /// </summary>
        protected override void  DataPortal_Update()
        {
 	        //Nothing to do here, updates handles on the lower objects. 
        }
        #endregion
    }
}
