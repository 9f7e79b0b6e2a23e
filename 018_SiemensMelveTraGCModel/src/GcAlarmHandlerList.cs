/*
 * Keeps the alarm handlers of one application on one analyzer as an editable CSLA child list. The
 * list is loaded through a data accessor that the analyzer's implementation selects. New handlers
 * get the next free alarm code. GetById looks items up by that alarm code.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcAlarmHandlerList :
        GcBusinessListBase<GcAlarmHandlerList, GcAlarmHandler>
    {
        /// <summary>
        /// The new code is one above the highest AlarmCode in the list, or 1 when the list is
        /// empty. For example, codes 1, 2 and 5 give 6. Gaps left by removed handlers are never
        /// filled.
        /// </summary>
        public GcAlarmHandler AddItem()
        {
            var alarmCode = 1;
            if (Count > 0)
            {
                alarmCode = this.Max(p => p.AlarmCode) + 1;
            }

            // The handler is built for this list's parent analyzer and application before its code
            // is set and it is appended.
            var alarmHandler = GcAlarmHandler.CreateAlarmHandler(ParentAnalyzer, ParentApplication);
            alarmHandler.AlarmCode = alarmCode;
            this.Add(alarmHandler);
            return alarmHandler;
            
        }
        public static GcAlarmHandlerList GetGcAlarmHandlerListByApplication(GcAnalyzer analyzer, GcApplication application)
        {
            var criteria = new DtoGcAlarmHandlerCriteria();
            // The data portal passes both arguments to the Child_Fetch overload whose parameters
            // match them.
            return DataPortal.FetchChild<GcAlarmHandlerList>(analyzer, application);
        }
        #region Data Access

        private GcAlarmHandlerList()
        {
            /* require parameters for standard CSLA load */
        }

        private void Child_Fetch(GcAnalyzer analyzer, GcApplication application)
        {
            Logging lg = Logging.GetInstance();
            EH eh = new EH(lg);
            MarkAsChild();

            // The accessor type is resolved at run time from the analyzer's Implementation. It
            // needs the analyzer's connection before QueryList is called.
            var accessor = (IDtoGcAlarmHandlerAccessor)Lookup.CreateObject(typeof(IDtoGcAlarmHandlerAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());

            var criteria = new DtoGcAlarmHandlerCriteria();
            criteria.ApplicationId = application.Id;
            var dtoLimits = accessor.QueryList(criteria);
            // List-changed events are off while the rows are bulk-added, so bound views do not
            // react to each Add. They are switched back on after the loop.
            RaiseListChangedEvents = false;
            GcAlarmHandler limit;
            foreach (var iter in dtoLimits)
            {
                limit = GcAlarmHandler.BuildGcAlarmHandler(analyzer, application, iter);
                this.Add(limit);
            }
            RaiseListChangedEvents = true;
            eh.Exit();
        }

        /// <summary>
        /// Matches on AlarmCode and returns the first match, or null if nothing matches. A null id
        /// matches no item.
        /// </summary>
        internal GcAlarmHandler GetById(int? id)
        {
            foreach (var item in this)
            {
                if (item.AlarmCode == id)
                {
                    return item;
                }
            }
            return null;
        }

        #endregion
    }
}
