/*
 * Carries the current state of one digital input, addressed by application id and id. It includes
 * I/O status, the enable flag, the value, two display texts, limit references and the BelongsTo
 * id.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcDigitalInputState : IDtoGcDigitalInputState
    {
        #region IDtoGcDigitalInputState Members

        public int ApplicationId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public IoStatus IoStatus { get; set; }
        public bool? Enable { get; set; }
        /// <summary>
        /// Value is nullable, so besides true and false it can carry no reading at all.
        /// </summary>
        public bool? Value { get; set; }
        public string Text0 { get; set; }
        public string Text1 { get; set; }
        public int? LimitId { get; set; }
        public int? LimitAppId { get; set; }
        public int? BelongsTo { get; set; }
        public bool SupportsUnitTextModification { get; set; }

        #endregion
    }
}
