/*
 * Holds the result states of one application as a read-only list that keeps itself current.
 * Child_Fetch builds an ActiveDataSource from the analyzer, loads the active rows and then
 * subscribes to its UpdateEvent. accessor_UpdateEvent applies update, insert and delete
 * notifications, matching items by application, stream and id. Around each change it briefly
 * clears IsReadOnly and stamps LastUpdate. Release disposes the data source after the base
 * release.
 */
using System;
using System.Data.Common;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// GcResultStateList (read only list).<br/>
    /// A list of result states.
    /// </summary>
    [Serializable()]
    public class GcResultStateList : GcReadOnlyListBase<GcResultStateList, GcResultState>
    {
        private DateTime _lastUpdate;
        /// <summary>
        /// Created in Child_Fetch and kept so that its event subscription lasts until Release
        /// disposes it.
        /// </summary>
        private ActiveDataSource<IDtoGcResultState, IDtoGcResultStateAccessor, DtoGcResultStateCriteria> _ads;

        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set { SetProperty("LastUpdate", ref _lastUpdate, value); }
        }

        #region Factory Methods

        private GcResultStateList()
        {
        }

        internal static GcResultStateList GetGcResultStateList(GcAnalyzer analyzer, int applicationId)
        {
            var criteria = new DtoGcResultStateCriteria();
            criteria.ApplicationId = applicationId;
            return DataPortal.FetchChild<GcResultStateList>(criteria, analyzer);
        }

        private void Child_Fetch(DtoGcResultStateCriteria criteria, GcAnalyzer analyzer)
        {
            _ads = new ActiveDataSource<IDtoGcResultState, IDtoGcResultStateAccessor, DtoGcResultStateCriteria>(analyzer);
            var list = _ads.QueryActiveList(criteria);
            RaiseListChangedEvents = false;
            // A read-only list rejects Add and Remove, so every change here and in the handler
            // clears IsReadOnly first and sets it again after.
            IsReadOnly = false;
            LastUpdate = DateTime.Now;
            foreach (var value in list)
            {
                var item = GcResultState.BuildResultState(analyzer, value);
                Add(item);
            }
            IsReadOnly = true;
            // Subscribes only after the initial rows are in, so notifications act on the loaded
            // set.
            _ads.UpdateEvent += accessor_UpdateEvent;
            RaiseListChangedEvents = true;
        }

        #endregion

        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcResultState> e)
        {
            var dto = e.ValueObject;
            // Notifications that carry no value object are ignored.
            if (dto == null)
                return;

            if (e.NotificationType == ActiveDataNotificationType.Update)
            {
                // LastUpdate moves on every Update, even when no item matches. An unmatched update
                // falls through the Insert and Delete checks and adds nothing.
                IsReadOnly = false;
                LastUpdate = DateTime.Now;
                IsReadOnly = true;
                GcResultState m = this.FirstOrDefault(p => p.ApplicationId == dto.ApplicationId && p.StreamId == dto.StreamId && p.Id == dto.Id);
                if (m != null)
                {
                    m.Refresh(dto);
                    return;
                }
            }
            if (e.NotificationType == ActiveDataNotificationType.Insert)
            {
                var item = GcResultState.BuildResultState(_ads.Analyzer, dto);
                // Notifications are switched on before Add so listeners see the inserted item.
                RaiseListChangedEvents = true;
                IsReadOnly = false;
                LastUpdate = DateTime.Now;
                Add(item);
                IsReadOnly = true;
                return;
            }
            if (e.NotificationType == ActiveDataNotificationType.Delete)
            {
                // A delete for an item that is not in the list changes nothing, not even
                // LastUpdate.
                GcResultState item = this.FirstOrDefault(p => p.ApplicationId == dto.ApplicationId && p.StreamId == dto.StreamId && p.Id == dto.Id);
                if (item != null)
                {
                    IsReadOnly = false;
                    LastUpdate = DateTime.Now;
                    Remove(item);
                    IsReadOnly = true;
                }
            }
        }

        public override void Release()
        {
            base.Release();
            // _ads is null when Child_Fetch never ran.
            if (_ads != null)
                _ads.Dispose();
        }
    }
}
