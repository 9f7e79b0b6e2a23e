/*
 * Holds one alarm-handler record keyed by application id and alarm code. It has settable text,
 * program, digital-output and stream-connection fields, and an enable flag that is nullable, so it
 * can be left without a value. The class has no behaviour of its own.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcAlarmHandler : IDtoGcAlarmHandler
    {
        #region IDtoGcAlarmHandler Members

        public int ApplicationId { get; set; }
        public int AlarmCode { get; set; }
        public bool? IsEnabled { get; set; }
        public string Text { get; set; }
        public int? ProgramId { get; set; }
        public AlarmHandlerDigitalOutputMode DigitalOutputMode { get; set; }
        public int? DigitalOutputId { get; set; }
        public StreamConnectionMode ConnectedWithStream { get; set; }

        #endregion
    }
}
