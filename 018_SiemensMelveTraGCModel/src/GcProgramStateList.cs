/*
 * Keeps a live read-only list of program states for one analyzer. Child_Fetch queries an active
 * data source with an empty criteria object, subscribes to its update event and builds one
 * GcProgramState per returned DTO. After that, the handler applies update, insert and delete
 * notifications, matching entries on application id, id and instance together, and stamps
 * LastUpdate on each change. IsReadOnly is lifted only around each mutation, and Release disposes
 * the data source.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    #region ProgramStateList
    /// <summary>
    /// Implements a gas chromatography program state list.
    /// </summary>
    [Serializable]
    public class GcProgramStateList : GcReadOnlyListBase<GcProgramStateList, GcProgramState>
    {
        #region Created methods

        /// <summary>
        /// Prevent external instantiation of this class.
        /// </summary>
        private GcProgramStateList()
        {
        }

        /// <summary>Gets the list of dto state values.</summary>
        internal static GcProgramStateList GetProgramStateList(GcAnalyzer analyzer)
        {
            // FetchChild invokes the private Child_Fetch(GcAnalyzer) below.
            return DataPortal.FetchChild<GcProgramStateList>(analyzer);
        }

        #endregion
        #region Service methods

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            // Kept in a field so the event subscription stays tied to this list and Release can
            // dispose it.
            _ads = new ActiveDataSource<IDtoGcProgramState, IDtoGcProgramStateAccessor, DtoGcProgramStateCriteria>(analyzer);
            var dtos = _ads.QueryActiveList(new DtoGcProgramStateCriteria());
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcProgramState>>(accessor_UpdateEvent);
            // List-changed events are off during the bulk load to avoid one notification per item,
            // and IsReadOnly is lifted because Add is rejected on a read-only list.
            this.RaiseListChangedEvents = false;
            this.IsReadOnly = false;
            foreach (var dto in dtos)
            {
                GcProgramState program = GcProgramState.BuildProgramState(analyzer, dto);
                this.Add(program);
            }
            LastUpdate = System.DateTime.Now;
            // The list is sealed again before notifications resume, so callers only ever see a
            // complete, read-only list.
            this.IsReadOnly = true;
            this.RaiseListChangedEvents = true;
        }
        #endregion
        #region Events
        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcProgramState> e)
        {
            if (e.ValueObject != null)
            {
                var dto = e.ValueObject;
                if (e.NotificationType == ActiveDataNotificationType.Update)
                {
                    // An entry matches only when all three keys agree; an update for an unknown
                    // entry is ignored.
                    var gcBh = this.FirstOrDefault(p => p.ApplicationId == dto.ApplicationId && p.Id == dto.Id && p.Instance==dto.Instance);
                    if (gcBh != null)
                    {
                        this.IsReadOnly = false;
                        LastUpdate = System.DateTime.Now;
                        gcBh.Refresh(dto);
                        this.IsReadOnly = true;
                    }
                }
                else if (e.NotificationType == ActiveDataNotificationType.Insert)
                {
                    // Built with the analyzer held by the data source and added without looking
                    // for an existing entry with the same keys.
                    GcProgramState gcBh = GcProgramState.BuildProgramState(_ads.Analyzer, dto);
                    // Ensures the added item raises a list-changed notification.
                    this.RaiseListChangedEvents = true;
                    this.IsReadOnly = false;
                    LastUpdate = System.DateTime.Now;
                    this.Add(gcBh);
                    this.IsReadOnly = true;
                }
                else if (e.NotificationType == ActiveDataNotificationType.Delete)
                {
                    // Only the first matching entry is removed; a delete with no match does
                    // nothing.
                    GcProgramState gcBh = this.FirstOrDefault(p => p.ApplicationId == dto.ApplicationId && p.Id == dto.Id && p.Instance == dto.Instance);
                    if (gcBh != null)
                    {
                        this.IsReadOnly = false;
                        LastUpdate = System.DateTime.Now;
                        this.Remove(gcBh);
                        this.IsReadOnly = true;
                    }
                }
            }
        }
        #endregion
        public System.DateTime LastUpdate
        { 
            get { return _lastUpdate; } 
            // Stored through the base SetProperty helper under the name LastUpdate rather than
            // assigned to the field directly.
            set { SetProperty("LastUpdate", ref _lastUpdate, value); }
        }
        private System.DateTime _lastUpdate;
        /// <summary>
        /// Base release runs first, then the data source is disposed; the null check covers a list
        /// whose fetch never created one.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (_ads != null)
                _ads.Dispose();
        }
        private ActiveDataSource<IDtoGcProgramState, IDtoGcProgramStateAccessor, DtoGcProgramStateCriteria> _ads;
    }
    #endregion
}
