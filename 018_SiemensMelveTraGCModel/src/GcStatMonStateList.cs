/*
 * Keeps a read-only, live list of the stat-mon states for one analyzer. GetStatMonState goes
 * through the data portal to Child_Fetch, which opens an ActiveDataSource, loads the current
 * states as GcStatMonState children and only then subscribes to the source's UpdateEvent. From
 * then on, notifications are matched by Id: Update refreshes the matching child in place, Insert
 * appends a new child and Delete removes one. Release disposes the data source.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcStatMonStateList : GcReadOnlyListBase<GcStatMonStateList, GcStatMonState>, IReleaseableObject
    {
        /// <summary>
        /// Held for the list's lifetime: it supplies the analyzer for children built from insert
        /// notifications, and it is disposed in Release.
        /// </summary>
        ActiveDataSource<IDtoGcStatMonState, IDtoGcStatMonStateAccessor, DtoGcStatMonStateCriteria> _ads;

        private GcStatMonStateList()
        {
            /* require use of factory method */
        }

        internal static GcStatMonStateList GetStatMonState(GcAnalyzer gcAnalyzer)
        {
            return DataPortal.FetchChild<GcStatMonStateList>(new object[] { gcAnalyzer });
        }

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            _ads = new ActiveDataSource<IDtoGcStatMonState, IDtoGcStatMonStateAccessor, DtoGcStatMonStateCriteria>(analyzer);

            var criteria = new DtoGcStatMonStateCriteria();
            var elements = _ads.QueryActiveList(criteria);

            this.RaiseListChangedEvents = false;
            this.IsReadOnly = false;
            foreach (IDtoGcStatMonState elem in elements)
            {
                var elemObject = GcStatMonState.BuildStatMonState(analyzer, this, elem);
                this.Add(elemObject);
            }
            this.IsReadOnly = true;
            this.RaiseListChangedEvents = true;
            
            // Subscribed only after the initial items are added, so no notification handler runs
            // while the load loop is still adding.
            _ads.UpdateEvent += accessor_UpdateEvent;
        }
 
        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcStatMonState> e)
        {
            var dto = e.ValueObject;
            // Notifications without a DTO are ignored, and a notification type other than Update,
            // Insert or Delete passes through with no effect.
            if (dto != null)
            {
                if (e.NotificationType == ActiveDataNotificationType.Update)
                {
                    // An update for an Id that is not in the list is dropped rather than added.
                    var elem = this.FirstOrDefault(p => p.Id == dto.Id);
                    if (elem != null)
                    {
                        elem.Refresh(dto);
                    }
                }
                else if (e.NotificationType == ActiveDataNotificationType.Insert)
                {
                    var elemObject = GcStatMonState.BuildStatMonState(_ads.Analyzer, this, dto);
                    // Makes sure change events are on so that bound views see the appended row.
                    this.RaiseListChangedEvents = true;
                    this.IsReadOnly = false;
                    this.Add(elemObject);
                    this.IsReadOnly = true;
                }
                else if (e.NotificationType == ActiveDataNotificationType.Delete)
                {
                    var elem = this.FirstOrDefault(p => p.Id == dto.Id);
                    if (elem != null)
                    {
                        this.IsReadOnly = false;
                        this.Remove(elem);
                        this.IsReadOnly = true;
                    }
                }
            }
        }


        public override void Release()
        {
            base.Release();
            // Guards a list whose Child_Fetch never ran, where no data source exists.
            if (_ads != null)
            {
                _ads.Dispose();
            }
        }
    }
}
