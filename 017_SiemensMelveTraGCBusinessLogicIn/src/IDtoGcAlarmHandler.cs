using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    ///  Defines an alarm handler
    /// </summary>
    public interface IDtoGcAlarmHandler
    {
        /// <summary>
        /// ID of application the alarm is associated with
        /// </summary>
	    int ApplicationId { get; }

        /// <summary>
        /// Alarm code, previuosly known as eventcode
        /// </summary>
	    int AlarmCode { get; }

        /// <summary>
        /// Alarmcode is currentlty enabled
        /// </summary>
        bool? IsEnabled { get; }

        /// <summary>
        /// Message text
        /// </summary>
	    string Text { get; }

        /// <summary>
        /// Program Id
        /// </summary>
	    int? ProgramId { get; }

        /// <summary>
        /// Identifies the behaviour a digital output mode  an alarm is assigned to
        /// </summary>
	    AlarmHandlerDigitalOutputMode DigitalOutputMode { get; }

        /// <summary>
        /// ID of the associated digital output
        /// </summary>
	    int? DigitalOutputId { get; }

        /// <summary>
        /// Connection mode
        /// </summary>
	    StreamConnectionMode ConnectedWithStream { get; }
    }
}
