using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// OPC status data transfer object.
    /// </summary>
    public class DtoGcOpcState : IDtoGcOpcState
    {
        /// <summary>
        /// Gets or sets the analyzer ID.
        /// </summary>
        /// <value>
        /// The analyzer ID.
        /// </value>
        public int AnalyzerId { get; set; }

        /// <summary>
        /// Gets or sets the application ID.
        /// </summary>
        /// <value>
        /// The application ID.
        /// </value>
        public int ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the stream id.
        /// </summary>
        /// <value>
        /// The stream id.
        /// </value>
        public int StreamId { get; set; }

        /// <summary>
        /// Gets or sets the last received.
        /// </summary>
        /// <value>
        /// The last received.
        /// </value>
        public DateTime? LastReceived { get; set; }

        /// <summary>
        /// Gets or sets the run status.
        /// </summary>
        /// <value>
        /// The run status.
        /// </value>
        public int? RunStatus { get; set; }

        /// <summary>
        /// Gets or sets the enabled.
        /// </summary>
        /// <value>
        /// The enabled.
        /// </value>
        public bool? Enabled { get; set; }

        /// <summary>
        /// Gets or sets the streamname.
        /// </summary>
        /// <value>
        /// The streamname.
        /// </value>
        public string Streamname { get; set; }

        /// <summary>
        /// Gets or sets the force.
        /// </summary>
        /// <value>
        /// The force.
        /// </value>
        public bool? Force { get; set; }

        /// <summary>
        /// Gets or sets the next stream.
        /// </summary>
        /// <value>
        /// The next stream.
        /// </value>
        public int? NextStream { get; set; }

        /// <summary>
        /// Gets or sets the set time.
        /// </summary>
        /// <value>
        /// The set time.
        /// </value>
        public DateTime? SetTime { get; set; }

        /// <summary>
        /// Gets or sets the alarm status.
        /// </summary>
        /// <value>
        /// The alarm status.
        /// </value>
        public int? AlarmStatus { get; set; }

        /// <summary>
        /// Gets or sets the alarm message.
        /// </summary>
        /// <value>
        /// The alarm message.
        /// </value>
        public string AlarmMessage { get; set; }

        /// <summary>
        /// Gets or sets the sys alarm status.
        /// </summary>
        /// <value>
        /// The sys alarm status.
        /// </value>
        public int? SysAlarmStatus { get; set; }

        /// <summary>
        /// Gets or sets the sys alarm message.
        /// </summary>
        /// <value>
        /// The sys alarm message.
        /// </value>
        public string SysAlarmMessage { get; set; }

        /// <summary>
        /// Gets or sets the bin version.
        /// </summary>
        /// <value>
        /// The bin version.
        /// </value>
        public int? BinVersion { get; set; }

        /// <summary>
        /// Gets or sets the num results.
        /// </summary>
        /// <value>
        /// The num results.
        /// </value>
        public int? NumResults { get; set; }

        /// <summary>
        /// Gets or sets the xmit count.
        /// </summary>
        /// <value>
        /// The xmit count.
        /// </value>
        public int? XmitCount { get; set; }

        /// <summary>
        /// Gets or sets the run event.
        /// </summary>
        /// <value>
        /// The run event.
        /// </value>
        public int? RunEvent { get; set; }

        /// <summary>
        /// Gets or sets the set alarm.
        /// </summary>
        /// <value>
        /// The set alarm.
        /// </value>
        public int? SetAlarm { get; set; }
    }
}
