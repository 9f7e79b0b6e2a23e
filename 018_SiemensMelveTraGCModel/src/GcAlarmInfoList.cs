/*
 * Holds one analyzer's alarm entries as a read-only list and keeps it in step with live data.
 * GetByAnalyzer goes through the data portal to Child_Fetch. Child_Fetch opens an active data
 * source for the analyzer, turns its current alarm records into GcAlarmInfo models and then
 * subscribes to its update event. Each later notification updates, inserts or removes the model
 * with the matching id while the list is briefly writable. The acknowledge and clear methods
 * collect entries from the list and pass them to GcAlarmInfoAcknowledgeCommand, and Release
 * disposes the data source after the items are released.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using System.Collections.Generic;
    using Csla;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// GcAlarmInfoList.
    /// </summary>
    [Serializable]
    public class GcAlarmInfoList : GcReadOnlyListBase<GcAlarmInfoList, GcAlarmInfo>, IReleaseableObject
    {
        /// <summary>
        /// ActiveDataSource of IDtoGcAlarmInfo and IDtoGcAlarmInfoAccessor.
        /// </summary>
        private ActiveDataSource<IDtoGcAlarmInfo, IDtoGcAlarmInfoAccessor, string> _ads;

        /// <summary>
        /// Acknowledge all alarms
        /// </summary>
        public void AcknowledgeAllAlarms()
        {
            // Items are enumerated as IDtoGcAlarmInfo, and only entries not yet acknowledged are
            // sent. ClearAllAlarms differs by sending every entry and passing true as the first
            // flag.
            List<IDtoGcAlarmInfo> dtoGcAlarmInfoList = new List<IDtoGcAlarmInfo>();
            foreach (IDtoGcAlarmInfo dtoGcAlarmInfo in this)
            {                
                if (!dtoGcAlarmInfo.Acknowledged)
                {
                    dtoGcAlarmInfoList.Add(dtoGcAlarmInfo);
                }
            }

            GcAlarmInfoAcknowledgeCommand.Execute(dtoGcAlarmInfoList, false, true);
        }   
        
        /// <summary>
        /// Clears all alarms.
        /// </summary>
        public void ClearAllAlarms()
        {
            List<IDtoGcAlarmInfo> dtoGcAlarmInfoList = new List<IDtoGcAlarmInfo>();
            foreach (IDtoGcAlarmInfo dtoGcAlarmInfo in this)
            {
                dtoGcAlarmInfoList.Add(dtoGcAlarmInfo);
            }

            GcAlarmInfoAcknowledgeCommand.Execute(dtoGcAlarmInfoList, true, true);
        }

        public static GcAlarmInfoList GetByAnalyzer(GcAnalyzer analyzer)
        {
            // The analyzer is the fetch argument that the data portal hands to Child_Fetch below.
            return DataPortal.FetchChild<GcAlarmInfoList>(new object[] { analyzer });
        }

        /// <summary>
        /// Private, so instances come only from the data portal through GetByAnalyzer.
        /// </summary>
        private GcAlarmInfoList()
        {
        }

        /// <summary>
        /// Called when data portal fetches the list.
        /// </summary>
        /// <param name="analyzer">The analyzer the alarms belong to.</param>
        private void Child_Fetch(GcAnalyzer analyzer)
        {
            this._ads =
                new ActiveDataSource<IDtoGcAlarmInfo, IDtoGcAlarmInfoAccessor, string>(analyzer);
            IList<IDtoGcAlarmInfo> dtoGcAlarmInfoList = this._ads.QueryActiveList(string.Empty);
            
            // Change events are suspended and the read-only flag is lifted so the bulk Add calls
            // succeed without one notification per item; both are restored after the loop.
            this.RaiseListChangedEvents = false;
            this.IsReadOnly = false;

            foreach (IDtoGcAlarmInfo dtoGcAlarmInfo in dtoGcAlarmInfoList)
            {
                var model = GcAlarmInfo.GetGcAlarmInfo(analyzer, this, dtoGcAlarmInfo);
                this.Add(model);
            }            

            this.IsReadOnly = true;
            this.RaiseListChangedEvents = true;

            // Subscribing only after the initial load means notifications are applied to an
            // already filled list.
            this._ads.UpdateEvent += accessor_UpdateEvent;
        }

        /// <summary>
        /// Central function to react on updates of query active
        /// </summary>
        /// <param name="sender">Generic sender type.</param>
        /// <param name="e">Instance of GenericEventArgs</param>
        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcAlarmInfo> e)
        {
            var log = this.CS3Trace();
            var dtoGcAlarmInfo = e.ValueObject;
            // This text is used only in the debug log messages below.
            string id = e.ValueObject.AlarmCode.ToString() + " " + e.ValueObject.LatestPostTime.ToString();
            if (dtoGcAlarmInfo != null)
            {
                try
                {
                    // Add and Remove need the list to be writable; the finally block makes it
                    // read-only again even when a branch throws.
                    this.IsReadOnly = false;
                    log.Debug(msg => "AlarmInfo active update:", obj => id);
                    if (e.NotificationType == ActiveDataNotificationType.Update)
                    {
                        // Updates refresh the existing model in place; a notification for an id
                        // not in the list is ignored.
                        var model = this.find(dtoGcAlarmInfo.GetId());
                        if (model != null)
                        {
                            model.RefreshData(dtoGcAlarmInfo);
                            log.Debug(msg => "AlarmInfo active update - update done.", obj => id);
                        }
                    }
                    else if (e.NotificationType == ActiveDataNotificationType.Insert)
                    {
                        // The parent analyzer comes from this list's parent object, because the
                        // fetch argument is not kept.
                        var model =
                            GcAlarmInfo.GetGcAlarmInfo(this.ParentAnalyzer, this, dtoGcAlarmInfo);

                        // Events are switched on before adding, so bound views see the new alarm.
                        this.RaiseListChangedEvents = true;
                        this.Add(model);
                        log.Debug(msg => "AlarmInfo active update - insert done.", obj => id);
                    }
                    else if (e.NotificationType == ActiveDataNotificationType.Delete)
                    {
                        var model = this.find(dtoGcAlarmInfo.GetId());
                        if (model != null)
                        {
                            // Deletes for ids not found are ignored, like updates.
                            this.Remove(model);
                            log.Debug(msg => "AlarmInfo active update - removed.", obj => id);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and not rethrown, so an error in one notification does
                    // not reach the data source that raised the event.
                    log.Error(msg => ex.Message, stack => ex.StackTrace);
                }
                finally
                {
                    this.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Linear search comparing each model's id with Equals; returns null when no model matches.
        /// </summary>
        private GcAlarmInfo find(DtoGcAlarmInfoId dtoGcAlarmInfoId)
        {
            foreach (GcAlarmInfo gcAlarmInfo in this)
            {
                if (gcAlarmInfo != null)
                {
                    if (gcAlarmInfo.GetId().Equals(dtoGcAlarmInfoId))
                    {
                        return gcAlarmInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Release methods reset objects.
        /// </summary>
        public override void Release()
        {
            // The base call releases every item before the data source is disposed.
            base.Release();

            // Release resources
            if (this._ads != null)
            {
                this._ads.Dispose();
            }
        }
    }
}
