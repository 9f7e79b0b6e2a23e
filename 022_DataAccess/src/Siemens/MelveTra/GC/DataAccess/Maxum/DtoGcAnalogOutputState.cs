/*
 * Carries the current state of one analog output, addressed by application id and id, including
 * its readback value, scaling range and an optional startup value.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcAnalogOutputState : IDtoGcAnalogOutputState
    {
        #region IDtoGcAnalogOutputState Members

        public int ApplicationId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public IoStatus IoStatus { get; set; }
        public bool? Enable { get; set; }
        public string UnitText { get; set; }
        public double? Readback { get; set; }
        public double? Zero { get; set; }
        public double? FullScale { get; set; }
        public int? BelongsTo { get; set; }
        public bool SupportsUnitTextModification { get; set; }
        /// <summary>
        /// UseStartupValue and StartupValue are separate nullable fields; nothing here ties one to
        /// the other.
        /// </summary>
        public bool? UseStartupValue { get; set; }
        public double? StartupValue { get; set; }

        #endregion
    }
}
