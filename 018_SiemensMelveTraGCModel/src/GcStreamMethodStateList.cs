/*
 * Holds a read-only, live-updated list of per-stream, per-method states for one analyzer.
 * GetGcStreamMethodStateList fetches it through the CSLA child data portal. Its Child_Fetch
 * queries an active data source with a new criteria object, builds one item per DTO and only then
 * subscribes to the source's update event. After that, accessor_UpdateEvent keeps the list in
 * step: updates refresh matching items in place, inserts append new items and deletes remove them.
 * Each change lifts IsReadOnly only around the edit. Release disposes the data source.
 */
namespace Siemens.MelveTra.GC.Model
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using System.Linq;
    using System;
    using System.Collections.Generic;

    [Serializable]
	public class GcStreamMethodStateList : GcReadOnlyListBase<GcStreamMethodStateList, GcStreamMethodState>
    {
        /// <summary>
        /// Kept as a field so that the update subscription and the analyzer stay reachable after
        /// the fetch, and so that Release can dispose the source.
        /// </summary>
        ActiveDataSource<IDtoGcStreamMethodState, IDtoGcStreamMethodStateAccessor, DtoGcStreamMethodStateCriteria> _ads;

        /// <summary>
        /// Returns the item with the given keys or null if not found.
        /// </summary>
        internal GcStreamMethodState GetByIds(int applicationId, int streamId, int methodId)
        {
            // All three ids must match. When several items match, only the first is returned.
            GcStreamMethodState result = this.FirstOrDefault(p => p.ApplicationId == applicationId
                                                                        && p.StreamId == streamId
                                                                        && p.MethodId == methodId);
            return result;
        }

        /// <summary>
        /// Returns an instance of GcStreamMethodStateList containing all/filtered GcStreamMethodState objects
        /// </summary>
        public static GcStreamMethodStateList GetGcStreamMethodStateList(GcAnalyzer analyzer)
        {
            DtoGcStreamMethodStateCriteria criteria = new DtoGcStreamMethodStateCriteria();
            // FetchChild creates the list and calls the private Child_Fetch below with this
            // criteria and analyzer, in the same order.
            return Csla.DataPortal.FetchChild<GcStreamMethodStateList>(criteria, analyzer);
        }

        /// <summary>
        /// Constructor should never be called directly, use the static methods to retrieve instancs of this object.
        /// </summary>
        GcStreamMethodStateList()
        { 
            // prevent direct creation 
        }

        #region Data Access

        private void Child_Fetch(DtoGcStreamMethodStateCriteria criteria, GcAnalyzer analyzer)
        {
            // The assert is checked only in debug builds; a null criteria in a release build goes
            // on to the query.
            System.Diagnostics.Debug.Assert(criteria != null);
            CommonUtilities.OBJECT.CS3Trace(this);
            ParentObject = analyzer;
            _ads = new ActiveDataSource<IDtoGcStreamMethodState, IDtoGcStreamMethodStateAccessor, DtoGcStreamMethodStateCriteria>(analyzer);
            IList<IDtoGcStreamMethodState> dtoSource = _ads.QueryActiveList(criteria);

            // Notifications are off during the bulk load so bound views get no per-item events.
            // IsReadOnly is lifted because Add is refused on a read-only list. The finally block
            // restores both flags even if building an item throws.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            try
            {
                foreach (IDtoGcStreamMethodState dto in dtoSource)
                {
                    GcStreamMethodState item = GcStreamMethodState.BuildStreamMethodState(analyzer, dto);
                    Add(item);
                }
            }
            finally
            {
                IsReadOnly = true;
                RaiseListChangedEvents = true;
            }
            // Subscribed only after the initial load, so every notification is applied to an
            // already filled list.
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcStreamMethodState>>(accessor_UpdateEvent);
        }

        #region Event Handling
        /// <summary>
        /// A null ValueObject and any notification type other than Update, Insert or Delete are
        /// ignored. Items are found by the stream, method and application ids.
        /// </summary>
        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcStreamMethodState> e)
        {
            if (e.ValueObject != null)
            {
                IDtoGcStreamMethodState dto = e.ValueObject;
                if (e.NotificationType == ActiveDataNotificationType.Update)
                {
                    GcStreamMethodState item = this.FirstOrDefault(p => p.StreamId == dto.StreamId
                                                                                && p.MethodId == dto.MethodId
                                                                                && p.ApplicationId == dto.ApplicationId);
                    if (item != null)
                    {
                        // The item updates its own properties; the list's membership and order
                        // stay unchanged.
                        item.Refresh(dto);
                    }
                } 
                else if (e.NotificationType == ActiveDataNotificationType.Insert)
                {
                    // The analyzer comes from the data source here, because the handler has no
                    // analyzer parameter.
                    GcStreamMethodState newItem = GcStreamMethodState.BuildStreamMethodState(_ads.Analyzer, dto);
                    // Unlike Child_Fetch, notifications are switched on so that bound views see
                    // the added item. Only IsReadOnly is restored afterwards.
                    RaiseListChangedEvents = true;
                    IsReadOnly = false;
                    try
                    {
                        Add(newItem);
                    }
                    finally
                    {
                        IsReadOnly = true;
                    }
                }
                else if (e.NotificationType == ActiveDataNotificationType.Delete)
                {
                    // A delete for an item that is not in the list is ignored.
                    GcStreamMethodState item = this.FirstOrDefault(p => p.StreamId == dto.StreamId
                                                                                && p.MethodId == dto.MethodId
                                                                                && p.ApplicationId == dto.ApplicationId);
                    if (item != null)
                    {
                        IsReadOnly = false;
                        try
                        {
                            Remove(item);
                        }
                        finally
                        {
                            IsReadOnly = true;
                        }
                    }
                }
            }
        }
        #endregion

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Runs the base release first, then disposes the data source. _ads is null if Child_Fetch
        /// never ran, and then only the base release happens.
        /// </summary>
        public override void Release()
        {
            base.Release();
            // Explicitly releases the data sources
            if (_ads != null) _ads.Dispose();
        }

        #endregion

    }
}
