/*
 * Sends acknowledge or clear requests for a list of alarms through the CSLA data portal. The
 * static Execute stores the list and both flags on a new command and runs it. DataPortal_Execute
 * then passes them to an ICmdAlarmInfoAcknowledge accessor built for the first alarm's analyzer
 * and connection.
 */
using System;
using System.Collections.Generic;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{

    [Serializable]
    public class GcAlarmInfoAcknowledgeCommand : CommandBase
    {
        private List<IDtoGcAlarmInfo> _alarmInfolist;
        private bool _clearAlarm;
        private bool _all;

        private GcAlarmInfoAcknowledgeCommand()
        { }

        public static bool Execute(List<IDtoGcAlarmInfo> alarmInfoList, bool clearAlarm, bool all)
        {
	        GcAlarmInfoAcknowledgeCommand cmd = new GcAlarmInfoAcknowledgeCommand();
            cmd._alarmInfolist = alarmInfoList;
            cmd._clearAlarm = clearAlarm;
            cmd._all = all;
            cmd = DataPortal.Execute<GcAlarmInfoAcknowledgeCommand>(cmd);
	        return true;
        }

        protected override void DataPortal_Execute()
        {
            // The analyzer comes from the first list entry cast to GcAlarmInfo. An empty list, or
            // a first entry with no parent analyzer, sends nothing.
            GcAnalyzer analyzer = (_alarmInfolist.Count > 0) ? ((GcAlarmInfo)_alarmInfolist[0]).ParentAnalyzer : null; 

            if (analyzer != null)
            {
                ICmdAlarmInfoAcknowledge accessor = (ICmdAlarmInfoAcknowledge)Lookup.CreateObject(typeof(ICmdAlarmInfoAcknowledge), analyzer.Implementation);
                accessor.SetConnection(analyzer.GetConnection());
                accessor.Execute(_alarmInfolist, _clearAlarm, _all);
            }
        }
    }
}
