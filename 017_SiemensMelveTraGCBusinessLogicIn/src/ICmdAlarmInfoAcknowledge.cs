using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// When all is true, the alarmInfo list may not limit which alarms are acknowledged. clearAlarm
    /// additionally clears them.
    /// </summary>
    public interface ICmdAlarmInfoAcknowledge
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="alarmInfo">analyzer alarms.</param>
        /// <param name="clearAlarm">clearance yes/no.</param>
        /// <param name="all">acknowledge all.</param>
        bool Execute(List<IDtoGcAlarmInfo> alarmInfo, bool clearAlarm, bool all);
        void SetConnection(object connection);
        object GetConnection();
    }
}
