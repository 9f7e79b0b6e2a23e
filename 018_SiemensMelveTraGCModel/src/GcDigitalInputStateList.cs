/*
 * Holds the digital input states of one analyzer as a read-only list that follows a live data
 * source. The static factory starts a CSLA child fetch with a new criteria object. Child_Fetch
 * loads the DTOs currently returned by the source, turns each into an item through
 * GcDigitalInputState.BuildDigitalInputState, and then subscribes to the source's update event.
 * Each later notification refreshes, appends or removes an item, which is matched on Id together
 * with ApplicationId. Release disposes the source.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcDigitalInputStateList: GcReadOnlyListBase<GcDigitalInputStateList, GcDigitalInputState>
    {
        /// <summary>
        /// Assigned in Child_Fetch and kept so update notifications continue to arrive and Release
        /// can dispose the source; it remains null before any fetch.
        /// </summary>
        private ActiveDataSource<
            Siemens.MelveTra.GC.BusinessLogic.Interfaces.IDtoGcDigitalInputState, 
            Siemens.MelveTra.GC.BusinessLogic.Interfaces.IDtoGcDigitalInputStateAccessor,
            Siemens.MelveTra.GC.BusinessLogic.Interfaces.DtoGcDigitalInputStateCriteria> _ads;

        /// <summary>
        /// Matches on Id together with ApplicationId, since two applications may share an Id;
        /// returns null when nothing matches.
        /// </summary>
        internal GcDigitalInputState GetById(int applicationId, int id)
        {
            foreach (var item in this)
            {
                if (item.ApplicationId == applicationId && item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }

        public static GcDigitalInputStateList GetGcDigitalInputStateList(GcAnalyzer analyzer)
        {
            BusinessLogic.Interfaces.DtoGcDigitalInputStateCriteria criteria = new DtoGcDigitalInputStateCriteria();
            // Criteria and analyzer reach Child_Fetch in this order, so both signatures must stay
            // aligned.
            return Csla.DataPortal.FetchChild<GcDigitalInputStateList>(criteria, analyzer);
        }

        /// <summary>
        /// Private, so code outside the class obtains a list through GetGcDigitalInputStateList.
        /// </summary>
        private GcDigitalInputStateList()
        {
        }

        void Child_Fetch(Siemens.MelveTra.GC.BusinessLogic.Interfaces.DtoGcDigitalInputStateCriteria criteria, GcAnalyzer analyzer)
        {
            EH eh = new EH(Logging.GetInstance());
            _ads = new ActiveDataSource<IDtoGcDigitalInputState, IDtoGcDigitalInputStateAccessor, DtoGcDigitalInputStateCriteria>(analyzer);
            var list = _ads.QueryActiveList(criteria);

            // List-changed events are suspended while the initial items are added, and IsReadOnly
            // is lifted because a CSLA read-only list rejects Add while it is read-only; both
            // flags are restored afterwards.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (var dto in list)
            {
                GcDigitalInputState gcDigitalInputState = GcDigitalInputState.BuildDigitalInputState(analyzer, this, dto);
                Add(gcDigitalInputState);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = true;

            // The handler is attached after the initial load, so every notification it handles
            // finds the list already populated.
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcDigitalInputState>>(accessor_UpdateEvent);
            eh.Exit();
        }

        /// <summary>
        /// A null payload is ignored, and a notification type other than Update, Insert or Delete
        /// has no effect.
        /// </summary>
        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcDigitalInputState> e)
        {
            var dto = e.ValueObject;
            if (dto != null)
            {
                if (e.NotificationType == ActiveDataNotificationType.Update)
                {
                    // The matching item is passed to its own Refresh rather than being replaced,
                    // so references held by bound views stay valid; an update with no match is
                    // ignored.
                    var gcDigitalInputState = this.FirstOrDefault(p => 
                        p.Id == dto.Id && 
                        p.ApplicationId == dto.ApplicationId);
                    if (gcDigitalInputState != null)
                    {
                        gcDigitalInputState.Refresh(dto);
                    }
                }
                else if (e.NotificationType == ActiveDataNotificationType.Insert)
                {
                    // The analyzer held by the data source is used here, since the Child_Fetch
                    // argument is not available in this handler.
                    var gcDigitalInputState = GcDigitalInputState.BuildDigitalInputState(_ads.Analyzer, this, dto);
                    RaiseListChangedEvents = true;
                    IsReadOnly = false;
                    Add(gcDigitalInputState);
                    IsReadOnly = true;
                }
                else if (e.NotificationType == ActiveDataNotificationType.Delete)
                {
                    // If no item has this Id and ApplicationId, the list stays as it is.
                    var gcDigitalInputState = this.FirstOrDefault(p =>
                        p.Id == dto.Id &&
                        p.ApplicationId == dto.ApplicationId);
                    if (gcDigitalInputState != null)
                    {
                        IsReadOnly = false;
                        Remove(gcDigitalInputState);
                        IsReadOnly = true;
                    }
                }
            }
        }

        public override void Release()
        {
            base.Release();
            // A list that was never fetched has no data source, and this check lets Release
            // succeed in that case too.
            if( _ads != null )
            {
                _ads.Dispose();
            }
        }
    }

}
