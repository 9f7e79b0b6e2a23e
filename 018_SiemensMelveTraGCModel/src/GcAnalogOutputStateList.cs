/*
 * Keeps a read-only list of analog output states for one analyzer in step with a live data source.
 * GetGcAnalogOutputStateList starts a CSLA child fetch with a new criteria object. Child_Fetch
 * queries the current DTOs, builds one item per DTO through
 * GcAnalogOutputState.BuildAnalogOutputState, and only then subscribes to the source's update
 * event. Later notifications update, add or remove items, which are matched on Id together with
 * ApplicationId. IsReadOnly is lifted briefly around each change, and Release disposes the data
 * source.
 */
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcAnalogOutputStateList: GcReadOnlyListBase<GcAnalogOutputStateList, GcAnalogOutputState>
    {

        /// <summary>
        /// Created in Child_Fetch and held here so its update notifications keep reaching this list
        /// and Release can dispose it; it stays null until a fetch has run.
        /// </summary>
        private ActiveDataSource<
            Siemens.MelveTra.GC.BusinessLogic.Interfaces.IDtoGcAnalogOutputState, 
            Siemens.MelveTra.GC.BusinessLogic.Interfaces.IDtoGcAnalogOutputStateAccessor,
            Siemens.MelveTra.GC.BusinessLogic.Interfaces.DtoGcAnalogOutputStateCriteria> _ads;

        /// <summary>
        /// Matches on Id together with ApplicationId, since two applications may share an Id;
        /// returns null when nothing matches.
        /// </summary>
        internal GcAnalogOutputState GetById(int applicationId, int id)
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

        public static GcAnalogOutputStateList GetGcAnalogOutputStateList(GcAnalyzer analyzer)
        {
            BusinessLogic.Interfaces.DtoGcAnalogOutputStateCriteria criteria = new DtoGcAnalogOutputStateCriteria();
            // FetchChild hands criteria and analyzer to Child_Fetch in that order, so the argument
            // order must match that method's parameters.
            return Csla.DataPortal.FetchChild<GcAnalogOutputStateList>(criteria, analyzer);
        }

        /// <summary>
        /// Private, so code outside the class obtains a list through GetGcAnalogOutputStateList.
        /// </summary>
        private GcAnalogOutputStateList()
        {
        }

        void Child_Fetch(Siemens.MelveTra.GC.BusinessLogic.Interfaces.DtoGcAnalogOutputStateCriteria criteria, GcAnalyzer analyzer)
        {
            EH eh = new EH(Logging.GetInstance());
            _ads = new ActiveDataSource<IDtoGcAnalogOutputState, IDtoGcAnalogOutputStateAccessor, DtoGcAnalogOutputStateCriteria>(analyzer);
            var list = _ads.QueryActiveList(criteria);

            // List-changed events stay off for the bulk load, and IsReadOnly is lifted because a
            // CSLA read-only list refuses Add while it is read-only; both flags are restored once
            // every DTO has been added.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (var dto in list)
            {
                GcAnalogOutputState gcAnalogOutputState = GcAnalogOutputState.BuildAnalogOutputState(analyzer, this, dto);
                Add(gcAnalogOutputState);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = true;

            // The handler is attached only after the initial items are in place, so every
            // notification it handles finds the list already loaded.
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcAnalogOutputState>>(accessor_UpdateEvent);
            eh.Exit();
        }

        /// <summary>
        /// A notification with a null payload is dropped, and a notification type other than
        /// Update, Insert or Delete changes nothing.
        /// </summary>
        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcAnalogOutputState> e)
        {
            var dto = e.ValueObject;
            if (dto != null)
            {
                if (e.NotificationType == ActiveDataNotificationType.Update)
                {
                    // The existing item refreshes its properties in place, so bound views keep the
                    // same object; an update for an unknown Id and ApplicationId pair is ignored.
                    var gcAnalogOutputState = this.FirstOrDefault(p =>
                        p.Id == dto.Id &&
                        p.ApplicationId == dto.ApplicationId);
                    if (gcAnalogOutputState != null)
                    {
                        gcAnalogOutputState.Refresh(dto);
                    }
                }
                else if (e.NotificationType == ActiveDataNotificationType.Insert)
                {
                    // The analyzer comes from the data source here, because the one passed to
                    // Child_Fetch is not in scope in this handler.
                    var gcAnalogOutputState = GcAnalogOutputState.BuildAnalogOutputState(_ads.Analyzer, this, dto);
                    RaiseListChangedEvents = true;
                    IsReadOnly = false;
                    Add(gcAnalogOutputState);
                    IsReadOnly = true;
                }
                else if (e.NotificationType == ActiveDataNotificationType.Delete)
                {
                    // A delete with no matching item leaves the list unchanged.
                    var gcAnalogOutputState = this.FirstOrDefault(p =>
                        p.Id == dto.Id &&
                        p.ApplicationId == dto.ApplicationId);
                    if( gcAnalogOutputState != null)
                    {
                        IsReadOnly = false;
                        Remove(gcAnalogOutputState);
                        IsReadOnly = true;
                    }
                }
            }
        }

        public override void Release()
        {
            base.Release();
            // _ads is still null when no fetch has run, and this check keeps Release from failing
            // in that case.
            if (_ads != null)
            {
                _ads.Dispose();
            }
        }
    }

}
