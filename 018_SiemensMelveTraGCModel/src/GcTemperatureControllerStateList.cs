/*
 * Keeps a read-only list of temperature controller states for one analyzer, filled once by a CSLA
 * child fetch and then kept in step with live data notifications. The factory passes an empty
 * criteria and the analyzer to the data portal, which calls Child_Fetch to build one item per DTO
 * and then subscribe to the data source's update event. The handler updates, inserts or removes
 * items matched by Id and ApplicationId, briefly lifting the read-only flag for each change.
 * Release disposes the data source.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcTemperatureControllerStateList : GcReadOnlyListBase<GcTemperatureControllerStateList, GcTemperatureControllerState>
    {
        /// <summary>
        /// Set in Child_Fetch and kept for the list's lifetime, because its UpdateEvent drives
        /// later changes and its Analyzer builds inserted items; null until a fetch runs.
        /// </summary>
        ActiveDataSource<IDtoGcTemperatureControllerState, IDtoGcTemperatureControllerStateAccessor, DtoGcTemperatureControllerStateCriteria> _ads;

        /// <summary>
        /// Returns the entry with this Id in the given application, or null when none matches.
        /// </summary>
        internal GcTemperatureControllerState GetById(int applicationId, int id)
        {
            foreach (var t in this)
            {
                if (t.ApplicationId == applicationId && t.Id == id)
                {
                    return t;
                }
            }
            return null;
        }

        public static GcTemperatureControllerStateList GetGcTemperatureControllerStateList(GcAnalyzer analyzer)
        {
            var criteria = new DtoGcTemperatureControllerStateCriteria();
            return DataPortal.FetchChild<GcTemperatureControllerStateList>(criteria, analyzer);
        }

        private GcTemperatureControllerStateList() { }

        private void Child_Fetch(DtoGcTemperatureControllerStateCriteria criteria, GcAnalyzer analyzer)
        {
            var l = Logging.GetInstance();
            var eh = new EH(l);

            _ads = new ActiveDataSource<IDtoGcTemperatureControllerState, IDtoGcTemperatureControllerStateAccessor, DtoGcTemperatureControllerStateCriteria>(analyzer);
            var l1 = _ads.QueryActiveList(criteria);

            // Add is refused while IsReadOnly is true, so the guard is lifted for the load and
            // restored afterwards, with change notifications muted meanwhile.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (var dtoGcTemperatureControllerState in l1)
            {
                var gtc = GcTemperatureControllerState.BuildTemperatureControllerState(analyzer, this, dtoGcTemperatureControllerState);
                Add(gtc);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = true;
            // Subscribing after the load means notifications always act on a filled list.
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcTemperatureControllerState>>(accessor_UpdateEvent);
            eh.Exit();
        }

        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcTemperatureControllerState> e)
        {
            var dto = e.ValueObject;
            if (dto != null)
            {
                if (e.NotificationType == ActiveDataNotificationType.Update)
                {
                    // An update or delete whose Id and ApplicationId pair matches no item is
                    // ignored.
                    var newBl = this.FirstOrDefault(p => p.Id == dto.Id && p.ApplicationId == dto.ApplicationId);
                    if (newBl != null) newBl.Refresh(dto);
                }
                else if (e.NotificationType == ActiveDataNotificationType.Insert)
                {
                    var newGtc = GcTemperatureControllerState.BuildTemperatureControllerState(_ads.Analyzer, this, dto);
                    // Notifications are switched on so this Add raises a list change.
                    RaiseListChangedEvents = true;
                    IsReadOnly = false;
                    Add(newGtc);
                    IsReadOnly = true;
                }
                else if (e.NotificationType == ActiveDataNotificationType.Delete)
                {
                    var deletedBl = this.FirstOrDefault(p => p.Id == dto.Id && p.ApplicationId == dto.ApplicationId);
                    if (deletedBl != null)
                    {
                        IsReadOnly = false;
                        Remove(deletedBl);
                        IsReadOnly = true;
                    }
                }
            }
        }

        public override void Release()
        {
            base.Release();
            // Guarded because _ads stays null when no fetch has run.
            if (_ads != null) { _ads.Dispose(); }
        }
    }
}
