/*
 * Holds a read-only list of detector-state models for one analyzer and keeps it in step with live
 * data. Child_Fetch queries an ActiveDataSource once and wraps each returned record through
 * GcDetectorState.BuildDetectorState. It then subscribes to the source's UpdateEvent, after which
 * accessor_UpdateEvent refreshes, adds or removes items matched by the pair of ApplicationId and
 * Id. Release disposes the source, so the list stops receiving live changes once released.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcDetectorStateList : GcReadOnlyListBase<GcDetectorStateList, GcDetectorState>
    {
        /// <summary>
        /// Live source created in Child_Fetch. It is kept so the update subscription stays alive
        /// and so Release can dispose it; it is null until a fetch has run.
        /// </summary>
        private ActiveDataSource<IDtoGcDetectorState,IDtoGcDetectorStateAccessor, DtoGcDetectorStateCriteria> _ads;

        /// <summary>
        /// Returns the first item whose ApplicationId and Id both match, or null when none does.
        /// Matching on Id alone would not be enough, since the event handler also keys on the pair.
        /// </summary>
        internal GcDetectorState GetById(int applicationId, int id)
        {
            foreach (var p in this)
            {
                if (p.ApplicationId == applicationId && p.Id == id) return p;
            }
            return null;
        }

        #region Factory methods

        public static GcDetectorStateList GetGcDetectorStateList(GcAnalyzer analyzer)
        {
            DtoGcDetectorStateCriteria criteria = new DtoGcDetectorStateCriteria();
            // The criteria object is new with no fields set here. The analyzer travels through the
            // data portal as the second argument of Child_Fetch.
            return Csla.DataPortal.FetchChild<GcDetectorStateList>(criteria,analyzer);
        }

        #endregion // Factory methods
        private GcDetectorStateList()
        { }
        private void Child_Fetch(DtoGcDetectorStateCriteria criteria, GcAnalyzer analyzer)
        {
            var logger = CommonUtilities.Logging.GetInstance();
            var eh = new EH(logger);

            _ads = new ActiveDataSource<IDtoGcDetectorState,IDtoGcDetectorStateAccessor, DtoGcDetectorStateCriteria>(analyzer);
            var detectorStateList = _ads.QueryActiveList(criteria);
            // Change events are suppressed and the list unlocked during the bulk load, so each Add
            // succeeds without a notification per item. Both settings are restored after the loop.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (IDtoGcDetectorState detectorState in detectorStateList)
            {
                GcDetectorState applicationModel = GcDetectorState.BuildDetectorState(analyzer, this, detectorState);
                Add(applicationModel);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = true;
            // The handler is subscribed only after the initial load, so live changes are applied
            // to an already filled list.
            _ads.UpdateEvent += accessor_UpdateEvent;
            eh.Exit();
        }

        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcDetectorState> e)
        {
            {
                IDtoGcDetectorState dto = e.ValueObject;
                if (dto == null) return;
                if (e.NotificationType == ActiveDataNotificationType.Update)
                {
                    // An update changes the existing item in place rather than replacing it. An
                    // update for a pair not in the list is ignored.
                    var obj = this.FirstOrDefault(p => p.Id == dto.Id && p.ApplicationId == dto.ApplicationId);
                    if (obj != null)
                    {
                        obj.Refresh(dto);
                    }
                }
                else if (e.NotificationType == ActiveDataNotificationType.Insert)
                {
                    GcDetectorState item = GcDetectorState.BuildDetectorState(_ads.Analyzer, this, dto);
                    // An inserted record is appended, and the list is unlocked only around this
                    // Add.
                    RaiseListChangedEvents = true;
                    IsReadOnly = false;
                    Add(item);
                    IsReadOnly = true;
                }
                else if (e.NotificationType == ActiveDataNotificationType.Delete)
                {
                    // A delete for a pair that is not present does nothing.
                    var obj = this.FirstOrDefault(p => p.Id == dto.Id && p.ApplicationId == dto.ApplicationId);
                    if (obj != null)
                    {
                        IsReadOnly = false;
                        Remove(obj);
                        IsReadOnly = true;
                    }
                }
            }
        }

        public override void Release()
        {
            base.Release();
            // Guards against Release being called before any fetch, when _ads is still null.
            if (_ads != null)
            {
                _ads.Dispose();
            }
        }
    }
}
