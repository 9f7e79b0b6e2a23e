/*
 * Keeps a read-only, live collection of sequence entry states for one analyzer.
 * GetGcSequenceEntryStateList fetches the list through the data portal with a newly constructed
 * criteria object. Child_Fetch queries an active data source, builds each child, and then
 * subscribes to the source's update event. From then on, accessor_UpdateEvent applies insert,
 * update and delete notifications, matching entries by application id, sequence id and index.
 * Release disposes the data source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    internal class GcSequenceEntryStateList : GcReadOnlyListBase<GcSequenceEntryStateList, GcSequenceEntryState>
    {
        #region Private Members

        /// <summary>
        /// Kept for the list's lifetime so its UpdateEvent keeps arriving and its Analyzer can be
        /// passed to children built later; it is disposed in Release.
        /// </summary>
        private ActiveDataSource<IDtoGcSequenceEntryState, IDtoGcSequenceEntryStateAccessor, DtoGcSequenceEntryStateCriteria> _ads = null;
        #endregion

        #region Static Factory Method
        public static GcSequenceEntryStateList GetGcSequenceEntryStateList(GcAnalyzer analyzer)
        {
            DtoGcSequenceEntryStateCriteria criteria = new DtoGcSequenceEntryStateCriteria();
            return DataPortal.FetchChild<GcSequenceEntryStateList>(criteria, analyzer);
        }
        #endregion

        #region Constructor
        private GcSequenceEntryStateList()
        {
            /* Force use of factory methods */
        }
        #endregion

        #region DataPortal Overrides

        private void Child_Fetch(DtoGcSequenceEntryStateCriteria criteria, GcAnalyzer analyzer)
        {
            Logging lh = Logging.GetInstance();
            EH eh = new EH(lh);
            _ads = new ActiveDataSource<IDtoGcSequenceEntryState, IDtoGcSequenceEntryStateAccessor, DtoGcSequenceEntryStateCriteria>(analyzer);
            IList<IDtoGcSequenceEntryState> accessor = _ads.QueryActiveList(criteria);
            // Change events are suspended and the read-only lock is lifted only for the bulk load,
            // then both are restored.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (IDtoGcSequenceEntryState dto in accessor)
            {
                GcSequenceEntryState child = GcSequenceEntryState.BuildGcSequenceEntry(analyzer, dto);
                Add(child);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = true;
            // The handler is attached only once the initial rows are in the list.
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcSequenceEntryState>>(accessor_UpdateEvent);
            eh.Exit();
        }

        /// <summary>
        /// A null ValueObject or an unhandled notification type leaves the list unchanged.
        /// </summary>
        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcSequenceEntryState> e)
        {
            IDtoGcSequenceEntryState dto = e.ValueObject;
            if (dto != null)
            {
                switch (e.NotificationType)
                {
                    case ActiveDataNotificationType.Update:
                        // An Update is applied in place through Refresh so bound views keep the
                        // same object; an Update with no matching entry is ignored rather than
                        // added.
                        GcSequenceEntryState state = this.FirstOrDefault(p => p.ApplicationId == dto.ApplicationId && p.SequenceId == dto.SequenceId && p.Index == dto.Index);
                        if (state != null)
                        {
                            state.Refresh(_ads.Analyzer, dto);
                            return;
                        }
                        break;
                    case ActiveDataNotificationType.Insert:
                        // Insert adds without checking for an entry with the same key, so a
                        // repeated insert gives two entries.
                        GcSequenceEntryState child = GcSequenceEntryState.BuildGcSequenceEntry(_ads.Analyzer, dto);
                        // Change events are switched on before Add so the insertion is announced.
                        this.RaiseListChangedEvents = true;
                        IsReadOnly = false;
                        Add(child);
                        IsReadOnly = true;
                        break;
                    case ActiveDataNotificationType.Delete:
                        // Delete removes the first entry with the matching key; if none matches,
                        // nothing happens.
                        GcSequenceEntryState old = this.FirstOrDefault(p => p.ApplicationId == dto.ApplicationId && p.SequenceId == dto.SequenceId && p.Index == dto.Index);
                        if (old != null)
                        {
                            IsReadOnly = false;
                            this.Remove(old);
                            IsReadOnly = true;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region IDisposable Overrides
        /// <summary>
        /// Releases the base first, then disposes the data source if Child_Fetch created one.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (_ads != null)
            {
                _ads.Dispose();
            }
        }
        #endregion
    }
}
