/*
 * Carries the current state of one digital output, addressed by application id and id. It shares
 * the texts and startup fields of DtoGcDigitalOutput but has no hardware id or limit references.
 * In their place it adds I/O status, the live value, an injection flag and the BelongsTo id.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcDigitalOutputState : IDtoGcDigitalOutputState
    {
        #region IDtoGcDigitalOutputState Members

        public int ApplicationId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public bool? Injection { get; set; }
        public IoStatus IoStatus { get; set; }
        public bool? Enable { get; set; }
        public bool? Value { get; set; }
        public string Text0 { get; set; }
        public string Text1 { get; set; }
        public int? BelongsTo { get; set; }
        public bool SupportsUnitTextModification { get; set; }
        public bool? UseStartupValue { get; set; }
        public bool? StartupValue { get; set; }

        #endregion
    }
}
