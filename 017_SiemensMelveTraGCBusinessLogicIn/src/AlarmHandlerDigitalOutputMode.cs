using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the behaviour of a digital output an alarm is assigned to
    /// </summary>
    public enum AlarmHandlerDigitalOutputMode : int
    {
        /// <summary>
        /// Nothing happens
        /// </summary>
        Default = 0,
        /// <summary>
        /// Sets the digtal output to true, when alarm is triggered
        /// From DOC: 3
        /// </summary>
        SetOnAlarmTo1 = 1,
        /// <summary>
        /// Sets the digtal output to false, when alarm is triggered
        /// From DOC: 2
        /// </summary>
        SetOnAlarmTo0 = 2
    }
}
