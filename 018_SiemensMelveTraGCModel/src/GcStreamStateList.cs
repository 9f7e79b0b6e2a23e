using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Read-only list of <see cref="GcStreamState"/> objects.
    /// </summary>
    [Serializable]
    public class GcStreamStateList : GcReadOnlyListBase<GcStreamStateList, GcStreamState>
    {
        private ActiveDataSource<IDtoGcStreamState, IDtoGcStreamStateAccessor, DtoGcStreamStateCriteria> _ads;

        /// <summary>
        /// Find StreamState by applicationId and id
        /// </summary>
        /// <param name="appId">application Id</param>
        /// <param name="id">surogate Id</param>
        /// <returns>the StreamState or null</returns>
        internal GcStreamState GetByAppAndId(int appId, int id)
        {
#pragma warning disable 612,618
            // Id alone does not identify an item; it is matched together with ApplicationId.
            // FirstOrDefault returns null when nothing matches.
            return (from p in this where p.Id == id && p.ApplicationId == appId select p).FirstOrDefault();
#pragma warning restore 612,618
        }

        /// <summary>
        /// Retrieves all GcStreamStates
        /// </summary>
        /// <param name="analyzer">The parent Analyzer</param>
        /// <returns>The newly built GcStreamState collection.</returns>
        public static GcStreamStateList GetGcStreamStateList(GcAnalyzer analyzer)
        {
            var criteria = new DtoGcStreamStateCriteria();
            return DataPortal.FetchChild<GcStreamStateList>(criteria, analyzer);
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="GcStreamStateList"/> class from being created. 
        /// </summary>
        private GcStreamStateList()
        {
        }

        #region Factory Methods
        /// <summary>
        /// Loads the <see cref="GcStreamStateList"/> collection with data.
        /// </summary>
        /// <param name="criteria">the selection criteria</param>        
        /// <param name="analyzer">the parent analyzer</param>        
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Child object.")]
        private void Child_Fetch(DtoGcStreamStateCriteria criteria, GcAnalyzer analyzer)
        {
            this.CS3Trace();
            ParentObject = analyzer;
            // The active data source is kept in a field. It must outlive this fetch because it
            // raises UpdateEvent later, and Release disposes it.
            _ads = new ActiveDataSource<IDtoGcStreamState, IDtoGcStreamStateAccessor, DtoGcStreamStateCriteria>(analyzer);
            var dataSource = _ads.QueryActiveList(criteria);

            // Suppress events temporarily
            RaiseListChangedEvents = false;
            // The list is read-only, so Add would be rejected unless IsReadOnly is lifted for the
            // initial load. List-change events stay off during the loop, so binders see no
            // per-item notifications.
            IsReadOnly = false;
            foreach (var dto in dataSource)
            {
                var child = GcStreamState.BuildStreamState(analyzer, dto);
                Add(child);
            }
            // The read-only flag and list-change events are restored only on normal completion. An
            // exception inside the loop leaves both flags as they were set for loading.
            IsReadOnly = true;
            RaiseListChangedEvents = true;

            // Register Event
            _ads.UpdateEvent += accessor_UpdateEvent;
        }

        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcStreamState> e)
        {
            if (e.ValueObject != null)
            {
                if (e.NotificationType == ActiveDataNotificationType.Update)
                {
                    // A change for an item that is not in the list is ignored. It is not added.
                    var tmp = (from p in this where p.Id == e.ValueObject.Id && p.ApplicationId == e.ValueObject.ApplicationId select p).FirstOrDefault();
                    if (tmp != null)
                    {
                        tmp.Refresh(e.ValueObject);
                    }
                }
                else if (e.NotificationType == ActiveDataNotificationType.Insert)
                {
                    // Each Created notification is added without a duplicate check. A repeated
                    // notification for the same key adds a second item.
                    var child = GcStreamState.BuildStreamState(_ads.Analyzer, e.ValueObject);

                    // Fire List changed events now.
                    // Disable edit temporarily
                    RaiseListChangedEvents = true;
                    IsReadOnly = false;
                    try
                    {
                        Add(child);
                    }
                    finally
                    {
                        // The finally block restores read-only even if Add throws. Without it, the
                        // list would stay editable after a failure.
                        IsReadOnly = true;
                    }
                }
                else if (e.NotificationType == ActiveDataNotificationType.Delete)
                {
                    // Locate item in this list with same id
                    var tmp = (from p in this where p.Id == e.ValueObject.Id && p.ApplicationId == e.ValueObject.ApplicationId select p).FirstOrDefault();
                    if (tmp != null)
                    {
                        // Remove item from collection, this fires List removed event
                        // Disable edit temporarily
                        IsReadOnly = false;
                        try
                        {
                            // Removal uses the instance found in this list, so a delete for a key
                            // that is absent does nothing.
                            Remove(tmp);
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

        /// <summary>
        /// Releases the list and disposes the active data source.
        /// </summary>
        public override void Release()
        {
            base.Release();
            // _ads is null when the list was never fetched. Disposing the data source ends its
            // notifications to this list.
            if (_ads != null)
            {
                _ads.Dispose();
            }
        }
    }
}
