/*
 * Keeps a live, read-only list of digital output states across all applications. Child_Fetch opens
 * an active data source on the analyzer, loads the current states and then subscribes to the
 * source's update events. Each notification updates, inserts or removes the entry matched by
 * output id and application id. The list is unlocked around each change and locked again
 * afterwards. Release disposes the data source.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Gc digital output state list
    /// </summary>
    [Serializable]
    public class GcDigitalOutputStateList : GcReadOnlyListBase<GcDigitalOutputStateList, GcDigitalOutputState>
    {
        /// <summary>
        /// Created in Child_Fetch and kept for the list's lifetime; it supplies both the initial
        /// rows and the later notifications, and Release disposes it.
        /// </summary>
        private ActiveDataSource<IDtoGcDigitalOutputState, IDtoGcDigitalOutputStateAccessor, DtoGcDigitalOutputStateCriteria> _ads;

        /// <summary>
        /// Matches on the pair of application id and output id, and returns null if no entry has
        /// both.
        /// </summary>
        internal GcDigitalOutputState GetById(int applicationId, int id)
        {
            foreach (GcDigitalOutputState item in this)
            {
                if (item.ApplicationId == applicationId && item.Id == id) {
                    return item; }
            }
            return null;
        }




        /// <summary>
        /// This method returns the requested list of objects of type <see cref="GcDigitalOutputStateList"/>.
        /// This method is called by the GC-Application as the data portal.
        /// </summary>
        public static GcDigitalOutputStateList GetGcDigitalOutputStateList(GcAnalyzer analyzer)
        {
            // No criteria values are set here, so the fetch is not narrowed to one application.
            DtoGcDigitalOutputStateCriteria criteria = new DtoGcDigitalOutputStateCriteria();
            return DataPortal.FetchChild<GcDigitalOutputStateList>(criteria, analyzer);
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        private GcDigitalOutputStateList()
        { }

        /// <summary>
        /// Loads a <see cref="GcDigitalOutputStateList"/> collection from the database.
        /// </summary>
        private void Child_Fetch(DtoGcDigitalOutputStateCriteria criteria, GcAnalyzer analyzer)
        {
            var log = Logging.GetInstance();
            var eH = new EH(log);

            _ads = new ActiveDataSource<IDtoGcDigitalOutputState, IDtoGcDigitalOutputStateAccessor, DtoGcDigitalOutputStateCriteria>(analyzer);

            var dtos = _ads.QueryActiveList(criteria);

            RaiseListChangedEvents = false;
            // IsReadOnly is lifted only for the load loop so that Add is allowed, then restored.
            IsReadOnly = false;
            foreach (IDtoGcDigitalOutputState dto in dtos)
            {
                GcDigitalOutputState digitalOutput = GcDigitalOutputState.BuildDigitalOutputState(analyzer, this, dto);
                Add(digitalOutput);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = true;

            // Subscribing after the load means the handler only sees notifications raised once the
            // initial list has been built.
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcDigitalOutputState>>(accessor_UpdateEvent);

            eH.Exit();
        }

        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcDigitalOutputState> e)
        {
            var dto = e.ValueObject;

            // Update notification
            if (dto == null)
            {
                // Notifications without a DTO are ignored.
                return;
            }

            if (e.NotificationType == ActiveDataNotificationType.Update)
            {
                // For an update, an entry not found in the list is ignored rather than added.
                GcDigitalOutputState item =
                    this.FirstOrDefault(p => p.Id == dto.Id && p.ApplicationId == dto.ApplicationId);
                if (item != null)
                {
                    item.Refresh(dto);
                }
            }
            // New
            else if (e.NotificationType == ActiveDataNotificationType.Insert)
            {
                // Built with the analyzer held by the data source, since the handler receives no
                // analyzer of its own.
                GcDigitalOutputState item = GcDigitalOutputState.BuildDigitalOutputState(_ads.Analyzer, this, dto);

                // Events are switched on before adding, so the insert is announced to bound views.
                RaiseListChangedEvents = true;

                IsReadOnly = false;
                Add(item);
                IsReadOnly = true;
            }
            // Remove
            else if (e.NotificationType == ActiveDataNotificationType.Delete)
            {
                // A delete with no matching entry does nothing.
                GcDigitalOutputState item =
                    this.FirstOrDefault(p => p.Id == dto.Id && p.ApplicationId == dto.ApplicationId);
                if (item != null)
                {
                    IsReadOnly = false;
                    Remove(item);
                    IsReadOnly = true;
                }
            }
        }

        public override void Release()
        {
            base.Release();
            // The guard is needed because _ads is only set once Child_Fetch has run.
            if (_ads != null)
            {
                _ads.Dispose();
            }
        }
    }
}
