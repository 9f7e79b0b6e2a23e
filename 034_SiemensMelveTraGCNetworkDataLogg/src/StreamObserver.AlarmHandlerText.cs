/*
 * Builds an alarm's display text from the first matching alarm-handler row, falling back to an
 * empty string.
 */
#region Using directives
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using GcNet.DataLogger.Contracts;
using DataAccessLayer = Siemens.MelveTra.GC.DataAccess;
using RawDAL = Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using System.ServiceModel;
using System.Reactive.Linq;

#endregion

using System.Dynamic;
using System.Linq;


namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public partial class StreamObserver
    {
        #region alarm_handler_actions
        /// <summary>
        /// Placeholders map by position: {0} is ApplicationId, {1} StreamId, {2} to {8} Param3 to
        /// Param9; {9} or higher throws FormatException.
        /// </summary>
        private string GetAlarmHandlerText(Alarm alarm)
        {
            try
            {
                // Columns are read dynamically, so a missing one fails only at run time and lands
                // in the catch.
                dynamic row = at_alarmhandler.Rows2().FirstOrDefault(r =>
                {
                    return r.application_id == alarm.ApplicationId && r.alarm_code == alarm.AlarmCode;
                });
                // Covers both no matching row and a row with null text.
                if (row?.text != null)
                    return string.Format(row.text, alarm.ApplicationId, alarm.StreamId
                        , alarm.Param3, alarm.Param4, alarm.Param5, alarm.Param6, alarm.Param7, alarm.Param8, alarm.Param9);
            }catch(Exception ex)
            {
                // Errors are logged, not rethrown, so callers still get a string.
                RawDAL.OBJECT.CS3Trace(this).Error(msg => ex.Message, stacktrace => ex.StackTrace);
            }
            return string.Empty;
        }
        #endregion
    }
}
