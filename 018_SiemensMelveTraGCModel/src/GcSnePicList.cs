/*
 * Loads the pic objects of one analyzer into a read-only list and keeps that list in step with the
 * analyzer afterwards. Child_Fetch queries an active data source once, builds each pic from its
 * DTO, and then subscribes to the source's update event. Later notifications refresh, add or
 * remove pics by hardware id, lifting the read-only flag only around each change. Release disposes
 * the data source.
 */
#region using

using System;
using Csla;
using System.Linq;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
#endregion

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// A container object responsible for communication with the lower layer and house <see cref="GcSnePic">GcSnePicList</see> objects.
    /// </summary>
    [Serializable]
    public class GcSnePicList : GcReadOnlyListBase<GcSnePicList, GcSnePic>, IReleaseableObject
    {
        #region Attributes

        /// <summary>
        /// The data source used for the initial query and for live notifications; it stays for the
        /// list's lifetime and is disposed in Release.
        /// </summary>
        private ActiveDataSource<IDtoGcSnePic, IDtoGcSnePicAccessor, DtoGcSnePicCriteria> _ads;
        
        #endregion

        #region Constructors

        private GcSnePicList()
        { /* Require use of factory method */ }

        #endregion

        #region Factory Methods


        /// <summary>
        /// Get a sne pic list given an analyzer
        /// </summary>
        /// <param name="gcAnalyzer">current analyzer</param>
        /// <returns>list</returns>
        internal static GcSnePicList GetSnePic(GcAnalyzer gcAnalyzer)
        {
            // CSLA routes this to Child_Fetch with the analyzer as criteria.
            return Csla.DataPortal.FetchChild<GcSnePicList>(gcAnalyzer);
        }
        #endregion

        #region DataPortal_XXX

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            
            _ads = new ActiveDataSource<IDtoGcSnePic, IDtoGcSnePicAccessor, DtoGcSnePicCriteria>(analyzer);
            IList<IDtoGcSnePic> dtoList = _ads.QueryActiveList(new DtoGcSnePicCriteria());

            // List-changed events are muted and the read-only flag is lifted so Add works during
            // the bulk load; both are restored after the loop.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            GcSnePic item;
            foreach (IDtoGcSnePic dto in dtoList)
            {
                item = GcSnePic.BuildSnePic(analyzer, this, dto);
                Add(item);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = true;
            // The handler is attached only after the initial load, so notifications are never
            // handled while the list is still being filled.
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcSnePic>>(accessor_UpdateEvent);
        }

        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcSnePic> e)
        {
            if (e.ValueObject != null)
            {
                IDtoGcSnePic dto = e.ValueObject;
                switch (e.NotificationType)
                {
                    case ActiveDataNotificationType.Update:
                        // Pics are matched by HardwareId; an update for an unknown id is ignored.
                        GcSnePic pic = this.FirstOrDefault(p => p.HardwareId == dto.HardwareId);
                        if (pic != null)
                        {
                            pic.Refresh(dto);
                        }
                        break;
                    case ActiveDataNotificationType.Insert:
                        {
                            // The new pic uses the analyzer kept by the data source, since the
                            // fetch argument is no longer at hand.
                            GcSnePic item = GcSnePic.BuildSnePic(_ads.Analyzer, this, dto);
                            RaiseListChangedEvents = true;
                            IsReadOnly = false;
                            Add(item);
                            IsReadOnly = true;
                        }
                        break;
                    case ActiveDataNotificationType.Delete:
                        // Only the first pic with the matching HardwareId is removed; no match
                        // means nothing changes.
                        GcSnePic s = this.FirstOrDefault(p => p.HardwareId == dto.HardwareId);
                        if (s != null)
                        {
                            IsReadOnly = false;
                            Remove(s);
                            IsReadOnly = true;
                        }
                        break;
                }
            }
        }
        #endregion

        #region Memory Cleanup
        /// <summary>
        /// Release the references held by this list, such as the active data source
        /// </summary>
        public override void Release()
        {
            base.Release();
            // _ads is null if the list was never fetched, hence the check.
            if (_ads != null) _ads.Dispose();
        }
        #endregion
    }
}
