/*
 * Keeps one analyzer's external result states in a read-only list that stays in step with an
 * active data source. Child_Fetch queries the source once and builds each item with
 * GcExternalResultState.BuildExternalResult. It then subscribes to the source's update event. Each
 * later notification updates, inserts or removes an item, matched on AnalyzerId,
 * RemoteApplication, RemoteStream and Id. Every change lifts IsReadOnly only around the edit and
 * stamps LastUpdate. Release disposes the data source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// GcExternalResultStateList (read only list).<br/>
    /// This is a generated <see cref="GcExternalResultStateList"/> business object.
    /// </summary>
    /// <remarks>
    /// This class is an item of <see cref="GcAnalyzer"/> collection.
    /// </remarks>
    [Serializable()]
    public class GcExternalResultStateList : GcReadOnlyListBase<GcExternalResultStateList, GcExternalResultState>, INotifyPropertyChanged, IReleaseableObject
    {

        #region Business Properties

        private DateTime _lastUpdate;
        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            // The setter goes through SetProperty with the property name instead of assigning the
            // field directly.
            set { SetProperty<DateTime>("LastUpdate", ref _lastUpdate, value); }
        }

        #endregion

        #region Factory Methods

        private GcExternalResultStateList() { /* require use of factory method */ }

        internal static GcExternalResultStateList GetGcExternalResultStateList(GcAnalyzer analyzer)
        {
            DtoGcExternalResultStateCriteria crit = new DtoGcExternalResultStateCriteria();       
            // A default criteria object is passed, and the analyzer travels as the second fetch
            // argument into Child_Fetch.
            return DataPortal.FetchChild<GcExternalResultStateList>(crit, analyzer);
        }
        #endregion

        #region Data Access

        /// <summary>
        /// Held as a field so the update subscription lasts as long as the list and Release can
        /// dispose it.
        /// </summary>
        private ActiveDataSource<IDtoGcExternalResultState, IDtoGcExternalResultStateAccessor, DtoGcExternalResultStateCriteria> _ads;

        private void Child_Fetch(DtoGcExternalResultStateCriteria criteria, GcAnalyzer analyzer)
        {
            _ads = new ActiveDataSource<IDtoGcExternalResultState, IDtoGcExternalResultStateAccessor, DtoGcExternalResultStateCriteria>(analyzer);
            IList<IDtoGcExternalResultState> dgpl = _ads.QueryActiveList(criteria);
 
            // List-changed events are suppressed and IsReadOnly is lifted so the bulk Add calls
            // are accepted; both are restored after the loop.
            this.RaiseListChangedEvents = false;
            IsReadOnly = false;
            LastUpdate = DateTime.Now;
            foreach (IDtoGcExternalResultState dto in dgpl)
            {
                GcExternalResultState p = GcExternalResultState.BuildExternalResult(analyzer, dto);
                this.Add(p);
            }
            IsReadOnly = true;
            this.RaiseListChangedEvents = true;

            // The handler is attached only after the initial fill, so notifications always act on
            // the fully loaded list.
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcExternalResultState>>(accessor_UpdateEvent);
        }
        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcExternalResultState> e)
        {
            IDtoGcExternalResultState dto = e.ValueObject;
            // A notification with a null payload is ignored whatever its type.
            if (dto != null)
            {
                if (e.NotificationType == ActiveDataNotificationType.Update)
                {
                    // IsReadOnly is lifted just long enough to stamp LastUpdate; it is back to
                    // true before the item is refreshed.
                    IsReadOnly = false;
                    LastUpdate = DateTime.Now;
                    IsReadOnly = true;
                    // The four key fields must all be equal, and two null nullable ints count as
                    // equal; an update for an unknown key is dropped silently.
                    var qry1 = this.FirstOrDefault(p =>
                                p.AnalyzerId == dto.AnalyzerId &&
                                p.RemoteApplication == dto.RemoteApplication &&
                                p.RemoteStream == dto.RemoteStream &&
                                p.Id == dto.Id);
                    GcExternalResultState dgpds1 = qry1 as GcExternalResultState;
                    if (dgpds1 != null)
                    {
                        dgpds1.Refresh(dto);
                    }                 
                }
                else if (e.NotificationType == ActiveDataNotificationType.Insert)
                {

                    // The analyzer comes from the data source, since the handler receives no
                    // analyzer argument.
                    GcExternalResultState item = GcExternalResultState.BuildExternalResult(_ads.Analyzer, dto);
                    // Events are switched on before the Add so bound consumers see the new item.
                    this.RaiseListChangedEvents = true;
                    IsReadOnly = false;
                    LastUpdate = DateTime.Now;
                    this.Add(item);
                    IsReadOnly = true;
                }
                else if (e.NotificationType == ActiveDataNotificationType.Delete)
                {
                    var qry1 = this.FirstOrDefault(p =>
                            p.AnalyzerId == dto.AnalyzerId &&
                             p.RemoteApplication == dto.RemoteApplication &&
                                p.RemoteStream == dto.RemoteStream &&
                                p.Id == dto.Id);
                    GcExternalResultState dgpds1 = qry1 as GcExternalResultState;
                    // Deleting a key that is not in the list changes nothing, not even LastUpdate.
                    if (dgpds1 != null)
                    {
                        IsReadOnly = false;
                        LastUpdate = DateTime.Now;
                        this.Remove(dgpds1);
                        IsReadOnly = true;
                    }
                }
            }
        }

        public override void Release()
        {
            base.Release();
            // _ads stays null if Child_Fetch never ran.
            if (_ads != null)
            {
                _ads.Dispose();
            }
        }
        #endregion

    }
}
