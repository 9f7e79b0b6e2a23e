/*
 * Captures the four values that identify a runtime alarm (application, stream context, alarm code,
 * post time), so that two alarm objects compare equal by value rather than by reference.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcAlarmInfoId
    {
        private int _applicationId;
        private int _streamContext;
        private int _alarmCode;
        private DateTime _postTime;

        /// <summary>
        /// Copies all four values once from the given alarm. A null input throws when its first
        /// property is read.
        /// </summary>
        public DtoGcAlarmInfoId(IDtoGcAlarmInfo input)
        {
            _applicationId = input.ApplicationId;
            _streamContext = input.StreamContext;
            _alarmCode = input.AlarmCode;
            _postTime = input.PostTime;
        }

        public override bool Equals(object obj)
        {
            DtoGcAlarmInfoId info = obj as DtoGcAlarmInfoId;
            if (info == null)
            {
                return false;
            }

            if (_applicationId == info._applicationId && 
                _streamContext == info._streamContext &&
                _alarmCode == info._alarmCode &&
                _postTime == info._postTime)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Hashes only the post time ticks, so alarms posted at the same instant share a hash.
        /// Equals still tells them apart by the other three fields, and equal ids always have equal
        /// ticks.
        /// </summary>
        public override int GetHashCode()
        {
            string ticksString = _postTime.Ticks.ToString();
            return ticksString.GetHashCode();
        }
    }
}
